using System;
using System.Linq;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


namespace Infragistics
{
  /// <summary>
  /// File-system helpers. Most methods log the error and return false, 0 or null instead of
  /// throwing; ReadStringFromFile does not catch.
  /// </summary>
  public class NativeFileUtility
  {
    public static string GetParentPath(string path) => Path.GetDirectoryName(path);

    public static string GetTempFilePath(string fileName) => Path.Combine(Path.GetTempPath(), fileName);

        /// <summary>
        /// File.Delete does not throw for an absent file, so a missing file still returns true.
        /// </summary>
        public static bool DeleteFile(string path)
        {
            try
            {
                File.Delete(path);
                return true;
            }
            catch (Exception e)
            {
        LoggerFactory.Instance.GetLogger("NativeFileUtility").Error("Could not delete file {}: {}", path, e);
                return false;
            }
        }


    public static void EnumerateFiles(string fileDir, string extension, StringBlock block)
    {
    }

    /// <summary>
    /// Recursive: removes every file and subdirectory under the path.
    /// </summary>
    public static bool DeleteDirectory(string path)
    {
      try
      {
        Directory.Delete(path, true);
        return true;
      }
      catch (Exception e)
      {
        LoggerFactory.Instance.GetLogger("NativeFileUtility").Error("Could not delete directory: {}", e);
        return false;
      }
    }

    public static bool FileExists(string path)
    {
      return File.Exists(path);
    }

    /// <summary>
    /// Returns 0 when the file is missing or unreadable, the same value as for an empty file.
    /// </summary>
    public static long GetFileSize(string path)
    {
      try
      {
        FileInfo fileInfo = new FileInfo(path); //lgtm[cs/path-injection] This is a readonly function that doesn't modify files other than a temp file that we create ourselves
        return fileInfo.Length;
      }
      catch (Exception)
      {
        return 0;
      }
    }

    public long GetFileSize(object file)
    {
      return 0;
    }

    public string RenameFile(string filePath, string newName)
    {
      FileInfo info = new FileInfo(filePath);
      string newFilePath = info.DirectoryName + @"\" + newName;
      if (!MoveFile(filePath, newFilePath))
        return null;

      return newFilePath;
    }

    /// <summary>
    /// Succeeds if the directory already exists, and creates any missing parent directories.
    /// </summary>
    public static bool CreateDirectory(string path)
    {
      try
      {
        Directory.CreateDirectory(path);
      }
      catch (Exception e)
      {
        LoggerFactory.Instance.GetLogger("NativeFileUtility").Error("Could not create directory: {}", e);
        return false;
      }
      return true;
    }

    public static bool MoveFile(string fromPath, string toPath)
    {
      try
      {
        File.Move(fromPath, toPath);
        return true;
      }
      catch (Exception e)
      {
        LoggerFactory.Instance.GetLogger("NativeFileUtility").Error("Could not move file: {}", e);
        return false;
      }
    }

    /// <summary>
    /// GetTempPath ends with a directory separator, so plain concatenation stays inside the temp
    /// folder.
    /// </summary>
    public static string CreateUniqueTempDir()
    {
      string tempPath = Path.GetTempPath() + Guid.NewGuid().ToString();
      try
      {
        Directory.CreateDirectory(tempPath);
      }
      catch (Exception e)
      {
        LoggerFactory.Instance.GetLogger("NativeFileUtility").Error("Could not create unique temp dir: {}", e);
        return null;
      }
      return tempPath;
    }

    /// <summary>
    /// Sums the sizes of files in all subdirectories. Throws if the path does not exist.
    /// </summary>
    public static long GetDirectorySize(string path)
    {
      var d = new DirectoryInfo(path); //lgtm[cs/path-injection] This is a readonly function that doesn't modify files other than a temp file that we create ourselves
      var psize = 0L;
      foreach (var fi in d.EnumerateFiles("*", SearchOption.AllDirectories))
      {
        psize += fi.Length;
      }

      return psize;
    }

    public static string ExtractFileName(string filePath)
    {
      var fi = new FileInfo(filePath); //lgtm[cs/path-injection] This is a readonly function that doesn't modify files
      return fi.Name;
    }

    public static System.Array ReadFile(string filePath)
    {
      var fileSize = GetFileSize(filePath);
      return ReadFile(filePath, 0, fileSize);
    }

    /// <summary>
    /// Reading stops at end of file, so count may exceed what remains: a 100-byte file read from 90
    /// with count 50 gives 10 bytes. The share flags let other processes write or delete meanwhile.
    /// Any error returns null.
    /// </summary>
    public static System.Array ReadFile(string filePath, long startPosition, long count)
    {
      try
      {
        using (var fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete)) //lgtm[cs/path-injection] This is a readonly function that doesn't modify files
        {
          fs.Position = startPosition;
          var na = new byte[(int)Math.Min(GetFileSize(filePath) - startPosition, count)];
          fs.Read(na, 0, na.Length);
          fs.Close();
          return na;
        }
      }
      catch (Exception)
      {
        return null;
      }
    }

    public static bool SaveStringToFile(string filePath, string content)
    {
      try
      {
        File.WriteAllText(filePath, content);
        return true;
      }
      catch (Exception e)
      {
        LoggerFactory.Instance.GetLogger("NativeFileUtility").Error("Could not save string to file: {}", e);
        return false;
      }
    }

    /// <summary>
    /// Exceptions from File.ReadAllText reach the caller.
    /// </summary>
    public static string ReadStringFromFile(string filePath)
    {
      return File.ReadAllText(filePath);
    }

    public static void ReadStringFromFile(CPFile file, StringBlock callback)
    {
      callback?.Invoke(ReadStringFromFile(file.Path));
    }

    public static void LoadJSONFromURL(string url, ObjectBlock success, ExecutionBlock error)
    {
      object json = null;
      try
      {
        using (var wc = new System.Net.WebClient())
        {
          // NoCacheNoStore forces a fresh download on every call. A top-level JSON array arrives
          // under "results", as Deserialize builds it.
          wc.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
          json = new CPJSONObject(NativeJSONUtility.Deserialize(wc.DownloadString(url)));
        }
      }
      catch (System.Net.WebException)
      {
        error?.Invoke();
        return;
      }
      success?.Invoke(json);
    }

    /// <summary>
    /// Opens a file for read-only, allowing other processes to open it for read and write.
    /// NOTE: One of the drawbacks of opening a file read-only is that we can't do anything such as get the file modified time
    /// from the file object because the BCL tries to open a read-write file object when trying to read the modified time.
    /// </summary>
    /// <returns>A byte array of the file contents; otherwise, null if the file wasn't able to be opened.</returns>
    public static byte[] TryOpenFile(FileInfo fileInfo, out IOException exception)
    {
      exception = null;

      // Only IOException is caught; other exceptions, such as UnauthorizedAccessException,
      // propagate.
      try
      {
        using (FileStream stream = new(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) //lgtm[cs/path-injection] This is a readonly function that doesn't modify files other than a temp file that we create ourselves
        {
          byte[] buf = new byte[stream.Length];
          int lenToRead = buf.Length;
          int offset = 0;
          // Read may return fewer bytes than asked, so the loop runs until the buffer is full or
          // the stream ends. If the file shrinks meanwhile, the unread tail stays zero.
          while (lenToRead > 0)
          {
            int lenRead = stream.Read(buf, offset, lenToRead);
            if (lenRead == 0)
              break;

            offset += lenRead;
            lenToRead -= lenRead;
          }

          return buf;
        }
      }
      catch (IOException e)
      {
        exception = e;
        return null;
      }
    }

    public static string GetUserHomePath()
    {
      return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    }
  }
}
