/*
 * Looks up localized strings and objects for this assembly. One lazily created SR instance holds a
 * ResourceManager for each non-empty name in AssemblyRef.BaseResourceName split on ';', searched
 * in order. String lookups first ask the resource customizer for an override, except through the
 * uncustomized overloads, and then fall back to the managers. A miss yields an empty string, and
 * string.Format is applied when arguments are given.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;

internal sealed class SR
{
    /// <summary>
    /// Volatile so the unlocked check in GetLoader sees a fully built instance published by another
    /// thread.
    /// </summary>
    private static volatile SR loader = null;
    private ResourceManager[] resources = null;

    private SR()
    {
        string[] names = AssemblyRef.BaseResourceName.Split(';');

        int count = 0;
        // Counting first sizes the array exactly, so empty segments, such as one after a trailing
        // ';', get no manager.
        foreach (string name in names) { if (name != null && name.Length > 0) count++; }

        resources = new ResourceManager[count];

        Assembly asm = typeof(SR).Assembly;

        int currentItem = 0;
        foreach (string name in names)
        {
            if (name != null && name.Length > 0)
                resources[currentItem++] = new ResourceManager(name, asm);
        }
    }

    private static SR GetLoader()
    {
        // Double-checked: the lock is taken only while no loader exists, and the inner check stops
        // two threads from both building one.
        if (SR.loader == null)
        {
            lock (typeof(SR))
            {
                if (SR.loader == null)
                {
                    SR.loader = new SR();
                }
            }
        }
        return SR.loader;
    }

    public static string GetString(string name)
    {
        return GetString(null, name);
    }
    public static string GetString(string name, params object[] args)
    {
        return GetString(null, name, args);
    }
    public static string GetString(CultureInfo culture, string name)
    {
        return GetString(culture, name, null);
    }
    public static string GetString(CultureInfo culture, string name, params object[] args)
    {
        return GetStringHelper(true, culture, name, args);
    }
    private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
    {
        string resource = null;
        if (allowCustomizedStrings)
        {
            resource = ResourceCustomizerLocator.Customizer.GetCustomizedString(name);
        }

        if (resource == null)
        {
            SR sR = GetLoader();
            if (sR == null)
            {
                return string.Empty;
            }
            resource = sR.GetString(name, culture);
            if (resource == null)
            {
                resource = string.Empty;
            }
        }

        // Don't run format on a string that has no args to format.
        if (args != null && args.Length > 0 && resource.Length > 2)
        {
            // A resource must have at least three characters, the length of the shortest
            // placeholder such as {0}. A null provider makes string.Format use the current
            // culture, not the culture argument; on a format error the unformatted text is
            // returned.
            try
            {
                resource = string.Format(null, resource, args);
            }
            catch
            {
                // Do nothing.
                // We don't want to crash the app here. If the error is serious, it will
                // happen elsewhere.
            }
        }
        return resource;
    }

    /// <summary>
    /// Returns the first non-null match in manager order, or null, which GetStringHelper turns into
    /// an empty string.
    /// </summary>
    private string GetString(string name, CultureInfo culture)
    {
        foreach (ResourceManager manager in this.resources)
        {
            string s = manager.GetString(name, culture);
            if (s != null)
                return s;
        }

        return null;
    }

    public static string GetUncustomizedString(string name)
    {
        return GetUncustomizedString(null, name);
    }
    public static string GetUncustomizedString(string name, params object[] args)
    {
        return GetUncustomizedString(null, name, args);
    }
    public static string GetUncustomizedString(CultureInfo culture, string name)
    {
        return GetUncustomizedString(culture, name, null);
    }
    public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
    {
        return GetStringHelper(false, culture, name, args);
    }
    public static object GetObject(string name)
    {
        return GetObject(null, name);
    }
    public static object GetObject(CultureInfo culture, string name)
    {
        SR sR = GetLoader();
        if (sR == null)
        {
            return null;
        }
        return sR.GetObject(name, culture);
    }

    /// <summary>
    /// Uses the same first-match search for objects, but with no customizer step, and a miss stays
    /// null.
    /// </summary>
    private object GetObject(string name, CultureInfo culture)
    {
        foreach (ResourceManager manager in this.resources)
        {
            object s = manager.GetObject(name, culture);
            if (s != null)
                return s;
        }
        return null;
    }
}
