using I2.Loc;
using RG_Async;
using UnityEngine;
using UnityEngine.UI;

// The find-match screen of the PVP lobby: asks the server for an opponent as it opens, shows the one found (name, level,
// base power), or "no match" with the find-match intel given back; attack sets up the PVP mission and opens the consumables.
public class FindMatchScreen : BaseUIController
{
	public Text m_status;
	public Text m_opponentName;
	public Text m_opponentLevel;
	public Text m_opponentBasePower;
	public Button m_btnAttack;

	PlayerProfile m_opponentProfile;

	public override void OnEnable()
	{
		base.OnEnable();
		m_opponentProfile = null;
		m_status.text = ScriptLocalization.Get("key_searchingopponent");
		m_opponentName.text = m_opponentLevel.text = m_opponentBasePower.text = string.Empty;
		m_btnAttack.interactable = false;
		AsyncController.OnMatchFoundEvent += OnMatchFound;
		AsyncController.Instance.FindMatch(SingletonManager<GlobalManager>.Get.GetMatchMakingFetchUsersCount());
	}

	public override void OnDisable()
	{
		base.OnDisable();
		AsyncController.OnMatchFoundEvent -= OnMatchFound;
	}

	void OnMatchFound(RG_Session _session, PlayerProfile _profile, string _tag)
	{
		if (_session == null || _profile == null)
		{
			m_status.text = ScriptLocalization.Get("key_nomatchfound");
			m_uiManagerRef.RefundIntellDueToPvpMatchFailure();
			return;
		}
		m_opponentProfile = _profile;
		m_status.text = string.Empty;
		m_opponentName.text = _session.OppnInfo.name;
		m_opponentLevel.text = ScriptLocalization.Get("key_level") + " " + _profile.PlayerData.Level;
		m_opponentBasePower.text = ScriptLocalization.Get("key_BasePower") + " " + AsyncController.Instance.CurrentOpponentuser.profileScores.x2;
		m_btnAttack.interactable = true;
	}

	public void Attack()
	{
		AudioController.Instance.PlayUISound("button_click");
		SingletonManager<GlobalManager>.Get.m_currentOpponentProfile = m_opponentProfile;
		SingletonManager<GlobalManager>.Get.m_CurrentPVPMissionData = SingletonManager<GlobalManager>.Get.GetNextPVPMission();
		PlayerPrefs.SetString("NextLevelToLoad", SingletonManager<GlobalManager>.Get.m_CurrentPVPMissionData.m_SceneName);
		ParentManager.SwitchState("UIGUIPVPConusmable", true);
	}
}
