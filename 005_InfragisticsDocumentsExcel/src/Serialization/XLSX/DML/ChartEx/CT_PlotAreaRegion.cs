using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 2.12.2 plotAreaRegion (Plot Area Region)
    /// Container for chart data. Contains all the graphical aspects for a chart's data. All types of charts support this element, although not all formatting elements are valid in all ChartSpace parts.
    /// 21.2.2.20 CT_PlotAreaRegion
    /// This complex type is used to globally identify a region on the chart where various objects are plotted.
    /// </summary>
    internal class CT_PlotAreaRegion : ISupportSetProperty
    {
        /// <summary>
        /// The constructor creates both lists, so SetProperty can append to them without a null
        /// check.
        /// </summary>
        public CT_PlotAreaRegion()
        {
            Series = new List<CT_Series>();
            ExtLst = new List<CT_Extension>();
        }

        /// <summary>
        /// 2.12.2.6 plotSurface (Plot Surface)
        /// Background of the plot area.
        /// This element specifies the appearance of the walls (e.g. background color) on a chart's plot area.
        /// </summary>
        public CT_PlotSurface PlotSurface { get; set; }

        /// <summary>
        /// 2.12.2.2 series (Series)
        /// Series.
        /// One or more series elements that specify the individual chart parts that will be colored and shaped for each set of data on a standard chart.
        /// </summary>
        public List<CT_Series> Series { get; private set; }

        /// <summary>
        /// List of extensions Description: Future Schema Extension List
        /// </summary>
        public List<CT_Extension> ExtLst { get; private set; }

        /// <summary>
        /// Called once for each child element that is read. A Series or ExtLst element is appended,
        /// so repeated elements keep their document order. A PlotSurface element replaces any
        /// earlier one.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.PlotSurface:
                    // The "as" cast leaves the property null when the value is of another type,
                    // and no error is raised.
                    this.PlotSurface = value as CT_PlotSurface;
                    break;
                case ElementPropertyIds.Series:
                    this.Series.Add(value as CT_Series);
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst.Add(value as CT_Extension);
                    break;
            }
        }

        /// <summary>
        /// Returns the runtime type name, so a derived type reports its own name. GetType never
        /// returns null, so the fallback is not reached in practice.
        /// </summary>
        public override string ToString()
        {
            var type = this.GetType();
            if (type != null)
            {
                return type.Name;
            }
            return base.ToString();
        }
    }
}
