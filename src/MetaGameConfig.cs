/*
 * Holds meta-game settings filled from config, such as lives, extra moves and two timer tiers. The
 * extension method prices a remaining time span from those tiers.
 */
using System.Collections.Generic;
using UnityEngine;

public class MetaGameConfig : IConfig
{
    public int max_lives;
    public float live_refill_time;
    public int live_refill_price;

    public int extra_moves_price;
    public int extra_moves_amount;

    public int macro_timer_interval;
    public int macro_timer_price;
    public int micro_timer_interval;
    public int micro_timer_price;

	public bool show_level_feedback_popup;
    public string[] level_node_ids_without_won_screen;
    public List<string> level_node_ids_without_quit_button;
    public List<string> level_node_ids_without_objective_screen;
    public string play_button_unlock_level_node_id;
    public string daily_wheel_unlock_level;
}

public static class MetaGameConfigExtetnsion
{
    /// <summary>
    /// Charges whole macro intervals at full price, then charges the remainder in whole micro
    /// intervals, capped at one macro price. Integer division truncates, and a zero interval
    /// throws. With a macro tier of 3600 s at 10, a micro tier of 600 s at 3 and 5000 s: 5000/3600
    /// = 1 gives 10; the remainder 1400/600 = 2 gives 6; min(10, 6) = 6; the total is 16.
    /// </summary>
    public static int GetTimerPrice(this MetaGameConfig config, int seconds)
    {
        return seconds / config.macro_timer_interval * config.macro_timer_price +
            Mathf.Min(config.macro_timer_price, seconds % config.macro_timer_interval / config.micro_timer_interval * config.micro_timer_price);
    }
}
