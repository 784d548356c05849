/*
 * Passes play, rewind, info and upgrade-effect calls to a PlayerBaseUIAnimationTurret component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TurretUIElement {

    public PlayerBaseUIAnimationTurret turretcomponenet;

    public void DoPlay(Action playNext)
    {
        turretcomponenet.DOPlayForwardAnimation(playNext);
    }

    public void DOPlayBackwards(Action playprevious)
    {
        turretcomponenet.DoPlayBackwardAnimation(playprevious);
    }

    public void SetTurretInfo(Sprite sp, int count)
    {
        turretcomponenet.SetTurretInfo(sp, count);
    }

    /// <summary>
    /// Animates only when the turret flagged an upgrade. It gives no completion callback, so
    /// callers continue without waiting.
    /// </summary>
    public void AnimationByEvent()
    {
        if (turretcomponenet.isChangedByUpgrade)
        {
            turretcomponenet.AnimateTurretByEvent();
        }
    }

}
