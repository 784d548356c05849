using UnityEngine;

[System.Serializable]
public class ObjectData
{
	[SerializeField]
	protected string m_key;

	[SerializeField]
	protected string m_name;

	public ObjectData()
	{
		m_key = string.Empty;
	}

	public string Key
	{
		get
		{
			return m_key;
		}
		set
		{
			m_key = value;
		}
	}

	public string Name
	{
		get
		{
			return m_name;
		}
		set
		{
			m_name = value;
		}
	}
}
