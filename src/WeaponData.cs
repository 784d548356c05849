/*
 * Holds one weapon's tunable stats and its per-stat upgrade tables, and turns a chosen upgrade key
 * into new stat values and a raised threat rating. The seven WeaponUpgrades objects are created in
 * the constructor and looked up by eUprgradableProps in each switch-based helper. ApplyUpgrade is
 * the main write path: it overwrites the stat with the upgrade's value and then adds the threat of
 * every upgrade step up to the chosen one. Two getters, UnlockAtTier and CanBeShownInStore, prefer
 * values from GlobalManager.ItemCollection and fall back to the serialized fields when no backend
 * item is found. Small serializable pair and dictionary types follow the class.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
[System.Serializable]
public class WeaponData : PaidObjectData {
	/// <summary>
	/// Weapon group; ApplyDamageUpgrade handles Machinegun differently, and
	/// WeaponDataManager.DistributeClasses uses it to choose the typed list and the cast for this
	/// weapon.
	/// </summary>
	[SerializeField]
	protected TypeInfoScript.WeaponGroup m_myType;
	[SerializeField]
	protected string m_prefabName;
	[SerializeField]
	protected string m_weaponDesc;
	[SerializeField]
	protected string m_3dModelName;          //Stores the file name of the 3d model of this weapon

	[SerializeField]
	protected float m_reloadTime;            //How long the user has to wait before reloading
	[SerializeField]
	protected float m_critcalChance;         //Chance of getting a critical hit
	[SerializeField]
	protected float m_overheatTime;          //Time taken for the weapon to overheat
	[SerializeField]
	protected float m_coolDownTime;          //Time taken to cool down the weapon
	[SerializeField]
	protected float m_maxAccuracy;           //The accuracy of the weapon
	[SerializeField]
	protected float m_aoe;                   //Area of effect
	[SerializeField]
	protected string m_projectilePrefabName;
	[SerializeField]
	protected int m_clipSize;                 //Amount of time a weapon can be fired 
	/// <summary>
	/// Base threat rating; ApplyUpgrade raises it in place through ModifyThreatRating, and
	/// GetTotalThreatRatingForWeapon adds all upgrade ratings on top of whatever it holds.
	/// </summary>
	[SerializeField]
	protected int m_threatRating;             //Represents the tier/threat for pvp;  
	[SerializeField]
	protected float m_areaDamage;
	[SerializeField]
	protected float m_projDamage;
	[SerializeField]
	protected int m_ammoCapacity;           //Total capacity for amount of ammo used

	//Weapon Tiers
	[SerializeField]
	protected int m_tierIndex;
	/// <summary>
	/// Only a fallback: the UnlockAtTier getter returns a tier parsed from the backend item when
	/// one exists.
	/// </summary>
	[SerializeField]
	protected int m_unlockAtTier;
	[SerializeField]
	protected float m_fov;                  //Field of view to be given to the player while using theis weapon & the sniper units

	/// <summary>
	/// Has no SerializeField attribute, so as a protected field Unity's serializer does not save it
	/// with the other stats.
	/// </summary>
	protected int m_weaponType;
	[SerializeField]
	protected float m_criticalDamage;

	//Upgrades
	[SerializeField]
	private WeaponUpgrades m_damageUpgrades;
	[SerializeField]
	private WeaponUpgrades m_criticalUpgrades;
	[SerializeField]
	private WeaponUpgrades m_reloadTimeUpgrades;
	[SerializeField]
	private WeaponUpgrades m_overheatUpgrades ;
	[SerializeField]
	private WeaponUpgrades m_clipSizeUpgrades ;
	[SerializeField]
	private WeaponUpgrades m_accuracyUpgrades ;

	[SerializeField]
	private WeaponUpgrades m_areaOfEffectUpgrades ;
	/// <summary>
	/// Fallback for CanBeShownInStore when no backend item matches this weapon's Key.
	/// </summary>
	[SerializeField]
	protected bool m_canShowInStore = true;
	/// <summary>
	/// Builds one empty upgrade table per upgradable property, each tagged with the property it
	/// serves, so the switch helpers below can dereference the fields on a newly constructed
	/// weapon.
	/// </summary>
	public WeaponData()
	{
		m_damageUpgrades = new WeaponUpgrades (eUprgradableProps.Damage);
		m_accuracyUpgrades = new WeaponUpgrades (eUprgradableProps.Accuracy);
		m_criticalUpgrades = new WeaponUpgrades (eUprgradableProps.Critical);
		m_overheatUpgrades = new WeaponUpgrades (eUprgradableProps.Overheat);
		m_areaOfEffectUpgrades = new WeaponUpgrades (eUprgradableProps.AreaOfEffect);
		m_reloadTimeUpgrades = new WeaponUpgrades (eUprgradableProps.ReloadTime);
		m_clipSizeUpgrades = new WeaponUpgrades (eUprgradableProps.ClipSize);
	}
	

	/**
	 * 
	 * 
	 * Properties
	 * 
	 * 
	 */
	public string PrefabName
	{
		get{ return m_prefabName;}
		set{m_prefabName = value;}
	}
	public string WeaponDesc
	{
		get{return m_weaponDesc;}
		set{m_weaponDesc = value;}
	}
	public string ModelName
	{
		get{return m_3dModelName;}
		set{m_3dModelName = value;}
	}

	public string ProjectileName{
		get{return m_projectilePrefabName;}
		set{m_projectilePrefabName = value;}
	}

	public float FOV{
		get{return m_fov;}
		set{m_fov = value;}
	}

	public float ReloadTime{
		get{return m_reloadTime;}
		set{m_reloadTime = value;}
	}

	public float OverHeatTime
	{
		get{return m_overheatTime;}
		set{m_overheatTime = value;}
	}

	public float CoolDownTime{
		get{return m_coolDownTime;}
		set{m_coolDownTime = value;}
	}

	public float CriticalChance
	{
		get{return m_critcalChance;}
		set{m_critcalChance = value;}
	}

	public float CriticalDamage
	{
		get{return m_criticalDamage;}
		set{m_criticalDamage = value;}
	}

	public float MaxAccuracy{
		get{return m_maxAccuracy;}
		set{m_maxAccuracy = value;}
	}

	public float AOE{
		get{return m_aoe;}
		set{m_aoe = value;}
	}

	public float Damage{
		get{return m_projDamage;}
		set{m_projDamage = value;}
	}

	public float AreaDamage{
		get{ return m_areaDamage;} 
		set{m_areaDamage = value;}
	}

	public int ClipSize
	{
		get{return m_clipSize;}
		set { m_clipSize = value;}
	}

	public int ThreatRating{
		get{return m_threatRating;}
		set{m_threatRating = value;}
	}

	public int AmmoCapacity{
		get{return m_ammoCapacity;}
		set{m_ammoCapacity = value;}
	}

	public int TierIndex{
		get{return m_tierIndex;}
		set{m_tierIndex = value;}
	}

	/// <summary>
	/// Getter and setter are not symmetric: setting stores the fallback field, but reading may
	/// return a backend value instead, so a value just set may not be read back.
	/// </summary>
	public int UnlockAtTier{
		get{ return GetBackendTierApperance();}
		set{m_unlockAtTier = value;}
	}

	/// <summary>
	/// Same asymmetry as UnlockAtTier: a found backend item's IsOnSale wins over the assigned
	/// value.
	/// </summary>
	public bool CanBeShownInStore{
		get{ return GetBackendCanShowinStore();}
		set{m_canShowInStore = value;}
	}

	public int WeaponType
	{
		get{return m_weaponType;}
		set{m_weaponType = value;}
	}

	public TypeInfoScript.WeaponGroup MyType
	{
		get{return m_myType;}
		set{ m_myType = value;}
	}

	/*******************************
	 * 
	 * 
	 *  Properties for weapon Upgrades
	 */
	public WeaponUpgrades DamageUpgrades
	{
		get{return m_damageUpgrades;}
		set{ m_damageUpgrades = value;}
	}
	public WeaponUpgrades AccuracyUpgrades
	{
		get{return m_accuracyUpgrades; }
		set{m_accuracyUpgrades = value;}
	}
	public WeaponUpgrades AOEUpgrades
	{
		get{return m_areaOfEffectUpgrades;}
		set{ m_areaOfEffectUpgrades = value;}
	}
	public WeaponUpgrades OverheatUpgrades
	{
		get{return m_overheatUpgrades;}
		set{ m_overheatUpgrades = value;}
	}
	public WeaponUpgrades CriticalUpgrades
	{
		get{return m_criticalUpgrades;}
		set {m_criticalUpgrades = value;}
	}
	public WeaponUpgrades ReloadTimeUpgrades
	{
		get{return m_reloadTimeUpgrades;}
		set{m_reloadTimeUpgrades = value;}
	}
	public WeaponUpgrades ClipSizeUpgrades
	{
		get{return m_clipSizeUpgrades;}
		set{m_clipSizeUpgrades = value;}
	}

	/// <summary>
	/// Returns the current value of the stat an upgrade type changes; Overheat maps to
	/// CoolDownTime, the same field ApplyCooldownUpgrade writes, ClipSize is widened from int to
	/// float, and any other value such as None yields -999.
	/// </summary>
	public float GetPropertyEffectedByUpgrade(eUprgradableProps _prop)
	{
		switch(_prop)
		{
		case eUprgradableProps.Damage:
			return Damage;

		case eUprgradableProps.Accuracy:
			return MaxAccuracy;

		case eUprgradableProps.Critical:
			return CriticalChance;

		case eUprgradableProps.ClipSize:
			return ClipSize;

		case eUprgradableProps.ReloadTime:
			return ReloadTime;

		case eUprgradableProps.AreaOfEffect:
			return AOE;

		case eUprgradableProps.Overheat:
			return CoolDownTime;

		default:
			return -999;
		}
	}

	/// <summary>
	/// Lists only the properties whose table has at least one entry, in the fixed order damage,
	/// accuracy, critical, clip size, area of effect, overheat, reload time.
	/// </summary>
	public List<eUprgradableProps> GetAllPropertyTypesForWeapon()
	{
		List<eUprgradableProps> _returnProperties = new List<eUprgradableProps> ();
		if (m_damageUpgrades.m_upgradeData.Count > 0)
			_returnProperties.Add (m_damageUpgrades.MyType);
		if (m_accuracyUpgrades.m_upgradeData.Count > 0)
			_returnProperties.Add (m_accuracyUpgrades.MyType);
		if (m_criticalUpgrades.m_upgradeData.Count > 0)
			_returnProperties.Add (m_criticalUpgrades.MyType);
		if (m_clipSizeUpgrades.m_upgradeData.Count > 0)
			_returnProperties.Add (m_clipSizeUpgrades.MyType);
		if (m_areaOfEffectUpgrades.m_upgradeData.Count > 0)
			_returnProperties.Add (m_areaOfEffectUpgrades.MyType);
		if (m_overheatUpgrades.m_upgradeData.Count > 0)
			_returnProperties.Add (m_overheatUpgrades.MyType);
		if (m_reloadTimeUpgrades.m_upgradeData.Count > 0)
			_returnProperties.Add (m_reloadTimeUpgrades.MyType);

		return _returnProperties;
	}

	/********************************8
	 * 
	 * 
	 * 
	 * useful Methods
	 */

	public int GetTotalThreatRatingForWeapon()
	{
		// Sums every upgrade step's ThreatRatingUpgrade across all properties that have upgrades,
		// then adds ThreatRating; e.g. damage steps 2 and 3, one accuracy step 1 and a base of 5
		// give 11.
		int totalThreatRating = 0;
		List<eUprgradableProps> properties =  GetAllPropertyTypesForWeapon ();
		foreach(eUprgradableProps _prop in properties)
		{
			totalThreatRating += GetAllThreatRating (_prop);
		}
		totalThreatRating += ThreatRating;
		return totalThreatRating;
	}

	/// <summary>
	/// Adds the ThreatRatingUpgrade of every entry in the table, whichever step is applied; an
	/// upgrade type outside the seven cases returns -1 instead of a sum.
	/// </summary>
	public int GetAllThreatRating(eUprgradableProps _upgradeType)
	{
		int threatRating = 0;
		WeaponUpgrades _allUpgrades = null;
		switch(_upgradeType)
		{
		case eUprgradableProps.Damage:
			_allUpgrades = DamageUpgrades;
			break;

		case eUprgradableProps.Accuracy:
			_allUpgrades = AccuracyUpgrades;
			break;

		case eUprgradableProps.Critical:
			_allUpgrades = CriticalUpgrades;
			break;

		case eUprgradableProps.ClipSize:
			_allUpgrades = ClipSizeUpgrades;
			break;

		case eUprgradableProps.ReloadTime:
			_allUpgrades = ReloadTimeUpgrades;
			break;

		case eUprgradableProps.AreaOfEffect:
			_allUpgrades = AOEUpgrades;
			break;

		case eUprgradableProps.Overheat:
			_allUpgrades = OverheatUpgrades;
			break;

		default:
			return -1;
		}

		if (_allUpgrades != null) {
			for (int i = 0; i < _allUpgrades.m_upgradeData.Count; i++) {
				threatRating += _allUpgrades.m_upgradeData [i].ThreatRatingUpgrade;
			}
		}
		return threatRating;
	}

	/// <summary>
	/// Maps an upgrade type to its table; None or any unlisted value returns null.
	/// </summary>
	public WeaponUpgrades GetWeaponUpgrades(eUprgradableProps _upgradeType)
	{
		switch(_upgradeType)
		{
		case eUprgradableProps.Damage:
			return DamageUpgrades;

		case eUprgradableProps.Accuracy:
			return AccuracyUpgrades;

		case eUprgradableProps.Critical:
			return CriticalUpgrades;

		case eUprgradableProps.ClipSize:
			return ClipSizeUpgrades;

		case eUprgradableProps.ReloadTime:
			return ReloadTimeUpgrades;

		case eUprgradableProps.AreaOfEffect:
			return AOEUpgrades;

		case eUprgradableProps.Overheat:
			return OverheatUpgrades;

		default:
			return null;
		}
	}

	/// <summary>
	/// Takes the Key of the last list entry as the maximum, so the list must be non-empty; a type
	/// with no table gets null from GetWeaponUpgrades, and reading m_upgradeData on it throws.
	/// </summary>
	public string GetMaxWeaponUpgradeKey(eUprgradableProps _upgradeType)
	{
		List<UpgradeContainer> _upgrades = GetWeaponUpgrades (_upgradeType).m_upgradeData;
		return _upgrades [_upgrades.Count - 1].Key;
	}

	/// <summary>
	/// Returns the matched entry's Index, or 0 when the key is not found or the type is unlisted,
	/// which cannot be told apart from a real step whose Index is 0.
	/// </summary>
	public int GetWeaponUpgradeIndex(eUprgradableProps _upgradeType, string _key)
	{
		switch(_upgradeType)
		{
		case eUprgradableProps.Damage:
			return m_damageUpgrades.GetUpgradeForKey (_key) != null ? m_damageUpgrades.GetUpgradeForKey (_key).Index : 0;

		case eUprgradableProps.Accuracy:
			return m_accuracyUpgrades.GetUpgradeForKey (_key) != null ? m_accuracyUpgrades.GetUpgradeForKey (_key).Index : 0;

		case eUprgradableProps.Critical:
			return m_criticalUpgrades.GetUpgradeForKey (_key) != null ? m_criticalUpgrades.GetUpgradeForKey (_key).Index : 0;

		case eUprgradableProps.ClipSize:
			return m_clipSizeUpgrades.GetUpgradeForKey (_key) != null ? m_clipSizeUpgrades.GetUpgradeForKey (_key).Index : 0;

		case eUprgradableProps.ReloadTime:
			return m_reloadTimeUpgrades.GetUpgradeForKey (_key) != null ? m_reloadTimeUpgrades.GetUpgradeForKey (_key).Index : 0;

		case eUprgradableProps.AreaOfEffect:
			return m_areaOfEffectUpgrades.GetUpgradeForKey (_key) != null ? m_areaOfEffectUpgrades.GetUpgradeForKey (_key).Index : 0;

		case eUprgradableProps.Overheat:
			return m_overheatUpgrades.GetUpgradeForKey (_key) != null ? m_overheatUpgrades.GetUpgradeForKey (_key).Index : 0;

		default:
			return 0;
		}

	}

	/// <summary>
	/// The index is a list position, not the entry's Index field; an out-of-range position throws
	/// ArgumentOutOfRangeException from List.
	/// </summary>
	public UpgradeContainer GetWeaponUpgrade(eUprgradableProps _upgradeType, int index)
	{
		switch(_upgradeType)
		{
		case eUprgradableProps.Damage:
			return m_damageUpgrades.m_upgradeData [index];

		case eUprgradableProps.Accuracy:
			return m_accuracyUpgrades.m_upgradeData [index];

		case eUprgradableProps.Critical:
			return m_criticalUpgrades.m_upgradeData [index];

		case eUprgradableProps.ClipSize:
			return m_clipSizeUpgrades.m_upgradeData [index];

		case eUprgradableProps.ReloadTime:
			return m_reloadTimeUpgrades.m_upgradeData [index];

		case eUprgradableProps.AreaOfEffect:
			return m_areaOfEffectUpgrades.m_upgradeData [index];

		case eUprgradableProps.Overheat:
			return m_overheatUpgrades.m_upgradeData [index];

		default:
			return null;
		}
	}

	/// <summary>
	/// Passes through whatever GetUpgradeForKey returns for the key; unlisted types give null.
	/// </summary>
	public UpgradeContainer GetUpgrade(eUprgradableProps _upgradeType, string _key)
	{
		switch(_upgradeType)
		{
		case eUprgradableProps.Damage:
			return m_damageUpgrades.GetUpgradeForKey (_key) ;

		case eUprgradableProps.Accuracy:
			return m_accuracyUpgrades.GetUpgradeForKey (_key);

		case eUprgradableProps.Critical:
			return m_criticalUpgrades.GetUpgradeForKey (_key);

		case eUprgradableProps.ClipSize:
			return m_clipSizeUpgrades.GetUpgradeForKey (_key);

		case eUprgradableProps.ReloadTime:
			return m_reloadTimeUpgrades.GetUpgradeForKey (_key);

		case eUprgradableProps.AreaOfEffect:
			return m_areaOfEffectUpgrades.GetUpgradeForKey (_key);

		case eUprgradableProps.Overheat:
			return m_overheatUpgrades.GetUpgradeForKey (_key);

		default:
			return null;
		}
	}

	/// <summary>
	/// Writes the stat first, then raises ThreatRating by the cumulative threat of steps up to the
	/// chosen one; each call adds again, so applying the same key twice counts its threat twice.
	/// Unlisted types do nothing.
	/// </summary>
	public void ApplyUpgrade(eUprgradableProps _upgradeKey, string _key)
	{
		switch(_upgradeKey)
		{
		case eUprgradableProps.Damage:
			ApplyDamageUpgrade(m_damageUpgrades.GetUpgradeForKey(_key));
			ModifyThreatRating (m_damageUpgrades.GetUpgradeForKey (_key), DamageUpgrades);
			break;

		case eUprgradableProps.Accuracy:
			ApplyAccuracyUpgrade(m_accuracyUpgrades.GetUpgradeForKey(_key));
			ModifyThreatRating (m_accuracyUpgrades.GetUpgradeForKey (_key), AccuracyUpgrades);
			break;

		case eUprgradableProps.Critical:
			ApplyCriticalUpgrade(m_criticalUpgrades.GetUpgradeForKey(_key));
			ModifyThreatRating (m_criticalUpgrades.GetUpgradeForKey (_key), CriticalUpgrades);
			break;

		case eUprgradableProps.ClipSize:
			ApplyCapacityUpgrade(m_clipSizeUpgrades.GetUpgradeForKey(_key));
			ModifyThreatRating (m_clipSizeUpgrades.GetUpgradeForKey (_key), ClipSizeUpgrades);
			break;

		case eUprgradableProps.ReloadTime:
			ApplyReloadUpgrade(m_reloadTimeUpgrades.GetUpgradeForKey(_key));
			ModifyThreatRating (m_reloadTimeUpgrades.GetUpgradeForKey (_key), ReloadTimeUpgrades);
			break;

		case eUprgradableProps.AreaOfEffect:
			ApplyAOEUpgrade(m_areaOfEffectUpgrades.GetUpgradeForKey(_key));
			ModifyThreatRating (m_areaOfEffectUpgrades.GetUpgradeForKey (_key), AOEUpgrades);
			break;

		case eUprgradableProps.Overheat:
			ApplyCooldownUpgrade(m_overheatUpgrades.GetUpgradeForKey(_key));
			ModifyThreatRating (m_overheatUpgrades.GetUpgradeForKey (_key), OverheatUpgrades);
			break;
		
		default:
			break;
		}
	}

	/// <summary>
	/// A null upgrade, for example from a key with no match, leaves all values unchanged.
	/// </summary>
	public void ApplyDamageUpgrade(UpgradeContainer _upgrade)
	{
		if (_upgrade == null)
			return ;

		// Machine guns only have their projectile damage replaced.
		if (MyType == TypeInfoScript.WeaponGroup.Machinegun) {
			Damage = _upgrade.UpgradeValue;
		} else {
			// Keeps the gap between area and projectile damage, so it must run before Damage is
			// overwritten; e.g. area 50, projectile 30, upgrade 40 gives area 60 and projectile
			// 40.
			AreaDamage = _upgrade.UpgradeValue + (m_areaDamage - m_projDamage);
			Damage = _upgrade.UpgradeValue;
		}
	}
	public void ApplyAccuracyUpgrade(UpgradeContainer _upgrade)
	{
		if (_upgrade == null)
			return ;

		MaxAccuracy = _upgrade.UpgradeValue;
	}

	public void ApplyCapacityUpgrade(UpgradeContainer _upgrade)
	{
		if (_upgrade == null)
			return ;

		// The float value is cast to int, which truncates toward zero, so 12.9 becomes a clip of
		// 12.
		ClipSize = (int)_upgrade.UpgradeValue;
	}

	public void ApplyAOEUpgrade(UpgradeContainer _upgrade)
	{
		if (_upgrade == null)
			return ;

			AOE = _upgrade.UpgradeValue;
	}

	public void ApplyCooldownUpgrade(UpgradeContainer _upgrade)
	{
		if (_upgrade == null)
			return ;

		CoolDownTime = _upgrade.UpgradeValue;
	}

	public void ApplyReloadUpgrade(UpgradeContainer _upgrade)
	{
		if (_upgrade == null)
			return ;

		ReloadTime = _upgrade.UpgradeValue ;
	}
	public void ApplyCriticalUpgrade(UpgradeContainer _upgrade)
	{
		if (_upgrade == null)
			return ;
		
		// Writes the backing field directly, which has the same effect as the CriticalChance
		// setter.
		m_critcalChance = _upgrade.UpgradeValue ;
	}

	/// <summary>
	/// Adds the threat of every entry whose Index is at most the chosen entry's Index, independent
	/// of list order; e.g. steps with Index 0, 1, 2 and threat 1, 2, 3 add 1+2=3 when step 1 is
	/// chosen.
	/// </summary>
	public void ModifyThreatRating(UpgradeContainer _upgrade, WeaponUpgrades _upgrades)
	{
		if (_upgrades == null || _upgrades.m_upgradeData == null || _upgrade == null)
			return;

		for (int i = 0; i < _upgrades.m_upgradeData.Count; i++) {
			if (_upgrades.m_upgradeData [i].Index <= _upgrade.Index) {
				ThreatRating += _upgrades.m_upgradeData [i].ThreatRatingUpgrade;
			}
		}
	}

	/// <summary>
	/// Looks up the backend item by Key and parses the first ';'-separated token of Extra_1 as the
	/// unlock tier, e.g. "4;abc" gives 4. A non-numeric first token, an empty Extra_1 (Split then
	/// yields one empty token) or no item falls back to m_unlockAtTier.
	/// </summary>
	private int GetBackendTierApperance()
	{
		ZalreLia.PricingTool.Item _myItem = null;
		if (GlobalManager.ItemCollection != null)
			_myItem = GlobalManager.ItemCollection.GetItem (Key);
		if (_myItem != null) {
			string[] extra_1_tokens = _myItem.Extra_1.Split (';');
			int count = 0;

			//unlockAtTier
			if (extra_1_tokens.Length > (count)) {
				if (_myItem.Extra_1 != string.Empty && extra_1_tokens != null) {
					if (extra_1_tokens [count] != null && extra_1_tokens [count] != string.Empty) {
						int _uavl = 0;
						if (int.TryParse (extra_1_tokens [count], out _uavl)) {
							return _uavl;
						} else {
							return m_unlockAtTier;
						}
					} else {
						return m_unlockAtTier;
					}
				} else {
					return m_unlockAtTier;
				}
			} else {
				return m_unlockAtTier;
			}
		} else {
			return m_unlockAtTier;
		}
	}

	/// <summary>
	/// Whenever the backend has an item for this Key its IsOnSale decides visibility, even when
	/// false; the local flag is used only when no item is found.
	/// </summary>
	private bool GetBackendCanShowinStore()
	{
		ZalreLia.PricingTool.Item _myItem = null;
		if (GlobalManager.ItemCollection != null)
			_myItem = GlobalManager.ItemCollection.GetItem (Key);

		if (_myItem != null) {
			return _myItem.IsOnSale;
		} else
			return m_canShowInStore;


	}
}

/// <summary>
/// Non-generic subclass fixing the key and value types of UDictionary to unit group and float.
/// </summary>
[Serializable()]
public class DamageContainer : UDictionary<TypeInfoScript.UnitGroup, float>
{
	public DamageContainer () : base() {}
}

/// <summary>
/// Non-generic subclass of UDictionary with string keys and float values.
/// </summary>
[Serializable()]
public class FovContainer : UDictionary<string, float>
{
	public FovContainer () : base() {}
}

/// <summary>
/// Unit group and float pair; the parameterless constructor defaults to UnitGroup.NONE and 0.
/// </summary>
[System.Serializable]
public class DamageValues
{
	public TypeInfoScript.UnitGroup m_key;
	public float m_value;

	public DamageValues()
	{
		m_key = TypeInfoScript.UnitGroup.NONE;
		m_value = 0;
	}
	public DamageValues(TypeInfoScript.UnitGroup _key, float _value)
	{
		m_key = _key;
		m_value = _value;
	}
}

/// <summary>
/// String and float pair; it declares only the two-argument constructor.
/// </summary>
[System.Serializable]
public class StrFlPair
{
	public string m_key;
	public float m_value;
	public StrFlPair(string _key, float _value)
	{
		m_key = _key;
		m_value = _value;
	}
}
