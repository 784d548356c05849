using UnityEngine;

// The music of a PVP level, with its own intro and action tracks for high and low altitude, loaded from AudioSO/Music.
public class PVPLevelMusicClips : ScriptableObject
{
	public AudioClip IntroMusicHA;
	public AudioClip ActionMusicHA;
	public AudioClip IntroMusicLA;
	public AudioClip ActionMusicLA;
	public AudioClip WinEndVO;
	public AudioClip LostEndVO;
	public AudioClip WinMusic;
	public AudioClip LostMusic;
}
