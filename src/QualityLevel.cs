/// <summary>
/// The shader level of detail in use: 200 low, 300 medium, 500 high.
/// </summary>
public static class QualityLevel
{
	public static int m_iShaderLODLevel = 300;
}
