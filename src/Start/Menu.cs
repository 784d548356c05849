using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// The start, MainUI scene: the home screen, the header, the menu popups.
public static partial class Program
{
	static void BuildMenuScreens(GameObject canvas, UIManager ui)
	{
		VehiclePrefabs();
		GameObject headerObject = Child(canvas, "UIHeader");
		Add<CanvasGroup>(headerObject);
		UIHeaderConstant header = Screen<UIHeaderConstant>(headerObject, ui, h =>
		{
			h.headerObj = Child(headerObject, "headerObj");
			h.globalNavigationObj = Btn(Child(headerObject, "globalNavigationObj"), h, "GlobalNavigationBtnClicked");
			h.m_imgGLobalNavigation = Add<Image>(Child(h.globalNavigationObj, "m_imgGLobalNavigation"));
			h.m_playerIntel = Add<Text>(Child(h.headerObj, "m_playerIntel"));
			Add<CounterIncrementDecrement>(h.m_playerIntel.gameObject);
			Btn(Child(h.headerObj, "m_btnIAP"), h, "GoToIAP");
		});
		ui.m_headerRef = header;

		GameObject homeState = Child(canvas, "UGUIHomeScreenPanel", false);
		Screen<HomeScreenUIController>(homeState, ui, home =>
		{
			home.m_collectBtn = Btn(Child(homeState, "m_collectBtn"), home, "CollectIntel");
			home.m_GlobeBtn = Btn(Child(homeState, "m_GlobeBtn"), home, "GoToMap");
			home.m_StoreBtn = Btn(Child(homeState, "m_StoreBtn"), home, "GoToHangar");
			home.m_BaseBuildingBtn = Btn(Child(homeState, "m_BaseBuildingBtn"), home, "GoToBase");
			home.m_iapBtn = Btn(Child(homeState, "m_iapBtn"), header, "GoToIAP");
			Badge(home.m_StoreBtn, "StoreBtn", NotificationManager.eNotItems.Weapons | NotificationManager.eNotItems.Vehicles | NotificationManager.eNotItems.Packs
				| NotificationManager.eNotItems.Consumables | NotificationManager.eNotItems.Gatcha);
			Badge(home.m_iapBtn, "IAPBtn", NotificationManager.eNotItems.IAP);
			home.m_collectBtnCTA = Add<DOTweenAnimation>(Child(homeState, "m_collectBtnCTA")).gameObject;
			home.m_imgDiamondIntelAnimation = Child(homeState, "m_imgDiamondIntelAnimation");
			Add<Image>(home.m_imgDiamondIntelAnimation);
			Add<DOTweenAnimation>(home.m_imgDiamondIntelAnimation, a => a.id = "MoveUp");
			home.m_vaultLimitMaxedInfo = Add<Text>(Child(homeState, "m_vaultLimitMaxedInfo"));
			Add<DOTweenAnimation>(home.m_vaultLimitMaxedInfo.gameObject, a => a.id = "FadeOutAnim");
			home.m_3DVehicleRawImage = Child(homeState, "m_3DVehicleRawImage");
			Add<RawImage>(home.m_3DVehicleRawImage);
			Add<SwipeAndRotate>(home.m_3DVehicleRawImage, s => s.m_rotateHorizontally = true);
			home.m_sliderIntelCurrency = Add<Slider>(Child(homeState, "m_sliderIntelCurrency"));
			Add<CounterIncrementDecrement>(home.m_sliderIntelCurrency.gameObject);
			BuildNewsAndMoreGames(homeState, home);
		});
	}

	// The offer badge on a button: shown while the pricing tool has offers of those items, until the button is pressed.
	static void Badge(GameObject button, string key, NotificationManager.eNotItems items)
	{
		NotificationBadgeHandler badge = Add<NotificationBadgeHandler>(Child(button, "m_badge"), b =>
		{
			b.m_key = key;
			b.m_isOneTime = true;
			b.m_itemTypeMask = items;
		});
		Btn(button, badge, "OnButtonClick");
	}

	static T Template<T>(string name) where T : Component
	{
		return s_popups.Find(t => t.name == name).GetComponent<T>();
	}

	// What the menu's popup prefabs hold beyond the blanks that the wiring gives: their buttons with their calls, the
	// help pages, the legal texts.
	static void DressMenuPopups()
	{
		OKPopup ok = Template<OKPopup>("OkPopup");
		Btn(ok.OkayBtn.gameObject, ok, "NoBtnClicked");
		ok.OkayText.transform.SetParent(ok.OkayBtn.transform, false);

		SimpleYesNoPopup yesNo = Template<SimpleYesNoPopup>("SimpleYesNoPopup");
		yesNo.yesResponseTxt.transform.SetParent(Btn(Child(yesNo.gameObject, "m_btnYes"), yesNo, "YesBtnClicked").transform, false);
		yesNo.noResponseTxt.transform.SetParent(Btn(Child(yesNo.gameObject, "m_btnNo"), yesNo, "NoBtnClicked").transform, false);

		foreach (string name in new[] { "DoneButtonPopup", "CreditsButtonPopUp", "HelpPopup", "SupportButtonPopUp" })
		{
			DoneButtonPopup done = Template<DoneButtonPopup>(name);
			Btn(Child(done.gameObject, "m_btnDone"), done, "CloseCurrentPopup");
		}
		foreach (string[] texts in new[] { new[] { "HelpPopup", KeysForLocalization.KEY_Title_Help, KeysForLocalization.KEY_Content_Help },
			new[] { "SupportButtonPopUp", KeysForLocalization.KEY_Title_Support, KeysForLocalization.KEY_Content_Support },
			new[] { "CreditsButtonPopUp", KeysForLocalization.KEY_Title_About, KeysForLocalization.KEY_Content_Credits } })
		{
			DoneButtonPopup popup = Template<DoneButtonPopup>(texts[0]);
			popup.m_titleForPopup.text = I2.Loc.ScriptLocalization.Get(texts[1]);
			popup.m_contentForPopup.text = I2.Loc.ScriptLocalization.Get(texts[2]);
		}

		ForceUpdatePopup update = Template<ForceUpdatePopup>("ForceUpdatePopup");
		update.m_btnUpdate.transform.SetParent(update.m_forceUpdate.transform, false);
		update.m_btnQuit.transform.SetParent(update.m_forceUpdate.transform, false);
		Btn(update.m_btnUpdate, update, "PopupBtnsClicked", "key_update");
		Btn(update.m_btnQuit, update, "PopupBtnsClicked", "key_quit");
		Btn(Child(update.m_forceUpdateOptional, "m_btnUpdate"), update, "PopupBtnsClicked", "key_update");
		Btn(Child(update.m_forceUpdateOptional, "m_btnSkip"), update, "PopupBtnsClicked", "key_skip");
		update.m_ToggleBtn.transform.SetParent(update.m_forceUpdateOptional.transform, false);

		SettingsScreenPopup settings = Template<SettingsScreenPopup>("SettingsPopup");
		settings.m_resolutionSlider.maxValue = 10f;
		Btn(settings.m_musicToggleScript.gameObject, settings, "EventMusicButtonToggle");
		Btn(settings.m_sfxToggleScript.gameObject, settings, "EventSFXButtonToggle");
		Btn(settings.m_notificationToggleScript.gameObject, settings, "EventNotificationButtonToggle");
		Btn(settings.m_videoShareToggleScript.gameObject, settings, "EventVideoShareButtonToggle");
		Btn(settings.m_fireToggleScript.gameObject, settings, "OnFireToggleValueChanged");
		Btn(settings.m_syncToggleScript.gameObject, settings, "EventSyncButtonToggle");
		Btn(settings.m_lowSensitivity.gameObject, settings, "OnSensitivityValueChanged", "1");
		Btn(settings.m_medSensitivity.gameObject, settings, "OnSensitivityValueChanged", "2");
		Btn(settings.m_highSensitivity.gameObject, settings, "OnSensitivityValueChanged", "3");
		Btn(settings.m_lowQuality.gameObject, settings, "OnQualitySettingsChanged", "1");
		Btn(settings.m_mediumQuality.gameObject, settings, "OnQualitySettingsChanged", "2");
		Btn(settings.m_highQuality.gameObject, settings, "OnQualitySettingsChanged", "3");
		foreach (Toggle[] set in new[] { new[] { settings.m_lowQuality, settings.m_mediumQuality, settings.m_highQuality }, new[] { settings.m_lowSensitivity, settings.m_medSensitivity, settings.m_highSensitivity } })
		{
			ToggleGroup group = Add<ToggleGroup>(Child(settings.gameObject, "ToggleGroup"));
			foreach (Toggle toggle in set)
			{
				toggle.group = group;
			}
		}
		settings.m_lowQualitytxt.text = settings.m_lowSensitivitytxt.text = "Low";
		settings.m_medQualitytxt.text = settings.m_medSensitivitytxt.text = "Medium";
		settings.m_highQualitytxt.text = settings.m_highSensitivitytxt.text = "High";
		settings.m_leftFireText.text = "Left";
		settings.m_rightFireText.text = "Right";
		Btn(settings.m_EditUserNameObj, settings, "EventEditProfileButtonClick");
		Btn(Child(settings.gameObject, "m_btnHelp"), settings, "EventHelpButtonClick");
		Btn(Child(settings.gameObject, "m_btnSupport"), settings, "EventSupportButtonClick");
		Btn(Child(settings.gameObject, "m_btnCredits"), settings, "EventCreditsButtonClick");
		Btn(Child(settings.gameObject, "m_btnReset"), settings, "EventResetButtonClick");
		Btn(Child(settings.gameObject, "m_btnDone"), settings, "EventDoneButtonClick");

		HelpPopUp help = Template<HelpPopUp>("HelpPopup");
		for (int i = 1; i <= 3; i++)
		{
			help.m_helpSectionImages.Add(Resources.Load<Sprite>("UIIcons/Help/help_" + i));
		}
		Btn(Child(help.gameObject, "m_btnPrevious"), help, "LoadPreviousImage");
		Btn(Child(help.gameObject, "m_btnNext"), help, "LoadNextImage");

		SupportScreenPopUp support = Template<SupportScreenPopUp>("SupportButtonPopUp");
		Btn(Child(support.gameObject, "m_btnPrivacyPolicy"), support, "EventPrivacyPolicyBtnClicked");
		Btn(Child(support.gameObject, "m_btnTermsAndConditions"), support, "EventTermsAndConsitionBtnClicked");
		Btn(Child(support.gameObject, "m_btnTechSupport"), support, "EventTechSupportBtnClicked");
		Btn(Child(support.gameObject, "m_btnForum"), support, "EventForumBtnClicked");

		PlayerProfilePopUp profile = Template<PlayerProfilePopUp>("GlobalNavigationPopup");
		profile.m_bShowWallet = true;
		Btn(Child(profile.gameObject, "m_btnSettings"), null, null, "SettingsPopup");
		Btn(Child(profile.gameObject, "m_btnClose"), profile, "CloseCurrentPopup");

		LegalInfoPopUp legal = Template<LegalInfoPopUp>("LegalInfoPopUp");
		Add<LegalInfoPopUpLocalize>(Add<Text>(Child(legal.m_buttonsContainer, "m_txtIntro")).gameObject, l => l.m_Config = new List<LegalInfoPopUpLocalize.TextSetting>
		{
			new LegalInfoPopUpLocalize.TextSetting { m_SelectedLanguage = SystemLanguage.English, m_Text = "Please read and accept the End User License Agreement, the Privacy Policy and the Terms of Service." },
		});
		Btn(Child(legal.m_buttonsContainer, "m_btnEULA"), legal, "OnEULABtnClick");
		Btn(Child(legal.m_buttonsContainer, "m_btnPrivacyPolicy"), legal, "OnPrivacyPolicyBtnClick");
		Btn(Child(legal.m_buttonsContainer, "m_btnTerms"), legal, "OnTermsBtnClick");
		Btn(Child(legal.m_buttonsContainer, "m_btnAccept"), legal, "OnAcceptBtnClick");
		legal.m_scrollContent.transform.SetParent(legal.m_contentContainer.transform, false);
		legal.m_previousNextBtnContainer.transform.SetParent(legal.m_contentContainer.transform, false);
		foreach (GameObject button in new[] { legal.m_previousBtn, legal.m_nextBtn })
		{
			button.transform.SetParent(legal.m_previousNextBtnContainer.transform, false);
		}
		Btn(legal.m_previousBtn, legal, "OnPreviousBtnClick");
		Btn(legal.m_nextBtn, legal, "OnNextBtnClick");
		Btn(legal.m_backBtn, legal, "OnBackBtnClick");
		legal.m_backBtn.SetActive(false);
		legal.m_contentContainer.SetActive(false);
		legal.m_EULAContent.AddRange(new[] { "End User License Agreement (1/2): the game is licensed, not sold.", "End User License Agreement (2/2): see https://game.example/shadowstrike/tandc.php" });
		legal.m_PrivacyPolicyContent.Add("Privacy Policy: see https://game.example/shadowstrike/policy.php");
		legal.m_TermsAndConditionContent.Add("Terms of Service: see https://game.example/shadowstrike/tandc.php");
	}

	static GameObject s_walletHeader;

	// The wallet shown on the popups that ask for it (PopUp.m_bShowWallet).
	static GameObject WalletHeaderTemplate()
	{
		return s_walletHeader ?? (s_walletHeader = Prefab<WalletHeader>("WalletHeader").gameObject);
	}

	// The 3D models of the vehicles that the menu screens show (Resources/Prefabs/GameObjects/UI/Vehicles/<model>).
	static void VehiclePrefabs()
	{
		foreach (VehicleData vehicle in GlobalManager.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData)
		{
			string path = "Prefabs/GameObjects/UI/Vehicles/" + vehicle.ModelName;
			if (Resources.Load<GameObject>(path) == null)
			{
				EngineHost.RegisterPrefab(path, Prefab<UI3DVehicle>(vehicle.ModelName).gameObject);
			}
		}
	}
}
