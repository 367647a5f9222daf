/*
 * Holds the daily wheel settings filled from config, including the reward list and the index of
 * the reward given on introduction.
 */
using System.Collections.Generic;

public class DailyWheelConfig : IConfig
{
    public int recharge_time;
    public List<DailyWheelReward> rewards;

    public int introduction_reward;

    /// <summary>
    /// Returns null and leaves rewardId unchanged when the index is outside rewards; with 4
    /// rewards, only indexes 0 to 3 pass.
    /// </summary>
    public DailyWheelReward GetIntroductionReward(ref int rewardId)
    {
        if (introduction_reward < 0 || introduction_reward > rewards.Count - 1)
        {
            NLog.Log.Warn("Daily Wheel Tutorial reward is out of range! rewardID:" + introduction_reward);
            return null;
        }

        rewardId = introduction_reward;
        return rewards[introduction_reward];
    }
}
