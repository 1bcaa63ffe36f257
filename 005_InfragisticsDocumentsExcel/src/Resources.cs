using System;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Static facade: every member forwards to SR or to the customizer locator, so lookups and
    /// formatting behave exactly as they do there.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Gets the Excel resource customizer.
        /// </summary>
        public static ExcelResourceCustomizer Customizer
        {
            get
            {
                // The locator is asked again on every read, so nothing is cached here.
                return ResourceCustomizerLocator.Customizer;
            }
        }

        /// <summary>
        /// Gets the localized string by specified parameters.
        /// </summary>
        /// <param name="name">The name of the resource to get.</param>
        /// <param name="args">an Object array containing zero or more objects to format.</param>
        /// <returns>The localized string by specified parameters.</returns>
        public static string GetString(string name, params object[] args)
        {
            // Name and args are passed through unchanged; any formatting of the args happens
            // inside SR.GetString.
            return Excel.SR.GetString(name, args);
        }

        /// <summary>
        /// Gets the localized string by specified parameters.
        /// </summary>
        /// <param name="name">The name of the resource to get.</param>
        /// <returns>The localized string by specified parameters.</returns>
        public static string GetString(string name)
        {
            return Excel.SR.GetString(name);
        }

        /// <summary>
        /// Gets the localized object by specified parameters.
        /// </summary>
        /// <param name="name">The name of the resource to get.</param>
        /// <returns>The localized object by specified parameters.</returns>
        public static object GetObject(string name)
        {
            return Excel.SR.GetObject(name);
        }
    }
}
