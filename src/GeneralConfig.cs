/// <summary>
/// Holds general settings filled from config; both payment flags start as true, so they stay on
/// unless the config sets them.
/// </summary>
public class GeneralConfig : IConfig
{
    public bool force_update;
    public int economy_version;
    public int level_version;
    public string app_store_link;
    public string google_play_store_link;

    public bool payment_enabled_ios = true;
    public bool payment_enabled_android = true;
    public float dollar_amount_for_vip;

    public float companionBubbleAutoShownTime;
    public float companionBubbleTapShownTime;
}
