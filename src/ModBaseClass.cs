// Base of the vehicle and weapon mods of the catalogue.
[System.Serializable]
public class ModBaseClass : PaidObjectData
{
	public ModBaseClass() : base()
	{
	}
}
