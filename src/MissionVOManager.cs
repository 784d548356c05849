using System;
using System.Collections.Generic;
using UnityEngine;

// A mission's voice-overs: each event has its lines, played in turn after the event's delay, each time with the
// event's probability (AudioController keeps the probabilities and the line played last). Special events are named.
public class MissionVOManager : MonoBehaviour
{
	public enum VOEvent
	{
		None,
		EnemyInbound_VIP,
		EnemyInbound_Scud,
		EnemyInbound_Tank,
		EnemyInbound_Tunguska,
		EnemyInbound_Helicopter,
		EnemyInbound_AA,
		CarrierShip_destroyed,
		Destroyership_destroyed,
		TierIntro_1, TierIntro_2, TierIntro_3, TierIntro_4, TierIntro_5,
		TierIntro_6, TierIntro_7, TierIntro_8, TierIntro_9, TierIntro_10,
		TierOutro_1, TierOutro_2, TierOutro_3, TierOutro_4, TierOutro_5,
		TierOutro_6, TierOutro_7, TierOutro_8, TierOutro_9, TierOutro_10
	}

	[Serializable]
	public class VOLines
	{
		public VOEvent m_voEvent;
		public string m_specialEvent;
		public float m_delay;
		public AudioClip[] m_clips;
	}

	public List<VOLines> m_voLines = new List<VOLines>();
	public List<VOEventProbability> m_voEventProbabilities = new List<VOEventProbability>();

	Dictionary<string, int> m_specialEventLastPlayed = new Dictionary<string, int>();

	void Start()
	{
		AudioController.Instance.SetMissionVoManager(this);
		AudioController.Instance.InitializeVOEventProbability(m_voEventProbabilities);
	}

	void OnDestroy()
	{
		if (AudioController.Instance != null)
		{
			AudioController.Instance.ResetMissionVoManager();
			AudioController.Instance.ClearVOEventProbability();
		}
	}

	public float GetDelayForVOEevent(VOEvent _voEvent)
	{
		VOLines _lines = m_voLines.Find(l => string.IsNullOrEmpty(l.m_specialEvent) && l.m_voEvent == _voEvent);
		return _lines != null ? _lines.m_delay : 0f;
	}

	public float GetDelayForVOEevent(string _specialEvent)
	{
		VOLines _lines = m_voLines.Find(l => l.m_specialEvent == _specialEvent);
		return _lines != null ? _lines.m_delay : 0f;
	}

	public void OnEvent(VOEvent _voEvent)
	{
		VOLines _lines = m_voLines.Find(l => string.IsNullOrEmpty(l.m_specialEvent) && l.m_voEvent == _voEvent);
		if (_lines == null || _lines.m_clips.Length == 0 || UnityEngine.Random.Range(0, 100) >= AudioController.Instance.GetVOEventProbability(_voEvent))
		{
			return;
		}
		int _index = (AudioController.Instance.GetLastPlayedIndexforVOEvent(_voEvent) + 1) % _lines.m_clips.Length;
		AudioController.Instance.SetLastPlayedIndexforVOEvent(_voEvent, _index);
		AudioController.Instance.PlayVO(_lines.m_clips[_index]);
	}

	public void OnEvent(string _specialEvent)
	{
		VOLines _lines = m_voLines.Find(l => l.m_specialEvent == _specialEvent);
		if (_lines == null || _lines.m_clips.Length == 0)
		{
			return;
		}
		int _last;
		int _index = m_specialEventLastPlayed.TryGetValue(_specialEvent, out _last) ? (_last + 1) % _lines.m_clips.Length : 0;
		m_specialEventLastPlayed[_specialEvent] = _index;
		AudioController.Instance.PlayVO(_lines.m_clips[_index]);
	}
}
