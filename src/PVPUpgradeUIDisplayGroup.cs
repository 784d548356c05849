using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// The details of what is picked on the PVP base (the base screen and its upgrade popup each have one): an upgrade
// line's level and power now and next, or the base's next level, or the base maxed; and the time left on a base
// level-up being built.
[Serializable]
public class PVPUpgradeUIDisplayGroup
{
	public Text m_titleText;
	public Text m_descriptionText;
	public Text m_levelText;
	public Text m_powerText;
	public GameObject m_pendingUpgradeObj;
	public Text m_pendingTimerText;
	public Slider m_pendingTimerSlider;

	[NonSerialized]
	public LevelUpUIAnimation levelUpanimationObj;

	UIManager m_uiManagerRef;
	string m_pendingTimerKey;
	int m_pendingTotalSeconds;

	public void Init(UIManager _uiManager)
	{
		m_uiManagerRef = _uiManager;
	}

	// Shows the picked line; null: nothing picked.
	public void Update(PlayerPVPUpgradeData _data)
	{
		if (_data == null)
		{
			Show(string.Empty, string.Empty, string.Empty, string.Empty);
			return;
		}
		UpdatePopUp(_data);
	}

	// Shows the line's next level; false when the line has no next level in this base level (gated).
	public bool UpdatePopUp(PlayerPVPUpgradeData _data, Action _onBasePowerChanged = null)
	{
		BasePvPUpgradeData _next = _data.nextBasePVPupgradedata;
		Show(ScriptLocalization.Get(_data.key), _data.objUIbutton != null ? ScriptLocalization.Get(_data.objUIbutton.upgradeDescText) : string.Empty,
			ScriptLocalization.Get(KeysForLocalization.key_level) + " " + _data.playerUpgradelevel + "/" + _data.maxUpgradelevel,
			_next != null ? _data.playerthreatrating + " > " + (_data.playerthreatrating + _next.ThreatRating) : _data.playerthreatrating.ToString());
		if (_onBasePowerChanged != null)
		{
			_onBasePowerChanged();
		}
		return _next != null;
	}

	public BASECURRENTUPGRADE SetLevelUp(int _tierIndex, int _totalTiers)
	{
		if (!SetPopUpLevelUp(_tierIndex, _totalTiers))
		{
			return BASECURRENTUPGRADE.LEVELMAXED;
		}
		return BASECURRENTUPGRADE.LEVELUP;
	}

	public int SetPopUpLevelUp(UserCurrentTierData _tierData)
	{
		return (int)(SetPopUpLevelUp(_tierData.playerTierindex, _tierData.totalTiercount) ? PopUpContainers.UPGRADECONATINER : PopUpContainers.MAXEDCONTAINER);
	}

	// Shows the base's next level; false (and the base maxed) when there is none.
	public bool SetPopUpLevelUp(int _tierIndex, int _totalTiers)
	{
		if (_tierIndex >= _totalTiers)
		{
			SetPopUpLevelMaxed(_tierIndex);
			return false;
		}
		Show(ScriptLocalization.Get(KeysForLocalization.key_levelup), ScriptLocalization.Get(KeysForLocalization.key_baseLevelUpDesc),
			ScriptLocalization.Get(KeysForLocalization.key_level) + " " + _tierIndex + " > " + (_tierIndex + 1), string.Empty);
		return true;
	}

	public void SetLevelMaxed(int _tierIndex)
	{
		SetPopUpLevelMaxed(_tierIndex);
	}

	public void SetPopUpLevelMaxed(int _tierIndex)
	{
		Show(ScriptLocalization.Get(KeysForLocalization.key_maxeddesc), ScriptLocalization.Get(KeysForLocalization.key_baseLevelMaxedDesc),
			ScriptLocalization.Get(KeysForLocalization.key_level) + " " + _tierIndex, string.Empty);
	}

	// A base level-up being built: its timer runs (kept if already running) and its time left is shown.
	public void SetPendingUpgradeTimer(string _timerKey, int _totalSeconds, Timeobject.TimeOverDelegate _onUpgradeComplete)
	{
		m_pendingTimerKey = _timerKey;
		m_pendingTotalSeconds = _totalSeconds;
		AsyncController.Instance.m_timeManager.RegisterTimeEvent(_timerKey, _onUpgradeComplete, TimerManager.eUnitType.SECONDS, _totalSeconds);
		ShowPendingTime();
	}

	public void StartPendingUpgradeCoroutines(MonoBehaviour _mono)
	{
		if (!string.IsNullOrEmpty(m_pendingTimerKey))
		{
			_mono.StartCoroutine(UpdatePendingTime(m_pendingTimerKey));
		}
	}

	public void RemovePendingUpgrade()
	{
		m_pendingTimerKey = null;
		ShowPendingTime();
	}

	IEnumerator UpdatePendingTime(string _timerKey)
	{
		while (_timerKey == m_pendingTimerKey && ShowPendingTime() > 0f)
		{
			yield return new WaitForSeconds(1f);
		}
	}

	float ShowPendingTime()
	{
		bool _pending = !string.IsNullOrEmpty(m_pendingTimerKey);
		m_pendingUpgradeObj.SetActive(_pending);
		if (!_pending)
		{
			return 0f;
		}
		float _remaining = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds(m_pendingTimerKey);
		m_pendingTimerText.text = m_uiManagerRef.GetFormatedTime(_remaining);
		m_pendingTimerSlider.value = m_pendingTotalSeconds > 0 ? 1f - _remaining / m_pendingTotalSeconds : 1f;
		return _remaining;
	}

	void Show(string _title, string _description, string _level, string _power)
	{
		m_titleText.text = _title;
		m_descriptionText.text = _description;
		m_levelText.text = _level;
		m_powerText.text = _power;
	}
}
