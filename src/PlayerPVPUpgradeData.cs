using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The player's state in one upgrade line of the current PVP base tier: the line's levels, the level reached, the
// pending upgrade and the button that shows them.
public class PlayerPVPUpgradeData
{
	protected List<BasePvPUpgradeData> m_levels;
	protected PvPUpgradeData m_playerUpgrade;
	protected Timeobject.TimeOverDelegate m_upgradeCompleteCallback;

	public PVPUpgradeUIButton objUIbutton;
	public PVPUpgradeUIDisplayGroup objUIdisplaygroup;

	public PlayerPVPUpgradeData(IEnumerable<BasePvPUpgradeData> _levels, PvPUpgradeData _playerUpgrade, Timeobject.TimeOverDelegate _upgradeCompleteCallback)
	{
		m_levels = new List<BasePvPUpgradeData>(_levels);
		m_playerUpgrade = _playerUpgrade;
		m_upgradeCompleteCallback = _upgradeCompleteCallback;
	}

	public string key
	{
		get
		{
			return currentBasePVPupgradedata != null ? currentBasePVPupgradedata.Name : string.Empty;
		}
	}

	public int playerUpgradelevel
	{
		get
		{
			return m_playerUpgrade.m_upgradeLevel;
		}
	}

	public int maxUpgradelevel
	{
		get
		{
			int max = 0;
			foreach (BasePvPUpgradeData level in m_levels)
			{
				max = System.Math.Max(max, level.UpgradeLevel);
			}
			return max;
		}
	}

	public bool isMaxoutUpgrade
	{
		get
		{
			return playerUpgradelevel >= maxUpgradelevel;
		}
	}

	public int playerthreatrating
	{
		get
		{
			return GetThreatRating(m_levels, playerUpgradelevel);
		}
	}

	public int totalthreatrating
	{
		get
		{
			return GetThreatRating(m_levels, maxUpgradelevel);
		}
	}

	public string threatRatingstringRatio
	{
		get
		{
			return playerthreatrating + "/" + totalthreatrating;
		}
	}

	public BasePvPUpgradeData currentBasePVPupgradedata
	{
		get
		{
			return m_levels.Find(level => level.UpgradeLevel == playerUpgradelevel);
		}
	}

	public BasePvPUpgradeData nextBasePVPupgradedata
	{
		get
		{
			return m_levels.Find(level => level.UpgradeLevel == playerUpgradelevel + 1);
		}
	}

	// The timer key of the upgrade being built, null when none is.
	public string pendingUpgradetimestring
	{
		get
		{
			return m_playerUpgrade.m_pendingUpgradekey;
		}
	}

	// The threat rating of the levels up to and including _level.
	protected static int GetThreatRating(IEnumerable<BasePvPUpgradeData> _levels, int _level)
	{
		int threatRating = 0;
		foreach (BasePvPUpgradeData level in _levels)
		{
			if (level.UpgradeLevel <= _level)
			{
				threatRating += level.ThreatRating;
			}
		}
		return threatRating;
	}

	// The build time in seconds, the last field of a timer key "Base|tier,type,level,key,seconds".
	public int GetPendingTotalTime(string _timerKey)
	{
		int seconds = 0;
		if (!string.IsNullOrEmpty(_timerKey))
		{
			string[] fields = _timerKey.Split(',');
			int.TryParse(fields[fields.Length - 1], out seconds);
		}
		return seconds;
	}

	public void InitUI(bool _interaction)
	{
		if (objUIbutton != null)
		{
			objUIbutton.Update(this, _interaction);
		}
	}

	// Refreshes the line's button (level bar, name, threat rating); the button stays as interactable as it was.
	public string UpdateUI()
	{
		if (objUIbutton != null)
		{
			objUIbutton.Update(this, objUIbutton.button == null || objUIbutton.button.interactable);
		}
		return threatRatingstringRatio;
	}

	// After the selected line changed.
	public void Update(PlayerPVPUpgradeData _selected)
	{
		UpdateUI();
	}

	public void EntryAnimation()
	{
		objUIbutton.EntryAnimation(this);
	}

	// Starts building the next level: keeps the timer key with the player's data and runs the timer.
	public void SetPendingUpgradeTimer(string _timerKey, int _seconds, Timeobject.TimeOverDelegate _callback)
	{
		m_playerUpgrade.m_pendingUpgradekey = _timerKey;
		GlobalManager.Get.m_playerProfile.SavePvpData();
		AsyncController.Instance.m_timeManager.RegisterTimeEvent(_timerKey, _callback, TimerManager.eUnitType.SECONDS, _seconds);
		UpdateUI();
	}

	// Moves the player to the next level of the line.
	public void Update()
	{
		BasePvPUpgradeData next = nextBasePVPupgradedata;
		if (next == null)
		{
			return;
		}
		m_playerUpgrade.m_upgradeLevel = next.UpgradeLevel;
		m_playerUpgrade.m_upgradeKey = next.Key;
		m_playerUpgrade.m_pendingUpgradekey = null;
		GlobalManager.Get.m_playerProfile.SavePvpData();
		UpdateUI();
	}

	// After the base screen opens: the pending upgrade's timer calls back the line's completion again (keeping its
	// time), and the button's build bar moves until it is done.
	public void UpdateUpgradeTimer(MonoBehaviour _mono)
	{
		string timerKey = pendingUpgradetimestring;
		if (string.IsNullOrEmpty(timerKey))
		{
			return;
		}
		AsyncController.Instance.m_timeManager.RegisterTimeEvent(timerKey, m_upgradeCompleteCallback, TimerManager.eUnitType.SECONDS, GetPendingTotalTime(timerKey));
		if (objUIbutton != null)
		{
			_mono.StartCoroutine(UpdateUpgradeSlider());
		}
	}

	private IEnumerator UpdateUpgradeSlider()
	{
		string timerKey = pendingUpgradetimestring;
		while (timerKey == pendingUpgradetimestring && objUIbutton.UpdateSliderGetRemainingTime(timerKey, GetPendingTotalTime(timerKey)) > 0)
		{
			yield return new WaitForSeconds(1f);
		}
	}
}
