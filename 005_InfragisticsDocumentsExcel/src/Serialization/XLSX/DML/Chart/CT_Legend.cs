/*
 * Collects the children of a chart legend: its position, any number of legend entries, a layout,
 * an overlay flag, shape and text properties, and an extension list. The object is built by
 * SetProperty calls, one per child. Each single-valued child replaces its slot, while legend
 * entries accumulate in a list. Every field starts null, so absent children stay null, and
 * LegendEntry stays null until the first entry arrives.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_Legend : ISupportSetProperty
	{
		private CT_LegendPos legendPosField;
		/// <summary>
		/// This list is created lazily by SetProperty, so code reading it must allow for null when
		/// the legend had no entries.
		/// </summary>
		private System.Collections.Generic.List<CT_LegendEntry> legendEntryField;
		private CT_Layout layoutField;
		private CT_Boolean overlayField;
		private CT_ShapeProperties_DML spPrField;
		private CT_TextBody_DML txPrField;
		private System.Collections.Generic.List<CT_Extension> extLstField;
		public CT_LegendPos LegendPos {
			get { return this.legendPosField; }
			set { this.legendPosField = value; }
		}
		public System.Collections.Generic.List<CT_LegendEntry> LegendEntry {
			get { return this.legendEntryField; }
			set { this.legendEntryField = value; }
		}
		public CT_Layout Layout {
			get { return this.layoutField; }
			set { this.layoutField = value; }
		}
		public CT_Boolean Overlay {
			get { return this.overlayField; }
			set { this.overlayField = value; }
		}
		public CT_ShapeProperties_DML SpPr {
			get { return this.spPrField; }
			set { this.spPrField = value; }
		}
		public CT_TextBody_DML TxPr {
			get { return this.txPrField; }
			set { this.txPrField = value; }
		}
		public System.Collections.Generic.List<CT_Extension> ExtLst {
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		public CT_Legend()
		{
		}

		#region Generated methods
		public override string ToString()
		{
			var type = GetType();
			return (type != null) ? type.Name : base.ToString();
		}
        #region ISupportSetProperty Members

        /// <summary>
        /// Ids not listed here are ignored. The as casts mean a value of another type is stored, or
        /// for entries added, as null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch ( propId )
            {
                case ElementPropertyIds.LegendPos:
                    this.LegendPos = value as CT_LegendPos;
                    break;
                case ElementPropertyIds.LegendEntry:
                    // The list is created on the first entry, and later entries append in call
                    // order. For example, three LegendEntry calls give a list of three, in the
                    // order they were made.
                    if (this.LegendEntry == null)
                        this.LegendEntry = new System.Collections.Generic.List<CT_LegendEntry>();
                    this.LegendEntry.Add(value as CT_LegendEntry);
                    break;
                case ElementPropertyIds.Layout:
                    this.Layout = value as CT_Layout;
                    break;
                case ElementPropertyIds.Overlay:
                    this.Overlay = value as CT_Boolean;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
                case ElementPropertyIds.EG_ExtensionList:
                    this.ExtLst = (value as CT_ExtensionList);
                    break;
            }
        }

        #endregion // ISupportSetProperty Members

		#endregion // Generated methods
	}
}
