/*
 * Drives one ship icon: its main tween, a duplicate tween played when its count rises, and a count
 * label. SetText(int) records each new count; when the count grows, it leaves the label as it was
 * and flags the change. AnimationByEvent then plays the duplicate tween. When that ends, the
 * stored count is written, the label is punched, and the caller is told. DoPlay and
 * DOPlayBackwards run the main tween and call back when it completes or rewinds.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ShipUIElement {

    public DOTweenAnimation shipAnimation;
    public DOTweenAnimation duplicateShipanimation;
    public Text shipCount;
    public Color shipFadeOutColor;

    /// <summary>
    /// Last count given; null until SetText(int) first runs with a label present.
    /// </summary>
    int? numShips;
    [HideInInspector]
    public bool isChangeByUpgrade = false;
    DOTweenAnimation duplicateSequencend;
    bool islistenerAdded;

    /// <summary>
    /// Example: after 2, a count of 3 flags the change and leaves 2 shown, while a count of 1
    /// writes at once. A count of 0 or less clears the label. Without a label, nothing is stored.
    /// </summary>
    public void SetText(int count)
    {
        if (shipCount != null)
        {
            if (numShips != null)
            {
                if (numShips.Value < count)
                {
                    isChangeByUpgrade = true;
                }
                else
                {
                    // Unity rich text: 3 becomes "X<size=48>3</size>".
                    shipCount.text = count > 0 ? "X<size=48>" + count + "</size>" : string.Empty;
                }
            }
            else
            {
                shipCount.text = count > 0 ? "X<size=48>" + count + "</size>" : string.Empty;
            }


            numShips = count;
        }
    }

    Action<bool> eventEndtrigger;
    public void AnimationByEvent(Action<bool> callback)
    {
        eventEndtrigger = callback;
        AddListener();
        // Restarts the duplicate tweens with id "0". The listener added above writes the label
        // when they finish.
        duplicateShipanimation.DORestartById("0");
    }

    /// <summary>
    /// Runs once per instance, so SetText is never hooked twice. It prefers the DOTweenAnimation
    /// with id "2" on the duplicate's GameObject and falls back to the duplicate itself.
    /// </summary>
    void AddListener()
    {
        if(!islistenerAdded)
        {
            if (duplicateSequencend == null)
            {
                var seq = duplicateShipanimation.GetComponents<DOTweenAnimation>();
                if (seq != null)
                {
                    for (int i = 0; i < seq.Length; i++)
                    {
                        if (seq[i].id == "2")
                        {
                            duplicateSequencend = seq[i];
                            break;
                        }
                    }
                }
            }

            if (duplicateSequencend != null)
            {
                duplicateSequencend.onComplete.AddListener(SetText);
            }
            else
            {
                duplicateShipanimation.onComplete.AddListener(SetText);
            }
            islistenerAdded = true;
        }
    }

    /// <summary>
    /// Unlike SetText(int), this writes the count even when it is 0. The caller is told only after
    /// the 0.2 s punch ends.
    /// </summary>
    public void SetText()
    {
        if (shipCount != null)
        {
            shipCount.text = "X<size=48>" + numShips + "</size>";
            var tweener = shipCount.transform.DOPunchScale(Vector3.one, 0.2f, 1, 0);
            if (eventEndtrigger != null)
            {
                tweener.OnComplete(EventTrigger);
            }
            tweener.Play();
        }
        // A null numShips compares false, so the icon stays white before any count is set.
        shipAnimation.GetComponent<Image>().color = numShips <= 0 ? shipFadeOutColor : Color.white;

        isChangeByUpgrade = false;
    }

    void EventTrigger()
    {
        if (eventEndtrigger != null)
        {
            eventEndtrigger(true);
        }
    }

    void TextPunchAnimation(Transform trans)
    {
        var tweener = trans.DOPunchScale(Vector3.one, 0.2f, 1, 0);
        tweener.Play();
    }

    public void DoPlay(Action CompleteCallback)
    {
        if (CompleteCallback != null)
        {
            shipAnimation.tween.OnComplete(CompleteCallback.Invoke);
        }
        shipAnimation.GetComponent<Image>().color = numShips <= 0 ? shipFadeOutColor : Color.white;
        shipAnimation.DOPlayForward();
    }

    public void DOPlayBackwards(Action CompleteCallback)
    {
        if (CompleteCallback != null)
        {
            shipAnimation.tween.OnRewind(CompleteCallback.Invoke);
        }
        // The duplicate tween is rewound as well, returning it to its start.
        shipAnimation.DOPlayBackwards();
        duplicateShipanimation.DORewind();
    }


}
