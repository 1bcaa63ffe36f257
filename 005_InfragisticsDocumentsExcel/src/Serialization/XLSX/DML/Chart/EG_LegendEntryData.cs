using System;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// ECMA-376, 21.2.2.35 EG_LegendEntryData (Data Properties for Particular Legend Entry).
    /// </summary>
    internal class EG_LegendEntryData
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_LegendEntryData"/> class.
        /// </summary>
        public EG_LegendEntryData()
        {
        }

        #endregion //Constructor

        #region Properties
        #region TxPr

        /// <summary>
        /// Text properties used to format the entry's text in a legend entry in the chart.
        /// </summary>
        public CT_TextBody_DML TxPr
        {
            // When this is null, Save writes nothing for this group.
            get;
            set;
        }

        #endregion //TxPr
        #endregion //Properties

        #region Save

        /// <summary>
        /// Writes this instance to its own part.
        /// </summary>
        /// <param name="partManager">The part manager used to manage the parts.</param>
        /// <param name="saveManager">Save manager to be used during the save process.</param>
        /// <param name="writer">The writer used to save the content.</param>
        /// <param name="elementName">Unused; there is no element tag for this type.</param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, String elementName = null)
        {
            // http://purl.oclc.org/ooxml/drawingml/chart/txPr
            if (this.TxPr != null)
                TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");
        }

        #endregion //Save

        #region SetProperty

        /// <summary>
        /// Sets the value of a specified property.
        /// </summary>
        /// <param name="propId">The property to be set.</param>
        /// <param name="value">The value to set the property to.</param>
        public void SetProperty(ElementPropertyIds propId, Object value)
        {
            // Any id other than TxPr is ignored without a warning, and a value that is not a
            // CT_TextBody_DML clears TxPr.
            switch (propId)
            {
                // http://purl.oclc.org/ooxml/drawingml/chart/txPr
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
            }
        }

        #endregion //SetProperty

        #region HasProperty

        /// <summary>
        /// Returns whether the specified element has the specified property set all the way down the heirarchy.
        /// </summary>
        /// <param name="propId">The property to inspect.</param>
        /// <returns>Whether the specified element has the specified property set all the way down the heirarchy.</returns>
        public bool HasProperty(ElementPropertyIds propId)
        {
            // Only TxPr is accepted. Callers use this to decide whether an id can be routed here.
            switch (propId)
            {
                case ElementPropertyIds.TxPr:
                    return true;
            }

            return false;
        }

        #endregion //HasProperty
    }
}
