// Stand-in for the Unity engine: uGUI graphics (UnityEngine.UI Graphic, Text, Image, RawImage); values are kept, nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		const int k_FontSize = 14;
		[SerializeField] string m_Text = string.Empty;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }

		// Layout size of the text in the default font: half an em per character, 1.15 em per line.
		public virtual float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string line in m_Text.Split('\n'))
				{
					longest = Math.Max(longest, line.Length);
				}
				return longest * k_FontSize * 0.5f;
			}
		}
		public virtual float preferredHeight { get { return m_Text.Split('\n').Length * k_FontSize * 1.15f; } }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		// Nothing is drawn: the size stays as laid out.
		public void SetNativeSize() { }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }

		public void SetNativeSize() { }
	}
}
