/*
 * These are plain data holders for one played level, serialized to JSON through their public
 * fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Alsanor.Services.ErrorAnalytics;

/// <summary>
/// Holds the descriptive data: the bundle version string, the creation time and the level object.
/// </summary>
public class AdditionalLevelSessionInfo {
	public string bundleVersion;
	public DateTime creationDate;
	public Level level;

	public AdditionalLevelSessionInfo (string bundleVersion, Level level, DateTime creationDate) {
		this.bundleVersion = bundleVersion;
		this.creationDate = creationDate;
		this.level = level;
	}

	public override string ToString () {
		return JsonConvert.SerializeObject (this);
	}
}

/// <summary>
/// Holds the identifying data: level id, config version, random seed and unlocked companions.
/// </summary>
public class LevelSessionInfo {
	public string levelId;
	public string configVersion;
	public int seed;
	public CompanionType[] unlockedCompanions;

	public LevelSessionInfo (string levelId, string configVersion, int seed, CompanionType[] unlockedCompanions) {
		this.levelId = levelId;
		this.configVersion = configVersion;
		this.seed = seed;
		this.unlockedCompanions = unlockedCompanions;
	}

	public override string ToString () {	
		return JsonConvert.SerializeObject (this);
	}
}

/// <summary>
/// A full record that nests both info objects and a growing list of move strings.
/// </summary>
public class LevelSessionRecord {

	[JsonIgnore] const string INPUT_FORMAT = "{0},{1};{2},{3}";

	public LevelSessionInfo info;
	public AdditionalLevelSessionInfo additionalInfo;

	/// <summary>
	/// Each entry is one move in the form "fromX,fromY;toX,toY". For example, a move from (2,3) to
	/// (2,4) is stored as "2,3;2,4".
	/// </summary>
	public List<string> inputs = new List<string>();

	public LevelSessionRecord (
		string bundleVersion,
		string configVersion,
		Level level,
		string levelId,
		int seed,
		DateTime creationDate,
		CompanionType[] unlockedCompanions
	) {
		info = new LevelSessionInfo (levelId, configVersion, seed, unlockedCompanions);
		additionalInfo = new AdditionalLevelSessionInfo (bundleVersion, level, creationDate);
	}

	/// <summary>
	/// This only appends to the list; writing to disk is done by the caller.
	/// </summary>
	public void AddInput (IntVector2 from, IntVector2 to) {
		var str = string.Format (INPUT_FORMAT, from.x, from.y, to.x, to.y);
		inputs.Add (str);
	}
}
