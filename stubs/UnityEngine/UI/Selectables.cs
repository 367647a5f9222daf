// Stand-in for Unity's UnityEngine.UI.Selectable, Button, Toggle, ToggleGroup, Slider and InputField.
// A click sent by the host (EventSystem.PointerClick) presses a Button, making the calls a prefab wires
// to it (m_OnClick) and invoking onClick, and flips a Toggle, when the control is active and
// interactable (its own flag and every parent CanvasGroup's).
// A toggle that is on in a group stays on when clicked, and turning one on turns the group's others
// off. A slider's value is clamped to its default range, 0 to 1.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour
	{
		Graphic _targetGraphic;

		public bool interactable { get; set; } = true;

		// Unity's editor wires the graphic on the same object when the component is added.
		public Graphic targetGraphic
		{
			get { return _targetGraphic != null ? _targetGraphic : _targetGraphic = GetComponent<Graphic>(); }
		}

		public Image image { get { return targetGraphic as Image; } }

		public virtual bool IsInteractable() { return interactable && CanvasGroup.AllowInteraction(gameObject); }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		// The calls the editor wires to onClick, as a prefab gives them ("m_OnClick": method names):
		// each goes to the behaviours on the button's object that have the method, before the
		// listeners added by code.
		[Newtonsoft.Json.JsonProperty("m_OnClick")] string[] _persistentCalls;

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable())
				return;
			foreach (var method in _persistentCalls ?? new string[0])
				foreach (var behaviour in GetComponents<MonoBehaviour>())
					behaviour.GetType().GetMethod(method, System.Type.EmptyTypes)?.Invoke(behaviour, null);
			onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }

		bool _isOn;
		ToggleGroup _group;

		public ToggleEvent onValueChanged { get; } = new ToggleEvent();

		public ToggleGroup group
		{
			get { return _group; }
			set
			{
				_group?._toggles.Remove(this);
				_group = value;
				_group?._toggles.Add(this);
				if (_isOn)
					_group?.TurnOthersOff(this);
			}
		}

		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn == value)
					return;
				_isOn = value;
				if (value)
					_group?.TurnOthersOff(this);
				onValueChanged.Invoke(value);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable() && !(_isOn && _group != null))
				isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> _toggles = new List<Toggle>();

		internal void TurnOthersOff(Toggle on)
		{
			foreach (var toggle in _toggles.ToArray())
				if (toggle != on)
					toggle.isOn = false;
		}

		public IEnumerable<Toggle> ActiveToggles() { return _toggles.Where(t => t != null && t.isOn); }

		public bool AnyTogglesOn() { return ActiveToggles().Any(); }
	}

	public class Slider : Selectable
	{
		float _value;

		public float value
		{
			get { return _value; }
			set { _value = Mathf.Clamp01(value); }
		}
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}
}
