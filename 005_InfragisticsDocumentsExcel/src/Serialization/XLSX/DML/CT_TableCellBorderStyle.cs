using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Xml;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Holds up to eight border lines and an extension list. Each starts null, and a null side
	/// means the file supplied no element for that border.
	/// </summary>
	internal class CT_TableCellBorderStyle : ISupportSetProperty
	{




		#region leftField

		private CT_ThemeableLineStyle leftField;

		// remarks
		/// <summary>
		/// (Left Border) Formatting for a table cell's left border.
		/// </summary>
		public CT_ThemeableLineStyle Left
		{
			get
			{
				return this.leftField;
			}
			set
			{
				this.leftField = value;
			}

		}

		#endregion // leftField

		#region rightField

		private CT_ThemeableLineStyle rightField;

		// remarks
		/// <summary>
		/// (Right Border) Formatting for a table cell's right border.
		/// </summary>
		public CT_ThemeableLineStyle Right
		{
			get
			{
				return this.rightField;
			}
			set
			{
				this.rightField = value;
			}

		}

		#endregion // rightField

		#region topField

		private CT_ThemeableLineStyle topField;

		// remarks
		/// <summary>
		/// (Top Border) Formatting for a table cell's top border.
		/// </summary>
		public CT_ThemeableLineStyle Top
		{
			get
			{
				return this.topField;
			}
			set
			{
				this.topField = value;
			}

		}

		#endregion // topField

		#region bottomField

		private CT_ThemeableLineStyle bottomField;

		// remarks
		/// <summary>
		/// (Bottom Border) Formatting for a table cell's bottom border.
		/// </summary>
		public CT_ThemeableLineStyle Bottom
		{
			get
			{
				return this.bottomField;
			}
			set
			{
				this.bottomField = value;
			}

		}

		#endregion // bottomField

		#region insideHField

		private CT_ThemeableLineStyle insideHField;

		// remarks
		/// <summary>
		/// (Horizontal Border) Formatting for all cells' interior horizontal borders.
		/// </summary>
		public CT_ThemeableLineStyle InsideH
		{
			get
			{
				return this.insideHField;
			}
			set
			{
				this.insideHField = value;
			}

		}

		#endregion // insideHField

		#region insideVField

		private CT_ThemeableLineStyle insideVField;

		// remarks
		/// <summary>
		/// (Vertical Border) Formatting for all cells' interior vertical borders. 
		/// </summary>
		public CT_ThemeableLineStyle InsideV
		{
			get
			{
				return this.insideVField;
			}
			set
			{
				this.insideVField = value;
			}

		}

		#endregion // insideVField

		#region tl2brField

		private CT_ThemeableLineStyle tl2brField;

		// remarks
		/// <summary>
		/// (Top Left to Bottom Right) Diagonal Border
		/// </summary>
		public CT_ThemeableLineStyle Tl2br
		{
			get
			{
				return this.tl2brField;
			}
			set
			{
				this.tl2brField = value;
			}

		}

		#endregion // tl2brField

		#region tr2blField

		private CT_ThemeableLineStyle tr2blField;

		// remarks
		/// <summary>
		/// (Top Right to Bottom Left) Diagonal Border
		/// </summary>
		public CT_ThemeableLineStyle Tr2bl
		{
			get
			{
				return this.tr2blField;
			}
			set
			{
				this.tr2blField = value;
			}

		}

		#endregion // tr2blField

		#region extLstField

		private CT_OfficeArtExtensionList extLstField;

		// remarks
		/// <summary>
		/// Extension List
		/// </summary>
		public CT_OfficeArtExtensionList ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}

		}

		#endregion // extLstField
		/// <summary>
		/// Each id maps to exactly one border property. The "as" cast stores null for a value of
		/// the wrong type, replacing any earlier line on that side. Ids not listed are ignored.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch ( propId )
			{
				default:
					break;
				case ElementPropertyIds.left:
				
					this.Left = value as CT_ThemeableLineStyle;
					break;

				case ElementPropertyIds.right:
				
					this.Right = value as CT_ThemeableLineStyle;
					break;

				case ElementPropertyIds.top:
				
					this.Top = value as CT_ThemeableLineStyle;
					break;

				case ElementPropertyIds.bottom:
				
					this.Bottom = value as CT_ThemeableLineStyle;
					break;

				case ElementPropertyIds.insideH:
				
					this.InsideH = value as CT_ThemeableLineStyle;
					break;

				case ElementPropertyIds.insideV:
				
					this.InsideV = value as CT_ThemeableLineStyle;
					break;

				case ElementPropertyIds.tl2br:
				
					this.Tl2br = value as CT_ThemeableLineStyle;
					break;

				case ElementPropertyIds.tr2bl:
				
					this.Tr2bl = value as CT_ThemeableLineStyle;
					break;

				case ElementPropertyIds.extLst:
				
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;
			}
		}

		#region ToString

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
