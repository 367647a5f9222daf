/*
 * Auto-scrolls a credits list. Start wires the close button. Update moves the scroll view down at
 * Speed and wraps back to ResetToScroll once it passes FinalScroll. Enabling or disabling the
 * screen restarts the list from INITIAL_SCROLL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using I2.Loc;

public class CreditsController : UIScreen
{
	private const float INITIAL_SCROLL = 1.1f;

	public UnityEngine.UI.Button Close;
	public ScrollRect ScrollRect;
	public float ResetToScroll;
	public float FinalScroll;
	public float Speed;

	private void Start()
	{
		Close.onClick.AddListener (CloseScreen);

		ScrollRect.verticalNormalizedPosition = INITIAL_SCROLL;
	}

	private void Update()
	{
		ScrollRect.verticalNormalizedPosition -= Time.deltaTime * Speed / 100f;

		if (ScrollRect.verticalNormalizedPosition < FinalScroll) {
			ScrollRect.verticalNormalizedPosition = ResetToScroll;
		}
	}

	void OnEnable()
	{
		ScrollRect.verticalNormalizedPosition = INITIAL_SCROLL;
	}

	void OnDisable()
	{
		ScrollRect.verticalNormalizedPosition = INITIAL_SCROLL;
	}
}
