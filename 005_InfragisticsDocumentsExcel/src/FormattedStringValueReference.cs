/*
 * Turns any value into text and holds the matching StringElement from the workbook's shared string
 * table, or an uncached element when no workbook is given. ToString returns that element's text.
 * SetWorkbook moves the element to another workbook's table.
 */
namespace Infragistics.Documents.Excel
{
	#region Using directives

	
#region Infragistics Source Cleanup Region

using System;

#endregion // Infragistics Source Cleanup Region



#endregion Using directives

	/// <summary>
	/// Reference to a StringElement which can be serialized to a workbook.
	/// </summary>
	internal class FormattedStringValueReference : IFormattedString
	{
		#region Constructor

		internal FormattedStringValueReference( object value, Workbook workbook )
		{
			this.sharedStringTable = workbook == null ? null : workbook.SharedStringTable;
			this.value = value;

			// The value must not be null, because ToString is called on it directly.
			string stringValue = this.value.ToString();

			// If the value was explicitly set to the null character, then we should be serializing 
			// the implict format.
			//
			if ( value is char && (char)value == '\0' )
				stringValue = string.Empty;

			// Keeps whatever element the cache lookup returns instead of the new one, so equal
			// strings can share one element.
			this.element = GenericCacheElement.FindExistingOrAddToCache( new StringElement( stringValue ), this.sharedStringTable );
		}

		#endregion // Constructor

		#region Member Variables

		private StringElement element;
		private GenericCachedCollection<StringElement> sharedStringTable;
		private object value;

		#endregion // Member Variables

		#region Properties

		public StringElement Element
		{
			get { return this.element; }
		}

		public object Value
		{
			get { return this.value; }
		}

		#endregion // Properties

		#region Methods

		#region Public

		#region Object

		public override string ToString()
		{
			return this.element.ToString();
		}

		#endregion Object

		#endregion Public

		#region IFormattedString Members

		void IFormattedString.SetWorkbook( Workbook workbook )
		{
			// Both fields are passed by reference, so both the table and the element are replaced
			// for the new workbook.
			StringElement.SetWorkbook( workbook, ref this.sharedStringTable, ref this.element );
		}

		#endregion

		#endregion Methods
	}
}
