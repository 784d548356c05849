/*
 * Builds and runs the destroyer category's animation chain. Unlike the carrier set, each destroyer
 * entry gets its own ship element, in order, and each turret entry gets the next turret element.
 * Entry plays the chain forward, then walks it again to animate raised counts, and reports to the
 * caller. Exit rewinds it from the last link to the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class DestroyerShipUIAnimation : TurretInfoDB, BaseUIAnimationInterface
{

    public List<ShipUIElement> shipAnimations;
    public List<TurretUIElement> turretAnimations;
    List<AnimationData> destroyershipUIdata;
    BaseUIAnimationState currentState;

    /// <summary>
    /// Destroyer entries come first, then AASite and SAM entries, each group sorted by m_Level with
    /// ties kept in source order. Example: SAM L1, destroyer L1, destroyer L2 gives destroyer L1 on
    /// shipAnimations[0], destroyer L2 on shipAnimations[1], SAM L1 on turretAnimations[0]. Both
    /// element lists must be at least as long as their entry groups.
    /// </summary>
    public void Init(BasePvPUpgradeData data)
    {
        destroyershipUIdata = new List<AnimationData>();
        int count = 0;
        var list = data.m_BaseUIunitSpawnData.OrderBy(o => o.m_Level).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].m_Type == TypeInfoScript.UnitType.DestroyerShip)
            {
                destroyershipUIdata.Add(new AnimationData(list[i], shipAnimations[count]));
                count += 1;
            }
        }
        int turretcount = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].m_Type == TypeInfoScript.UnitType.AASite || list[i].m_Type == TypeInfoScript.UnitType.SAM)
            {
                destroyershipUIdata.Add(new AnimationData(list[i], turretAnimations[turretcount], GetSprite(list[i])));
                turretcount += 1;
            }
        }

        for (int i = 0; i < destroyershipUIdata.Count - 1; i++)
        {
            destroyershipUIdata[i].nextData = destroyershipUIdata[i + 1];
        }
        for (int i = destroyershipUIdata.Count - 1; i > 0; i--)
        {
            destroyershipUIdata[i].previousData = destroyershipUIdata[i - 1];
        }
    }

    /// <summary>
    /// The last link is given both end callbacks, so the forward pass flows straight into the event
    /// pass. Needs a non-empty chain.
    /// </summary>
    public void EntryAnimation(PlayerPVPUpgradeData data, Action<bool> buttonsinteraction)
    {
        Init(data.currentBasePVPupgradedata);
        destroyershipUIdata[destroyershipUIdata.Count - 1].SetAnimationForwardEndCallBack(buttonsinteraction, EventTrigger);
        destroyershipUIdata[0].DoPlay();
        SetState(BaseUIAnimationState.ENTRY);
    }

    void EventTrigger()
    {
        destroyershipUIdata[0].AnimationByEvent();
    }

    /// <summary>
    /// An existing chain is kept, so the rewind uses the elements set up by the last entry or
    /// update.
    /// </summary>
    public void ExitAnimation(BasePvPUpgradeData data, Action callback)
    {
        if (destroyershipUIdata == null || destroyershipUIdata.Count <= 0)
        {
            Init(data);
        }
        destroyershipUIdata[0].SetAnimationBackwardEndCallBack(callback);
        destroyershipUIdata[destroyershipUIdata.Count - 1].DoPlayBackWard();
        SetState(BaseUIAnimationState.EXIT);
    }
    /// <summary>
    /// Rebuilding with the new data passes each new count to its ship element, which flags raised
    /// counts before the event pass. Outside ENTRY state, nothing animates and the callback gets
    /// true.
    /// </summary>
    public void EventAnimation(PlayerPVPUpgradeData data = null, UnityEngine.MonoBehaviour behaviour = null, Action<bool> callback = null)
    {
        if (GetState() == BaseUIAnimationState.ENTRY)
        {
            Init(data.currentBasePVPupgradedata);
            destroyershipUIdata[destroyershipUIdata.Count - 1].SetAnimationByEventCallback(callback);
            destroyershipUIdata[0].AnimationByEvent();
        }
        else
        {
            if (callback != null)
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
