/*
 * Holds a space-separated attribute value as a list of strings, parsing attribute text into the
 * list and joining the list back into text.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

using System.Collections.Generic;

using System.Text;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// ROString="ST_Sqref"
	/// </summary>
	internal class ST_Sqref
	{
		#region Methods
		#region Internal Methods


		internal static ST_Sqref Parse( string attributeValue )
		{
			return ParseInternal( attributeValue );
		}

		internal string ToXLSX()
		{
			return ToXLSXInternal();
		}
		#endregion // Internal Methods

		#region Private Methods
		internal static ST_Sqref ParseInternal(string attributeValue)
		{
			ST_Sqref result = new ST_Sqref();
			// ParseList does the splitting, and the identity delegate keeps each item exactly as
			// the string it was.
			List<string> list = XmlNamespaceDefinitionBase.ParseList<string>(attributeValue, delegate(string val) { return val; });
			// When ParseList returns null, List stays null and ToXLSX later returns null.
			if (list != null)
			{
				// The entries are copied into a new list sized to match.
				result.List = new List<string>(list.Count);
				foreach (string next in list)
				{
					result.List.Add(next);
				}
			}
			return result;
		}

		internal string ToXLSXInternal()
		{
			// A null List gives a null string rather than an empty one.
			if (null == this.List) return null;

			StringBuilder sb = new StringBuilder();
			// i is fixed at the last index and j walks from 0 up to it, adding a space only
			// between items. For example, ["A1","B2:C3"] gives "A1 B2:C3", and an empty list gives
			// "" because i is -1 and the loop never runs.
			for (int i = this.List.Count - 1, j = 0; j <= i; j++)
			{
				string nextValue = this.List[j];
				sb.Append(nextValue);
				if (j < i)
					sb.Append(" ");
			}

			return sb.ToString();
		}
		#endregion // Private Methods
		#endregion // Methods

		#region Properties


		// DataType is 'List`1,System.Collections.Generic.List`1[System.String]'

		public System.Collections.Generic.List<string> List
		{
			get
			{
				return this._list;
			}
			set
			{
				this._list = value;
			}
		}

		#endregion // Properties

		/// <summary>
		/// A list of string values.
		/// </summary>
		#region Member Variables

		private List<string> _list;
		#endregion // Member Variables
	}
}
