using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace Infragistics
{
  /// <summary>
  /// Small text items stored per key in isolated storage scoped to the user and assembly. The key
  /// is used as the file name inside that store.
  /// </summary>
  public class NativeLongTermStorageUtility
  {
    private static readonly object _lockStorage = new object();
    public static string LocalFolderPath => null;

    ///<summary>
    /// Saves an item to a given key.
    ///</summary>
    ///<param name="key">The key for the item</param>
    ///<param name="item">The item to save.</param>
    public static void SaveItemForKey(string key, string item)
    {
      if (NativeReflectorUtility.IsRunningAsUwp())
      {
        SaveItemForKeyUwp(key, item);
        return;
      }

      // FileMode.Create overwrites any item previously saved under the same key.
      using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
      {
        using (StreamWriter stream = new StreamWriter(new IsolatedStorageFileStream(key, System.IO.FileMode.Create, isolatedStorageFile)))
        {
          stream.Write(item);
        }
      }
    }

    private static void SaveItemForKeyUwp(string key, string item)
    {
      return;
    }

    ///<summary>
    /// Loads an item for a given key.
    ///</summary>
    ///<param name="key">The key for the item to Load.</param>
    ///<returns></returns>
    public static string LoadItemForKey(string key)
    {
      if (NativeReflectorUtility.IsRunningAsUwp())
      {
        return LoadItemForKeyUwp(key);
      }

      try
      {
        using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
        {
          // OpenOrCreate makes a missing key return an empty string and leaves an empty file
          // behind for it. IO errors also return an empty string.
          using (StreamReader stream = new StreamReader(new IsolatedStorageFileStream(key, System.IO.FileMode.OpenOrCreate, isolatedStorageFile)))
          {
            return stream.ReadToEnd();
          }
        }
      }
      catch (IOException)
      {
        return "";
      }
    }

    private static string LoadItemForKeyUwp(string key) => "";
    ///<summary>
    /// Deletes an item for a given key.
    ///</summary>
    ///<param name="key">The key for the item to delete.</param>
    public static void DeleteItemForKey(string key)
    {
      if (NativeReflectorUtility.IsRunningAsUwp())
      {
        DeleteItemForKeyUwp(key);
        return;
      }

      using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
      {
        // Deleting a key that was never saved does nothing.
        if (isolatedStorageFile.FileExists(key))
        {
          isolatedStorageFile.DeleteFile(key);
        }
      }
    }

    private static void DeleteItemForKeyUwp(string key)
    {
      return;
    }

    ///<summary>
    /// Clears all items out of the temporary storage.
    ///</summary>
    public static void Clear()
    {
      if (NativeReflectorUtility.IsRunningAsUwp())
      {
        ClearForUwp();
        return;
      }
      // Remove deletes the entire store for this user and assembly, including every key written
      // through this class.
      using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
      {
        isolatedStorageFile.Remove();
      }
    }

    private static void ClearForUwp()
    {
      return;
    }

    ///<summary>
    ///  Returns an item for a given key persisted at the secure long-term storage.
    ///</summary>
    ///<param name="key">The key for the item you are saving.</param>
    public static String SecureLoadItemForKey(String key)
    {
      return null;
    }

    ///<summary>
    /// Saves an item to a given key encyrpted the storage.
    ///</summary>
    ///<param name="key">The key for the item you are saving.</param>
    ///<param name="item">the item to save.</param>
    public static void SecureSaveItemForKey(string key, String item)
    {
    }
  }
}
