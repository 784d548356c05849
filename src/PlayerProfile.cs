/*
 * Holds one player's save state: wallet, owned and equipped vehicles, weapons and consumables,
 * tier and mission progress, PvP upgrade and energy values, tutorial flags and bought packs. It
 * moves that state to and from DataSaveUtility under string keys built from m_playerKey.
 * LoadPlayerData rebuilds each list by reading a stored count and then one indexed key per item,
 * and SavePlayerData runs the matching Save methods that write those counts and items. Between the
 * two, inventory methods look items up by key in the owned lists and keep one equipped weapon per
 * weapon type. SetEquippedVehicleHA and SetEquippedVehicleLA equip only vehicles already owned.
 * Purchases pair CanBuy with OnSuccessfulPurchase, and AddTierProgressionData merges tier progress
 * by tier index.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerProfile
{

	#region Variables

	/// <summary>
	/// Leading part of every storage key this class reads or writes. For example, "Player1" +
	/// "_Vehicle_" + "0" gives "Player1_Vehicle_0". It has no setter, so every save and load uses
	/// this one prefix.
	/// </summary>
	private string m_playerKey = "Player1";

	/// <summary>
	/// Key parts appended after m_playerKey. The prefix constants and PlayerEquippedWeapon are
	/// followed by a list index. Several other keys, such as "Level", "XP", "Rank" and "Username",
	/// are written as literals inside the methods.
	/// </summary>
	public const string Equipped = "Equipped";
	public const string WeaponCount = "WeaponCount";
	public const string VehicleCount = "VehicleCount";
	public const string TotalConsumables = "TotalConsumables";
	public const string PlayerVehiclePrefix = "_Vehicle_";
	public const string PlayerWeaponPrefix = "_Weapon_";
	public const string PlayerConsumablePrefix = "_Consumable_";
	public const string PlayerEquippedHAVehicle = "_EquippedHAVehicle_";
	public const string PlayerEquippedLAVehicle = "_EquippedLAVehicle_";
	public const string PlayerEquippedWeapon = "_EquippedWeapon_";
	public const string VehicleUpgradeSuffix = "_upgrade";
	public const string VehiclePendingUpgradeSuffix = "_pending";
	public const string VehicleXP = "VehicleXP";
	public const string VehicleType = "VehicleType";
	public const string VehicleLevel = "VehicleLevel";
	public const string WeaponType = "_weapontype";
	public const string ConsumableCount = "ConsumableCount";
	public const string Current = "Current";
	public const string TierIndex = "TierIndex";
	public const string ClusterIndex = "ClusterIndex";
	public const string MissionKey = "Mission";
	public const string CompletedMissionsCount = "MissionCount";
	public const string TierCount = "TierCount";

	public const string EconomyUpgrade = "EconomyUpgrade";
	public const string CannonUpgrade = "CannonUpgrade";
	public const string AIUpgrade = "AIUpgrade";
	public const string ShieldUpgrade = "ShieldUpgrade";

	public const string LastUsedVehicle = "LastUsedVehicle";

	public const string PacksCount = "PacksBought";
	public const string PackPrefix = "Packs";

	public const string HAGrindTimer = "HAGrindTimer";
	public const string LAGrindTimer = "LAGrindTimer";
	public const string PvpAttempts = "PvpAttempts";
	public const string UncollectedIntel = "UncollectedIntel";
	public const string PvpVictoryPoints = "PvpVP";

	public const string LastPLayedMissionKey = "LastPlayedMission";
	public const string LastPLayedBossKey = "LastPlayedBoss";
	public const string PVPPlayerEnergy = "PlayerEnergy";
	public const string PVPStockedEnergy = "StockedEnergy";

	public const string FTUEPlayerState = "PlayerTutorialState";

	public const string LastPlayedMatchKey = "LastPlayedMatch";
	public const string LastMissionResultKey = "LastMissionResult";

	public const string InfantryKilledKey = "InfantryKiled";
	public const string VehicleKilledKey = "VehicleKilled";
	public const string GemsStolenKey = "GemsStolen";

	public const string PvpMatchMakingAlgovalue_B = "PvpMatchMakingAlgo_B";

	/// <summary>
	/// Tier and cluster the player is on. SetPlayersLatestTierUnlocked overwrites the tier with the
	/// highest tier index in the progress list whenever a new tier entry is added.
	/// </summary>
	int m_currentClusterIndex;
	int m_currentTierIndex;

	string m_lastPlayedWinMission;
	string m_lastPlayedBoss;

	/// <summary>
	/// One entry per tier reached, each with its cluster, grind loop values and completed missions.
	/// It is saved as TierCount followed by one key per index.
	/// </summary>
	List<MissionProgressData> m_missionProgressList;

	/// <summary>
	/// Public PvP values saved by SavePvpData and read back in LoadPlayerData. The attempt count
	/// falls back to its current in-memory value when no key is stored; the others fall back to 0.
	/// </summary>
	public int m_pvpAttemptVal;
	public float m_uncollectedIntel;
	public int m_pvpVictoryPoints;
	public int m_PlayerEnergy;
	public int m_PlayerStockedEnergy;

	/// <summary>
	/// All four are created in the constructor. LoadPlayerData calls LoadData on them without a
	/// null check, so they need to be non-null when loading, while SavePvpData skips any that are
	/// null.
	/// </summary>
	public PvPUpgradeData m_economyUpgrade;
	public PvPUpgradeData m_carrierUpgrade;
	public PvPUpgradeData m_destroyerUpgrade;
	public PvPUpgradeData m_shieldUpgradeData;

	/// <summary>
	/// Saved under "PendingPVP". It becomes null at load when nothing is stored.
	/// </summary>
	public string m_pendingUpgradeLevelkey;

	public float m_PVPMatchMakingSLValueB;


	/// <summary>
	/// Equipped vehicle for each altitude slot. Loading fills these existing objects from their own
	/// keys, so after a load they are separate instances from the matching entries in
	/// m_ownedVehicles. SetEquippedVehicleHA and SetEquippedVehicleLA, by contrast, make them point
	/// at the owned entry itself.
	/// </summary>
	VehicleLoadout m_equippedHAVehicle;
	VehicleLoadout m_equippedLAVehicle;

	/// <summary>
	/// Equipped weapons hold one entry per weapon type when changed through SetEquippedWeapon.
	/// LoadPlayerData reads back at most six.
	/// </summary>
	List<WeaponLoadout> m_equippedWeapons;
	List<VehicleLoadout> m_ownedVehicles;
	List<WeaponLoadout> m_ownedWeapons;

	List<ConsumableLoadOut> m_ownedConsumables;
	string m_playerName;

	eVehicleType m_lastUsedVehicleType;

	string m_lastPlayedMission;
	string m_lastMissionResult;
	int m_packsCount;
	/// <summary>
	/// Pack identifiers in list order. m_packsCount only holds the count read during LoadPacksData.
	/// </summary>
	List<string> m_packsBought;

	#endregion

	#region Common Player Information

	/// <summary>
	/// m_maxWalletLimit is not created by the constructor, so WalletLimit returns null until
	/// something assigns it.
	/// </summary>
	CurrencyHolder m_myWallet;
	CurrencyHolder m_maxWalletLimit;
	/// <summary>
	/// Counts read from storage at the start of LoadPlayerData and used as loop bounds when
	/// rebuilding each list. SaveMissionProgress also updates m_tierCount.
	/// </summary>
	int m_vehicleCount;
	int m_weaponCount;
	int m_consumableCount;
	int m_tierCount;

	PlayerData m_playerData;

	#endregion Common Player Information

	/// <summary>
	/// Creates the lists and sub-objects empty, so the save methods, and the LoadData calls on the
	/// equipped vehicles and upgrade records, can run on a fresh profile.
	/// </summary>
	public PlayerProfile ()
	{
		m_equippedHAVehicle = new VehicleLoadout ();
		m_equippedLAVehicle = new VehicleLoadout ();
		m_equippedWeapons = new List<WeaponLoadout> ();
		m_ownedVehicles = new List<VehicleLoadout> ();
		m_ownedWeapons = new List<WeaponLoadout> ();
		m_ownedConsumables = new List<ConsumableLoadOut> ();
		m_playerData = new PlayerData ();
		m_myWallet = new CurrencyHolder ();
		m_missionProgressList = new List<MissionProgressData> ();
		m_economyUpgrade = new PvPUpgradeData ();
		m_carrierUpgrade = new PvPUpgradeData ();
		m_shieldUpgradeData = new PvPUpgradeData ();
		m_destroyerUpgrade = new PvPUpgradeData ();
		m_packsBought = new List<string> ();
	}

	public VehicleLoadout EquippedHAVehicle {
		get { return m_equippedHAVehicle; }
		set { m_equippedHAVehicle = value; }
	}

	public VehicleLoadout EquippedLAVehicle {
		get { return m_equippedLAVehicle; }
		set { m_equippedLAVehicle = value; }
	}

	/// <summary>
	/// Returns the live list, not a copy. Entries added to it directly skip the one-per-type
	/// replacement done by SetEquippedWeapon. LoadPlayerData replaces this list, so a reference
	/// kept across a load no longer belongs to the profile.
	/// </summary>
	public List<WeaponLoadout> EquippedWeapons {
		get { return m_equippedWeapons; }
	}

	/// <summary>
	/// The setter replaces the list outright. LoadPlayerData also replaces it, so references taken
	/// earlier stop tracking the profile after a load.
	/// </summary>
	public List<VehicleLoadout> OwnedVehicles {
		get { return m_ownedVehicles; }
		set { m_ownedVehicles = value; }
	}

	public List<WeaponLoadout> OwnedWeapons {
		get { return m_ownedWeapons; }
		set { m_ownedWeapons = value; }
	}

	public List<ConsumableLoadOut> OwnedConsumables {
		get { return m_ownedConsumables; }
		set { m_ownedConsumables = value; }
	}

	public string PlayerName {
		get { return m_playerName; }
		set { m_playerName = value; }
	}

	public string PlayerKey {
		get{ return m_playerKey; }
	}

	public string LastPlayedMission {
		get {
			return m_lastPlayedMission;
		}
		set {
			m_lastPlayedMission = value;
		}
	}

	public string LastMissionResult {
		get {
			return m_lastMissionResult;
		}
		set {
			m_lastMissionResult = value;
		}
	}

	public PlayerData PlayerData {
		get {
			return m_playerData;
		}
		set {
			m_playerData = value;
		}
	}

	public CurrencyHolder Wallet {
		get {
			return m_myWallet;
		}
		set {
			m_myWallet = value;
		}
	}

	public CurrencyHolder WalletLimit {
		get {
			return m_maxWalletLimit;
		}
		set {
			m_maxWalletLimit = value;
		}
	}

	public eVehicleType LastUsedVehicleType {
		get {
			return m_lastUsedVehicleType;
		}
		set {
			m_lastUsedVehicleType = value;
		}
	}

	/// <summary>
	/// Compares the price with the matching wallet balance, and equal amounts pass. For example, a
	/// GRIND price of 50 returns true against 50 grind currency and false against 40. Currency
	/// types outside the three cases return false.
	/// </summary>
	public bool CanBuy (CurrencyItem _item)
	{
		switch (_item.type) {
		case eCurrencyType.GRIND:
			return _item.value <= m_myWallet.GrindCurrency ? true : false;
		case eCurrencyType.PREMIUM:
			return _item.value <= m_myWallet.PremiumCurrecny ? true : false;
		case eCurrencyType.INTEL:
			return _item.value <= m_myWallet.IntelCurrency ? true : false;
		}
		return false;
	}

	/// <summary>
	/// Deducts the price from the matching balance without checking it, then raises the profile
	/// refresh event. CanBuy is the matching balance check. Types outside the three cases change
	/// nothing but still raise the event.
	/// </summary>
	public void OnSuccessfulPurchase (CurrencyItem _item)
	{
		switch (_item.type) {
		case eCurrencyType.GRIND:
			m_myWallet.GrindCurrency -= _item.value;
			break;
		case eCurrencyType.PREMIUM:
			m_myWallet.PremiumCurrecny -= _item.value;
			break;
		case eCurrencyType.INTEL:
			m_myWallet.IntelCurrency -= _item.value;
			break;
		}
		MessageManagerScript.RefreshPlayerProfileEvent ();
	}

	#region Mission Stuff

	public string LastPlayedWinMission {
		get {
			return m_lastPlayedWinMission;
		}
		set {
			m_lastPlayedWinMission = value;
		}
	}

	public string LastPlayedBoss {
		get {
			return m_lastPlayedBoss;
		}
		set {
			m_lastPlayedBoss = value;
		}
	}

	public int CurrentClusterIndex {
		get {
			return m_currentClusterIndex;
		}
		set {
			m_currentClusterIndex = value;
		}
	}

	public int CurrentTierIndex {
		get {
			return m_currentTierIndex;
		}
		set {
			m_currentTierIndex = value;
		}
	}

	public List<MissionProgressData> MissionProgressList {
		get {
			return m_missionProgressList;
		}
		set {
			m_missionProgressList = value;
		}
	}

	/// <summary>
	/// Highest tier index in the progress list, starting from 1. An empty list, or one holding only
	/// tiers 0 and 1, returns 1; tiers {0, 3, 2} return 3. SetPlayersLatestTierUnlocked uses the
	/// same scan but starts from 0.
	/// </summary>
	public int GetLastUnclockedTier ()
	{
		int maxTierIndex = 1;
		foreach (MissionProgressData _currTierData in MissionProgressList) {
			if (_currTierData.TierIndex > maxTierIndex)
				maxTierIndex = _currTierData.TierIndex;
		}
		return maxTierIndex;
	}

	#endregion

	#region Persistence

	#region  Save Stuff

	/// <summary>
	/// Runs every Save step and then writes the last used vehicle type as an int.
	/// SaveOwnedWeaponData is the only step in this file that calls SaveAllPrefs.
	/// </summary>
	public void SavePlayerData ()
	{
		SaveOwnedVehicles ();
		SaveEquippedVehicle ();

		SaveOwnedWeaponData ();
		SaveEquippedWeaponData ();

		SavePvpData ();

		SaveMissionProgress ();
		SavePacksData ();
		SavePlayerXpData ();
		SavePlayerStats ();
		SavePlayerLevelData ();
		SavePlayerCurrency ();
		SaveConsumableData ();
		SavePlayerFTUEState ();
		DataSaveUtility.Instance.SetInt (m_playerKey + LastUsedVehicle, (int)m_lastUsedVehicleType);
	}

	/// <summary>
	/// Wallet values are written by CurrencyHolder under the player key. The paid-user flag from
	/// PlayerData is written alongside them.
	/// </summary>
	public void SavePlayerCurrency ()
	{
		m_myWallet.SaveCurrency (m_playerKey);
		DataSaveUtility.Instance.SetBool (m_playerKey + "IsPaidUser", m_playerData.IsPaidUser);
	}

	public void SavePlayerStats ()
	{
		DataSaveUtility.Instance.SetInt (m_playerKey + InfantryKilledKey, m_playerData.InfantryKilled);
		DataSaveUtility.Instance.SetInt (m_playerKey + VehicleKilledKey, m_playerData.VehicleKilled);
		DataSaveUtility.Instance.SetInt (m_playerKey + GemsStolenKey, m_playerData.GemsStolen);
	}

	public void SavePlayerXpData ()
	{
		DataSaveUtility.Instance.SetInt (m_playerKey + "XP", m_playerData.XPAmount);
		DataSaveUtility.Instance.SetString (m_playerKey + "Rank", m_playerData.RankName);
	}

	/// <summary>
	/// The FTUE state object is stored as one JSON string, while the four flags are stored as
	/// separate bools. LoadPlayerData parses the JSON back with Create.
	/// </summary>
	public void SavePlayerFTUEState ()
	{
		DataSaveUtility.Instance.SetString (m_playerKey + FTUEPlayerState, DataSaveUtility.Instance.ToJson (m_playerData.CurrentFtueState));
		DataSaveUtility.Instance.SetBool (m_playerKey + "IsBaseVisited", m_playerData.IsBaseVisited);
		DataSaveUtility.Instance.SetBool (m_playerKey + "BaseButtonClicked", m_playerData.BaseButtonClicked);
		DataSaveUtility.Instance.SetBool (m_playerKey + "IsPvpFtueVisited", m_playerData.IsPvpFtueVisited);
		DataSaveUtility.Instance.SetBool (m_playerKey + "TutorialCompleted", m_playerData.TutorialCompleted);
	}

	public void SavePlayerLevelData ()
	{
		DataSaveUtility.Instance.SetInt (m_playerKey + "Level", m_playerData.Level);
	}

	/// <summary>
	/// Returns "Guest" when no username is stored or the stored one is empty.
	/// </summary>
	public string GetPlayerUserName ()
	{
		string retVal = DataSaveUtility.Instance.GetString (m_playerKey + "Username");

		return string.IsNullOrEmpty (retVal) ? "Guest" : retVal;
	}

	public void SavePlayerUserName (string str)
	{
		DataSaveUtility.Instance.SetString (m_playerKey + "Username", str);
	}

	/// <summary>
	/// Writes the count first, then each vehicle under PlayerVehiclePrefix plus its index, such as
	/// "Player1_Vehicle_0" and "Player1_Vehicle_1" for two vehicles. LoadPlayerData reads only
	/// indexes below the stored count, so the count must be written with the items.
	/// </summary>
	public void SaveOwnedVehicles ()
	{
		DataSaveUtility.Instance.SetInt (m_playerKey + VehicleCount, m_ownedVehicles.Count);

		for (int i = 0; i < m_ownedVehicles.Count; i++) {
			m_ownedVehicles [i].SaveData (m_playerKey + PlayerVehiclePrefix + i.ToString ());
		}
	}

	/// <summary>
	/// Equipped vehicles go under fixed keys with no index, apart from the owned-vehicle entries.
	/// </summary>
	public void SaveEquippedVehicle ()
	{
		m_equippedHAVehicle.SaveData (m_playerKey + PlayerEquippedHAVehicle);
		m_equippedLAVehicle.SaveData (m_playerKey + PlayerEquippedLAVehicle);
	}

	/// <summary>
	/// Same count-then-index layout as SaveOwnedVehicles, using WeaponCount and PlayerWeaponPrefix.
	/// </summary>
	public void SaveOwnedWeaponData ()
	{


		DataSaveUtility.Instance.SetInt (m_playerKey + WeaponCount, m_ownedWeapons.Count);

		for (int i = 0; i < m_ownedWeapons.Count; i++) {
			m_ownedWeapons [i].SaveData (m_playerKey + PlayerWeaponPrefix + i.ToString ());
		}
		DataSaveUtility.Instance.SaveAllPrefs ();
	}

	/// <summary>
	/// No count is stored for equipped weapons. Each non-null entry with a non-empty key is written
	/// at its list index, and LoadPlayerData probes slots 0 to 5. For a list [A, B with an empty
	/// key, C], slots 0 and 2 are written and slot 1 is left untouched.
	/// </summary>
	public void SaveEquippedWeaponData ()
	{

		for (int i = 0; i < m_equippedWeapons.Count; i++) {
			if (m_equippedWeapons [i] != null && m_equippedWeapons [i].WeaponKey != string.Empty)
				m_equippedWeapons [i].SaveData (m_playerKey + PlayerEquippedWeapon + i.ToString ());
		}
	}

	/// <summary>
	/// The carrier record is stored under CannonUpgrade and the destroyer record under AIUpgrade,
	/// so the storage keys do not follow the field names.
	/// </summary>
	public void SavePvpData ()
	{
		DataSaveUtility.Instance.SetString (m_playerKey + "PendingPVP", m_pendingUpgradeLevelkey);

		DataSaveUtility.Instance.SetInt (m_playerKey + PvpAttempts, m_pvpAttemptVal);

		DataSaveUtility.Instance.SetFloat (m_playerKey + UncollectedIntel, m_uncollectedIntel);
		DataSaveUtility.Instance.SetInt (m_playerKey + PvpVictoryPoints, m_pvpVictoryPoints);
		DataSaveUtility.Instance.SetInt (m_playerKey + PVPPlayerEnergy, m_PlayerEnergy);
		DataSaveUtility.Instance.SetInt (m_playerKey + PVPStockedEnergy, m_PlayerStockedEnergy);
		DataSaveUtility.Instance.SetFloat (m_playerKey + PvpMatchMakingAlgovalue_B, m_PVPMatchMakingSLValueB);
		if (m_economyUpgrade != null) {
			m_economyUpgrade.SaveData (m_playerKey + EconomyUpgrade);
		}
		if (m_carrierUpgrade != null) {
			m_carrierUpgrade.SaveData (m_playerKey + CannonUpgrade);
		}
		if (m_shieldUpgradeData != null) {
			m_shieldUpgradeData.SaveData (m_playerKey + ShieldUpgrade);
		}
		if (m_destroyerUpgrade != null) {
			m_destroyerUpgrade.SaveData (m_playerKey + AIUpgrade);
		}
	}

	/// <summary>
	/// Writes the last result, mission keys, current tier and cluster, and the tier count. It then
	/// writes each progress entry under m_playerKey plus the bare index, such as "Player10" for
	/// index 0.
	/// </summary>
	public void SaveMissionProgress ()
	{
		DataSaveUtility.Instance.SetString (m_playerKey + LastMissionResultKey, m_lastMissionResult);
		DataSaveUtility.Instance.SetString (m_playerKey + LastPLayedMissionKey, m_lastPlayedMission);

		DataSaveUtility.Instance.SetInt (m_playerKey + "CurrentTierIndex", m_currentTierIndex);
		DataSaveUtility.Instance.SetInt (m_playerKey + "CurrentClusterIndex", m_currentClusterIndex);
		DataSaveUtility.Instance.SetInt (m_playerKey + TierCount, m_missionProgressList.Count);

		DataSaveUtility.Instance.SetString (m_playerKey + LastPLayedMissionKey, m_lastPlayedWinMission);
		DataSaveUtility.Instance.SetString (m_playerKey + LastPLayedBossKey, m_lastPlayedBoss);

		// Keeps the cached count in step with the TierCount value just written.
		m_tierCount = m_missionProgressList.Count;

		for (int i = 0; i < m_missionProgressList.Count; i++) {
			m_missionProgressList [i].SaveData (m_playerKey + i.ToString ());
		}
	}

	/// <summary>
	/// Count goes under TotalConsumables and each entry under PlayerConsumablePrefix plus its
	/// index, matching the loop bound in LoadPlayerData.
	/// </summary>
	public void SaveConsumableData ()
	{
		DataSaveUtility.Instance.SetInt (m_playerKey + TotalConsumables, m_ownedConsumables.Count);
		for (int i = 0; i < m_ownedConsumables.Count; i++) {
			m_ownedConsumables [i].SaveData (m_playerKey + PlayerConsumablePrefix + i.ToString ());
		}
	}

	#endregion

	#region Load Stuff

	/// <summary>
	/// Reads the stored counts first because they bound the rebuild loops, then replaces the owned,
	/// consumable and progress lists with new ones, so references to the previous lists go stale.
	/// Equipped vehicles and the four upgrade records load into their existing objects, which the
	/// constructor created. Missing keys mostly fall back to 0, empty strings or false.
	/// </summary>
	public void LoadPlayerData ()
	{

		m_weaponCount = DataSaveUtility.Instance.GetInt (m_playerKey + WeaponCount, 0);
		m_vehicleCount = DataSaveUtility.Instance.GetInt (m_playerKey + VehicleCount, 0);
		m_consumableCount = DataSaveUtility.Instance.GetInt (m_playerKey + TotalConsumables, 0);
		m_currentTierIndex = DataSaveUtility.Instance.GetInt (m_playerKey + "CurrentTierIndex", 0);
		m_currentClusterIndex = DataSaveUtility.Instance.GetInt (m_playerKey + "CurrentClusterIndex", 0);
		m_tierCount = DataSaveUtility.Instance.GetInt (m_playerKey + TierCount, 0);
		m_lastPlayedWinMission = DataSaveUtility.Instance.GetString (m_playerKey + LastPLayedMissionKey, string.Empty);
		m_lastPlayedBoss = DataSaveUtility.Instance.GetString (m_playerKey + LastPLayedBossKey, string.Empty);

		// Capacity hints only; the lists start empty and are filled by the loops below.
		m_ownedVehicles = new List<VehicleLoadout> (m_vehicleCount);
		m_ownedWeapons = new List<WeaponLoadout> (m_weaponCount);
		m_ownedConsumables = new List<ConsumableLoadOut> ();
		m_missionProgressList = new List<MissionProgressData> ();

		for (int i = 0; i < m_weaponCount; i++) {
			WeaponLoadout _loadout = new WeaponLoadout ();
			_loadout.LoadData (m_playerKey + PlayerWeaponPrefix + i.ToString ());
			m_ownedWeapons.Add (_loadout);
		}

		m_equippedWeapons = new List<WeaponLoadout> ();

		// Probes six fixed slots and keeps only those with a non-empty weapon key. Gaps between
		// stored slots therefore close up, and equipped indexes can shift after a load.
		for (int i = 0; i < 6; i++) {
			WeaponLoadout _loadout = new WeaponLoadout ();
			_loadout.LoadData (m_playerKey + PlayerEquippedWeapon + i.ToString ());

			if (_loadout.WeaponKey != null && _loadout.WeaponKey != string.Empty) {
				m_equippedWeapons.Add (_loadout);
			}
		}

		// Loads into the objects already held rather than into entries of m_ownedVehicles, so the
		// equipped and owned loadouts are separate instances afterwards.
		m_equippedHAVehicle.LoadData (m_playerKey + PlayerEquippedHAVehicle);
		m_equippedLAVehicle.LoadData (m_playerKey + PlayerEquippedLAVehicle);

		for (int i = 0; i < m_vehicleCount; i++) {
			VehicleLoadout _loadout = new VehicleLoadout ();
			_loadout.LoadData (m_playerKey + PlayerVehiclePrefix + i.ToString ());
			m_ownedVehicles.Add (_loadout);
		}

		for (int i = 0; i < m_consumableCount; i++) {
			ConsumableLoadOut _loadout = new ConsumableLoadOut ();
			_loadout.LoadData (m_playerKey + PlayerConsumablePrefix + i.ToString ());
			m_ownedConsumables.Add (_loadout);
		}

		// Progress entries are read from m_playerKey plus the bare index, matching
		// SaveMissionProgress.
		for (int i = 0; i < m_tierCount; i++) {
			MissionProgressData _loadout = new MissionProgressData ();
			_loadout.LoadData (m_playerKey + i.ToString ());
			m_missionProgressList.Add (_loadout);
		}

		m_lastMissionResult = DataSaveUtility.Instance.GetString (m_playerKey + LastMissionResultKey, string.Empty);
		m_lastPlayedMission = DataSaveUtility.Instance.GetString (m_playerKey + LastPLayedMissionKey, string.Empty);

		m_economyUpgrade.LoadData (m_playerKey + EconomyUpgrade);
		m_carrierUpgrade.LoadData (m_playerKey + CannonUpgrade);
		m_shieldUpgradeData.LoadData (m_playerKey + ShieldUpgrade);
		m_destroyerUpgrade.LoadData (m_playerKey + AIUpgrade);

		// Falls back to null rather than an empty string when no pending upgrade is stored.
		m_pendingUpgradeLevelkey = DataSaveUtility.Instance.GetString (m_playerKey + "PendingPVP", null);

		// The fallback is the current field value, so a profile with no stored attempts keeps
		// whatever was set before loading.
		m_pvpAttemptVal = DataSaveUtility.Instance.GetInt (m_playerKey + PvpAttempts, m_pvpAttemptVal);

		m_uncollectedIntel = DataSaveUtility.Instance.GetFloat (m_playerKey + UncollectedIntel, 0);
		m_pvpVictoryPoints = DataSaveUtility.Instance.GetInt (m_playerKey + PvpVictoryPoints, 0);
		// When no key is stored, the enum is cast from the fallback 999.
		m_lastUsedVehicleType = (eVehicleType)DataSaveUtility.Instance.GetInt (m_playerKey + LastUsedVehicle, 999);
		m_PlayerEnergy = DataSaveUtility.Instance.GetInt (m_playerKey + PVPPlayerEnergy, 0);
		m_PlayerStockedEnergy = DataSaveUtility.Instance.GetInt (m_playerKey + PVPStockedEnergy, 0);
		m_PVPMatchMakingSLValueB = DataSaveUtility.Instance.GetFloat (m_playerKey + PvpMatchMakingAlgovalue_B, 0);
		m_playerData.Level = DataSaveUtility.Instance.GetInt (m_playerKey + "Level", 0);
		m_playerData.XPAmount = DataSaveUtility.Instance.GetInt (m_playerKey + "XP", 0);
		m_playerData.RankName = DataSaveUtility.Instance.GetString (m_playerKey + "Rank", string.Empty);
		// When no FTUE JSON is stored, the fallback is the JSON of a new FTUEStateHandler, so
		// Create yields a default state instead of parsing a missing value.
		m_playerData.CurrentFtueState = DataSaveUtility.Instance.Create<TutorialManager.FTUEStateHandler> (DataSaveUtility.Instance.GetString (m_playerKey + FTUEPlayerState, DataSaveUtility.Instance.ToJson (new TutorialManager.FTUEStateHandler ())));
		m_playerData.IsBaseVisited = DataSaveUtility.Instance.GetBool (m_playerKey + "IsBaseVisited");
		m_playerData.BaseButtonClicked = DataSaveUtility.Instance.GetBool (m_playerKey + "BaseButtonClicked");
		m_playerData.IsPvpFtueVisited = DataSaveUtility.Instance.GetBool (m_playerKey + "IsPvpFtueVisited");
		m_playerData.TutorialCompleted = DataSaveUtility.Instance.GetBool (m_playerKey + "TutorialCompleted");
		m_playerData.IsPaidUser = DataSaveUtility.Instance.GetBool (m_playerKey + "IsPaidUser", false);
		m_playerData.InfantryKilled = DataSaveUtility.Instance.GetInt (m_playerKey + InfantryKilledKey, 0);
		m_playerData.VehicleKilled = DataSaveUtility.Instance.GetInt (m_playerKey + VehicleKilledKey, 0);
		m_playerData.GemsStolen = DataSaveUtility.Instance.GetInt (m_playerKey + GemsStolenKey, 0);
		// Packs reload into a new list. The wallet comes last as a fresh object, so a
		// CurrencyHolder reference taken before the load no longer belongs to this profile.
		LoadPacksData ();
		m_myWallet = new CurrencyHolder ();
		m_myWallet.LoadCurrency (m_playerKey);
	}

	#endregion

	#endregion

	#region Inventory Stuff

	/// <summary>
	/// Does nothing when a vehicle with the same key is already owned, so this path adds each key
	/// at most once. The new loadout copies key, type and threat rating from the data.
	/// </summary>
	public void AddVehicleToInventory (VehicleData _vehicle)
	{
		if (IsVehicleBought (_vehicle.Key)) {
			return;
		}

		VehicleLoadout _newLoadout = new VehicleLoadout ();
		_newLoadout.VehicleKey = _vehicle.Key;
		_newLoadout.MyVehicleType = _vehicle.MyType;
		_newLoadout.ThreatRating = _vehicle.ThreatRating;

		m_ownedVehicles.Add (_newLoadout);
	}

	/// <summary>
	/// Ignores keys not in the owned list. Otherwise it equips the owned entry itself, so later
	/// changes to that entry, such as XP from AddVehicleXP, also show on the equipped slot.
	/// </summary>
	public void SetEquippedVehicleHA (string _vehicleKey)
	{
		if (!IsVehicleBought (_vehicleKey)) {
			return;
		}
		EquippedHAVehicle = GetVehicleLoadoutForKey (_vehicleKey);
	}

	public void SetEquippedVehicleLA (string _vehicleKey)
	{
		if (!IsVehicleBought (_vehicleKey)) {
			return;
		}
		EquippedLAVehicle = GetVehicleLoadoutForKey (_vehicleKey);
	}

	public bool IsVehicleBought (string _vehicleKey)
	{
		foreach (VehicleLoadout _eqpmt in m_ownedVehicles) {
			if (_eqpmt.VehicleKey == _vehicleKey)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false for null or empty keys and whenever either equipped slot is null. Otherwise it
	/// returns true if the key matches either slot.
	/// </summary>
	public bool IsVehicleEquipped (string _vehicleKey)
	{
		if (_vehicleKey == null || string.Empty == _vehicleKey)
			return false;
		if (EquippedHAVehicle != null && EquippedLAVehicle != null) {
			return EquippedLAVehicle.VehicleKey == _vehicleKey || EquippedHAVehicle.VehicleKey == _vehicleKey ? true : false;
		} else {
			return false;
		}


	}

	/// <summary>
	/// Linear search by key; returns the first match, or null when the key is not owned.
	/// </summary>
	public VehicleLoadout GetVehicleLoadoutForKey (string _vehicleKey)
	{
		foreach (VehicleLoadout _eqpmt in m_ownedVehicles) {
			if (_eqpmt.VehicleKey == _vehicleKey) {
				return _eqpmt;
			}
		}
		return null;
	}

	/// <summary>
	/// Unknown keys are ignored. The change is made on the owned entry and reaches storage on the
	/// next SaveOwnedVehicles.
	/// </summary>
	public void SetUpgradeKeyForVehicle (string _vehicleKey, string _upgradeKey)
	{
		VehicleLoadout	_ref = GetVehicleLoadoutForKey (_vehicleKey);

		if (_ref != null) {
			_ref.UpgradeKey = _upgradeKey;
		}
	}

	public void SetPendingUpgradeKeyForVehicle (string _vehicleKey, string _pendingUpgradeKey)
	{
		VehicleLoadout	_ref = GetVehicleLoadoutForKey (_vehicleKey);

		if (_ref != null) {
			_ref.PendingUpgradeKey = _pendingUpgradeKey;
		}
	}


	/// <summary>
	/// LOWALITITUDE maps to the LA slot. Any other type, including the value cast from 999 at load,
	/// maps to the HA slot.
	/// </summary>
	public VehicleLoadout GetlastUsedVehicle (eVehicleType _type)
	{
		if (_type == eVehicleType.LOWALITITUDE)
			return m_equippedLAVehicle;
		return m_equippedHAVehicle;
	}

	/// <summary>
	/// Adds XP to every owned entry with the key and recomputes its level from the XP table named
	/// in that vehicle's data. An unknown key changes nothing. For example, an entry at 120 XP
	/// given 30 becomes 150, and its level becomes GetLevel(150).
	/// </summary>
	public void AddVehicleXP (string _key, int _xp)
	{
		foreach (VehicleLoadout _eqpment in m_ownedVehicles) {
			if (_eqpment.VehicleKey == _key) {
				_eqpment.VehicleXp += _xp;
				_eqpment.VehicleLevel = GlobalManager.Get.m_dataWarehouse.VehicleProgressionManager.GetVehicleProgressionDataForKey (GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey (_eqpment.VehicleKey).m_xpTableKey).GetLevel (_eqpment.VehicleXp);
			}
		}
	}


	/// <summary>
	/// Skips weapons already owned by key. Otherwise it appends a loadout with the weapon's key,
	/// type and threat rating.
	/// </summary>
	public void AddWeaponToInventory (WeaponData _weapon)
	{
		if (IsWeaponBought (_weapon.Key)) {
			return;
		}

		WeaponLoadout _newLoadout = new WeaponLoadout ();
		_newLoadout.WeaponKey = _weapon.Key;
		_newLoadout.MyWeaponType = _weapon.MyType;
		_newLoadout.ThreatRating = _weapon.ThreatRating;

		m_ownedWeapons.Add (_newLoadout);
	}

	/// <summary>
	/// Only owned weapons can be equipped, which also keeps the lookup below from returning null.
	/// An equipped weapon of the same type is replaced in place and keeps its slot index; otherwise
	/// the weapon is appended.
	/// </summary>
	public void SetEquippedWeapon (string _weaponKey)
	{
		if (!IsWeaponBought (_weaponKey)) {
			return;
		}
		WeaponLoadout _newLoadout = GetWeaponLoadoutForKey (_weaponKey);


		if (IsWeaponTypeEquipped (_newLoadout.MyWeaponType)) {
			for (int i = 0; i < m_equippedWeapons.Count; i++) {
				if (m_equippedWeapons [i].MyWeaponType == _newLoadout.MyWeaponType) {
					m_equippedWeapons [i] = _newLoadout;
					break;
				}
			}
		} else {
			m_equippedWeapons.Add (_newLoadout);
		}
	}

	/// <summary>
	/// Returns the first equipped weapon of the type, or null if none.
	/// </summary>
	public WeaponLoadout GetEquippedWeaponOfType (TypeInfoScript.WeaponGroup _weaponType)
	{
		foreach (WeaponLoadout _loadout in EquippedWeapons) {
			if (_loadout.MyWeaponType == _weaponType) {
				return _loadout;
			}
		}
		return null;
	}

	public bool IsWeaponTypeEquipped (TypeInfoScript.WeaponGroup _weaponType)
	{
		foreach (WeaponLoadout _loadout in m_equippedWeapons) {
			if (_loadout.MyWeaponType == _weaponType) {
				return true;
			}
		}
		return false;
	}

	public bool IsWeaponBought (string _weaponKey)
	{
		foreach (WeaponLoadout _eqpmt in m_ownedWeapons) {
			if (_eqpmt.WeaponKey == _weaponKey) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns a new list of the owned weapons in the group, empty when none match. The entries are
	/// the owned objects themselves, so changes to them change the profile.
	/// </summary>
	public List<WeaponLoadout> GetWeaponsForType (TypeInfoScript.WeaponGroup _grp)
	{
		List<WeaponLoadout> _grps = new List<WeaponLoadout> ();
		foreach (WeaponLoadout _loadout in m_ownedWeapons) {
			if (_loadout.MyWeaponType == _grp) {
				_grps.Add (_loadout);
			}

		}
		return _grps;
	}

	public WeaponLoadout GetWeaponLoadoutForKey (string _weaponKey)
	{
		foreach (WeaponLoadout _eqpmt in m_ownedWeapons) {
			if (_eqpmt.WeaponKey == _weaponKey) {
				return _eqpmt;
			}
		}
		return null;
	}

	/// <summary>
	/// The upgrade property's enum value is the index into AllUpgrades. Unknown weapon keys are
	/// ignored.
	/// </summary>
	public void SetUpgradeKeyForWeapon (string _weaponKey, string _upgradeKey, eUprgradableProps _upgradeProp)
	{
		WeaponLoadout	_ref = GetWeaponLoadoutForKey (_weaponKey);

		if (_ref != null) {
			_ref.WeaponUpgrades.AllUpgrades [(int)_upgradeProp] = _upgradeKey;
		}
	}

	public void SetPendingUpgradeKeyForWeapon (string _weaponKey, string _pendingUpgradeKey, eUprgradableProps _upgradeProp)
	{
		WeaponLoadout	_ref = GetWeaponLoadoutForKey (_weaponKey);

		if (_ref != null) {
			_ref.PendingWeaponUpgrades.AllUpgrades [(int)_upgradeProp] = _pendingUpgradeKey;
		}
	}

	/// <summary>
	/// Sets the pending slot to string.Empty for an owned weapon.
	/// </summary>
	public void RemovePendingUpgradeKeyForWeapon (string _weaponKey, string _pendingUpgradeKey, eUprgradableProps _upgradeProp)
	{
		WeaponLoadout	_ref = GetWeaponLoadoutForKey (_weaponKey);

		if (_ref != null) {
			_ref.PendingWeaponUpgrades.AllUpgrades [(int)_upgradeProp] = string.Empty;
		}
	}

	/// <summary>
	/// Returns the count of the first entry of that type, or 0 when the list is null, empty or has
	/// no such type.
	/// </summary>
	public int GetConsumableCount (TypeInfoScript.ConsumableType _type)
	{
		if (m_ownedConsumables == null || m_ownedConsumables.Count == 0)
			return 0;
		foreach (ConsumableLoadOut _loadout in m_ownedConsumables) {
			if (_loadout.ConusmableType == _type) {
				return _loadout.Count;
			}
		}
		return 0;
	}

	/// <summary>
	/// Subtracts from every entry of the type and clamps at 0, so 3 minus 5 gives 0, not -2. A type
	/// with no entry changes nothing.
	/// </summary>
	public void UseConsumable (TypeInfoScript.ConsumableType _type, int _count)
	{
		foreach (ConsumableLoadOut _loadout in m_ownedConsumables) {
			if (_loadout.ConusmableType == _type) {
				_loadout.Count -= _count;

				if (_loadout.Count < 0) {
					_loadout.Count = 0;
				}
			}
		}
	}

	/// <summary>
	/// Existing entries are raised but capped at 999. With 995 owned, adding 10 adds 999 - 995 = 4;
	/// with 5 owned, it adds the full 10 to reach 15. A type not yet owned gets a new entry with
	/// the given count.
	/// </summary>
	public void AddConsumables (TypeInfoScript.ConsumableType _type, int _count)
	{
		bool _recieved = false;
		foreach (ConsumableLoadOut _loadout in m_ownedConsumables) {
			if (_loadout.ConusmableType == _type) {
				_recieved = true;
				_loadout.Count += _loadout.Count + _count > 999 ? 999 - _loadout.Count : _count;
			}

		}

		if (!_recieved) {
			ConsumableLoadOut _newLoadout = new ConsumableLoadOut ();
			_newLoadout.ConusmableType = _type;
			_newLoadout.Count = _count;
			m_ownedConsumables.Add (_newLoadout);
		}
	}

	/// <summary>
	/// Upgrade data set of players.
	/// </summary>
	public void SetEconomyData (int _tierIndex, int _upgradeLevel, EconomyProgressionData _economyData)
	{
		// Only the key is taken from the progression data; tier and level come from the caller.
		// Nothing is written to storage until SavePvpData runs.
		m_economyUpgrade.m_upgradeKey = _economyData.Key;
		m_economyUpgrade.m_tierIndex = _tierIndex;
		m_economyUpgrade.m_upgradeLevel = _upgradeLevel;
	}

	/// <summary>
	/// Same pattern for the shield record, which is stored under ShieldUpgrade.
	/// </summary>
	public void SetShieldData (int _tierIndex, int _upgradeLevel, ShieldProgressionData _economyData)
	{
		m_shieldUpgradeData.m_upgradeKey = _economyData.Key;
		m_shieldUpgradeData.m_tierIndex = _tierIndex;
		m_shieldUpgradeData.m_upgradeLevel = _upgradeLevel;
	}

	public void SetDestroyerData (int _tierIndex, int _upgradeLevel, DestroyerProgressionData _destroyerData)
	{
		m_destroyerUpgrade.m_upgradeKey = _destroyerData.Key;
		m_destroyerUpgrade.m_tierIndex = _tierIndex;
		m_destroyerUpgrade.m_upgradeLevel = _upgradeLevel;
	}

	public void SetCarrierData (int _tierIndex, int _upgradeLevel, CarrierProgressionData _carrierData)
	{
		m_carrierUpgrade.m_upgradeKey = _carrierData.Key;
		m_carrierUpgrade.m_tierIndex = _tierIndex;
		m_carrierUpgrade.m_upgradeLevel = _upgradeLevel;
	}

	#endregion

	#region Handling Tier Progression

	/// <summary>
	/// Checks the completed missions of every progress entry with the tier index. Returns false
	/// when the tier has no entry.
	/// </summary>
	public bool IsMissionComplete (string _missionKey, int _tierIndex)
	{
		for (int i = 0; i < MissionProgressList.Count; i++) {
			if (MissionProgressList [i].TierIndex == _tierIndex) {
				for (int j = 0; j < MissionProgressList [i].CompletedMissions.Count; j++) {
					if (MissionProgressList [i].CompletedMissions [j] == _missionKey) {
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Cluster of the first entry for the tier, or 0 when the tier is not in the list.
	/// </summary>
	public int GetCurrentClusterForTier (int _tierIndex)
	{
		for (int i = 0; i < MissionProgressList.Count; i++) {
			if (MissionProgressList [i].TierIndex == _tierIndex) {
				return MissionProgressList [i].ClusterIndex;
			}
		}
		return 0;
	}

	/// <summary>
	/// Resets the cluster of every entry with this tier index to 0; it takes no cluster value.
	/// </summary>
	public void SetCurrentClusterForTier (int _tierIndex)
	{
		for (int i = 0; i < MissionProgressList.Count; i++) {
			if (MissionProgressList [i].TierIndex == _tierIndex) {
				MissionProgressList [i].ClusterIndex = 0;
			}
		}
	}

	/// <summary>
	/// Returns the live progress entry, so edits to it are saved by the next SaveMissionProgress.
	/// Returns null when the tier is absent.
	/// </summary>
	public MissionProgressData GetTierDataOfPlayer (int _tierIndex)
	{
		for (int i = 0; i < MissionProgressList.Count; i++) {
			if (MissionProgressList [i].TierIndex == _tierIndex) {
				return MissionProgressList [i];
			}
		}
		return null;
	}

	/// <summary>
	/// A tier counts as unlocked once any progress entry has its index.
	/// </summary>
	public bool IsTierUnlockedForPlayer (int _tierIndex)
	{
		for (int i = 0; i < MissionProgressList.Count; i++) {
			if (MissionProgressList [i].TierIndex == _tierIndex) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Merges by tier index. For an existing tier it copies the cluster and the four grind fields
	/// into the stored entry and returns, leaving that entry's completed missions and
	/// CurrentTierIndex unchanged. A new tier is appended, and then CurrentTierIndex is set to the
	/// highest tier present.
	/// </summary>
	public void AddTierProgressionData (MissionProgressData _tierProgressionData)
	{
		for (int i = 0; i < MissionProgressList.Count; i++) {
			if (MissionProgressList [i].TierIndex == _tierProgressionData.TierIndex) {
				MissionProgressList [i].ClusterIndex = _tierProgressionData.ClusterIndex;
				MissionProgressList [i].GrindLoopHA = _tierProgressionData.GrindLoopHA;
				MissionProgressList [i].GrindLoopLA = _tierProgressionData.GrindLoopLA;
				MissionProgressList [i].LastPlayedGrindHA = _tierProgressionData.LastPlayedGrindHA;
				MissionProgressList [i].LastPlayedGrindLA = _tierProgressionData.LastPlayedGrindLA;
				return;
			}
		}

		MissionProgressList.Add (_tierProgressionData);
		SetPlayersLatestTierUnlocked ();
	}

	/// <summary>
	/// Sets CurrentTierIndex to the largest tier index in the list, starting from 0; tiers {1, 4,
	/// 2} give 4. This can lower CurrentTierIndex if it was set higher than any listed tier.
	/// </summary>
	private void SetPlayersLatestTierUnlocked ()
	{
		int maxTierIndex = 0;
		foreach (MissionProgressData _currTierData in MissionProgressList) {
			if (_currTierData.TierIndex > maxTierIndex)
				maxTierIndex = _currTierData.TierIndex;
		}

		CurrentTierIndex = maxTierIndex;
	}
	#endregion

	#region PlayerPacks

	public List<string> PacksBought {
		get {
			return m_packsBought;
		}
		set {
			m_packsBought = value;
		}
	}

	/// <summary>
	/// Count goes under PacksBought, then each pack under PackPrefix plus its index, such as
	/// "Player1Packs0".
	/// </summary>
	void SavePacksData ()
	{
		DataSaveUtility.Instance.SetInt (m_playerKey + PacksCount, m_packsBought.Count);
		for (int i = 0; i < m_packsBought.Count; i++) {
			DataSaveUtility.Instance.SetString (m_playerKey + PackPrefix + i.ToString (), m_packsBought [i]);
		}
	}

	/// <summary>
	/// Missing entries are read back as null and still added, so the list length always equals the
	/// stored count.
	/// </summary>
	void LoadPacksData ()
	{
		m_packsCount = DataSaveUtility.Instance.GetInt (m_playerKey + PacksCount, 0);
		m_packsBought = new List<string> ();
		for (int i = 0; i < m_packsCount; i++) {
			string _tempStr = DataSaveUtility.Instance.GetString (m_playerKey + PackPrefix + i.ToString (), null);
			m_packsBought.Add (_tempStr);
		}
	}
	#endregion

}
