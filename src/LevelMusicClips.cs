using UnityEngine;

// The music of a campaign level (or of the menu), loaded from AudioSO/Music.
public class LevelMusicClips : ScriptableObject
{
	public AudioClip IntroMusic;
	public AudioClip ActionMusic;
	public AudioClip WinEndVO;
	public AudioClip LostEndVO;
	public AudioClip WinMusic;
	public AudioClip LostMusic;
}
