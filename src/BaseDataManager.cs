// Base of the catalogue's data managers (weapons, missions, consumables, packs ...), each filled from the data warehouse.
[System.Serializable]
public class BaseDataManager
{
	public BaseDataManager()
	{
	}
}
