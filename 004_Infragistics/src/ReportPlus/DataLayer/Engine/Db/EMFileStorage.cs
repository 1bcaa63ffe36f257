/*
 * Keeps files on disk under a per-cache folder and records each one in a SQLite table, fs.db, that
 * maps a file identifier to a relative path and an optional version. The table is read once into
 * an in-memory dictionary. StoreFile and GetFile consult that dictionary, StoreFile also updates
 * it, and both run under one lock. StoreFile moves a finished temporary file into place, reusing
 * the folder of an earlier file with the same identifier or creating a fresh unique folder, and
 * only after that writes the row. ClearCache deletes the whole folder, database included, and
 * drops both the dictionary and the database handle, so the next call builds them again.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
	public class EMFileStorage : EMSQLiteDatabaseHelperBase
	{
		/// <summary>
		/// Passes true so the base does not touch DBPath before _storageBasePath is set; the folder
		/// is the platform cache path plus cacheName.
		/// </summary>
		public EMFileStorage(string cacheName) : base(true)
		{
			_storageBasePath = NativeRequestUtility.Utility().CachePath + "/" + cacheName;
		}

		/// <summary>
		/// Uses the same layout under a base chosen by the caller, so base "/data" and name "files"
		/// give the folder "/data/files".
		/// </summary>
		public EMFileStorage(string cacheName, string storageBasePath) : base(true)
		{
			_storageBasePath = storageBasePath + "/" + cacheName;
		}
		/// <summary>
		/// fs.db sits inside the storage folder, so deleting that folder also removes the database.
		/// </summary>
		protected override string DBPath
		{
			get { return _storageBasePath + "/fs.db"; }
		}
		/// <summary>
		/// The UNIQUE constraint on FileIdentifier lets the REPLACE used by StoreFile overwrite an
		/// identifier's earlier row instead of adding a second one.
		/// </summary>
		protected override void CreateDatabaseSchemaInTx(EMSQLiteDatabaseConnection conn)
		{
			conn.ExecuteNonQuery("CREATE TABLE files (FileIdentifier TEXT UNIQUE NOT NULL, Path TEXT NOT NULL, Version TEXT)");
		}

		private string _storageBasePath;
		/// <summary>
		/// Cache of the files table keyed by identifier; it stays null until first loaded, and
		/// ClearCache sets it back to null.
		/// </summary>
		private CPDictionary _fileMappingLazy;

		/// <summary>
		/// Reads every row once and caches the dictionary; a null result is not cached, so a later
		/// call tries again.
		/// </summary>
		private CPDictionary GetFileMapping()
		{
			if (_fileMappingLazy == null)
			{
				EMSQLiteDatabase db = GetDB();
				if (db == null)
					return null;

				EMSQLiteStatement statement = null;
				var conn = db.OpenConnection();
				try
				{		
					statement = conn.CreateStatementFromQuerySQL("SELECT FileIdentifier, Path, Version FROM files");
					if (statement == null)
					{
						_logger.Error("File Storage not working, can't read db");
						return null;
					}
					var fileMap = new CPDictionary();
					while (statement.MoveNext())
					{
						string fileIdentifier = statement.GetString(0);
						string path = statement.GetString(1);
						string version = statement.GetString(2);
						// The path stays relative in the row and the full path is rebuilt from the
						// base, so "uid/data.csv" under "/c/x" becomes "/c/x/uid/data.csv".
						var item = new EMFileStorageItemInfo(path, version, _storageBasePath + "/" + path);
						fileMap[fileIdentifier] = item;
					}

					// Assigned only after all rows are read, so an exception partway through
					// leaves nothing cached.
					_fileMappingLazy = fileMap;
				}
				finally
				{
					if (statement != null)
						statement.Close();
					conn.Close();
				}

			}
			return _fileMappingLazy;
		}

		private static string GenerateUniqueDir()
		{
			return NativeStringUtility.GenerateUID();
		}

		private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("EMFileStorage");

		/// <summary>
		/// Serializes StoreFile, GetFile and ClearCache, which all read or replace the shared
		/// dictionary.
		/// </summary>
		private object _lock = new object();

		/// <summary>
		/// Returns false when the database or mapping is missing, the folder can't be made,
		/// MoveFile fails or no row is written; tmpFilePath must already hold the complete file,
		/// because it is handed to MoveFile.
		/// </summary>
		public bool StoreFile(string fileIdentifier, string fileName, string tmpFilePath, string version)
		{
			lock (_lock)
			{
				EMSQLiteDatabase db = GetDB();
				if (db == null)
					return false;

				var fileMapping = GetFileMapping();
				if (fileMapping == null)
					return false;

				bool success = true;

				string sampleFolder;
				// A known identifier keeps its folder: the old file is deleted and the new name
				// goes into the same folder, so "uid1/old.csv" leaves the folder "uid1".
				if (fileMapping.ContainsKey(fileIdentifier))
				{
					string originalPath = ((EMFileStorageItemInfo)fileMapping[fileIdentifier]).Path;
					NativeFileUtility.DeleteFile(_storageBasePath + "/" + originalPath);

					sampleFolder = NativeStringUtility.RemoveLastPathComponent(originalPath);
				}
				else
				{
					// New identifiers get their own unique folder, so the same file name stored
					// under two identifiers lands in different places.
					sampleFolder = GenerateUniqueDir();
					success = NativeFileUtility.CreateDirectory(_storageBasePath + "/" + sampleFolder);
				}
				string relativePath = sampleFolder + "/" + fileName;
				// The && short-circuits, so no move is attempted when the folder couldn't be
				// created.
				success = success && NativeFileUtility.MoveFile(tmpFilePath, _storageBasePath + "/" + relativePath);

				if (success)
				{
					return db.ExecuteWithConnection((EMSQLiteDatabaseConnection conn) => 
					{
						// Column names double as parameter names (@FileIdentifier and so on) in
						// the generated REPLACE statement.
						bool rowWritten = conn.InsertOrUpdate("files",
						new CPList { "FileIdentifier", "Path", "Version" },
						new CPList { fileIdentifier, relativePath, NativeNullableUtility.WrapNull(version) }) > 0;

						// The dictionary changes only after the row is stored, which keeps it in
						// step with the table.
						if (rowWritten)
							fileMapping[fileIdentifier] = new EMFileStorageItemInfo(relativePath, version, _storageBasePath + "/" + relativePath);

						return rowWritten;
					});
				}
				else
				{
					return success;
				}
			}

		}


		/// <summary>
		/// Returns null for an unknown identifier, or when the mapping can't be loaded.
		/// </summary>
		public EMFileStorageItemInfo GetFile(string fileIdentifier)
		{
			lock (_lock)
			{
				var files = GetFileMapping();
				if (files == null)
					return null;

				if (files.ContainsKey(fileIdentifier))
					return (EMFileStorageItemInfo)files[fileIdentifier];
				else
					return null;
			}
		}

		/// <summary>
		/// fs.db goes with the folder, so pooled connections, which would keep reading the deleted
		/// file, are released first, and the next use sets the folder and an empty files table up again.
		/// </summary>
		public void ClearCache()
		{
			lock (_lock)
			{
				Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
				NativeFileUtility.DeleteDirectory(_storageBasePath);
				// Dropped together with the database handle, so no entry points into the deleted
				// folder.
				_fileMappingLazy = null;
				ResetDB();
			}
		}

	}

	/// <summary>
	/// Immutable record of a stored file: Path is relative as kept in the table, Version may be
	/// null, and FullPath lies under the storage folder.
	/// </summary>
	public class EMFileStorageItemInfo
	{
		public EMFileStorageItemInfo(string path, string version, string fullPath)
		{
			Path = path;
			Version = version;
			FullPath = fullPath;
		}

		public string Path { get; private set; }
		public string Version { get; private set; }
		public string FullPath { get; private set; }
	}

}
