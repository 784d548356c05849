// How many of one consumable the player holds (also a mission's consumable reward).
[System.Serializable]
public class ConsumableLoadOut
{
	private TypeInfoScript.ConsumableType m_consumableType;
	private int m_count;

	public ConsumableLoadOut()
	{
	}

	public TypeInfoScript.ConsumableType ConusmableType
	{
		get
		{
			return m_consumableType;
		}
		set
		{
			m_consumableType = value;
		}
	}

	public int Count
	{
		get
		{
			return m_count;
		}
		set
		{
			m_count = value;
		}
	}

	public void SaveData(string _key)
	{
		DataSaveUtility.Instance.SetInt(_key, (int)m_consumableType);
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.ConsumableCount, m_count);
	}

	public void LoadData(string _key)
	{
		m_consumableType = (TypeInfoScript.ConsumableType)DataSaveUtility.Instance.GetInt(_key, 0);
		m_count = DataSaveUtility.Instance.GetInt(_key + PlayerProfile.ConsumableCount, 0);
	}
}
