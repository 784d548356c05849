using System;
using UnityEngine;

/// <summary>
/// The game's event bus: screens and mission objects subscribe to the events, the raise methods call every subscriber.
/// </summary>
public static class MessageManagerScript
{
	#region Mission

	public static event Action<GameObject> GameObjectDeactivatedEventList;
	public static event Action<GameObject, GameObject> GameObjectDiedEventList;
	public static event Action<string, Transform> ProjectileEventList;
	public static event Action<string, float> SetStatEventList;
	public static event Action<float> CheckForPointsReachedList;
	public static event Action<MissionManagerScript.MissionState> MissionEndEventList;
	public static event Action<MissionData> MissionOverEventList;
	public static event Action<string, string, int> MissionUpdateInfoEventList;
	public static event Action<string, float> SendHUDMessage;
	public static event Action PauseGameEventList;
	public static event Action UnPauseGameEventList;
	public static event Action<eVehicleType> PVPVehicleAlterdEventList;
	public static event Action<int> PVPUnitAddedEventList;
	public static event Action LowerVehicleAltitudeEventList;
	public static event Action<bool> ShieldActivateEvent;
	public static event Action<int> PlayerFiredCountermeasuresEventList;
	public static event Action<string> PlayerFireSpecialWeaponEventList;
	public static event Action<string> PassiveConsumableWeaponSelectionEventList;
	public static event Action<TypeInfoScript.ConsumableType> ReloadedSpecialWeaponEventList;
	public static event Action<TypeInfoScript.ConsumableType, float> SpecialWeaponReloadTimerEventList;

	public static void MissionEndEvent(MissionManagerScript.MissionState _state)
	{
		if (MissionEndEventList != null)
			MissionEndEventList(_state);
	}

	public static void MissionOverEvent(MissionData _mission)
	{
		if (MissionOverEventList != null)
			MissionOverEventList(_mission);
	}

	public static void MissionUpdateInfo(string _current, string _target, int _hudIndex)
	{
		if (MissionUpdateInfoEventList != null)
			MissionUpdateInfoEventList(_current, _target, _hudIndex);
	}

	/// <summary>
	/// Adds _amount to a mission stat and tells the stat listeners its new value.
	/// </summary>
	public static void IncStatEvent(string _stat, int _amount)
	{
		SetStatEvent(_stat, StatManagerScript.GetStat(_stat) + _amount);
	}

	public static void SetStatEvent(string _stat, float _value)
	{
		StatManagerScript.SetStat(_stat, _value);
		if (SetStatEventList != null)
			SetStatEventList(_stat, _value);
	}

	public static void PauseGameEvent()
	{
		if (PauseGameEventList != null)
			PauseGameEventList();
	}

	public static void ShieldActivate(bool _activate)
	{
		if (ShieldActivateEvent != null)
			ShieldActivateEvent(_activate);
	}

	public static void SpecialWeaponReloadTimer(TypeInfoScript.ConsumableType _type, float _reloadTime)
	{
		if (SpecialWeaponReloadTimerEventList != null)
			SpecialWeaponReloadTimerEventList(_type, _reloadTime);
	}

	public static void ReloadedSpecialWeapon(TypeInfoScript.ConsumableType _type)
	{
		if (ReloadedSpecialWeaponEventList != null)
			ReloadedSpecialWeaponEventList(_type);
	}

	public static void UnPauseGameEvent()
	{
		if (UnPauseGameEventList != null)
			UnPauseGameEventList();
	}

	public static void PVPUnitAdded(int _count)
	{
		if (PVPUnitAddedEventList != null)
			PVPUnitAddedEventList(_count);
	}

	public static void LowerVehicleAltitude()
	{
		if (LowerVehicleAltitudeEventList != null)
			LowerVehicleAltitudeEventList();
	}

	public static void PlayerFireSpecialWeaponEvent(string _droneName)
	{
		if (PlayerFireSpecialWeaponEventList != null)
			PlayerFireSpecialWeaponEventList(_droneName);
	}

	#endregion

	#region Tutorial

	public static event Action TutorialProgressionEventList;
	public static event Action<TutorialManager.TutorialState> SkipIntroEventList;

	public static void TutorialProgressionEvent()
	{
		if (TutorialProgressionEventList != null)
			TutorialProgressionEventList();
	}

	public static void SkipIntroEvent(TutorialManager.TutorialState _toState)
	{
		if (SkipIntroEventList != null)
			SkipIntroEventList(_toState);
	}

	#endregion

	#region Menus

	public static event Action RefreshPlayerProfileEventList;
	public static event Action IntellCollectButtonClickEvent;
	public static event Action<bool, bool> UIHeaderShowHideStateEvent;
	public static event Action InboxInitialisedEventList;
	public static event Action PVPUnlockedEventList;
	public static event Action<int> PVPUpgradeCompletePopupEvent;
	public static event Action TierButtonClickedEvent;
	public static event Action TiersInactive;
	public static event Action TierUnlockedIntroComplete;
	public static event Action RegisterProgressionMissionComplete;
	public static event Action RegisterAllMissionsAnimation;
	public static event Action OnWeaponVehicleUpgradeDone;

	public static void RefreshPlayerProfileEvent()
	{
		if (RefreshPlayerProfileEventList != null)
			RefreshPlayerProfileEventList();
	}

	public static void IntelCollectButtonClicked()
	{
		if (IntellCollectButtonClickEvent != null)
			IntellCollectButtonClickEvent();
	}

	public static void InboxInitialisedEvent()
	{
		if (InboxInitialisedEventList != null)
			InboxInitialisedEventList();
	}

	public static void PVPUnlockedEvent()
	{
		if (PVPUnlockedEventList != null)
			PVPUnlockedEventList();
	}

	public static void PVPUpgradeCompletePopUp(int _upgradeType)
	{
		if (PVPUpgradeCompletePopupEvent != null)
			PVPUpgradeCompletePopupEvent(_upgradeType);
	}

	public static void TierButtonClicked()
	{
		if (TierButtonClickedEvent != null)
			TierButtonClickedEvent();
	}

	public static void SetAllTiersInactive()
	{
		if (TiersInactive != null)
			TiersInactive();
	}

	public static void OnNewTierIntroComplete()
	{
		if (TierUnlockedIntroComplete != null)
			TierUnlockedIntroComplete();
	}

	public static void OnProgressionMissionComplete()
	{
		if (RegisterProgressionMissionComplete != null)
			RegisterProgressionMissionComplete();
	}

	public static void CheckAllMissionIconAnim()
	{
		if (RegisterAllMissionsAnimation != null)
			RegisterAllMissionsAnimation();
	}

	public static void WeaponVehicleUpgradeComplete()
	{
		if (OnWeaponVehicleUpgradeDone != null)
			OnWeaponVehicleUpgradeDone();
	}

	#endregion

	#region Weapon upgrades

	public static event Action<string[]> WeaponUpgradeCompleteEventList;
	public static event Action<string> RefreshUpgradeBtnStateOnComplete;
	public static event Action RefreshToUnlockUpgrades;
	public static event Action AllUpgradesMaxedOut;
	public static event Action<eUprgradableProps> RefreshAllUpgradeButtons;
	public static event Action DeactiveSelectedButtons;
	public static event Action<bool> ActivateUpgradeTweenAnimation;
	public static event Action<bool> RefreshTweenUpgradeAnimation;
	public static event Action<string, string> RegisterTimerForWeaponUpgrade;
	public static event Action RefreshPurchaseInfo;
	public static event Action<MiniloadOutPurchasePanelInfo> RefreshWeaponUpgradePruchaseInfoPanel;
	public static event Action<string> RefreshWeaponUpgradePowerInfoPanel;

	public static void WeaponUpgradeCompleteEvent(string[] _keys)
	{
		if (WeaponUpgradeCompleteEventList != null)
			WeaponUpgradeCompleteEventList(_keys);
	}

	public static void OnUpgradeStateChange(string _upgradeKey)
	{
		if (RefreshUpgradeBtnStateOnComplete != null)
			RefreshUpgradeBtnStateOnComplete(_upgradeKey);
	}

	public static void UnlockNewUpgrades()
	{
		if (RefreshToUnlockUpgrades != null)
			RefreshToUnlockUpgrades();
	}

	public static void OnAllUpgradesMaxedOut()
	{
		if (AllUpgradesMaxedOut != null)
			AllUpgradesMaxedOut();
	}

	public static void OnUpgradeButtonSeletced(eUprgradableProps _selected)
	{
		if (RefreshAllUpgradeButtons != null)
			RefreshAllUpgradeButtons(_selected);
	}

	public static void RefreshAndDeactiveSelectedUpgradeBtns()
	{
		if (DeactiveSelectedButtons != null)
			DeactiveSelectedButtons();
	}

	public static void StartStopTweenUpgradeAnimation(bool _start)
	{
		if (ActivateUpgradeTweenAnimation != null)
			ActivateUpgradeTweenAnimation(_start);
	}

	public static void OnUpgradeTweenAnimation(bool _start)
	{
		if (RefreshTweenUpgradeAnimation != null)
			RefreshTweenUpgradeAnimation(_start);
	}

	public static void OnWeaponUpgradeTimerRegistered(string _upgradeKey, string _timerKey)
	{
		if (RegisterTimerForWeaponUpgrade != null)
			RegisterTimerForWeaponUpgrade(_upgradeKey, _timerKey);
	}

	public static void OnTimerCompleteRefreshPurchaseInfo()
	{
		if (RefreshPurchaseInfo != null)
			RefreshPurchaseInfo();
	}

	public static void OnRefreshWeaponUpgradePurchasePanel(MiniloadOutPurchasePanelInfo _info)
	{
		if (RefreshWeaponUpgradePruchaseInfoPanel != null)
			RefreshWeaponUpgradePruchaseInfoPanel(_info);
	}

	public static void OnRefreshWeaponUpgradePowerInfoPanel(string _trInfo)
	{
		if (RefreshWeaponUpgradePowerInfoPanel != null)
			RefreshWeaponUpgradePowerInfoPanel(_trInfo);
	}

	#endregion
}
