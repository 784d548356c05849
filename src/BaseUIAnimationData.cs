/*
 * Groups the per-category upgrade animation sets and finds the one currently shown.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseUIAnimationData {

    public CarrierShipUIAnimation carrierUIanimationdata;
    public ShieldShipUIAnimation shieldshipUIanimationdata;
    public DestroyerShipUIAnimation destoryershipUIanimationdata;
    public EconomyUIAnimation economyUIanimationdata;
    public LevelUpUIAnimation levelUpUIanimationdata;

    /// <summary>
    /// Checks carrier, shield, destroyer and economy in that order and returns the first in ENTRY
    /// state, or null if none is. levelUpUIanimationdata is not checked here.
    /// </summary>
    public BaseUIAnimationInterface GetCurrentEntryUpgradeInterface()
    {
        if(carrierUIanimationdata.GetState()==BaseUIAnimationState.ENTRY)
        {
            return carrierUIanimationdata;
        }
        if (shieldshipUIanimationdata.GetState() == BaseUIAnimationState.ENTRY)
        {
            return shieldshipUIanimationdata;
        }
        if (destoryershipUIanimationdata.GetState() == BaseUIAnimationState.ENTRY)
        {
            return destoryershipUIanimationdata;
        }
        if (economyUIanimationdata.GetState() == BaseUIAnimationState.ENTRY)
        {
            return economyUIanimationdata;
        }
        return null;
    }

}
