/*
 * Picks the concrete world node class to create during JSON deserialization, based on the "type"
 * property of the node's JSON object.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class WorldNodeConverter : CustomJsonConverter<IWorldNode>
{
	private const string NODE_NAME = "type";

    protected override IWorldNode Create(Type objectType, JObject jObject)
    {
        // Enum.Parse is case-sensitive and throws for names that are not WorldNodeType members.
        WorldNodeType type = (WorldNodeType)Enum.Parse(typeof(WorldNodeType), jObject[NODE_NAME].Value<string>());

        switch (type)
		{
            case WorldNodeType.LevelNode: return new LevelNode();
            case WorldNodeType.CompanionNode: return new CompanionNode();
            case WorldNodeType.HabitatNode: return new HabitatNode();
            case WorldNodeType.BridgeNode: return new BridgeNode();
            case WorldNodeType.ExitNode: return new ExitNode();

            // This is reached for parsed values that have no case above, such as undefined numeric
            // strings.
            default:
                throw new Exception("Cannot handle ObjectiveType with value: " + type);
        }
    }
}
