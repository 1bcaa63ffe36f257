/*
 * Models a chart data table as a set of optional child elements: four CT_Boolean switches for
 * horizontal borders, vertical borders, outline and keys, plus shape properties, a text body and
 * an extension list. The object is filled through SetProperty, one call per child id. Every field
 * starts null, so a child that is never supplied stays null. The class has no Read or Write method
 * of its own.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_DTable : ISupportSetProperty
	{
		private CT_Boolean showHorzBorderField;
		private CT_Boolean showVertBorderField;
		private CT_Boolean showOutlineField;
		private CT_Boolean showKeysField;
		private CT_ShapeProperties_DML spPrField;
		private CT_TextBody_DML txPrField;
		private System.Collections.Generic.List<CT_Extension> extLstField;
		public CT_Boolean ShowHorzBorder {
			get { return this.showHorzBorderField; }
			set { this.showHorzBorderField = value; }
		}
		public CT_Boolean ShowVertBorder {
			get { return this.showVertBorderField; }
			set { this.showVertBorderField = value; }
		}
		public CT_Boolean ShowOutline {
			get { return this.showOutlineField; }
			set { this.showOutlineField = value; }
		}
		public CT_Boolean ShowKeys {
			get { return this.showKeysField; }
			set { this.showKeysField = value; }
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
		public CT_DTable()
		{
		}

		#region Generated methods
		#region ISupportSetProperty Members

        /// <summary>
        /// Each recognised id replaces its slot, so a second child with the same id overwrites the
        /// first. An id not listed here is ignored. The as casts store null when the value is of
        /// another type, which clears that slot.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch ( propId )
            {
                case ElementPropertyIds.ShowHorzBorder:
                    this.ShowHorzBorder = value as CT_Boolean;
                    break;
                case ElementPropertyIds.ShowVertBorder:
                    this.ShowVertBorder = value as CT_Boolean;
                    break;
                case ElementPropertyIds.ShowOutline:
                    this.ShowOutline = value as CT_Boolean;
                    break;
                case ElementPropertyIds.ShowKeys:
                    this.ShowKeys = value as CT_Boolean;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
                // The extension list arrives as a single CT_ExtensionList value assigned to ExtLst
                // as a whole, not appended item by item. A later call replaces the earlier list.
                case ElementPropertyIds.EG_ExtensionList:
                    this.ExtLst = (value as CT_ExtensionList);
                    break;
            }
        }

		#endregion // ISupportSetProperty Members

		public override string ToString()
		{
			var type = GetType();
			return (type != null) ? type.Name : base.ToString();
		}
		#endregion // Generated methods
	}
}
