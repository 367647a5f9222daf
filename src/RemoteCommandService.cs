/*
 * Loads remote commands from the player's command bucket in the key-value store, runs the pending
 * ones and writes the list back. ReadRemoteCommands starts an async read whose result is handled
 * on the main thread. That handler replaces the static command list and sets the NewRemoteCommands
 * flag when any command lacks completed_at. ApplyRemoteCommands then runs each pending command
 * through one shared handler, saves the updated list and saves the player state.
 * ApplyRemoteCommands does nothing until a read has filled the list.
 */
using System.Collections.Generic;
using System.Linq;
using Promises;
using Alsanor.Foundation.Json;
using Alsanor.Services.Authentication;
using Alsanor.Services.ErrorAnalytics;
using Alsanor.Services.KeyValueStore;
using Alsanor.Services.Core.Data;
using Entitas;

public static class RemoteCommandService
{
    private const string COMMAND_BUCKET_NAME = "command";

    private static List<RemoteCommand> _commands;
    private static RemoteCommandHandler _commandHandler;

    static RemoteCommandService()
    {
        _commandHandler = new RemoteCommandHandler();
    }

    /// <summary>
    /// Reads the sbs-commands and and stores them in the RemoteCommandService
    /// </summary>
    public static void ReadRemoteCommands()
    {
        // No new read starts while commands from an earlier read are flagged as new.
        if (Pools.meta.hasNewRemoteCommands)
        {
            return;
        }
        UserContext context = Alsanor.Services.SBS.Authentication.GetUserContext();

        
		var promise = Alsanor.Services.SBS.KeyValueStore
		    .ReadFromBucketAsync(COMMAND_BUCKET_NAME, null, -1)
		    .QueueOnMainThread(UpdateCommands, HandleKVStoreReadFailure, null);

    }

    /// <summary>
    /// Applies the stored RemoteCommands if they have not been applied before and saves the results to sbs
    /// </summary>
    public static void ApplyRemoteCommands()
    {
        // Returns early before the first successful read or when the bucket held no commands.
        if (_commands.IsNullOrEmptyEnumerable())
        {
            return;
        }

        foreach (RemoteCommand command in _commands)
        {
            // Only commands without completed_at run. The handler stamps completed_at on success
            // and failure alike, so each command runs at most once per saved list.
            if (command.completed_at == null)
            {
                _commandHandler.ApplyRemoteCommand(command, Pools.meta);
            }
        }

        // The list is written back even when every command was already complete.
        SaveCommands();
        if (Pools.meta.hasPlayerStateService)
        {
            Pools.meta.playerStateService.instance.SavePlayerState();
        }
    }

    private static void UpdateCommands(SbsReadResult result)
    {
        // An empty or missing bucket leaves the previously read list in place.
        if (result.Data == null || result.Data.Data == null)
        {
            return;
        }

        _commands = JSON.Deserialize<List<RemoteCommand>>(result.Data.Data);

        bool containsNewCommands = _commands.Any(cmd => cmd.completed_at == null);
        if (containsNewCommands)
        {
            Pools.meta.hasNewRemoteCommands = true;
        }
    }

    private static void SaveCommands()
    {
        string json = JSON.Serialize(_commands, false, 1, ' ');

        var promise = Alsanor.Services.SBS.KeyValueStore
            .WriteJsonToBucketAsync(COMMAND_BUCKET_NAME, json, RemoteCommand.FORMAT_VERSION, CommandMergeHandler)
            .QueueOnMainThread(HandleKVStoreWriteSuccess, HandleKVStoreWriteFail, null);
    }

    private static void HandleKVStoreReadFailure(System.Exception error)
    {
        var errorInfo = new Dictionary<string, object>();
        errorInfo["error"] = error.ToString();
        Alsanor.Services.ErrorAnalytics.Log.Warning("RemoteCommand problem", "Unable to read from command bucket", errorInfo);
    }

    /// <summary>
    /// Returns the local data and ignores the server copy, so this write replaces whatever the
    /// server holds.
    /// </summary>
    private static ISbsData CommandMergeHandler(ISbsData mydata, ISbsData serverdata)
    {
        return mydata;
    }

    private static void HandleKVStoreWriteFail(System.Exception error)
    {
        NLog.Log.Warn(error.Message);
    }

    private static void HandleKVStoreWriteSuccess(SbsWriteResult result)
    {

    }
}
