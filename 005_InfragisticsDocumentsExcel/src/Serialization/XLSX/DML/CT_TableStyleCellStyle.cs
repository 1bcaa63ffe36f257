/*
 * Models cell formatting within a table style. The border style and 3-D settings sit in named
 * slots, while fill choices are delegated to a lazily built EG_ThemeableFillStyle group.
 * SetProperty routes its two known ids to their slots and offers every other id to the fill group.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Xml;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_TableStyleCellStyle : ISupportSetProperty
	{




		#region tcBdrField

		private CT_TableCellBorderStyle tcBdrField;

		// remarks
		/// <summary>
		/// (Table Cell Border Style) Formatting information for table cell borders. 
		/// </summary>
		public CT_TableCellBorderStyle TcBdr
		{
			get
			{
				return this.tcBdrField;
			}
			set
			{
				this.tcBdrField = value;
			}

		}

		#endregion // tcBdrField

		#region cell3DField

		private CT_Cell3D cell3DField;

		// remarks
		/// <summary>
		/// Cell 3D
		/// </summary>
		public CT_Cell3D Cell3D
		{
			get
			{
				return this.cell3DField;
			}
			set
			{
				this.cell3DField = value;
			}

		}

		#endregion // cell3DField

		#region EG_ThemeableFillStyle Group

		/// <summary>
		/// Created on the first read of Group and kept afterwards, so Group never returns null and
		/// later calls reach the same instance.
		/// </summary>
		EG_ThemeableFillStyle _group;

		/// <summary>
		/// Fill
		/// </summary>
		public EG_ThemeableFillStyle Group
		{
			get
			{
				if ( null == this._group )
					_group = new EG_ThemeableFillStyle();

				return _group;
			}
		}
		#endregion //EG_ThemeableFillStyle Group

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch ( propId )
			{
				default:
					// Reaching this branch reads Group, which creates the fill group even when the
					// id turns out to be unknown to it; ids the group does not recognise are
					// dropped.
					if ( this.Group.HasProperty( propId ) )
						this.Group.SetProperty( propId, value );

					break;
				case ElementPropertyIds.cell3D:
				
					this.Cell3D = value as CT_Cell3D;
					break;

				case ElementPropertyIds.tcBdr:
				
					this.TcBdr = value as CT_TableCellBorderStyle;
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
