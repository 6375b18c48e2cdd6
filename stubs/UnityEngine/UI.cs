// Stand-in for the Unity engine (UnityEngine.UI): only the members the game calls, behaving as uGUI does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = string.Empty;
		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Filled = 3 }
		public Sprite sprite;
		public Type type;
		[SerializeField] float m_FillAmount = 1f;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		/// <summary>What a tap does: nothing when the button can't be pressed.</summary>
		public void Press() { if (isActiveAndEnabled && interactable) { m_OnClick.Invoke(); } }
	}

	public class ToggleGroup : MonoBehaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();
		public void NotifyToggleOn(Toggle toggle)
		{
			// A toggle that is not in the group passes without a check in this stub, unlike uGUI,
			// which throws an ArgumentException.
			foreach (Toggle t in toggles.Where(t => t != toggle && t.isOn)) { t.isOn = false; }
		}
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleGroup m_Group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group
		{
			get { return m_Group; }
			set { if (m_Group != null) { m_Group.toggles.Remove(this); } m_Group = value; if (value != null) { value.toggles.Add(this); } }
		}
		/// <summary>Setting a new value fires onValueChanged, and turns the group's others off.</summary>
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) { return; }
				// Turning off the only toggle that is on in a group is dropped here with no event.
				// uGUI, with allowSwitchOff off, keeps that toggle on and still fires
				// onValueChanged with true; this stub has no allowSwitchOff.
				if (!value && m_Group != null && m_Group.toggles.Count(t => t.m_IsOn) <= 1) { return; }
				m_IsOn = value;
				if (value && m_Group != null) { m_Group.NotifyToggleOn(this); }
				onValueChanged.Invoke(value);
			}
		}
		public void Press() { if (isActiveAndEnabled && interactable) { isOn = !isOn; } }
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		[SerializeField] float m_Value;
		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		/// <summary>Clamped to the range; a change fires onValueChanged.</summary>
		public float value { get { return m_Value; } set { Set(value); } }
		void Set(float input)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (v == m_Value) { return; }
			m_Value = v;
			onValueChanged.Invoke(v);
		}
	}

	public class Dropdown : Selectable
	{
		[Serializable] public class DropdownEvent : UnityEvent<int> { }
		[Serializable] public class OptionData
		{
			public string text;
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}
		[SerializeField] int m_Value;
		public List<OptionData> options = new List<OptionData>();
		public DropdownEvent onValueChanged = new DropdownEvent();
		/// <summary>Clamped to the options; a change fires onValueChanged.</summary>
		public int value
		{
			get { return m_Value; }
			set
			{
				int v = Mathf.Clamp(value, 0, Mathf.Max(0, options.Count - 1));
				if (v == m_Value) { return; }
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
		public void ClearOptions() { options.Clear(); m_Value = 0; }
		public void AddOptions(List<string> texts) { options.AddRange(texts.Select(t => new OptionData(t))); }
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = string.Empty;
		public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}

	public class GridLayoutGroup : MonoBehaviour
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
	}

	/// <summary>Sizes its screen-space canvas as uGUI does: the screen's size over the scale factor, kept up each frame.</summary>
	public class CanvasScaler : MonoBehaviour
	{
		/// <summary>
		/// The default reference resolution here is 720x1280, unlike uGUI's 800x600.
		/// </summary>
		public Vector2 referenceResolution = new Vector2(720f, 1280f);
		public float matchWidthOrHeight;

		void OnEnable() { Handle(); }
		void Update() { Handle(); }

		void Handle()
		{
			float scale = Mathf.Pow(2f, Mathf.Lerp(Mathf.Log(Screen.width / referenceResolution.x, 2f), Mathf.Log(Screen.height / referenceResolution.y, 2f), matchWidthOrHeight));
			((RectTransform)transform).sizeDelta = new Vector2(Screen.width / scale, Screen.height / scale);
		}
	}
}
