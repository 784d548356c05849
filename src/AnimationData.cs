/*
 * Turns one upgrade entry into a link in a doubly linked chain of UI animations, bound to either a
 * ship element or a turret element. DoPlay moves forward along nextData each time an element's
 * tween completes. DoPlayBackWard moves back along previousData each time one rewinds.
 * AnimationByEvent moves forward again, animating only the elements whose counts rose. Callbacks
 * kept on the last link fire when a forward pass ends, and one kept on the first link fires when a
 * backward pass ends.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class AnimationData : BasePvPShipUpgradeData {

    public ShipUIElement ship;
    public TurretUIElement turret;
    public AnimationData nextData;
    public AnimationData previousData;
    Action<bool> forwardPlayendevent;
    Action backwardPlayendevent;
    bool currentrunning;

    /// <summary>
    /// Copies type, level and count, then hands the count to the ship element, which compares it
    /// with its previous count to flag a pending upgrade.
    /// </summary>
    public AnimationData(BasePvPShipUpgradeData data, ShipUIElement ship)
    {
        m_Type = data.m_Type;
        m_Level = data.m_Level;
        m_Count = data.m_Count;
        this.ship = ship;
        this.ship.SetText(m_Count);
    }

    public AnimationData(BasePvPShipUpgradeData data, TurretUIElement turret,Sprite turretimage)
    {
        m_Type = data.m_Type;
        m_Level = data.m_Level;
        m_Count = data.m_Count;

        this.turret = turret;
        this.turret.SetTurretInfo(turretimage,m_Count);
    }

    Action upgradeChangePlayendevent;
    /// <summary>
    /// PlayNext fires the end callback only when both callbacks are set. The first callback also
    /// becomes the event pass's end callback, so after entry the event pass runs and then reports
    /// true to it.
    /// </summary>
    public void SetAnimationForwardEndCallBack(Action<bool> callback,Action eventcallback)
    {
        forwardPlayendevent = callback;
        upgradeChangePlayendevent = eventcallback;
        SetAnimationByEventCallback(callback);
    }

    public void SetAnimationBackwardEndCallBack(Action callback)
    {
        backwardPlayendevent = callback;
    }

    public void DoPlay()
    {
        currentrunning = true;
        if (ship!=null)
        {
            ship.DoPlay(PlayNext); 
        }else if(turret!=null)
        {
            turret.DoPlay(PlayNext);
        }
    }

    /// <summary>
    /// The last link has no next, so it starts the event pass instead of stopping.
    /// </summary>
    public void PlayNext()
    {
        currentrunning = false;
        if (nextData != null)
        {
            nextData.DoPlay();
        }else if(forwardPlayendevent!=null && upgradeChangePlayendevent!=null)
        {
            upgradeChangePlayendevent();
        }
    }

    public void DoPlayBackWard()
    {
        if (ship != null)
        {
            ship.DOPlayBackwards(PlayPrevious);
        }
        else if (turret != null)
        {
            turret.DOPlayBackwards(PlayPrevious);
        }
    }

    public void PlayPrevious()
    {
        if (previousData!=null)
        {
            previousData.DoPlayBackWard();
        }else if(backwardPlayendevent!=null)
        {
            backwardPlayendevent();
        }
    }


    Action<bool> upgradeChangeeventtrigger;
    public void SetAnimationByEventCallback(Action<bool> callback)
    {
        upgradeChangeeventtrigger = callback;
    }

    /// <summary>
    /// A flagged ship continues only when its duplicate animation finishes. A turret gives no
    /// completion hook, so the chain moves on at once.
    /// </summary>
    public void AnimationByEvent()
    {
        if (ship != null)
        {
            if (ship.isChangeByUpgrade)
            {
                ship.AnimationByEvent(PlayNextAnimationByEvent);
            }
            else
            {
                PlayNextAnimationByEvent(true);
            }
        }
        else if (turret != null)
        {
            turret.AnimationByEvent();
            PlayNextAnimationByEvent(true);
        }
    }

    /// <summary>
    /// The bool is ignored; any value advances the chain.
    /// </summary>
    void PlayNextAnimationByEvent(bool dummy)
    {
        if(nextData!=null)
        {
            nextData.AnimationByEvent();
        }else if(upgradeChangeeventtrigger!=null)
        {
            upgradeChangeeventtrigger(true);
        }
    }
}
