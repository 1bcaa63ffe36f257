/*
 * Groups one set of formatting parts (font, number format, fill, alignment, border, protection and
 * an extension list), each kept as a separate child object. The parser hands each finished child
 * to SetProperty with a property id, and SetProperty stores it in the matching slot. This class
 * reads and writes no attributes itself.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	using System;


	internal class CT_Dxf : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Constructor

		public CT_Dxf() : base() { }

		#endregion //Constructor

		#region Properties

		#region Font

		/// <summary>
		/// Each backing field starts null and stays null unless SetProperty or the public setter
		/// fills it. Consumers must therefore treat every part as optional.
		/// </summary>
		private CT_Font fontField;

		public CT_Font Font
		{
			get
			{
				return this.fontField;
			}
			set
			{
				this.fontField = value;
			}
		}

		#endregion //Font

		#region NumFmt

		private CT_NumFmt numFmtField;

		public CT_NumFmt NumFmt
		{
			get
			{
				return this.numFmtField;
			}
			set
			{
				this.numFmtField = value;
			}
		}

		#endregion //NumFmt

		#region Fill

		private CT_Fill fillField;

		public CT_Fill Fill
		{
			get
			{
				return this.fillField;
			}
			set
			{
				this.fillField = value;
			}
		}

		#endregion //Fill

		#region Alignment

		private CT_CellAlignment alignmentField;

		public CT_CellAlignment Alignment
		{
			get
			{
				return this.alignmentField;
			}
			set
			{
				this.alignmentField = value;
			}
		}

		#endregion //Alignment

		#region Border

		private CT_Border borderField;

		public CT_Border Border
		{
			get
			{
				return this.borderField;
			}
			set
			{
				this.borderField = value;
			}
		}

		#endregion //Border

		#region Protection

		private CT_CellProtection protectionField;

		public CT_CellProtection Protection
		{
			get
			{
				return this.protectionField;
			}
			set
			{
				this.protectionField = value;
			}
		}

		#endregion //Protection

		#region ExtLst

		private CT_ExtensionList extLstField;

		public CT_ExtensionList ExtLst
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

		#endregion //ExtLst

		#endregion //Properties

		#region ISupportSetProperty Members

		/// <summary>
		/// Each listed id sets exactly one property and replaces any earlier value. The value is
		/// converted with as, so an object of the wrong type stores null instead of throwing. Ids
		/// not listed fall through the switch and are ignored.
		/// </summary>
		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				#region Cases

				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)659:
					this.Font = value as CT_Font;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)1088:
					this.NumFmt = value as CT_NumFmt;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)630:
					this.Fill = value as CT_Fill;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)27:
					this.Alignment = value as CT_CellAlignment;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)149:
					this.Border = value as CT_Border;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)1271:
					this.Protection = value as CT_CellProtection;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)601:
					this.ExtLst = value as CT_ExtensionList;
					break;

				#endregion //Cases
			}
		}

		#endregion //ISupportSetProperty Members

		#region ToString

		/// <summary>
		/// Returns a <see cref="string"/> that represents the class name.
		/// </summary>
		/// <returns>A <see cref="string"/> that represents the class name.</returns>
		public override string ToString()
		{
			// Reports the runtime type's simple name, so a derived type would report its own name.
			Type thisType = this.GetType();

			if (thisType != null)
				return thisType.Name;

			return base.ToString();
		}

		#endregion // ToString
	}
}
