using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 2.12 Chart
    /// 21.2.2.30 CT_Chart
    /// This complex type collectively refers to all of the OOXML DrawingML elements which together make up a chart. Specifies a particular chart.
    /// </summary>
    internal class CT_ChartEx : ISupportSetProperty
    {
        private CT_ChartTitle titleField;
        private CT_PlotAreaEx plotAreaField;
        private CT_LegendEx legendField;
        /// <summary>
        /// Title, PlotArea and Legend stay null until they are read. Only ExtLst is created here,
        /// so that extensions can be appended.
        /// </summary>
        public CT_ChartEx()
        {
            ExtLst = new List<CT_Extension>();
        }

        /// <summary>
        /// Chart Title
        /// 2.12.8 title (Title)
        /// Description: Title Containing Rich Text
        /// Available attributes:
        /// ■ pos - Position
        /// ■ align - Horizontal Alignment
        /// ■ overlay - Additional Overlay Title
        /// </summary>
        public CT_ChartTitle Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        /// <summary>
        /// Plot Area
        /// 2.12.1 plotArea (Plot Area)
        /// Plot area.
        /// Encapsulates the entire visible area representing a chart's data, in addition to other properties such as its gridlines and colors to use when displaying the chart's data.
        /// </summary>
        public CT_PlotAreaEx PlotArea
        {
            get
            {
                return this.plotAreaField;
            }
            set
            {
                this.plotAreaField = value;
            }
        }

        /// <summary>
        /// 2.12.11 legend (Legend)
        /// This element is used to represent a chart's legend in a manner that will retain its original formatting data as well as quantitatively describe its layout and properties.
        /// 21.2.2.93 CT_Legend
        /// This complex type represents the legend on the chart, combined with all of its optional settings.
        /// </summary>
        public CT_LegendEx Legend
        {
            get
            {
                return this.legendField;
            }
            set
            {
                this.legendField = value;
            }
        }
        #region List of extensions
        /// <summary>
        /// List of extensions
        /// Description: Future Schema Extension List
        /// </summary>
        public List<CT_Extension> ExtLst { get; private set; }
        #endregion List of extensions

        /// <summary>
        /// Extensions are appended, and a later Title, PlotArea or Legend element replaces an
        /// earlier one. Ids that do not match a case are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.ExtLst:
                    this.ExtLst.Add(value as CT_Extension);
                    break;
                case ElementPropertyIds.Title:
                    this.Title = value as CT_ChartTitle;
                    break;
                case ElementPropertyIds.PlotArea:
                    this.PlotArea = value as CT_PlotAreaEx;
                    break;
                case ElementPropertyIds.Legend:
                    this.Legend = value as CT_LegendEx;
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
