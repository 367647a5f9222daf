/*
 * Keeps one session record in memory and rewrites it as indented JSON in a RecordedInput folder
 * under the persistent data path. InitializeNewSession must run first, because the other methods
 * use the path and record it sets.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;

public class LevelSessionRecordService {

	public const int MAX_FILES = 5;

	string _filePath;
	LevelSessionRecord _record;

	public LevelSessionRecord InitializeNewSession (Level level, string levelId, int seed, CompanionType[] unlockedCompanions) {
		var date = TimeService.UtcNow;

		string filePath = null;
		string dir = UnityEngine.Application.persistentDataPath + "/RecordedInput";

		if (!Directory.Exists (dir)) {
			Directory.CreateDirectory (dir);
		} else {
			// Pruning runs before the new file exists, so up to MAX_FILES + 1 files can be present
			// afterwards.
			DeleteOldestFiles (dir);
		}

		// The file name comes from the UTC file time of the session start.
		filePath = dir + "/" + date.ToFileTimeUtc () + ".json";
		_filePath = filePath;

		_record = new LevelSessionRecord (
			BundleInfo.version.ToString (),
			ConfigVersion.GetConfigVersion (),
			level,
			levelId,
			seed,
			date,
			unlockedCompanions
		);

		return _record;
	}

	/// <summary>
	/// Each input causes the whole file to be rewritten.
	/// </summary>
	public void RecordInput (IntVector2 from, IntVector2 to) {
		_record.AddInput (from, to);
		SaveSession ();
	}

	public void SaveSession () {
		// Skips writing while no session has been started.
		if (!_filePath.IsNullOrEmpty ()) {
			var output = Newtonsoft.Json.JsonConvert.SerializeObject (_record, Newtonsoft.Json.Formatting.Indented);
			File.WriteAllText (_filePath, output);
		}
	}

	public LevelSessionRecord GetRecord () {
		return _record;
	}

	static void DeleteOldestFiles (string dir) {
		var oldestFiles =
			((from f in new DirectoryInfo (dir + "/").GetFiles () orderby f.LastWriteTime descending select f).Skip (MAX_FILES));

		foreach (var fi in oldestFiles) {
			fi.Delete ();
		}
	}
}
