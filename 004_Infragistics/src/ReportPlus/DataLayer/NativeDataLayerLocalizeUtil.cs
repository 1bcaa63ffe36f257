using System;
using System.Globalization;
using System.Resources;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Looks up the data layer's localized strings in Resources; a key without a string is
    /// returned as it is. Arguments are formatted into the string ({0}, {1}, ...).
    /// </summary>
    public class NativeDataLayerLocalizeUtil
    {
        public static string Localize(string key, params object[] args)
        {
            return LocalizeToCulture(key, CultureInfo.CurrentUICulture, args);
        }

        /// <summary>
        /// The context object (a provider) does not change the lookup.
        /// </summary>
        public static string LocalizeWithContext(object context, string key, params object[] args)
        {
            return Localize(key, args);
        }

        public static string LocalizeToLanguage(string key, string language, params object[] args)
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            if (!string.IsNullOrEmpty(language))
            {
                try
                {
                    culture = CultureInfo.GetCultureInfo(language);
                }
                catch (CultureNotFoundException)
                {
                }
            }
            return LocalizeToCulture(key, culture, args);
        }

        private static string LocalizeToCulture(string key, CultureInfo culture, object[] args)
        {
            string value = null;
            try
            {
                value = Resources.Resources.ResourceManager.GetString(key, culture);
            }
            catch (MissingManifestResourceException)
            {
            }
            if (value == null)
            {
                value = key;
            }
            return args != null && args.Length > 0 ? string.Format(culture, value, args) : value;
        }
    }
}
