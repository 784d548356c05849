using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// The start, MainUI scene: the home screen, the header, the menu popups (issue 6).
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
		});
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
