/// <summary>
/// Data handed from one scene to the next: the menu state to open when MainUI loads.
/// </summary>
public class RawDataHandler
{
	private static RawDataHandler m_instance;

	public static RawDataHandler Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new RawDataHandler();
			}
			return m_instance;
		}
	}

	public string ForceState { get; set; }
}
