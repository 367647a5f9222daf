/*
 * The speech bubble over a node the player pays for and then waits on (bridge, companion, exit,
 * habitat). Collapsed it shows an icon: a clock while the timer runs. Expanded it lists the costs
 * against what the player holds with a confirm button, or the time left and, once the time is up, a
 * finish button. The bubble follows the node's position on screen; mirrored, it opens to the
 * other side.
 */
using System;
using System.Collections.Generic;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TimerNodePopup : UIScreen
{
	public RectTransform bubble;
	public GameObject collapsedPanel;
	public GameObject expandedPanel;
	public Button expandButton;
	public Button confirmButton;
	public TextMeshProUGUI confirmButtonText;
	public Sprite activeButtonSprite;
	public Sprite inactiveButtonSprite;
	public GameObject resourcesPanel;
	public ResourceRequirementPanel resourcePanelPrefab;
	public GameObject resourceIcon;
	public TimerIconPanel timerIcon;
	public TimerText timerText;
	public Button finishButton;

	public event Action onFinishTimerNode;

	private WorldNodeButton _button;
	private Vector3 _dialogWorldPosition;
	private bool _expanded;
	private readonly Dictionary<ResourceType, ResourceRequirementPanel> _resourcePanels = new Dictionary<ResourceType, ResourceRequirementPanel>();

	public bool Expanded
	{
		get { return _expanded; }
		set
		{
			_expanded = value;
			expandedPanel.SetActive(value);
			collapsedPanel.SetActive(!value);
		}
	}

	public override void Init()
	{
		resourcePanelPrefab.gameObject.SetActive(false);
		finishButton.onClick.AddListener(() =>
		{
			if (onFinishTimerNode != null)
			{
				onFinishTimerNode();
			}
		});
		SetTimerFinished(false);
		Expanded = false;
	}

	/// <summary>
	/// An empty button text hides the confirm button, as for habitats, whose bubble opens the
	/// habitat popup instead.
	/// </summary>
	public void Setup(Pool worldPool, WorldNodeButton button, string buttonText, Dictionary<ResourceType, int> costs, Vector3 dialogWorldPosition, bool mirrored)
	{
		_button = button;
		_dialogWorldPosition = dialogWorldPosition;
		confirmButtonText.SetText(buttonText);
		confirmButton.gameObject.SetActive(!string.IsNullOrEmpty(buttonText));
		if (mirrored)
		{
			bubble.pivot = new Vector2(1f - bubble.pivot.x, bubble.pivot.y);
		}
		SetResources(costs);
		FollowNode();
	}

	public bool IsDependingOnButton(WorldNodeButton button)
	{
		return _button == button;
	}

	public void Close()
	{
		CloseScreen();
	}

	public void RemoveAllListeners()
	{
		expandButton.onClick.RemoveAllListeners();
		confirmButton.onClick.RemoveAllListeners();
		onFinishTimerNode = null;
	}

	/// <summary>
	/// True shows the clock and the time left instead of the resource icon and the cost list.
	/// </summary>
	public void SetCollapsedIconsActive(bool timerRunning)
	{
		timerIcon.gameObject.SetActive(timerRunning);
		timerText.gameObject.SetActive(timerRunning);
		resourceIcon.SetActive(!timerRunning);
		resourcesPanel.SetActive(!timerRunning);
	}

	public void SetResources(Dictionary<ResourceType, int> costs)
	{
		foreach (var panel in _resourcePanels.Values)
		{
			Destroy(panel.gameObject);
		}
		_resourcePanels.Clear();

		foreach (var cost in costs)
		{
			var panel = resourcePanelPrefab.CloneInHierarchy();
			panel.showCurrentAmount = !cost.Key.IsCurrencyResource();
			panel.SetupResource(cost.Key.GetAsset(), cost.Value);
			_resourcePanels.Add(cost.Key, panel);
		}
	}

	public void UpdateResource(ResourceType resource, int currentAmount)
	{
		ResourceRequirementPanel panel;
		if (_resourcePanels.TryGetValue(resource, out panel))
		{
			panel.SetCurrentAmount(currentAmount);
		}
	}

	public ResourceRequirementPanel GerRequirementPanel(ResourceType resource)
	{
		ResourceRequirementPanel panel;
		return _resourcePanels.TryGetValue(resource, out panel) ? panel : null;
	}

	/// <summary>
	/// The confirm button looks inactive while the player lacks the items; it stays clickable.
	/// </summary>
	public void SetConfirmActive(bool active)
	{
		confirmButton.image.sprite = active ? activeButtonSprite : inactiveButtonSprite;
	}

	public void UpdateTimer(TimeSpan timeLeft, float progress)
	{
		timerText.timer = timeLeft;
		timerIcon.SetProgress(progress);
	}

	public void SetTimerFinished(bool finished)
	{
		finishButton.gameObject.SetActive(finished);
		timerText.gameObject.SetActive(!finished && timerIcon.gameObject.activeSelf);
	}

	private void LateUpdate()
	{
		FollowNode();
	}

	private void FollowNode()
	{
		var worldCamera = Camera.main;
		if (worldCamera == null || !Pools.meta.hasUIRoot)
		{
			return;
		}

		Vector2 screenPosition = worldCamera.WorldToScreenPoint(_dialogWorldPosition);
		Vector2 localPosition;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)transform, screenPosition, Pools.meta.uIRoot.camera, out localPosition))
		{
			bubble.localPosition = localPosition;
		}
	}
}
