using UnityEngine;

// The full-screen colour laid over the camera for cinematic fades: fading out goes from clear to the colour, fading in
// from the colour to clear, over the given time.
public static class CameraFade
{
	static Color s_overlayColor;
	static bool s_isFadeIn;
	static float s_fadeStart;
	static float s_fadeDuration;

	public static void StartAlphaFade(Color _color, bool _isFadeIn, float _duration)
	{
		s_overlayColor = _color;
		s_isFadeIn = _isFadeIn;
		s_fadeStart = Time.time;
		s_fadeDuration = _duration;
	}
}
