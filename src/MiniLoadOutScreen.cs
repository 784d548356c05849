/*
 * Drives the loadout screen for one weapon group: the player pages through the weapons of that
 * group, sees how each would change the vehicle's threat rating against the mission's requirement,
 * and can buy, unlock, upgrade or equip them. OnEnable builds the weapon list and picks the
 * starting weapon through AlgoWeaponRecommendation and GetWeaponIndex. It then runs
 * GetValuesForScreen, UpdateWeaponAndVehicleDetails and UpdateWeaponStatusContainers, in that
 * order. The paging arrows, purchases, upgrade popups and upgrade-complete events all re-run the
 * same three steps. The per-slot list m_WeaponUpgradeStats lines up index for index with the
 * m_UpgradeContainer UI slots, and Update reads it every frame to advance the upgrade timers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;
using System.Collections.Generic;
using System;
using DG.Tweening;
using ZalreLia.PricingTool;
using Utils;


public class MiniLoadOutScreen : BaseUIController {


	/// <summary>
	/// Parents and prefabs for the upgrade and upgrade-purchase panels. Each prefab is instantiated
	/// at most once into its parent by LoadWeaponUpgrades and LoadPurchasePanel, and the copy is
	/// kept in the private reference fields below.
	/// </summary>
	[SerializeField]
	public GameObject
		m_weaponUpgradePurchasePanelParent,
		m_weaponUpgradeTemplateParent,
		m_weaponPowerInfoPanelParent,

		m_weaponUpgradePurchasePanel,
		m_weaponUpgradeTemplate;

	private GameObject
		m_weaponUpgradePanelRefGO,
		m_weaponUpgradePurchasePanelRefGO;
	/// <summary>
	/// Name of the screen state this screen was opened from. DoneBtnClicked switches back to it,
	/// and comparing it with "UGUIPVPScreenPanel" decides whether mission threat-rating and
	/// recommendation info is shown.
	/// </summary>
	public string
		m_miniLoadOutOpenedVia;

	public GameObject m_btnSinglePlayer;

	public Text m_weaponPowerTR;

	public StarRating m_StarRating;

	public Text
		m_lblCurrentPower;

	public Image
		m_imgCurrentPowerBorder;

	public List<Image>
		m_arrowsForCurrentPower;

	public Text
		m_VehicleName,
		m_VehicleThreatRating,

		m_WeaponName,
		m_AltWeaponName,
		m_Power;

	public GameObject
		m_RecommendContainer,
		m_RecommendObj;

	public Text
		m_RecommendTxt,

		m_LabelMaxed,
		m_WeaponMaxThreatRating;
	[HideInInspector]
	public Image
		m_WeaponClassIcon;

	private GameObject
		m_3dWeaponPosition;

	public Image
		m_LockIcon,
		m_ExculsiveIcon;

	public AltitudeIndicators
		m_altitudeIncator;

	public Button
		m_WeaponChangeLeftArrow,
		m_WeaponChangeRightArrow;

	[SerializeField]
	public GameObject
		refPageIndicatorIcon;

	public Transform
		m_PageIndicatorPos,
		m_PageIndicatorContainer,
		m_StatsContainer,
		m_LockedContainer;

	public Text
		m_UnlockConditionMsg,
		m_UnlockWeaponDescMsg;

	public Button
		m_UnlockBtn;

	public CurrencyContainer
		m_UnlockBtnCurencyContainer;

	public Transform
		m_BuyContainer;

	public Button
		m_BuyBtn;

	public Text
		m_BuyWeaponDescMsg;

	public CurrencyContainer
		m_BuyBtnCurencyContainer;

	public Transform
		m_ExcusiveContainer;

	public Text
		m_ExclusiveWeaponDescMsg,
		m_typeExclusive,
		m_atExclusive;

	public GameObject
		m_PremiumWeaponContainer;
	public Text
		m_PremiumWeaponMsg;
	public GameObject
		m_trInfoContainer;
	public GameObject
		m_arrowsGameObject;
	public Text
		m_CurrentThreatRating,
		m_RequiredThreatRating;
	/// <summary>
	/// UI slots for the weapon's upgradable properties. Slot i shows m_WeaponUpgradeStats[i], so
	/// the list needs at least as many entries as GetWeaponUpgradeStats can produce, which is up to
	/// four.
	/// </summary>
	public List<UpgradeContainerClass> m_UpgradeContainer = new List<UpgradeContainerClass>();
	/// <summary>
	/// One upgrade slot. The maxed, gated, skip-timer and upgrade sub-containers are shown one at a
	/// time by SetUpgradeMaxed, SetPendingUpgrade and SetUpgradingStats.
	/// </summary>
	[System.Serializable]
	public class UpgradeContainerClass
	{
		public Transform UpgradeObj;

		public Transform SkipTimerCont;
		public Slider
			UpgradeSlider;
		public Text
			txtSkipTimer,
			txtTimerValue,
			SkipCurrencyValue;

		public Transform GatedCont;
		public Text
			txtGated;

		public Transform MaxedCont;
		public Text
			txtMaxed;


		public Transform UpgradeCont;
		public Text
			AffectValue,
			txtUpgrade;

		public Transform UpgradeChangeContainer;
		public Text 
			CrUvalue;

		public Image
			Symbol;

		public Text 
			NextUValue,
			UpgradeName;

		public DOTweenAnimation m_WhiteCTA;

		public GameObject
			DisableImg;

		/// <summary>
		/// One indicator per upgrade level of the property. SetUpgradeContainers indexes this array
		/// by upgrade count, so it must hold at least as many images as the property has upgrade
		/// entries.
		/// </summary>
		public Image[]
		UpgradeLevelIndication;
	}
	public DOTweenAnimation
	m_CurrTRTweenAnimation;

	public Transform m_UpgradeDoneBtn;
	public Button m_DoneBtn;
	public Text m_DoneBtnText;
	public DOTweenAnimation m_DoneBtnWhiteCTA;
	public GameObject
		m_goAnimatatedDoneBtn;

	public DOTweenAnimation
		m_EquippedbtnAnimatation,
		m_DoneBtnAnimatation;

	public GameObject
		m_WeaponPurchaseParticleParentObj;
	public ParticleSystem
		m_WeaponPurchaseFX;

	public GameObject
		m_WeaponUpgradeFX;

	public GameObject
		m_pvpFTUEInfoContainer;
	/// <summary>
	/// Key of the weapon to show first. AlgoWeaponRecommendation sets it from the UI manager's
	/// selection or from a recommendation, and GetWeaponIndex looks it up.
	/// </summary>
	private string
		m_Weaponkey;
	/// <summary>
	/// Weapons of the selected group, after tier filtering and reordering. m_CurrentWeaponIndex
	/// indexes it.
	/// </summary>
	private List<WeaponData> lst_Weaponkeys;
	private int m_CurrentWeaponIndex;
	private WeaponData m_CurrentWeaponData;

	/// <summary>
	/// The player's loadout for the shown weapon, or null when the weapon isn't owned. Null here is
	/// what makes CheckWeaponStatus return anything other than OWNED.
	/// </summary>
	private WeaponLoadout m_SelectedWeaponLoadOut;
	private int m_playerCurrentLevel;
	private GameObject ref3Dgo;
	/// <summary>
	/// Threat rating currently shown on the counter. AnimateThreating starts from it and writes
	/// each intermediate value back into it.
	/// </summary>
	public int m_VTRReached;
	public OffertagHandler m_discountOfferTagHandler;
	public ButtonController m_disctBtnController;
	public GameObject m_discountContainer;

	public Transform m_WeaponImagePrefab;
	public Transform m_WeaponImageRef;
	public Transform m_WeaponImagePositionRef;
	private WeaponImageHandler m_WeaponImageHandler;

	/// <summary>
	/// Per-slot click lock keyed 0..Count-1, filled in Awake. True blocks UpgradeContainerClicked
	/// for that slot.
	/// </summary>
	public Dictionary<int, bool> m_UpgradeContainerInteraction = new Dictionary<int, bool> ();


	public override void Awake ()
	{
		base.Awake ();
		// Keys must exist before StopInteraction and EnableInteraction run, because both index the
		// dictionary by 0..Count-1 and assignment alone would not create the key order they rely
		// on.
		for (int i = 0; i < m_UpgradeContainer.Count; i++) {
			m_UpgradeContainerInteraction.Add (i, false);
		}
	}




	public override void Start ()
	{
		base.Start ();

	}

	/// <summary>
	/// Updates the timer & progress bars
	/// </summary>
	public override void Update ()
	{
		// Runs every frame so that active upgrade timers, progress bars and skip costs stay
		// current.
		base.Update ();
		UpdateTimer ();
	}

	/// <summary>
	/// Chooses which threat-rating, premium and single-player elements show, based on the opening
	/// screen and the mission category.
	/// </summary>
	void ToShowTRInfo ()
	{
		// Opened from the PVP screen: mission threat-rating info doesn't apply, so the
		// single-player button shows instead.
		if (m_miniLoadOutOpenedVia == "UGUIPVPScreenPanel") {
			EnableGO (m_btnSinglePlayer);
			DisableGO (m_trInfoContainer);

			DisableGO (m_PremiumWeaponContainer);
		} else {
			// Categories not listed in the switch leave the containers as they were.
			switch (SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory) {
				case eMissionCategory.Try_Before_Buy:
				case eMissionCategory.Boss:
				case eMissionCategory.Mini_Boss:
				case eMissionCategory.Progression:
				case eMissionCategory.OwnAndPlay:
					// AMR and Bomb groups show the premium-weapon notice in place of the
					// threat-rating info. UpdateWeaponStatusContainers later hides that notice for
					// an owned weapon.
					if (m_uiManagerRef.m_WeaponGrpSelected == TypeInfoScript.WeaponGroup.AMR
					    || m_uiManagerRef.m_WeaponGrpSelected == TypeInfoScript.WeaponGroup.Bomb) {
						EnableGO (m_PremiumWeaponContainer);
						DisableGO (m_trInfoContainer);
					} else {
						DisableGO (m_PremiumWeaponContainer);
					}
					break;
				case eMissionCategory.Grind:
					DisableGO (m_trInfoContainer);
					DisableGO (m_PremiumWeaponContainer);
					break;
			}

			DisableGO (m_btnSinglePlayer);
		}
	}

	/// <summary>
	/// Tutorial event handler: hides the Done button while the tutorial points at the loadout
	/// arrow, and shows it again for the threat-rating and purchase steps.
	/// </summary>
	void OnTutorialProgression()
	{
		switch (SingletonManager<TutorialManager>.Get.CurrentState ()) 
		{
			case TutorialManager.TutorialState.S5_LOADOUT_ARROW:
				m_UpgradeDoneBtn.gameObject.SetActive (false);
				break;
			case TutorialManager.TutorialState.S5_MET_THREAT_RATING:
			case TutorialManager.TutorialState.S5_PURCHASE_MSG:
				m_UpgradeDoneBtn.gameObject.SetActive (true);
				break;
		}
	}

	/// <summary>
	/// Order matters here. Containers are unlocked and events subscribed first, then the tutorial
	/// decides button visibility, then the list, the current weapon, the details and the status
	/// containers are built. Each step reads fields set by the step before it.
	/// </summary>
	public override void OnEnable ()
	{
		EnableInteraction ();

		// Subscriptions are mirrored in OnDisable so that a disabled screen does not react to
		// upgrade events.
		MessageManagerScript.RefreshWeaponUpgradePowerInfoPanel += PopulateMissionTrInfo;
		MessageManagerScript.WeaponUpgradeCompleteEventList += WeaponUpgradeCompleted;
		if (SingletonManager<TutorialManager>.Get != null) 
		{
			MessageManagerScript.TutorialProgressionEventList += OnTutorialProgression;
		}
		base.OnEnable ();
		// Once the PVP part of the tutorial has begun and the player hasn't yet visited PVP, the
		// PVP intro info replaces the single-player button.
		if (SingletonManager<TutorialManager>.Get != null) {
			if((int)SingletonManager<TutorialManager>.Get.CurrentState() >= (int)TutorialManager.TutorialState.PVP_S1_INCOMING_COMM_SIGNAL
				&& !SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsPvpFtueVisited){
				EnableGO (m_pvpFTUEInfoContainer);
				DisableGO (m_btnSinglePlayer);
			}
			else{
				EnableGO (m_btnSinglePlayer);
				DisableGO (m_pvpFTUEInfoContainer);
			}

			if (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.S5_LOADOUT_ARROW) {
				m_UpgradeDoneBtn.gameObject.SetActive (false);
			}
		}
		// ToShowTRInfo runs before the status containers, so UpdateWeaponStatusContainers can
		// still turn the premium notice on or off afterwards.
		ToShowTRInfo ();
		InitScreenDetails ();
		UpdateWeaponAndVehicleDetails ();
		UpdateWeaponStatusContainers ();
		// During the S6 tutorial range, paging is disabled and the arrows are hidden so the player
		// stays on the weapon the tutorial expects. UpdateWeaponChangeArrows runs earlier in this
		// method, so this override wins.
		if (SingletonManager<TutorialManager>.Get != null) {
			if (SingletonManager<TutorialManager>.Get.CurrentState () >= TutorialManager.TutorialState.S6_LIST_ITEM_2_NEUTRAL_1
			    && SingletonManager<TutorialManager>.Get.CurrentState () <= TutorialManager.TutorialState.S6_PURCHASE_MSG_NEUTRAL_2) {

				m_WeaponChangeLeftArrow.interactable = false;
				m_WeaponChangeRightArrow.interactable = false;
				m_WeaponChangeLeftArrow.GetComponent<Image> ().enabled = false;
				m_WeaponChangeRightArrow.GetComponent<Image> ().enabled = false;

			}
		}
	}


	/// <summary>
	/// Loads the weapon at m_CurrentWeaponIndex and its loadout. The index must already be within
	/// lst_Weaponkeys.
	/// </summary>
	void GetValuesForScreen ()
	{
		m_CurrentWeaponData = lst_Weaponkeys [m_CurrentWeaponIndex];
		m_SelectedWeaponLoadOut = SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey (m_CurrentWeaponData.Key);
		// Upgrade lock level seen on entry, kept apart from m_WeaponLevelLock, which
		// SetUpgradeContainers refreshes.
		m_WeaponLevelLockOnEnabling = m_uiManagerRef.GetWeaponLockedAtLevel (m_CurrentWeaponData, m_SelectedWeaponLoadOut);

		// Coroutines are stopped by name, so only runs started with their string name are
		// affected. Upgrade slots are then reset to full size and visible for the new weapon.
		StopCoroutine ("AnimateDisableImg");
		SetPageIndicatorHighlight ();


		StopCoroutine ("AnimateWeaponPurchase");
		VisibleUpgradeContainers (true);
	}

	/// <summary>
	/// Resets animations and effects, clears the UI manager's selected weapon and vehicle keys (the
	/// next opening needs them set again), and removes the event handlers added in OnEnable.
	/// </summary>
	public override void OnDisable ()
	{
		VisibleUpgradeContainers (true);
		StopCoroutine ("AnimateWeaponPurchase");
		StopCoroutine ("AnimateThreating");
		StopCoroutine ("AnimateDisableImg");
		StopCoroutine ("StopInteraction");

		m_uiManagerRef.m_selectedKey = string.Empty;
		m_uiManagerRef.m_selectedVehicle = string.Empty;
		if (ref3Dgo != null)
			Destroy (ref3Dgo);
		MessageManagerScript.WeaponUpgradeCompleteEventList -= WeaponUpgradeCompleted;
		MessageManagerScript.RefreshWeaponUpgradePowerInfoPanel -= PopulateMissionTrInfo;
		if (SingletonManager<TutorialManager>.Get != null) {
			MessageManagerScript.TutorialProgressionEventList -= OnTutorialProgression;
		}

	}

	void OnDestroy ()
	{

	}

	/// <summary>
	/// Unity's Destroy is deferred to the end of the frame, so childCount and the child indices
	/// stay stable while this loop runs.
	/// </summary>
	private void RemoveAllChildrens (Transform m_trans)
	{
		for (int i = 0; i < m_trans.childCount; i++) {
			DestroyObject (m_trans.GetChild (i).gameObject);
		}
	}

	/// <summary>
	/// Only slots whose skip-timer container is visible are updated. Their timer keys were set by
	/// CheckForPendingUpgrade.
	/// </summary>
	void UpdateTimer ()
	{
		if (m_SelectedWeaponLoadOut != null) {
			for (int i = 0; i < m_WeaponUpgradeStats.Count; i++) {
				if (m_WeaponUpgradeStats [i].TimerActivated && m_UpgradeContainer[i].SkipTimerCont.gameObject.activeSelf) {
					float currentTime = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds (m_WeaponUpgradeStats [i].RegtimerKey);
					m_UpgradeContainer [i].txtTimerValue.text = m_uiManagerRef.GetFormatedTime (currentTime);
					// Fill is the elapsed fraction of the upgrade time. For example, 150 of 600
					// seconds remaining gives 1 - 150/600 = 0.75.
					m_UpgradeContainer [i].UpgradeSlider.value = 1 - currentTime / m_WeaponUpgradeStats [i].SkipTimeInseconds;
					// The skip cost is recomputed from the remaining time every frame. This
					// replaces the fixed cost that SetPendingUpgrade wrote.
					m_UpgradeContainer [i].SkipCurrencyValue.text = "" + m_uiManagerRef.GetSkipTimerCost (currentTime);
				}
			}
		}
	}

	/// <summary>
	/// Builds the list of weapons to page through and shows the starting weapon, its image and the
	/// loadout threat rating before any swap.
	/// </summary>
	private void InitScreenDetails ()
	{
		m_goAnimatatedDoneBtn.SetActive (false);
		m_RecommendObj.SetActive (false);
		VisibleUpgradeContainers (true);

		// Weapons of the selected group, without those locked by the player's current tier,
		// reordered by the UI manager's rule.
		lst_Weaponkeys = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponsOfType (m_uiManagerRef.m_WeaponGrpSelected);

		lst_Weaponkeys = m_uiManagerRef.RemoveTierLockedWeapons (lst_Weaponkeys, SingletonManager<GlobalManager>.Get.m_playerProfile.CurrentTierIndex);
		m_uiManagerRef.RearrangeList (ref lst_Weaponkeys);

		// Must run after the list is final, because the recommendation picks keys out of
		// lst_Weaponkeys.
		AlgoWeaponRecommendation();

		// Turns m_Weaponkey into m_CurrentWeaponIndex, which GetValuesForScreen needs.
		GetWeaponIndex ();

		GetValuesForScreen ();
		Instatiate3dWeapon ();

		// m_VTRReached starts at the loadout's rating, so the first UpdateWeaponAndVehicleDetails
		// animates from it to the preview value.
		VehicleData curentVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey (m_uiManagerRef.m_selectedVehicle);
		m_VTRReached = SingletonManager<GlobalManager>.Get.GetThreatRatingForLoadout(curentVehicle, true);
		UpdateThreatRating (m_VTRReached,  SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.RequiredThreatRating);
	}

	/// <summary>
	/// If the key appears more than once, the last match wins. If it is absent,
	/// m_CurrentWeaponIndex keeps its previous value.
	/// </summary>
	private void GetWeaponIndex ()
	{
		for (int i = 0; i < lst_Weaponkeys.Count; i++) {
			if (lst_Weaponkeys [i].Key.Equals (m_Weaponkey)) {
				m_CurrentWeaponIndex = i;
			}
		}
	}

	private List<Image> lst_PageIndicatorImage = new List<Image> ();

	/// <summary>
	/// Lays out one indicator icon per weapon in a row and centres the row under its container.
	/// </summary>
	void CreatePageIndicators ()
	{

		float x = 0;
		int count = lst_Weaponkeys.Count;
		var width = refPageIndicatorIcon.GetComponent<RectTransform> ().rect.width;
		var space_x = 2.5f;
		lst_PageIndicatorImage.Clear ();
		RemoveAllChildrens (m_PageIndicatorContainer);
		m_PageIndicatorContainer.GetComponent<RectTransform> ().localPosition = Vector3.zero;
		for (int i = 0; i < count; i++) {
			GameObject go = Instantiate (refPageIndicatorIcon) as GameObject;
			go.name = "PIcon_" + i;
			go.transform.SetParent (m_PageIndicatorContainer, false);
			// Each icon sits at i*(width+2.5). With width 20 and three icons, the positions are 0,
			// 22.5 and 45.
			x = i * width + i * space_x;
			RectTransform pos = go.GetComponent<RectTransform> ();
			pos.localPosition = new Vector3 (x, 0, 0);
			pos.localScale = Vector3.one;
			lst_PageIndicatorImage.Add (go.GetComponent<Image> ());
		}
		// x now holds the last icon's position. Shifting the container by -x/2 centres the row, so
		// with three icons of width 20 the shift is -22.5. An empty list leaves it at 0.
		m_PageIndicatorContainer.GetComponent<RectTransform> ().localPosition = new Vector3 ((-(x * 0.5f)), 0, 0);
		SetPageIndicatorHighlight ();
	}

	/// <summary>
	/// Marks the icon for the current weapon in green and the rest in white. It does nothing before
	/// the indicators exist.
	/// </summary>
	private void SetPageIndicatorHighlight ()
	{
		for (int i = 0; i < lst_PageIndicatorImage.Count; i++) {
			if (m_CurrentWeaponIndex == i) {
				lst_PageIndicatorImage [i].color = SingletonManager<ColorManager>.Get.Green_Color;
			} else {
				lst_PageIndicatorImage [i].color = SingletonManager<ColorManager>.Get.White_Color;
			}
		}
	}

	/// <summary>
	/// Precedence is OWNED, then EXCLUSIVE, then LOCKED by player level, then NOTOWNED. An
	/// exclusive weapon the player doesn't own shows as exclusive even when the player's level is
	/// too low for it.
	/// </summary>
	WeaponStatus CheckWeaponStatus ()
	{
		m_playerCurrentLevel = SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level;
		if (m_SelectedWeaponLoadOut != null) {
			return WeaponStatus.OWNED;
		} else {
			
			if (SingletonManager<GlobalManager>.Get.m_exclsvItemManager.GetExclusiveItemData (m_CurrentWeaponData.Key, TypeInfoScript.eItemType.None) != null) {
				return WeaponStatus.EXCLUSIVE;
			} 
			if (m_CurrentWeaponData.LevelRequired > m_playerCurrentLevel) {
				return WeaponStatus.LOCKED;
			}
			return WeaponStatus.NOTOWNED;
		}
	}

	/// <summary>
	/// Shows exactly one of the stats/upgrade, locked, buy or exclusive views for the current
	/// weapon, and sets the Done button label.
	/// </summary>
	private void UpdateWeaponStatusContainers ()
	{
		// Defaults to "done". The OWNED branch switches it to "equip" when no weapon of this type
		// is equipped, or when a different one is.
		m_DoneBtnText.text = ScriptLocalization.Get ("key_done");
		switch (CheckWeaponStatus ()) {
		case WeaponStatus.OWNED:
			DisableGO (m_PremiumWeaponContainer);
			m_DoneBtn.gameObject.SetActive (false);
			LoadWeaponUpgrades (true);

			m_BuyContainer.gameObject.SetActive (false);
			m_LockedContainer.gameObject.SetActive (false);
			m_ExcusiveContainer.gameObject.SetActive (false);

			m_LockIcon.gameObject.SetActive (false);
			m_ExculsiveIcon.gameObject.SetActive (false);
			SetUpgradeContainers ();
			if (SingletonManager<GlobalManager>.Get.m_playerProfile.GetEquippedWeaponOfType (m_CurrentWeaponData.MyType) == null) {
				m_DoneBtnText.text = ScriptLocalization.Get ("key_Equip");
			} else if (SingletonManager<GlobalManager>.Get.m_playerProfile.GetEquippedWeaponOfType (m_CurrentWeaponData.MyType).WeaponKey != m_CurrentWeaponData.Key) {
				m_DoneBtnText.text = ScriptLocalization.Get ("key_Equip");
			}
			break;
		case WeaponStatus.LOCKED:
			m_DoneBtn.gameObject.SetActive (true);
			LoadWeaponUpgrades (false);

			m_StatsContainer.gameObject.SetActive (false);
			m_BuyContainer.gameObject.SetActive (false);
			m_LockedContainer.gameObject.SetActive (true);

			m_LockIcon.gameObject.SetActive (true);
			m_ExcusiveContainer.gameObject.SetActive (false);
			m_ExculsiveIcon.gameObject.SetActive (false);
			SetLockedContainers ();
			break;
		case WeaponStatus.NOTOWNED:
			m_DoneBtn.gameObject.SetActive (true);
			LoadWeaponUpgrades (false);

			m_StatsContainer.gameObject.SetActive (false);
			m_BuyContainer.gameObject.SetActive (true);
			m_LockedContainer.gameObject.SetActive (false);
			m_ExcusiveContainer.gameObject.SetActive (false);

			m_LockIcon.gameObject.SetActive (false);
			m_ExculsiveIcon.gameObject.SetActive (false);
			SetBuyContainers ();
			break;
		case WeaponStatus.EXCLUSIVE:
			m_DoneBtn.gameObject.SetActive (true);
			LoadWeaponUpgrades (false);
			m_StatsContainer.gameObject.SetActive (false);
			m_BuyContainer.gameObject.SetActive (false);
			m_LockedContainer.gameObject.SetActive (false);
			m_ExcusiveContainer.gameObject.SetActive (true);

			m_LockIcon.gameObject.SetActive (false);
			m_ExculsiveIcon.gameObject.SetActive (true);
			SetExclusiveContainers ();
			break;
		}
		// Non-owned AMR and Bomb weapons always show the premium notice, even where ToShowTRInfo
		// hid it.
		if (CheckWeaponStatus () != WeaponStatus.OWNED) {
			if (m_uiManagerRef.m_WeaponGrpSelected == TypeInfoScript.WeaponGroup.AMR
			    || m_uiManagerRef.m_WeaponGrpSelected == TypeInfoScript.WeaponGroup.Bomb) {
				EnableGO (m_PremiumWeaponContainer);
			}
		}


	}

	/// <summary>
	/// Fills the exclusive view with the description and with the localised label and message for
	/// how the weapon is obtained: pack, gacha or event.
	/// </summary>
	private void SetExclusiveContainers ()
	{
		string key = string.Empty;
		string msg = string.Empty;
		m_ExclusiveWeaponDescMsg.text = ScriptLocalization.Get (m_CurrentWeaponData.WeaponDesc);

		ExclusiveDataItem exclusiveAsset = SingletonManager<GlobalManager>.Get.m_exclsvItemManager.GetExclusiveItemData (m_CurrentWeaponData.Key, TypeInfoScript.eItemType.None);
		// The lookup can't return null here, because the same call returning non-null is what made
		// the status EXCLUSIVE. Another exclusive type leaves both keys empty.
		switch (exclusiveAsset.m_exclusiveType) {
		case ExclusiveItemDataManager.eExclusiveType.PACKS:
			key = "key_pack_exclusive";
			msg = "key_pack_ex_msg";
			break;
		case ExclusiveItemDataManager.eExclusiveType.GATCHA:
			key = "key_gatcha_exclusive";
			msg = "key_gatcha_ex_msg";
			break;
		case ExclusiveItemDataManager.eExclusiveType.EVENTS:
			key = "key_event_exclusive";
			msg = "key_event_ex_msg";
			break;
		}


		m_typeExclusive.text = ScriptLocalization.Get (key);
		m_atExclusive.text = ScriptLocalization.Get (msg);
	}

	/// <summary>
	/// Fills the buy view. A running discount offer replaces the plain price button with the
	/// discount button.
	/// </summary>
	private void SetBuyContainers ()
	{

		m_BuyWeaponDescMsg.text = ScriptLocalization.Get (m_CurrentWeaponData.WeaponDesc.Trim ());
		CurrencyItem cs = m_uiManagerRef.GetCurrencyItem (m_CurrentWeaponData.Cost, 
			                  m_BuyBtn.GetComponent<CurrencyPriority> ().LstCurrencyPriority);

		Item item = GlobalManager.ItemCollection.GetItem (m_CurrentWeaponData.Key);
		// The offer counts only when the weapon data marks it as discounted and the item's offer
		// has started.
		bool isOfferStarted = m_CurrentWeaponData.IsItemOnDiscount () && UtilityClass.HasOfferStarted (item);
		if (item != null) {

			if (isOfferStarted) {

				m_BuyBtnCurencyContainer.transform.parent.gameObject.SetActive (false);

				m_discountContainer.SetActive (true);

				m_uiManagerRef.ShowDiscount (m_CurrentWeaponData, m_discountOfferTagHandler);

				m_disctBtnController.SetButton (cs, m_CurrentWeaponData.GetDiscountForItem ());
			} else {
				m_BuyBtnCurencyContainer.transform.parent.gameObject.SetActive (true);
				m_discountContainer.SetActive (false);
			}


		}

		// The plain price is written even while its button is hidden, so it is already current if
		// the offer ends.
		m_BuyBtnCurencyContainer.ShowCurrency (cs.type, cs.value, false);


	}

	/// <summary>
	/// Fills the locked view with the required level, the description and the unlock price, chosen
	/// by the button's currency priority list.
	/// </summary>
	private void SetLockedContainers ()
	{
		m_UnlockConditionMsg.text = ScriptLocalization.Get ("key_Required_lvl") + " " + m_CurrentWeaponData.LevelRequired;
		m_UnlockWeaponDescMsg.text = ScriptLocalization.Get (m_CurrentWeaponData.WeaponDesc);
		CurrencyItem cs = m_uiManagerRef.GetCurrencyItem (m_CurrentWeaponData.Cost, 
			                  m_UnlockBtn.GetComponent<CurrencyPriority> ().LstCurrencyPriority);

		m_UnlockBtnCurencyContainer.ShowCurrency (cs.type, cs.value, false);
	}
	private void HideAllUpgradeStatsContainers ()
	{
		for (int i = 0; i < m_UpgradeContainer.Count; i++) {
			m_UpgradeContainer [i].UpgradeObj.gameObject.SetActive (false);

		}

	}

	/// <summary>
	/// Rebuilds the per-slot list from the weapon's upgradable properties. There is one entry per
	/// property, capped at four to match the UI slots.
	/// </summary>
	private void GetWeaponUpgradeStats ()
	{
		m_WeaponUpgradeStats.Clear ();
		List<eUprgradableProps> prop = m_CurrentWeaponData.GetAllPropertyTypesForWeapon ();

		for (int i = 0; i < prop.Count; i++) {
			if (i >= 4) {
				break;
			}
			clsUpgradeStats ob = new clsUpgradeStats ();	
			ob.Prop = prop [i];
			m_WeaponUpgradeStats.Add (ob);
		}
	}

	/// <summary>
	/// For each property slot, draws the level indicators and then picks a state: maxed, pending
	/// timer, or (during the tutorial, when the loadout is short of the required rating) a pulsing
	/// call to action.
	/// </summary>
	private void SetUpgradeContainers ()
	{
		// Refreshes the level at which this weapon's upgrades are gated. SetUpgradingStats
		// compares against it.
		m_WeaponLevelLock = m_uiManagerRef.GetWeaponLockedAtLevel (m_CurrentWeaponData, m_SelectedWeaponLoadOut);
		HideAllUpgradeStatsContainers ();


		for (int i = 0; i < m_WeaponUpgradeStats.Count; i++) {
			SingletonManager<GlobalManager>.Get.StartStopTweenAnimation (m_UpgradeContainer [i].m_WhiteCTA, false);
			m_UpgradeContainer [i].UpgradeObj.gameObject.SetActive (true); 

			m_UpgradeContainer [i].UpgradeName.color = SingletonManager<ColorManager>.Get.Orange_Color; 
			m_UpgradeContainer [i].UpgradeName.text = ScriptLocalization.Get ("key_" + m_WeaponUpgradeStats [i].Prop.ToString ());
			// All indicators are hidden first, so a property with fewer levels leaves no leftover
			// icons from the previous weapon.
			for (int j = 0; j < m_UpgradeContainer [i].UpgradeLevelIndication.Length; j++) {
				m_UpgradeContainer [i].UpgradeLevelIndication [j].gameObject.SetActive (false);
			}

			int upgradeLevel = m_uiManagerRef.GetUpgradeLevel (m_CurrentWeaponData, m_SelectedWeaponLoadOut, m_WeaponUpgradeStats [i].Prop);
			// Indicators up to and including the current level are green. With five upgrades at
			// level 2, indicators 0 to 2 are green and 3 to 4 are white.
			for (int j = 0; j < m_CurrentWeaponData.GetWeaponUpgrades (m_WeaponUpgradeStats [i].Prop).m_upgradeData.Count; j++) {
				m_UpgradeContainer [i].UpgradeLevelIndication [j].gameObject.SetActive (true);
				if (j <= upgradeLevel) {
					m_UpgradeContainer [i].UpgradeLevelIndication [j].color = SingletonManager<ColorManager>.Get.Green_Color;
				} else {
					m_UpgradeContainer [i].UpgradeLevelIndication [j].color = SingletonManager<ColorManager>.Get.White_Color;
				}
			}
			// Maxed when the current level is the last entry. With five upgrades, level 4 gives 4
			// + 1 == 5.
			if (upgradeLevel + 1 == m_CurrentWeaponData.GetWeaponUpgrades (m_WeaponUpgradeStats [i].Prop).m_upgradeData.Count) {
				SetUpgradeMaxed (i);
			} else if (CheckForPendingUpgrade (i)) {
				SetPendingUpgrade (i);
			} else {

				// The tutorial pulse is shown only while the loadout's rating is still below the
				// mission requirement.
				if (SingletonManager<TutorialManager>.Get != null) {
					VehicleData curentVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey (m_uiManagerRef.m_selectedVehicle);
					int actualTr = SingletonManager<GlobalManager>.Get.GetThreatRatingForLoadout(curentVehicle, true);
					if (actualTr < SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.RequiredThreatRating) {
						SingletonManager<GlobalManager>.Get.StartStopTweenAnimation (m_UpgradeContainer [i].m_WhiteCTA);
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the maxed state for a slot: only the current value, with no next value or arrow
	/// symbol.
	/// </summary>
	private void SetUpgradeMaxed (int Containerindex)
	{
		// The stored upgrade for the property is indexed by the property's enum value.
		string maxedUpgrade = m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades [(int)m_WeaponUpgradeStats [Containerindex].Prop];
		UpgradeContainer upgradeObj = m_CurrentWeaponData.GetUpgrade (m_WeaponUpgradeStats [Containerindex].Prop, maxedUpgrade);
		m_UpgradeContainer [Containerindex].UpgradeCont.gameObject.SetActive (false);
		m_UpgradeContainer [Containerindex].SkipTimerCont.gameObject.SetActive (false);
		m_UpgradeContainer [Containerindex].GatedCont.gameObject.SetActive (false);
		m_UpgradeContainer [Containerindex].MaxedCont.gameObject.SetActive (true);
		m_UpgradeContainer [Containerindex].DisableImg.SetActive (true);
		m_UpgradeContainer [Containerindex].txtMaxed.color = SingletonManager<ColorManager>.Get.Green_Color; 

		m_UpgradeContainer [Containerindex].UpgradeChangeContainer.gameObject.SetActive (false);
		m_UpgradeContainer [Containerindex].CrUvalue.text = "" + m_uiManagerRef.GetUpgradeUIValues (upgradeObj.UpgradeValue, m_WeaponUpgradeStats [Containerindex].Prop);
		m_UpgradeContainer [Containerindex].Symbol.gameObject.SetActive (false);
		m_UpgradeContainer [Containerindex].NextUValue.text = "";

	}

	/// <summary>
	/// Fills the slot's timer fields as a side effect. A pending upgrade gives the timer key and
	/// the full duration. Otherwise the fields are cleared, so UpdateTimer skips the slot.
	/// </summary>
	private bool CheckForPendingUpgrade (int index)
	{
		string PendingUpgrade = m_SelectedWeaponLoadOut.PendingWeaponUpgrades.AllUpgrades [(int)m_WeaponUpgradeStats [index].Prop];
		if (PendingUpgrade != null && PendingUpgrade != string.Empty) {
			m_WeaponUpgradeStats [index].TimerActivated = true;
			// Key format "<type>|<weaponKey>,<pendingUpgrade>,<property>", the same format
			// RegisterPlayerOwnedWeaponUpgradeKeys registers, so both refer to the same timer.
			m_WeaponUpgradeStats [index].RegtimerKey = LocalPushNotificationManager.Type.Weapon + "|" + m_SelectedWeaponLoadOut.WeaponKey + "," + PendingUpgrade + ","
			+ m_WeaponUpgradeStats [index].Prop.ToString ();
			m_WeaponUpgradeStats [index].SkipTimeInseconds = m_CurrentWeaponData.GetUpgrade (m_WeaponUpgradeStats [index].Prop, PendingUpgrade).TimerAndSkip.TimeInSeconds;
			return true;
		} else {

			m_WeaponUpgradeStats [index].TimerActivated = false;
			m_WeaponUpgradeStats [index].RegtimerKey = string.Empty;
			m_WeaponUpgradeStats [index].SkipTimeInseconds = 0;

			return false;
		}
	}

	/// <summary>
	/// Shows the upgradable state for a slot: current value, next value, and the threat-rating gain
	/// of the next upgrade. It switches to the gated view when the weapon's level lock is reached.
	/// </summary>
	void SetUpgradingStats (int index)
	{
		m_UpgradeContainer [index].UpgradeCont.gameObject.SetActive (true);
		m_UpgradeContainer [index].SkipTimerCont.gameObject.SetActive (false);
		m_UpgradeContainer [index].DisableImg.SetActive (false);
		m_UpgradeContainer [index].GatedCont.gameObject.SetActive (false);
		m_UpgradeContainer [index].MaxedCont.gameObject.SetActive (false);
		m_UpgradeContainer [index].UpgradeChangeContainer.gameObject.SetActive (false);

		string currentUpgrade = m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades [(int)m_WeaponUpgradeStats [index].Prop];
		UpgradeContainer CurrentContent = null;
		// -1 means no upgrade applied yet, so the next upgrade fetched below is index 0.
		int upgradeindex = -1;
		UpgradeContainer NextContent = null;
		if (currentUpgrade != string.Empty && currentUpgrade != null) {
			CurrentContent = m_CurrentWeaponData.GetUpgrade (m_WeaponUpgradeStats [index].Prop, currentUpgrade);
			upgradeindex = m_CurrentWeaponData.GetWeaponUpgradeIndex (m_WeaponUpgradeStats [index].Prop, currentUpgrade);
			NextContent = m_CurrentWeaponData.GetWeaponUpgrade (m_WeaponUpgradeStats [index].Prop, upgradeindex + 1);
			m_UpgradeContainer [index].CrUvalue.text = "" + m_uiManagerRef.GetUpgradeUIValues (CurrentContent.UpgradeValue, m_WeaponUpgradeStats [index].Prop);
			m_UpgradeContainer [index].Symbol.gameObject.SetActive (true);
			m_UpgradeContainer [index].NextUValue.text = " " + m_uiManagerRef.GetUpgradeUIValues (NextContent.UpgradeValue, m_WeaponUpgradeStats [index].Prop);
			m_UpgradeContainer [index].txtUpgrade.color = SingletonManager<ColorManager>.Get.Green_Color; 
			m_UpgradeContainer [index].AffectValue.color = SingletonManager<ColorManager>.Get.Green_Color; 
			m_UpgradeContainer [index].AffectValue.text = "+" + NextContent.ThreatRatingUpgrade;
			// Gated when the lock level is at or below the current upgrade's index. For example,
			// lock 2 with current index 2 hides the upgrade button and shows the grey gated label.
			if (m_WeaponLevelLock <= CurrentContent.Index) {
				m_UpgradeContainer [index].UpgradeCont.gameObject.SetActive (false);
				m_UpgradeContainer [index].txtGated.color = SingletonManager<ColorManager>.Get.Grey_Color; 
				m_UpgradeContainer [index].GatedCont.gameObject.SetActive (true);
				m_UpgradeContainer [index].DisableImg.SetActive (true);
				SingletonManager<GlobalManager>.Get.StartStopTweenAnimation (m_UpgradeContainer [index].m_WhiteCTA, false);
			}
		} else {
			// No upgrade applied yet: the current value comes from the weapon's base property, and
			// the next value from the first upgrade.
			NextContent = m_CurrentWeaponData.GetWeaponUpgrade (m_WeaponUpgradeStats [index].Prop, upgradeindex + 1);
			m_UpgradeContainer [index].CrUvalue.text = "" + m_uiManagerRef.GetUpgradeUIValues (m_CurrentWeaponData.GetPropertyEffectedByUpgrade (m_WeaponUpgradeStats [index].Prop), m_WeaponUpgradeStats [index].Prop);
			m_UpgradeContainer [index].Symbol.gameObject.SetActive (true);
			m_UpgradeContainer [index].NextUValue.text = " " + m_uiManagerRef.GetUpgradeUIValues (NextContent.UpgradeValue, m_WeaponUpgradeStats [index].Prop);
			m_UpgradeContainer [index].txtUpgrade.color = SingletonManager<ColorManager>.Get.Green_Color; 
			m_UpgradeContainer [index].AffectValue.color = SingletonManager<ColorManager>.Get.Green_Color; 
			m_UpgradeContainer [index].AffectValue.text = "+" + NextContent.ThreatRatingUpgrade;
			m_UpgradeContainer [index].DisableImg.SetActive (false);
		}

	}


	/// <summary>
	/// Shows the skip-timer view for a slot and seeds the skip price from the upgrade's fixed
	/// premium cost.
	/// </summary>
	void SetPendingUpgrade (int index)
	{
		m_UpgradeContainer [index].SkipTimerCont.gameObject.SetActive (true);
		m_UpgradeContainer [index].UpgradeCont.gameObject.SetActive (false);
		m_UpgradeContainer [index].GatedCont.gameObject.SetActive (false);
		m_UpgradeContainer [index].DisableImg.SetActive (false);
		m_UpgradeContainer [index].MaxedCont.gameObject.SetActive (false);
		m_UpgradeContainer [index].UpgradeChangeContainer.gameObject.SetActive (false);



		// Splitting "<type>|<weaponKey>,<pendingUpgrade>,<property>" on commas puts the pending
		// upgrade name at index 1.
		string[] temp = m_WeaponUpgradeStats [index].RegtimerKey.Split (new char[]{ ',' });
		UpgradeContainer content = m_CurrentWeaponData.GetUpgrade (m_WeaponUpgradeStats [index].Prop, temp [1]);
		// UpdateTimer overwrites this every frame with a cost based on the remaining time.
		m_UpgradeContainer [index].SkipCurrencyValue.text = "" + content.TimerAndSkip.CostToSkip.PremiumCurrecny;


	}

	/// <summary>
	/// Highest rating the weapon can reach: its base rating plus the total rating of all upgrades
	/// for each listed property, with at most four properties.
	/// </summary>
	private int GetWeaponMaxUpgradesTR ()
	{
		int totalTr = m_CurrentWeaponData.ThreatRating;
		for (int i = 0; i < m_WeaponUpgradeStats.Count; i++) {
			totalTr += m_CurrentWeaponData.GetAllThreatRating (m_WeaponUpgradeStats [i].Prop);
		}
		return totalTr;
	}

	/// <summary>
	/// Recomputes the preview: the loadout's rating if the shown weapon replaced the equipped one
	/// of this group, its max rating, the page arrows and the recommendation label. The counter
	/// animates towards the new value.
	/// </summary>
	private void UpdateWeaponAndVehicleDetails ()
	{
		GetWeaponUpgradeStats ();
		m_WeaponName.text = SingletonManager<ColorManager>.Get.SetColor (SingletonManager<ColorManager>.Get.Orange_Color, m_CurrentWeaponData.Name);
		// The rating of the equipped weapon with its upgrades is subtracted below, so the preview
		// counts a swap and not an addition. With no equipped weapon it stays 0.
		WeaponLoadout equippLoadout = SingletonManager<GlobalManager>.Get.m_playerProfile.GetEquippedWeaponOfType (m_uiManagerRef.m_WeaponGrpSelected);
		string equipKey = null;
		int equippedWeaponTr = 0;
		if (equippLoadout != null) {
			equipKey = equippLoadout.WeaponKey;
			equippedWeaponTr = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade (equipKey, SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey (equipKey).WeaponUpgrades.AllUpgrades).ThreatRating;
		}
		VehicleData curentVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey (m_uiManagerRef.m_selectedVehicle);
		int actualTr = SingletonManager<GlobalManager>.Get.GetThreatRatingForLoadout(curentVehicle, true);

		int weaponTr = m_CurrentWeaponData.ThreatRating;

		// An unowned weapon counts with its base rating. An owned one counts with its applied
		// upgrades.
		int weaponAtGarage = 0;
		if (m_SelectedWeaponLoadOut == null) {
			weaponAtGarage = m_CurrentWeaponData.ThreatRating;
		} else {
			weaponAtGarage = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade (m_SelectedWeaponLoadOut.WeaponKey, m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades).ThreatRating;
			weaponTr = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade (m_SelectedWeaponLoadOut.WeaponKey, m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades).ThreatRating;
		}
		m_WeaponName.text = SingletonManager<ColorManager>.Get.SetColor (SingletonManager<ColorManager>.Get.Orange_Color, ScriptLocalization.Get (m_CurrentWeaponData.Name)) + weaponAtGarage;

		// Swap preview. A loadout of 500 with an equipped weapon of 120, previewing a weapon of
		// 150, shows 500 + 150 - 120 = 530.
		actualTr = actualTr + weaponTr - equippedWeaponTr;

		m_VehicleName.text = SingletonManager<ColorManager>.Get.SetColor (SingletonManager<ColorManager>.Get.Orange_Color, ScriptLocalization.Get (curentVehicle.Name)) + actualTr;
		int totalWeaponUpgradeTR = GetWeaponMaxUpgradesTR ();
		// At max rating, the max label is hidden and the value reads "MAXED" in green. Otherwise
		// the orange max value is shown.
		if (weaponAtGarage == totalWeaponUpgradeTR) {
			m_LabelMaxed.gameObject.SetActive (false);
			m_WeaponMaxThreatRating.color = SingletonManager<ColorManager>.Get.Green_Color; 
			m_WeaponMaxThreatRating.text = "MAXED";
		} else {
			m_WeaponMaxThreatRating.color = SingletonManager<ColorManager>.Get.Orange_Color; 
			m_LabelMaxed.gameObject.SetActive (true);
			m_WeaponMaxThreatRating.text = "" + totalWeaponUpgradeTR;
		}
		UpdateWeaponChangeArrows ();
		// The name labels filled above are hidden, and only the alternate weapon name stays
		// visible.
		m_VehicleName.gameObject.SetActive (false);
		m_WeaponName.gameObject.SetActive (false);
		m_altitudeIncator.gameObject.SetActive (false);
		m_AltWeaponName.text = SingletonManager<ColorManager>.Get.SetColor (SingletonManager<ColorManager>.Get.Orange_Color, ScriptLocalization.Get (m_CurrentWeaponData.Name));

		// A difference of 1 animates in 0.075 s and anything larger in 0.35 s. Equal values skip
		// the animation.
		if (m_VTRReached != actualTr) {
			float duration = 0.35f;
			if (Mathf.Abs (actualTr - m_VTRReached) < 2) {
				duration = 0.075f;		
			}
			StopCoroutine ("AnimateThreating");
			StartCoroutine (AnimateThreating (m_VTRReached, actualTr, duration));
		}
		PopulateMissionTrInfo ();

		CheckRecommendationStatus ();
	}

	/// <summary>
	/// Counts the displayed rating from startTr to ToReach over duration seconds, then plays the
	/// "ScaleUP" tween.
	/// </summary>
	private IEnumerator AnimateThreating (int startTr, int ToReach, float duration)
	{

		// Tweens under the counter are rewound so that the scale-up starts from its initial state.
		DOTweenAnimation[] 
		allChildren = m_CurrentThreatRating.GetComponentsInChildren<DOTweenAnimation> ();
		for (int i = 0; i < allChildren.Length; i++) {
			allChildren [i].DORewind ();
		}
		float timer = 0;
		while (timer < duration) {
			var progress = timer / duration;
			// The cast truncates, so 100 to 110 at progress 0.55 shows 105.
			m_VTRReached = (int)Mathf.Lerp (startTr, ToReach, progress);
			UpdateThreatRating (m_VTRReached, SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.RequiredThreatRating);
			yield return null;
			timer += Time.deltaTime;
		}

		// The loop can end short of progress 1, so the final value is set exactly.
		m_VTRReached = ToReach;
		UpdateThreatRating (m_VTRReached, SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.RequiredThreatRating);

		m_CurrTRTweenAnimation.DOPlayById ("ScaleUP");
	}

	/// <summary>
	/// Writes the current and required ratings using two-place unit formatting, and colours them by
	/// whether the requirement is met. The tutorial is driven from here too.
	/// </summary>
	void UpdateThreatRating (int curr, int requ)
	{
		m_CurrentThreatRating.text = Extensions.ToUnit (curr, 2);
		m_RequiredThreatRating.text = Extensions.ToUnit (requ, 2);
		// Met requirement: arrows hidden and the value turns green. Outside the listed tutorial
		// states, the tutorial advances, upgrade pulses stop and the Done button pulses.
		// AnimateThreating calls this every frame, so the check runs on each frame of the
		// animation.
		if (curr >= requ) {
			m_arrowsGameObject.SetActive (false);
			m_CurrentThreatRating.color = SingletonManager<ColorManager>.Get.Green_Color; 
			if (SingletonManager<TutorialManager>.Get != null) {
				if (SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S3_GO_TO_MISSION
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.PVE_ENDS
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.TUTORIAL_COMPLETED
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S5_REWARDS_5
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S5_GO_TO_MISSION
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S6_REWARD_6
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S6_LOADOUT_MSG
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S6_FIND_MATCH
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S4_MAPSCREEN_MSG_1_HIDE) {
					SingletonManager<TutorialManager>.Get.SetNextState ();

					for (int i = 0; i < m_UpgradeContainer.Count; i++) {
						SingletonManager<GlobalManager>.Get.StartStopTweenAnimation (m_UpgradeContainer [i].m_WhiteCTA, false);
					}
					SingletonManager<GlobalManager>.Get.StartStopTweenAnimation (m_DoneBtnWhiteCTA, true, false);

				}
			}
		} else {
			// Below requirement: arrows shown, the value turns red, and outside the listed
			// tutorial states the Done button pulse stops.
			m_arrowsGameObject.SetActive (true);
			m_CurrentThreatRating.color = SingletonManager<ColorManager>.Get.Red_Color; 
			if (SingletonManager<TutorialManager>.Get != null) {
				if (SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S3_GO_TO_MISSION
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.PVE_ENDS
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S6_REWARD_6
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S6_LOADOUT_MSG
				    && SingletonManager<TutorialManager>.Get.CurrentState () != TutorialManager.TutorialState.S6_FIND_MATCH) { 
					SingletonManager<GlobalManager>.Get.StartStopTweenAnimation (m_DoneBtnWhiteCTA, false);
				}
			}
		}
	}

	/// <summary>
	/// Waits one frame before calling the tutorial arrow indicator.
	/// </summary>
	private IEnumerator HideArrow ()
	{
		yield return null;
		SingletonManager<TutorialManager>.Get.ArrowIndicator ();
	}

	/// <summary>
	/// Opens the upgrade popup for a slot's property. It needs an owned weapon, because it reads
	/// m_SelectedWeaponLoadOut.
	/// </summary>
	public void UpgradeContainerClicked (int index)
	{

		// Ignored while an upgrade popup is already on top of the popup stack, so repeated clicks
		// don't stack popups.
		if (PopupController.Instance.popUpHistory.Count > 0 && PopupController.Instance.popUpHistory.Peek ().name.Contains ("WeaponUpgradePopup")) {
			return;
		}

		// Ignored while StopInteraction has locked the slots.
		if (m_UpgradeContainerInteraction [index]) {
			return;
		}

		if (SingletonManager<TutorialManager>.Get != null) {
			if (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.S5_LOADOUT_ARROW) {
				SingletonManager<TutorialManager>.Get.SetNextState ();
			}
		}

		AudioController.Instance.PlayUISound ("popup", false);
		SendRGAforUpgrade (index);
		WeaponUpgradePopup popup = (WeaponUpgradePopup)PopupController.Instance.ActivatePopup ("WeaponUpgradePopup", null, SlideFrom.RIGHTSIDE);
		popup.SetPopupInfo (m_SelectedWeaponLoadOut.WeaponKey, this.m_WeaponUpgradeStats [index].Prop, "MiniLoadOut");
		// Closing the popup rebuilds the details and the status containers, so finished or started
		// upgrades show.
		popup.OnClosed = RefreshMiniLoadOut;
		// The local-modifications flag is set to 1 only if it is still 0.
		if (PlayerPrefs.GetInt ("SS2GA.HAS_LOCAL_MODIFICATIONS").Equals (0)) {
			PlayerPrefs.SetInt ("SS2GA.HAS_LOCAL_MODIFICATIONS", 1);
		}
	}

	/// <summary>
	/// Locks all upgrade slots for two seconds, then unlocks them.
	/// </summary>
	IEnumerator StopInteraction ()
	{
		for (int i = 0; i < m_UpgradeContainerInteraction.Count; i++) {
			m_UpgradeContainerInteraction [i] = true;
		}
		yield return new WaitForSeconds (2); 
		EnableInteraction ();
	}

	/// <summary>
	/// Clears every slot lock. OnEnable, DoneBtnClicked and paging call it so a stale lock never
	/// carries over.
	/// </summary>
	private void EnableInteraction ()
	{
		for (int i = 0; i < m_UpgradeContainerInteraction.Count; i++) {
			m_UpgradeContainerInteraction [i] = false;
		}
	}

	/// <summary>
	/// For every owned weapon and every property except None, registers the pending upgrade's timer
	/// under the same key format CheckForPendingUpgrade builds. WeaponUpgradeComplete is the
	/// callback.
	/// </summary>
	void RegisterPlayerOwnedWeaponUpgradeKeys ()
	{
		for (int i = 0; i < SingletonManager<GlobalManager>.Get.m_playerProfile.OwnedWeapons.Count; i++) {
			foreach (eUprgradableProps prop in Enum.GetValues(typeof(eUprgradableProps))){
				if (prop != eUprgradableProps.None) {
					if (SingletonManager<GlobalManager>.Get.m_playerProfile.OwnedWeapons [i].PendingWeaponUpgrades.AllUpgrades [(int)prop] != null
					    && SingletonManager<GlobalManager>.Get.m_playerProfile.OwnedWeapons [i].PendingWeaponUpgrades.AllUpgrades [(int)prop] != string.Empty) {
						string regkey = SingletonManager<GlobalManager>.Get.m_playerProfile.OwnedWeapons [i].WeaponKey + "," + SingletonManager<GlobalManager>.Get.m_playerProfile.OwnedWeapons [i].PendingWeaponUpgrades.AllUpgrades [(int)prop] + "," + prop.ToString ();
						AsyncController.Instance.m_timeManager.RegisterTimeEvent (LocalPushNotificationManager.Type.Weapon + "|" + regkey, m_uiManagerRef.WeaponUpgradeComplete, TimerManager.eUnitType.SECONDS);
					}
				}
			}
		}
	}

	/// <summary>
	/// Unlocks a level-locked weapon for its unlock price. If the player can't pay, the
	/// insufficient-currency popup opens with this method as its retry callback.
	/// </summary>
	public void UnlockedBtnClicked ()
	{
		AudioController.Instance.PlayUISound ("button_click", false);
		CurrencyItem cs = m_UnlockBtnCurencyContainer.GetCurrencyItem ();
		if (!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy (cs)) {
			if (Debug.isDebugBuild) {
				Debug.LogWarning ("Insuffiecient Premium Funds");
			}
			PopupController.Instance.ActivateInsufficientCurrencyPopup (cs, UnlockedBtnClicked);
		} else {
			// After payment, the weapon is added and its loadout reloaded. m_SelectedWeaponLoadOut
			// must be non-null before RefreshMiniLoadOut so that the status becomes OWNED.
			SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase (cs);
			SingletonManager<GlobalManager>.Get.m_playerProfile.AddWeaponToInventory (m_CurrentWeaponData);
			m_SelectedWeaponLoadOut = SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey (m_CurrentWeaponData.Key);
			m_WeaponLevelLockOnEnabling = m_uiManagerRef.GetWeaponLockedAtLevel (m_CurrentWeaponData, m_SelectedWeaponLoadOut);
			SingletonManager<GlobalManager>.Get.m_playerProfile.SetEquippedWeapon (m_CurrentWeaponData.Key);
			SingletonManager<GlobalManager>.Get.RefreshWeaponLoadout ();
			MessageManagerScript.WeaponVehicleUpgradeComplete ();
			RefreshMiniLoadOut ();
			// Started by name so that the StopCoroutine calls by name elsewhere can cancel it.
			StartCoroutine ("AnimateWeaponPurchase");
			SendRGAOnAssetBuy (cs);
		}
	}

	/// <summary>
	/// Buys a weapon at its listed price. The order matches UnlockedBtnClicked, and afterwards the
	/// weapon image is also redrawn as bought.
	/// </summary>
	public void BuyBtnClicked ()
	{
		AudioController.Instance.PlayUISound ("button_click", false);
		CurrencyItem cs = m_BuyBtnCurencyContainer.GetCurrencyItem ();
		if (!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy (cs)) {
			if (Debug.isDebugBuild) {
				Debug.LogWarning ("Insuffiecient Premium Funds");
			}
			PopupController.Instance.ActivateInsufficientCurrencyPopup (cs, BuyBtnClicked);
		} else {
			SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase (cs);
			SingletonManager<GlobalManager>.Get.m_playerProfile.AddWeaponToInventory (m_CurrentWeaponData);
			m_SelectedWeaponLoadOut = SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey (m_CurrentWeaponData.Key);
			m_WeaponLevelLockOnEnabling = m_uiManagerRef.GetWeaponLockedAtLevel (m_CurrentWeaponData, m_SelectedWeaponLoadOut);
			SingletonManager<GlobalManager>.Get.m_playerProfile.SetEquippedWeapon (m_CurrentWeaponData.Key);
			SingletonManager<GlobalManager>.Get.RefreshWeaponLoadout ();
			MessageManagerScript.WeaponVehicleUpgradeComplete ();
			RefreshMiniLoadOut ();
			StartCoroutine ("AnimateWeaponPurchase");
			SendRGAOnAssetBuy (cs);
			m_WeaponImageHandler.SetWeapon (m_CurrentWeaponData.IconName + "_Sideways", true);
		}
		// The local-modifications flag is set on every click, whether or not the purchase
		// succeeded.
		if (PlayerPrefs.GetInt ("SS2GA.HAS_LOCAL_MODIFICATIONS").Equals (0)) {
			PlayerPrefs.SetInt ("SS2GA.HAS_LOCAL_MODIFICATIONS", 1);
		}
	}

	/// <summary>
	/// Equips the shown weapon if owned, then leaves for the screen named in
	/// m_miniLoadOutOpenedVia. An unowned weapon leaves the current equipment as it was.
	/// </summary>
	public void DoneBtnClicked ()
	{
		EnableInteraction ();
		AudioController.Instance.PlayUISound ("button_click", false);
		if (m_SelectedWeaponLoadOut != null) {
			SingletonManager<GlobalManager>.Get.m_playerProfile.SetEquippedWeapon (m_CurrentWeaponData.Key);
			SingletonManager<GlobalManager>.Get.RefreshWeaponLoadout ();
			MessageManagerScript.WeaponVehicleUpgradeComplete ();
		}
		ParentManager.EmptyPrefabStack ();
		// The prefab stack is emptied before switching state, and the switch is told not to empty
		// it again.
		ParentManager.SwitchState (m_miniLoadOutOpenedVia, skipEmptyingStack: false);
		if (SingletonManager<TutorialManager>.Get != null) {
			if (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.S5_PURCHASE_MSG) {
				SingletonManager<TutorialManager>.Get.SetNextState ();
			}
		}
	}

	/// <summary>
	/// Event handler for finished upgrades. key[0] is the weapon key, and only an upgrade of the
	/// shown weapon refreshes the details.
	/// </summary>
	private void WeaponUpgradeCompleted (string[] key)
	{
		if (m_CurrentWeaponData.Key == key [0]) {
			m_uiManagerRef.toshowWeaponScanlines = true;
			UpdateWeaponAndVehicleDetails ();
		}
	}

	/// <summary>
	/// Rebuilds details first and status containers second. The second step reads the upgrade slot
	/// list the first one rebuilds.
	/// </summary>
	void RefreshMiniLoadOut ()
	{
		UpdateWeaponAndVehicleDetails ();
		UpdateWeaponStatusContainers ();
	}

	/// <summary>
	/// Pages to the next or previous weapon. The arrow's interactable flag, kept by
	/// UpdateWeaponChangeArrows, is the bound check that keeps the index inside the list.
	/// </summary>
	public void WeaponChangeArrowBtnClicked (bool _next)
	{
		if (_next && !m_WeaponChangeRightArrow.interactable) {
			return;
		}
		if (!_next && !m_WeaponChangeLeftArrow.interactable) {
			return;
		}
		if (_next) {
			m_CurrentWeaponIndex++;
		} else {
			m_CurrentWeaponIndex--;
		}
		StopCoroutine ("AnimateWeaponPurchase");
		VisibleUpgradeContainers (true);
		GetValuesForScreen ();
		EnableInteraction ();
		RefreshMiniLoadOut ();
		Instatiate3dWeapon ();

		AudioController.Instance.PlayUISound ("button_click", false);
	}

	/// <summary>
	/// With five weapons, index 4 disables the right arrow and index 0 disables the left. A single
	/// weapon disables both.
	/// </summary>
	private void UpdateWeaponChangeArrows ()
	{
		if (m_CurrentWeaponIndex >= lst_Weaponkeys.Count - 1) {
			m_WeaponChangeRightArrow.interactable = false;
		} else {
			m_WeaponChangeRightArrow.interactable = true;
		}

		if (m_CurrentWeaponIndex <= 0) {
			m_WeaponChangeLeftArrow.interactable = false;
		} else {
			m_WeaponChangeLeftArrow.interactable = true;
		}
	}

	/// <summary>
	/// Picks the weapon to open on. It defaults to the UI manager's selection and is replaced only
	/// for PVE missions outside Try_Before_Buy and Grind, when the selected weapon's tier is below
	/// the tier chosen for the mission.
	/// </summary>
	public void AlgoWeaponRecommendation ()
	{
		m_Weaponkey = m_uiManagerRef.m_selectedKey;
		if (m_miniLoadOutOpenedVia != "UGUIPVPScreenPanel" 
			&& SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory != eMissionCategory.Try_Before_Buy
			&& SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory != eMissionCategory.Grind)
		{
			WeaponData SelectedWeapon = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(m_uiManagerRef.m_selectedKey);
			int requiredTier = SelectedWeapon.TierIndex;
			//check if selectedWeapon tiers are lower than the tier selected

			if(requiredTier < SingletonManager<GlobalManager>.Get.m_currentSeledtedTier)
			{
				//check if garage has weapons of  curent tier
				if(m_uiManagerRef.GetPurchasedWeaponMaxTier(m_uiManagerRef.m_WeaponGrpSelected) < SingletonManager<GlobalManager>.Get.m_currentSeledtedTier)
				{
					//Garage does not have weapons of current tier so just auto select first item of current owned vehicle type
					if(SelectedWeapon.MyType == TypeInfoScript.WeaponGroup.AMR
						|| SelectedWeapon.MyType == TypeInfoScript.WeaponGroup.Bomb)
					{
						// An equipped AMR or Bomb keeps the player's selection even when its tier
						// is too low.
						if(SingletonManager<GlobalManager>.Get.m_playerProfile.GetEquippedWeaponOfType(SelectedWeapon.MyType)!=null)
						{
							return;
						}
					}

					// Takes the first weapon in list order whose tier equals the chosen tier. If
					// none matches, the selection is kept.
					for(int i=0; i<lst_Weaponkeys.Count;i++)
					{
						if(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier == lst_Weaponkeys[i].TierIndex)
						{
							m_Weaponkey = lst_Weaponkeys[i].Key;
							break;
						}
					}

				}
				else
				{
					//find max tier weapon of selected type in owned weapons
					int maxTier = m_uiManagerRef.GetPurchasedWeaponMaxTier(m_uiManagerRef.m_WeaponGrpSelected);
					// Among owned weapons whose tier is at least both the highest owned tier and
					// the chosen tier, the one with the highest upgraded rating wins. A tie keeps
					// the first one found.
					int maxTr = 0;
					List<WeaponLoadout> ownedWeapon = SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponsForType(m_uiManagerRef.m_WeaponGrpSelected);
					foreach(WeaponLoadout loadout in ownedWeapon)
					{
						WeaponData w = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(loadout.WeaponKey);
						int tier = w.TierIndex;
						if(tier >= maxTier && tier >= SingletonManager<GlobalManager>.Get.m_currentSeledtedTier)
						{
							WeaponLoadout weaponLoadout = SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey(loadout.WeaponKey);
							int weaponTR = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(weaponLoadout.WeaponKey,weaponLoadout.WeaponUpgrades.AllUpgrades).ThreatRating;
							if(weaponTR > maxTr)
							{
								maxTr = weaponTR;
								m_Weaponkey = weaponLoadout.WeaponKey;
							}
						}
					} 
				}
			}
		}
	}

	/// <summary>
	/// Labels the shown weapon "incompatible" when its tier is below the chosen tier. It labels it
	/// "recommended" when the equipped weapon's tier is below the chosen tier and this one's isn't.
	/// Otherwise the label is hidden.
	/// </summary>
	private void CheckRecommendationStatus ()
	{
		
		// When this condition fails, the label is left as it was. InitScreenDetails hides it on
		// entry.
		if (m_uiManagerRef.IsRecommendationValid (m_uiManagerRef.m_WeaponGrpSelected) && m_miniLoadOutOpenedVia != "UGUIPVPScreenPanel") {
			string eqWeaponKey = SingletonManager<GlobalManager>.Get.m_playerProfile.GetEquippedWeaponOfType (m_uiManagerRef.m_WeaponGrpSelected).WeaponKey;
			WeaponData eqWeapon = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey (eqWeaponKey);

			int currentTier = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(eqWeapon.Key).TierIndex;

			if (m_CurrentWeaponData.TierIndex < SingletonManager<GlobalManager>.Get.m_currentSeledtedTier) {
				m_RecommendObj.SetActive (true);

				m_RecommendTxt.color = SingletonManager<ColorManager>.Get.TextWarning_Color; 
				m_RecommendTxt.text = ScriptLocalization.Get ("key_incompatible");
			}
			else if(currentTier < SingletonManager<GlobalManager>.Get.m_currentSeledtedTier 
				&& m_CurrentWeaponData.TierIndex >= SingletonManager<GlobalManager>.Get.m_currentSeledtedTier){
					m_RecommendObj.SetActive (true);
					m_RecommendTxt.color = SingletonManager<ColorManager>.Get.Green_Color; 
					m_RecommendTxt.text = ScriptLocalization.Get ("key_recommended");
			}
			else {
				m_RecommendObj.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Creates the weapon image at most once, then shows the current weapon's sideways icon in its
	/// bought or unbought look.
	/// </summary>
	private void Instatiate3dWeapon ()
	{
		if (m_WeaponImageRef == null) {
			m_WeaponImageRef = Instantiate (m_WeaponImagePrefab);
			m_WeaponImageRef.SetParent (m_WeaponImagePositionRef, false);
			// As the first sibling, the image is drawn before the other children of the position
			// reference and therefore appears behind them.
			m_WeaponImageRef.SetAsFirstSibling ();
			m_WeaponImageHandler = m_WeaponImageRef.GetComponent<WeaponImageHandler> ();
		}
		m_WeaponImageHandler.SetWeapon (m_CurrentWeaponData.IconName + "_Sideways", SingletonManager<GlobalManager>.Get.m_playerProfile.IsWeaponBought (m_CurrentWeaponData.Key));
	}

	private void ShowScanLineEffect ()
	{

	}

	/// <summary>
	/// Covers every upgrade slot, waits for twice the scan-line time plus short steps, and then
	/// adopts m_WeaponLevelLock as the level seen on entry. ref3Dgo must be set, because its
	/// scan-line component gives the wait.
	/// </summary>
	private IEnumerator AnimateDisableImg ()
	{
		// Remembers the last slot that was uncovered before the loop covers them all. That slot is
		// skipped in the staggered waits below.
		int indexofcurrent = 0;
		for (int i = 0; i < m_WeaponUpgradeStats.Count; i++) {
			if (!m_UpgradeContainer [i].DisableImg.activeSelf) {
				indexofcurrent = i;
			}
			m_UpgradeContainer [i].DisableImg.SetActive (true);
		}
		yield return new WaitForSeconds (ref3Dgo.GetComponent<WeaponScanline> ().m_timeinsec * 2);

		yield return new WaitForSeconds (0.2f);
		for (int i = 0; i < m_WeaponUpgradeStats.Count; i++) {
			if (i != indexofcurrent)
				yield return new WaitForSeconds (0.2f);

		}
		// From now on, the lock level seen on entry matches the current one.
		m_WeaponLevelLockOnEnabling = m_WeaponLevelLock;
	}

	/// <summary>
	/// Purchase effect: hides the slots, starts the particles on the next frame, then pops the
	/// slots in one by one. Each slot starts from the 1.2 scale and plays its own tween, waiting
	/// for that tween's duration.
	/// </summary>
	private IEnumerator AnimateWeaponPurchase ()
	{	
		VisibleUpgradeContainers (false);
		yield return null;
		m_WeaponPurchaseParticleParentObj.SetActive (true);
		m_WeaponPurchaseFX.Play ();
		for (int i = 0; i < m_WeaponUpgradeStats.Count; i++) {
			m_UpgradeContainer [i].UpgradeObj.localScale = UpgradeStatsLocalScale;
			m_UpgradeContainer [i].UpgradeObj.gameObject.SetActive (true);
			DOTweenAnimation anim = m_UpgradeContainer [i].UpgradeObj.GetComponent<DOTweenAnimation> ();
			if (anim != null) {
				anim.DOPlay ();
				yield return new WaitForSeconds (anim.duration);
			}

		}
		yield return new WaitForEndOfFrame ();
		yield return new WaitForSeconds (2.8f);
	}

	private Vector3 ref3DgoIntialPos = new Vector3 (288f, 177f, 84f);

	/// <summary>
	/// Starting scale for the slot pop-in. VisibleUpgradeContainers puts the scale back to 1.
	/// </summary>
	private Vector3 UpgradeStatsLocalScale = new Vector3 (1.2f, 1.2f, 1f);

	/// <summary>
	/// Puts the slots back at scale 1 with their tweens rewound, shows or hides them, rewinds the
	/// button tweens and stops the purchase particles. Any interrupted purchase animation leaves
	/// the slots in this state.
	/// </summary>
	private void VisibleUpgradeContainers (bool val)
	{
		for (int i = 0; i < m_WeaponUpgradeStats.Count; i++) {
			m_UpgradeContainer [i].UpgradeObj.localScale = Vector3.one;
			DOTweenAnimation anim = m_UpgradeContainer [i].UpgradeObj.GetComponent<DOTweenAnimation> ();
			if (anim != null) {
				anim.DORewind ();
			}
			m_UpgradeContainer [i].UpgradeObj.gameObject.SetActive (val);
		}
		m_EquippedbtnAnimatation.DORewind ();
		m_DoneBtnAnimatation.DORewind ();
		m_goAnimatatedDoneBtn.gameObject.SetActive (false);
		if (m_WeaponPurchaseParticleParentObj != null) {
			m_WeaponPurchaseParticleParentObj.SetActive (false);
			m_WeaponPurchaseFX.Stop ();
		}
	}

	/// <summary>
	/// Sends a purchase analytics event. Currency ids are "1" grind, "2" intel and "3" premium. The
	/// balance is read after OnSuccessfulPurchase, so it is the balance after payment.
	/// </summary>
	private void SendRGAOnAssetBuy (CurrencyItem item)
	{
		RGAEvent ev = new RGAEvent ();
		ev.EventName = "Asset_Buy";
		ev.Param_0 = "Weapon";
		ev.Param_1 = m_CurrentWeaponData.Key;
		ev.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
		ev.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
		ev.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
		ev.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
		ev.Param_9 = "MiniLoadOut";
		ev.Param_10 = "Sink";
		switch (item.type)
		{
		case eCurrencyType.GRIND:
			ev.currencyID = "1";
			ev.currencyAmount = "" + item.value;
			ev.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
			break;
		case eCurrencyType.INTEL:
			ev.currencyID = "2";
			ev.currencyAmount = "" + item.value;
			ev.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
			break;
		case eCurrencyType.PREMIUM:
			ev.currencyID = "3";
			ev.currencyAmount = "" + item.value;
			ev.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
			break;
		}
		ev.SendEvent ();
	}

	/// <summary>
	/// Sends an upgrade-menu analytics event with the weapon, the property and "HA" or "LA" for the
	/// weapon's vehicle group. It needs an owned weapon.
	/// </summary>
	private void SendRGAforUpgrade (int index)
	{
		RGAEvent ev = new RGAEvent ();
		ev.EventName = "Upgrade_Menu";
		ev.Param_0 = "Weapon";
		ev.Param_1 = m_SelectedWeaponLoadOut.WeaponKey;
		ev.Param_2 = m_WeaponUpgradeStats [index].Prop.ToString ();
		if (m_uiManagerRef.GetVehicleGroupForWeapon (m_SelectedWeaponLoadOut.MyWeaponType) == eVehicleType.HIGHALTITUDE) {
			ev.Param_3 = "HA";
		} else {
			ev.Param_3 = "LA";
		}
		ev.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
		ev.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
		ev.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
		ev.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
		ev.Param_9 = "MiniLoadOut";
		ev.SendEvent ();
	}

	/// <summary>
	/// Purchase state of the shown weapon, produced by CheckWeaponStatus.
	/// </summary>
	private enum WeaponStatus
	{
		OWNED,
		NOTOWNED,
		LOCKED,
		EXCLUSIVE}

	;

	/// <summary>
	/// Per-slot upgrade state. TimerActivated, RegtimerKey and SkipTimeInseconds are filled by
	/// CheckForPendingUpgrade and read by UpdateTimer.
	/// </summary>
	private class clsUpgradeStats
	{
		public eUprgradableProps Prop = eUprgradableProps.None;
		public bool TimerActivated = false;
		public int SkipTimeInseconds = 0;
		public string RegtimerKey = string.Empty;
	}

	/// <summary>
	/// Rebuilt by GetWeaponUpgradeStats for each weapon. Index i matches m_UpgradeContainer[i].
	/// </summary>
	private List<clsUpgradeStats> m_WeaponUpgradeStats = new List<clsUpgradeStats> ();

	/// <summary>
	/// Current level at which the weapon's upgrades are gated. It is -1 until SetUpgradeContainers
	/// sets it.
	/// </summary>
	private int
		m_WeaponLevelLock = -1;
	/// <summary>
	/// Gating level recorded on entry or on purchase. AnimateDisableImg copies the current level
	/// into it.
	/// </summary>
	private int
		m_WeaponLevelLockOnEnabling = -1;




	// Weapon upgrade container objects

	void LoadWeaponUpgrades (bool _loadUnload)
	{

		// True shows the upgrade and power panels for an owned weapon, creating the template copy
		// once and handing it the current loadout. False hides all three panels.
		if (_loadUnload) {

			LoadPurchasePanel ();

			m_weaponUpgradePurchasePanelParent.SetActive (true);
			m_weaponPowerInfoPanelParent.SetActive (true);
			m_weaponUpgradeTemplateParent.SetActive (true);
			// populate panels with data
			if (m_weaponUpgradePanelRefGO == null) {
				// Instantiated only on first use and reused afterwards. Later calls just pass in
				// the new loadout.
				var go = Instantiate (m_weaponUpgradeTemplate) as GameObject;
				go.transform.SetParent (m_weaponUpgradeTemplateParent.transform, false);
				m_weaponUpgradePanelRefGO = go;

			} 
			MiniloadoutWeaponUpgradeController miniUpgradeController = m_weaponUpgradePanelRefGO.GetComponent <MiniloadoutWeaponUpgradeController> ();

			miniUpgradeController.m_uiManagerRef = m_uiManagerRef;
			miniUpgradeController.WeaponLoadOutForUpgrades = this.m_SelectedWeaponLoadOut;
		} else {
			m_weaponPowerInfoPanelParent.SetActive (false);
			m_weaponUpgradeTemplateParent.SetActive (false);
			m_weaponUpgradePurchasePanelParent.SetActive (false);
		}
	}

	/// <summary>
	/// Creates the purchase panel once, then re-initialises it on every call with the current
	/// loadout.
	/// </summary>
	void LoadPurchasePanel ()
	{
		if (m_weaponUpgradePurchasePanelRefGO == null) {
			var go = Instantiate (m_weaponUpgradePurchasePanel) as GameObject;
			go.transform.SetParent (m_weaponUpgradePurchasePanelParent.transform, false);
			m_weaponUpgradePurchasePanelRefGO = go;
		}
		MinoloadoutUpgradePurchaseController purchaseController = m_weaponUpgradePurchasePanelRefGO.GetComponent<MinoloadoutUpgradePurchaseController> ();

		purchaseController.m_uiManagerRef = m_uiManagerRef;
		purchaseController.m_weaponLoadOutForUpgrades = this.m_SelectedWeaponLoadOut;
		purchaseController.Initialize ();
	}


	/// <summary>
	/// Also called from the RefreshWeaponUpgradePowerInfoPanel event. The optional text is appended
	/// in green after the weapon's rating. Unlike UpdateWeaponAndVehicleDetails, the current-power
	/// colour uses the loadout's rating without the swap preview.
	/// </summary>
	private void PopulateMissionTrInfo (string _upgradeTrInfo = null)
	{
		VehicleData curentVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey (m_uiManagerRef.m_selectedVehicle);
		int actualTr = SingletonManager<GlobalManager>.Get.GetThreatRatingForLoadout (curentVehicle, true);

		int weaponAtGarage = 0;
		if (m_SelectedWeaponLoadOut == null) {
			weaponAtGarage = m_CurrentWeaponData.ThreatRating;
		} else {
			weaponAtGarage = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade (m_SelectedWeaponLoadOut.WeaponKey, m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades).ThreatRating;
		}

		// A null _upgradeTrInfo is passed straight to SetColor.
		m_weaponPowerTR.text = weaponAtGarage + SingletonManager<ColorManager>.Get.SetColor (SingletonManager<ColorManager>.Get.Green_Color, _upgradeTrInfo);
		                                                                                         
		m_Power.text = ScriptLocalization.Get ("key_power") + "  " + weaponAtGarage + "/" + SingletonManager<ColorManager>.Get.SetColor (SingletonManager<ColorManager>.Get.Orange_Color, GetWeaponMaxUpgradesTR ().ToUnit (2));    

		m_StarRating.SetRating (weaponAtGarage);

		// Red while the loadout is below the mission requirement, green once it meets it.
		if (actualTr < SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.RequiredThreatRating) {
			m_lblCurrentPower.color = SingletonManager<ColorManager>.Get.Red_Color; 
			m_imgCurrentPowerBorder.color = SingletonManager<ColorManager>.Get.Red_Color; 

			for (int i = 0; i < m_arrowsForCurrentPower.Count; i++) {
				m_arrowsForCurrentPower [i].color = SingletonManager<ColorManager>.Get.Red_Color; 
			}
		} else {
			m_imgCurrentPowerBorder.color = SingletonManager<ColorManager>.Get.Green_Color; 
			m_lblCurrentPower.color = SingletonManager<ColorManager>.Get.Green_Color; 

			for (int i = 0; i < m_arrowsForCurrentPower.Count; i++) {
				m_arrowsForCurrentPower [i].color = SingletonManager<ColorManager>.Get.Green_Color;
			}
		}
		m_lblCurrentPower.text = ScriptLocalization.Get ("key_currentPower") + " " + SingletonManager<ColorManager>.Get.SetColor (SingletonManager<ColorManager>.Get.White_Color, actualTr.ToString ());
	}

}
