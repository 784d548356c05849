using UnityEngine;

// The main menu's top screen (on the Canvas): its states are the menu's screens. It opens on the screen that the scene
// before asked for (RawDataHandler.ForceState), else on its first one, and goes back a screen on the back key unless the
// screen shown handles the key itself (OverrideBackKey).
public class Mainscript : BaseUIController
{
	public static bool OverrideBackKey { get; set; }

	// The state shown last by any screen.
	public static string ActiveScreen { get; internal set; }

	public override void Start()
	{
		string _forcedState = RawDataHandler.Instance.ForceState;
		RawDataHandler.Instance.ForceState = null;
		if (!string.IsNullOrEmpty(_forcedState))
		{
			SwitchState(_forcedState, false, false, false);
		}
		else
		{
			base.Start();
		}
	}

	public override void Update()
	{
		base.Update();
		if (!OverrideBackKey && Input.GetKeyUp(KeyCode.Escape))
		{
			if (PopupController.Instance.popUpHistory.Count > 0)
			{
				PopupController.Instance.DeactivatePopup();
			}
			else
			{
				GoBack();
			}
		}
	}
}
