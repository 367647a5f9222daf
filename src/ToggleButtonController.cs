/*
 * An on/off button (sound, music). A tap flips isOn and tells the OnStateChanged listeners, who
 * read isOn; setting isOn from code only shows the state. The on and off objects show which state
 * it is in.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ToggleButtonController : MonoBehaviour, IPointerClickHandler
{
	public GameObject onState;
	public GameObject offState;
	public UnityEvent OnStateChanged = new UnityEvent();

	[SerializeField] private bool _isOn = true;

	public bool isOn
	{
		get { return _isOn; }
		set
		{
			_isOn = value;
			ShowState();
		}
	}

	private void Awake()
	{
		ShowState();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		isOn = !_isOn;
		OnStateChanged.Invoke();
	}

	private void ShowState()
	{
		onState.SetActive(_isOn);
		offState.SetActive(!_isOn);
	}
}
