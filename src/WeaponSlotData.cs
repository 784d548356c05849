/*
 * Paid data for a weapon slot. It records which weapon group the slot accepts and reports a
 * missing group during validation.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WeaponSlotData :  PaidObjectData  {

    [SerializeField]
    private TypeInfoScript.WeaponGroup m_myWeponType;

    public WeaponSlotData() : base()
    {

    }


    public TypeInfoScript.WeaponGroup MyWeaponType
    {
        get
        {
            return m_myWeponType;
        }
        set
        {
            m_myWeponType = value;
        }
    }

    public override void ValidateData()
    {
        base.ValidateData();
        // This only logs an error naming the slot's Key; nothing is thrown and validation carries
        // on.
        if (MyWeaponType == TypeInfoScript.WeaponGroup.NONE)
        {
            Debug.LogError("Weapon Type not defined for weapon slot : " + Key);
        }
    }

}
