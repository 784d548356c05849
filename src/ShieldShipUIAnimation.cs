/*
 * Builds and runs the shield category's animation chain, with one ship element per shield entry
 * and one turret element per turret entry. Entry plays each link forward in turn, then runs the
 * event pass that animates raised counts, and finally reports true to the caller. Exit plays the
 * links backwards from last to first, then calls the given callback. The stored state decides
 * whether an update animates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class ShieldShipUIAnimation : TurretInfoDB, BaseUIAnimationInterface{
    public List<ShipUIElement> shipAnimations;
    public List<TurretUIElement> turretAnimations;
    List<AnimationData> shieldshipUIdata;
    BaseUIAnimationState currentState;

    /// <summary>
    /// Orders shield entries before AASite and SAM entries, each group by ascending m_Level.
    /// Example: shield L2, AASite L1, shield L1 gives shield L1 on shipAnimations[0], shield L2 on
    /// shipAnimations[1], AASite L1 on turretAnimations[0]. Each list index grows by one per
    /// matching entry.
    /// </summary>
    public void Init(BasePvPUpgradeData data)
    {
        shieldshipUIdata = new List<AnimationData>();
        int count = 0;
        var list = data.m_BaseUIunitSpawnData.OrderBy(o => o.m_Level).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].m_Type == TypeInfoScript.UnitType.ShieldShip)
            {
                shieldshipUIdata.Add(new AnimationData(list[i], shipAnimations[count]));
                count += 1;
            }
        }
        int turretcount = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].m_Type == TypeInfoScript.UnitType.AASite || list[i].m_Type == TypeInfoScript.UnitType.SAM)
            {
                shieldshipUIdata.Add(new AnimationData(list[i], turretAnimations[turretcount], GetSprite(list[i])));
                turretcount += 1;
            }
        }

        for (int i = 0; i < shieldshipUIdata.Count - 1; i++)
        {
            shieldshipUIdata[i].nextData = shieldshipUIdata[i + 1];
        }
        for (int i = shieldshipUIdata.Count - 1; i > 0; i--)
        {
            shieldshipUIdata[i].previousData = shieldshipUIdata[i - 1];
        }
    }

    /// <summary>
    /// Requires at least one shield or turret entry, since both the first and the last index are
    /// read. The state is set after playback starts.
    /// </summary>
    public void EntryAnimation(PlayerPVPUpgradeData data, Action<bool> buttonsinteraction)
    {
        UnityEngine.Debug.LogError(data.currentBasePVPupgradedata.Key + "EntryAnimation");
        Init(data.currentBasePVPupgradedata);
        shieldshipUIdata[shieldshipUIdata.Count - 1].SetAnimationForwardEndCallBack(buttonsinteraction, EventTrigger);
        shieldshipUIdata[0].DoPlay();
        SetState(BaseUIAnimationState.ENTRY);
    }

    void EventTrigger()
    {
        shieldshipUIdata[0].AnimationByEvent();
    }

    /// <summary>
    /// Builds from data only if no chain exists yet, then rewinds it back to front.
    /// </summary>
    public void ExitAnimation(BasePvPUpgradeData data, Action callback)
    {
        if(shieldshipUIdata==null || shieldshipUIdata.Count<=0)
        {
            Init(data);
        }
        shieldshipUIdata[0].SetAnimationBackwardEndCallBack(callback);
        shieldshipUIdata[shieldshipUIdata.Count - 1].DoPlayBackWard();
        SetState(BaseUIAnimationState.EXIT);
    }
    /// <summary>
    /// In ENTRY state, data must not be null. Otherwise only the callback runs, with true.
    /// </summary>
    public void EventAnimation(PlayerPVPUpgradeData data = null, UnityEngine.MonoBehaviour behaviour = null, Action<bool> callback = null)
    {
        if (GetState() == BaseUIAnimationState.ENTRY)
        {
            Init(data.currentBasePVPupgradedata);
            shieldshipUIdata[shieldshipUIdata.Count - 1].SetAnimationByEventCallback(callback);
            shieldshipUIdata[0].AnimationByEvent();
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
