/*
 * Daily wheel rewards: a lives refill, coins, an extra move, or unlimited lives.
 */
namespace DailyWheel {
    public enum DailyWheelRewardType {
        FullLivesRefill,
        Coins,
        ExtraMove,
        UnlimitedLives
    }
}
