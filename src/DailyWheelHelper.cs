/*
 * Holds shared daily wheel logic: the icon path for each reward type, a weighted random reward
 * pick, and spin timing read from the local player state through the meta pool. The wheel
 * controller and the world-map button both use these helpers.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using DailyWheel;

public static class DailyWheelHelper
{
	public static Dictionary<DailyWheelRewardType, string> typeIconMap =	new Dictionary<DailyWheelRewardType, string>(){
		{ DailyWheelRewardType.Coins, "assets/assetbundlesources/common/sprites_icons/iconcurrency.png" },
		{ DailyWheelRewardType.ExtraMove, "assets/assetbundlesources/common/sprites_icons/ui_icon_bonus_extramoves.png" },
		{ DailyWheelRewardType.FullLivesRefill, "assets/assetbundlesources/common/sprites_icons/ui_icon_bonus_lives.png" },
		{ DailyWheelRewardType.UnlimitedLives, "assets/assetbundlesources/common/sprites_icons/ui_icon_bonus_unlimitedlives.png" }
	};

	/// <summary>
	/// Adds up the rewards' probabilities in order until the sum reaches a random value between 0
	/// and 1; e.g. weights 0.5, 0.3 and 0.2 with a value of 0.6 pick index 1. A full-lives refill
	/// for a player whose lives are full is swapped for the reward at its option index. Returns
	/// null if the weights sum to less than the value.
	/// </summary>
	public static DailyWheelReward GetReward(ref int rewardId)
	{
		var rewards = ConfigService.GetConfig<DailyWheelConfig>().rewards;
		var spin = Random.Range (0, 1f);
		var currentHigherProb = 0f;
		DailyWheelReward reward = null;
		for (var i = 0; i < rewards.Count; i++) {
			currentHigherProb += rewards [i].probability;
			if (spin <= currentHigherProb) {
				// never give lives to a player with full count
				if(rewards[i].type == DailyWheelRewardType.FullLivesRefill && Pools.meta.lives.isFull)
				{
					Debug.Log("SKIP Lives Refill because its full");
					i = rewards[i].option;
				}

				rewardId = i;
				reward = rewards[i];
				break;
			}
		}

		return reward;
	}

	public static bool CanSpin()
	{
		var metaContext = Pools.meta;
		var localPlayerState = metaContext.playerStateService.instance.GetPlayerState().GetLocalPlayerState();
		// The next-spin time must be strictly earlier than server time; the result is false while
		// server time is unknown.
		return metaContext.hasServerTime && localPlayerState.nextDailySpinAt < metaContext.serverTime.time;
	}

	public static System.DateTime GetNextSpinTimestamp()
	{
		var metaContext = Pools.meta;
		var playerState = metaContext.playerStateService.instance.GetPlayerState();
		var localPlayerState = playerState.GetLocalPlayerState();
		return localPlayerState.nextDailySpinAt;
	}
}

public class DailyWheelReward
{
	public DailyWheelRewardType type;
	public float amount;
	public float probability;
	public string icon;
	public int option = -1;
}
