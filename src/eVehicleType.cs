public enum eVehicleType
{
	NONE = 0,
	LOWALITITUDE = 4,
	HIGHALTITUDE = 5
}
