using UnityEngine;
using UnityEngine.Audio;

// The start, boot scene: the AudioController with its sources, each routed to its mixer group (issue 13).
public static partial class Program
{
	// Two music sources (the intro, then the looping action track), three for UI sounds, one each for voice-over, tutorial
	// voice-over and weapons. The music sources' object is "AudioSource_Music", which ResumeAllMusic leaves to PlayLevelMusic.
	// The missing boot script loads the menu's UI sounds (AudioSO/UISound/menuclips).
	static void BuildAudio()
	{
		EngineHost.Place<AudioController>(new GameObject("AudioController"), a =>
		{
			a.LevelMusicMixerGroup = new AudioMixerGroup { name = "Music" };
			a.UIMixerGroup = new AudioMixerGroup { name = "UI" };
			a.VOMixerGroup = new AudioMixerGroup { name = "VO" };
			a.sfxMixerGroup = new AudioMixerGroup { name = "SFX" };
			a.MusicAudioSourceObj = AudioSources(a, "AudioSource_Music", 2, a.LevelMusicMixerGroup).transform;
			a.UIAudioSourceObj = AudioSources(a, "AudioSource_UI", 3, a.UIMixerGroup).transform;
			a.VOAudioSource = AudioSources(a, "AudioSource_VO", 1, a.VOMixerGroup).GetComponent<AudioSource>();
			a.FTUEVoAudioSource = AudioSources(a, "AudioSource_FTUE_VO", 1, a.VOMixerGroup).GetComponent<AudioSource>();
			a.WeaponAudioSource = AudioSources(a, "AudioSource_Weapon", 1, a.sfxMixerGroup).GetComponent<AudioSource>();
		});
		AudioController.Instance.LoadUISounds();
	}

	// What the missing level scripts do with the music: MainUI loads the menu's music, a battle scene its own (PVP, or a
	// campaign level at high or low altitude); each plays it when music is on in the settings.
	static void PlayMenuMusic()
	{
		AudioController.Instance.LoadMenuMusic();
		PlayMusicIfOn(AudioController.Instance.PlayLevelMusic());
	}

	static void PlayBattleMusic(bool pvp, bool highAltitude)
	{
		AudioController audio = AudioController.Instance;
		if (pvp)
		{
			audio.LoadPVPMusic();
			PlayMusicIfOn(highAltitude ? audio.PlayPVPLevelMusicHA() : audio.PlayPVPLevelMusicLA());
			return;
		}
		if (highAltitude)
		{
			audio.LoadPVEHAMusic();
		}
		else
		{
			audio.LoadPVELAMusic();
		}
		PlayMusicIfOn(audio.PlayLevelMusic());
	}

	static void PlayMusicIfOn(System.Collections.IEnumerator play)
	{
		if (GlobalManager.Get.m_gameData.MusicEnabled)
		{
			AudioController.Instance.StartCoroutine(play);
		}
	}

	static GameObject AudioSources(AudioController audio, string name, int count, AudioMixerGroup group)
	{
		GameObject go = Child(audio.gameObject, name);
		for (int i = 0; i < count; i++)
		{
			go.AddComponent<AudioSource>().outputAudioMixerGroup = group;
		}
		return go;
	}
}
