/// <summary>
/// Compares a stored local-state format version with LocalPlayerState.FORMATVERSION. Newer versions
/// are rejected with null data. Versions below 1 go through a V0-to-V1 step that returns the text
/// unchanged. Anything else is passed through as is.
/// </summary>
public class LocalPlayerStateMigration : IPlayerStateMigration
{
	public PlayerStateMigrationResult MigrateIfNeeded(string oldData, int formatVersion, out string newData)
	{
		// quick version check
		if (formatVersion > LocalPlayerState.FORMATVERSION)
		{
			newData = null;
			return PlayerStateMigrationResult.UnableToMigrateBecauseVersionIsTooNew;
		}

		if (formatVersion < 1)
		{
			newData = MigrateFromV0ToV1(oldData);
			return PlayerStateMigrationResult.MigratedOlderVersion;
		}
		else
		{
			newData = oldData;
			return PlayerStateMigrationResult.NoChange;
		}
	}

	string MigrateFromV0ToV1(string oldData)
	{
		return oldData;
	}
}
