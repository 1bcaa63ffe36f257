using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// parent: CT_ChartEx
    /// 2.12.1 plotArea (Plot Area)
    /// Plot area.
    /// Encapsulates the entire visible area representing a chart's data, in addition to other properties such as its gridlines and colors to use when displaying the chart's data.
    /// 21.2.2.66 CT_PlotArea
    /// This complex type is used to collectively reference all the plotted regions on a chart.
    /// Not only does the plotArea represent where the chart data is plotted on the chart, but it also collectively establishes its entire region. With that understanding, everything else on the chart can be evaluated in relation to it.
    /// </summary>
    internal class CT_PlotAreaEx : ISupportSetProperty
    {
        private CT_PlotAreaRegion plotAreaRegionField;
        /// <summary>
        /// Only the axis list is created here. Axes can be appended straight away, while
        /// PlotAreaRegion and SpPr stay null until they are read.
        /// </summary>
        public CT_PlotAreaEx()
        {
            Axes = new List<CT_Axis>();
        }
        /// <summary>
        /// 2.12.2 plotAreaRegion (Plot Area Region)
        /// Container for chart data. Contains all the graphical aspects for a chart's data. All types of charts support this element, although not all formatting elements are valid in all ChartSpace parts.
        /// </summary>
        public CT_PlotAreaRegion PlotAreaRegion
        {
            get
            {
                return this.plotAreaRegionField;
            }
            set
            {
                this.plotAreaRegionField = value;
            }
        }

        /// <summary>
        /// 2.12.4 axis (Axis)
        /// Axes array.
        /// All types of charts can have two or three axes that determine where a chart's data can be plotted. Axes provide a two-dimensional frame of reference in which to plot data when combined with each other. In the case of 3-D charts, axes also specify a base in addition to x and y-axes to allow for data plotting in 3-D space.
        /// The contents of the axis element will vary depending on the type of axis present in the chart.
        /// </summary>
        public List<CT_Axis> Axes { get; private set; }

        /// <summary>
        /// 2.12.3 spPr (Shape Properties)
        /// Shape properties.
        /// This element specifies visual shape properties and effects that can be applied to a shape on a chart.
        /// </summary>
        public CT_ShapeProperties_DML SpPr { get; set; }

        public List<CT_Extension> ExtLst { get; set; }

        /// <summary>
        /// Maps a child element that was read to its member. Each axis is appended, so the list
        /// keeps the order of the document. PlotAreaRegion and SpPr are replaced by any later
        /// element of the same kind.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.PlotAreaRegion:
                    this.PlotAreaRegion = value as CT_PlotAreaRegion;
                    break;
                case ElementPropertyIds.Axes:
                    this.Axes.Add(value as CT_Axis);
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.ExtLst:
                    if (this.ExtLst == null)
                        this.ExtLst = new List<CT_Extension>();
                    this.ExtLst.Add(value as CT_Extension);
                    break;
                
            }
        }

        /// <summary>
        /// Returns the runtime type name for debugging views.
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
