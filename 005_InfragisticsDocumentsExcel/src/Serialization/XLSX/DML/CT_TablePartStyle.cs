/*
 * Represents one part of a table style as two child slots, the cell text style and the cell style,
 * which are filled through SetProperty as each child element is parsed. No attributes are read or
 * written here.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Xml;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_TablePartStyle : ISupportSetProperty
	{




		#region tcTxStyleField

		private CT_TableStyleTextStyle tcTxStyleField;

		// remarks
		/// <summary>
		/// (Table Cell Text Style) Formatting for text within a cell.
		/// </summary>
		public CT_TableStyleTextStyle TcTxStyle
		{
			get
			{
				return this.tcTxStyleField;
			}
			set
			{
				this.tcTxStyleField = value;
			}

		}

		#endregion // tcTxStyleField

		#region tcStyleField

		private CT_TableStyleCellStyle tcStyleField;

		// remarks
		/// <summary>
		/// (Table Cell Style) Cell formatting for a part of a table.
		/// </summary>
		public CT_TableStyleCellStyle TcStyle
		{
			get
			{
				return this.tcStyleField;
			}
			set
			{
				this.tcStyleField = value;
			}

		}

		#endregion // tcStyleField

		/// <summary>
		/// Matches the id to a slot and casts with as, so a value of another type leaves that slot
		/// null; any other id is ignored without an error.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch ( propId )
			{
				default:
					break;
				case ElementPropertyIds.tcStyle:
				
					this.TcStyle = value as CT_TableStyleCellStyle;
					break;

				case ElementPropertyIds.tcTxStyle:
				
					this.TcTxStyle = value as CT_TableStyleTextStyle;
					break;
			}
		}

		#region ToString

		/// <summary>
		/// Returns the class name, "CT_TablePartStyle".
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		} 

		#endregion // ToString
	}
}
