/*
 * Resolves and creates folders and file paths for cache, dataset cache and temporary files, and
 * deletes cache categories. Roots come from the general settings when set. Otherwise the cache
 * root is a temp-folder name plus a suffix kept in isolated storage, computed once per instance
 * under a lock. Dataset cache paths use their own root when configured and the cache root
 * otherwise, so clearing a category removes it from both roots when they differ.
 */
using System;
using System.IO;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine {

	public class FileSystemService : IFileSystemService {
		private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("FileSystemService");

		protected IDataLayerContext context;
		protected IFileStorage cacheStorage;
		/// <summary>
		/// Null until CacheRoot first runs; after that it holds the resolved root for the
		/// instance's lifetime.
		/// </summary>
		string _cacheRoot;

		public FileSystemService(IDataLayerContext context) {
			this.context = context;
			cacheStorage = new LocalFileStorage(context);
		}

		public virtual IFileStorage CacheFileStorage => cacheStorage;

		string CacheRoot {
			get {
				// The lock makes concurrent first reads compute the root only once within one
				// instance.
				lock (this) {
					if (_cacheRoot == null) {
						_cacheRoot = CalcCacheRoot(context);
					}
				}
				return _cacheRoot;
			}
		}

		static string CalcCacheRoot(IDataLayerContext context) {
			if (context.Settings.General.CachePath != null) {
				return context.Settings.General.CachePath;
			}

			// Reusing the stored suffix gives the same cache folder on every run that reads the
			// same isolated storage entry.
			var deployedSuffix = GetOrCreateDeploySuffix();

			var tempDirectory = Path.Combine(Path.GetTempPath(), EngineConstants.CacheRoot);

			logger.Info("Cache Path Directory: " + tempDirectory + "_" + deployedSuffix);
			return tempDirectory + "_" + deployedSuffix;
		}

		static string GetOrCreateDeploySuffix() {
			var CachePathSuffixKey = "CachePathSuffix";
			var deployedSuffix = NativeEncodingSupport.LoadFromIsolatedStorageFile(CachePathSuffixKey);
			if (deployedSuffix == null) {
				// The first call stores the current Unix time in milliseconds as text, and later
				// calls read it back.
				deployedSuffix = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
				NativeEncodingSupport.SaveToIsolatedStorageFile(CachePathSuffixKey, deployedSuffix);
			}
			return deployedSuffix;
		}

		string DatasetCacheRoot {
			get {
				return context.Settings.General.DatasetCachePath ?? CacheRoot;
			}
		}

		string TempRoot {
			get {
				return context.Settings.General.TempPath ?? Path.GetTempPath();
			}
		}

		public string GetPathForCacheFile(string category, string name, string extension) {
			return GetPathForCacheFile(CacheRoot, category, name, extension);

		}

		public String GetPathForDatasetCacheFile(string category, string name, string extension) {
			return GetPathForCacheFile(DatasetCacheRoot, category, name, extension);
		}

		/// <summary>
		/// Creates the folder on every call. Passing null for both name and extension returns the
		/// folder itself. Otherwise the extension may come with or without its dot: ("data",
		/// ".csv") and ("data", "csv") both give data.csv.
		/// </summary>
		private String GetPathForCacheFile(string rootFolder, string category, string name, string extension) {
			string p;
			if (string.IsNullOrEmpty(category)) {
				p = rootFolder;
			} else {
				p = Path.Combine(rootFolder, category);
			}

			Directory.CreateDirectory(p);

			if (name == null && extension == null) {
				return p;
			}

			if (extension.StartsWith(".")) {
				return Path.Combine(p, name + extension);
			}

			return Path.Combine(p, name + "." + extension);
		}

		public String GetPathForTempFile(string category, string name, string extension) {
			// The GUID makes each returned name unique, in the form report_<guid>.tmp, so no two
			// calls return the same path; the folder is created but the file is not.
			var fileName = name + "_" + Guid.NewGuid() + "." + extension;

			var dir = TempRoot;
			if (!String.IsNullOrEmpty(category)) {
				dir = Path.Combine(dir, category);
			}

			Directory.CreateDirectory(dir);

			return Path.Combine(dir, fileName);
		}

		/// <summary>
		/// Unlike the file methods, this only builds the path and does not create the folder.
		/// </summary>
		public string GetPathForTempDir(string category, string name) {
			String configuredRoot = TempRoot;

			// TempRoot already falls back when the setting is null; this check also covers an
			// empty setting string.
			String root = String.IsNullOrEmpty(configuredRoot) ? Path.GetTempPath() : configuredRoot;

			if (!String.IsNullOrEmpty(category)) {
				root = Path.Combine(root, category);
			}
			return Path.Combine(root, name);
		}

		public void ClearCacheCategory(string category, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			// Path.Combine with an empty category returns the root itself, so without this check
			// the recursive delete would remove the whole cache folder.
			if (String.IsNullOrEmpty(category)) {
				errorHandler(new ReportPlusError("category is required"));
				return;
			}

			try {
				ClearCategory(CacheRoot, category);
				// Ensure dataset cache folder is cleared too when dedicated folder is set on settings.
				if (CacheRoot != DatasetCacheRoot) {
					ClearCategory(DatasetCacheRoot, category);
				}
				// Called only after both deletions succeed; any exception goes to errorHandler
				// instead.
				handler();
			} catch (Exception e) {
				errorHandler(ReportPlusError.CreateError(e));
			}
		}

		private void ClearCategory(string root, string category) {
			var p = Path.Combine(root, category);
			// A missing folder counts as already cleared.
			if (Directory.Exists(p)) {
				Directory.Delete(p, true);
			}
		}

	}

}
