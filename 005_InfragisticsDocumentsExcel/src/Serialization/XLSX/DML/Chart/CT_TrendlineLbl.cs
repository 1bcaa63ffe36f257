/*
 * Collects the parsed children of a chart trendline label as a reader hands them over through
 * SetProperty. Each child comes as a finished object tagged with an element id. The switch stores
 * the object in the matching property and replaces anything stored there before. The class has no
 * reading or writing logic of its own.
 */
using System;
using System.Windows.Markup;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Infragistics.Documents.Excel.Serialization.Common;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal class CT_TrendlineLbl : ISupportSetProperty
	{
		private CT_Layout layoutField;
		private CT_Tx txField;
		private CT_NumFmt_Chart numFmtField;
		private CT_ShapeProperties_DML spPrField;
		private CT_TextBody_DML txPrField;
		private List<CT_Extension> extLstField;
		#region Properties

		public CT_Layout Layout { get { return layoutField; } set { layoutField = value; } }

		public CT_Tx Tx { get { return txField; } set { txField = value; } }

		public CT_NumFmt_Chart NumFmt { get { return numFmtField; } set { numFmtField = value; } }

		public CT_ShapeProperties_DML SpPr { get { return spPrField; } set { spPrField = value; } }

		public CT_TextBody_DML TxPr { get { return txPrField; } set { txPrField = value; } }

		public List<CT_Extension> ExtLst { get { return extLstField; } set { extLstField = value; } }

		#endregion // Properties

        #region Methods

        #region Interface implementation

        #region ISupportSetProperty

        /// <summary>
        /// Each case casts with as, so an object of the wrong type for its id is stored as null.
        /// Ids with no case, such as one meant for another element, hit the empty default and are
        /// ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Layout876:
                    this.Layout = value as CT_Layout;
                    break;
                case ElementPropertyIds.Tx1776:
                    this.Tx = value as CT_Tx;
                    break;
                case ElementPropertyIds.NumFmt1088:
                    this.NumFmt = value as CT_NumFmt_Chart;
                    break;
                case ElementPropertyIds.SpPr1570:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.TxPr1783:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
                // The CT_ExtensionList cast result is assigned to the List<CT_Extension>-typed
                // ExtLst.
                case ElementPropertyIds.ExtLst601:
                    this.ExtLst = (value as CT_ExtensionList);
                    break;

                default:
                    break;
            }
        }

        #endregion	// ISupportSetProperty

        #endregion	// Interface implementation

        #region Overridden Methods
		/// <summary>
		/// Returns the simple class name, CT_TrendlineLbl.
		/// </summary>
		public override string ToString()
		{
			Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}

		#endregion // Overridden Methods

		#endregion // Methods
	}
}
