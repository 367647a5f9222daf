/*
 * Loads, saves and syncs player state kept in two buckets, local and synchronized. Init builds
 * signed file storage and then loads both parts, each through its migration. If that fails,
 * loading falls back to a PlayerPrefs copy or a fresh default object. Every save writes the JSON
 * both to the signed file and to PlayerPrefs. Only the synchronized part is ever sent to the
 * remote key-value store, and only when authenticated.
 */
using UnityEngine;
using System;
using System.Reflection;
using Alsanor.Services.Core.Data;
using Alsanor.Services.Core.Storage;
using Alsanor.Services.KeyValueStore;
using Alsanor.ThreadSafe.Unity3D;
using Newtonsoft.Json;
using Promises;

public class PlayerStateService : IPlayerStateService
{
	public const string LOCAL_PLAYERSTATE_BUCKETNAME = "local_playerstate";
	public const string SYNCHRONIZED_PLAYERSTATE_BUCKETNAME = "synchronized_playerstate";

	SbsSignedStorage _signedStorage;

	SbsKeyValueStore _kvStore;
	private PlayerState _playerState;

	LocalPlayerStateMigration localPlayerStateMigration = new LocalPlayerStateMigration();
	SynchronizedPlayerStateMigration synchronizedPlayerStateMigration = new SynchronizedPlayerStateMigration();

	public void Init()
	{
		// Storage must exist before InitializePlayerState runs, because it reads through
		// _signedStorage.
		_kvStore = Alsanor.Services.SBS.KeyValueStore;

		SbsBasePathStorage basePathStorage = new SbsBasePathStorage(Paths.ApplicationDataPath, new SbsFileStorage());

		_signedStorage = new SbsSignedStorage(basePathStorage, BundleInfo.sbsPublicKey);

		InitializePlayerState ();
	}

	void InitializePlayerState ()
	{
        var localPlayerState = LoadData<LocalPlayerState>(LOCAL_PLAYERSTATE_BUCKETNAME, localPlayerStateMigration);
		var synchronizedPlayerState = LoadData<SynchronizedPlayerState>(SYNCHRONIZED_PLAYERSTATE_BUCKETNAME, synchronizedPlayerStateMigration);

		_playerState = new PlayerState(localPlayerState, synchronizedPlayerState);
	}

	public void SavePlayerState ()
	{
		SaveData(LOCAL_PLAYERSTATE_BUCKETNAME, _playerState.GetLocalPlayerState(), 1);
		SaveData(SYNCHRONIZED_PLAYERSTATE_BUCKETNAME, _playerState.GetSyncedPlayerState(), 1);

		PlayerPrefs.Save ();
	}

	public PlayerState GetPlayerState ()
	{
		return _playerState;
	}

	public void ResetPlayerState()
	{
		// The empty state is saved at once, overwriting both stored buckets and their PlayerPrefs
		// copies.
		_playerState = new PlayerState(new LocalPlayerState(), new SynchronizedPlayerState());
		SavePlayerState();
	}

	#region Network

	public void SyncDataWithSBS ()
	{
		TrySyncWithNetwork (SYNCHRONIZED_PLAYERSTATE_BUCKETNAME, _playerState.GetSyncedPlayerState(), 1, SyncedPlayerStateMergHandler);
	}

	#endregion

	#region Private Members

	T LoadData<T>(string bucketName, IPlayerStateMigration migration, params JsonConverter[] converters) where T: class
	{
		SbsRichData richData = _signedStorage.Load(GetBucketFileName(bucketName));

		if (richData != null) {
			string dataString;
			PlayerStateMigrationResult migrationResult;

			if (richData.Data != null) {
				// Any result other than too-new goes ahead with the migrated string. A format
				// newer than the migration knows aborts loading with an exception.
				migrationResult = migration.MigrateIfNeeded(richData.Data, richData.FormatVersion, out dataString);
				if (migrationResult == PlayerStateMigrationResult.UnableToMigrateBecauseVersionIsTooNew) {
						throw new Exception(string.Format("Unable to read new format version {0}", richData.FormatVersion));
				}

				return JsonConvert.DeserializeObject<T>(dataString, converters);
			}

			// Reached when a file was found but held no data; the PlayerPrefs copy written by
			// SaveData is used instead.
			_logger.Warn ("Something went wrong. Recovering " + bucketName);
			string playerPrefsContent = PlayerPrefs.GetString (bucketName, null);

				if(!string.IsNullOrEmpty(playerPrefsContent))
					return JsonConvert.DeserializeObject<T>(playerPrefsContent, converters);
		}

        // Also reached when no file exists at all, and in that case PlayerPrefs is not consulted.
        return Activator.CreateInstance<T>();
	}

	void SaveData<T>(string bucketName, T data, int formatVersion)
	{
		string jsonString = JsonConvert.SerializeObject(data);

		// Every caller here passes format version 1.
		_signedStorage.Save(GetBucketFileName(bucketName), jsonString, formatVersion);

		PlayerPrefs.SetString (bucketName, jsonString);
	}

	void TrySyncWithNetwork<T>(string bucketName, T data, int formatVersion, SbsMergeHandler mergeHandler)
	{
		var jsonString = JsonConvert.SerializeObject(data);

		// Serialization happens first, so the payload reflects state at call time. When not
		// authenticated, nothing is sent and no error is reported.
		if (AuthenticationService.authenticationState != AuthenticationState.Authenticated)
			return;

		// The success and failure callbacks are queued to run on the main thread.
		_kvStore.WriteJsonToBucketAsync (bucketName, jsonString, formatVersion, mergeHandler)
			.QueueOnMainThread (HandleKVStoreWriteSuccess, HandleKVStoreWriteFail);
	}

	#endregion

	#region Util

	string GetBucketFileName (string bucketName)
	{
		// For example, "local_playerstate" becomes "local_playerstate.json".
		return bucketName + ".json";
	}

	#endregion

	#region Handler

	ISbsData SyncedPlayerStateMergHandler (ISbsData mydata, ISbsData serverdata)
	{
		// Always returns the local copy as the merge result, ignoring the server copy.
		return mydata;
	}

	static void HandleKVStoreWriteFail (Exception error)
	{
		NLog.Log.Info(error.Message);
	}

	static void HandleKVStoreWriteSuccess (SbsWriteResult result)
	{
	}

	#endregion

	#region Log
	/// <summary>
	/// The logger is named after this class, found through reflection.
	/// </summary>
	static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Name);

	#endregion
}
