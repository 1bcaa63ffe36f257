using System;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// ECMA-376, 21.2.2.55 EG_SerShared (Shared Group of Individual Series Properties)
    /// </summary>
    internal class EG_SerShared
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_SerShared"/> class.
        /// </summary>
        public EG_SerShared()
        {
        }

        #endregion //Constructor

        #region Properties
        #region Idx

        /// <summary>
        /// Index value which specifies a unique identifier for this particular series. This index value is used to specify which data is represented by the series with the associated index value.
        /// </summary>
        public CT_UnsignedInt Idx
        {
            // Each of these properties is optional, and when it is null Save leaves it out.
            get;
            set;
        }

        #endregion //Idx

        #region Order
        /// <summary>
        /// Gets or sets the order value which specifies the sort order of this series. This order is used to
        /// determine the placement of the given series with respect to the rest of the series in the chart. A
        /// particular data series is supposed to be placed before than data series with a higher order value.
        /// </summary>
        public CT_UnsignedInt Order
        {
            get;
            set;
        }
        #endregion //Order

        #region Tx
        /// <summary>
        /// Gets or sets the Tx element which specifies the text to be used when displaying
        /// any textual information associated with this series. This includes the legend entry and data
        /// point label.
        /// </summary>
        public CT_SerTx Tx
        {
            get;
            set;
        }
        #endregion //Tx

        #region SpPr
        /// <summary>
        /// Gets or sets the element which specifies the shape properties which shall be used to render this
        /// series. The color of the series is specified by the fill properties for this series. In addition, the
        /// line properties of the series define how the separate points are interconnected.
        /// </summary>
        public CT_ShapeProperties_DML SpPr
        {
            get;
            set;
        }
        #endregion //SpPr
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
            // http://purl.oclc.org/ooxml/drawingml/chart/idx
            if (this.Idx != null)
                this.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");
            // http://purl.oclc.org/ooxml/drawingml/chart/order
            if (this.Order != null)
                this.Order.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/order", "c");
            // http://purl.oclc.org/ooxml/drawingml/chart/tx
            if (this.Tx != null)
                this.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");
            // http://purl.oclc.org/ooxml/drawingml/chart/spPr
            if (this.SpPr != null)
                this.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");
        }

        #endregion //Save

        #region SetProperty
        /// <summary>
        /// Sets the value of a specified property.
        /// </summary>
        /// <param name="propId">The property to be set.</param>
        /// <param name="value">The value to set the property to.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // A value of the wrong type stores null. Any other id is ignored.
            switch (propId)
            {
                case ElementPropertyIds.Idx:
                    this.Idx = value as CT_UnsignedInt;
                    break;

                case ElementPropertyIds.Order:
                    this.Order = value as CT_UnsignedInt;
                    break;

                case ElementPropertyIds.Tx:
                    this.Tx = value as CT_SerTx;
                    break;

                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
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
            // This lists the same four ids that SetProperty accepts.
            switch (propId)
            {
                case ElementPropertyIds.Idx:
                case ElementPropertyIds.Order:
                case ElementPropertyIds.Tx:
                case ElementPropertyIds.SpPr:
                    return true;
            }

            return false;
        }
        #endregion //HasProperty
    }

}
