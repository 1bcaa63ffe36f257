using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// ECMA-376, 21.2.2.192 EG_SurfaceChartShared (Shared Surface Chart Element)
    /// </summary>
    internal class EG_SurfaceChartShared
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_SurfaceChartShared"/> class.
        /// </summary>
        public EG_SurfaceChartShared()
        {
            // The list is created here so that series can be appended as soon as the object
            // exists.
            this.Ser = new List<CT_SurfaceSer>();
        }

        #endregion //Constructor

        #region Properties
        #region Wireframe

        /// <summary>
        /// Whether a given surface chart should appear as a 3-D contour bar plot with heights indicated by contour lines or be a 3-D projection looking straight down a surface plot chart.
        /// </summary>
        public CT_Boolean Wireframe
        {
            get;
            set;
        }

        #endregion //Wireframe

        #region Ser

        /// <summary>
        /// Individual series in a Chart. Since surface plots represent data sets grouped into rows and columns, the intersections of the individual series with the categories, or rows and columns, of the chart represent the individual data points to be plotted.
        /// </summary>
        public List<CT_SurfaceSer> Ser { get; private set; }

        #endregion //Ser

        #region BandFmts

        /// <summary>
        /// Band formats, or colors, to be used on this surface chart. Each band is associated with a given range of values on the surface chart, with the banding colors specified at this point in the file. A maximum of 32 such bands can be specified, with each subsequent, and repeated, band in the file rendered with the formatting of the next available formatting definition.
        /// </summary>
        public CT_BandFmts BandFmts
        {
            get;
            set;
        }

        #endregion //BandFmts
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
            // http://purl.oclc.org/ooxml/drawingml/chart/wireframe
            if (this.Wireframe != null)
                this.Wireframe.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/wireframe", "c");

            // http://purl.oclc.org/ooxml/drawingml/chart/ser
            if (this.Ser != null)
                foreach (CT_SurfaceSer item in this.Ser)
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");

            // http://purl.oclc.org/ooxml/drawingml/chart/bandFmts
            if (this.BandFmts != null)
                this.BandFmts.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bandFmts");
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
            // A series value is appended to the list, not replaced. A value that is not a
            // CT_SurfaceSer adds a null entry.
            switch (propId)
            {
                // http://purl.oclc.org/ooxml/drawingml/chart/ser
                case ElementPropertyIds.Ser_AreaSer:
                    this.Ser.Add(value as CT_SurfaceSer);
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/bandFmts
                case ElementPropertyIds.BandFmts:
                    this.BandFmts = value as CT_BandFmts;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/wireframe
                case ElementPropertyIds.Wireframe:
                    this.Wireframe = value as CT_Boolean;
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
            // This lists the same three ids that SetProperty accepts. Any other id returns false.
            switch (propId)
            {
                case ElementPropertyIds.Ser_AreaSer:
                case ElementPropertyIds.BandFmts:
                case ElementPropertyIds.Wireframe:
                    return true;
            }

            return false;
        }

        #endregion //HasProperty
    }
}
