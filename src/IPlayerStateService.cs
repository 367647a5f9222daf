/// <summary>
/// Player state access: initialise, get, save, reset, and sync.
/// </summary>
public interface IPlayerStateService
{
    void Init();
	void SavePlayerState();
	PlayerState GetPlayerState();
	void ResetPlayerState();
	void SyncDataWithSBS();
}
