using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Provides Properties and methods that determine how the documents engine outputs text.  (Grammar, Language, Alternate Descriptions, etc)
	/// </summary>
	[ComVisible( false )]
	public sealed class DocumentsCoreResourceCustomizer
	{
		private Dictionary<string, string> customizedStrings;

        /// <summary>
        /// Created on first access; reset methods read the field directly so they never allocate
        /// it.
        /// </summary>
        private Dictionary<string, string> CustomizedStrings
		{
			get
			{
				if ( customizedStrings == null)
				{
					this.customizedStrings = new Dictionary<string, string>();
				}
				return this.customizedStrings;
			}
		}


		/// <summary>
		/// Gets the customized string for the specified resource name. Resource names are static and can be found in the <see cref="DocumentsCoreResourceNames"/> class.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public string GetCustomizedString(string name)
		{
			// Null means no override exists. A null name throws from the dictionary. Names are
			// matched case-sensitively.
			if (CustomizedStrings.ContainsKey(name) == true)
			{
				return CustomizedStrings[name];
			}
			return null;
		}

		/// <summary>
		/// Resets all customized resources to the built in errors and resource strings.
		/// </summary>
		public void ResetAllCustomizedStrings()
		{
			if (this.customizedStrings != null)
			{
				this.customizedStrings.Clear();
			}
		}

		/// <summary>
		/// Resets a customized resource string to the built in value
		/// </summary>
		/// <param name="name"></param>
		public void ResetCustomizedString(string name)
		{
			this.SetCustomizedString(name, null);
		}

		/// <summary>
		/// Sets the override string for the named resource.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="customizedText"></param>
		public void SetCustomizedString(string name, string customizedText)
		{
			// Removing first lets a set replace an existing value; null text only removes, which
			// is how ResetCustomizedString works.
			if (CustomizedStrings.ContainsKey(name) )
			{
				CustomizedStrings.Remove(name);
			}
			if (customizedText != null )
			{
				CustomizedStrings.Add(name, customizedText);
			}
		}
	}
}
