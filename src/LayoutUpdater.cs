/*
 * Keeps this RectTransform's layout in step with another RectTransform's width on every
 * LateUpdate, in the editor as well. It does this either by setting a LayoutElement's preferred
 * width or by moving this object's right edge. Start must run first to cache the transform, the
 * original right offset and the LayoutElement. In LayoutElement mode, a missing LayoutElement
 * disables the component.
 */
using UnityEngine.UI;
using UnityEngine;

[ExecuteInEditMode]
public class LayoutUpdater : MonoBehaviour
{
	[SerializeField] private Mode mode;
	public RectTransform rectTransform;
	
	private RectTransform thisTransform;

	private LayoutElement layoutElement;
	private float rightOffset;

	public string log;

	void Start()
	{
		thisTransform = transform as RectTransform;
		if (mode == Mode.LayoutElement)
		{
			layoutElement = GetComponent<LayoutElement>();
			this.enabled = layoutElement != null;
		}
		else if (mode == Mode.RectTransform)
		{
			rightOffset = thisTransform.offsetMax.x;
		}	
	}

	void LateUpdate()
	{
		if (mode == Mode.LayoutElement)
		{
			layoutElement.preferredWidth = rectTransform.gameObject.activeSelf ? rectTransform.rect.width - rectTransform.localPosition.x : 0;
		}
		else if (mode == Mode.RectTransform)
		{
			Vector2 thisTSOfMax = thisTransform.offsetMax;
			log = "ofMax = "+thisTSOfMax+","+rectTransform.localPosition.x;

			// For example, a rightOffset of -10 and a watched width of 100 at localPosition.x 20
			// give -10-(100-20) = -90. An inactive target restores -10.
			thisTSOfMax.x = rightOffset-(rectTransform.gameObject.activeSelf ? rectTransform.rect.width - rectTransform.localPosition.x :0);
				

			thisTransform.offsetMax = thisTSOfMax;

			
		}
	}
}
