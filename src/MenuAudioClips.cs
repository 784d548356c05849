using UnityEngine;

// The menu's UI sounds, played by clip name (AudioSO/UISound/menuclips).
public class MenuAudioClips : ScriptableObject
{
	public AudioClip[] audioclips;
}
