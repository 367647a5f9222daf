/// <summary>
/// Migrates saved player data by format version and returns a migration result.
/// </summary>
public interface IPlayerStateMigration
{
    PlayerStateMigrationResult MigrateIfNeeded(string originalData, int formatVersion, out string migratedData);
}
