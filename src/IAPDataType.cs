// Paid store slots come before NONE, the free ones after it; the free section runs from TYPE_FREE (the video slot) up to TYPE_CAP.
public enum IAPDataType
{
	TYPE_1,
	TYPE_2,
	TYPE_3,
	TYPE_4,
	TYPE_5,
	TYPE_6,
	NONE,
	VIDEO,
	TYPE_FREE = VIDEO,
	FACEBOOK,
	TWITTER,
	YOUTUBE,
	RATEUS,
	OFFERWALL,
	TYPE_CAP
}
