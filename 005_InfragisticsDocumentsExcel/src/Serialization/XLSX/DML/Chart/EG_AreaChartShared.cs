using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// ECMA-376, 21.2.2.7 EG_AreaChartShared (Shared Area Chart Element).
    /// </summary>
    internal class EG_AreaChartShared
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_AreaChartShared"/> class.
        /// </summary>
        public EG_AreaChartShared()
        {
            // The list is created up front so that SetProperty can append to it and Save can loop
            // over it without null checks.
            this.Ser = new List<CT_AreaSer>();
        }

        #endregion //Constructor

        #region Grouping
        /// <summary>
        /// Gets or sets the element which specifies the type of grouping for an area series.
        /// </summary>
        public CT_Grouping Grouping
        {
            get;
            set;
        }
        #endregion //Grouping

        #region VaryColors
        /// <summary>
        /// Gets or sets the element which specifies whether each data marker
        /// in the chart is to be assigned either its own unique color or assigned one of the colors from the
        /// color scheme.
        /// </summary>
        public CT_Boolean VaryColors
        {
            get;
            set;
        }
        #endregion //VaryColors

        #region Ser
        /// <summary>
        /// Gets the elements which specify the individual series information which defines the
        /// series to be shown on the chart.
        /// </summary>
        public List<CT_AreaSer> Ser { get; private set; }
        #endregion //Ser

        #region DLbls
        /// <summary>
        /// Gets or sets the element which specifies the default data label
        /// properties for the chart, providing a default for the entire chart which specifies the different
        /// additional pieces of information to display on each data label for this chart group. A single
        /// data label is associated with each data point within a series.
        /// </summary>
        public CT_DLbls DLbls
        {
            get;
            set;
        }
        #endregion //DLbls

        #region DropLines
        /// <summary>
        /// Gets or sets the element which specifies
        /// the drop lines to be viewed on the chart.
        /// </summary>
        public CT_ChartLines DropLines
        {
            get;
            set;
        }
        #endregion //DropLines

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
            // http://purl.oclc.org/ooxml/drawingml/chart/grouping
            if (this.Grouping != null)
            {
                this.Grouping.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/grouping");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/varyColors
            if (this.VaryColors != null)
            {
                this.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/ser
            foreach (CT_AreaSer item in this.Ser)
            {
                item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/dLbls
            if (this.DLbls != null)
            {
                this.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/dropLines
            if (this.DropLines != null)
            {
                this.DropLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dropLines");
            }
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
            switch (propId)
            {
                case ElementPropertyIds.Grouping:
                    this.Grouping = value as CT_Grouping;
                    break;

                case ElementPropertyIds.VaryColors:
                    this.VaryColors = value as CT_Boolean;
                    break;

                // Each call appends a series rather than replacing one, so duplicates are kept. A
                // value of the wrong type adds a null entry.
                case ElementPropertyIds.Ser_AreaSer:
                    this.Ser.Add(value as CT_AreaSer);
                    break;

                case ElementPropertyIds.DLbls:
                    this.DLbls = value as CT_DLbls;
                    break;

                case ElementPropertyIds.DropLines:
                    this.DropLines = value as CT_ChartLines;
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
            // This must list the same ids as SetProperty, including the repeating series id.
            switch (propId)
            {
                case ElementPropertyIds.Grouping:
                case ElementPropertyIds.VaryColors:
                case ElementPropertyIds.Ser_AreaSer:
                case ElementPropertyIds.DLbls:
                case ElementPropertyIds.DropLines:
                    return true;
            }

            return false;
        }
        #endregion //HasProperty

    }

}
