using System;
using System.Collections.Generic;
using UnityEngine;

// The tutorial's voice-overs, one for each tutorial step that speaks (AudioSO/FTUE_VO/FTUEVoClips).
public class FTUEVOClips : ScriptableObject
{
	[Serializable]
	public class FTUEVOClip
	{
		public TutorialManager.TutorialState m_ftueState;
		public AudioClip m_voClip;
	}

	public List<FTUEVOClip> m_allFtueVoClips = new List<FTUEVOClip>();
}
