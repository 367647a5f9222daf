/*
 * Marks a part of the player state that is stored on its own: the local part, kept on this device
 * only, and the synchronized part, kept in step with the server.
 */
public interface IPartialPlayerState
{
}
