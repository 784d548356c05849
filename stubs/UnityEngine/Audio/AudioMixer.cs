// Stand-in for the Unity engine: audio mixer assets (UnityEngine.Audio); routing is kept, nothing is mixed.
namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
	}

	public class AudioMixerGroup : Object { }

	public class AudioMixerSnapshot : Object
	{
		public void TransitionTo(float timeToReach) { }
	}
}
