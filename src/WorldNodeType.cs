/*
 * Kinds of world map node, which JSON writes and reads by member name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[JsonConverter(typeof(StringEnumConverter))]
public enum WorldNodeType
{
	LevelNode,
	CompanionNode,
	HabitatNode,
	BridgeNode,
	ExitNode
}
