/*
 * Upgrades the JSON of the server-synchronized player state from format 0 to 1 by rewriting its
 * crossWorldMissions array. Each V0 mission type is looked up in a fixed table. Mapped types are
 * copied with their type number replaced by the V1 value. Two unlock types are dropped, and types
 * missing from the table are dropped with a warning. Format 1 is passed through unchanged, and
 * anything above 1 is rejected with null output.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// A migration action that carries the V1 type a mission should be rewritten to.
/// </summary>
struct MigrateToNewMissionType : IMissionTypeMigrationAction
{
	public MissionType newMissionType;

	public MigrateToNewMissionType(MissionType newMissionType)
	{
		this.newMissionType = newMissionType;
	}
}

static class MissionTypeMigration
{
	public static void MigrateMission(JObject oldMission, JArray newContainer, IMissionTypeMigrationAction action)
	{
		// Removal appends nothing, so the mission is left out of the new array.
		if (action is RemoveMissionType)
		{
			return;
		}

		if (action is MigrateToNewMissionType)
		{
			var migrateToNewMissionType = (MigrateToNewMissionType) action;
			var newMission = JObject.FromObject(oldMission);
			// Only the type field changes. It is stored as the integer value of the V1 enum, and
			// the other fields are carried over.
			newMission["type"] = (int) migrateToNewMissionType.newMissionType;
			newContainer.Add(newMission);
			return;
		}

		// Any other action type is logged, and that mission is also left out.
		NLog.Log.Error("Unable to handle migration action: " + action.GetType());
	}
}

public class SynchronizedPlayerStateMigration : IPlayerStateMigration
{
	/// <summary>
	/// UnlockHabitatNode and UnlockExitNode map to removal, and the other six keep their name in
	/// the V1 enum.
	/// </summary>
	Dictionary<MissionType_V0, IMissionTypeMigrationAction> _missionTypeMapping = new Dictionary<MissionType_V0, IMissionTypeMigrationAction>
	{
		{ MissionType_V0.FinishBridgeNode, new MigrateToNewMissionType(MissionType.FinishBridgeNode) },
		{ MissionType_V0.FinishCompanionNode, new MigrateToNewMissionType(MissionType.FinishCompanionNode) },
		{ MissionType_V0.FinishExitNode, new MigrateToNewMissionType(MissionType.FinishExitNode) },
		{ MissionType_V0.FinishHabitatNode, new MigrateToNewMissionType(MissionType.FinishHabitatNode) },
		{ MissionType_V0.UnlockCompanionNode, new MigrateToNewMissionType(MissionType.UnlockCompanionNode) },
		{ MissionType_V0.WinLevelNodesWithResource, new MigrateToNewMissionType(MissionType.WinLevelNodesWithResource) },
		{ MissionType_V0.UnlockHabitatNode, new RemoveMissionType() },
		{ MissionType_V0.UnlockExitNode, new RemoveMissionType() }
	};

	public PlayerStateMigrationResult MigrateIfNeeded(string oldData, int formatVersion, out string newData)
	{
		// quick version check
		if (formatVersion == 1)
		{
			newData = oldData;
			return PlayerStateMigrationResult.NoChange;
		}
		if (formatVersion > 1)
		{
			newData = null;
			return PlayerStateMigrationResult.UnableToMigrateBecauseVersionIsTooNew;
		}

		// Reached for every version below 1, including negative ones. The whole document is parsed
		// as a JObject so that only the missions array is touched.
		var deserialized = (JObject) JsonConvert.DeserializeObject(oldData);
		var migrated = MigrateFromV0ToV1(deserialized);
		newData = JsonConvert.SerializeObject(migrated);

		return PlayerStateMigrationResult.MigratedOlderVersion;
	}

	JObject MigrateFromV0ToV1(JObject deserialized)
	{
		// The cast expects crossWorldMissions to be present and to be an array.
		var oldMissions = (JArray) deserialized.GetValue("crossWorldMissions");
		var newMissions = new JArray();

		foreach (JObject oldMission in oldMissions)
		{
			// The stored integer is reinterpreted as a V0 enum value before the lookup.
			var type = (MissionType_V0) (int) oldMission.GetValue("type");

			if (!_missionTypeMapping.ContainsKey(type))
			{
				NLog.Log.Warn("No explicit migration action set for V0 mission type: " + type);
				continue;
			}

			var action = _missionTypeMapping[type];
			MissionTypeMigration.MigrateMission(oldMission, newMissions, action);
		}

		// The old array is replaced wholesale, and surviving missions keep their original order.
		deserialized["crossWorldMissions"] = newMissions;

		return deserialized;
	}
}
