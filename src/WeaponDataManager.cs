/*
 * Keeps the weapon catalogue as one serialized list per weapon group, plus a combined list that is
 * built on demand. GetAllWeapons fills the combined list from the typed lists only when it is
 * empty, and RefreshWeaponData clears it to force a rebuild. DistributeClasses goes the other way
 * and appends entries of the combined list to the typed lists by MyType. Lookups scan either a
 * typed list or the combined one, and tier queries return every weapon at or below the given tier.
 * GetWeaponWithUpgrade applies a set of upgrade keys, one slot per upgrade type, to the object
 * returned by ObjectCopier.Clone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZalreLia;
using ZalreLia.PricingTool;
[System.Serializable]
public class WeaponDataManager : BaseDataManager
{
	/// <summary>
	/// Private and without SerializeField, so Unity does not save it; it is rebuilt at runtime from
	/// the serialized typed lists.
	/// </summary>
	List<WeaponData> m_allWeapons = new List<WeaponData>();
	[SerializeField]
	List<MGWeaponData> m_allMGWeapons = new List<MGWeaponData>();
	[SerializeField]
	List<CannonData> m_allCannons = new List<CannonData>();
	[SerializeField]
	List<MissileLauncherData> m_allMissileLaunchers = new List<MissileLauncherData>();
	[SerializeField]
	List<RockeLauncherData> m_allRocketLaunchers = new List<RockeLauncherData>();
	[SerializeField]
	List<BombsData> m_allBombs = new List<BombsData>();
	[SerializeField]
	List<WeaponData> m_allMiscWeapons = new List<WeaponData>();

	public WeaponDataManager()
	{
		m_allWeapons = new List<WeaponData> ();
		m_allBombs = new List<BombsData> ();
		m_allCannons = new List<CannonData> ();
		m_allMissileLaunchers = new List<MissileLauncherData> ();
		m_allMGWeapons = new List<MGWeaponData> ();
		m_allRocketLaunchers = new List<RockeLauncherData> ();
		m_allMiscWeapons = new List<WeaponData> ();
	}

	/// <summary>
	/// Reading triggers the lazy build; assigning replaces the combined list, which GetAllWeapons
	/// then keeps as long as it is non-empty.
	/// </summary>
	public List<WeaponData> AllWeapons
	{
		get{return GetAllWeapons ();}
		set{m_allWeapons = value;}
	}

	public List<MGWeaponData> AllMGs
	{
		get{return m_allMGWeapons;}
		set{m_allMGWeapons = value;}
	}

	public List<CannonData> AllCannons
	{
		get{return m_allCannons;}
		set{m_allCannons = value;}
	}

	public List<MissileLauncherData> AllMissileLaunchers
	{
		get{return m_allMissileLaunchers;}
		set{m_allMissileLaunchers = value;}
	}

	public List<RockeLauncherData> AllRocketLaunchers
	{
		get{return m_allRocketLaunchers;}
		set{m_allRocketLaunchers = value;}
	}

	public List<BombsData> AllBombs
	{
		get{return m_allBombs;}
		set{m_allBombs = value;}
	}

	public List<WeaponData> AllMiscWeapons
	{
		get{return m_allMiscWeapons;}
		set{m_allMiscWeapons = value;}
	}

	/// <summary>
	/// Casts each weapon to the class of its group, so a runtime type that does not match MyType
	/// throws InvalidCastException. It appends without clearing, so repeated calls add duplicates.
	/// AMR weapons go to the misc list, and any other group is logged and skipped.
	/// </summary>
	public void DistributeClasses()
	{
		foreach (WeaponData weapon in m_allWeapons) {
			if (weapon.MyType == TypeInfoScript.WeaponGroup.Machinegun) {
				m_allMGWeapons.Add ((MGWeaponData)weapon);
			} else if (weapon.MyType == TypeInfoScript.WeaponGroup.Cannon) {
				m_allCannons.Add ((CannonData)weapon);
			} else if (weapon.MyType == TypeInfoScript.WeaponGroup.Rocket) {
				m_allRocketLaunchers.Add ((RockeLauncherData)weapon);
			} else if (weapon.MyType == TypeInfoScript.WeaponGroup.Bomb) {
				m_allBombs.Add ((BombsData)weapon);
			} else if (weapon.MyType == TypeInfoScript.WeaponGroup.Missile) {
				m_allMissileLaunchers.Add ((MissileLauncherData)weapon);
			} else if (weapon.MyType == TypeInfoScript.WeaponGroup.AMR) {
				m_allMiscWeapons.Add (weapon);
			} else {
				Debug.LogError ("no type defined");
			}
		}
	}

	/// <summary>
	/// Linear scan that returns the first weapon whose Key matches, or null; the other GetXForKey
	/// methods work the same way on their own lists.
	/// </summary>
	public MGWeaponData GetMgForKey(string _key)
	{
		foreach (MGWeaponData weapon in AllMGs) {
			if (weapon.Key == _key) {
				return weapon;
			} 
		}
		return null;
	}

	/// <summary>
	/// The tier filter is cumulative: tier 2 returns weapons with TierIndex 0, 1 and 2. Unlike
	/// GetWeaponsForTier, it does not check store visibility.
	/// </summary>
	public List<MGWeaponData> GetMgsForTier(int _tierIndex)
	{
		List<MGWeaponData> _tierMGs = new List<MGWeaponData> ();
		foreach (MGWeaponData weapon in AllMGs) {
			if (weapon.TierIndex <= _tierIndex) {
				_tierMGs.Add (weapon);
			}
		}
		return _tierMGs;
	}

	public CannonData GetCannonForKey(string _key)
	{
		foreach (CannonData weapon in AllCannons) {
			if (weapon.Key == _key) {
				return weapon;
			} 
		}
		return null;
	}

	public List<CannonData> GetCannonsForTier(int _tierIndex)
	{
		List<CannonData> _tierCannons = new List<CannonData> ();
		foreach (CannonData weapon in AllCannons) {
			if (weapon.TierIndex <= _tierIndex) {
				_tierCannons.Add (weapon);
			}
		}
		return _tierCannons;
	}

	public MissileLauncherData GetMissileForKey(string _key)
	{
		foreach (MissileLauncherData weapon in AllMissileLaunchers) {
			if (weapon.Key == _key) {
				return weapon;
			} 
		}
		return null;
	}

	public List<MissileLauncherData> GetMissilesForTier(int _tierIndex)
	{
		List<MissileLauncherData> _tierMissiles = new List<MissileLauncherData> ();
		foreach (MissileLauncherData weapon in AllMissileLaunchers) {
			if (weapon.TierIndex <= _tierIndex) {
				_tierMissiles.Add (weapon);
			}
		}
		return _tierMissiles;
	}

	public RockeLauncherData GetRocketForKey(string _key)
	{
		foreach (RockeLauncherData weapon in AllRocketLaunchers) {
			if (weapon.Key == _key) {
				return weapon;
			} 
		}
		return null;
	}

	public List<RockeLauncherData> GetRocketsForTier(int _tierIndex)
	{
		List<RockeLauncherData> _tierRockets = new List<RockeLauncherData> ();
		foreach (RockeLauncherData weapon in AllRocketLaunchers) {
			if (weapon.TierIndex <= _tierIndex) {
				_tierRockets.Add (weapon);
			}
		}
		return _tierRockets;
	}

	public BombsData GetBombForKey(string _key)
	{
		foreach (BombsData weapon in AllBombs) {
			if (weapon.Key == _key) {
				return weapon;
			} 
		}
		return null;
	}

	public List<BombsData> GetBombsForTier(int _tierIndex)
	{
		List<BombsData> _tierBombs = new List<BombsData> ();
		foreach (BombsData weapon in AllBombs) {
			if (weapon.TierIndex <= _tierIndex) {
				_tierBombs.Add (weapon);
			}
		}
		return _tierBombs;
	}

	public WeaponData GetMiscWeaponForKey(string _key)
	{
		foreach (WeaponData weapon in AllMiscWeapons) {
			if (weapon.Key == _key) {
				return weapon;
			} 
		}
		return null;
	}

	/// <summary>
	/// Reads the misc list, which DistributeClasses fills with AMR weapons.
	/// </summary>
	public List<WeaponData> GetAMRsForTier(int _tierIndex)
	{
		List<WeaponData> _tierAMRs = new List<WeaponData> ();

		foreach (WeaponData weapon in AllMiscWeapons) {
			if (weapon.TierIndex <= _tierIndex) {
				_tierAMRs.Add (weapon);
			}
		}
		return _tierAMRs;
	}

	/// <summary>
	/// Makes sure the combined list is built before scanning it, so weapons from every typed list
	/// are found.
	/// </summary>
	public WeaponData GetWeaponForKey(string _key)
	{
		if (m_allWeapons.Count == 0){
			m_allWeapons = new List<WeaponData> ();
			GetAllWeapons ();
		}
		foreach (WeaponData weapon in m_allWeapons) {
			if (weapon.Key == _key) {
				return weapon;
			} 
		}
		return null;
	}

	/// <summary>
	/// Filtering is delegated to each weapon's IsEligibleForGatcha over the full combined list.
	/// </summary>
	public List<WeaponData> GetAllWeaponsEligibleForGatcha(string _gatchaKey)
	{
		List<WeaponData> _eligibkeWeapons = new List<WeaponData> ();
		foreach (WeaponData weapon in GetAllWeapons ()) {
			if (weapon.IsEligibleForGatcha(_gatchaKey)) {
				_eligibkeWeapons.Add (weapon);
			}
		}
		return _eligibkeWeapons;
	}

	/// <summary>
	/// Keys come out in combined-list order: machine guns, cannons, bombs, missiles, rockets, then
	/// misc.
	/// </summary>
	public List<string> GetAllWeaponKeys()
	{
		if (m_allWeapons.Count == 0) {
			m_allWeapons = new List<WeaponData> ();
			GetAllWeapons ();
		}
		List<string> _allKeys = new List<string> ();
		foreach (WeaponData weapon in m_allWeapons) {
			_allKeys.Add (weapon.Key);
		}
		return _allKeys;
	}

	/// <summary>
	/// _upgradeKeys is indexed by each enum value's integer, so it needs a slot for every value
	/// other than None. string.Empty slots are skipped, while any other entry goes to ApplyUpgrade,
	/// which also raises the result's ThreatRating.
	/// </summary>
	public WeaponData GetWeaponWithUpgrade(string _weaponKey, string[] _upgradeKeys)
	{
		WeaponData _modifiedWeapon = new WeaponData ();
		_modifiedWeapon = ObjectCopier.Clone< WeaponData>(GetWeaponForKey (_weaponKey));
		if (_modifiedWeapon != null) {
			foreach (eUprgradableProps upgrade in Enum.GetValues (typeof(eUprgradableProps))) {
				if (upgrade != eUprgradableProps.None) {
					if (_upgradeKeys [(int)upgrade] != string.Empty)
					_modifiedWeapon.ApplyUpgrade (upgrade, _upgradeKeys[(int)upgrade]);
				}
			}
		}
		return _modifiedWeapon;
	}

	/// <summary>
	/// Besides the cumulative tier check, each weapon must pass CanBeShownInStore, which queries
	/// the backend item collection for every weapon.
	/// </summary>
	public List<WeaponData> GetWeaponsForTier(int _tierIndex)
	{
		List<WeaponData> _tierWeapons = new List<WeaponData> ();
		GetAllWeapons ();
		for (int i = 0; i < m_allWeapons.Count; i++) {
			if (m_allWeapons [i].TierIndex <= _tierIndex && m_allWeapons[i].CanBeShownInStore) {
				_tierWeapons.Add (m_allWeapons [i]);
			}
		}
		return _tierWeapons;
	}

	/// <summary>
	/// Builds only when the list is empty, so later changes to the typed lists show up only after
	/// RefreshWeaponData; if every typed list is empty, the build runs again on each call.
	/// </summary>
	private List<WeaponData> GetAllWeapons()
	{
		if (m_allWeapons.Count == 0) {
			foreach (WeaponData weapon in m_allMGWeapons) {
				m_allWeapons.Add (weapon);
			}
			foreach (WeaponData weapon in m_allCannons) {
				m_allWeapons.Add (weapon);
			}
			foreach (WeaponData weapon in m_allBombs) {
				m_allWeapons.Add (weapon);
			}
			foreach (WeaponData weapon in m_allMissileLaunchers) {
				m_allWeapons.Add (weapon);
			}
			foreach (WeaponData weapon in m_allRocketLaunchers) {
				m_allWeapons.Add (weapon);
			}
			foreach (WeaponData weapon in m_allMiscWeapons) {
				m_allWeapons.Add (weapon);
			}
		}
		return m_allWeapons;
	}

	/// <summary>
	/// Dropping the cached list makes GetAllWeapons rebuild it from the current typed lists.
	/// </summary>
	public void RefreshWeaponData()
	{
		m_allWeapons = new List<WeaponData> ();
		m_allWeapons = GetAllWeapons ();
	}

	/// <summary>
	/// Goes through AllWeapons, so the combined list is built first and results keep its order.
	/// </summary>
	public List<WeaponData> GetWeaponsOfType(TypeInfoScript.WeaponGroup _weaponType)
	{
		List<WeaponData> weaponList = new List<WeaponData>();
		foreach (WeaponData weapon in AllWeapons) {
			if (weapon.MyType == _weaponType) {
				weaponList.Add(weapon);
			}
		} 
		return weaponList;
	}

	/// <summary>
	/// Same traversal as GetWeaponsOfType, but collects only the Key of each matching weapon.
	/// </summary>
	public List<string> GetWeaponkeysOfType(TypeInfoScript.WeaponGroup _weaponType)
	{
		List<string> keyList = new List<string>();
		foreach (WeaponData weapon in AllWeapons) {
			if (weapon.MyType == _weaponType) {
				keyList.Add(weapon.Key);
			}
		} 
		return keyList;
	}

}
