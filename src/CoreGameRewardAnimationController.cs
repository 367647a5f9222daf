/*
 * Short-lived screen that shows a reward's sprite at the on-screen spot of a world position. It
 * plays that reward's collect sound and the spawn animation, then closes itself. ShowReward must
 * run first, because the coroutine reads the stored reward type.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CoreGameRewardAnimationController : UIScreen
{
	public Image rewardImage;
	public RectTransform floatingPanel;
	public Animation spawnAnimation;

	ResourceType _reward;

	public void ShowReward(ResourceType reward, Vector2 worldPosition)
	{
		_reward = reward;

		// Converts screen pixels to this canvas's units. A 1920-pixel-high screen over a
		// 960-unit-high rect gives a ratio of 2, which halves the screen point.
		float ratio = Screen.height / GetComponent<RectTransform>().rect.height;

		Vector3 newPosition = (Vector3)worldPosition;
		newPosition = Camera.main.WorldToScreenPoint(newPosition) / ratio;

		floatingPanel.anchoredPosition = newPosition;
		rewardImage.sprite = reward.GetAsset();

		StartCoroutine(AnimationRoutine());
	}

	IEnumerator AnimationRoutine()
	{
		SoundEffectName sound = GetSoundForReward(_reward);
		Pools.meta.AddSoundEffect(sound);

		spawnAnimation.Play();
		// Checks once per frame until the animation stops, and only then closes the screen.
		while(spawnAnimation.isPlaying)
		{
			yield return null;
		}

		CloseScreen();
	}

	SoundEffectName GetSoundForReward(ResourceType reward)
	{
		// Reward types not listed below keep None.
		SoundEffectName sound = SoundEffectName.None;
		switch (reward)
		{
			case ResourceType.Currency:
				sound = SoundEffectName.CollectCoins;
				break;
			case ResourceType.Resource1:
				sound = SoundEffectName.CollectWood;
				break;
			case ResourceType.Resource2:
				sound = SoundEffectName.CollectStone;
				break;
			case ResourceType.ItemC1:
			case ResourceType.ItemC2:
			case ResourceType.ItemC3:
			case ResourceType.ItemC4:
			case ResourceType.ItemC5:
			case ResourceType.ItemH1:
			case ResourceType.ItemH2:
			case ResourceType.ItemH3:
			case ResourceType.ItemH4:
			case ResourceType.ItemH5:
				sound = SoundEffectName.CollectItem;
				break;
		}
		return sound;
	}
}
