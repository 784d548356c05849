// Stand-in for the Unity engine: legacy Animation, AnimationClip and AnimationEvent (a clip runs over game time and sends its events to its object).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
	}

	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public AnimationEvent[] events { get { return m_Events.ToArray(); } }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); m_Events.Sort((a, b) => a.time.CompareTo(b.time)); }
	}

	// Engine-driven like a MonoBehaviour: plays its clip when enabled (playAutomatically), each event at its time.
	public sealed class Animation : MonoBehaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;

		void OnEnable()
		{
			if (playAutomatically)
			{
				Play();
			}
		}

		public bool Play()
		{
			StopAllCoroutines();
			if (clip != null)
			{
				StartCoroutine(Run(clip));
			}
			return clip != null;
		}

		IEnumerator Run(AnimationClip played)
		{
			float start = Time.time;
			foreach (AnimationEvent evt in played.events)
			{
				while (Time.time - start < evt.time)
				{
					yield return null;
				}
				gameObject.SendMessage(evt.functionName, evt.intParameter, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
