using System.Collections.Generic;
using UnityEngine;

#region Mods


/// <summary>
/// Mod Database Mananger class
/// </summary>
[System.SerializableAttribute]
public class ModDataManager : BaseDataManager
{
    [SerializeField]
    public List<VehicleModData> m_allVehicleMods;
    [SerializeField]
    public List<WeaponModData> m_allWeaponMods;

    /// <summary>
    /// Constructor
    /// </summary>
    public ModDataManager()
    {
        // The lists start empty, so lookups before any data is assigned return null rather than
        // throwing.
        m_allWeaponMods = new List<WeaponModData>();
        m_allVehicleMods = new List<VehicleModData>();
    }

    /// <summary>
    /// Public Reference to Weapon Mods List
    /// </summary>
    public List<WeaponModData> AllWeaponMods
    {
        get { return m_allWeaponMods; }
        // Must not be set to null; GetWeaponModForKey iterates the list without a check.
        set { m_allWeaponMods = value; }
    }

    /// <summary>
    /// Public Reference to Vehicle Mods List
    /// </summary>
    public List<VehicleModData> AllVehicleMods
    {
        get { return m_allVehicleMods; }
        set { m_allVehicleMods = value; }
    }

    /// <summary>
    /// To Get Weapon Mod Obj based on Key
    /// </summary>
    /// <param name="_key"></param>
    /// <returns></returns>
    public WeaponModData GetWeaponModForKey(string _key)
    {
        // Linear scan: with duplicate keys the first entry wins. Returns null when no key matches.
        foreach (WeaponModData weapondata in m_allWeaponMods)
        {
            if (weapondata.Key == _key)
                return weapondata;
        }
        return null;
    }

    /// <summary>
    /// To Get Vehicle Mod Obj based on Key
    /// </summary>
    /// <param name="_key"></param>
    /// <returns></returns>
    public VehicleModData GetVehicleModForKey(string _key)
    {
        // Same rules as the weapon lookup: first match on duplicates, null when absent.
        foreach (VehicleModData vehData in m_allVehicleMods)
        {
            if (vehData.Key == _key)
                return vehData;
        }
        return null;
    }
}

/// <summary>
/// All Vehicle Mod Data Container
/// Derives from Base Mod class
/// </summary>
[System.SerializableAttribute]
public class VehicleModData : ModBaseClass
{
    [SerializeField]
    List<eVehicleType> m_compatibleClasses;

    /// <summary>
    /// Constructor
    /// </summary>
    public VehicleModData()
    {
        // Starts empty, meaning no vehicle type is listed as compatible until data is assigned.
        m_compatibleClasses = new List<eVehicleType>();
    }

    /// <summary>
    /// List of vehicle types compatible with this class
    /// </summary>
    public List<eVehicleType> CompatibleVehicles
    {
        get { return m_compatibleClasses; }
        set { m_compatibleClasses = value; }
    }
}

/// <summary>
/// All Weapon Mod data container
/// Derives from Base Mod class
/// </summary>
[System.SerializableAttribute]
public class WeaponModData : ModBaseClass
{
    /// <summary>
    /// Constructor
    /// </summary>
    public WeaponModData()
    {
    }
}
#endregion Mods
