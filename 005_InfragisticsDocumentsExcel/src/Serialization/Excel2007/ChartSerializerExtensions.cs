/*
 * Fills DrawingML chart objects from the library's own chart model so they can be saved
 * afterwards. The methods cover data-label settings, picture options from a series or a single
 * data point, and a fill chosen by its concrete fill type. Each method writes only onto the object
 * it extends, and some steps leave properties untouched when there is nothing to set.
 */
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal static partial class ChartSerializerExtensions
    {
        /// <summary>
        /// Copies a data label's resolved settings onto the shared label group. A null igLabel
        /// returns at once and leaves instance unchanged. Otherwise igSeries is dereferenced, so it
        /// must be non-null.
        /// </summary>
        public static void InitializeFrom(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_DLblShared instance, Infragistics.Documents.Excel.Charts.DataLabel igLabel, Infragistics.Documents.Excel.Charts.Series igSeries, Sheet sheet)
        {
            if (igLabel == null)
                return;

            instance.ShowBubbleSize = igLabel.ShowBubbleSizeResolved;
            instance.ShowCatName = igLabel.ShowCategoryNameResolved;
            instance.ShowLegendKey = igLabel.ShowLegendKeyResolved;
            instance.ShowPercent = igLabel.ShowPercentageResolved;
            instance.ShowSerName = igLabel.ShowSeriesNameResolved;
            instance.ShowVal = igLabel.ShowValueResolved;

            var fill = igLabel.FillResolved;
            var border = igLabel.BorderResolved;
            var defaultFont = igLabel.DefaultFontResolved;

            // Shape properties are built only when there is a fill or a border. Text properties,
            // by contrast, are always set.
            if (fill != null || border != null)
                instance.SpPr = ChartSerializer.To_CT_ShapeProperties_DML(sheet, fill, border, null);

            var bodyProperties =
                ChartSerializer.To_CT_TextBodyProperties_DML(sheet,
                    igLabel.Rotation,
                    igLabel.HorizontalOverflow,
                    igLabel.VerticalOverflow,
                    igLabel.TextDirection,
                    igLabel.WrapText,
                    igLabel.VerticalAlignment);

            instance.TxPr = ChartSerializer.To_CT_TxPr(sheet, bodyProperties, defaultFont, null, igLabel.ReadingOrder);

            // An empty or null number format or separator leaves those properties as they were.
            if (!string.IsNullOrEmpty(igLabel.NumberFormat))
                instance.NumFmt = ChartSerializer.To_CT_NumFmt(igLabel);

            if (!string.IsNullOrEmpty(igLabel.Separator))
                instance.Separator = igLabel.Separator;

            DataLabelPosition position = igLabel.LabelPosition.ResolveForChartType(igSeries.ChartType);

            // The position is first resolved for the series' chart type. Default and Custom set
            // nothing, so DLblPos keeps its prior value. Any other position is converted and
            // written.
            switch (position)
            {
                case DataLabelPosition.Default:
                    break;

                case DataLabelPosition.Custom:
                    break;

                default:
                    instance.DLblPos = new CT_DLblPos {
                        Val = position.To_ST_DLblPos()
                    };
                    break;
            }
        }
        
        /// <summary>
        /// Sets the same fields from a series, in the same way, as SetPicOptions(Series).
        /// </summary>
        public static void SetShowProps(this CT_PictureOptions instance, Infragistics.Documents.Excel.Charts.Series igSeries)
        {
            instance.ApplyToEnd = igSeries.ApplyPicToEnd;
            instance.ApplyToFront = igSeries.ApplyPicToFront;
            instance.ApplyToSides = igSeries.ApplyPicToSides;

            instance.PictureFormat = new CT_PictureFormat {
                Val = DMLChartExtensions.To_ST_PictureFormat(igSeries.PictureType)
            };

            instance.PictureStackUnit = new CT_PictureStackUnit {
                Val = igSeries.PictureUnit,
            };
        }

        public static void SetPicOptions(this CT_PictureOptions instance, Infragistics.Documents.Excel.Charts.Series igSeries)
        {
            instance.ApplyToEnd = igSeries.ApplyPicToEnd;
            instance.ApplyToFront = igSeries.ApplyPicToFront;
            instance.ApplyToSides = igSeries.ApplyPicToSides;

            instance.PictureFormat = new CT_PictureFormat {
                Val = DMLChartExtensions.To_ST_PictureFormat(igSeries.PictureType)
            };

            instance.PictureStackUnit = new CT_PictureStackUnit {
                Val = igSeries.PictureUnit,
            };
        }

        /// <summary>
        /// Per-point values may be unset. Each one is converted to bool? and assigned only if it
        /// has a value, so unset flags keep whatever instance already holds.
        /// </summary>
        public static void SetPicOptions(this CT_PictureOptions instance, Infragistics.Documents.Excel.Charts.DataPoint igDataPoint)
        {
            bool? applyPicToEnd = Utilities.ToBoolean(igDataPoint.ApplyPicToEnd);
            bool? applyPicToFront = Utilities.ToBoolean(igDataPoint.ApplyPicToFront);
            bool? applyPicToSides = Utilities.ToBoolean(igDataPoint.ApplyPicToSides);

            if (applyPicToEnd.HasValue)
                instance.ApplyToEnd = applyPicToEnd.Value;

            if (applyPicToFront.HasValue)
                instance.ApplyToFront = applyPicToFront.Value;

            if (applyPicToSides.HasValue)
                instance.ApplyToSides = applyPicToSides.Value;
        }

        /// <summary>
        /// Assigns a solid fill or a gradient fill, and solid wins if the fill is both. A null
        /// fill, or any other fill type, leaves the group unchanged.
        /// </summary>
        public static void SetFill<T>(this T group, ChartFillBase fill, Sheet sheet) where T : EG_FillPropertiesBase
        {
            var solidColorFill = fill as ChartSolidFill;
            var gradientFill = fill as ChartGradientFill;

            if (solidColorFill != null)
            {
                group.SolidFill = ChartSerializer.To_CT_SolidColorFillProperties(sheet, solidColorFill);
                return;
            }

            if (gradientFill != null)
            {
                group.GradFill = ChartSerializer.To_CT_GradientFillProperties(sheet, gradientFill);
                return;
            }
        }
    }
}    
