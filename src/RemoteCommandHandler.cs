/*
 * Runs a single remote command against the meta pool and records the outcome on the command
 * itself. ApplyRemoteCommand dispatches on Type to one Apply method per command. Each of these
 * checks its arguments through the CheckSingle helpers, changes player state or pool components,
 * and ends in CommandApplicationSucceeded or CommandApplicationFailed. Both of those stamp
 * completed_at, success and result. An exception thrown while applying is caught and recorded as a
 * failure, so one bad command does not stop the caller's loop over the rest.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Alsanor.Services.ErrorAnalytics;
using System.Linq;
using UnityEngine;

public class RemoteCommandHandler
{
    public void ApplyRemoteCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        // The type and arguments are logged as a breadcrumb and to the console before anything
        // runs, so a later failure has context.
        ErrorAnalytics.AddBreadcrumb(
            "Execute Remote Command: " + command.Type + ", args: " + string.Join(", ", command.args.Select(a => a.ToString()).ToArray()));
        NLog.Log.Info("<color=orange>[RemoteCommand]</color>: Execute Remote Command: " + command.Type + ", args: " + string.Join(", ", command.args.Select(a => a.ToString()).ToArray()));

        try
        {
            // Unknown, and any type without a case, falls to default and is recorded as failed.
            switch (command.Type)
            {
                case RemoteCommand.CommandType.SetResources:
                    ApplySetResourceCommand(command, metaPool);
                    break;

                case RemoteCommand.CommandType.AddResources:
                    ApplyAddResourceCommand(command, metaPool);
                    break;

                case RemoteCommand.CommandType.SetLives:
                    ApplySetLivesCommand(command, metaPool);
                    break;

                case RemoteCommand.CommandType.AddLives:
                    ApplyAddLivesCommand(command, metaPool);
                    break;

                case RemoteCommand.CommandType.UnlockUntilLevel:
                    ApplyUnlockUntilLevelCommand(command, metaPool);
                    break;

                case RemoteCommand.CommandType.UnlockUntilWorld:
                    ApplyUnlockUntilWorldCommand(command, metaPool);
                    break;

                case RemoteCommand.CommandType.UnlockCompanion:
                    ApplyUnlockCompanionCommand(command, metaPool);
                    break;

                case RemoteCommand.CommandType.RecalculateResources:
                    ApplyRecalculateResourcesCommand(command, metaPool);
                    break;

                case RemoteCommand.CommandType.ResetPlayerProgress:
                    ApplyResetPlayerProgressCommand(command, metaPool);
                    break;
                case RemoteCommand.CommandType.AddMoves:
                    ApplyAddMovesCommand(command, metaPool);
                    break;
                default:
                    CommandApplicationFailed(command, "Unknown command type!");
                    break;
            }
        }
        catch (Exception error)
        {
            // Changes made before the exception are not undone; the command is only marked failed,
            // with the exception text as its result.
            CommandApplicationFailed(command, error.ToString());
        }
    }

    private void ApplySetResourceCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        if (!CheckSingleObjectArg(command))
        {
            return;
        }

        // Set replaces each listed resource with the command's value: a resource at 50 with 20 in
        // the command becomes 20.
        UpdateResources(command, metaPool, (originalValue, commandValue) => { return commandValue; });
    }


    private void ApplyAddResourceCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        if (!CheckSingleObjectArg(command))
        {
            return;
        }

        // Add sums the two values: 50 and 20 give 70, and a negative value subtracts.
        UpdateResources(command, metaPool, (originalValue, commandValue) => { return originalValue + commandValue; });
    }

    private void ApplySetLivesCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        // The first argument must be exactly a long; an int, a double or a string fails the check.
        if (!CheckSingleValueArg(command, typeof(long)))
        {
            return;
        }

        long newLivesValue = (long)command.args[0];
        // Convert.ToInt32 throws OverflowException outside int range, and the dispatcher records
        // that as a failure.
        metaPool.SetLivesValue(Convert.ToInt32(newLivesValue));

        CommandApplicationSucceeded(command);
    }

    private void ApplyAddLivesCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        if (!CheckSingleValueArg(command, typeof(long)))
        {
            return;
        }
        long newLivesValue = (long)command.args[0];
        metaPool.AddLivesDelta(Convert.ToInt32(newLivesValue));

        CommandApplicationSucceeded(command);
    }

    private void ApplyUnlockUntilLevelCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        if (!CheckSingleValueArg(command, typeof(string)))
        {
            return;
        }

        var levelNodeId = command.args[0] as string;

        WorldUnlocksConfig unlocksConfig = ConfigService.GetConfig<WorldUnlocksConfig>();
        PlayerState playerState = metaPool.playerStateService.instance.GetPlayerState();

        var worldsProgressHelper = new WorldsProgressHelper(metaPool, unlocksConfig, playerState);
        // Only the level unlock is applied; unlike the world and companion commands, economy
        // values and pool resources are not recalculated afterwards.
        worldsProgressHelper.UnlockLevel(levelNodeId);

        CommandApplicationSucceeded(command);
    }

    private void ApplyUnlockUntilWorldCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        if (!CheckSingleValueArg(command, typeof(string)))
        {
            return;
        }

        var worldNodeId = command.args[0] as string;

        WorldUnlocksConfig unlocksConfig = ConfigService.GetConfig<WorldUnlocksConfig>();
        PlayerState playerState = metaPool.playerStateService.instance.GetPlayerState();

        var worldsProgressHelper = new WorldsProgressHelper(metaPool, unlocksConfig, playerState);
        worldsProgressHelper.UnlockWorld(worldNodeId);

        string[] allWorldNodeIds = ConfigService.GetConfig<WorldUnlocksConfig>().GetAvailableWorlds(false);
        int economyVersion = ConfigService.GetConfig<GeneralConfig>().economy_version;

        // Economy values are recomputed over all worlds at the configured economy version. The
        // result is pushed into the pool so its resources match the player state.
        WorldsProgressHelper.RecalculateEconomyValues(playerState, allWorldNodeIds, economyVersion);
        metaPool.ReplaceResources(playerState.resources);

        CommandApplicationSucceeded(command);
    }

    private void ApplyUnlockCompanionCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        if (!CheckSingleValueArg(command, typeof(string)))
        {
            return;
        }

        // Enum.Parse is case-sensitive and throws on a name that is not a CompanionType member;
        // the dispatcher turns that into a failed command.
        var companionType = (CompanionType)Enum.Parse(typeof(CompanionType), command.args[0] as string);
        string companionNodeId = companionType.ToCompanionNodeId();
        PlayerState playerState = metaPool.playerStateService.instance.GetPlayerState();

        // An existing entry is moved to Finished through TrySetNodeState; otherwise a new entry
        // starts as Finished. Repeating the command therefore never adds a duplicate key.
        if (playerState.companionNodeStates.ContainsKey(companionNodeId))
        {
            playerState.companionNodeStates[companionNodeId].TrySetNodeState(TimerNodeState.States.Finished);
        }
        else
        {
            playerState.companionNodeStates.Add(
                companionNodeId,
                new TimerNodeState { current = TimerNodeState.States.Finished }
            );
        }
        metaPool.AddCompanion(companionType);

        string[] allWorldNodeIds = ConfigService.GetConfig<WorldUnlocksConfig>().GetAvailableWorlds(false);
        int economyVersion = ConfigService.GetConfig<GeneralConfig>().economy_version;

        WorldsProgressHelper.RecalculateEconomyValues(playerState, allWorldNodeIds, economyVersion);
        metaPool.ReplaceResources(playerState.resources);

        CommandApplicationSucceeded(command);
    }

    private void ApplyRecalculateResourcesCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        // Takes no arguments; any args present are ignored.
        ErrorAnalytics.AddBreadcrumb("Recalculcate economy values");

        PlayerState playerState = metaPool.playerStateService.instance.GetPlayerState();
        string[] allWorldNodeIds = ConfigService.GetConfig<WorldUnlocksConfig>().GetAvailableWorlds(false);
        int economyVersion = ConfigService.GetConfig<GeneralConfig>().economy_version;

        WorldsProgressHelper.RecalculateEconomyValues(playerState, allWorldNodeIds, economyVersion);
        metaPool.ReplaceResources(playerState.resources);

        CommandApplicationSucceeded(command);
    }

    private void ApplyResetPlayerProgressCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        if (!CheckSingleValueArg(command, typeof(string)))
        {
            return;
        }

        var sbsId = command.args[0] as string;
        // The argument must equal the signed-in user's id. Otherwise the exception reaches the
        // dispatcher, and the command fails with nothing reset.
        if (sbsId != Alsanor.Services.SBS.Authentication.GetUserContext().user_id)
        {
            throw new Exception("Invalid sbs id for resetting the playerState");
        }

        metaPool.playerStateService.instance.ResetPlayerState();
        // This destroys the entity holding the player-state service. After that,
        // ApplyRemoteCommands' hasPlayerStateService check no longer passes, so the player state
        // is not saved again after this command.
        Pools.meta.DestroyEntity(Pools.meta.playerStateServiceEntity);

        CommandApplicationSucceeded(command);
        Application.Quit();
    }


    private void ApplyAddMovesCommand(RemoteCommand command, Entitas.Pool metaPool)
    {
        if (!CheckSingleValueArg(command, typeof(long)))
        {
            return;
        }

        // An unchecked cast: a value beyond int range wraps instead of throwing, unlike the
        // Convert.ToInt32 used for lives.
        var exatraMoves = (long)command.args[0];
        metaPool.playerStateService.instance.GetPlayerState().additionalMoves += (int)exatraMoves;

        CommandApplicationSucceeded(command);
    }

    #region helper

    /// <summary>
    /// Requires at least one argument whose runtime type is exactly expectedType; a subclass or
    /// another numeric type fails. A null first argument throws in GetType, which the dispatcher
    /// records as a failure.
    /// </summary>
    private bool CheckSingleValueArg(RemoteCommand command, System.Type expectedType)
    {
        if (!CheckSingleArg(command))
        {
            return false;
        }

        System.Type actualType = command.args[0].GetType();
        if (actualType != expectedType)
        {
            CommandApplicationFailed(command, string.Format("Expected {0} as argument, but got {1}", expectedType, actualType));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Resource commands take a JSON object whose keys are ResourceType names.
    /// </summary>
    private bool CheckSingleObjectArg(RemoteCommand command)
    {
        if (!CheckSingleArg(command))
        {
            return false;
        }

        if (!(command.args[0] is JObject))
        {
            CommandApplicationFailed(command, "Expected a json-object as argument");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only the lower bound is checked, so arguments after the first are ignored.
    /// </summary>
    private bool CheckSingleArg(RemoteCommand command)
    {
        if (command.args.Length < 1)
        {
            CommandApplicationFailed(command, "Expected 1 argument");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Works on a copy of the pool's resource dictionary and replaces the component once, after the
    /// loop. Only keys that exactly match a ResourceType name are applied, and other keys are
    /// ignored. GetNewValue receives the current value and the command value. A resource type
    /// absent from the pool's dictionary throws KeyNotFoundException when it is read.
    /// </summary>
    private void UpdateResources(RemoteCommand command, Entitas.Pool metaPool, System.Func<int, int, int> GetNewValue)
    {
        var resources = command.args[0] as JObject;
        var metaResources = new Dictionary<ResourceType, int>(metaPool.resources.dict);

        foreach (ResourceType resourceType in Enum.GetValues(typeof(ResourceType)))
        {
            if (resources[resourceType.ToString()] != null)
            {
                // The cast throws if the token cannot convert to int; because the loop has not
                // finished, the pool's resources stay untouched.
                var resource = (int)resources[resourceType.ToString()];
                metaResources[resourceType] = GetNewValue.Invoke(metaResources[resourceType], resource);
            }
        }
        metaPool.ReplaceResources(metaResources);
        CommandApplicationSucceeded(command);
    }

    private void CommandApplicationFailed(RemoteCommand command, string result)
    {
        var errorInfo = new Dictionary<string, object>();
        errorInfo["command"] = command;
        errorInfo["failureReason"] = result;
        Log.Error("Remote command issue", "Unable to apply remote command", errorInfo);

        // Failed commands are also stamped with completed_at, so later runs skip them just like
        // succeeded ones.
        command.completed_at = DateTime.Now.ToUnixTimeStamp();
        command.success = false;
        command.result = result;
    }
    private void CommandApplicationSucceeded(RemoteCommand command)
    {
        command.completed_at = DateTime.Now.ToUnixTimeStamp();

        command.success = true;
        // An empty result marks success; failures carry the reason text instead.
        command.result = string.Empty;
    }
    #endregion
}
