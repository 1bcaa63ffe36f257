/*
 * Looks up a string in the request resources by key and falls back to the key itself when no
 * resource exists.
 */
using System.Resources;
using Infragistics.Requests.Resources;

namespace Infragistics
{
    public class NativeRequestLocalizeUtil
    {
        public static string Localize(string val)
        {
            string localizedString = Infragistics.Requests.Resources.Resources.ResourceManager.GetString(val);
            if (localizedString == null)
                localizedString = val;
            return localizedString;
        }
    }
}
