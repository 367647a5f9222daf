/*
 * Lists the tutorial steps, and makes JSON read and write them by name. Renaming a member
 * therefore breaks reading data saved under the old name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[JsonConverter(typeof(StringEnumConverter))]
public enum TutorialSteps
{
	map_intro,
	matching,
	goo_invasion,
	companion_gem,
	color_remover,
	bridge_0,
	bridge_1,
	bomb,
	blank,
	help_companion_0,
	help_companion_1,
	digging,
	bringdown,
	habitat
}
