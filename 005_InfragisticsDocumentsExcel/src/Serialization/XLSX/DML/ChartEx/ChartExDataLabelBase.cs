/*
 * Holds the data label settings shared by chart-ex labels and lets a caller assign them by
 * property id through SetPropertyCore. SetPropertyCore reports whether it handled the id, so the
 * caller can deal with any other id itself.
 */
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class ChartExDataLabelBase {
		public ChartExDataLabelBase() {
			this.ExtLst = new List<CT_Extension>();
		}
		public CT_NumberFormat NumFmt { get; set; }

		public CT_ShapeProperties_DML SpPr { get; set; }

		public CT_TextBody_DML TxPr { get; set; }

		public CT_DataLabelVisibilities Visibility { get; set; }

		public string Separator { get; set; }

		/// <summary>
		/// The private setter and the constructor together keep this list non-null, so
		/// SetPropertyCore can always Add to it.
		/// </summary>
		public List<CT_Extension> ExtLst { get; private set; }

		/// <summary>
		/// Pos has no case in SetPropertyCore, so it can only be set directly.
		/// </summary>
		public ST_DataLabelPos? Pos { get; set; }

		public bool SetPropertyCore(ElementPropertyIds propId, object value) {
			bool valueAssigned = false;
			switch (propId) {
				case ElementPropertyIds.NumFmt:
					this.NumFmt = value as CT_NumberFormat;
					valueAssigned = true;
					break;
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					valueAssigned = true;
					break;
				case ElementPropertyIds.TxPr:
					this.TxPr = value as CT_TextBody_DML;
					valueAssigned = true;
					break;
				case ElementPropertyIds.Visibility:
					this.Visibility = value as CT_DataLabelVisibilities;
					valueAssigned = true;
					break;
				case ElementPropertyIds.Separator:
					this.Separator = value as string;
					valueAssigned = true;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst.Add(value as CT_Extension);
					valueAssigned = true;
					break;
			}
			// true means the id matched a case, not that a non-null value was stored: a type
			// mismatch still stores null and returns true, while an unmatched id returns false.
			return valueAssigned;
		}
	}
}
