// What a LayoutUpdater keeps up to date: a LayoutElement's size or a RectTransform's offset.
public enum Mode
{
	LayoutElement,
	RectTransform
}
