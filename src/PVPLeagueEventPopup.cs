using UnityEngine;

public class PVPLeagueEventPopup : PopUp {

	//When Back button is clicked,close the current popup (DON'T REMOVE)
	public void CloseCurrentPopup() {
		PopupController.Instance.DeactivatePopup();
	}

	public void SendRGAGlobalEventPopup(string Actiontype) {

		// send RGA event
		//ev:Global_Event_PopUP p1:Above XYZKey p2:Option A / B (Continue, Knock Out etc)
		if(AsyncController.Instance.Currentleaguedata == null || AsyncController.Instance.Currentleaguedata.customConfigdata.EventType != LEAGUEEVENTTYPE.PVPLEAGUE) {
			return;
		}
		RGA.RGAEvent rgaEventData = new RGA.RGAEvent();
		rgaEventData.EventName = "Global_Event_PopUp";
		rgaEventData.Param_0 = AsyncController.Instance.Currentleaguedata.currentSelectedleague.name;
		rgaEventData.Param_1 = Actiontype;
		rgaEventData.SendEvent();

	}

	public override void OnDisable()
	{
		Mainscript.OverrideBackKey = false;
	}
}
