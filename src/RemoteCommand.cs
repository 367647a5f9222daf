/*
 * Describes one remote command as it is read from and written back to the key-value store: a name
 * with arguments, plus response fields the handler fills in after the command runs. Setting name
 * resolves the command's type through a fixed table from the Names strings to CommandType. Type is
 * marked JsonIgnore, so it comes from name rather than from stored data.
 */
using System.Collections.Generic;
using Alsanor.Foundation.Json;
using Alsanor.Services.ErrorAnalytics;

public class RemoteCommand
{
    /// <summary>
    /// Format of the RemoteCommands sbs-data
    /// </summary>
    public static int FORMAT_VERSION = 0;

    public class Names
    {
        public static string SET_RESOURCES = "SetResources";
        public static string ADD_RESOURCES = "AddResources";
        public static string SET_LIVES = "SetLives";
        public static string ADD_LIVES = "AddLives";
        public static string UNLOCK_UNTIL_LEVEL = "UnlockUntilLevel";
        public static string UNLOCK_UNTIL_WORLD = "UnlockUntilWorld";
        public static string UNLOCK_COMPANION = "UnlockCompanion";
        public static string RECALCULATE_RESOURCES = "RecalculateResources";
        public static string RESET_PLAYER_PROGRESS = "ResetPlayerProgress";
        public static string ADD_MOVES = "AddMoves";
        
    }

    /// <summary>
    /// Unknown is the type given to any name missing from the lookup table.
    /// </summary>
    public enum CommandType
    {
        Unknown,
        SetResources,
        AddResources,
        SetLives,
        AddLives,
        UnlockUntilLevel,
        UnlockUntilWorld,
        UnlockCompanion,
        RecalculateResources,
        ResetPlayerProgress,
        AddMoves
    }

    /// <summary>
    /// Each Names string maps to the CommandType of the same name. A command added to Names and
    /// CommandType also needs an entry here, or it resolves to Unknown.
    /// </summary>
    private static Dictionary<string, CommandType> _commandNameToTypeMapping =
        new Dictionary<string, CommandType>()
        {
            { RemoteCommand.Names.SET_RESOURCES, CommandType.SetResources},
            { RemoteCommand.Names.ADD_RESOURCES, CommandType.AddResources},
            { RemoteCommand.Names.SET_LIVES, CommandType.SetLives},
            { RemoteCommand.Names.ADD_LIVES, CommandType.AddLives},
            { RemoteCommand.Names.UNLOCK_UNTIL_LEVEL, CommandType.UnlockUntilLevel},
            { RemoteCommand.Names.UNLOCK_UNTIL_WORLD, CommandType.UnlockUntilWorld},
            { RemoteCommand.Names.UNLOCK_COMPANION, CommandType.UnlockCompanion},
            { RemoteCommand.Names.RECALCULATE_RESOURCES, CommandType.RecalculateResources},
            { RemoteCommand.Names.RESET_PLAYER_PROGRESS, CommandType.ResetPlayerProgress},
            { RemoteCommand.Names.ADD_MOVES, CommandType.AddMoves }
        };

    private string _name;
    public string name
    {
        get { return _name; }
        set
        {
            _name = value;
            // Resolving on every assignment keeps Type in step with the current name.
            UpdateCommandType();
        }
    }

    private CommandType _type;

    [JsonIgnore]
    public CommandType Type
    {
        get { return _type; }
        set { _type = value; }
    }

    public int created_at;
    public object[] args;
    public string id;
    
    //Response properties

    public int? completed_at;
    /// <summary>
    /// These fields and completed_at are written by the handler once the command has run. A
    /// completed_at left null marks the command as still pending.
    /// </summary>
    public bool success;
    public string result;

    public RemoteCommand()
    {
    }

    /// <summary>
    /// An unknown name logs a warning and sets Type to Unknown, which the handler's default case
    /// records as a failed command. A null name throws in ContainsKey.
    /// </summary>
    private void UpdateCommandType()
    {
        CommandType type = CommandType.Unknown;

        if (_commandNameToTypeMapping.ContainsKey(_name))
        {
            type = _commandNameToTypeMapping[_name];
        }
        else
        {
            var errorInfo = new Dictionary<string, object>();
            errorInfo["unknown_command"] = _name;
            Log.Warning("RemoteCommand problem", "Unknown remote command", errorInfo);
        }

        Type = type;
    }
}
