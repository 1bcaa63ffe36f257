using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Determines how reset customized strings.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.ExcelResourceCustomizer"/>
    [ComVisible(false)]
    public sealed class ExcelResourceCustomizer
    {
        /// <summary>
        /// Keys are resource names and values are the replacement text. The dictionary is created
        /// lazily by CustomizedStrings.
        /// </summary>
        Dictionary<string, string> customizedStrings;
        #region Methods

        #region  #Private

        #region CustomizedStrings

        private Dictionary<string, string> CustomizedStrings
        {
            get
            {
                // Any access through this property allocates the dictionary, including a plain
                // lookup.
                if (this.customizedStrings == null)
                {
                    this.customizedStrings = new Dictionary<string, string>();
                }
                return this.customizedStrings;
            }
        }
        #endregion //CustomizedStrings obj


        #endregion  //#Private

        #region  #Public


        /// <summary>
        /// Return the customized string by the specified resource name
        /// </summary>
        /// <param name="name">A resource name</param>
        /// <returns>The customized string, or null if none is set.</returns>
        public string GetCustomizedString(string name)
        {
            // A null name throws from Dictionary. An unknown or reset name returns null.
            if (this.CustomizedStrings.ContainsKey(name))
                return this.CustomizedStrings[name];
            return null;
        }

        /// <summary>
        /// Reset cached customized strings.
        /// </summary>
        public void ResetAllCustomizedStrings()
        {
            // Reads the field directly, so resetting never allocates the dictionary.
            if (this.customizedStrings != null)
                this.customizedStrings.Clear();
        }


        /// <summary>
        /// Reset the specified resource to the original value.
        /// </summary>
        /// <param name="name">A resource name</param>
        public void ResetCustomizedString(string name)
        {
            // Null text makes SetCustomizedString remove the entry without adding a new one.
            this.SetCustomizedString(name, null);
        }

        /// <summary>
        /// Set a customized string by the specified resource name
        /// </summary>
        /// <param name="name">A resource name</param>
        /// <param name="customizedText">A customized string</param>
        public void SetCustomizedString(string name, string customizedText)
        {
            // Removing first lets an existing name be replaced without Add throwing on a duplicate
            // key. Null text then leaves the name with no entry at all.
            if (this.CustomizedStrings.ContainsKey(name))
                this.CustomizedStrings.Remove(name);

            if (customizedText != null)
                this.CustomizedStrings.Add(name, customizedText);
        }
        #endregion  //#Public


        #endregion //Methods
    }
}
