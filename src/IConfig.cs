/*
 * Marks a config type that ConfigService serves: it is deserialized from the JSON config of its
 * registered name and cached by type.
 */
public interface IConfig
{
}
