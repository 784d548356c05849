using System.Collections.Generic;
using UnityEngine;

// Plays named sound effects (Resources "Audio/<name>") on sources of their own beside AudioController's.
public static class AudioManagerScript
{
	static Dictionary<string, AudioSource> s_sources = new Dictionary<string, AudioSource>();

	public static void PlayAudioClipByName(string _clipName, bool _loop)
	{
		AudioSource _source;
		if (!s_sources.TryGetValue(_clipName, out _source) || _source == null)
		{
			_source = AudioController.Instance.gameObject.AddComponent<AudioSource>();
			_source.clip = Resources.Load<AudioClip>("Audio/" + _clipName);
			s_sources[_clipName] = _source;
		}
		_source.loop = _loop;
		_source.Play();
	}

	public static void StopAudioClipByName(string _clipName)
	{
		AudioSource _source;
		if (s_sources.TryGetValue(_clipName, out _source) && _source != null)
		{
			_source.Stop();
		}
	}
}
