/*
 * Drives an offer tag made of a label, optionally localized through ScriptLocalization, and a
 * countdown. SetTimerValue stores the seconds and starts a once-per-second RefreshTime, which
 * decrements and reformats the text until time runs out and then cancels all of this component's
 * invokes.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using Utils;

public class OffertagHandler : MonoBehaviour
{

    public Text m_offerText;
    public Text m_timerText;

    float m_timeRemainngInSeconds;

    public void SetOffer(string _offerKey, bool _useLocalization = true)
    {
        if (_useLocalization)
        {
            m_offerText.text = ScriptLocalization.Get(_offerKey);
        }
        else
        {
            m_offerText.text = _offerKey;
        }
    }

    public void UpdateTimertext(ref string _formattedTime)
    {
        m_timerText.text = _formattedTime;
    }

    public void SetTimerValue(float _timer)
    {
        m_timeRemainngInSeconds = _timer;
        RefreshTime();
        InvokeRepeating("RefreshTime", 1.0f, 1.0f);
    }

    void RefreshTime()
    {
        // The decrement happens before display, so SetTimerValue(60) shows 59 at once and 1 is the
        // last value shown.
        m_timeRemainngInSeconds--;

        if (m_timeRemainngInSeconds > 0)
        {
            m_timerText.text = StringOperations.ConvertToTimeString(m_timeRemainngInSeconds);
        }
        else
        {
            CancelInvoke();
        }
    }


}
