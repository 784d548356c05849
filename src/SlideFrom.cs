public enum SlideFrom
{
	NONE,
	RIGHTSIDE
}
