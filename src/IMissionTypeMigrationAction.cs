/*
 * What the player state migration does with a saved mission of an old mission type: move it to a
 * new type (MigrateToNewMissionType) or drop it (RemoveMissionType).
 */
interface IMissionTypeMigrationAction
{
}

/// <summary>
/// Drops missions of a type that no longer exists; MissionTypeMigration leaves them out of the
/// migrated list.
/// </summary>
struct RemoveMissionType : IMissionTypeMigrationAction
{
}
