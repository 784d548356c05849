/*
 * Paid data for a mod slot, adding nothing to PaidObjectData.
 */
using UnityEngine;

[System.Serializable]
public class ModSlotData : PaidObjectData  {

    public ModSlotData() : base()
    {
    }



}
