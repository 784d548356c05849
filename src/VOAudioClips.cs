using UnityEngine;

// A set of voice-over clips, played by clip name.
public class VOAudioClips : ScriptableObject
{
	public AudioClip[] audioclips;
}
