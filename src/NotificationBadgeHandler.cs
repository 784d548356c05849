/*
 * Shows or hides a badge image according to the NotificationManager each time the object is
 * enabled. For one-time badges, a click records the key and hides the badge. Start kills the
 * inspector animation and starts an endless bobbing tween instead.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Class implementing notification system.
/// </summary>
public class NotificationBadgeHandler : MonoBehaviour {

    /// <summary>
    /// Notification badge.
    /// </summary>
    public Image m_badgeImage;


	public DOTweenAnimation m_animation;

    /// <summary>
    /// Badge type.
    /// </summary>
    [BitMask(typeof(NotificationManager.eNotItems))]
    public NotificationManager.eNotItems m_itemTypeMask;

	public string m_key;
	public bool m_isOneTime;
	private bool m_alreadyShown = false;

	void Start(){
		if (null != m_animation) {
			m_animation.DOKill ();
		}
		// With SetLoops(-1), the 0.5-second move to (0, 8) repeats forever, using DOTween's
		// default restart loop type.
		m_badgeImage.GetComponent<RectTransform> ().DOAnchorPos (new Vector2 (0, 8), 0.5f).SetLoops (-1);
	}

    /// <summary>
    /// Called as soon as script is enabled.
    /// </summary>
    void OnEnable() {
        CheckForNotification();
    }

    /// <summary>
    /// Function to check if a badge needs to be shown or not.
    /// </summary>
	public void CheckForNotification() {
        // The badge is hidden first, so every path ends in a definite state. A one-time badge
        // shows for any new offer in its mask, even after a click. Otherwise it shows only if its
        // key is unclicked and ShouldShowNotification passes.
        if(m_isOneTime)
        {
			m_alreadyShown = SingletonManager<GlobalManager>.Get.m_notificationManager.IsButtonClicked  (m_key);
        }
		m_badgeImage.gameObject.SetActive (false);
		if (m_isOneTime)
		{
			if (SingletonManager<GlobalManager> .Get.m_notificationManager.IsANewOfferThere(m_itemTypeMask))
            {
      
				m_badgeImage.gameObject.SetActive (true);
			}
			else if(!m_alreadyShown)
			{
				if (SingletonManager<GlobalManager>.Get.m_notificationManager.ShouldShowNotification(m_itemTypeMask)) {
					m_badgeImage.gameObject.SetActive(true);
				}
			}
			
		}
		else
		{
			if (SingletonManager<GlobalManager>.Get.m_notificationManager.ShouldShowNotification(m_itemTypeMask)) {
				m_badgeImage.gameObject.SetActive(true);
			}
		}
    }
	void OnDisable(){
		if (null != m_animation) {
			m_animation.DOPause ();
		}
		// For one-time badges, this value is reloaded from the manager on the next enable.
		m_alreadyShown = true;
	}
	public void OnButtonClick(){
		if (m_isOneTime) {
			SingletonManager<GlobalManager>.Get.m_notificationManager.OnButtonClicked  (m_key);
			m_alreadyShown = true;
			if (m_isOneTime) {
				m_badgeImage.gameObject.SetActive (false);
			}
		}
	}
}
