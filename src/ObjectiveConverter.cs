/*
 * Chooses the concrete Objective class from the JSON "type" field, matched case-insensitively, so
 * "bringdown" yields a BringDownCollectObjective before its members are filled.
 */
using System;
using Newtonsoft.Json.Linq;

public class ObjectiveConverter : CustomJsonConverter<Objective>
    {
        const string nodeName = "type";

        protected override Objective Create(Type objectType, JObject jObject)
        {
            // Enum.Parse throws on a name that ObjectiveType lacks, and a known value with no case
            // below throws too.
            var type = (ObjectiveType)Enum.Parse(typeof(ObjectiveType), jObject[nodeName].Value<string>(), true);
            switch (type)
            {
                case ObjectiveType.BringDown:
                    return new BringDownCollectObjective();
                case ObjectiveType.Collectables:
                    return new CollectCollectablesObjective();
                case ObjectiveType.None:
                    return new Objective();
                default:
                    throw new Exception("Cannot handle ObjectiveType with value: " + type);
            }
        }
    }
