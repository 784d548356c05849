using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioController : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake and null until then, so Instance returns null if it is read before
	/// any AudioController has woken.
	/// </summary>
	private static AudioController m_Instance=null;

	public MusicType LoadedMusicType;
	public AudioMixer MasterMixer;
	public AudioMixerSnapshot mainSnapShot;
	public AudioMixerSnapshot pauseSnapShot;
	public AudioMixerSnapshot ftueSnapShot;
	public AudioMixerSnapshot missionEndSnapShot;

	public AudioMixer sfxMixer;
	public AudioMixerGroup sfxMixerGroup;

	public AudioMixer VOMixer;
	public AudioMixerGroup VOMixerGroup;

	public AudioMixerGroup LAMixerGroup;
	public AudioMixerGroup HAMixerGroup;

	public AudioMixerGroup LevelMusicMixerGroup;

	public AudioMixerGroup UIMixerGroup;

	public Transform MusicAudioSourceObj;
	public AudioSource[] MusicAudioSource;
	public AudioSource VOAudioSource;
	public AudioSource WeaponAudioSource;
	public AudioSource FTUEVoAudioSource;
	public Transform UIAudioSourceObj;
	public AudioSource[] UIAudioSource;

	public float snapShotTransitionTime=.5f;

	public float VOAudioEnqueuedelay = 1f;

	/// <summary>
	/// All four clip tables are keyed by string.GetHashCode() of a name, so a lookup must hash the
	/// same name string, and two names with equal hashes would share one entry.
	/// </summary>
	Dictionary<int,AudioClip> UIAudioDict=new Dictionary<int, AudioClip>(); 
	Dictionary<int,AudioClip> LevelMusicAudioDict=new Dictionary<int, AudioClip>(); 
	Dictionary<int,AudioClip> VOAudioDict=new Dictionary<int,AudioClip> (); 
	Dictionary<int,AudioClip> FtueVOAudioDict=new Dictionary<int,AudioClip> (); 
	/// <summary>
	/// Per-event chance from 0 to 100, filled by InitializeVOEventProbability; an event missing
	/// here counts as 100.
	/// </summary>
	Dictionary<MissionVOManager.VOEvent, int> VOEventProbabilityDict = new Dictionary<MissionVOManager.VOEvent, int>();

	/// <summary>
	/// Single-slot VO queue: a newer PlayVO call made while the source is busy overwrites any clip
	/// still waiting.
	/// </summary>
	private AudioClip VOEnqueuedAudioClip=null;

	/// <summary>
	/// Seeded in Awake with -1 for each event value below 44, then read and written through the
	/// Get/SetLastPlayedIndexforVOEvent pair.
	/// </summary>
	public Dictionary<MissionVOManager.VOEvent, int> VOEventPlayDataDict = new Dictionary<MissionVOManager.VOEvent, int>();

	[NonSerialized]
	MissionVOManager VOManager;

	void Awake ()
	{
		// Only the first instance survives scene loads; any later copy, such as one in a newly
		// loaded scene, destroys its own GameObject before setting any state.
		if (m_Instance == null) {
			DontDestroyOnLoad (gameObject);

			m_Instance = this;

			// The source arrays are rebuilt from the components on the two holder objects,
			// replacing inspector values. The music code indexes MusicAudioSource[0] and [1]
			// directly, so the music holder needs at least two sources.
			UIAudioSource=UIAudioSourceObj.GetComponents<AudioSource>();
			MusicAudioSource=MusicAudioSourceObj.GetComponents<AudioSource>();

			LoadedMusicType = MusicType.None;
			// populate the VOEvent play data dict.
			for (MissionVOManager.VOEvent e = MissionVOManager.VOEvent.None; (int)e < 44; e++) {
				VOEventPlayDataDict.Add (e, -1);
			}

		} else {
			Destroy(gameObject);
		}
	}


	public static AudioController Instance
	{
		get
		{
			return m_Instance;
		}
	}

	void Start()
	{
		ResetSFXMode();
	}

	#region mode_change
	/// <summary>
	/// Routes the SFX mixer's output back to its own group; the LA and HA variants below reroute
	/// the whole SFX or VO mixer into the LA or HA group instead.
	/// </summary>
	public void ResetSFXMode()
	{
		sfxMixer.outputAudioMixerGroup = sfxMixerGroup;
	}

	public void SetSFXLAMode()
	{
		sfxMixer.outputAudioMixerGroup = LAMixerGroup;
	}

	public void SetSFXHAMode()
	{
		sfxMixer.outputAudioMixerGroup = HAMixerGroup;
	}

	public void ResetVOMode()
	{
		VOMixer.outputAudioMixerGroup = VOMixerGroup;
	}

	public void SetVOLAMode()
	{
		VOMixer.outputAudioMixerGroup = LAMixerGroup;
	}

	public void SetVOHAMode()
	{
		VOMixer.outputAudioMixerGroup = HAMixerGroup;
	}
	#endregion

	/// <summary>
	/// Blends to the pause snapshot over snapShotTransitionTime seconds; ResumeAudio blends back to
	/// the main snapshot the same way.
	/// </summary>
	public void PauseAudio()
	{
		pauseSnapShot.TransitionTo(snapShotTransitionTime);
	}

	public void ResumeAudio()
	{
		mainSnapShot.TransitionTo(snapShotTransitionTime);
	}

	public void SwitchToMissionEnd()
	{
		missionEndSnapShot.TransitionTo(snapShotTransitionTime);
	}

    /// <summary>
    /// Unlike the other snapshot switches, this one takes effect instantly with no blend.
    /// </summary>
    public void SwitchToFTUESnapShot()
	{
		ftueSnapShot.TransitionTo(0.0f);
	}

	public bool PlayMusic(string clipName, bool bLooping=false)
	{
		if (!SingletonManager<GlobalManager>.Get.m_gameData.MusicEnabled)
			return false;
		
		AudioClip _introMusic = null;
	
		if (LevelMusicAudioDict.ContainsKey(clipName.GetHashCode()))
			_introMusic = LevelMusicAudioDict[clipName.GetHashCode()];
		
		// A null second argument binds to the two-clip overload, so the named clip plays as a
		// non-looping intro on source 0 and any playing source 1 is faded out; bLooping is not
		// used.
		PlayMusic(_introMusic, null);
		return false;
	}

	/// <summary>
	/// Returns the first music source that is playing, or null when none is.
	/// </summary>
	AudioSource GetMusicPlayingAudioSource()
	{
		for(int i=0;i<MusicAudioSource.Length;i++)
		{
			if(MusicAudioSource[i].isPlaying)
				return MusicAudioSource[i];
		}
		return null;
	}

	public IEnumerator PlayLevelMusic()
	{
		AudioClip introClip = null;
		AudioClip actionClip= null;

		// Keys match those written by InitializeLevelMusic(LevelMusicClips); a missing key leaves
		// its clip null, which makes PlayMusic stop or fade that track.
		if (LevelMusicAudioDict.ContainsKey("intro_Music".GetHashCode()))
			introClip = LevelMusicAudioDict["intro_Music".GetHashCode()];
		
		if (LevelMusicAudioDict.ContainsKey("action_Music".GetHashCode()))
			actionClip = LevelMusicAudioDict["action_Music".GetHashCode()];

		PlayMusic(introClip, actionClip);
		yield return null;
	}

	public IEnumerator PlayPVPLevelMusic()
	{
		AudioClip introClip = null;
		AudioClip actionClip= null;

		if (LevelMusicAudioDict.ContainsKey("intro_MusicPvPHA".GetHashCode()))
			introClip = LevelMusicAudioDict["intro_MusicPvPHA".GetHashCode()];
		
		if (LevelMusicAudioDict.ContainsKey("action_MusicPvPHA".GetHashCode()))
			actionClip = LevelMusicAudioDict["action_MusicPvPHA".GetHashCode()];
		
		PlayMusic(introClip, actionClip);
		yield return null;
	}

	public IEnumerator PlayPVPLevelMusicHA(bool bSkipIntro=false)
	{
		// Fades out whichever music source is playing, checking the action source first, and waits
		// for the 0.5 s fade before switching tracks.
		if(MusicAudioSource[1].isPlaying)
		{
			yield return StartCoroutine(Fade(MusicAudioSource[1], 1.0f,0.0f,0.5f));
		}
		else if (MusicAudioSource[0].isPlaying)
		{
			yield return StartCoroutine(Fade(MusicAudioSource[0], 1.0f,0.0f,0.5f));
		}
		AudioClip introClip = null;
		AudioClip actionClip= null;

		// With bSkipIntro the intro stays null, so the action loop starts at once on source 1.
		if(!bSkipIntro)
		{
			if (LevelMusicAudioDict.ContainsKey("intro_MusicPvPHA".GetHashCode()))
				introClip = LevelMusicAudioDict["intro_MusicPvPHA".GetHashCode()];
		}

		if (LevelMusicAudioDict.ContainsKey("action_MusicPvPHA".GetHashCode()))
			actionClip = LevelMusicAudioDict["action_MusicPvPHA".GetHashCode()];
		
		PlayMusic(introClip, actionClip);
		// Fades in the source that actually starts now: source 0 when there is an intro, otherwise
		// source 1. Fade first sets the volume to 0, so the track does not jump in at full level.
		if(introClip!=null)
		{
			yield return StartCoroutine(Fade(MusicAudioSource[0], 0.0f,1.0f,0.5f));
		}
		else
		{
			yield return StartCoroutine(Fade(MusicAudioSource[1], 0.0f,1.0f,0.5f));
		}
	}


	/// <summary>
	/// Same sequence as PlayPVPLevelMusicHA, but with the LA-keyed clips.
	/// </summary>
	public IEnumerator PlayPVPLevelMusicLA(bool bSkipIntro=false)
	{
		if(MusicAudioSource[1].isPlaying)
		{
			yield return StartCoroutine(Fade(MusicAudioSource[1], 1.0f,0.0f,0.5f));
		}
		else if (MusicAudioSource[0].isPlaying)
		{
			yield return StartCoroutine(Fade(MusicAudioSource[0], 1.0f,0.0f,0.5f));
		}
		AudioClip introClip = null;
		AudioClip actionClip= null;

		if(!bSkipIntro)
		{
			if (LevelMusicAudioDict.ContainsKey("intro_MusicPvPLA".GetHashCode()))
				introClip = LevelMusicAudioDict["intro_MusicPvPLA".GetHashCode()];
		}

		if (LevelMusicAudioDict.ContainsKey("action_MusicPvPLA".GetHashCode()))
			actionClip = LevelMusicAudioDict["action_MusicPvPLA".GetHashCode()];
		
		PlayMusic(introClip, actionClip);
		if(introClip!=null)
		{
			yield return StartCoroutine(Fade(MusicAudioSource[0], 0.0f,1.0f,0.5f));
		}
		else
		{
			yield return StartCoroutine(Fade(MusicAudioSource[1], 0.0f,1.0f,0.5f));
		}
	}

	public void PlayMusic(AudioClip introClip, AudioClip actionClip)
	{
		if(introClip!=null)
		{
			// Restarts source 0 only if it has no clip, is idle, or is playing a clip with a
			// different name; the same intro already playing keeps running, so repeated calls do
			// not restart it.
			if(MusicAudioSource[0].clip==null || !MusicAudioSource[0].isPlaying ||
				(MusicAudioSource[0].clip!=null && MusicAudioSource[0].isPlaying && MusicAudioSource[0].clip.name!=introClip.name))
			{
				MusicAudioSource[0].clip = introClip;
				MusicAudioSource[0].loop=false;

				MusicAudioSource[0].Play();
			}
		}
		else if(MusicAudioSource[0].isPlaying)
			MusicAudioSource[0].Stop();

		// When no action clip is given, a playing source 1 is faded to volume 0 over 0.75 s but
		// not stopped; ResumeMusicSource or PlayMusic(clip, bool) later restore its volume.
		if(actionClip!=null)
		{
			if(MusicAudioSource[1].clip==null || !MusicAudioSource[1].isPlaying ||
				(MusicAudioSource[1].clip!=null && MusicAudioSource[1].isPlaying && MusicAudioSource[1].clip.name!=actionClip.name))
			{

				MusicAudioSource[1].clip = actionClip;
				MusicAudioSource[1].loop=true;

				if(introClip!=null)
				{
					// PlayDelayed with the intro's length starts the loop as the intro ends; for
					// example, with a 12 s intro the action track becomes audible 12 s after this
					// call.
					MusicAudioSource[1].PlayDelayed(introClip.length);
				}
				else
				{
					MusicAudioSource[1].Play();
				}
			}
		}
		else if(MusicAudioSource[1].isPlaying)
			StartCoroutine(Fade(MusicAudioSource[1], 1.0f,0.0f,0.75f));
	}

	/// <summary>
	/// Plays one clip on a rotating music source. If any source already plays a clip with the same
	/// name, nothing happens. Otherwise the clip goes on the source after the last playing one,
	/// wrapping to 0: with two sources and source 0 playing it goes to source 1, and with none
	/// playing it goes to source 0.
	/// </summary>
	public void PlayMusic(AudioClip clip, bool bLooping=false)
	{
		int AlreadyPlayingIndex=-1;
		int CurPlayingIndex=-1;

		for(int i=0;i<MusicAudioSource.Length;i++)
		{
			if(MusicAudioSource[i].isPlaying)
			{
				CurPlayingIndex=i;
			}
			if(clip!=null && MusicAudioSource[i].isPlaying && MusicAudioSource[i].clip!=null && MusicAudioSource[i].clip.name==clip.name)
			{
				AlreadyPlayingIndex=i;
				break;
			}
		}

		if(AlreadyPlayingIndex!=-1)
		{
			return;
		}

		{
			CurPlayingIndex+=1;
			if(CurPlayingIndex>=MusicAudioSource.Length)
			{
				CurPlayingIndex=0;
			}

			for(int i=0;i<MusicAudioSource.Length;i++)
			{
				if(i==CurPlayingIndex)
				{
					// A source left nearly silent by an earlier fade-out is brought back to full
					// volume before reuse.
					if(MusicAudioSource[i].volume<0.1)
					{
						MusicAudioSource[i].volume=1.0f;
					}
					MusicAudioSource[i].clip = clip;
					MusicAudioSource[i].loop = bLooping;

					MusicAudioSource[i].Play();
				}
				else
				{
					// A non-looping clip stops every other source, while a looping clip leaves the
					// other sources running.
					if(!bLooping && MusicAudioSource[i].isPlaying)
					{
						MusicAudioSource[i].Stop();
					}
				}
			}
		}
	}

	public void StopMusic()
	{
		for(int i=0;i<MusicAudioSource.Length;i++)
		{
			if(MusicAudioSource[i].isPlaying)
			{
				MusicAudioSource[i].Stop();
			}
		}
	}

	/// <summary>
	/// Also drops the clips, so ResumeAllMusic, which skips sources without a clip, will not
	/// restart them.
	/// </summary>
	public void StopnClearMusic()
	{
		StopMusic();
		for(int i=0;i<MusicAudioSource.Length;i++)
		{
			MusicAudioSource[i].clip=null;
		}
	}

	public void StopAlerMusic()
	{
	}

    public void PlayFTUEVo(TutorialManager.TutorialState _ftueState)
    {
        // Tutorial VO is keyed by the integer value of the tutorial state; a state with no clip
        // plays nothing.
        if (FtueVOAudioDict.ContainsKey((int)_ftueState))
            PlayFTUEVoCLip(FtueVOAudioDict[(int)_ftueState]);
    }

    void PlayFTUEVoCLip(AudioClip _clip)
    {
        // Unity's implicit bool check skips playback when no FTUE source is assigned or the source
        // has been destroyed.
        if (FTUEVoAudioSource)
        {
            FTUEVoAudioSource.clip = _clip;
            FTUEVoAudioSource.Play();
        }
    }

    public void PlayVO(string clipName, bool bLooping=false)
	{
		if (VOAudioDict.ContainsKey(clipName.GetHashCode())) {

			PlayVO(VOAudioDict[clipName.GetHashCode()], bLooping);
		}
	}

	public void PlayVO(AudioClip clip, bool bLooping= false)
	{
		// While a VO is speaking, the new clip is queued instead of interrupting. The check runs
		// when the current clip ends plus VOAudioEnqueuedelay: a 5 s clip at 2 s with a 1 s delay
		// schedules it in 4 s. Each busy call schedules its own check; the first to fire plays the
		// queued clip, and later ones find the slot empty.
		if (VOAudioSource.isPlaying) {
			VOEnqueuedAudioClip = clip;
			bLooping = false;
			Invoke ("CheckEnqueuedVo", VOAudioSource.clip.length - VOAudioSource.time + VOAudioEnqueuedelay);
		} else {
			// Each VO is paired with the walkie_talkie_static sound from AudioManagerScript, which
			// StopWalkie stops after the clip's length.
			VOAudioSource.clip = clip;
			VOAudioSource.loop = bLooping;
			VOAudioSource.Play ();
			AudioManagerScript.PlayAudioClipByName ("walkie_talkie_static", false);
			Invoke ("StopWalkie", clip.length);
		}
	}

	void StopWalkie()
	{
		AudioManagerScript.StopAudioClipByName ("walkie_talkie_static");
	}

	void CheckEnqueuedVo()
	{
		// A queued clip always plays without looping, whatever bLooping the caller passed.
		if (VOEnqueuedAudioClip != null) {
			VOAudioSource.clip = VOEnqueuedAudioClip;
			VOAudioSource.loop = false;
			VOAudioSource.Play ();
			VOEnqueuedAudioClip = null;
			AudioManagerScript.PlayAudioClipByName ("walkie_talkie_static", false);
			Invoke ("StopWalkie", VOAudioSource.clip.length);
		}
	}
	
	public void ClearEnqueuedVo()
	{
		VOEnqueuedAudioClip = null;
	}

	public void StopVO()
	{
		VOAudioSource.Stop();
	}

    public void SkipFtueVo(TutorialManager.TutorialState _ftueState)
    {
        // Stops the tutorial source only when the given state has a clip registered, whatever that
        // source is currently playing.
        if (FTUEVoAudioSource && FtueVOAudioDict.ContainsKey((int)_ftueState))
            FTUEVoAudioSource.Stop();

    }

    /// <summary>
    /// Stops the source, empties it and drops any queued clip, so a pending CheckEnqueuedVo timer
    /// finds nothing to play.
    /// </summary>
    public void StopnClearVO()
	{
		StopVO();
		VOAudioSource.clip=null;
		ClearEnqueuedVo ();
	}

	public void PlayUISound(string clipName, bool bLooping=false)
	{
		// Returns silently when SFX are disabled in the game data or the name is not registered.
		if (!SingletonManager<GlobalManager>.Get.m_gameData.SfxEnabled)
			return;
		
		if (UIAudioDict.ContainsKey(clipName.GetHashCode()))
			PlayUISound(UIAudioDict[clipName.GetHashCode()], bLooping);
	}

	public void PlayUISound(AudioClip clip, bool bLooping= false)
	{
		// UI sounds share a pool of sources; when every source is busy, the sound is dropped.
		int iSrcIdx = GetFreeUIAudioSourceIndex();
		if(iSrcIdx >= 0)
		{
			UIAudioSource[iSrcIdx].clip = clip;
			UIAudioSource[iSrcIdx].loop = bLooping;

			UIAudioSource[iSrcIdx].Play();
		}
	}

	public int GetFreeUIAudioSourceIndex()
	{
		for(int i=0; i<UIAudioSource.Length; i++)
		{
			if(!UIAudioSource[i].isPlaying)
				return i;
		}
		return -1;
	}

	public void StopUISound(string uiSoundName="")
	{
		if (string.IsNullOrEmpty (uiSoundName)) {
			for(int i=0;i<UIAudioSource.Length;i++)
			{
				UIAudioSource[i].Stop();
			}
		} else {
			for(int i=0;i<UIAudioSource.Length;i++)
			{
				// Matches by the playing clip's asset name, not by the hash key used for lookup.
				if (UIAudioSource [i].isPlaying && UIAudioSource [i].clip.name==uiSoundName) {
					UIAudioSource [i].Stop ();
				}
			}
		}
	}

	public void StopnClearUISound()
	{
		StopUISound (string.Empty);
		for(int i=0;i<UIAudioSource.Length;i++)
		{
			UIAudioSource[i].clip=null;
		}
	}

	/// <summary>
	/// Lerps the volume from start to end using Time.time, which is scaled time, so the fade stalls
	/// while Time.timeScale is 0. With OverTime at 0 the loop is skipped and the end volume is set
	/// at once. The final assignment ensures the exact end volume despite frame timing.
	/// </summary>
	IEnumerator Fade(AudioSource source, float StartVolume, float EndVolume, float OverTime){

		source.volume = StartVolume;

		float StartTime = Time.time;

		while(Time.time - StartTime < OverTime)
		{
			source.volume = Mathf.Lerp(StartVolume, EndVolume, (Time.time - StartTime) / OverTime);
			yield return new WaitForEndOfFrame();
		}

		source.volume = EndVolume;
	}

	public void PlayWeaponAudio(AudioClip clip, bool bLooping=false)
	{
		if (WeaponAudioSource != null) 
		{
			if (clip != null) 
			{
				WeaponAudioSource.clip = clip;
				WeaponAudioSource.loop = bLooping;
				WeaponAudioSource.Play ();
			}
		}
	}

	/// <summary>
	/// Plays the start clip once, waits its length, then loops the fire clip on the same source;
	/// either clip may be null.
	/// </summary>
	public IEnumerator PlayWeaponAudio(AudioClip startFiringClip, AudioClip FireLoopClip)
	{
		if(startFiringClip!=null)
		{
			PlayWeaponAudio(startFiringClip);
			yield return new WaitForSeconds(startFiringClip.length);
		}

		if (FireLoopClip != null) {
			PlayWeaponAudio (FireLoopClip, true);
		}
		yield return null;
	}

	public void StopWeaponAudio()
	{
		if(WeaponAudioSource!=null)
		{
			// Does nothing when no clip is set.
			if(WeaponAudioSource.clip!=null)
			{
				WeaponAudioSource.Stop();
				WeaponAudioSource.clip=null;
			}
		}
	}

	/// <summary>
	/// Clips are keyed by the hash of each clip's own name. Dictionary.Add throws on a duplicate
	/// key, so two clips with the same name, or reloading the same set with bClear false, raises an
	/// exception.
	/// </summary>
	public void InitializeMenuAudio(MenuAudioClips MenuAudio ,bool bClear=true)
	{
		if(bClear)
		{
			ClearMenuAudio (false);
		}
		if(MenuAudio!=null)
		{
			for(int i=0;i<MenuAudio.audioclips.Length; i++)
			{
				if(MenuAudio.audioclips[i]!=null)
					UIAudioDict.Add(MenuAudio.audioclips[i].name.GetHashCode(),MenuAudio.audioclips[i]);
			}
		}
	}

	/// <summary>
	/// Unlike the Initialize methods, the Add* methods replace an existing entry instead of
	/// throwing, and they ignore a null clip or an empty name.
	/// </summary>
	public void AddUIAudioClip(AudioClip audioClip, string clipName)
	{
		if (audioClip != null && !string.IsNullOrEmpty (clipName)) {
			int clipKey=clipName.GetHashCode ();
			if (UIAudioDict.ContainsKey (clipKey))
				UIAudioDict [clipKey] = audioClip;
			else
				UIAudioDict.Add (clipKey, audioClip);
		}

	}

	public void ClearMenuAudio(bool ClearPlaying = false)
	{
		UIAudioDict.Clear ();
		if (ClearPlaying) {
			for (int i = 0; i < UIAudioSource.Length; i++) {
				UIAudioSource [i].Stop ();
				UIAudioSource [i].clip = null;
			}
		}
	}

    public void InitializeFtueVoAudio(FTUEVOClips _ftueVO, bool bClear = true)
    {
        if (bClear)
        {
            FtueVOAudioDict.Clear();
        }
        if (_ftueVO != null)
        {
            // Two entries for the same tutorial state make Add throw.
            for (int i = 0; i < _ftueVO.m_allFtueVoClips.Count; i++)
            {
                if (_ftueVO.m_allFtueVoClips[i] != null)
                    FtueVOAudioDict.Add((int)_ftueVO.m_allFtueVoClips[i].m_ftueState, _ftueVO.m_allFtueVoClips[i].m_voClip);
            }
        }
    }

    public void InitializeVOAudio(VOAudioClips VOAudio, bool bClear = true)
	{
		if (bClear) {
			ClearVOAudio (false);
		}
		if(VOAudio!=null)
		{
			for(int i=0;i<VOAudio.audioclips.Length; i++)
			{
				if(VOAudio.audioclips[i]!=null)
					VOAudioDict.Add(VOAudio.audioclips[i].name.GetHashCode(),VOAudio.audioclips[i]);
			}
		}
	}

	public void AddVOClip(AudioClip audioClip, string clipName)
	{
		if (audioClip != null && !string.IsNullOrEmpty (clipName)) {
			int clipKey=clipName.GetHashCode ();
			if (VOAudioDict.ContainsKey (clipKey))
				VOAudioDict [clipKey] = audioClip;
			else
				VOAudioDict.Add (clipKey, audioClip);
		}

	}

	public void ClearVOAudio(bool ClearPlaying=false)
	{
		VOAudioDict.Clear();
		if(ClearPlaying)
		{
			StopnClearVO();
		}
	}

	public void ClearFtueVo()
    {
        FtueVOAudioDict.Clear();
        FTUEVoAudioSource.clip = null;
    }

    /// <summary>
    /// Always clears the table first, so only one music set is loaded at a time. The PvE and PvP
    /// sets use different intro/action keys but share the win, lost and end-VO keys.
    /// </summary>
    public void InitializeLevelMusic(LevelMusicClips MusicClips)
	{
		ClearLevelMusic(false);
		if(MusicClips!=null)
		{
			if(MusicClips.IntroMusic!=null)
				LevelMusicAudioDict.Add("intro_Music".GetHashCode(), MusicClips.IntroMusic);
			
			if(MusicClips.ActionMusic!=null)
				LevelMusicAudioDict.Add("action_Music".GetHashCode(), MusicClips.ActionMusic);
			
			if(MusicClips.WinEndVO!=null)
				LevelMusicAudioDict.Add("winendvo_Music".GetHashCode(), MusicClips.WinEndVO);
			
			if(MusicClips.LostEndVO!=null)
				LevelMusicAudioDict.Add("lostendvo_Music".GetHashCode(), MusicClips.LostEndVO);

			if(MusicClips.WinMusic!=null)
				LevelMusicAudioDict.Add("win_Music".GetHashCode(), MusicClips.WinMusic);
			
			if(MusicClips.LostMusic!=null)
				LevelMusicAudioDict.Add("lost_Music".GetHashCode(), MusicClips.LostMusic);
		}
	}

	public void InitializeLevelMusic(PVPLevelMusicClips MusicClips)
	{
		ClearLevelMusic(false);
		if(MusicClips!=null)
		{
			if(MusicClips.IntroMusicHA!=null)
				LevelMusicAudioDict.Add("intro_MusicPvPHA".GetHashCode(), MusicClips.IntroMusicHA);

			if(MusicClips.ActionMusicHA!=null)
				LevelMusicAudioDict.Add("action_MusicPvPHA".GetHashCode(), MusicClips.ActionMusicHA);

			if(MusicClips.IntroMusicLA!=null)
				LevelMusicAudioDict.Add("intro_MusicPvPLA".GetHashCode(), MusicClips.IntroMusicLA);

			if(MusicClips.ActionMusicLA!=null)
				LevelMusicAudioDict.Add("action_MusicPvPLA".GetHashCode(), MusicClips.ActionMusicLA);

			if(MusicClips.WinEndVO!=null)
				LevelMusicAudioDict.Add("winendvo_Music".GetHashCode(), MusicClips.WinEndVO);
			
			if(MusicClips.LostEndVO!=null)
				LevelMusicAudioDict.Add("lostendvo_Music".GetHashCode(), MusicClips.LostEndVO);

			if(MusicClips.WinMusic!=null)
				LevelMusicAudioDict.Add("win_Music".GetHashCode(), MusicClips.WinMusic);
			
			if(MusicClips.LostMusic!=null)
				LevelMusicAudioDict.Add("lost_Music".GetHashCode(), MusicClips.LostMusic);
		}
	}

	public void AddLevelMusic(AudioClip audioClip, string clipName)
	{
		if (audioClip != null && !string.IsNullOrEmpty (clipName)) {
			int clipKey = clipName.GetHashCode ();
			if (LevelMusicAudioDict.ContainsKey (clipKey)) {
				LevelMusicAudioDict [clipKey] = audioClip;
			} else {
				LevelMusicAudioDict.Add (clipKey, audioClip);
			}
		}
	}

	public void ClearLevelMusic(bool ClearPlaying=false)
	{
		LevelMusicAudioDict.Clear();
		if(ClearPlaying)
		{
			StopnClearMusic();
		}
	}

	public void LoadPVPMusic()
	{
		// LoadedMusicType stops the same set from loading twice; switching to another type
		// replaces the table through InitializeLevelMusic.
		if (LoadedMusicType != MusicType.PVPLevelMusic) 
		{
			PVPLevelMusicClips clipWraper = Utils.UtilityClass.Load("AudioSO/Music/LevelMusicPVP", typeof(PVPLevelMusicClips)) as PVPLevelMusicClips;
			Instance.InitializeLevelMusic(clipWraper);
			LoadedMusicType = MusicType.PVPLevelMusic;
		}
	}

	public void LoadFTUEMusic()
	{
		if (LoadedMusicType != MusicType.FTUELevelMusic) 
		{
			// The FTUE asset is read as PVPLevelMusicClips, so its tracks are stored under the PvP
			// HA/LA keys.
			PVPLevelMusicClips clipWraper = Utils.UtilityClass.Load("AudioSO/Music/LevelMusicFTUECinematic", typeof(PVPLevelMusicClips)) as PVPLevelMusicClips;
			Instance.InitializeLevelMusic(clipWraper);
			LoadedMusicType = MusicType.FTUELevelMusic;
		}
	}

	public void LoadPVELAMusic()
	{
		if (LoadedMusicType != MusicType.PVELALevelMusic) 
		{
			LevelMusicClips clipWraper = Utils.UtilityClass.Load("AudioSO/Music/LevelMusicPVELA", typeof(LevelMusicClips)) as LevelMusicClips;
			Instance.InitializeLevelMusic(clipWraper);
			LoadedMusicType = MusicType.PVELALevelMusic;
		}
	}

	public void LoadPVEHAMusic()
	{
		if (LoadedMusicType != MusicType.PVEHALevelMusic) 
		{
			LevelMusicClips clipWraper = Utils.UtilityClass.Load("AudioSO/Music/LevelMusicPVEHA", typeof(LevelMusicClips)) as LevelMusicClips;
			Instance.InitializeLevelMusic(clipWraper);
			LoadedMusicType = MusicType.PVEHALevelMusic;
		}
	}

	public void LoadMenuMusic()
	{
		if (LoadedMusicType != MusicType.MenuMusic) 
		{
			LevelMusicClips clipWraper = Utils.UtilityClass.Load("AudioSO/Music/LevelMusicMenu", typeof(LevelMusicClips)) as LevelMusicClips;
			Instance.InitializeLevelMusic(clipWraper);
			LoadedMusicType = MusicType.MenuMusic;
		}
	}

	public void LoadFtueVO()
	{
        FTUEVOClips vo= Utils.UtilityClass.Load("AudioSO/FTUE_VO/FTUEVoClips", typeof(FTUEVOClips)) as FTUEVOClips;
	  InitializeFtueVoAudio (vo, true);
	}

	public void Unload(bool bStopPlaying)
	{
		if(bStopPlaying)
		{
			StopMusic();
		}
		LevelMusicAudioDict.Clear();
	}

	public void LoadUISounds()
	{
		MenuAudioClips tmpAudioClips = Utils.UtilityClass.Load("AudioSO/UISound/menuclips", typeof(MenuAudioClips)) as MenuAudioClips;
		Instance.InitializeMenuAudio(tmpAudioClips);
	}
	#region VO Data
	public class VOPlayData
	{
		public int LastPlayIndex;
	}

	public int GetLastPlayedIndexforVOEvent(MissionVOManager.VOEvent voEvent)
	{
		// Throws KeyNotFoundException for an event that was not seeded in Awake.
		return VOEventPlayDataDict [voEvent];
	}

	public void SetLastPlayedIndexforVOEvent(MissionVOManager.VOEvent voEvent,int index)
	{
		VOEventPlayDataDict [voEvent] = index;
	}

	#endregion

	public void SetMissionVoManager(MissionVOManager manager)
	{
		VOManager = manager;
	}

	public void ResetMissionVoManager()
	{
		VOManager = null;
	}

	/// <summary>
	/// This methods need to call to initiate the VO.
	/// </summary>
	/// <param name="voEvent">Vo event.</param>
	public IEnumerator  NotifyVOEventCoroutine(MissionVOManager.VOEvent voEvent)
	{
		// Without a registered manager the event is only logged, so SetMissionVoManager must be
		// called first.
		if(VOManager == null)
		{
			Debug.LogError("Scene does not contain Mission VO Manager , Contact - Game Designer");
		}else
		{
			// Waits the manager's configured delay for this event before passing it on; a delay of
			// 0 or less forwards it in the same frame.
			float DelayedTimeInSecond = VOManager.GetDelayForVOEevent (voEvent);

			if(DelayedTimeInSecond > 0)
			{
				yield return new WaitForSeconds (DelayedTimeInSecond);
			}

			VOManager.OnEvent (voEvent);
		}
		yield return null;
	}

	public IEnumerator NotifyEnemyInboundVOEventCoroutine(string objectName)
	{
		MissionVOManager.VOEvent voEvent = MissionVOManager.VOEvent.None;

		// The first match wins, so a name containing VIP maps to the VIP event even if it also
		// names a vehicle prefab. An unmatched name leaves VOEvent.None, which is still forwarded.
		if(objectName.Contains("VIP"))
		{
			voEvent=MissionVOManager.VOEvent.EnemyInbound_VIP;
		}
		else if(objectName.Contains("Vehicle_Scud_Prefab"))
		{
			voEvent=MissionVOManager.VOEvent.EnemyInbound_Scud;
		}
		else if(objectName.Contains("Vehicle_T72_Prefab") || objectName.Contains("Vehicle_T90_Prefab"))
		{
			voEvent=MissionVOManager.VOEvent.EnemyInbound_Tank;
		}
		else if(objectName.Contains("Vehicle_Tunguska_Prefab") || objectName.Contains("Vehicle_Tunguska_NoDamage_Prefab"))
		{
			voEvent=MissionVOManager.VOEvent.EnemyInbound_Tunguska;
		}
		else if(objectName.Contains("Heli_Ka50_Prefab") || objectName.Contains("Heli_MI17_Prefab"))
		{
			voEvent=MissionVOManager.VOEvent.EnemyInbound_Helicopter;
		}
		else if(objectName.Contains("Vehicle_aagun_Prefab") || objectName.Contains("Soldier_RPG_Prefab"))
		{
			voEvent=MissionVOManager.VOEvent.EnemyInbound_AA;
		}
		else 
		{
			Debug.Log("To fix the issue : Contact designer , New Enemy can not be identified, Ask him to give updated document to GamePlay Programmer");
		}

		// The delay is applied here and again inside NotifyVOEventCoroutine for the same event, so
		// a 2 s setting waits 4 s in total.
		float DelayedTimeInSecond = VOManager.GetDelayForVOEevent (voEvent);

		if(DelayedTimeInSecond > 0)
		{
			yield return new WaitForSeconds (DelayedTimeInSecond);
		}

		StartCoroutine (Instance.NotifyVOEventCoroutine (voEvent));
		yield return null;
	}

	public IEnumerator NotifySpedicalVOEventCoroutine(string SPVOEvent)
	{
		if(VOManager == null)
		{
			Debug.LogError("Scene does not contain Mission VO Manager , Contact - Game Designer");
		}else
		{
			// Same flow as NotifyVOEventCoroutine, for events named by text rather than by the
			// enum.
			float DelayedTimeInSecond = VOManager.GetDelayForVOEevent (SPVOEvent);

			if(DelayedTimeInSecond > 0)
			{
				yield return new WaitForSeconds (DelayedTimeInSecond);
			}

			VOManager.OnEvent(SPVOEvent);
		}
		yield return null;
	}
	#region Audio Controller for Debug Menu

	/*
	 * Stop all SFX
	 */
	public void StopAllSFX()
	{
		// FindObjectsOfType scans every active AudioSource in the loaded scenes, not only this
		// object's, so the call's cost grows with scene size.
		AudioSource[] AllAudioSources = FindObjectsOfType<AudioSource>();
		foreach (AudioSource AudioComponent in AllAudioSources) {
			
			//Do not stop VO, Level Music and UI Sounds
			if(AudioComponent.outputAudioMixerGroup == VOMixerGroup || AudioComponent.outputAudioMixerGroup == LevelMusicMixerGroup || AudioComponent.outputAudioMixerGroup == UIMixerGroup)
				continue;
			
			AudioComponent.Stop();

		}
	}

	public void StopnClearWeaponAudio()
	{
		if(WeaponAudioSource.isPlaying)
		{
			WeaponAudioSource.Stop ();
		}
		// Clears the clip even when nothing was playing.
		WeaponAudioSource.clip = null;
	}


	#endregion

	#region Audio Controller for Menu Screen
	/*
	 * Stop all Music
	 */
	public void StopAllMusic()
	{
		// Stops every scene source routed to the level music group, including the MusicAudioSource
		// entries.
		AudioSource[] AllAudioSources = FindObjectsOfType<AudioSource>();
		foreach (AudioSource AudioComponent in AllAudioSources) {
			
			if (AudioComponent.outputAudioMixerGroup == LevelMusicMixerGroup) {
				AudioComponent.Stop();
			}
		}
	}

	public void ResumeAllMusic()
	{
		AudioSource[] AllAudioSources = FindObjectsOfType<AudioSource>();
		foreach (AudioSource AudioComponent in AllAudioSources) 
		{
			// Play restarts each matching source from the beginning. Sources with no clip, or
			// whose GameObject is named AudioSource_Music, are skipped.
			if (AudioComponent.outputAudioMixerGroup == LevelMusicMixerGroup && (AudioComponent.clip!=null) && AudioComponent.gameObject.name!="AudioSource_Music") 
			{
				AudioComponent.Play();
			}
		}
	}

	public void ResumeMusicSource()
	{
		// Restores the action source's volume, which a fade-out in PlayMusic leaves at 0.
		MusicAudioSource [1].volume = 1f;
	}

	#endregion

	public void InitializeVOEventProbability(List<VOEventProbability> a_VOeventProbability)
	{
		foreach (VOEventProbability vEvent in a_VOeventProbability)
		{	
			// Probabilities outside 0 to 100 are logged and ignored; when an event repeats, the
			// last valid value wins.
			if(vEvent.probability >= 0 && vEvent.probability <= 100)
			{
				if(VOEventProbabilityDict.ContainsKey(vEvent.voEvent))
				{
					VOEventProbabilityDict[vEvent.voEvent] = vEvent.probability;
				}else
				{
					VOEventProbabilityDict.Add(vEvent.voEvent, vEvent.probability);
				}
			}
			else
			{
				Debug.Log(vEvent.voEvent + " has wrong probability "+ vEvent.probability);
			}
		}
	}
	public void ClearVOEventProbability()
	{
		VOEventProbabilityDict.Clear();
	}

	public int GetVOEventProbability(MissionVOManager.VOEvent voEvent)
	{
		// Defaults to 100 for an event with no configured entry.
		int probability = 100;
		if(VOEventProbabilityDict.ContainsKey(voEvent))
		{
			probability =  VOEventProbabilityDict[voEvent];
		}

		return probability;
	}

	public void MuteOnOffAllAudioSources( bool _onOff)
	{
		// Affects only the music sources' volume: true sets it to 0 and false to 1, overriding any
		// fade level.
		for (int i = 0; i < MusicAudioSource.Length; i++) 
		{
			if (MusicAudioSource [i] != null) {
				if (_onOff == true) {
					MusicAudioSource [i].volume = 0f;
				} else {
					MusicAudioSource [i].volume = 1f;	
				}
			}
		}
	}

}
