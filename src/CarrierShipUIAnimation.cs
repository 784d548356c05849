/*
 * Builds and runs the animation chain for the carrier category. One shared ship element takes
 * every carrier entry, and each turret entry takes the next turret element. Entry plays the chain
 * forward and then runs an event pass. Exit rewinds the chain from back to front. The stored state
 * decides whether a later update animates or only reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class CarrierShipUIAnimation : TurretInfoDB,BaseUIAnimationInterface
{
    public ShipUIElement shipAnimation;
    public List<TurretUIElement> turretAnimations;
    List<AnimationData> carrierUIdata;
    BaseUIAnimationState currentState;
    /// <summary>
    /// Rebuilds the chain on every call: carrier entries come first, then AASite and SAM entries,
    /// each group in ascending m_Level. OrderBy is stable, so equal levels keep their source order.
    /// Example: carrier L1, SAM L2, carrier L2 gives carrier L1, carrier L2, SAM L2 on
    /// turretAnimations[0]. turretAnimations needs as many elements as there are turret entries.
    /// </summary>
    public void Init(BasePvPUpgradeData data)
    {
        carrierUIdata = new List<AnimationData>();
        var list = data.m_BaseUIunitSpawnData.OrderBy(o => o.m_Level).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].m_Type==TypeInfoScript.UnitType.CarrierShip)
            {
                carrierUIdata.Add(new AnimationData(list[i],shipAnimation));
            }
        }
        int count = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].m_Type == TypeInfoScript.UnitType.AASite || list[i].m_Type == TypeInfoScript.UnitType.SAM)
            {
                carrierUIdata.Add(new AnimationData(list[i],turretAnimations[count],GetSprite(list[i])));
                count += 1;
            }
        }

        for (int i = 0; i < carrierUIdata.Count - 1; i++)
        {
            carrierUIdata[i].nextData = carrierUIdata[i + 1];
        }
        for (int i = carrierUIdata.Count - 1; i > 0; i--)
        {
            carrierUIdata[i].previousData = carrierUIdata[i - 1];
        }
    }

    /// <summary>
    /// Needs at least one matching entry, since the last index is read. The state becomes ENTRY as
    /// playback starts, not when it ends.
    /// </summary>
    public void EntryAnimation(PlayerPVPUpgradeData data, Action<bool> buttonsinteraction)
    {
        Debug.LogError(data.currentBasePVPupgradedata.Key + "EntryAnimation");
        Init(data.currentBasePVPupgradedata);
        carrierUIdata[carrierUIdata.Count - 1].SetAnimationForwardEndCallBack(buttonsinteraction, EventTrigger);
        carrierUIdata[0].DoPlay();
        SetState(BaseUIAnimationState.ENTRY);
    }

    void EventTrigger()
    {
        carrierUIdata[0].AnimationByEvent();
    }
    /// <summary>
    /// Reuses the chain from the last entry or update, and builds one from data only when none
    /// exists. The state turns EXIT immediately.
    /// </summary>
    public void ExitAnimation(BasePvPUpgradeData data,Action callback)
    {
        if (carrierUIdata == null || carrierUIdata.Count <= 0)
        {
            Init(data);
        }
        
        carrierUIdata[0].SetAnimationBackwardEndCallBack(callback);
        carrierUIdata[carrierUIdata.Count - 1].DoPlayBackWard();
        SetState(BaseUIAnimationState.EXIT);
    }

    /// <summary>
    /// data is required in ENTRY state. The rebuild lets the ship element see the new count, so
    /// only raised entries animate. In any other state the callback gets true at once.
    /// </summary>
    public void EventAnimation(PlayerPVPUpgradeData data=null, MonoBehaviour behaviour=null, Action<bool> callback=null)
    {
        if (GetState() == BaseUIAnimationState.ENTRY)
        {
            Init(data.currentBasePVPupgradedata);
            carrierUIdata[carrierUIdata.Count - 1].SetAnimationByEventCallback(callback);
            carrierUIdata[0].AnimationByEvent();
        }
        else
        {
            if(callback!=null)
            {
                callback(true);
            }
        }
    }

    public BaseUIAnimationState GetState()
    {
        return currentState;
    }

    public void SetState(BaseUIAnimationState state)
    {
        currentState = state;
    }

}
