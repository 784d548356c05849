using UnityEngine;

/// <summary>
/// The graphics quality the player chose (Settings) or the device got by default.
/// </summary>
public class QualityCheck
{
	public enum QualitySpecs
	{
		LOW = 1,
		MEDIUM = 2,
		HIGH = 3
	}

	public static QualitySpecs CurrentQuality = QualitySpecs.MEDIUM;

	/// <summary>
	/// Applies a quality: the shader level of detail that goes with it.
	/// </summary>
	public static void ChangeQualitySettings(QualitySpecs _quality)
	{
		CurrentQuality = _quality;
		QualityLevel.m_iShaderLODLevel = _quality == QualitySpecs.LOW ? 200 : _quality == QualitySpecs.MEDIUM ? 300 : 500;
	}
}
