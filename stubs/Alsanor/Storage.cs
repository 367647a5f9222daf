// Stand-in for the maker SDK's storage: Alsanor.Services.Core.Data (the stored data and results),
// Alsanor.Services.Core.Storage (files, files under a base folder, and signed files) and
// Alsanor.Services.KeyValueStore (buckets kept as files under the persistent data folder, since
// there is no backend here), plus Alsanor.ThreadSafe.Unity3D.Paths.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Alsanor.Services.Core.Data;
using Alsanor.Services.Core.Storage;
using Newtonsoft.Json;
using Promises;
using UnityEngine;
using SdkLog = Dradeto.Alsanor.SDK.Logging.Log;
using SeverityId = Dradeto.Alsanor.SDK.Logging.SeverityId;

namespace Alsanor.Services.Core.Data
{
	public interface ISbsData
	{
		string Data { get; }
		int FormatVersion { get; }
	}

	public class SbsRichData : ISbsData
	{
		public SbsRichData(string data, int formatVersion)
		{
			Data = data;
			FormatVersion = formatVersion;
		}

		public string Data { get; private set; }
		public int FormatVersion { get; private set; }
	}

	public class SbsReadResult
	{
		public SbsReadResult(ISbsData data)
		{
			Data = data;
		}

		// Null when the bucket holds nothing.
		public ISbsData Data { get; private set; }
	}

	public class SbsWriteResult
	{
	}
}

namespace Alsanor.Services.Core.Storage
{
	public delegate ISbsData SbsMergeHandler(ISbsData mine, ISbsData stored);

	public class SbsFileStorage
	{
		// Null when there is no such file.
		internal string Read(string path)
		{
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		internal void Write(string path, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
		}
	}

	public class SbsBasePathStorage
	{
		readonly string _basePath;
		readonly SbsFileStorage _files;

		public SbsBasePathStorage(string basePath, SbsFileStorage files)
		{
			_basePath = basePath;
			_files = files;
		}

		internal string Read(string name)
		{
			return _files.Read(Path.Combine(_basePath, name));
		}

		internal void Write(string name, string text)
		{
			_files.Write(Path.Combine(_basePath, name), text);
		}
	}

	// Keeps data with an HMAC-SHA256 signature keyed with the given key, and hands back data only
	// when the signature matches.
	public class SbsSignedStorage
	{
		class SignedFile
		{
			public int FormatVersion;
			public string Data;
			public string Signature;
		}

		readonly SbsBasePathStorage _storage;
		readonly byte[] _key;

		public SbsSignedStorage(SbsBasePathStorage storage, string key)
		{
			_storage = storage;
			_key = Encoding.UTF8.GetBytes(key);
		}

		// Null when nothing was saved under the name; data with a null Data when the file is
		// unreadable or its signature does not match.
		public SbsRichData Load(string name)
		{
			string text = _storage.Read(name);
			if (text == null)
				return null;
			try
			{
				var file = JsonConvert.DeserializeObject<SignedFile>(text);
				if (file != null && file.Data != null && file.Signature == Sign(file.FormatVersion, file.Data))
					return new SbsRichData(file.Data, file.FormatVersion);
			}
			catch (JsonException)
			{
			}
			SdkLog.Write(SeverityId.Warning, "SignedStorage", "rejected " + name + ": unreadable or signature mismatch");
			return new SbsRichData(null, 0);
		}

		public void Save(string name, string data, int formatVersion)
		{
			var file = new SignedFile { FormatVersion = formatVersion, Data = data, Signature = Sign(formatVersion, data) };
			_storage.Write(name, JsonConvert.SerializeObject(file));
		}

		string Sign(int formatVersion, string data)
		{
			using (var hmac = new HMACSHA256(_key))
				return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(formatVersion + "\n" + data)));
		}
	}
}

namespace Alsanor.Services.KeyValueStore
{
	// Buckets are files in <persistent data>/KeyValueStore. A local store answers at once and holds
	// one copy, so the read's merge handler and timeout do not come into play.
	public class SbsKeyValueStore
	{
		readonly SbsFileStorage _files = new SbsFileStorage();

		static string BucketPath(string bucketName)
		{
			return Path.Combine(Application.persistentDataPath, "KeyValueStore", bucketName + ".json");
		}

		ISbsData Load(string bucketName)
		{
			string text = _files.Read(BucketPath(bucketName));
			return text == null ? null : JsonConvert.DeserializeObject<SbsRichData>(text);
		}

		public Promise<SbsReadResult> ReadFromBucketAsync(string bucketName, SbsMergeHandler mergeHandler, int timeoutSeconds)
		{
			var deferred = new Deferred<SbsReadResult>();
			try
			{
				deferred.Fulfill(new SbsReadResult(Load(bucketName)));
			}
			catch (Exception e)
			{
				deferred.Fail(e);
			}
			return deferred.promise;
		}

		// What is already stored takes the server's part in the merge.
		public Promise<SbsWriteResult> WriteJsonToBucketAsync(string bucketName, string json, int formatVersion, SbsMergeHandler mergeHandler)
		{
			var deferred = new Deferred<SbsWriteResult>();
			try
			{
				ISbsData data = new SbsRichData(json, formatVersion);
				var stored = Load(bucketName);
				if (stored != null && mergeHandler != null)
					data = mergeHandler(data, stored);
				_files.Write(BucketPath(bucketName), JsonConvert.SerializeObject(new SbsRichData(data.Data, data.FormatVersion)));
				SdkLog.Write(SeverityId.Debug, "KeyValueStore", "wrote bucket " + bucketName);
				deferred.Fulfill(new SbsWriteResult());
			}
			catch (Exception e)
			{
				deferred.Fail(e);
			}
			return deferred.promise;
		}
	}
}

namespace Alsanor.ThreadSafe.Unity3D
{
	public static class Paths
	{
		public static string ApplicationDataPath { get { return Application.persistentDataPath; } }
	}
}
