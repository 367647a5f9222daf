/*
 * Persists cheat mode in player prefs under a key given at construction. Initialize restores the
 * flag from prefs. Adding or removing the cheat mode entity writes 1 or 0 and saves.
 */
using Entitas;
using UnityEngine;

public class SetCheatModeSystem : ISetPool, IInitializeSystem
{
    private readonly string _playerPrefsKey;
    
    private Pool _pool;

    public SetCheatModeSystem(string playerPrefsKey)
    {
        _playerPrefsKey = playerPrefsKey;
    }

    public void Initialize()
    {
        // The handlers are already attached in SetPool, so setting the flag here also writes it
        // back to prefs.
        _pool.isCheatMode = GetCheatModeFlag();
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;

        var cheatModeGroup = pool.GetGroup(MetaMatcher.CheatMode);
        cheatModeGroup.OnEntityAdded += (@group, entity, index, component) => SetCheatModeFlag(true);
        cheatModeGroup.OnEntityRemoved += (@group, entity, index, component) => SetCheatModeFlag(false);
    }

    private void SetCheatModeFlag(bool status)
    {
        PlayerPrefs.SetInt(_playerPrefsKey, BoolToInt(status));
        PlayerPrefs.Save();
    }

    private bool GetCheatModeFlag()
    {
        // A missing key defaults to 0, which means off; only exactly 1 counts as on.
        return IntToBool(PlayerPrefs.GetInt(_playerPrefsKey, 0));
    }

    private int BoolToInt(bool b)
    {
        return b ? 1 : 0;
    }

    private bool IntToBool(int i)
    {
        return i == 1;
    }
}
