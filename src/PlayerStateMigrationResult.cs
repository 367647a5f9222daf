/// <summary>
/// Migration outcome: unchanged, migrated from an older version, or a version too new to migrate.
/// </summary>
public enum PlayerStateMigrationResult
{
    NoChange,
    MigratedOlderVersion,
    UnableToMigrateBecauseVersionIsTooNew
}
