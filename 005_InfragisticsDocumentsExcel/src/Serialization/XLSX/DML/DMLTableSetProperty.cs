using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// The ISupportSetProperty parts of the DrawingML table elements. No loader sets them by
	// property id today, so a child is stored by its type.

	internal partial class CT_Table
	{
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			CT_TableProperties properties = value as CT_TableProperties;
			if (properties != null)
			{
				this.TblPr = properties;
				return;
			}

			CT_TableCol column = value as CT_TableCol;
			if (column != null)
			{
				if (this.TblGrid == null)
					this.TblGrid = new List<CT_TableCol>();
				this.TblGrid.Add(column);
				return;
			}

			CT_TableRow row = value as CT_TableRow;
			if (row != null)
			{
				if (this.Tr == null)
					this.Tr = new List<CT_TableRow>();
				this.Tr.Add(row);
			}
		}
	}

	internal partial class CT_TableProperties
	{
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			CT_OfficeArtExtensionList extensions = value as CT_OfficeArtExtensionList;
			if (extensions != null)
			{
				this.ExtLst = extensions;
				return;
			}

			// tableStyle / tableStyleId choice.
			if (value != null)
				this.Item = value;
		}
	}

	internal partial class CT_ColorMappingOverride
	{
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// masterClrMapping / overrideClrMapping choice.
			if (value != null)
				this.Item = value;
		}
	}
}
