/*
 * Drives the per-upgrade buttons of the PvP base screen. PlayerBaseShipAnimation moves a ship
 * between two points one frame at a time. UpgradeFillBar builds a row of slot images cloned from a
 * template child, recolours them as levels fill and shows timer progress on a slider.
 * PVPUpgradeUIButton adds the button, texts and a BaseUIAnimationInterface on top of it. The first
 * UpdateFillBar call creates the slots, later calls only recolour them, and Reset destroys them.
 * Every button shares one static interaction event, so one call enables or disables every
 * subscriber at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using I2.Loc;
using DG.Tweening;




[System.Serializable]
public class PlayerBaseShipAnimation{

	public Transform shipTransform;
	public Transform startPoint;
	public Transform endPoint;
	[Range(10.0f, 1000.0f)]
	public float speed = 100f;


	/// <summary>
	/// Moves one step of speed times frame time toward endPoint, so it must be called every frame
	/// until the ship arrives; MoveTowards stops at the target instead of overshooting.
	/// </summary>
	public void ShipEntry(){
		shipTransform.position = Vector3.MoveTowards (shipTransform.position, endPoint.position, Time.deltaTime* speed);
	}
	/// <summary>
	/// Mirror of ShipEntry that steps back toward startPoint, again once per call.
	/// </summary>
	public void ShipExit(){
		
		shipTransform.position = Vector3.MoveTowards (shipTransform.position, startPoint.position, Time.deltaTime* speed);
	}
}

public class UpgradeFillBar{

	public Transform upgradeBarfillContainertransform;
	public Color fillColor;
	public float fillBargapOffset;
	public Slider upgradingSlider;
	public bool animateSlot = false;
	/// <summary>
	/// Filled by CreateSlotes and emptied by Reset; a non-empty list is what tells UpdateFillBar
	/// the slots already exist.
	/// </summary>
	private List<Image> fillImagecompList = new List<Image>();
    /// <summary>
    /// Clones the child named Templete once per level and places clone i at the template's world x
    /// plus fillBargapOffset times i, so with an offset of 20 the third clone sits 40 units to the
    /// right. Slots with i + 1 &lt;= filledlevels get fillColor, so 5 levels with 3 filled colour
    /// slots 0 to 2.
    /// </summary>
    protected void CreateSlotes(int upgradeTotalLevel,int filledlevels)
    {
        GameObject objPrefab = upgradeBarfillContainertransform.Find("Templete").gameObject;
        for (int i = 0; i < upgradeTotalLevel; i++)
        {

            GameObject instanceObj = GameObject.Instantiate(objPrefab) as GameObject;
            instanceObj.transform.parent = upgradeBarfillContainertransform.transform;
            instanceObj.transform.localScale = Vector3.one;
            Vector3 targetWorldPos = objPrefab.transform.position;
            targetWorldPos.x += instanceObj.transform.localScale.x * fillBargapOffset * i;
            instanceObj.transform.position = targetWorldPos;

            Image compimg = instanceObj.GetComponent<Image>();

            if (i + 1 <= filledlevels)
            {
                compimg.color = fillColor;
            }
            instanceObj.SetActive(true);

            fillImagecompList.Add(compimg);
        }
    }


	/// <summary>
	/// Only the first call creates slots, sized by maxUpgradelevel, so a changed maximum needs
	/// Reset first. Later calls just recolour, and the callback is ignored on the creating call.
	/// </summary>
	protected void UpdateFillBar(PlayerPVPUpgradeData data,Action animationCallback = null)
    {
        if (fillImagecompList.Count > 0)
            UpdateFillSlots(data.playerUpgradelevel,animationCallback);
        else
            CreateSlotes(data.maxUpgradelevel, data.playerUpgradelevel);
    }

	/// <summary>
	/// Unfilled slots go back to white. The highest filled slot is punched only when animateSlot is
	/// set and a callback is given.
	/// </summary>
	protected void UpdateFillSlots(int filledlevels,Action animationCallback = null)
    {
		Transform lastAnimationTransform = null;
        for (int i = 0; i < fillImagecompList.Count; i++)
        {
            if (i + 1 <= filledlevels)
			{
               				fillImagecompList[i].color = fillColor;
				lastAnimationTransform = fillImagecompList [i].transform;
			}
            else
                fillImagecompList[i].color = Color.white;
        }

		if (lastAnimationTransform != null && animateSlot) {
			if (animationCallback != null)
				FillAnimation (lastAnimationTransform,animationCallback);
		}
    }
	private void FillAnimation(Transform trans,Action animationCallback = null){
		// Punches the scale by 1.5 on each axis for 0.35 seconds with 4 vibrations and elasticity
		// 1, then runs the callback on completion.
		Tween filltween = trans.DOPunchScale (Vector3.one * 1.5f, 0.35f, 4, 1);
		if (animationCallback != null)
			filltween.OnComplete (new TweenCallback (animationCallback));
		filltween.Play ();
	}
	/// <summary>
	/// An empty key hides the slider and zeroes it. Otherwise the value is the elapsed fraction, so
	/// 25 seconds left of 100 gives 0.75.
	/// </summary>
	public void UpdateSlider(string timerkey,int totaltime){

		if (string.IsNullOrEmpty (timerkey)) {
            upgradingSlider.gameObject.SetActive(false);
			upgradingSlider.value = 0;
			return;
		}

        upgradingSlider.gameObject.SetActive(true);
        float timeRemaining = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds (timerkey);
		upgradingSlider.value = 1 - (timeRemaining / totaltime);
	}

	/// <summary>
	/// Works like UpdateSlider but drives the given slider when one is passed, falling back to
	/// upgradingSlider. Returns the seconds left, or 0 when there is no timer key.
	/// </summary>
	public float UpdateSliderGetRemainingTime(string timerkey,int totaltime,Slider slider = null){

		if (slider == null) {
			if (string.IsNullOrEmpty (timerkey)) {
				upgradingSlider.gameObject.SetActive (false);
				upgradingSlider.value = 0;
				return 0;
			}
			upgradingSlider.gameObject.SetActive (true);
			float timeRemaining = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds (timerkey);
			upgradingSlider.value = 1 - (timeRemaining / totaltime);
			return timeRemaining;
		} else {

			if (string.IsNullOrEmpty (timerkey)) {
				slider.gameObject.SetActive (false);
				slider.value = 0;
				return 0;
			}
			slider.gameObject.SetActive (true);
			float timeRemaining = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds (timerkey);
			slider.value = 1 - (timeRemaining / totaltime);
			return timeRemaining;
		}
	}
	/// <summary>
	/// Destroys every instantiated slot and empties the list, so the next UpdateFillBar rebuilds
	/// the row.
	/// </summary>
	public void Reset(){
		for (int i = 0; i < fillImagecompList.Count; i++) {
			GameObject.Destroy (fillImagecompList [i].gameObject);
		}
		fillImagecompList.Clear ();
	}
}
[System.Serializable]
public class PVPUpgradeUIButton : UpgradeFillBar{

	public BASECURRENTUPGRADE upgradeType;
	public Button button;
	public Text upgradeNametxt;
	public Text upgradeStatustxt;
	public GameObject gatedImageobject;
	public string upgradeDescText;
	public PlayerBaseShipAnimation ship;
	public BaseUIAnimationInterface UIanimation;

    // Description : Data updation on Each the upgrade screen displayed

	public void Update(PlayerPVPUpgradeData data,bool upgradeInteraction = true)
    {
        // Slots are refreshed from the level data before interaction and the localized name from
        // data.key are set.
        UpdateFillBar(data);
		button.interactable = upgradeInteraction;
		upgradeNametxt.text = ScriptLocalization.Get(data.key);
		upgradeStatustxt.text = data.threatRatingstringRatio;
	}

	public void SetButtonInteraction(bool interactable){
		button.interactable = interactable;
	}

	public void Init(BasePvPUpgradeData data){
		UIanimation.Init (data);
	}

	public void EntryAnimation(PlayerPVPUpgradeData data){
		UIanimation.EntryAnimation (data, SetUpgradeButtonInteraction);
	}
        
	/// <summary>
	/// Does nothing when the next type is this button's own. Otherwise buttons are enabled only if
	/// the next state is LEVELUP, and entranceAnimation runs when the exit animation completes.
	/// </summary>
	public void ExitAnimation(BASECURRENTUPGRADE nexttype,Action entranceAnimation){
		if (nexttype != upgradeType) {
			SetUpgradeButtonInteraction (nexttype == BASECURRENTUPGRADE.LEVELUP);
			UIanimation.ExitAnimation (null,entranceAnimation);
		}
	}
	/// <summary>
	/// Static, so it is shared by every button; SetUpgradeButtonInteraction does nothing while it
	/// has no subscriber.
	/// </summary>
	public static System.Action<bool> SetButtonInteractionEvent;
	public static void SetUpgradeButtonInteraction(bool enable){
		if (SetButtonInteractionEvent != null) {
			SetButtonInteractionEvent (enable);
		}
	}

	~PVPUpgradeUIButton(){
		Reset ();
	}
}
