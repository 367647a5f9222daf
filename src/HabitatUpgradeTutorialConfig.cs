/*
 * Plain data record pairing a habitat id with two companion dialogs, one for when the player has
 * enough coins and one for when coins are missing.
 */
using Alsanor.Coroutines;
using Alsanor.Services.Configs;
public class HabitatUpgradeTutorialConfig
{
	public string habitat_id;

	public CompanionDialog enough_coins_lines;

	public CompanionDialog missing_coins_lines;
}
