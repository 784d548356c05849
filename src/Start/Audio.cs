using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

// The start's audio: the boot scene's AudioController with its sources, MainUI's voice-over manager and music, battle music.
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

	// MainUI's audio: the scene's voice-over manager, whose lines are the tier popups' intros and outros (AudioSO/VO/MenuVO,
	// each clip named after its event), and the menu's music, loaded and played as the missing menu script did.
	static void MenuAudio(GameObject canvas)
	{
		VOAudioClips clips = Resources.Load<VOAudioClips>("AudioSO/VO/MenuVO");
		Add<MissionVOManager>(Child(canvas, "MissionVOManager"), m => m.m_voLines = System.Array.ConvertAll(clips.audioclips, c => new MissionVOManager.VOLines
		{
			m_voEvent = (MissionVOManager.VOEvent)System.Enum.Parse(typeof(MissionVOManager.VOEvent), c.name),
			m_clips = new[] { c },
		}).ToList());
		AudioController.Instance.LoadMenuMusic();
		PlayMusicIfOn(AudioController.Instance.PlayLevelMusic());
	}

	// A battle scene's music, as its missing level script loads it: PVP or a campaign level, at the altitude of the player's
	// vehicle (the pause menu's own choice when the music is turned back on).
	static void PlayBattleMusic()
	{
		AudioController audio = AudioController.Instance;
		bool highAltitude = GlobalManager.Get.m_inGamePlayerVehicle.MyType == eVehicleType.HIGHALTITUDE;
		if (GlobalManager.Get.IsPVP)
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
