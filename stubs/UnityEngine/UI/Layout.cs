// Stand-in for the Unity engine: uGUI scrolling, layout and raycasting components (UnityEngine.UI); values are kept, nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		[SerializeField] RectTransform m_Content;
		[SerializeField] MovementType m_MovementType = MovementType.Elastic;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
		public Vector2 normalizedPosition { get; set; }
		public Vector2 velocity { get; set; }

		public virtual void StopMovement() { velocity = Vector2.zero; }
	}

	public class LayoutElement : UIBehaviour
	{
		[SerializeField] float m_PreferredWidth = -1f;

		public virtual float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
	}

	public abstract class LayoutGroup : UIBehaviour { }

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] float m_Spacing;

		public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GraphicRaycaster : UIBehaviour { }
}
