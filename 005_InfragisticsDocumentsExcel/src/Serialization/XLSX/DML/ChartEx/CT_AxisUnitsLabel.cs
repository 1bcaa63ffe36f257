using Chart = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Axis unit label settings.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_AxisUnitsLabel"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_AxisUnitsLabel"/>
    internal class CT_AxisUnitsLabel : ISupportSetProperty
    {
        #region Constructor

        /// <summary>
        /// The list is set here and cannot be replaced, so appends are always possible.
        /// </summary>
        public CT_AxisUnitsLabel()
        {
            this.ExtLst = new List<CT_Extension>();
        }

        #endregion Constructor

        #region Properties

        #region Tx

        /// <summary>
        /// Gets or sets the Tx
        /// </summary>
        public CT_Text Tx
        {
            get;
            set;
        }

        #endregion Tx

        #region SpPr

        /// <summary>
        /// Gets or sets the SpPr
        /// </summary>
        public CT_ShapeProperties_DML SpPr
        {
            get;
            set;
        }

        #endregion SpPr

        #region TxPr

        /// <summary>
        /// Gets or sets the TxPr
        /// </summary>
        public CT_TextBody_DML TxPr
        {
            get;
            set;
        }

        #endregion TxPr

        #region ExtLst

        /// <summary>
        /// Gets the ExtLst
        /// </summary>
        public List<CT_Extension> ExtLst
        {
            get;
            private set;
        }

        #endregion ExtLst

        #endregion Properties

        #region Methods

        #region SetProperty

        /// <summary>
        /// This method is to be called by the read managers to set element property values. What the method does exactly with the specified value depends on the implementing class.
        /// </summary>
        /// <param name="propId">Property identifier. Identifies element’s property that is to be set.</param>
        /// <param name="value">Property value. The method implementation can allow either specific or any object type as property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Each single-valued child replaces what was set before; only extensions accumulate. A
            // value of the wrong type is stored as null.
            switch (propId)
            {
                case ElementPropertyIds.CT_Chart_Text:
                    this.Tx = value as CT_Text;
                    break;

                case ElementPropertyIds.CT_ShapeProperties_DML:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;

                case ElementPropertyIds.CT_TextBody_DML:
                    this.TxPr = value as CT_TextBody_DML;
                    break;

                case ElementPropertyIds.CT_Extension:
                    this.ExtLst.Add(value as CT_Extension);
                    break;
            }
        }

        #endregion SetProperty

        #region ToString

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            Type thisType = this.GetType();
            if (thisType != null)
            {
                return thisType.Name;
            }

            return base.ToString();
        }

        #endregion ToString

        #endregion Methods
    }
}
