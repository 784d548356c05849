using UnityEngine;

/// <summary>
/// The render resolution as a share of the screen's own (the Settings slider, 0.1 to 1).
/// </summary>
public static class ResolutionManager
{
	public static float xScaleFactorAndroid = 1f;

	public static void SetResolution(float _scale)
	{
		xScaleFactorAndroid = Mathf.Clamp(_scale, 0.1f, 1f);
	}
}
