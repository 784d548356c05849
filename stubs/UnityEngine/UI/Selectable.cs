// Stand-in for the Unity engine: uGUI controls (UnityEngine.UI Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar, InputField); values are kept and events raised.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;
		[SerializeField] ColorBlock m_Colors;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }

		protected virtual void Awake()
		{
			if (m_TargetGraphic == null)
			{
				m_TargetGraphic = GetComponent<Graphic>();
			}
		}

		// Interactable unless a CanvasGroup on this object or a parent blocks interaction.
		public virtual bool IsInteractable()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable)
				{
					return false;
				}
			}
			return m_Interactable;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		// A tap (how the host presses a button or flips a toggle): nothing happens when inactive or not interactable.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
			{
				m_OnClick.Invoke();
			}
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		public Graphic graphic;
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;
		// Not wired with a placeholder: a toggle is in a group only when the scene puts it in one.
		ToggleGroup m_Group;

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				m_Group = value;
				m_Group.m_Toggles.Add(this);
			}
		}

		// In a group, turning one on turns the others off, and the one that is on stays on.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn != value)
				{
					m_IsOn = value;
					if (m_Group != null && IsActive() && (m_IsOn || !m_Group.AnyTogglesOn()))
					{
						m_IsOn = true;
						m_Group.NotifyToggleOn(this);
					}
					if (m_IsOn == value)
					{
						onValueChanged.Invoke(m_IsOn);
					}
				}
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
			{
				isOn = !isOn;
			}
		}
	}

	// Keeps one of its toggles on (allowSwitchOff false).
	public class ToggleGroup : UIBehaviour
	{
		internal List<Toggle> m_Toggles = new List<Toggle>();

		internal bool AnyTogglesOn()
		{
			return m_Toggles.Exists(t => t.isOn);
		}

		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in m_Toggles)
			{
				if (t != toggle)
				{
					t.isOn = false;
				}
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }

		public virtual float value { get { return m_Value; } set { Set(value); } }

		void Set(float input)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_Value != v)
			{
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		[SerializeField] float m_Value;

		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	}

	public class InputField : Selectable
	{
		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }
		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		[SerializeField] Text m_TextComponent;
		[SerializeField] string m_Text = string.Empty;
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		// Setting the text shows it in the text component and raises onValueChanged when it changes.
		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? string.Empty;
				if (m_Text == v)
				{
					return;
				}
				m_Text = v;
				if (m_TextComponent != null)
				{
					m_TextComponent.text = v;
				}
				m_OnValueChanged.Invoke(v);
			}
		}
	}
}
