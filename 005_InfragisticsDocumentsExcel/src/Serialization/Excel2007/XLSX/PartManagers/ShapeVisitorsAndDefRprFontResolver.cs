/*
 * Converts object-model shape fills and outlines into DrawingML elements for saving, and fills in
 * unset font values from a text run's default character properties. The two visitors are
 * singletons that dispatch on the kind of fill or outline, and each returns the matching CT_
 * element, with the document manager passed as the argument. DefRprFontResolver builds one
 * WorkbookFontData from defRPr on first use, copies its values into any font fields still at their
 * default marker, then passes the font to UltimateFontDefaultsResolver.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal class IEG_ShapeFillVisitor : IShapeFillVisitor<ObjectModelExcelDocumentManager, IEG_FillProperties>
    {
        internal static readonly IEG_ShapeFillVisitor Instance = new IEG_ShapeFillVisitor();

        IEG_FillProperties IShapeFillVisitor<ObjectModelExcelDocumentManager, IEG_FillProperties>.VisitImage(
            ShapeFillImage fill, ObjectModelExcelDocumentManager argument)
        {
            // Creating the image part waits on GetResult, and the second item of its result
            // becomes the blip's Embed reference, so the fill points at the stored image.
            var imageRelID = argument.CreateImagePart(fill.Image, null).GetResult().Item2;

            return new CT_BlipFillProperties
            {
                Blip =
                new CT_Blip
                {
                    Embed = imageRelID
                }
            };
        }

        IEG_FillProperties IShapeFillVisitor<ObjectModelExcelDocumentManager, IEG_FillProperties>.VisitNoFill(
            ShapeFillNoFill fill, ObjectModelExcelDocumentManager argument)
        {
            return new CT_NoFillProperties();
        }

        IEG_FillProperties IShapeFillVisitor<ObjectModelExcelDocumentManager, IEG_FillProperties>.VisitSolid(
            ShapeFillSolid fill, ObjectModelExcelDocumentManager argument)
        {
            return ObjectModelDrawingPartManager.CreateCT_SolidFillProperties(fill.ColorInfo);
        }
    }

    internal class CT_ShapeOutlineVisitor : IShapeOutlineVisitor<ObjectModelExcelDocumentManager, CT_LineProperties>
    {
        internal static readonly CT_ShapeOutlineVisitor Instance = new CT_ShapeOutlineVisitor();

        /// <summary>
        /// Copies the head and tail line-end settings by casting; a side that is null leaves the
        /// matching property unset.
        /// </summary>
        private static void PopulateLineEndProperties2007(
            ShapeOutline outline, CT_LineProperties lineProperties)
        {
            if (outline.HeadEndProperties != null)
            {
                lineProperties.HeadEnd =
                    (CT_LineEndProperties)outline.HeadEndProperties;
            }
            if (outline.TailEndProperties != null)
            {
                lineProperties.TailEnd =
                    (CT_LineEndProperties)outline.TailEndProperties;
            }
        }

        /// <summary>
        /// "No outline" is expressed as a line whose fill is a no-fill, and any line ends are still
        /// kept.
        /// </summary>
        public CT_LineProperties VisitNoOutline(
            ShapeOutlineNoOutline outline, ObjectModelExcelDocumentManager argument)
        {
            var result = new CT_LineProperties();
            result.Fill = new CT_NoFillProperties();

            PopulateLineEndProperties2007(outline, result);

            return result;
        }

        public CT_LineProperties VisitSolid(
            ShapeOutlineSolid outline, ObjectModelExcelDocumentManager argument)
        {
            var result = new CT_LineProperties();
            result.Fill = ObjectModelDrawingPartManager
                .CreateCT_SolidFillProperties(outline.ColorInfo);

            // A width of zero leaves W unset; any other internal width is converted to a line
            // width unchanged.
            if (outline.WidthInternal != default(int))
            {
                result.W = new ST_LineWidth((ST_Coordinate32Unqualified)outline.WidthInternal);
            }

            PopulateLineEndProperties2007(outline, result);

            return result;
        }
    }

    internal class DefRprFontResolver : IWorkbookFontDefaultsResolver
    {
        internal DefRprFontResolver(CT_TextCharacterProperties defRPr, Workbook wb)
        {
            this._defRPr = defRPr;
            this._workbook = wb;
        }

        /// <summary>
        /// Null fonts are ignored. Only fields still at their default marker are replaced: Default
        /// for the tri-state and style values, a null color, an empty name, or a negative height.
        /// </summary>
        void IWorkbookFontDefaultsResolver.ResolveDefaults(WorkbookFontData font)
        {
            if (font == null)
            {
                return;
            }

            // The defaults font is built on the first call and cached in _font, so defRPr is
            // converted only once per resolver.
            if (this._font == null)
            {
                this._font =
                    CreateFont(this._defRPr, this._workbook);
            }

            if (font.Bold == ExcelDefaultableBoolean.Default)
            {
                font.Bold = this._font.Bold;
            }

            if (font.ColorInfo == null)
            {
                font.ColorInfo = this._font.ColorInfo;
            }

            if (font.Height < 0)
            {
                font.Height = this._font.Height;
            }

            if (font.Italic == ExcelDefaultableBoolean.Default)
            {
                font.Italic = this._font.Italic;
            }

            if (string.IsNullOrEmpty(font.Name))
            {
                font.Name = this._font.Name;
            }

            if (font.Strikeout == ExcelDefaultableBoolean.Default)
            {
                font.Strikeout = this._font.Strikeout;
            }

            if (font.SuperscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Default)
            {
                font.SuperscriptSubscriptStyle = this._font.SuperscriptSubscriptStyle;
            }

            if (font.UnderlineStyle == FontUnderlineStyle.Default)
            {
                font.UnderlineStyle = this._font.UnderlineStyle;
            }

            // This runs last, so values taken from defRPr are already in place before the ultimate
            // defaults are applied.
            UltimateFontDefaultsResolver.Instance.ResolveDefaults(font);
        }

        private static WorkbookFontData CreateFont(
            CT_TextCharacterProperties rPr, Workbook wb)
        {
            if (rPr == null)
            {
                return null;
            }

            var result = new WorkbookFontData(wb);

            result.Bold =
                XlsxUtilities.ToExcelDefaultableBoolean(rPr.B);
            result.Italic =
                XlsxUtilities.ToExcelDefaultableBoolean(rPr.I);
            // An absent underline, strike, fill or size keeps the font's default marker so a later
            // resolver can fill it. A strike of noStrike becomes False, and any other strike type
            // becomes True.
            result.UnderlineStyle = rPr.U == null ?
                FontUnderlineStyle.Default : XlsxUtilities.ToFontUnderlineStyle(rPr.U.Value);
            if (rPr.Strike == null)
            {
                result.Strikeout = ExcelDefaultableBoolean.Default;
            }
            else
            {
                result.Strikeout = rPr.Strike == ST_TextStrikeType.noStrike ?
                    ExcelDefaultableBoolean.False : ExcelDefaultableBoolean.True;
            }
            result.Name =
                DMLChartUtils.TextCharacterPropertiesToTypeface(rPr);

            if (rPr.Fill != null)
            {
                result.ColorInfo = XlsxUtilities.ToWorkbookColorInfo(rPr.Fill, wb);
            }

            if (rPr.Sz != null)
            {
                // Sz is converted to twips before it is stored as Height.
                result.Height = SerializationUtils.ToTwips(rPr.Sz.Value);
            }

            return result;
        }

        private Workbook _workbook;
        private CT_TextCharacterProperties _defRPr;
        private WorkbookFontData _font;
    }
}
