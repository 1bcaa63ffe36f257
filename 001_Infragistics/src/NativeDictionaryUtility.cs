/*
 * Static pass-throughs to CPDictionary, keyed by string, so callers can query keys, remove entries
 * and get keys or values as a new CPList.
 */
namespace Infragistics
{
  public class NativeDictionaryUtility
  {
     public static bool ContainsKey(CPDictionary lookup, string key)
    {
      return lookup.ContainsKey(key);
    }

    public static CPList GetKeys(CPDictionary lookup)
    {
      return new CPList(lookup.Keys);
    }

    public static CPList GetValues(CPDictionary lookup)
    {
      return new CPList(lookup.Values);
    }

    public static void RemoveValue(CPDictionary lookup, string key)
    {
      lookup.Remove(key);
    }

    /// <summary>
    /// Builds a new CPDictionary from the source through its constructor.
    /// </summary>
    public static CPDictionary CopyDictionary(CPDictionary source)
    {
      return new CPDictionary(source);
    }
  }
}
