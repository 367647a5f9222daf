/*
 * Holds tutorial settings read from config: node ids that gate or start tutorial steps, and
 * string-keyed dictionaries that attach companion dialogs and overrides to those steps.
 * UnlockBridgeTutorialConfig and FinishBridgeTutorialConfig are the value types of the bridge
 * unlock and bridge finish dictionaries. Each pairs dialogs with the node ids the map focuses on.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class TutorialConfig : IConfig
{
    public string hide_slider_till_node_id;
    public Dictionary<string, string[]> companion_unlock_modifications;
    public Dictionary<string, UnlockBridgeTutorialConfig> bridge_unlock_modifications;
    public Dictionary<string, FinishBridgeTutorialConfig> bridge_finish_modifications;
    public Dictionary<string, CompanionDialog> habitat_unlock_modifications;

    public Dictionary<string, string> mission_start_overrides;
    public Dictionary<string, ResourceType> mission_item_start_overrides;
    public Dictionary<string, CompanionDialog> rewardScreenDialogs;
    public Dictionary<string, CompanionDialog> nodeUnlockDialogs;

    public Dictionary<string, string> unlockCompanionLilliesMotherModifications;
    public Dictionary<string, HabitatUpgradeTutorialConfig> habitat_upgrade_firsttime;

    public string[] autostart_levels;

	public string[] level_stages_unlocks;
	public string excluded_habitat_for_unlock_companion_mission;
}

public class UnlockBridgeTutorialConfig
{
    public CompanionDialog slider_dialog;
    public CompanionDialog map_dialog;
    public string map_dialog_focus_node_id;
}

public class FinishBridgeTutorialConfig
{
    public CompanionDialog discovered_dialog;
    public CompanionDialog rescue_dialog;
    public string map_dialog_focus_node_id;
    public string last_focus_node_id;
}
