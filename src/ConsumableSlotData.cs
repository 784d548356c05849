/*
 * Paid data for a consumable slot; its validation adds nothing beyond PaidObjectData's.
 */
using UnityEngine;


[System.Serializable]
public class ConsumableSlotData : PaidObjectData {

    public ConsumableSlotData() : base()
    {

    }

    public override void ValidateData()
    {
        base.ValidateData();
    }
}
