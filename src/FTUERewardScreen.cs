/*
 * Runs the tutorial reward screen: on enable it advances the tutorial one step and shows either
 * the vehicle or the consumable reward group for the resulting state. A first tap or Submit
 * reveals the continue button, and the continue handler grants rewards, saves the tutorial
 * checkpoint, pushes player data and switches the main canvas to the home or map screen. While it
 * is enabled, AsyncController error popups are suppressed and the back key only shows a blocking
 * toast.
 */
using UnityEngine;
using UnityEngine.UI;

public class FTUERewardScreen : PopUp
{
	#region Vars

	private BaseUIController parentManager;
	private GraphicRaycaster canvasRaycast;
	public GameObject m_VehicleRewards;
	public GameObject m_ConsumableRewards;
	public Text m_HeaderText;

	public GameObject m_ContinueButton;

	#endregion
	/// <summary>
	/// Set before OnEnable so the Escape check in Update is active from the first frame; nothing
	/// here sets it back to false.
	/// </summary>
	void Awake(){
		Mainscript.OverrideBackKey = true;
	}
	void OnEnable ()
	{
		// Paired with the reset in OnDisable, so error popups stay hidden only while this screen
		// is enabled.
		AsyncController.Instance.dontShowErrorPOpUps = true;
		var can = GameObject.Find ("Canvas");
		canvasRaycast = can.GetComponent<GraphicRaycaster> ();

		parentManager = GameObject.Find ("Canvas").GetComponent<Mainscript> ();
		// The state is advanced before it is read, so the switch below sees the step after the one
		// that opened this screen; any state not listed leaves both reward groups as they were.
		SingletonManager<TutorialManager>.Get.SetNextState ();
		switch (SingletonManager<TutorialManager>.Get.CurrentState ()) {
		case TutorialManager.TutorialState.REWARD_2:
		case TutorialManager.TutorialState.REWARD_2_VEHICLE_1_DESC_1:
		case TutorialManager.TutorialState.REWARD_2_VEHICLE_2_DESC_1:
		case TutorialManager.TutorialState.REWARD_2_VEHICLE_2_DESC_2:
			m_VehicleRewards.gameObject.SetActive (true);
			m_ConsumableRewards.gameObject.SetActive (false);
			break;
		case TutorialManager.TutorialState.S3_REWARD_3:
		case TutorialManager.TutorialState.S3_REWARD_3_CONSUMABLE:
			m_VehicleRewards.gameObject.SetActive (false);
			m_ConsumableRewards.gameObject.SetActive (true);
			break;

		}
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown (0) || Input.GetButtonUp ("Submit")) {
			// Only the first tap acts: once the continue button is visible, further taps do
			// nothing here. In the three vehicle description states the tutorial jumps straight to
			// REWARD_2_VEHICLE_2_DESC_2, passing over any description in between.
			if (!m_ContinueButton.activeInHierarchy) {
				if (((SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.REWARD_2_VEHICLE_1_DESC_1)
				    || (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.REWARD_2_VEHICLE_2_DESC_1)
				    || (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.REWARD_2_VEHICLE_2_DESC_2))) {
					
					SingletonManager<TutorialManager>.Get.GoToState (TutorialManager.TutorialState.REWARD_2_VEHICLE_2_DESC_2, false, false);
				}

				m_ContinueButton.SetActive(true);
			}
		}

		if (Mainscript.OverrideBackKey && Input.GetKeyUp (KeyCode.Escape)) {
			UnityEngine.Debug.LogError ("#### trying to start google native popup");
			ZalreLia.Utilities.AndroidUtil.ShowToast (I2.Loc.ScriptLocalization.Get ("key_backkey_block"), ZalreLia.Utilities.ToastDuration.SHORT,ZalreLia.Utilities.ToastPosition.BOTTOM);
		}
	}

	public void ButtonClickContinue (GameObject objecttodestroy)
	{
		Destroy (objecttodestroy);
		// The four REWARD_2 states lead home with a fixed reward; every other state is treated as
		// a mission reward and leads to the map screen.
		if ((SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.REWARD_2) || (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.REWARD_2_VEHICLE_1_DESC_1)
		    || (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.REWARD_2_VEHICLE_2_DESC_1)
		    || (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.REWARD_2_VEHICLE_2_DESC_2)) {

			RawDataHandler.Instance.ForceState = "UGUIHomeScreenPanel";
			parentManager.SwitchState ("UGUIHomeScreenPanel", true, true, true);
			GiveReward ();
			SingletonManager<TutorialManager>.Get.SaveNextCheckPoint ();
			AsyncController.Instance.UpdatePlayerGameData ();
			SingletonManager<TutorialManager>.Get.SetNextState ();
			PlayerPrefs.SetInt("SS2GA.HAS_LOCAL_MODIFICATIONS",1);
		} else {
			SingletonManager<GlobalManager>.Get.OnMissionEnd (true);
			GiveRewardbyCurrentMission ();
			SingletonManager<TutorialManager>.Get.SaveNextCheckPoint ();
			SingletonManager<TutorialManager>.Get.SetNextState ();
			// The extra missile strike is added before UpdatePlayerGameData, so it is already on
			// the profile when that call runs.
			SingletonManager<GlobalManager>.Get.m_playerProfile.AddConsumables (TypeInfoScript.ConsumableType.LA_MISSILESTRIKE, 1);
			AsyncController.Instance.UpdatePlayerGameData ();
			// Checked after SetNextState, so the analytics event is sent only when this reward led
			// into S4_GO_TO_MAPSCREEN.
			if (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.S4_GO_TO_MAPSCREEN) {
			SingletonManager<TutorialManager>.Get.SendRGA ("FTUE_3", "Collect_Airstrike", null, null, null, null);
			}
			parentManager.SwitchState ("UGUIMapScreen", true, true, true);
		}
	}

	public override void OnDisable ()
	{
		base.OnDisable ();
		AsyncController.Instance.dontShowErrorPOpUps = false;
	}

	/// <summary>
	/// Grants a fixed 250 GrindCurrency and 5 player XP.
	/// </summary>
	void GiveReward ()
	{
		
		CurrencyItem tempcurrency = new CurrencyItem ();
		tempcurrency = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.GetNonZeroCurrency ();

		CurrencyHolder holder = new CurrencyHolder ();
		holder.GrindCurrency = 250;

		SingletonManager<GlobalManager>.Get.AddCurrency (holder);
		SingletonManager<GlobalManager>.Get.AddPlayerXp (5);
	}

	/// <summary>
	/// Mission rewards are paid only when the last mission ended as Completed or
	/// Completed_Survival; any other outcome pays nothing.
	/// </summary>
	void GiveRewardbyCurrentMission ()
	{
		if ((SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed) || (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed_Survival))
			SingletonManager<GlobalManager>.Get.GiveRewardsToPlayer ();
	}

	public void SetHeader (string hkey)
	{
		m_HeaderText.text = I2.Loc.ScriptLocalization.Get (hkey);
	}
}
