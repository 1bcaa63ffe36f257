/*
 * Translates between the workbook object model and the Office Open XML element types used when
 * spreadsheet files are loaded and saved. Most members are switch-based extension methods that
 * come in pairs, one for each direction, and each sends unlisted input to a fixed fallback member
 * instead of throwing. Shape geometry is converted from twips bounds into drawing transforms, and
 * drawing markers are turned back into a cell address plus a percent position. Colour elements
 * from drawing markup reach WorkbookColorInfoCreator through visitor double dispatch. That visitor
 * keeps simple luminance edits on theme colours; otherwise it resolves the colour against the
 * workbook and runs each transform through ColorTransformsApplicator in document order.
 */
using System;
using System.Drawing;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
    using Infragistics.Imaging;

    /// <summary>
    /// Holds only static extension methods and two nested stateless visitors, so a value such as a
    /// parsed calc mode converts with calcMode.ToCalculationMode(). The visitors are reached
    /// through static Instance fields, so no call needs any setup or object creation by the caller.
    /// </summary>
    internal static class XlsxUtilities
    {
        /// <summary>
        /// Prefix joined to every relative path in GetEmbeddedResourceStream. It already ends in a
        /// dot, so callers pass only the remainder of the dotted manifest name, with no leading
        /// dot.
        /// </summary>
        private const string RootEmbeddedResourcePath = "Infragistics.Documents.Excel.";

        /// <summary>
        /// Converts a <see cref="WorksheetShapeGroup"/> to a <see cref="CT_GroupTransform2D"/>.
        /// </summary>
        /// <param name="shape">The shape to convert.</param>
        /// <returns>The <see cref="CT_GroupTransform2D"/> that represents the same shape as the given <see cref="WorksheetShapeGroup"/>.</returns>
        public static CT_GroupTransform2D GetCT_GroupTransform2D(this WorksheetShapeGroup shape)
        {
            // The bounds are read once, and every coordinate below comes from this one rectangle.
            // Offset, extents and child space are therefore all taken from the same snapshot of
            // the shape.
            Rectangle bounds = shape.GetBoundsInTwips();
            // The child offset and child extents repeat the offset and extents exactly, so the
            // group's child coordinate space maps one to one onto its own frame. Children written
            // with the same twips-to-EMU scale therefore keep their real sheet positions. For
            // example, a group at X = 1440 twips gets both offset X and child offset X equal to
            // TwipsToEMU(1440). Rotation is passed in degrees to ST_Angle.FromDegrees, and the two
            // flips are copied straight from the shape.
            return new OfficeOpenXml.Core.CT_GroupTransform2D()
                {
                    Rotation = ST_Angle.FromDegrees((float)shape.Rotation),
                    HorizontalFlip = shape.FlippedHorizontally,
                    VerticalFlip = shape.FlippedVertically,
                    Offset = new CT_Point2D()
                        {
                            X = new ST_Coordinate((ST_CoordinateUnqualified)(long)Utilities.TwipsToEMU(bounds.X)),
                            Y = new ST_Coordinate((ST_CoordinateUnqualified)(long)Utilities.TwipsToEMU(bounds.Y))
                        },
                    Extents = new CT_PositiveSize2D()
                        {
                            CX = new ST_PositiveCoordinate((long)Utilities.TwipsToEMU(bounds.Width)),
                            CY = new ST_PositiveCoordinate((long)Utilities.TwipsToEMU(bounds.Height))
                        },
                    ChildOffset = new CT_Point2D()
                        {
                            X = new ST_Coordinate((ST_CoordinateUnqualified)(long)Utilities.TwipsToEMU(bounds.X)),
                            Y = new ST_Coordinate((ST_CoordinateUnqualified)(long)Utilities.TwipsToEMU(bounds.Y))
                        },
                    ChildExtents = new CT_PositiveSize2D()
                        {
                            CX = new ST_PositiveCoordinate((long)Utilities.TwipsToEMU(bounds.Width)),
                            CY = new ST_PositiveCoordinate((long)Utilities.TwipsToEMU(bounds.Height))
                        }
                };
        }

        /// <summary>
        /// Converts a <see cref="WorksheetShape"/> to a <see cref="CT_Transform2D"/>.
        /// </summary>
        /// <param name="shape">The shape to convert.</param>
        /// <returns>The <see cref="CT_Transform2D"/> that represents the same shape as the given <see cref="WorksheetShape"/>.</returns>
        public static CT_Transform2D GetCT_Transform2D(this WorksheetShape shape)
        {
            // This follows the same geometry path as the group version: the twips bounds are read
            // once and each edge is converted with TwipsToEMU. A single shape has no child space,
            // so only offset, extents, rotation and the flips are written.
            Rectangle bounds = shape.GetBoundsInTwips();
            // Position goes through ST_CoordinateUnqualified inside ST_Coordinate, while width and
            // height go into ST_PositiveCoordinate. Size and position are therefore held by
            // different value types, even though both start from the same long EMU value.
            return new OfficeOpenXml.Core.CT_Transform2D()
            {
                Rotation = ST_Angle.FromDegrees((float)shape.Rotation),
                HorizontalFlip = shape.FlippedHorizontally,
                VerticalFlip = shape.FlippedVertically,
                Offset = new CT_Point2D()
                {
                    X = new ST_Coordinate((ST_CoordinateUnqualified)(long)Utilities.TwipsToEMU(bounds.X)),
                    Y = new ST_Coordinate((ST_CoordinateUnqualified)(long)Utilities.TwipsToEMU(bounds.Y))
                },
                Extents = new CT_PositiveSize2D()
                {
                    CX = new ST_PositiveCoordinate((long)Utilities.TwipsToEMU(bounds.Width)),
                    CY = new ST_PositiveCoordinate((long)Utilities.TwipsToEMU(bounds.Height))
                }
            };
        }

        /// <summary>
        /// Gets a stream embedded in the assembly.
        /// </summary>
        /// <param name="relativePath">The embedded resource path relative to the excel assemblies root resources folder.</param>
        /// <returns>The embedded stream or null if it can't be found.</returns>
        public static Stream GetEmbeddedResourceStream(string relativePath)
        {
            // The relative path is appended with no separator added, so "Images.Logo.png" becomes
            // "Infragistics.Documents.Excel.Images.Logo.png". A caller that adds its own leading
            // dot produces a double dot, and the lookup then finds no resource of that name.
            string resourcePath = RootEmbeddedResourcePath + relativePath;
            // GetManifestResourceStream returns null when no resource has exactly this name, and
            // that null is passed straight back, so callers must check for it. A stream that is
            // returned is the caller's to dispose.
            return Utilities.GetCurrentAssembly().GetManifestResourceStream(resourcePath);
        }

        /// <summary>
        /// Returns an image holder from the image data.
        /// </summary>
        /// <param name="imageData">The image data.</param>
        /// <returns></returns>
        public static ImageHolder GetImageHolder(this ImageData imageData)
        {
            // The decoded holder is cached on the ImageData itself through its Tag, so repeated
            // calls for the same image decode the bytes only once. The as cast gives null both
            // when Tag is empty and when it holds some other kind of object. In either case the
            // bytes are decoded again and Tag is overwritten with the new holder.
            ImageHolder imageHolder = imageData.Tag as ImageHolder;
            if (imageHolder == null)
            {
                // Wraps the raw image bytes in a stream for the decoder. The using block disposes
                // the stream as soon as the private overload returns, so all reading of it has to
                // happen inside that call.
                using (MemoryStream stream = new MemoryStream(imageData.Data))
                {
                    // Decoding is done by the private Stream overload below, using the format
                    // stored with the image data.
                    imageHolder = XlsxUtilities.GetImageHolder(stream, imageData.Format);
                }

                // Tag is set only after decoding succeeds. If decoding throws, Tag keeps its
                // previous value and the exception reaches the caller, so the next call tries
                // again.
                imageData.Tag = imageHolder;
            }

            return imageHolder;
        }

        private static ImageHolder GetImageHolder(Stream imageStream, ImageFormat format)
        {
            // Decodes the stream, passing along the format that was recorded with the bytes.
            var image = ExcelImage.FromBitmapStream(format, imageStream);
            // The holder pairs the decoded image with the RawFormat that the decoded image itself
            // reports.
            return new ImageHolder(image, image.RawFormat);
        }

        /// <summary>
        /// Converts a <see cref="ST_CalcMode"/> to a <see cref="CalculationMode"/>.
        /// </summary>
        /// <param name="calcMode">The <see cref="ST_CalcMode"/>.</param>
        /// <returns>The equivalent <see cref="CalculationMode"/>.</returns>
        public static CalculationMode ToCalculationMode(this ST_CalcMode calcMode)
        {
            // Three calculation modes map one to one. Any other ST_CalcMode value, including one
            // cast from an unexpected integer, falls to Automatic. ToST_CalcMode further down is
            // the inverse and also falls back to auto, so every named mode survives a load
            // followed by a save unchanged.
            switch (calcMode)
            {
                case ST_CalcMode.auto:
                    return CalculationMode.Automatic;
                case ST_CalcMode.autoNoTable:
                    return CalculationMode.AutomaticExceptForDataTables;
                case ST_CalcMode.manual:
                    return CalculationMode.Manual;
                default:
                    return CalculationMode.Automatic;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_CalendarType"/> to a <see cref="CalendarType"/>.
        /// </summary>
        /// <param name="calcMode">The <see cref="ST_CalendarType"/>.</param>
        /// <returns>The equivalent <see cref="CalendarType"/>.</returns>
        public static Infragistics.Documents.Excel.Filtering.CalendarType ToCalendarType(this ST_CalendarType calcMode)
        {
            // Each of the fourteen named calendar types maps to the member with the matching name,
            // and anything else becomes None. ToST_CalendarType further down reverses this table
            // member for member, with the same None fallback.
            switch (calcMode)
            {
                case ST_CalendarType.gregorian:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.Gregorian;
                case ST_CalendarType.gregorianArabic:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.GregorianArabic;
                case ST_CalendarType.gregorianMeFrench:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.GregorianMeFrench;
                case ST_CalendarType.gregorianUs:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.GregorianUs;
                case ST_CalendarType.gregorianXlitEnglish:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.GregorianXlitEnglish;
                case ST_CalendarType.gregorianXlitFrench:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.GregorianXlitFrench;
                case ST_CalendarType.hebrew:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.Hebrew;
                case ST_CalendarType.hijri:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.Hijri;
                case ST_CalendarType.japan:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.Japan;
                case ST_CalendarType.korea:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.Korea;
                case ST_CalendarType.none:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.None;
                case ST_CalendarType.saka:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.Saka;
                case ST_CalendarType.taiwan:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.Taiwan;
                case ST_CalendarType.thai:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.Thai;
                default:
                    return Infragistics.Documents.Excel.Filtering.CalendarType.None;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_BorderStyle"/> to a <see cref="CellBorderLineStyle"/>.
        /// </summary>
        /// <param name="borderStyle">The <see cref="ST_BorderStyle"/>.</param>
        /// <returns>The equivalent <see cref="CellBorderLineStyle"/>.</returns>
        public static CellBorderLineStyle ToCellBorderLineStyle(this ST_BorderStyle borderStyle)
        {
            // Border styles map by name, except that slantDashDot becomes SlantedDashDot. None and
            // any unlisted value both give CellBorderLineStyle.None, so a border value this table
            // does not know is read as no border rather than raising an error.
            switch (borderStyle)
            {
                case ST_BorderStyle.dashDot:
                    return CellBorderLineStyle.DashDot;
                case ST_BorderStyle.dashDotDot:
                    return CellBorderLineStyle.DashDotDot;
                case ST_BorderStyle.dashed:
                    return CellBorderLineStyle.Dashed;
                case ST_BorderStyle.dotted:
                    return CellBorderLineStyle.Dotted;
                case ST_BorderStyle._double:
                    return CellBorderLineStyle.Double;
                case ST_BorderStyle.hair:
                    return CellBorderLineStyle.Hair;
                case ST_BorderStyle.medium:
                    return CellBorderLineStyle.Medium;
                case ST_BorderStyle.mediumDashDot:
                    return CellBorderLineStyle.MediumDashDot;
                case ST_BorderStyle.mediumDashDotDot:
                    return CellBorderLineStyle.MediumDashDotDot;
                case ST_BorderStyle.mediumDashed:
                    return CellBorderLineStyle.MediumDashed;
                case ST_BorderStyle.none:
                    return CellBorderLineStyle.None;
                case ST_BorderStyle.slantDashDot:
                    return CellBorderLineStyle.SlantedDashDot;
                case ST_BorderStyle.thick:
                    return CellBorderLineStyle.Thick;
                case ST_BorderStyle.thin:
                    return CellBorderLineStyle.Thin;
                default:
                    return CellBorderLineStyle.None;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_RefMode"/> to a <see cref="CellReferenceMode"/>.
        /// </summary>
        /// <param name="refMode">The <see cref="ST_RefMode"/>.</param>
        /// <returns></returns>
        public static CellReferenceMode ToCellReferenceMode(this ST_RefMode refMode)
        {
            // Only R1C1 is tested here; A1 and every other value fall to A1. ToST_RefMode is built
            // the other way round: it tests only A1 and sends everything else to R1C1.
            switch (refMode)
            {
                case ST_RefMode.R1C1:
                    return CellReferenceMode.R1C1;
                default:
                    return CellReferenceMode.A1;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_DataValidationErrorStyle"/> to a <see cref="DataValidationErrorStyle"/>.
        /// </summary>
        /// <param name="dataValidationErrorStyle">The <see cref="ST_DataValidationErrorStyle"/>.</param>
        /// <returns>The equivalent <see cref="DataValidationErrorStyle"/>.</returns>
        public static DataValidationErrorStyle ToDataValidationErrorStyle(this ST_DataValidationErrorStyle dataValidationErrorStyle)
        {
            // Information is both a named case and the fallback, so an unlisted error style reads
            // the same as an explicit information style. ToST_DataValidationErrorStyle mirrors the
            // table and its fallback.
            switch (dataValidationErrorStyle)
            {
                case ST_DataValidationErrorStyle.information:
                    return DataValidationErrorStyle.Information;
                case ST_DataValidationErrorStyle.stop:
                    return DataValidationErrorStyle.Stop;
                case ST_DataValidationErrorStyle.warning:
                    return DataValidationErrorStyle.Warning;
                default:
                    return DataValidationErrorStyle.Information;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_DataValidationImeMode"/> to a <see cref="DataValidationImeMode"/>.
        /// </summary>
        /// <param name="dataValidationImeMode">The ST_DataValidationImeMode.</param>
        /// <returns>The equivalent <see cref="DataValidationImeMode"/>.</returns>
        public static DataValidationImeMode ToDataValidationImeMode(this ST_DataValidationImeMode dataValidationImeMode)
        {
            // All eleven IME modes map by name, and ToST_DataValidationImeMode holds the reverse
            // table. An unlisted value becomes NoControl, the same result as the explicit
            // noControl member.
            switch (dataValidationImeMode)
            {
                case ST_DataValidationImeMode.noControl:
                    return DataValidationImeMode.NoControl;
                case ST_DataValidationImeMode.off:
                    return DataValidationImeMode.Off;
                case ST_DataValidationImeMode.on:
                    return DataValidationImeMode.On;
                case ST_DataValidationImeMode.disabled:
                    return DataValidationImeMode.Disabled;
                case ST_DataValidationImeMode.hiragana:
                    return DataValidationImeMode.Hiragana;
                case ST_DataValidationImeMode.fullKatakana:
                    return DataValidationImeMode.FullKatakana;
                case ST_DataValidationImeMode.halfKatakana:
                    return DataValidationImeMode.HalfKatakana;
                case ST_DataValidationImeMode.fullAlpha:
                    return DataValidationImeMode.FullAlpha;
                case ST_DataValidationImeMode.halfAlpha:
                    return DataValidationImeMode.HalfAlpha;
                case ST_DataValidationImeMode.fullHangul:
                    return DataValidationImeMode.FullHangul;
                case ST_DataValidationImeMode.halfHangul:
                    return DataValidationImeMode.HalfHangul;
                default:
                    return DataValidationImeMode.NoControl;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_DataValidationOperator"/> to a <see cref="DataValidationOperatorType"/>.
        /// </summary>
        /// <param name="dataValidationOperator">The <see cref="ST_DataValidationOperator"/>.</param>
        /// <returns>The equivalent <see cref="DataValidationOperatorType"/>.</returns>
        public static DataValidationOperatorType ToDataValidationOperatorType(this ST_DataValidationOperator dataValidationOperator)
        {
            // Eight comparison operators map by name, and unlisted values become Equal.
            // ToST_DataValidationOperator has the same table with an equal fallback, so a round
            // trip keeps the operator.
            switch (dataValidationOperator)
            {
                case ST_DataValidationOperator.between:
                    return DataValidationOperatorType.Between;
                case ST_DataValidationOperator.equal:
                    return DataValidationOperatorType.Equal;
                case ST_DataValidationOperator.greaterThan:
                    return DataValidationOperatorType.GreaterThan;
                case ST_DataValidationOperator.greaterThanOrEqual:
                    return DataValidationOperatorType.GreaterThanOrEqual;
                case ST_DataValidationOperator.lessThan:
                    return DataValidationOperatorType.LessThan;
                case ST_DataValidationOperator.lessThanOrEqual:
                    return DataValidationOperatorType.LessThanOrEqual;
                case ST_DataValidationOperator.notBetween:
                    return DataValidationOperatorType.NotBetween;
                case ST_DataValidationOperator.notEqual:
                    return DataValidationOperatorType.NotEqual;
                default:
                    return DataValidationOperatorType.Equal;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_DataValidationType"/> to a <see cref="DataValidationType"/>.
        /// </summary>
        /// <param name="dataValidationType">The <see cref="ST_DataValidationType"/>.</param>
        /// <returns>The equivalent <see cref="DataValidationType"/>.</returns>
        public static DataValidationType ToDataValidationType(this ST_DataValidationType dataValidationType)
        {
            // Two names differ between the models: the file's none means AnyValue, and custom
            // means Formula. Unlisted values also give AnyValue, so an unrecognised validation
            // kind is loaded as placing no restriction on the cell. ToST_DataValidationType
            // applies the inverse names.
            switch (dataValidationType)
            {
                case ST_DataValidationType.none:
                    return DataValidationType.AnyValue;
                case ST_DataValidationType.date:
                    return DataValidationType.Date;
                case ST_DataValidationType._decimal:
                    return DataValidationType.Decimal;
                case ST_DataValidationType.custom:
                    return DataValidationType.Formula;
                case ST_DataValidationType.list:
                    return DataValidationType.List;
                case ST_DataValidationType.textLength:
                    return DataValidationType.TextLength;
                case ST_DataValidationType.time:
                    return DataValidationType.Time;
                case ST_DataValidationType.whole:
                    return DataValidationType.WholeNumber;
                default:
                    return DataValidationType.AnyValue;
            }
        }

        /// <summary>
        /// Converts a <see cref="Nullable{Boolean}"/> to an <see cref="ExcelDefaultableBoolean"/>.
        /// </summary>
        /// <param name="value">The <see cref="Nullable{Boolean}"/>.</param>
        /// <returns>The equivalent <see cref="ExcelDefaultableBoolean"/>.</returns>
        public static ExcelDefaultableBoolean ToExcelDefaultableBoolean(this Nullable<bool> value)
        {
            // A null value becomes Default. This is how the tri-state type keeps "not specified"
            // apart from an explicit false. A present value is handed to the bool overload below.
            if (value == null)
            {
                return ExcelDefaultableBoolean.Default;
            }
            else
            {
                return value.Value.ToExcelDefaultableBoolean();
            }
        }

        /// <summary>
        /// Converts a <see cref="Boolean"/> to an <see cref="ExcelDefaultableBoolean"/>.
        /// </summary>
        /// <param name="value">The <see cref="Boolean"/>.</param>
        /// <returns>The equivalent <see cref="ExcelDefaultableBoolean"/>.</returns>
        public static ExcelDefaultableBoolean ToExcelDefaultableBoolean(this bool value)
        {
            // A plain two-way choice: false gives False and true gives True. This overload never
            // returns Default; only the nullable overload above can produce it.
            if (value == false)
            {
                return ExcelDefaultableBoolean.False;
            }
            else
            {
                return ExcelDefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_PatternType"/> to a <see cref="FillPatternStyle"/>.
        /// </summary>
        /// <param name="patternType">The <see cref="ST_PatternType"/>.</param>
        /// <returns>The equivalent <see cref="FillPatternStyle"/>.</returns>
        public static FillPatternStyle? ToFillPatternStyle(this ST_PatternType? patternType)
        {
            // Null passes through as null, so an absent pattern stays absent. Otherwise the
            // non-nullable overload below does the mapping.
            if (patternType == null)
            {
                return null;
            }
            else
            {
                return patternType.Value.ToFillPatternStyle();
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_PatternType"/> to a <see cref="FillPatternStyle"/>.
        /// </summary>
        /// <param name="patternType">The <see cref="ST_PatternType"/>.</param>
        /// <returns>The equivalent <see cref="FillPatternStyle"/>.</returns>
        public static FillPatternStyle ToFillPatternStyle(this ST_PatternType patternType)
        {
            // Gray shades are named by weight in the file and by percent in the model: lightGray
            // is Gray25percent, mediumGray Gray50percent, darkGray Gray75percent, gray125
            // Gray12percent and gray0625 Gray6percent. Light-prefixed patterns map to the Thin
            // names. Dark-prefixed patterns map to the plain names, except darkTrellis, which
            // gives ThickDiagonalCrosshatch. darkDown means ReverseDiagonalStripe and darkUp means
            // DiagonalStripe. Unlisted values give None, and ToST_PatternType holds the exact
            // inverse.
            switch (patternType)
            {
                case ST_PatternType.none:
                    return FillPatternStyle.None;
                case ST_PatternType.solid:
                    return FillPatternStyle.Solid;
                case ST_PatternType.mediumGray:
                    return FillPatternStyle.Gray50percent;
                case ST_PatternType.darkGray:
                    return FillPatternStyle.Gray75percent;
                case ST_PatternType.lightGray:
                    return FillPatternStyle.Gray25percent;
                case ST_PatternType.darkHorizontal:
                    return FillPatternStyle.HorizontalStripe;
                case ST_PatternType.darkVertical:
                    return FillPatternStyle.VerticalStripe;
                case ST_PatternType.darkDown:
                    return FillPatternStyle.ReverseDiagonalStripe;
                case ST_PatternType.darkUp:
                    return FillPatternStyle.DiagonalStripe;
                case ST_PatternType.darkGrid:
                    return FillPatternStyle.DiagonalCrosshatch;
                case ST_PatternType.darkTrellis:
                    return FillPatternStyle.ThickDiagonalCrosshatch;
                case ST_PatternType.lightHorizontal:
                    return FillPatternStyle.ThinHorizontalStripe;
                case ST_PatternType.lightVertical:
                    return FillPatternStyle.ThinVerticalStripe;
                case ST_PatternType.lightDown:
                    return FillPatternStyle.ThinReverseDiagonalStripe;
                case ST_PatternType.lightUp:
                    return FillPatternStyle.ThinDiagonalStripe;
                case ST_PatternType.lightGrid:
                    return FillPatternStyle.ThinHorizontalCrosshatch;
                case ST_PatternType.lightTrellis:
                    return FillPatternStyle.ThinDiagonalCrosshatch;
                case ST_PatternType.gray125:
                    return FillPatternStyle.Gray12percent;
                case ST_PatternType.gray0625:
                    return FillPatternStyle.Gray6percent;
                default:
                    return FillPatternStyle.None;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_VerticalAlignRun"/> to a <see cref="FontSuperscriptSubscriptStyle"/>.
        /// </summary>
        /// <param name="verticalAlignRun">The <see cref="ST_VerticalAlignRun"/>.</param>
        /// <returns>The equivalent <see cref="FontSuperscriptSubscriptStyle"/>.</returns>
        public static FontSuperscriptSubscriptStyle ToFontSuperscriptSubscriptStyle(this ST_VerticalAlignRun verticalAlignRun)
        {
            // baseline and any unlisted value give None. The model's Default member is never
            // produced here; it appears only as an input to ToST_VerticalAlignRun, which writes it
            // as baseline.
            switch (verticalAlignRun)
            {
                case ST_VerticalAlignRun.baseline:
                    return FontSuperscriptSubscriptStyle.None;
                case ST_VerticalAlignRun.superscript:
                    return FontSuperscriptSubscriptStyle.Superscript;
                case ST_VerticalAlignRun.subscript:
                    return FontSuperscriptSubscriptStyle.Subscript;
                default:
                    return FontSuperscriptSubscriptStyle.None;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_UnderlineValues"/> to an <see cref="FontUnderlineStyle"/>
        /// </summary>
        /// <param name="underlineValues">The <see cref="ST_UnderlineValues"/></param>
        /// <returns>The equivalent <see cref="FontUnderlineStyle"/>.</returns>
        public static FontUnderlineStyle ToFontUnderlineStyle(this ST_UnderlineValues underlineValues)
        {
            // Cell-font underlines keep all five kinds here, including both accounting variants,
            // unlike the drawing-text version below. Unlisted values give None.
            switch (underlineValues)
            {
                case ST_UnderlineValues.none:
                    return FontUnderlineStyle.None;
                case ST_UnderlineValues._single:
                    return FontUnderlineStyle.Single;
                case ST_UnderlineValues._double:
                    return FontUnderlineStyle.Double;
                case ST_UnderlineValues.singleAccounting:
                    return FontUnderlineStyle.SingleAccounting;
                case ST_UnderlineValues.doubleAccounting:
                    return FontUnderlineStyle.DoubleAccounting;
                default:
                    return FontUnderlineStyle.None;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_TextUnderlineType"/> to a <see cref="FontUnderlineStyle"/>.
        /// </summary>
        /// <param name="textUnderlineType">The <see cref="ST_TextUnderlineType"/>.</param>
        /// <returns>The equivalent <see cref="FontUnderlineStyle"/>.</returns>
        public static FontUnderlineStyle ToFontUnderlineStyle(this ST_TextUnderlineType textUnderlineType)
        {
            // Drawing-text underlines have only three explicit cases. Every other underline kind
            // falls to Single rather than None, so any unlisted underline style still shows as a
            // single underline. Going back through ToST_TextUnderlineType, accounting underlines
            // collapse to sng or dbl, so they read back as plain Single or Double.
            switch (textUnderlineType)
            {
                case ST_TextUnderlineType.none:
                    return FontUnderlineStyle.None;
                case ST_TextUnderlineType.sng:
                    return FontUnderlineStyle.Single;
                case ST_TextUnderlineType.dbl:
                    return FontUnderlineStyle.Double;
                default:
                    return FontUnderlineStyle.Single;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_HorizontalAlignment"/> to a <see cref="HorizontalCellAlignment"/>.
        /// </summary>
        /// <param name="horizontalAlignment">The <see cref="ST_HorizontalAlignment"/>.</param>
        /// <returns>The equivalent <see cref="HorizontalCellAlignment"/>.</returns>
        public static HorizontalCellAlignment ToHorizontalCellAlignment(this ST_HorizontalAlignment? horizontalAlignment)
        {
            // Null becomes Default, so a format with no horizontal alignment stays unspecified.
            // ToST_HorizontalAlignment returns null for Default, which completes the round trip.
            if (horizontalAlignment == null)
            {
                return HorizontalCellAlignment.Default;
            }
            else
            {
                return horizontalAlignment.Value.ToHorizontalCellAlignment();
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_HorizontalAlignment"/> to a <see cref="HorizontalCellAlignment"/>.
        /// </summary>
        /// <param name="horizontalAlignment">The <see cref="ST_HorizontalAlignment"/>.</param>
        /// <returns>The equivalent <see cref="HorizontalCellAlignment"/>.</returns>
        public static HorizontalCellAlignment ToHorizontalCellAlignment(this ST_HorizontalAlignment horizontalAlignment)
        {
            // centerContinuous corresponds to CenterAcrossSelection, and the other names match
            // directly. Unlisted values give General, the same as an explicit general.
            switch (horizontalAlignment)
            {
                case ST_HorizontalAlignment.general:
                    return HorizontalCellAlignment.General;
                case ST_HorizontalAlignment.left:
                    return HorizontalCellAlignment.Left;
                case ST_HorizontalAlignment.center:
                    return HorizontalCellAlignment.Center;
                case ST_HorizontalAlignment.right:
                    return HorizontalCellAlignment.Right;
                case ST_HorizontalAlignment.fill:
                    return HorizontalCellAlignment.Fill;
                case ST_HorizontalAlignment.justify:
                    return HorizontalCellAlignment.Justify;
                case ST_HorizontalAlignment.centerContinuous:
                    return HorizontalCellAlignment.CenterAcrossSelection;
                case ST_HorizontalAlignment.distributed:
                    return HorizontalCellAlignment.Distributed;
                default:
                    return HorizontalCellAlignment.General;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_TextAlignType"/> to a <see cref="HorizontalTextAlignment"/>.
        /// </summary>
        /// <param name="textAlignType">The <see cref="ST_TextAlignType"/>.</param>
        /// <returns>The equivalent <see cref="HorizontalTextAlignment"/>.</returns>
        public static HorizontalTextAlignment ToHorizontalTextAlignment(this ST_TextAlignType textAlignType)
        {
            // The file uses abbreviated names such as l, r and ctr. All seven map one to one with
            // ToST_TextAlignType. Any unlisted value gives Left, which matches that method's
            // fallback of l.
            switch (textAlignType)
            {
                case ST_TextAlignType.ctr:
                    return HorizontalTextAlignment.Center;
                case ST_TextAlignType.just:
                    return HorizontalTextAlignment.Justified;
                case ST_TextAlignType.justLow:
                    return HorizontalTextAlignment.JustifiedLow;
                case ST_TextAlignType.l:
                    return HorizontalTextAlignment.Left;
                case ST_TextAlignType.r:
                    return HorizontalTextAlignment.Right;
                case ST_TextAlignType.thaiDist:
                    return HorizontalTextAlignment.ThaiDistributed;
                case ST_TextAlignType.dist:
                    return HorizontalTextAlignment.Distributed;
                default:
                    return HorizontalTextAlignment.Left;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_Pane"/> to a <see cref="PaneLocation"/>.
        /// </summary>
        /// <param name="pane">The <see cref="ST_Pane"/>.</param>
        /// <returns>The equivalent <see cref="PaneLocation"/>.</returns>
        public static PaneLocation ToPaneLocation(this ST_Pane pane)
        {
            // Four panes map by position. Unlisted values give TopLeft, just as ToST_Pane gives
            // topLeft for unlisted locations.
            switch (pane)
            {
                case ST_Pane.topLeft:
                    return PaneLocation.TopLeft;
                case ST_Pane.topRight:
                    return PaneLocation.TopRight;
                case ST_Pane.bottomLeft:
                    return PaneLocation.BottomLeft;
                case ST_Pane.bottomRight:
                    return PaneLocation.BottomRight;
                default:
                    return PaneLocation.TopLeft;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_Objects"/> to a <see cref="ObjectDisplayStyle"/>.
        /// </summary>
        /// <param name="objects">The <see cref="ST_Objects"/>.</param>
        /// <returns>The equivalent <see cref="ObjectDisplayStyle"/>.</returns>
        public static ObjectDisplayStyle ToObjectDisplayStyle(this ST_Objects objects)
        {
            // The file's none means HideAll and all means ShowAll. Unlisted values give ShowAll,
            // so an unrecognised setting still shows objects.
            switch (objects)
            {
                case ST_Objects.none:
                    return ObjectDisplayStyle.HideAll;
                case ST_Objects.all:
                    return ObjectDisplayStyle.ShowAll;
                case ST_Objects.placeholders:
                    return ObjectDisplayStyle.ShowPlaceholders;
                default:
                    return ObjectDisplayStyle.ShowAll;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_Orientation"/> to an <see cref="Orientation"/>.
        /// </summary>
        /// <param name="orientation">The <see cref="ST_Orientation"/>.</param>
        public static Orientation ToOrientation(this ST_Orientation orientation)
        {
            // _default maps to Default, so all three members round-trip through ToST_Orientation.
            // Unlisted values also fall back to Default.
            switch (orientation)
            {
                case ST_Orientation._default:
                    return Orientation.Default;
                case ST_Orientation.landscape:
                    return Orientation.Landscape;
                case ST_Orientation.portrait:
                    return Orientation.Portrait;
                default:
                    return Orientation.Default;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_PageOrder"/> to a <see cref="PageOrder"/>.
        /// </summary>
        /// <param name="pageOrder">The <see cref="ST_PageOrder"/>.</param>
        /// <returns></returns>
        public static PageOrder ToPageOrder(this ST_PageOrder pageOrder)
        {
            // Only two orders exist. Unlisted values give OverThenDown, the same fallback that
            // ToST_PageOrder uses.
            switch (pageOrder)
            {
                case ST_PageOrder.downThenOver:
                    return PageOrder.DownThenOver;
                case ST_PageOrder.overThenDown:
                    return PageOrder.OverThenDown;
                default:
                    return PageOrder.OverThenDown;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_PrintError"/> to a <see cref="PrintErrors"/>
        /// </summary>
        /// <param name="printError">The ST_PrintError</param>
        public static PrintErrors ToPrintErrors(this ST_PrintError printError)
        {
            // blank means errors are not printed, so it maps to DontPrint; dash, displayed and NA
            // map by name. Unlisted values give PrintAsDisplayed, and ToST_PrintError uses
            // displayed as its own fallback.
            switch (printError)
            {
                case ST_PrintError.blank:
                    return PrintErrors.DontPrint;
                case ST_PrintError.dash:
                    return PrintErrors.PrintAsDashes;
                case ST_PrintError.displayed:
                    return PrintErrors.PrintAsDisplayed;
                case ST_PrintError.NA:
                    return PrintErrors.PrintAsNA;
                default:
                    return PrintErrors.PrintAsDisplayed;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_CellComments"/> to a <see cref="PrintNotes"/>.
        /// </summary>
        /// <param name="cellComments">The <see cref="ST_CellComments"/></param>
        public static PrintNotes ToPrintNotes(this ST_CellComments cellComments)
        {
            // atEnd maps to PrintAtEndOfSheet. Unlisted values give DontPrint, the same as none,
            // and ToST_CellComments mirrors both the table and the fallback.
            switch (cellComments)
            {
                case ST_CellComments.none:
                    return PrintNotes.DontPrint;
                case ST_CellComments.asDisplayed:
                    return PrintNotes.PrintAsDisplayed;
                case ST_CellComments.atEnd:
                    return PrintNotes.PrintAtEndOfSheet;
                default:
                    return PrintNotes.DontPrint;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_EditAs"/> to a <see cref="ShapePositioningMode"/>.
        /// </summary>
        /// <param name="editAs">The ST_EditAs.</param>
        /// <returns>The equivalent <see cref="ShapePositioningMode"/>.</returns>
        public static ShapePositioningMode ToShapePositioningMode(this ST_EditAs editAs)
        {
            // absolute means the shape neither moves nor resizes with cells, twoCell means it does
            // both, and oneCell means it moves but keeps its size. Unlisted values are treated as
            // absolute.
            switch (editAs)
            {
                case ST_EditAs.absolute:
                    return ShapePositioningMode.DontMoveOrSizeWithCells;
                case ST_EditAs.twoCell:
                    return ShapePositioningMode.MoveAndSizeWithCells;
                case ST_EditAs.oneCell:
                    return ShapePositioningMode.MoveWithCells;
                default:
                    return ShapePositioningMode.DontMoveOrSizeWithCells;
            }
        }

        /// <summary>
        /// Converts a <see cref="CellBorderLineStyle"/> to an <see cref="ST_BorderStyle"/>/
        /// </summary>
        /// <param name="cellBorderLineStyle">The <see cref="CellBorderLineStyle"/>.</param>
        /// <returns>The eqivalent <see cref="ST_BorderStyle"/>.</returns>
        public static ST_BorderStyle ToST_BorderStyle(this CellBorderLineStyle cellBorderLineStyle)
        {
            // Default and None both write none. The model's Default therefore does not survive a
            // round trip, because ToCellBorderLineStyle reads none back as None. SlantedDashDot
            // writes slantDashDot.
            switch (cellBorderLineStyle)
            {
                case CellBorderLineStyle.DashDot:
                    return ST_BorderStyle.dashDot;
                case CellBorderLineStyle.DashDotDot:
                    return ST_BorderStyle.dashDotDot;
                case CellBorderLineStyle.Dashed:
                    return ST_BorderStyle.dashed;
                case CellBorderLineStyle.Dotted:
                    return ST_BorderStyle.dotted;
                case CellBorderLineStyle.Double:
                    return ST_BorderStyle._double;
                case CellBorderLineStyle.Hair:
                    return ST_BorderStyle.hair;
                case CellBorderLineStyle.Medium:
                    return ST_BorderStyle.medium;
                case CellBorderLineStyle.MediumDashDot:
                    return ST_BorderStyle.mediumDashDot;
                case CellBorderLineStyle.MediumDashDotDot:
                    return ST_BorderStyle.mediumDashDotDot;
                case CellBorderLineStyle.MediumDashed:
                    return ST_BorderStyle.mediumDashed;
                case CellBorderLineStyle.Default:
                case CellBorderLineStyle.None:
                    return ST_BorderStyle.none;
                case CellBorderLineStyle.SlantedDashDot:
                    return ST_BorderStyle.slantDashDot;
                case CellBorderLineStyle.Thick:
                    return ST_BorderStyle.thick;
                case CellBorderLineStyle.Thin:
                    return ST_BorderStyle.thin;
                default:
                    return ST_BorderStyle.none;
            }
        }

        /// <summary>
        /// Converts a <see cref="DataValidationErrorStyle"/> to a <see cref="ST_DataValidationErrorStyle"/>.
        /// </summary>
        /// <param name="dataValidationErrorStyle">The <see cref="DataValidationErrorStyle"/>.</param>
        public static ST_DataValidationErrorStyle ToST_DataValidationErrorStyle(this DataValidationErrorStyle dataValidationErrorStyle)
        {
            // Same three styles as ToDataValidationErrorStyle, with information as the fallback in
            // both directions.
            switch (dataValidationErrorStyle)
            {
                case DataValidationErrorStyle.Information:
                    return ST_DataValidationErrorStyle.information;
                case DataValidationErrorStyle.Stop:
                    return ST_DataValidationErrorStyle.stop;
                case DataValidationErrorStyle.Warning:
                    return ST_DataValidationErrorStyle.warning;
                default:
                    return ST_DataValidationErrorStyle.information;
            }
        }

        /// <summary>
        /// Converts a <see cref="DataValidationImeMode"/> to an <see cref="ST_DataValidationImeMode"/>.
        /// </summary>
        /// <param name="dataValidationImeMode">The <see cref="DataValidationImeMode"/>.</param>
        public static ST_DataValidationImeMode ToST_DataValidationImeMode(this DataValidationImeMode dataValidationImeMode)
        {
            // Inverse of ToDataValidationImeMode. Unlisted model values are written as noControl.
            switch (dataValidationImeMode)
            {
                case DataValidationImeMode.NoControl:
                    return ST_DataValidationImeMode.noControl;
                case DataValidationImeMode.Off:
                    return ST_DataValidationImeMode.off;
                case DataValidationImeMode.On:
                    return ST_DataValidationImeMode.on;
                case DataValidationImeMode.Disabled:
                    return ST_DataValidationImeMode.disabled;
                case DataValidationImeMode.Hiragana:
                    return ST_DataValidationImeMode.hiragana;
                case DataValidationImeMode.FullKatakana:
                    return ST_DataValidationImeMode.fullKatakana;
                case DataValidationImeMode.HalfKatakana:
                    return ST_DataValidationImeMode.halfKatakana;
                case DataValidationImeMode.FullAlpha:
                    return ST_DataValidationImeMode.fullAlpha;
                case DataValidationImeMode.HalfAlpha:
                    return ST_DataValidationImeMode.halfAlpha;
                case DataValidationImeMode.FullHangul:
                    return ST_DataValidationImeMode.fullHangul;
                case DataValidationImeMode.HalfHangul:
                    return ST_DataValidationImeMode.halfHangul;
                default:
                    return ST_DataValidationImeMode.noControl;
            }
        }

        /// <summary>
        /// Converts a <see cref="DataValidationOperatorType"/> to an <see cref="ST_DataValidationOperator"/>
        /// </summary>
        /// <param name="dataValidationOperatorType">The <see cref="DataValidationOperatorType"/>.</param>
        public static ST_DataValidationOperator ToST_DataValidationOperator(this DataValidationOperatorType dataValidationOperatorType)
        {
            // Inverse of ToDataValidationOperatorType. Unlisted values are written as equal.
            switch (dataValidationOperatorType)
            {
                case DataValidationOperatorType.Between:
                    return ST_DataValidationOperator.between;
                case DataValidationOperatorType.Equal:
                    return ST_DataValidationOperator.equal;
                case DataValidationOperatorType.GreaterThan:
                    return ST_DataValidationOperator.greaterThan;
                case DataValidationOperatorType.GreaterThanOrEqual:
                    return ST_DataValidationOperator.greaterThanOrEqual;
                case DataValidationOperatorType.LessThan:
                    return ST_DataValidationOperator.lessThan;
                case DataValidationOperatorType.LessThanOrEqual:
                    return ST_DataValidationOperator.lessThanOrEqual;
                case DataValidationOperatorType.NotBetween:
                    return ST_DataValidationOperator.notBetween;
                case DataValidationOperatorType.NotEqual:
                    return ST_DataValidationOperator.notEqual;
                default:
                    return ST_DataValidationOperator.equal;
            }
        }

        /// <summary>
        /// Converts a <see cref="DataValidationType"/> to an <see cref="ST_DataValidationType"/>.
        /// </summary>
        /// <param name="dataValidationType">The <see cref="DataValidationType"/>.</param>
        public static ST_DataValidationType ToST_DataValidationType(this DataValidationType dataValidationType)
        {
            // AnyValue writes none and Formula writes custom. Unlisted values are also written as
            // none, which ToDataValidationType reads back as AnyValue.
            switch (dataValidationType)
            {
                case DataValidationType.AnyValue:
                    return ST_DataValidationType.none;
                case DataValidationType.Date:
                    return ST_DataValidationType.date;
                case DataValidationType.Decimal:
                    return ST_DataValidationType._decimal;
                case DataValidationType.Formula:
                    return ST_DataValidationType.custom;
                case DataValidationType.List:
                    return ST_DataValidationType.list;
                case DataValidationType.TextLength:
                    return ST_DataValidationType.textLength;
                case DataValidationType.Time:
                    return ST_DataValidationType.time;
                case DataValidationType.WholeNumber:
                    return ST_DataValidationType.whole;
                default:
                    return ST_DataValidationType.none;
            }
        }

        /// <summary>
        /// Converts a <see cref="CalculationMode"/> to a <see cref="ST_CalcMode"/>
        /// </summary>
        /// <param name="calculationMode">The <see cref="CalculationMode"/>.</param>
        public static ST_CalcMode ToST_CalcMode(this CalculationMode calculationMode)
        {
            // Inverse of ToCalculationMode. Unlisted values write auto.
            switch (calculationMode)
            {
                case CalculationMode.Automatic:
                    return ST_CalcMode.auto;
                case CalculationMode.AutomaticExceptForDataTables:
                    return ST_CalcMode.autoNoTable;
                case CalculationMode.Manual:
                    return ST_CalcMode.manual;
                default:
                    return ST_CalcMode.auto;
            }
        }

        /// <summary>
        /// Converts a <see cref="CalendarType"/> to a <see cref="ST_CalendarType"/>
        /// </summary>
        /// <param name="calendarType">The <see cref="CalendarType"/>.</param>
        public static ST_CalendarType ToST_CalendarType(this Infragistics.Documents.Excel.Filtering.CalendarType calendarType)
        {
            // Inverse of ToCalendarType, with the same fourteen pairs; unlisted values write none.
            // The case labels use the shorter Filtering.CalendarType, which resolves to the same
            // enum because the code sits inside the Infragistics.Documents.Excel namespace.
            switch (calendarType)
            {
                case Filtering.CalendarType.Gregorian:
                    return ST_CalendarType.gregorian;
                case Filtering.CalendarType.GregorianArabic:
                    return ST_CalendarType.gregorianArabic;
                case Filtering.CalendarType.GregorianMeFrench:
                    return ST_CalendarType.gregorianMeFrench;
                case Filtering.CalendarType.GregorianUs:
                    return ST_CalendarType.gregorianUs;
                case Filtering.CalendarType.GregorianXlitEnglish:
                    return ST_CalendarType.gregorianXlitEnglish;
                case Filtering.CalendarType.GregorianXlitFrench:
                    return ST_CalendarType.gregorianXlitFrench;
                case Filtering.CalendarType.Hebrew:
                    return ST_CalendarType.hebrew;
                case Filtering.CalendarType.Hijri:
                    return ST_CalendarType.hijri;
                case Filtering.CalendarType.Japan:
                    return ST_CalendarType.japan;
                case Filtering.CalendarType.Korea:
                    return ST_CalendarType.korea;
                case Filtering.CalendarType.None:
                    return ST_CalendarType.none;
                case Filtering.CalendarType.Saka:
                    return ST_CalendarType.saka;
                case Filtering.CalendarType.Taiwan:
                    return ST_CalendarType.taiwan;
                case Filtering.CalendarType.Thai:
                    return ST_CalendarType.thai;
                default:
                    return ST_CalendarType.none;
            }
        }

        /// <summary>
        /// Converts a <see cref="PrintNotes"/> to a <see cref="ST_CellComments"/>.
        /// </summary>
        /// <param name="printNotes">The <see cref="PrintNotes"/>.</param>
        public static ST_CellComments ToST_CellComments(this PrintNotes printNotes)
        {
            // Inverse of ToPrintNotes. Unlisted model values write none.
            switch (printNotes)
            {
                case PrintNotes.DontPrint:
                    return ST_CellComments.none;
                case PrintNotes.PrintAsDisplayed:
                    return ST_CellComments.asDisplayed;
                case PrintNotes.PrintAtEndOfSheet:
                    return ST_CellComments.atEnd;
                default:
                    return ST_CellComments.none;
            }
        }

        /// <summary>
        /// Converts a <see cref="ShapePositioningMode"/> to a <see cref="ST_EditAs"/>.
        /// </summary>
        /// <param name="shapePositioningMode">The <see cref="ShapePositioningMode"/>.</param>
        /// <returns>The equivalent <see cref="ST_EditAs"/>.</returns>
        public static ST_EditAs ToST_EditAs(this ShapePositioningMode shapePositioningMode)
        {
            // Inverse of ToShapePositioningMode. Unlisted modes write absolute, which matches that
            // method's fallback.
            switch (shapePositioningMode)
            {
                case ShapePositioningMode.DontMoveOrSizeWithCells:
                    return ST_EditAs.absolute;
                case ShapePositioningMode.MoveAndSizeWithCells:
                    return ST_EditAs.twoCell;
                case ShapePositioningMode.MoveWithCells:
                    return ST_EditAs.oneCell;
                default:
                    return ST_EditAs.absolute;
            }
        }

        /// <summary>
        /// Converts a <see cref="HorizontalCellAlignment"/> to a <see cref="ST_HorizontalAlignment"/>.
        /// </summary>
        /// <param name="horizontalCellAlignment">The <see cref="HorizontalCellAlignment"/>.</param>
        /// <returns>The equivalent <see cref="ST_HorizontalAlignment"/>.</returns>
        public static ST_HorizontalAlignment? ToST_HorizontalAlignment(this HorizontalCellAlignment horizontalCellAlignment)
        {
            // Default returns null, so no horizontal alignment is written at all. The nullable
            // ToHorizontalCellAlignment turns that absence back into Default. Unlisted values
            // write general.
            switch (horizontalCellAlignment)
            {
                case HorizontalCellAlignment.Default:
                    return null;
                case HorizontalCellAlignment.General:
                    return ST_HorizontalAlignment.general;
                case HorizontalCellAlignment.Left:
                    return ST_HorizontalAlignment.left;
                case HorizontalCellAlignment.Center:
                    return ST_HorizontalAlignment.center;
                case HorizontalCellAlignment.Right:
                    return ST_HorizontalAlignment.right;
                case HorizontalCellAlignment.Fill:
                    return ST_HorizontalAlignment.fill;
                case HorizontalCellAlignment.Justify:
                    return ST_HorizontalAlignment.justify;
                case HorizontalCellAlignment.CenterAcrossSelection:
                    return ST_HorizontalAlignment.centerContinuous;
                case HorizontalCellAlignment.Distributed:
                    return ST_HorizontalAlignment.distributed;
                default:
                    return ST_HorizontalAlignment.general;
            }
        }

        /// <summary>
        /// Converts a <see cref="ObjectDisplayStyle"/> to a <see cref="ST_Objects"/>.
        /// </summary>
        /// <param name="objectDisplayStyle">The <see cref="ObjectDisplayStyle"/>.</param>
        /// <returns>The equivalent <see cref="ST_Objects"/>.</returns>
        public static ST_Objects ToST_Objects(this ObjectDisplayStyle objectDisplayStyle)
        {
            // Inverse of ToObjectDisplayStyle. Unlisted values write all.
            switch (objectDisplayStyle)
            {
                case ObjectDisplayStyle.HideAll:
                    return ST_Objects.none;
                case ObjectDisplayStyle.ShowAll:
                    return ST_Objects.all;
                case ObjectDisplayStyle.ShowPlaceholders:
                    return ST_Objects.placeholders;
                default:
                    return ST_Objects.all;
            }
        }

        /// <summary>
        /// Converts a <see cref="Orientation"/> to a <see cref="ST_Orientation"/>.
        /// </summary>
        /// <param name="orientation">The <see cref="Orientation"/>.</param>
        public static ST_Orientation ToST_Orientation(this Orientation orientation)
        {
            // Inverse of ToOrientation, with Default written as _default, which is also the
            // fallback.
            switch (orientation)
            {
                case Orientation.Default:
                    return ST_Orientation._default;
                case Orientation.Landscape:
                    return ST_Orientation.landscape;
                case Orientation.Portrait:
                    return ST_Orientation.portrait;
                default:
                    return ST_Orientation._default;
            }
        }

        /// <summary>
        /// Converts a <see cref="PageOrder"/> to a <see cref="ST_PageOrder"/>.
        /// </summary>
        /// <param name="pageOrder">The <see cref="PageOrder"/>.</param>
        public static ST_PageOrder ToST_PageOrder(this PageOrder pageOrder)
        {
            // Inverse of ToPageOrder. Unlisted values write overThenDown.
            switch (pageOrder)
            {
                case PageOrder.DownThenOver:
                    return ST_PageOrder.downThenOver;
                case PageOrder.OverThenDown:
                    return ST_PageOrder.overThenDown;
                default:
                    return ST_PageOrder.overThenDown;
            }
        }

        /// <summary>
        /// Converts a <see cref="PaneLocation"/> to a <see cref="ST_Pane"/>.
        /// </summary>
        /// <param name="paneLocation">The <see cref="PaneLocation"/>.</param>
        public static ST_Pane ToST_Pane(this PaneLocation paneLocation)
        {
            // Inverse of ToPaneLocation. Unlisted locations write topLeft.
            switch (paneLocation)
            {
                case PaneLocation.TopLeft:
                    return ST_Pane.topLeft;
                case PaneLocation.TopRight:
                    return ST_Pane.topRight;
                case PaneLocation.BottomLeft:
                    return ST_Pane.bottomLeft;
                case PaneLocation.BottomRight:
                    return ST_Pane.bottomRight;
                default:
                    return ST_Pane.topLeft;
            }
        }

        /// <summary>
        /// Converts a <see cref="FillPatternStyle"/> to a <see cref="ST_PatternType"/>.
        /// </summary>
        /// <param name="fillPatternStyle">The <see cref="FillPatternStyle"/>.</param>
        public static ST_PatternType? ToST_PatternType(this FillPatternStyle? fillPatternStyle)
        {
            // Null stays null, so an unset pattern produces no value. Otherwise the overload below
            // maps it.
            if (fillPatternStyle == null)
            {
                return null;
            }
            else
            {
                return fillPatternStyle.Value.ToST_PatternType();
            }
        }

        /// <summary>
        /// Converts a <see cref="FillPatternStyle"/> to a <see cref="ST_PatternType"/>.
        /// </summary>
        /// <param name="fillPatternStyle">The <see cref="FillPatternStyle"/>.</param>
        public static ST_PatternType ToST_PatternType(this FillPatternStyle fillPatternStyle)
        {
            // Exact inverse of the nineteen named cases in ToFillPatternStyle, so every named
            // pattern round-trips. Unlisted styles write none.
            switch (fillPatternStyle)
            {
                case FillPatternStyle.None:
                    return ST_PatternType.none;
                case FillPatternStyle.Solid:
                    return ST_PatternType.solid;
                case FillPatternStyle.Gray50percent:
                    return ST_PatternType.mediumGray;
                case FillPatternStyle.Gray75percent:
                    return ST_PatternType.darkGray;
                case FillPatternStyle.Gray25percent:
                    return ST_PatternType.lightGray;
                case FillPatternStyle.HorizontalStripe:
                    return ST_PatternType.darkHorizontal;
                case FillPatternStyle.VerticalStripe:
                    return ST_PatternType.darkVertical;
                case FillPatternStyle.ReverseDiagonalStripe:
                    return ST_PatternType.darkDown;
                case FillPatternStyle.DiagonalStripe:
                    return ST_PatternType.darkUp;
                case FillPatternStyle.DiagonalCrosshatch:
                    return ST_PatternType.darkGrid;
                case FillPatternStyle.ThickDiagonalCrosshatch:
                    return ST_PatternType.darkTrellis;
                case FillPatternStyle.ThinHorizontalStripe:
                    return ST_PatternType.lightHorizontal;
                case FillPatternStyle.ThinVerticalStripe:
                    return ST_PatternType.lightVertical;
                case FillPatternStyle.ThinReverseDiagonalStripe:
                    return ST_PatternType.lightDown;
                case FillPatternStyle.ThinDiagonalStripe:
                    return ST_PatternType.lightUp;
                case FillPatternStyle.ThinHorizontalCrosshatch:
                    return ST_PatternType.lightGrid;
                case FillPatternStyle.ThinDiagonalCrosshatch:
                    return ST_PatternType.lightTrellis;
                case FillPatternStyle.Gray12percent:
                    return ST_PatternType.gray125;
                case FillPatternStyle.Gray6percent:
                    return ST_PatternType.gray0625;
                default:
                    return ST_PatternType.none;
            }
        }

        /// <summary>
        /// Converts a <see cref="PrintErrors"/> to a <see cref="ST_PrintError"/>.
        /// </summary>
        /// <param name="printErrors">The <see cref="PrintErrors"/>.</param>
        public static ST_PrintError ToST_PrintError(this PrintErrors printErrors)
        {
            // Inverse of ToPrintErrors, with DontPrint written as blank. Unlisted values write
            // displayed.
            switch (printErrors)
            {
                case PrintErrors.DontPrint:
                    return ST_PrintError.blank;
                case PrintErrors.PrintAsDashes:
                    return ST_PrintError.dash;
                case PrintErrors.PrintAsDisplayed:
                    return ST_PrintError.displayed;
                case PrintErrors.PrintAsNA:
                    return ST_PrintError.NA;
                default:
                    return ST_PrintError.displayed;
            }
        }

        /// <summary>
        /// Converts a <see cref="CellReferenceMode"/> to a <see cref="ST_RefMode"/>.
        /// </summary>
        /// <param name="cellReferenceMode">The <see cref="CellReferenceMode"/>.</param>
        /// <returns></returns>
        public static ST_RefMode ToST_RefMode(this CellReferenceMode cellReferenceMode)
        {
            // Only A1 is tested; R1C1 and any other value write R1C1. ToCellReferenceMode does the
            // reverse, testing only R1C1 and defaulting to A1, so an out-of-range model value and
            // an out-of-range file value end up on different modes.
            switch (cellReferenceMode)
            {
                case CellReferenceMode.A1:
                    return ST_RefMode.A1;
                default:
                    return ST_RefMode.R1C1;
            }
        }

        /// <summary>
        /// Converts a <see cref="WorkbookThemeColorType"/> to a <see cref="ST_SchemeColorVal"/>.
        /// </summary>
        /// <param name="workbookThemeColorType">The <see cref="WorkbookThemeColorType"/>.</param>
        /// <returns>The equivalent <see cref="ST_SchemeColorVal"/>.</returns>
        public static ST_SchemeColorVal ToST_SchemeColorVal(this WorkbookThemeColorType workbookThemeColorType)
        {
            // Twelve theme slots map to the scheme names accent1 to accent6, dk1, dk2, lt1, lt2,
            // hlink and folHlink. The tx and bg aliases accepted by ToWorkbookThemeColorType are
            // never written: Dark1 always writes dk1 and Light1 always writes lt1. Unlisted values
            // write accent1.
            switch (workbookThemeColorType)
            {
                case WorkbookThemeColorType.Accent1:
                    return ST_SchemeColorVal.accent1;
                case WorkbookThemeColorType.Accent2:
                    return ST_SchemeColorVal.accent2;
                case WorkbookThemeColorType.Accent3:
                    return ST_SchemeColorVal.accent3;
                case WorkbookThemeColorType.Accent4:
                    return ST_SchemeColorVal.accent4;
                case WorkbookThemeColorType.Accent5:
                    return ST_SchemeColorVal.accent5;
                case WorkbookThemeColorType.Accent6:
                    return ST_SchemeColorVal.accent6;
                case WorkbookThemeColorType.Dark1:
                    return ST_SchemeColorVal.dk1;
                case WorkbookThemeColorType.Dark2:
                    return ST_SchemeColorVal.dk2;
                case WorkbookThemeColorType.FollowedHyperlink:
                    return ST_SchemeColorVal.folHlink;
                case WorkbookThemeColorType.Hyperlink:
                    return ST_SchemeColorVal.hlink;
                case WorkbookThemeColorType.Light1:
                    return ST_SchemeColorVal.lt1;
                case WorkbookThemeColorType.Light2:
                    return ST_SchemeColorVal.lt2;
                default:
                    return ST_SchemeColorVal.accent1;
            }
        }

        /// <summary>
        /// Converts a <see cref="WorksheetVisibility"/> to a <see cref="ST_SheetState"/>.
        /// </summary>
        /// <param name="worksheetVisibility">The <see cref="WorksheetVisibility"/>.</param>
        public static ST_SheetState ToST_SheetState(this WorksheetVisibility worksheetVisibility)
        {
            // StrongHidden writes veryHidden. Unlisted values write visible, which matches
            // ToWorksheetVisibility's fallback.
            switch (worksheetVisibility)
            {
                case WorksheetVisibility.Hidden:
                    return ST_SheetState.hidden;
                case WorksheetVisibility.StrongHidden:
                    return ST_SheetState.veryHidden;
                case WorksheetVisibility.Visible:
                    return ST_SheetState.visible;
                default:
                    return ST_SheetState.visible;
            }
        }

        /// <summary>
        /// Converts a <see cref="WorksheetView"/> to a <see cref="ST_SheetViewType"/>.
        /// </summary>
        /// <param name="worksheetView">The <see cref="WorksheetView"/></param>
        public static ST_SheetViewType ToST_SheetViewType(this WorksheetView worksheetView)
        {
            // Inverse of ToWorksheetView. Unlisted views write normal.
            switch (worksheetView)
            {
                case WorksheetView.Normal:
                    return ST_SheetViewType.normal;
                case WorksheetView.PageBreakPreview:
                    return ST_SheetViewType.pageBreakPreview;
                case WorksheetView.PageLayout:
                    return ST_SheetViewType.pageLayout;
                default:
                    return ST_SheetViewType.normal;
            }
        }

        /// <summary>
        /// Converts a <see cref="SortMethod"/> to a <see cref="ST_SortMethod"/>.
        /// </summary>
        /// <param name="sortMethod"></param>
        public static ST_SortMethod ToST_SortMethod(this SortMethod sortMethod)
        {
            // Default writes none, and PinYin and Stroke map by name. Unlisted methods also write
            // none.
            switch (sortMethod)
            {
                case SortMethod.Default:
                    return ST_SortMethod.none;
                case SortMethod.PinYin:
                    return ST_SortMethod.pinYin;
                case SortMethod.Stroke:
                    return ST_SortMethod.stroke;
                default:
                    return ST_SortMethod.none;
            }
        }

        /// <summary>
        /// Converts a <see cref="Color"/> to a <see cref="ST_SystemColorVal"/>.
        /// </summary>
        /// <param name="value">The color to convert.</param>
        /// <returns>The equivalent system color or null if it doesn't correspond to a system color.</returns>
        public static ST_SystemColorVal? ToST_SystemColorVal(this Color value)
        {
            // A colour that Utilities.ColorIsSystem rejects returns null at once, so a null result
            // tells the caller that no system colour applies.
            if (!Utilities.ColorIsSystem(value))
            {
                return null;
            }
            else
            {
                // The comparisons run in order and the first equal colour wins. If two
                // SystemColorsInternal entries ever compared equal, the earlier test would decide.
                // A colour that passes ColorIsSystem but matches none of these still returns null
                // through the final branch. ToColor below uses the same pairs in the other
                // direction, such as background with DesktopColor, btnShadow with
                // ControlDarkColor, hotLight with HotTrackColor and _3dLight with
                // ControlLightColor.
                if (value.Equals(SystemColorsInternal.ActiveBorderColor))
                    return ST_SystemColorVal.activeBorder;
                else if (value.Equals(SystemColorsInternal.ActiveCaptionColor))
                    return ST_SystemColorVal.activeCaption;
                else if (value.Equals(SystemColorsInternal.AppWorkspaceColor))
                    return ST_SystemColorVal.appWorkspace;
                else if (value.Equals(SystemColorsInternal.DesktopColor))
                    return ST_SystemColorVal.background;
                else if (value.Equals(SystemColorsInternal.ButtonFaceColor))
                    return ST_SystemColorVal.btnFace;
                else if (value.Equals(SystemColorsInternal.ButtonHighlightColor))
                    return ST_SystemColorVal.btnHighlight;
                else if (value.Equals(SystemColorsInternal.ControlTextColor))
                    return ST_SystemColorVal.btnText;
                else if (value.Equals(SystemColorsInternal.ActiveCaptionTextColor))
                    return ST_SystemColorVal.captionText;
                else if (value.Equals(SystemColorsInternal.ControlDarkColor))
                    return ST_SystemColorVal.btnShadow;
                else if (value.Equals(SystemColorsInternal.GradientActiveCaptionColor))
                    return ST_SystemColorVal.gradientActiveCaption;
                else if (value.Equals(SystemColorsInternal.GradientInactiveCaptionColor))
                    return ST_SystemColorVal.gradientInactiveCaption;
                else if (value.Equals(SystemColorsInternal.GrayTextColor))
                    return ST_SystemColorVal.grayText;
                else if (value.Equals(SystemColorsInternal.HighlightColor))
                    return ST_SystemColorVal.highlight;
                else if (value.Equals(SystemColorsInternal.HighlightTextColor))
                    return ST_SystemColorVal.highlightText;
                else if (value.Equals(SystemColorsInternal.HotTrackColor))
                    return ST_SystemColorVal.hotLight;
                else if (value.Equals(SystemColorsInternal.InactiveBorderColor))
                    return ST_SystemColorVal.inactiveBorder;
                else if (value.Equals(SystemColorsInternal.InactiveCaptionTextColor))
                    return ST_SystemColorVal.inactiveCaptionText;
                else if (value.Equals(SystemColorsInternal.InfoColor))
                    return ST_SystemColorVal.infoBk;
                else if (value.Equals(SystemColorsInternal.ControlLightColor))
                    return ST_SystemColorVal.@_3dLight;
                else if (value.Equals(SystemColorsInternal.MenuColor))
                    return ST_SystemColorVal.menu;
                else if (value.Equals(SystemColorsInternal.MenuBarColor))
                    return ST_SystemColorVal.menuBar;
                else if (value.Equals(SystemColorsInternal.MenuHighlightColor))
                    return ST_SystemColorVal.menuHighlight;
                else if (value.Equals(SystemColorsInternal.MenuTextColor))
                    return ST_SystemColorVal.menuText;
                else if (value.Equals(SystemColorsInternal.ScrollBarColor))
                    return ST_SystemColorVal.scrollBar;
                else if (value.Equals(SystemColorsInternal.WindowColor))
                    return ST_SystemColorVal.window;
                else if (value.Equals(SystemColorsInternal.WindowFrameColor))
                    return ST_SystemColorVal.windowFrame;
                else if (value.Equals(SystemColorsInternal.WindowTextColor))
                    return ST_SystemColorVal.windowText;
                else
                    return default(ST_SystemColorVal?);
            }
        }

        /// <summary>
        /// Converts a <see cref="WorksheetTableStyleArea"/> to a <see cref="ST_TableStyleType"/>.
        /// </summary>
        /// <param name="tableStyleArea">The <see cref="WorksheetTableStyleArea"/>.</param>
        /// <returns>The equivalent <see cref="ST_TableStyleType"/>.</returns>
        public static ST_TableStyleType ToST_TableStyleType(this WorksheetTableStyleArea tableStyleArea)
        {
            // Converts by numeric value, not by name. The model value is cast to byte and then to
            // the file enum, so the two enums must give their table areas the same underlying
            // numbers. Adding or reordering a member in either enum changes the result without any
            // error. In an unchecked context, a value above 255 keeps only its low byte.
            return (ST_TableStyleType)(byte)tableStyleArea;
        }

        /// <summary>
        /// Converts a <see cref="HorizontalTextAlignment"/> to a <see cref="ST_TextAlignType"/>.
        /// </summary>
        /// <param name="horizontalTextAlignment">The <see cref="HorizontalTextAlignment"/>.</param>
        public static ST_TextAlignType ToST_TextAlignType(this HorizontalTextAlignment horizontalTextAlignment)
        {
            // Inverse of ToHorizontalTextAlignment. Unlisted values write l, which matches that
            // method's Left fallback.
            switch (horizontalTextAlignment)
            {
                case HorizontalTextAlignment.Center:
                    return ST_TextAlignType.ctr;
                case HorizontalTextAlignment.Justified:
                    return ST_TextAlignType.just;
                case HorizontalTextAlignment.JustifiedLow:
                    return ST_TextAlignType.justLow;
                case HorizontalTextAlignment.Left:
                    return ST_TextAlignType.l;
                case HorizontalTextAlignment.Right:
                    return ST_TextAlignType.r;
                case HorizontalTextAlignment.Distributed:
                    return ST_TextAlignType.dist;
                case HorizontalTextAlignment.ThaiDistributed:
                    return ST_TextAlignType.thaiDist;
                default:
                    return ST_TextAlignType.l;
            }
        }

        /// <summary>
        /// Converts a <see cref="VerticalTextAlignment"/> to a <see cref="ST_TextAnchoringType"/>.
        /// </summary>
        /// <param name="verticalTextAlignment">The <see cref="VerticalTextAlignment"/>.</param>
        public static ST_TextAnchoringType ToST_TextAnchoringType(this VerticalTextAlignment verticalTextAlignment)
        {
            // The model has only bottom, center and top, and unlisted values write b.
            // ToVerticalTextAlignment reads the file's dist and just back as Bottom, so those two
            // anchors cannot be written back out.
            switch (verticalTextAlignment)
            {
                case VerticalTextAlignment.Bottom:
                    return ST_TextAnchoringType.b;
                case VerticalTextAlignment.Center:
                    return ST_TextAnchoringType.ctr;
                case VerticalTextAlignment.Top:
                    return ST_TextAnchoringType.t;
                default:
                    return ST_TextAnchoringType.b;
            }
        }

        /// <summary>
        /// Converts a <see cref="FontUnderlineStyle"/> to an <see cref="ST_TextUnderlineType"/>.
        /// </summary>
        /// <param name="fontUnderlineStyle">The <see cref="FontUnderlineStyle"/>.</param>
        public static ST_TextUnderlineType ToST_TextUnderlineType(this FontUnderlineStyle fontUnderlineStyle)
        {
            // Drawing text has no accounting underlines, so SingleAccounting writes sng and
            // DoubleAccounting writes dbl, and Default writes none like None. Reading back through
            // ToFontUnderlineStyle(ST_TextUnderlineType) therefore gives plain Single or Double.
            switch (fontUnderlineStyle)
            {
                case FontUnderlineStyle.Default:
                case FontUnderlineStyle.None:
                    return ST_TextUnderlineType.none;
                case FontUnderlineStyle.Single:
                case FontUnderlineStyle.SingleAccounting:
                    return ST_TextUnderlineType.sng;
                case FontUnderlineStyle.Double:
                case FontUnderlineStyle.DoubleAccounting:
                    return ST_TextUnderlineType.dbl;
                default:
                    return ST_TextUnderlineType.none;
            }
        }

        /// <summary>
        /// Converts a <see cref="FontUnderlineStyle"/> to an <see cref="ST_UnderlineValues"/>.
        /// </summary>
        /// <param name="fontUnderlineStyle">The <see cref="FontUnderlineStyle"/>.</param>
        public static ST_UnderlineValues ToST_UnderlineValues(this FontUnderlineStyle fontUnderlineStyle)
        {
            // Cell fonts keep all four underline kinds. Only Default is folded into none, which
            // reads back as None.
            switch (fontUnderlineStyle)
            {
                case FontUnderlineStyle.Default:
                case FontUnderlineStyle.None:
                    return ST_UnderlineValues.none;
                case FontUnderlineStyle.Single:
                    return ST_UnderlineValues._single;
                case FontUnderlineStyle.Double:
                    return ST_UnderlineValues._double;
                case FontUnderlineStyle.SingleAccounting:
                    return ST_UnderlineValues.singleAccounting;
                case FontUnderlineStyle.DoubleAccounting:
                    return ST_UnderlineValues.doubleAccounting;
                default:
                    return ST_UnderlineValues.none;
            }
        }

        /// <summary>
        /// Converts a <see cref="VerticalCellAlignment"/> to a <see cref="ST_VerticalAlignment"/>.
        /// </summary>
        /// <param name="verticalCellAlignment">The <see cref="VerticalCellAlignment"/>.</param>
        /// <returns>The equivalent <see cref="ST_VerticalAlignment"/>.</returns>
        public static ST_VerticalAlignment? ToST_VerticalAlignment(this VerticalCellAlignment verticalCellAlignment)
        {
            // Default returns null, so no vertical alignment is written. The nullable
            // ToVerticalCellAlignment turns null back into Default. Unlisted values write bottom,
            // which matches the non-nullable reader's Bottom fallback.
            switch (verticalCellAlignment)
            {
                case VerticalCellAlignment.Default:
                    return null;
                case VerticalCellAlignment.Top:
                    return ST_VerticalAlignment.top;
                case VerticalCellAlignment.Center:
                    return ST_VerticalAlignment.center;
                case VerticalCellAlignment.Bottom:
                    return ST_VerticalAlignment.bottom;
                case VerticalCellAlignment.Justify:
                    return ST_VerticalAlignment.justify;
                case VerticalCellAlignment.Distributed:
                    return ST_VerticalAlignment.distributed;
                default:
                    return ST_VerticalAlignment.bottom;
            }
        }

        /// <summary>
        /// Converts a <see cref="FontSuperscriptSubscriptStyle"/> to an <see cref="ST_VerticalAlignRun"/>.
        /// </summary>
        /// <param name="fontSuperscriptSubscriptStyle">The <see cref="FontSuperscriptSubscriptStyle"/>.</param>
        /// <returns>The equivalent <see cref="ST_VerticalAlignRun"/>.</returns>
        public static ST_VerticalAlignRun ToST_VerticalAlignRun(this FontSuperscriptSubscriptStyle fontSuperscriptSubscriptStyle)
        {
            // Default and None both write baseline, which ToFontSuperscriptSubscriptStyle reads
            // back as None.
            switch (fontSuperscriptSubscriptStyle)
            {
                case FontSuperscriptSubscriptStyle.Default:
                case FontSuperscriptSubscriptStyle.None:
                    return ST_VerticalAlignRun.baseline;
                case FontSuperscriptSubscriptStyle.Superscript:
                    return ST_VerticalAlignRun.superscript;
                case FontSuperscriptSubscriptStyle.Subscript:
                    return ST_VerticalAlignRun.subscript;
                default:
                    return ST_VerticalAlignRun.baseline;
            }
        }

        /// <summary>
        /// Converts an <see cref="ST_SystemColorVal"/> to a <see cref="Color"/>.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns>The equivalent <see cref="Color"/>.</returns>
        public static Color ToColor(this ST_SystemColorVal value)
        {
            // Reverses the comparison chain in ToST_SystemColorVal, using the same pairs. A value
            // with no case here returns ColorsInternal.Empty rather than throwing, and
            // VisitCT_SysColor then wraps that empty colour like any other.
            switch (value)
            {
                case ST_SystemColorVal.activeBorder:
                    return SystemColorsInternal.ActiveBorderColor;
                case ST_SystemColorVal.activeCaption:
                    return SystemColorsInternal.ActiveCaptionColor;
                case ST_SystemColorVal.appWorkspace:
                    return SystemColorsInternal.AppWorkspaceColor;
                case ST_SystemColorVal.background:
                    return SystemColorsInternal.DesktopColor;
                case ST_SystemColorVal.btnFace:
                    return SystemColorsInternal.ButtonFaceColor;
                case ST_SystemColorVal.btnHighlight:
                    return SystemColorsInternal.ButtonHighlightColor;
                case ST_SystemColorVal.btnText:
                    return SystemColorsInternal.ControlTextColor;
                case ST_SystemColorVal.captionText:
                    return SystemColorsInternal.ActiveCaptionTextColor;
                case ST_SystemColorVal.btnShadow:
                    return SystemColorsInternal.ControlDarkColor;
                case ST_SystemColorVal.gradientActiveCaption:
                    return SystemColorsInternal.GradientActiveCaptionColor;
                case ST_SystemColorVal.gradientInactiveCaption:
                    return SystemColorsInternal.GradientInactiveCaptionColor;
                case ST_SystemColorVal.grayText:
                    return SystemColorsInternal.GrayTextColor;
                case ST_SystemColorVal.highlight:
                    return SystemColorsInternal.HighlightColor;
                case ST_SystemColorVal.highlightText:
                    return SystemColorsInternal.HighlightTextColor;
                case ST_SystemColorVal.hotLight:
                    return SystemColorsInternal.HotTrackColor;
                case ST_SystemColorVal.inactiveBorder:
                    return SystemColorsInternal.InactiveBorderColor;
                case ST_SystemColorVal.inactiveCaptionText:
                    return SystemColorsInternal.InactiveCaptionTextColor;
                case ST_SystemColorVal.infoBk:
                    return SystemColorsInternal.InfoColor;
                case ST_SystemColorVal.@_3dLight:
                    return SystemColorsInternal.ControlLightColor;
                case ST_SystemColorVal.menu:
                    return SystemColorsInternal.MenuColor;
                case ST_SystemColorVal.menuBar:
                    return SystemColorsInternal.MenuBarColor;
                case ST_SystemColorVal.menuHighlight:
                    return SystemColorsInternal.MenuHighlightColor;
                case ST_SystemColorVal.menuText:
                    return SystemColorsInternal.MenuTextColor;
                case ST_SystemColorVal.scrollBar:
                    return SystemColorsInternal.ScrollBarColor;
                case ST_SystemColorVal.window:
                    return SystemColorsInternal.WindowColor;
                case ST_SystemColorVal.windowFrame:
                    return SystemColorsInternal.WindowFrameColor;
                case ST_SystemColorVal.windowText:
                    return SystemColorsInternal.WindowTextColor;
                default:
                    return ColorsInternal.Empty;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_VerticalAlignment"/> to a <see cref="VerticalCellAlignment"/>.
        /// </summary>
        /// <param name="verticalAlignment">The <see cref="ST_VerticalAlignment"/>.</param>
        /// <returns>The equivalent <see cref="VerticalCellAlignment"/>.</returns>
        public static VerticalCellAlignment ToVerticalCellAlignment(this Nullable<ST_VerticalAlignment> verticalAlignment)
        {
            // Null becomes Default, so an unset alignment stays unset. ToST_VerticalAlignment
            // handles the writing side.
            if (verticalAlignment == null)
            {
                return VerticalCellAlignment.Default;
            }
            else
            {
                return verticalAlignment.Value.ToVerticalCellAlignment();
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_VerticalAlignment"/> to a <see cref="VerticalCellAlignment"/>.
        /// </summary>
        /// <param name="verticalAlignment">The <see cref="ST_VerticalAlignment"/>.</param>
        /// <returns>The equivalent <see cref="VerticalCellAlignment"/>.</returns>
        public static VerticalCellAlignment ToVerticalCellAlignment(this ST_VerticalAlignment verticalAlignment)
        {
            // Five alignments map by name. Unlisted values give Bottom, the same as an explicit
            // bottom.
            switch (verticalAlignment)
            {
                case ST_VerticalAlignment.top:
                    return VerticalCellAlignment.Top;
                case ST_VerticalAlignment.center:
                    return VerticalCellAlignment.Center;
                case ST_VerticalAlignment.bottom:
                    return VerticalCellAlignment.Bottom;
                case ST_VerticalAlignment.justify:
                    return VerticalCellAlignment.Justify;
                case ST_VerticalAlignment.distributed:
                    return VerticalCellAlignment.Distributed;
                default:
                    return VerticalCellAlignment.Bottom;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_TextAnchoringType"/> to a <see cref="VerticalTextAlignment"/>.
        /// </summary>
        /// <param name="textAnchoringType">The <see cref="ST_TextAnchoringType"/>.</param>
        /// <returns></returns>
        public static VerticalTextAlignment ToVerticalTextAlignment(this ST_TextAnchoringType textAnchoringType)
        {
            // The model has only bottom, center and top. The file's dist and just anchors are
            // therefore read as Bottom, the same as b and as any unlisted value.
            switch (textAnchoringType)
            {
                case ST_TextAnchoringType.b:
                    return VerticalTextAlignment.Bottom;
                case ST_TextAnchoringType.ctr:
                    return VerticalTextAlignment.Center;
                case ST_TextAnchoringType.dist:
                    return VerticalTextAlignment.Bottom;
                case ST_TextAnchoringType.just:
                    return VerticalTextAlignment.Bottom;
                case ST_TextAnchoringType.t:
                    return VerticalTextAlignment.Top;
                default:
                    return VerticalTextAlignment.Bottom;
            }
        }

        /// <summary>
        /// Converts an <see cref="EG_ColorChoice"/> to a <see cref="WorkbookColorInfo"/>.
        /// </summary>
        /// <param name="colorChoice">The <see cref="EG_ColorChoice"/></param>
        /// <param name="workbook">The <see cref="Workbook"/> containing the <see cref="WorkbookColorInfo"/>.</param>
        /// <returns>The equivalent <see cref="WorkbookColorInfo"/>.</returns>
        public static WorkbookColorInfo ToWorkbookColorInfo(this EG_ColorChoice colorChoice, Workbook workbook)
        {
            // Double dispatch: the colour element calls back the visit method for its own concrete
            // kind (scheme, RGB, system or preset). The workbook travels along as the visitor
            // argument, so theme colours can be resolved when their transforms require it.
            return colorChoice.Accept(WorkbookColorInfoCreator.Instance, workbook);
        }

        /// <summary>
        /// Converts an <see cref="IEG_FillProperties"/> to a <see cref="WorkbookColorInfo"/>.
        /// </summary>
        /// <param name="fillProperties">The <see cref="IEG_FillProperties"/></param>
        /// <param name="workbook">The <see cref="Workbook"/> containing the <see cref="WorkbookColorInfo"/>.</param>
        /// <returns>The equivalent <see cref="WorkbookColorInfo"/>.</returns>
        public static WorkbookColorInfo ToWorkbookColorInfo(this IEG_FillProperties fillProperties, Workbook workbook)
        {
            // Same visitor, entered through fill properties. Only a solid fill yields a colour;
            // blip, group and no-fill properties all give null, so callers must expect a null
            // result.
            return fillProperties.Accept(WorkbookColorInfoCreator.Instance, workbook);
        }

        /// <summary>
        /// Converts a <see cref="ST_SchemeColorVal"/> to a <see cref="WorkbookThemeColorType"/>.
        /// </summary>
        /// <param name="schemeColorVal">The <see cref="ST_SchemeColorVal"/>.</param>
        /// <returns>The equivalent <see cref="WorkbookThemeColorType"/>.</returns>
        public static WorkbookThemeColorType ToWorkbookThemeColorType(this ST_SchemeColorVal schemeColorVal)
        {
            // The scheme aliases tx1 and tx2 map onto Dark1 and Dark2, and bg1 and bg2 onto Light1
            // and Light2. ToST_SchemeColorVal writes those slots back as dk1, dk2, lt1 and lt2, so
            // the four alias names are not kept. Unlisted values give Accent1.
            switch (schemeColorVal)
            {
                case ST_SchemeColorVal.accent1:
                    return WorkbookThemeColorType.Accent1;
                case ST_SchemeColorVal.accent2:
                    return WorkbookThemeColorType.Accent2;
                case ST_SchemeColorVal.accent3:
                    return WorkbookThemeColorType.Accent3;
                case ST_SchemeColorVal.accent4:
                    return WorkbookThemeColorType.Accent4;
                case ST_SchemeColorVal.accent5:
                    return WorkbookThemeColorType.Accent5;
                case ST_SchemeColorVal.accent6:
                    return WorkbookThemeColorType.Accent6;
                case ST_SchemeColorVal.dk1:
                    return WorkbookThemeColorType.Dark1;
                case ST_SchemeColorVal.dk2:
                    return WorkbookThemeColorType.Dark2;
                case ST_SchemeColorVal.tx1:
                    return WorkbookThemeColorType.Dark1;
                case ST_SchemeColorVal.tx2:
                    return WorkbookThemeColorType.Dark2;
                case ST_SchemeColorVal.folHlink:
                    return WorkbookThemeColorType.FollowedHyperlink;
                case ST_SchemeColorVal.hlink:
                    return WorkbookThemeColorType.Hyperlink;
                case ST_SchemeColorVal.lt1:
                    return WorkbookThemeColorType.Light1;
                case ST_SchemeColorVal.lt2:
                    return WorkbookThemeColorType.Light2;
                case ST_SchemeColorVal.bg1:
                    return WorkbookThemeColorType.Light1;
                case ST_SchemeColorVal.bg2:
                    return WorkbookThemeColorType.Light2;
                default:
                    return WorkbookThemeColorType.Accent1;
            }
        }

        /// <summary>
        /// Converts a <see cref="OfficeOpenXml.Excel.CT_Marker"/> to a cell address and the position within that cell.
        /// </summary>
        /// <param name="marker">The marker to convert.</param>
        /// <param name="worksheet">The <see cref="Worksheet"/> containing the cell.</param>
        /// <returns>The cell address and the position within the cell, in percent of the cell's width and height.</returns>
        public static Tuple<WorksheetCellAddress, PointF> ToWorksheetCellAndPosition(this OfficeOpenXml.Excel.CT_Marker marker, Worksheet worksheet)
        {
            // The column is narrowed to short for the address, while the full marker column is
            // still used for the width lookup that follows.
            WorksheetCellAddress cellAddress = new WorksheetCellAddress(marker.Row, (short)marker.Col);
            // Column width and row height are both read in twips, so they share a unit with the
            // offsets converted by GetTwips below.
            int columnWidth = worksheet.GetColumnWidthInTwips(marker.Col, true);
            int rowHeight = worksheet.GetRowHeightInTwips(marker.Row, true, true);
            // Offsets are converted to twips so that the ratios below compare like units.
            double columnOffset = marker.ColOff.GetTwips();
            double rowOffset = marker.RowOff.GetTwips();
            // Offsets become percentages of the cell size: an offset of 250 twips in a column 1000
            // twips wide gives X = 25. A zero width or height gives 0 instead of dividing by zero.
            // Nothing limits the result to 100 when the offset is larger than the cell.
            PointF position = new PointF(
                columnWidth == 0 ? 0f : (float)(columnOffset * 100 / columnWidth),
                rowHeight == 0 ? 0f : (float)(rowOffset * 100 / rowHeight));
            // Tuple.Create infers Tuple<WorksheetCellAddress, PointF>, so Item1 is the cell
            // address and Item2 the percent position.
            return Tuple.Create(cellAddress, position);
        }

        /// <summary>
        /// Converts a <see cref="ST_SheetViewType"/> to a <see cref="WorksheetView"/>.
        /// </summary>
        /// <param name="sheetViewType">The <see cref="ST_SheetViewType"/>.</param>
        /// <returns>The equivalent <see cref="WorksheetView"/>.</returns>
        public static WorksheetView ToWorksheetView(this ST_SheetViewType sheetViewType)
        {
            // Three views map by name. Unlisted values give Normal, which matches
            // ToST_SheetViewType's fallback.
            switch (sheetViewType)
            {
                case ST_SheetViewType.normal:
                    return WorksheetView.Normal;
                case ST_SheetViewType.pageBreakPreview:
                    return WorksheetView.PageBreakPreview;
                case ST_SheetViewType.pageLayout:
                    return WorksheetView.PageLayout;
                default:
                    return WorksheetView.Normal;
            }
        }

        /// <summary>
        /// Converts a <see cref="ST_SheetState"/> to a <see cref="WorksheetVisibility"/>.
        /// </summary>
        /// <param name="visibility">The <see cref="ST_SheetState"/>.</param>
        /// <returns>The equivalent <see cref="WorksheetVisibility"/>.</returns>
        public static WorksheetVisibility ToWorksheetVisibility(this ST_SheetState visibility)
        {
            // veryHidden maps to StrongHidden. Unlisted values give Visible.
            switch (visibility)
            {
                case ST_SheetState.hidden:
                    return WorksheetVisibility.Hidden;
                case ST_SheetState.veryHidden:
                    return WorksheetVisibility.StrongHidden;
                case ST_SheetState.visible:
                    return WorksheetVisibility.Visible;
                default:
                    return WorksheetVisibility.Visible;
            }
        }

        /// <summary>
        /// A class that can create <see cref="WorkbookColorInfo"/> from an <see cref="EG_ColorChoice"/> or <see cref="IEG_FillProperties"/>.
        /// </summary>
        private class WorkbookColorInfoCreator : IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>, IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of <see cref="WorkbookColorInfoCreator"/>.
            /// </summary>
            private WorkbookColorInfoCreator()
            {
            }

            #endregion Constructors

            /// <summary>
            /// Applies the color transforms of the <see cref="EG_ColorChoice"/> to the <see cref="WorkbookColorInfo"/>.
            /// </summary>
            private static void ApplyColorTransforms(EG_ColorChoice colorChoice, Workbook workbook, ref WorkbookColorInfo color)
            {
                // An element with no transforms keeps the colour exactly as the caller built it,
                // theme reference included.
                if (colorChoice.ColorTransforms.Count == 0)
                    return;

                // Theme colours without a tint take a shortcut: simple luminance edits are kept as
                // a transform on the theme colour, so the result still follows the workbook theme.
                // Every other case, including a theme colour that already has a tint, falls
                // through to resolving a fixed colour below.
                if (color.ThemeColorType != null && color.Tint == null)
                {
                    // A single transform is kept only if it is a LumMod. A lone LumOff, or any
                    // other single transform, falls through to full resolution.
                    if (colorChoice.ColorTransforms.Count == 1)
                    {
                        if (colorChoice.ColorTransforms[0] is ColorTransform_LumMod v)
                        {
                            // The stored value is divided by 100, so a LumMod value of 75 becomes
                            // a modulation of 0.75.
                            color = color.WithTransform(new WorkbookColorTransform(
                                luminanceModulation: (double)v.Value / 100));
                            return;
                        }
                    }
                    else if (colorChoice.ColorTransforms.Count == 2)
                    {
                        // The order LumMod first, then LumOff, is tried first.
                        var mod = colorChoice.ColorTransforms[0] as ColorTransform_LumMod;
                        var off = colorChoice.ColorTransforms[1] as ColorTransform_LumOff;

                        // The swapped order is tried only when neither slot matched the first way,
                        // so LumOff followed by LumMod is also accepted. A pair where only one
                        // slot matches, such as LumMod followed by a different transform, is not
                        // swapped and falls through.
                        if (mod == null && off == null)
                        {
                            mod = colorChoice.ColorTransforms[1] as ColorTransform_LumMod;
                            off = colorChoice.ColorTransforms[0] as ColorTransform_LumOff;
                        }

                        // Both kinds must be present. For example, mod 75 and off 25 give a
                        // transform with modulation 0.75 and offset 0.25 on the theme colour.
                        if (mod != null && off != null)
                        {
                            color = color.WithTransform(new WorkbookColorTransform(
                                luminanceModulation: (double)mod.Value / 100,
                                luminanceOffset: (double)off.Value / 100));
                            return;
                        }
                    }
                }

                // From here the colour is made concrete. Any theme reference is resolved against
                // the workbook into a plain Color, which is why the workbook is passed through the
                // visitor.
                Color resolvedColor = color.GetResolvedColor(workbook);

                // Transforms run in document order, each receiving the previous result. Reordering
                // them changes the outcome: LumMod then LumOff gives l times m plus the offset,
                // while the reverse order gives l plus the offset, all times m.
                foreach (IEG_ColorTransform transform in colorChoice.ColorTransforms)
                {
                    resolvedColor = transform.Accept(ColorTransformsApplicator.Instance, resolvedColor);
                }

                // Through the ref parameter, the result replaces the caller's value as a fixed
                // colour, so any theme link is dropped.
                color = new WorkbookColorInfo(resolvedColor);
            }

            WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_SchemeColor(CT_SchemeColor value, Workbook workbook)
            {
                // The scheme name is first mapped to a theme slot (tx1 becomes Dark1, for
                // example), and then the transforms are applied.
                WorkbookColorInfo retValue = new WorkbookColorInfo(value.Value.ToWorkbookThemeColorType());
                ApplyColorTransforms(value, workbook, ref retValue);

                return retValue;
            }

            WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_SRgbColor(CT_SRgbColor value, Workbook workbook)
            {
                // An RGB element's value is cast straight to Color. Only the transforms can change
                // it after that.
                WorkbookColorInfo retValue = new WorkbookColorInfo((Color)value.Value);
                ApplyColorTransforms(value, workbook, ref retValue);

                return retValue;
            }

            WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_SysColor(CT_SysColor value, Workbook workbook)
            {
                // A window system colour with no transforms is read as Automatic rather than as a
                // fixed colour. With any transform, it goes through ToColor and the normal
                // transform path instead.
                if (value.Value == ST_SystemColorVal.window && value.ColorTransforms.Count == 0)
                {
                    return WorkbookColorInfo.Automatic;
                }
                else
                {
                    // ToColor gives ColorsInternal.Empty for system names it does not list, and
                    // that value is still wrapped and transformed.
                    WorkbookColorInfo retValue = new WorkbookColorInfo(value.Value.ToColor());
                    ApplyColorTransforms(value, workbook, ref retValue);

                    return retValue;
                }
            }

            WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_PresetColor(CT_PresetColor_Core value, Workbook workbook)
            {
                // The preset's enum name is turned into a colour by From_ST_PresetColorVal below,
                // before transforms are applied.
                Color color = From_ST_PresetColorVal(value.Value);
                WorkbookColorInfo retValue = new WorkbookColorInfo(color);
                ApplyColorTransforms(value, workbook, ref retValue);

                return retValue;
            }

            WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_BlipFillProperties(CT_BlipFillProperties value, Workbook workbook)
            {
                // A blip fill yields no colour, so the result is null. The group and no-fill
                // visits below do the same.
                return null;
            }

            WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_GroupFillProperties(CT_GroupFillProperties value, Workbook workbook)
            {
                return null;
            }

            WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_NoFillProperties(CT_NoFillProperties value, Workbook workbook)
            {
                return null;
            }

            WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, Workbook workbook)
            {
                // A solid fill's colour element goes back through this same visitor, so solid
                // fills get the same transform handling as bare colour elements.
                return value.Value.ToWorkbookColorInfo(workbook);
            }

            /// <summary>
            /// Single shared instance. The class has no instance fields, so one object serves every
            /// call.
            /// </summary>
            public static readonly WorkbookColorInfoCreator Instance = new WorkbookColorInfoCreator();
        }

        internal static Color From_ST_PresetColorVal(ST_PresetColorVal value)
        {
            // The enum member's own name is the starting point, so this relies on member names
            // being spelled like colour names apart from their short prefixes.
            string name = value.ToString();

            // Only the first matching prefix is expanded. A name starting dk becomes dark plus the
            // rest, so dkX gives darkX; lt becomes light, and med becomes medium. Names with none
            // of these prefixes pass through unchanged.
            if (name.StartsWith("dk"))
            {
                name = "dark" + name.Substring(2);
            }
            else if (name.StartsWith("lt"))
            {
                name = "light" + name.Substring(2);
            }
            else if (name.StartsWith("med"))
            {
                name = "medium" + name.Substring(3);
            }

            // The expanded name is passed to Color.FromName, with no further adjustment.
            return Color.FromName(name);
        }

        /// <summary>
        /// Applies one DrawingML colour transform to a concrete Color and returns a new Color. The
        /// RGB overload of UpdateChannel handles alpha, red, green and blue on a 0 to 255 scale.
        /// The HSL overload handles hue, saturation and luminance on a 0 to 240 scale.
        /// </summary>
        private class ColorTransformsApplicator : IEG_ColorTransformVisitor<Color, Color>
        {
            /// <summary>
            /// Private, so the Instance field is the only object of this class.
            /// </summary>
            private ColorTransformsApplicator()
            {
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Alpha(ColorTransform_Alpha value, Color color)
            {
                // Absolute alpha: the percent is scaled to 0 to 255. A value of 50 gives 127.5,
                // which UpdateChannel rounds away from zero to 128.
                return UpdateChannel(color, ColorChannelRGB.A, () => (double)((CT_PositiveFixedPercentage)value).Value / 100.0 * 255);
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_AlphaMod(ColorTransform_AlphaMod value, Color color)
            {
                // Alpha is scaled by the percent. With A = 255 and a value of 50, the product
                // 127.5 goes through Convert.ToInt32, which rounds half to even and gives 128;
                // UpdateChannel then clamps the result.
                return UpdateChannel(color, ColorChannelRGB.A, () => Convert.ToInt32((double)((CT_PositivePercentage)value).Value / 100.0 * color.A));
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_AlphaOff(ColorTransform_AlphaOff value, Color color)
            {
                // Adds a share of 255 to the current alpha. A = 200 with a value of 50 gives 200 +
                // 128 = 328, which is clamped to 255; negative offsets clamp at 0.
                return UpdateChannel(color, ColorChannelRGB.A, () => color.A + Convert.ToInt32((double)((CT_FixedPercentage)value).Value / 100.0 * 255));
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Blue(ColorTransform_Blue value, Color color)
            {
                // Same absolute scaling as alpha, applied to blue: 100 gives 255 and 0 gives 0.
                return UpdateChannel(color, ColorChannelRGB.B, () => (double)((CT_Percentage)value).Value / 100.0 * 255);
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_BlueMod(ColorTransform_BlueMod value, Color color)
            {
                // Scales the current blue: B = 200 with a value of 50 gives 100.
                return UpdateChannel(color, ColorChannelRGB.B, () => Convert.ToInt32((double)((CT_Percentage)value).Value / 100.0 * color.B));
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_BlueOff(ColorTransform_BlueOff value, Color color)
            {
                // Adds a share of 255 to blue: B = 100 with a value of 20 gives 100 + 51 = 151.
                return UpdateChannel(color, ColorChannelRGB.B, () => color.B + Convert.ToInt32((double)((CT_Percentage)value).Value / 100.0 * 255));
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Comp(ColorTransform_Comp value, Color color)
            {
                // Each colour channel is replaced by 255 minus itself, and alpha is kept, so red
                // 200 becomes 55. The Inv visit below does exactly the same.
                return Color.FromArgb(color.A, 255 - color.R, 255 - color.G, 255 - color.B);
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Gray(ColorTransform_Gray value, Color color)
            {
                // Weighted sum 0.3 R + 0.59 G + 0.11 B, truncated by the int cast. A colour of
                // 200, 100, 50 gives 60 + 59 + 5.5 = 124.5, cut to 124. Alpha is set to 255, so
                // any earlier alpha change is discarded.
                var luminance = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);
                return Color.FromArgb(255, luminance, luminance, luminance);
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Green(ColorTransform_Green value, Color color)
            {
                // Absolute green, as with blue: 50 gives 127.5, rounded to 128.
                return UpdateChannel(color, ColorChannelRGB.G, () => (double)((CT_Percentage)value).Value / 100.0 * 255);
            }
            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_GreenMod(ColorTransform_GreenMod value, Color color)
            {
                // Scales the current green: G = 80 with a value of 150 gives 120.
                return UpdateChannel(color, ColorChannelRGB.G, () => Convert.ToInt32((double)((CT_Percentage)value).Value / 100.0 * color.G));
            }
            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_GreenOff(ColorTransform_GreenOff value, Color color)
            {
                // Adds a share of 255 to green, clamped to 0 to 255 by UpdateChannel.
                return UpdateChannel(color, ColorChannelRGB.G, () => color.G + Convert.ToInt32((double)((CT_Percentage)value).Value / 100.0 * 255));
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Hue(ColorTransform_Hue value, Color color)
            {
                // Maps an absolute hue angle onto the 0 to 240 scale, so 180 degrees gives 120.
                // The current hue h is ignored.
                return UpdateChannel(color, ColorChannelHSL.H, (int h) => 240 * (((CT_PositiveFixedAngle)value).Value.ToDegrees() / 360.0));
            }
            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_HueMod(ColorTransform_HueMod value, Color color)
            {
                // Scales the current hue: h = 100 with a value of 150 gives 150.
                return UpdateChannel(color, ColorChannelHSL.H, (int h) => h * ((double)((CT_PositivePercentage)value).Value / 100.0));
            }
            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_HueOff(ColorTransform_HueOff value, Color color)
            {
                // Adds an angle to the current hue without wrapping around. h = 200 plus 90
                // degrees (60 steps) gives 260, which is clamped to 240.
                return UpdateChannel(color, ColorChannelHSL.H, (int h) => h + 240 * (((CT_Angle)value).Value.ToDegrees() / 360.0));
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Inv(ColorTransform_Inv value, Color color)
            {
                // Same channel inversion as Comp, with alpha kept.
                return Color.FromArgb(color.A, 255 - color.R, 255 - color.G, 255 - color.B);
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Lum(ColorTransform_Lum value, Color color)
            {
                // Absolute luminance as a percent of 240, so 50 gives 120.
                return UpdateChannel(color, ColorChannelHSL.L, (int l) => 240.0 * ((double)((CT_Percentage)value).Value / 100.0));
            }
            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_LumMod(ColorTransform_LumMod value, Color color)
            {
                // Scales luminance: l = 120 with 75 gives 90.
                return UpdateChannel(color, ColorChannelHSL.L, (int l) => l * ((double)((CT_Percentage)value).Value / 100.0));
            }
            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_LumOff(ColorTransform_LumOff value, Color color)
            {
                // Adds a percent of 240: l = 90 with 20 gives 90 + 48 = 138, clamped to 0 to 240.
                return UpdateChannel(color, ColorChannelHSL.L, (int l) => l + 240.0 * ((double)((CT_Percentage)value).Value / 100.0));
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Red(ColorTransform_Red value, Color color)
            {
                // Absolute red, scaled like the other absolute channels: 100 gives 255.
                return UpdateChannel(color, ColorChannelRGB.R, () => (double)((CT_Percentage)value).Value / 100.0 * 255);
            }
            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_RedMod(ColorTransform_RedMod value, Color color)
            {
                // Scales the current red: R = 200 with 25 gives 50.
                return UpdateChannel(color, ColorChannelRGB.R, () => Convert.ToInt32((double)((CT_Percentage)value).Value / 100.0 * color.R));
            }
            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_RedOff(ColorTransform_RedOff value, Color color)
            {
                // Adds a share of 255 to red, clamped by UpdateChannel.
                return UpdateChannel(color, ColorChannelRGB.R, () => color.R + Convert.ToInt32((double)((CT_Percentage)value).Value / 100.0 * 255));
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Sat(ColorTransform_Sat value, Color color)
            {
                // Absolute saturation as a percent of 240, so 25 gives 60.
                return UpdateChannel(color, ColorChannelHSL.S, (int s) => 240.0 * ((double)((CT_Percentage)value).Value / 100.0));
            }
            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_SatMod(ColorTransform_SatMod value, Color color)
            {
                // Scales saturation: s = 200 with 150 gives 300, clamped to 240.
                return UpdateChannel(color, ColorChannelHSL.S, (int s) => s * ((double)((CT_Percentage)value).Value / 100.0));
            }
            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_SatOff(ColorTransform_SatOff value, Color color)
            {
                // Adds a percent of 240 to saturation, clamped to 0 to 240.
                return UpdateChannel(color, ColorChannelHSL.S, (int s) => s + 240.0 * ((double)((CT_Percentage)value).Value / 100.0));
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Shade(ColorTransform_Shade value, Color color)
            {
                // Any exception from ApplyShade is swallowed, and the unchanged colour goes on to
                // the next transform.
                try
                {
                    color = Utilities.ApplyShade(color, (double)((CT_PositiveFixedPercentage)value).Value / 100.0);
                }
                catch (Exception)
                {
                    // Swallow
                }

                return color;
            }

            Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Tint(ColorTransform_Tint value, Color color)
            {
                try
                {
                    // The percent becomes a 0 to 1 factor, and 1.0 minus it is passed to
                    // ApplyTint, so a value of 40 calls ApplyTint with 0.6. As with shade, a
                    // failure leaves the colour unchanged.
                    var factor = (double)((CT_PositiveFixedPercentage)value).Value / 100.0;
                    color = Utilities.ApplyTint(color, 1.0 - factor);
                }
                catch (Exception)
                {
                    // Swallow
                }

                return color;
            }

            private static Color UpdateChannel(Color color, ColorChannelRGB channel, Func<double> getNewValue)
            {
                try
                {
                    // The delegate's result is rounded half away from zero, clamped to 0 to 255,
                    // and then cast to byte; clamping first keeps the cast from wrapping. Only the
                    // selected channel is replaced, and the other three are copied from the input.
                    byte newValue = (byte)(Math.Max(0.0, Math.Min(getNewValue().MidpointRoundingAwayFromZero(), 255)));
                    switch (channel)
                    {
                        case ColorChannelRGB.A:
                            return Color.FromArgb(newValue, color.R, color.G, color.B);
                        case ColorChannelRGB.R:
                            return Color.FromArgb(color.A, newValue, color.G, color.B);
                        case ColorChannelRGB.G:
                            return Color.FromArgb(color.A, color.R, newValue, color.B);
                        case ColorChannelRGB.B:
                            return Color.FromArgb(color.A, color.R, color.G, newValue);
                        default:
                            return color;
                    }
                }
                catch (Exception)
                {
                    // Any exception, whether from the delegate or from building the colour,
                    // returns the input colour unchanged.
                    return color;
                }
            }

            private static Color UpdateChannel(Color color, ColorChannelHSL channel, Func<int, double> getNewValueFromOriginal)
            {
                try
                {
                    int h, l, s;
                    // Converts to hue, luminance and saturation. The out order is h, l, s, and
                    // ConvertHLSToRGB below takes its arguments in that same order.
                    Utilities.ConvertRGBToHLS(color, out h, out l, out s);

                    int original;
                    // Picks the component the delegate receives. The default branch only covers
                    // values outside the three named members.
                    switch (channel)
                    {
                        case ColorChannelHSL.H:
                            original = h;
                            break;
                        case ColorChannelHSL.S:
                            original = s;
                            break;
                        case ColorChannelHSL.L:
                            original = l;
                            break;
                        default:
                            original = h;
                            break;
                    }

                    // The new value is rounded half away from zero and clamped to 0 to 240 before
                    // conversion back.
                    int newValue = (int)(Math.Max(0, Math.Min(getNewValueFromOriginal(original).MidpointRoundingAwayFromZero(), 240)));
                    // Rebuilds the colour with the changed component in its own argument position,
                    // taking the other two from the original conversion. No alpha is passed to
                    // ConvertHLSToRGB.
                    switch (channel)
                    {
                        case ColorChannelHSL.H:
                            return Utilities.ConvertHLSToRGB(newValue, l, s);
                        case ColorChannelHSL.S:
                            return Utilities.ConvertHLSToRGB(h, l, newValue);
                        case ColorChannelHSL.L:
                            return Utilities.ConvertHLSToRGB(h, newValue, s);
                        default:
                            return color;
                    }
                }
                catch (Exception)
                {
                    // As with the RGB overload, any failure returns the input colour unchanged.
                    return color;
                }
            }

            /// <summary>
            /// Shared instance that ApplyColorTransforms uses for every transform.
            /// </summary>
            public static readonly ColorTransformsApplicator Instance = new ColorTransformsApplicator();

            /// <summary>
            /// Selects which ARGB byte the RGB UpdateChannel overload replaces.
            /// </summary>
            public enum ColorChannelRGB
            {
                A,
                R,
                G,
                B
            }

            /// <summary>
            /// Selects which HSL component the HSL overload changes. It is used only by that
            /// overload's two local switches.
            /// </summary>
            public enum ColorChannelHSL
            {
                H,
                S,
                L
            }
        }
    }
}
