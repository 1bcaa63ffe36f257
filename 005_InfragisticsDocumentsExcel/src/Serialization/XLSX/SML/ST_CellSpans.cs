/*
 * Holds a cell span value as a list of strings and converts between an attribute string and that
 * list. Parse hands the text to a shared list parser with an identity selector, and ToXLSX joins
 * the items back with single spaces.
 */
using System.Text;
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class ST_CellSpans
	{
		public ST_CellSpans()
		{
            this.List = new System.Collections.Generic.List<string>();
		}

		#region Properties

        public System.Collections.Generic.List<string> List
        {
            get;
            private set;
        }
		#endregion //Properties

		#region Methods

		#region Internal Static Methods
		#region Parse
		internal static ST_CellSpans Parse(string attributeValue)
		{
			return ParseInternal(attributeValue);
		} 
		#endregion //Parse
		#endregion //Internal Static Methods

		#region ToXLSX
		internal string ToXLSX()
		{
			return ToXLSXInternal();
		}
		#endregion //ToXLSX
		#region Private/Internal Methods
		#region ParseInternal
		internal static ST_CellSpans ParseInternal(string attributeValue)
		{
			ST_CellSpans result = new ST_CellSpans();
			result.List = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseList(attributeValue, (value) => { return value; });
			
			return result;
		} 
		#endregion //ParseInternal

		#region ToXLSXInternal
		internal string ToXLSXInternal()
		{
			StringBuilder sb = new StringBuilder();

			// last is Count - 1, so a space follows every item except the final one. For items
			// "1:5" and "7:9" the result is "1:5 7:9". An empty list gives -1, skips the loop and
			// returns an empty string.
			for (int i = 0, last = List.Count - 1; i <= last; i++)
			{
				string item = List[i];
				sb.Append(item);
				if (i < last) sb.Append(" ");
			}
			return sb.ToString();
		} 
		#endregion //ToXLSXInternal
		#endregion //Private/Internal Methods
		#endregion //Methods
	}
}
