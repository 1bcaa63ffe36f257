/*
 * Converts between DrawingML chart markup and the workbook's chart object model, mostly on load.
 * Readers turn markup elements into text, fonts, colors, fills, error bars, legends, layouts,
 * series data and series names. Writers go the other way for stacking grouping, radar and scatter
 * styles, display units, series text and solid fill colors. Every color element is funnelled
 * through one private helper that settles whether a transform, a tint or a plain color is kept.
 * Cached series data is paired with a reference formula that is first preprocessed, then parsed in
 * A1 mode with the invariant culture. Every member is static, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;
using System.Diagnostics;
using Infragistics.Documents.Excel.Charts;
using System.Drawing;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    internal class DMLChartUtils
    {





        #region DML Prefixes
        public const string NamespacePrefix = "c";
        public const string NamespacePrefix2012 = "c15";
        #endregion // DML Prefixes

        #region Constants

        /// <summary>
        /// Baseline offsets for raised and lowered text. InitializeFont looks only at the sign of a
        /// baseline, so the positive value maps to Superscript and the negative one to Subscript.
        /// </summary>
        public const int SuperscriptBaseline = 30000;
        public const int SubscriptBaseline = -25000;

        /// <summary>
        /// Theme font references for the Latin, East Asian and complex-script slots, the same three
        /// slots that TextCharacterPropertiesToTypeface checks in that order.
        /// </summary>
        public const string LatinTypeface = "+mn-lt";
        public const string EastAsianTypeface = "+mn-ea";
        public const string ComplexScriptTypeface = "+mn-cs";

        public const int INVALID_ROTATION = -60000000;
        #endregion // Constants





        #region Read_CT_RelId
        /// <summary>
        /// Builds a relationship-id holder from the attributes of the element the reader is
        /// positioned on. If no matching attribute is found, Id is left null.
        /// </summary>
        public static CT_RelId Read_CT_RelId(OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
        {
            string id = null;

            // Each attribute name is resolved to its strict qualified form, so the same id written
            // under either namespace convention can be matched below.
            foreach (var eAttributeValue in pm.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qName = eAttributeValue.AttributeName;
                String name = qName.GetStrictQualifiedName(pm.DocumentManager);

                // Both the bare name and the strict relationships-namespace form are accepted. If
                // both appear, the later attribute overwrites the earlier one.
                if (name == "id" || name == "http://purl.oclc.org/ooxml/officeDocument/relationships/id")
                    id = eAttributeValue.Value;
            }

            CT_RelId instance = new CT_RelId()
            {
                Id = id
            };

            return instance;
        }
        #endregion //Read_CT_RelId

        #region	ToFormattedString

        /// <summary>
        /// Accepts a null text element and passes a null rich body on, which makes the overload
        /// below return null.
        /// </summary>
        public static FormattedString ToFormattedString(CT_Tx text, IFormattedStringOwner owner)
        {
            var rich = text != null ? text.Rich : null;

            return ToFormattedString(rich, owner);
        }

        /// <summary>
        /// Flattens every paragraph's runs into one string, records each run's start and length,
        /// and then applies that run's character properties to the matching span. Returns null for
        /// a missing body or when no run contributes any text.
        /// </summary>
        public static FormattedString ToFormattedString(CT_TextBody_DML rich, IFormattedStringOwner owner)
        {
            if (rich == null || rich.P == null)
                return null;

            StringBuilder sbText = new StringBuilder();
            List<int[]> runPositions = new List<int[]>();
            List<String> runTexts = new List<string>();
            List<CT_TextCharacterProperties_DML> runProps = new List<CT_TextCharacterProperties_DML>();
            string lineBreak = System.Environment.NewLine;

            int currentPosition = 0;
            // Paragraphs are joined with no separator between them; only explicit break elements
            // add a newline.
            foreach (var para in rich.P)
            {
                foreach (var eRun in para.Runs)
                {
                    var run = eRun.R;
                    // A run element holds either a text run or a line break. The break is only
                    // consulted when there is no text run, so a text run always takes precedence.
                    var br = run == null ? eRun.Br : null;

                    int length = run != null && run.T != null ? run.T.Length :
                        br != null ? lineBreak.Length : 0;
                    string text = run != null ? run.T : br != null ? lineBreak : null;

                    // Empty text runs and elements with neither a run nor a break are skipped, so
                    // they take no position and get no font span.
                    if (length == 0 || String.IsNullOrEmpty(text))
                        continue; // nothing to do

                    sbText.Append(text);
                    // Positions accumulate across runs. With runs "Ab", a break and "c", and a
                    // NewLine of "\r\n", the spans are [0,2], [2,2] and [4,1] over "Ab\r\nc".
                    var pos = new int[2] { currentPosition, length };
                    runPositions.Add(pos);
                    runTexts.Add(text);
                    runProps.Add(run != null ? run.RPr : null);
                    currentPosition += length;
                }
            }

            // Nothing could be parsed... it was empty
            if (runTexts.Count == 0)
                return null;

            // The string must be created from the complete text before any font spans are taken,
            // because GetFont addresses character ranges within it.
            var fs = new FormattedString(sbText.ToString());
            fs.Owner = owner;

            // Line breaks were recorded with null properties, so InitializeFormattedStringFont
            // returns at once for them and their span keeps the default font.
            for (int i = 0; i < runTexts.Count; i++)
            {
                var pos = runPositions[i];
                var fsFont = fs.GetFont(pos[0], pos[1]);
                InitializeFormattedStringFont(fsFont, runProps[i]);
            }

            return fs;
        }
        #endregion //ToFormattedString

        #region ToErrorBars

        /// <summary>
        /// Converts an error-bar element to ErrorBars. A missing direction defaults to both, and a
        /// missing value type defaults to a fixed value. Returns null for a null element.
        /// </summary>
        public static ErrorBars ToErrorBars(CT_ErrBars errBars, Sheet sheet)
        {
            if (errBars == null)
                return null;

            // The markup enum is round-tripped through int only to fold the default into one
            // expression; the resulting value is then mapped by the ToErrorBarDirection and
            // ToErrorValueType extensions.
            var barType = (ST_ErrBarType)(errBars.ErrBarType != null ? (int)errBars.ErrBarType.Val : (int)ST_ErrBarType.both);
            var valType = (ST_ErrValType)(errBars.ErrValType != null ? (int)errBars.ErrValType.Val : (int)ST_ErrValType.fixedVal);

            ErrorBars eb = new ErrorBars()
            {
                Direction = barType.ToErrorBarDirection(),
                ErrorValueType = valType.ToErrorValueType()
            };

            var noEndCap = errBars.NoEndCap;
            // An end cap is drawn unless the noEndCap flag is present and resolves to true.
            eb.EndStyle = noEndCap != null && noEndCap.ValResolved ? EndStyleCap.NoCap : EndStyleCap.Cap;

            if (errBars.Val != null)
                eb.Value = errBars.Val.Val;

            var spPr = errBars.SpPr;
            var ln = spPr != null ? spPr.Ln : null;

            if (ln != null)
            {
                eb.Fill = ToFill(ln.Group_Fill);

                // Line width is stored in EMUs and truncated to int before conversion. For
                // example, 12700 EMU is one point.
                if (ln.W != null)
                    eb.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);
            }

            return eb;
        }

        #endregion //ToErrorBars

        #region ToWorkbookColorInfo

        [LosesFidelity]
        public static WorkbookColorInfo ToWorkbookColorInfo(CT_SolidColorFillProperties solidFill)
        {
            // The color is held in the color choice group of the solid fill:
            //  EG_LineProperties
            // -EG_LineFillProperties (can be NoFill, SolidFill, GradientFill, ...)
            // ---CT_SolidColorFillProperties
            // -----EG_ColorChoice
            // -------CT_HslColor
            // ......CT_PresetColor
            // ......CT_SchemeColor
            // ......CT_ScRgbColor
            // ......CT_SRgbColor
            // ......CT_SystemColor

            return ToWorkbookColorInfo(solidFill.Group);
        }

        /// <summary>
        /// Dispatches on whichever color choice is set, checking HSL, preset, scheme, scRGB, sRGB
        /// and then system in that order. Returns null when none is set.
        /// </summary>
        [LosesFidelity]
        public static WorkbookColorInfo ToWorkbookColorInfo(EG_ColorChoice_DML group)
        {
            // Group items are exclusive. Only one ever occurs.
            if (group.HslClr != null)
                return ToWorkbookColorInfo(group.HslClr);

            if (group.PrstClr != null)
                return ToWorkbookColorInfo(group.PrstClr);

            if (group.SchemeClr != null)
                return ToWorkbookColorInfo(group.SchemeClr);

            if (group.ScrgbClr != null)
                return ToWorkbookColorInfo(group.ScrgbClr);

            if (group.SrgbClr != null)
                return ToWorkbookColorInfo(group.SrgbClr);

            if (group.SysClr != null)
                return ToWorkbookColorInfo(group.SysClr);

            return null;
        }

        /// <summary>
        /// Common end point for every color overload. A concrete color takes precedence over a
        /// theme color. Within each, a transform group takes precedence over a lone tint, which
        /// takes precedence over the bare value. Returns null when neither a color nor a theme
        /// color is supplied.
        /// </summary>
        private static WorkbookColorInfo ToWorkbookColorInfo(Color? color, WorkbookThemeColorType? themeColor,
            EG_ColorTransform group, bool adjustTint = true, bool canBeSystemColor = true)
        {
            // The transform is derived from the same group whose Tint is read below, but a tint is
            // only used when no transform is produced.
            var trans = group != null ? group.ToWorkbookColorTransform() : null;
            double? tint = null;
            
            // With adjustTint, the stored tint is the complement of the markup fraction. A
            // fraction of 0.4 becomes 0.6, matching the 1 - tint inversion GetSolidFill applies
            // when writing.
            if (group != null && group.Tint != null)
            {
                tint = ST_Percentage.ToFraction((ST_Percentage)group.Tint.Value);

                if (adjustTint)
                    tint = 1 - tint.Value;
            }

            // The color path returns in every branch, so themeColor is ignored whenever a concrete
            // color is present.
            if (color != null)
            {
                if (trans != null)
                    return new WorkbookColorInfo(color.Value, trans);

                if (tint != null)
                    return new WorkbookColorInfo(color.Value, tint.Value);

                // Used only for a color with neither a transform nor a tint. The inverse of
                // canBeSystemColor is passed as the last constructor argument, so HSL, scRGB and
                // sRGB sources pass true and preset and system sources pass false.
                return new WorkbookColorInfo(color, null, null, false, !canBeSystemColor);
            }

            // Reached only for scheme colors, which are the only callers that pass a theme type
            // instead of a color.
            if (themeColor != null)
            {
                if (trans != null)
                    return new WorkbookColorInfo(themeColor.Value, trans);

                if (tint != null)
                    return new WorkbookColorInfo(themeColor.Value, tint.Value);

                return new WorkbookColorInfo(themeColor.Value);
            }

            return null;
        }

        /// <summary>
        /// CT_HslColor represents a color defined using the hue, saturation, and luminosity color model. The
        /// numbers shall fall within the following ranges, but color values are allowed to leave those
        /// ranges depending on the chosen operations (e.g. lum is increased by applying an lummod
        /// of 200%).
        ///    hue: [0, 360). This value shall be encoded in 60,000ths of a degree. This
        /// is so that the values remain as integers.
        ///    sat: [0, 100]. This value shall be encoded in 1,000ths of a percent.
        ///    lum: [0, 100]. This value shall be encoded in 1,000ths of a percent.
        /// This color type supports transform and modifier elements to specify changes to the color value.
        /// The color value can be modified in HSL by luminance offset (add or subtract a percent of the
        /// current luminance value), or by saturation offset (add or subtract a percent of the current
        /// saturation value.) The ends of the luminance and saturation range are [minimum, maximum].
        /// </summary>
        public static WorkbookColorInfo ToWorkbookColorInfo(CT_HslColor color)
        {
            // Saturation and luminosity are in 1,000ths of a percent.
            var toRgb = Utilities.ConvertHLSToRGB(color.H.ToDegrees() / 360, color.L / 100000.0, color.S / 100000.0);

            // The hue is scaled to a 0–1 fraction of a full turn, and luminosity and saturation
            // are divided by 100000. A luminosity of 50000 therefore becomes 0.5. Note the H, L, S
            // argument order.
            return ToWorkbookColorInfo(toRgb, null, color.Group, true, false);
        }

        /// <summary>
        /// CT_PresetColor (Preset Color) represents a color selected from a list of preset colors. The
        /// names of these colors are drawn from the set of colors which are predefined in most user agents.
        /// As no formal specification for these color names exists, we do not specify the precise color
        /// value for each name or the complete list of names itself. (This list of defined color names may
        /// change after the publication of the present document.) Typically these color names can be found
        /// in the current versions of the HTML specification (see CSS and HTML specifications), which
        /// recognizes a basic set of 16 color names, as well as an “extended set” which is based on
        /// common usage.
        /// This color type supports transform and modifier elements to specify changes to the color value.
        /// </summary>
        public static WorkbookColorInfo ToWorkbookColorInfo(CT_PresetColor color)
        {
            // The preset name is resolved to a concrete color first, so a preset color is kept as
            // a plain color plus any transform or tint, not as a named value.
            var toColor = XlsxUtilities.From_ST_PresetColorVal(color.Val);

            return ToWorkbookColorInfo(toColor, null, color.Group, true, true);
        }

        /// <summary>
        /// CT_SchemeColor (Scheme Color) represents a color bound to a user's theme. This element
        /// specifies a color which is bound to a theme as defined by the enumerated values below. When
        /// the corresponding theme is applied to this presentation, then the associated color values are
        /// applied to any conditional formatting or DrawingML properties contained in this document.
        /// Using the colorMap element in conjunction with the val attribute, the generating application
        /// shall apply the appropriate theme color value.
        /// This color type supports transform and modifier elements to specify changes to the color value.
        /// </summary>
        public static WorkbookColorInfo ToWorkbookColorInfo(CT_SchemeColor_DML color)
        {
            // Unlike the other overloads, this one tolerates a null element.
            if (color == null)
                return null;

            var toTheme = XlsxUtilities.ToWorkbookThemeColorType(color.Val);

            return ToWorkbookColorInfo(null, toTheme, color.Group, true, true);
        }

        /// <summary>
        /// CT_ScRgbColor represents a color specified within the DrawingML extensions to the presentation
        /// markup language. This type supports transform and modifier elements to specify changes to the 
        /// color value.
        /// </summary>
        public static WorkbookColorInfo ToWorkbookColorInfo(CT_ScRgbColor color)
        {
            // Alpha is fixed at fully opaque, and each component is cast straight to a byte.
            Color toRgb = Color.FromArgb(255, (byte)color.R, (byte)color.G, (byte)color.B);

            return ToWorkbookColorInfo(toRgb, null, color.Group, true, false);
        }

        /// <summary>
        /// CT_SRgbColor represents an srgb color specified within the DrawingML extensions to the
        /// presentation markup language. This type supports transform and modifier elements to specify
        /// changes to the color value
        /// </summary>
        public static WorkbookColorInfo ToWorkbookColorInfo(CT_SRgbColor_DML color)
        {
            var trans = color.Group.ToWorkbookColorTransform();

            return ToWorkbookColorInfo(color.Val.Color, null, color.Group, true, false);
        }

        /// <summary>
        /// CT_SystemColor represents a color which is defined using system defined colors. This type is
        /// comprised of predefined OS color names and an embedded LastColor element. This type
        /// represents colors associated with user interface elements rather than presentation authoring. So,
        /// by default, the value of each color node represents the last value that the OS in which the
        /// generating application was running was set to.
        /// This color type supports transform and modifier elements to specify changes to the color value.
        /// </summary>
        public static WorkbookColorInfo ToWorkbookColorInfo(CT_SystemColor color)
        {
            // The system color name is resolved to a concrete color, and canBeSystemColor is
            // passed as true, as for presets.
            var toColor = XlsxUtilities.ToColor(color.Val);

            return ToWorkbookColorInfo(toColor, null, color.Group, true, true);
        }

        #endregion // ToWorkbookColorInfo

        #region InitializeFormattedStringFont

        /// <summary>
        /// Copies run-level character properties onto a span of a formatted string. Unlike
        /// InitializeFont, a missing fill or size leaves the span's color and height unchanged, and
        /// baseline is not read.
        /// </summary>
        [LosesFidelity]
        public static void InitializeFormattedStringFont(FormattedStringFont font, CT_TextCharacterProperties_DML rPr)
        {
            if (rPr == null)
                return;

            font.Bold = XlsxUtilities.ToExcelDefaultableBoolean(rPr.B);
            font.Italic = XlsxUtilities.ToExcelDefaultableBoolean(rPr.I);
            font.UnderlineStyle = rPr.U == null ? FontUnderlineStyle.Default : rPr.U.Value.ToFontUnderlineStyle();

            // Any strike type other than noStrike, for example single or double, becomes True. An
            // absent attribute becomes Default.
            if (rPr.Strike == null)
            {
                font.Strikeout = ExcelDefaultableBoolean.Default;
            }
            else
            {
                font.Strikeout = (ExcelDefaultableBoolean)
                    (rPr.Strike.Value == ST_TextStrikeType.noStrike ? ExcelDefaultableBoolean.False : ExcelDefaultableBoolean.True);
            }

            // May set the name to null when the run specifies no typeface.
            font.Name = GetTypeface(rPr);

            if (rPr.Group_Fill.SolidFill != null)
                font.ColorInfo = ToWorkbookColorInfo(rPr.Group_Fill.SolidFill);

            // Size is only applied when present and is converted to twips by
            // SerializationUtils.ToTwips.
            if (rPr.Sz != null)
                font.Height = SerializationUtils.ToTwips(rPr.Sz.Value);
        }

        #endregion //InitializeFormattedStringFont

        #region InitializeFont

        /// <summary>
        /// Applies character properties to a workbook font and resets every property it covers.
        /// Absent values become Default, null color or a height of -1, so stale settings on a
        /// reused font are cleared. Does nothing if either argument is null.
        /// </summary>
        public static void InitializeFont(IWorkbookFont font, CT_TextCharacterProperties_DML rPr)
        {
            if (rPr == null || font == null)
                return;

            font.Bold = XlsxUtilities.ToExcelDefaultableBoolean(rPr.B);
            font.Italic = XlsxUtilities.ToExcelDefaultableBoolean(rPr.I);
            font.UnderlineStyle = rPr.U == null ? FontUnderlineStyle.Default : rPr.U.Value.ToFontUnderlineStyle();

            if (rPr.Strike == null)
            {
                font.Strikeout = ExcelDefaultableBoolean.Default;
            }
            else
            {
                font.Strikeout = (ExcelDefaultableBoolean)
                    (rPr.Strike.Value == ST_TextStrikeType.noStrike ? ExcelDefaultableBoolean.False : ExcelDefaultableBoolean.True);
            }

            font.Name = GetTypeface(rPr);

            // Only the sign of the baseline matters. A baseline of 30000 gives Superscript, -25000
            // gives Subscript and 0 gives None.
            if (rPr.Baseline != null)
            {
                double baseline = (double)rPr.Baseline.Value;
                font.SuperscriptSubscriptStyle = (FontSuperscriptSubscriptStyle)
                    (baseline < 0 ? FontSuperscriptSubscriptStyle.Subscript :
                     baseline > 0 ? FontSuperscriptSubscriptStyle.Superscript : FontSuperscriptSubscriptStyle.None);
            }
            else
            {
                font.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Default;
            }

            // Only a solid fill yields a font color. Gradient or empty fills leave ColorInfo null,
            // and callers that need them read Group_Fill separately through ToFill.
            if (rPr.Group_Fill.SolidFill != null)
                font.ColorInfo = ToWorkbookColorInfo(rPr.Group_Fill.SolidFill);
            else
                font.ColorInfo = null;

            // -1 marks the height as unset when the markup has no size.
            if (rPr.Sz != null)
                font.Height = SerializationUtils.ToTwips(rPr.Sz.Value);
            else
                font.Height = -1;
        }

        /// <summary>
        /// Resolves a font name from the first non-empty of the Latin, East Asian and
        /// complex-script typefaces, then falls back to the symbol typeface. Returns null when none
        /// is set.
        /// </summary>
        [LosesFidelity]
        public static string GetTypeface(CT_TextCharacterProperties_DML rPr)
        {
            string fn = TextCharacterPropertiesToTypeface(rPr);

            if (!string.IsNullOrEmpty(fn))
                return fn;

            // Symbol font
            if (rPr.Sym != null && !string.IsNullOrEmpty(rPr.Sym.Typeface))
                return rPr.Sym.Typeface;

            // Was not set
            // We have observed XLSX from Excel that has an rPr with no typefaces set.
            return null;
        }

        /// <summary>
        /// Checks the three script slots in a fixed Latin, East Asian, complex-script order and
        /// returns the first non-empty typeface, so a run that sets both Latin and East Asian fonts
        /// reports the Latin one.
        /// </summary>
        public static string TextCharacterPropertiesToTypeface(CT_TextCharacterPropertiesBase rPr)
        {
            if (rPr.Latin != null && !string.IsNullOrEmpty(rPr.Latin.Typeface))
                return rPr.Latin.Typeface;

            if (rPr.Ea != null && !string.IsNullOrEmpty(rPr.Ea.Typeface))
                return rPr.Ea.Typeface;

            if (rPr.Cs != null && !string.IsNullOrEmpty(rPr.Cs.Typeface))
                return rPr.Cs.Typeface;

            return null;
        }
        #endregion //InitializeFont

        #region CreateChartFill

        #region CreateChartGradientFill

        /// <summary>
        /// Builds a gradient fill. The type defaults to Linear unless a path shade gives one, and
        /// the angle defaults to 0 unless a linear shade gives one. Stops keep their document
        /// order.
        /// </summary>
        public static ChartGradientFill CreateChartGradientFill(CT_GradientFillProperties value)
        {
            GradientType type = GradientType.Linear;
            if (value.Group.Path != null)
            {
                if (value.Group.Path.Path != null)
                    type = value.Group.Path.Path.Value.ToGradientType();
            }

            double angle = 0;
            if (value.Group.Lin != null)
            {
                if (value.Group.Lin.Ang != null)
                    angle = ST_Angle.ToDegrees(value.Group.Lin.Ang.Value);
            }

            // Each stop's color goes through the color-choice dispatcher, so a stop with no color
            // choice gets a null color info.
            List<GradientStop> stops = new List<GradientStop>(value.GsLst.Count);
            foreach (var stop in value.GsLst)
            {
                var colorInfo = ToWorkbookColorInfo(stop.Group);
                // The stop position is divided by 100 to give the float fraction, so a Pos of 50
                // gives 0.5.
                var posByte = (double)stop.Pos;
                var posFrac = posByte / 100.0;
                GradientStop gs = new GradientStop(colorInfo, (float)posFrac);
                stops.Add(gs);
            }

            return new ChartGradientFill(type, stops, angle);
        }



        #endregion //CreateChartGradientFill

        #region CreateChartSolidFill

        /// <summary>
        /// Wraps the solid fill's color choice in a chart solid fill. The color may be null if the
        /// element sets no color choice.
        /// </summary>
        public static ChartSolidFill CreateChartSolidFill(CT_SolidColorFillProperties value)
        {
            var colorinfo = ToWorkbookColorInfo(value);
            return new ChartSolidFill(colorinfo);
        }

        #endregion //CreateChartSolidFill

        #region CreateChartEmptyFill

        /// <summary>
        /// Returns an empty fill for an explicit no-fill element; the element carries nothing to
        /// copy.
        /// </summary>
        public static ChartEmptyFill CreateChartEmptyFill(CT_NoFillProperties value)
        {
            return new ChartEmptyFill();
        }

        #endregion //CreateChartEmptyFill

        #region ToFill (ChartFillBase)

        #region EG_LineFillProperties

        /// <summary>
        /// Returns null when the group reports no fill. Otherwise the no-fill, solid and gradient
        /// choices are tried in that order, and any other fill the group holds also yields null.
        /// </summary>
        public static ChartFillBase ToFill(EG_LineFillProperties group)
        {
            if (!group.HasFill)
                return null;

            if (group.NoFill != null)
                return CreateChartEmptyFill(group.NoFill);
            else if (group.SolidFill != null)
                return CreateChartSolidFill(group.SolidFill);
            else if (group.GradFill != null)
                return CreateChartGradientFill(group.GradFill);

            return null;
        }

        #endregion //EG_LineFillProperties

        #region EG_FillProperties

        /// <summary>
        /// Same mapping as the line-fill overload, applied to the shape fill group used for areas
        /// such as legend backgrounds.
        /// </summary>
        public static ChartFillBase ToFill(EG_FillProperties group)
        {
            if (!group.HasFill)
                return null;

            if (group.NoFill != null)
                return CreateChartEmptyFill(group.NoFill);
            else if (group.SolidFill != null)
                return CreateChartSolidFill(group.SolidFill);
            else if (group.GradFill != null)
                return CreateChartGradientFill(group.GradFill);

            return null;
        }

        #endregion //EG_FillProperties

        #endregion //ToFill (ChartFillBase)

        #endregion //CreateChartFill

        #region ToDisplayUnit
        /// <summary>
        /// Reports any custom unit through customUnit, whether or not a built-in unit is also
        /// present. The returned value reflects only the built-in unit, so a custom-only element
        /// returns None and the caller must read customUnit.
        /// </summary>
        public static DisplayUnit ToDisplayUnit(CT_DispUnits instance, out double? customUnit)
        {
            customUnit = instance.CustUnit == null ? (double?)null : instance.CustUnit.Val;

            if (instance.CustUnit != null)
            {
                customUnit = instance.CustUnit.Val;
            }

            // The markup names billions and trillions are mapped to ThousandMillions and
            // MillionMillions. A built-in value not listed falls through to None.
            if (instance.BuiltInUnit != null)
            {
                switch (instance.BuiltInUnit.Val)
                {
                    case ST_BuiltInUnit.billions: return DisplayUnit.ThousandMillions;
                    case ST_BuiltInUnit.hundredMillions: return DisplayUnit.HundredMillions;
                    case ST_BuiltInUnit.hundreds: return DisplayUnit.Hundreds;
                    case ST_BuiltInUnit.hundredThousands: return DisplayUnit.HundredThousands;
                    case ST_BuiltInUnit.millions: return DisplayUnit.Millions;
                    case ST_BuiltInUnit.tenMillions: return DisplayUnit.TenMillions;
                    case ST_BuiltInUnit.tenThousands: return DisplayUnit.TenThousands;
                    case ST_BuiltInUnit.thousands: return DisplayUnit.Thousands;
                    case ST_BuiltInUnit.trillions: return DisplayUnit.MillionMillions;
                }
            }

            return DisplayUnit.None;
        }

        /// <summary>
        /// Inverse of ToDisplayUnit for writing. None maps to null, meaning no built-in unit
        /// element. Custom, and any value not listed, also returns null, and Custom additionally
        /// trips the debug assertion.
        /// </summary>
        public static ST_BuiltInUnit? To_ST_BuiltInUnit(DisplayUnit instance)
        {
            switch (instance)
            {
                case DisplayUnit.None: return null;
                case DisplayUnit.MillionMillions: return ST_BuiltInUnit.trillions;
                case DisplayUnit.ThousandMillions: return ST_BuiltInUnit.billions;
                case DisplayUnit.HundredMillions: return ST_BuiltInUnit.hundredMillions;
                case DisplayUnit.TenMillions: return ST_BuiltInUnit.tenMillions;
                case DisplayUnit.Millions: return ST_BuiltInUnit.millions;
                case DisplayUnit.HundredThousands: return ST_BuiltInUnit.hundredThousands;
                case DisplayUnit.TenThousands: return ST_BuiltInUnit.tenThousands;
                case DisplayUnit.Thousands: return ST_BuiltInUnit.thousands;
                case DisplayUnit.Hundreds: return ST_BuiltInUnit.hundreds;
                case DisplayUnit.Percentage: return ST_BuiltInUnit.hundreds;
            }

            // DisplayUnit.Custom
            System.Diagnostics.Debug.Assert(instance != DisplayUnit.Custom);

            return null;
        }
        #endregion // ToDisplayUnit

        #region To_ST_Grouping
        /// <summary>
        /// Derives the bar/line/area grouping from the chart type. Each stacked variant across
        /// column, bar, line, area, cylinder, cone and pyramid maps to stacked, and each 100%
        /// variant maps to percentStacked. All other types, including clustered ones, map to
        /// standard.
        /// </summary>
        public static ST_Grouping To_ST_Grouping(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.ColumnStacked:
                case ChartType.Column3DStacked:
                case ChartType.BarStacked:
                case ChartType.Bar3DStacked:
                case ChartType.LineStacked:
                case ChartType.LineMarkersStacked:
                case ChartType.AreaStacked:
                case ChartType.Area3DStacked:
                case ChartType.CylinderColStacked:
                case ChartType.CylinderBarStacked:
                case ChartType.ConeColStacked:
                case ChartType.ConeBarStacked:
                case ChartType.PyramidColStacked:
                case ChartType.PyramidBarStacked:
                    return ST_Grouping.stacked;

                case ChartType.ColumnStacked100:
                case ChartType.Column3DStacked100:
                case ChartType.BarStacked100:
                case ChartType.Bar3DStacked100:
                case ChartType.LineStacked100:
                case ChartType.LineMarkersStacked100:
                case ChartType.AreaStacked100:
                case ChartType.Area3DStacked100:
                case ChartType.CylinderColStacked100:
                case ChartType.CylinderBarStacked100:
                case ChartType.ConeColStacked100:
                case ChartType.ConeBarStacked100:
                case ChartType.PyramidColStacked100:
                case ChartType.PyramidBarStacked100:
                    return ST_Grouping.percentStacked;
            }

            return ST_Grouping.standard;
        }
        #endregion // To_ST_Grouping

        #region To_CT_RadarStyle
        /// <summary>
        /// Only the three radar chart types change the style; any other chart type is written with
        /// the standard style.
        /// </summary>
        public static CT_RadarStyle To_CT_RadarStyle(ChartType chartType)
        {
            ST_RadarStyle style = ST_RadarStyle.standard;
            switch (chartType)
            {
                case ChartType.Radar:
                    style = ST_RadarStyle.standard;
                    break;
                case ChartType.RadarMarkers:
                    style = ST_RadarStyle.marker;
                    break;
                case ChartType.RadarFilled:
                    style = ST_RadarStyle.filled;
                    break;
            }

            CT_RadarStyle instance = new CT_RadarStyle()
            {
                Val = style
            };

            return instance;
        }

        /// <summary>
        /// Any group other than Radar, not only a marker radar group, is written with the marker
        /// style.
        /// </summary>
        public static CT_RadarStyle To_CT_RadarStyle(SeriesChartTypeGroup chartTypeGroup)
        {
            ST_RadarStyle style = chartTypeGroup == SeriesChartTypeGroup.Radar ? ST_RadarStyle.standard : ST_RadarStyle.marker;

            CT_RadarStyle instance = new CT_RadarStyle()
            {
                Val = style
            };

            return instance;
        }
        #endregion // To_CT_RadarStyle

        #region To_CT_ScatterStyle
        /// <summary>
        /// Both XYScatter and XYScatterLines become lineMarker. Non-scatter chart types keep the
        /// none style.
        /// </summary>
        public static CT_ScatterStyle To_CT_ScatterStyle(ChartType chartType)
        {
            ST_ScatterStyle style = ST_ScatterStyle.none;
            switch (chartType)
            {
                case ChartType.XYScatter:
                case ChartType.XYScatterLines:
                    style = ST_ScatterStyle.lineMarker;
                    break;
                case ChartType.XYScatterLinesNoMarkers:
                    style = ST_ScatterStyle.line;
                    break;
                case ChartType.XYScatterSmooth:
                    style = ST_ScatterStyle.smoothMarker;
                    break;
                case ChartType.XYScatterSmoothNoMarkers:
                    style = ST_ScatterStyle.smooth;
                    break;
            }

            return new CT_ScatterStyle() { Val = style };
        }

        /// <summary>
        /// Only the straight and smooth scatter groups set a style; every other group writes none.
        /// </summary>
        public static CT_ScatterStyle To_CT_ScatterStyle(SeriesChartTypeGroup chartTypeGroup)
        {
            ST_ScatterStyle style = ST_ScatterStyle.none;
            if (chartTypeGroup == SeriesChartTypeGroup.ScatterStraight)
                style = ST_ScatterStyle.lineMarker;
            else if (chartTypeGroup == SeriesChartTypeGroup.ScatterSmooth)
                style = ST_ScatterStyle.smoothMarker;

            return new CT_ScatterStyle() { Val = style };
        }
        #endregion // To_CT_ScatterStyle

        #region CreateGridLine
        /// <summary>
        /// Returns null for a missing element. When the element exists but has no shape or line
        /// properties, the overload below also returns null, because forceCreate is false.
        /// </summary>
        public static ChartGridLines CreateGridLine(CT_ChartLines value, GridLineType gridLineType, IChartObject owner)
        {
            if (value == null)
                return null;

            var spPr = value.SpPr;

            // Excel will use the default fill colors for gridline if
            // they don't exist, but I don't see the point in making
            // them explicit in the obj model
            return CreateGridLine(spPr, gridLineType, owner, false);
        }

        /// <summary>
        /// Builds gridlines from shape properties. Unless forceCreate is set, both the shape
        /// properties and their line must exist. With forceCreate, gridlines are created and typed
        /// even without a line, keeping their default look.
        /// </summary>
        public static ChartGridLines CreateGridLine(CT_ShapeProperties_DML spPr, GridLineType gridLineType, IChartObject owner, bool forceCreate = false)
        {
            if (spPr == null && !forceCreate)
                return null;

            var ln = spPr != null ? spPr.Ln : null;

            if (ln == null && !forceCreate)
                return null;

            ChartGridLines instance = new ChartGridLines(owner);

            // Initialize runs before InitializeFrom, so the gridline type and owner are in place
            // before any line formatting from the markup is applied.
            instance.Initialize(owner, gridLineType);

            if (ln != null)
                instance.InitializeFrom(ln);

            return instance;
        }
        #endregion // CreateGridLine

        #region CreateTickLine
        /// <summary>
        /// Creates tick lines with no owner and copies the line formatting. Returns null when there
        /// is no line element.
        /// </summary>
        public static ChartTickLines CreateTickLine(CT_LineProperties_DML ln)
        {
            if (ln == null)
                return null;

            ChartTickLines instance = new ChartTickLines((IChartObject)null);

            instance.InitializeFrom(ln);

            return instance;
        }
        #endregion // CreateTickLine

        #region ParseNumRef
        /// <summary>
        /// Builds series or X values from a numeric reference: the cached numbers plus the parsed
        /// reference formula. isXVal selects XValues of Number type instead of SeriesValues.
        /// </summary>
        public static SeriesValuesBase ParseNumRef(CT_NumRef numRef,
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager,
            bool isXVal)
        {
            if (numRef == null)
                return null;

            List<object> dataPoints = null;
            var formula = numRef != null ? numRef.F : null;
            var numData = numRef != null ? numRef.NumCache : null;

            // The cache is only read when a positive point count is declared, and that count sizes
            // the list. With no count, or a count of zero, the cached values stay null rather than
            // empty.
            if (numData != null && numData.PtCount != null && (uint)numData.PtCount > 0)
            {
                dataPoints = new List<object>((int)numData.PtCount.Val);

                // Points are taken in document order and their indices are not consulted. A point
                // with no value, or one that does not parse as a float, is left out, so the array
                // can be shorter than the declared count.
                foreach (var dp in numData.Pt)
                {
                    double val = 0;
                    // Parsing uses the invariant culture, matching the decimal separator used in
                    // the stored markup.
                    if (dp.V != null && Double.TryParse(dp.V, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                        dataPoints.Add(val);
                }
            }

            object[] cachedValues = dataPoints != null ? dataPoints.ToArray() : null;
            // The formula must be preprocessed before parsing. The parse uses the invariant
            // culture and the load manager's external reference list, and its result is cast to a
            // single-target formula. An empty formula leaves the values with no reference.
            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref formula);
            SingleTargetFormula nameFormula =
                !String.IsNullOrEmpty(formula) ? (SingleTargetFormula)Formula.Parse(
                formula, CellReferenceMode.A1, FormulaType.Normal, sheet.Workbook.CurrentFormat, CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences)
                : null;

            if (isXVal)
            {

                return Infragistics.Documents.Excel.Charts.XValues.DeSerialize(sheet,
                    nameFormula, cachedValues, null, XValuesDataType.Number);
            }
            else
            {

                return Infragistics.Documents.Excel.Charts.SeriesValues.DeSerialize(sheet,
                    nameFormula, cachedValues);
            }
        }
        #endregion // ParseNumRef

        #region ParseStrRef
        /// <summary>
        /// String counterpart of ParseNumRef that always yields String-typed X values. Every cached
        /// point is kept, including one with a null value.
        /// </summary>
        public static Infragistics.Documents.Excel.Charts.XValues ParseStrRef(CT_StrRef strRef,
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            if (strRef == null)
                return null;

            List<object> dataPoints = null;
            var formula = strRef != null ? strRef.F : null;
            var strData = strRef != null ? strRef.StrCache : null;

            if (strData != null && strData.PtCount != null && (uint)strData.PtCount > 0)
            {
                dataPoints = new List<object>((int)strData.PtCount.Val);

                foreach (var dp in strData.Pt)
                    dataPoints.Add(dp.V);
            }

            object[] cachedValues = dataPoints != null ? dataPoints.ToArray() : null;
            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref formula);
            SingleTargetFormula nameFormula =
                !String.IsNullOrEmpty(formula) ? (SingleTargetFormula)Formula.Parse(
                formula, CellReferenceMode.A1, FormulaType.Normal, sheet.Workbook.CurrentFormat, CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences)
                : null;

            return Infragistics.Documents.Excel.Charts.XValues.DeSerialize(sheet, nameFormula, cachedValues, null, XValuesDataType.String);
        }
        #endregion // ParseStrRef

        #region ParseMultiLvlStrRef
        /// <summary>
        /// Reads a multi-level category reference. The cache is flattened level by level into one
        /// value array, with a parallel array giving each value's level index.
        /// </summary>
        public static Infragistics.Documents.Excel.Charts.XValues ParseMultiLvlStrRef(CT_MultiLvlStrRef strRef,
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            if (strRef == null)
                return null;

            var formula = strRef != null ? strRef.F : null;
            object[] cachedValues = null;
            int[] levels = null;
            var strData = strRef != null ? strRef.MultiLvlStrCache : null;
            var lvls = strData != null ? strData.Lvl : null;

            // Levels are visited in order and all points of a level are appended before the next
            // level. Level 0 with A and B plus level 1 with X gives values [A, B, X] and levels
            // [0, 0, 1]. With no cache, both arrays stay null.
            if (lvls != null)
            {
                var tuples = new List<Tuple<object, int>>();

                for (int lvlIdx = 0; lvlIdx < lvls.Count; lvlIdx++)
                {
                    var lvl = lvls[lvlIdx];
                    var pts = lvl.Pt;

                    for (int pt = 0; pt < pts.Count; pt++)
                    {
                        var dp = pts[pt];

                        var tuple = Tuple.Create<object, int>(dp.V, lvlIdx);
                        tuples.Add(tuple);
                    }
                }

                cachedValues = new object[tuples.Count];
                levels = new int[tuples.Count];

                for (int i = 0; i < tuples.Count; i++)
                {
                    var tuple = tuples[i];
                    cachedValues[i] = tuple.Item1;
                    levels[i] = tuple.Item2;
                }
            }

            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref formula);
            SingleTargetFormula nameFormula =
                !String.IsNullOrEmpty(formula) ? (SingleTargetFormula)Formula.Parse(
                formula, CellReferenceMode.A1, FormulaType.Normal, sheet.Workbook.CurrentFormat, CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences)
                : null;

            return Infragistics.Documents.Excel.Charts.XValues.DeSerialize(sheet, nameFormula, cachedValues,
                levels, XValuesDataType.StringArray);
        }
        #endregion // ParseMultiLvlStrRef

        #region ParseStrData
        /// <summary>
        /// Builds String-typed X values from literal cached strings with no reference formula. The
        /// values come from the data element's own IProvideXValuesData implementation.
        /// </summary>
        public static Infragistics.Documents.Excel.Charts.XValues ParseStrData(CT_StrData strData,
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            if (strData == null)
                return null;

            var provider = (IProvideXValuesData)strData;

            object[] cachedValues = provider.GetValues();

            return Infragistics.Documents.Excel.Charts.XValues.DeSerialize(sheet, null, cachedValues, null, XValuesDataType.String);
        }
        #endregion // ParseStrData

        #region ParseNumData
        /// <summary>
        /// Literal numeric counterpart of ParseNumData. There is no formula, and isXVal chooses
        /// Number-typed X values instead of series values.
        /// </summary>
        public static Infragistics.Documents.Excel.Charts.SeriesValuesBase ParseNumData(CT_NumData numData,
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager,
            bool isXVal)
        {
            if (numData == null)
                return null;

            var provider = (IProvideXValuesData)numData;

            object[] cachedValues = provider.GetValues();

            if (isXVal)
            {
                return Infragistics.Documents.Excel.Charts.XValues.DeSerialize(sheet, null,
                    cachedValues, null, XValuesDataType.Number);
            }
            else
            {

                return Infragistics.Documents.Excel.Charts.SeriesValues.DeSerialize(sheet, null, cachedValues);
            }
        }
        #endregion // ParseNumData

        #region ToISeriesList
        /// <summary>
        /// Copies into a new List&lt;ISeries&gt;, because List&lt;T&gt; cannot be used as
        /// List&lt;ISeries&gt; even when T implements ISeries.
        /// </summary>
        public static List<ISeries> ToISeriesList<T>(List<T> instance) where T : ISeries
        {
            List<ISeries> ret = new List<ISeries>(instance.Count);
            foreach (var item in instance)
                ret.Add(item);

            return ret;
        }
        #endregion // ToISeriesList

        #region ToSeriesName
        /// <summary>
        /// Builds a series name. A string reference with a non-empty formula wins, and the literal
        /// text is passed along with it as the cached name. Otherwise non-empty literal text gives
        /// a formula-less name, and anything else gives null.
        /// </summary>
        public static Infragistics.Documents.Excel.Charts.SeriesName ToSeriesName(CT_SerTx tx, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (tx == null)
                return null;

            // A reference whose formula is empty does not return here, so the literal-text check
            // below still applies.
            if (tx.StrRef != null)
            {
                string formula = tx.StrRef.F;

                if (!String.IsNullOrEmpty(formula))
                {
                    WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref formula);
                    SingleTargetFormula nameFormula = (SingleTargetFormula)Formula.Parse(
                        formula, CellReferenceMode.A1, FormulaType.Normal, sheet.Workbook.CurrentFormat, CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences);

                    return Infragistics.Documents.Excel.Charts.SeriesName.DeSerialize(sheet,
                        nameFormula, tx.V);
                }
            }

            if (!String.IsNullOrEmpty(tx.V))
                return Infragistics.Documents.Excel.Charts.SeriesName.DeSerialize(sheet,
                    (SingleTargetFormula)null, tx.V);

            return null;
        }
        #endregion // ToSeriesName

        #region To_CT_SerTx

        /// <summary>
        /// Writes a series name for saving. A name with a formula becomes a string reference
        /// holding the serializable formula and a string cache of the current names. A name without
        /// one is written as literal text.
        /// </summary>
        public static CT_SerTx To_CT_SerTx(SeriesName name, Sheet sheet, WorkbookSaveManagerExcel2007 saveManager)
        {
            if (name == null)
                return null;

            // A name without a formula is written as a literal v, which is what the loader reads;
            // a strRef needs its formula.
            if (name._formula == null)
                return new CT_SerTx { V = name._name };
            var instance = new CT_SerTx();
            instance.StrRef = new CT_StrRef();
            if (name._formula != null)
            {
                var formula = saveManager.GetSerializableFormula(name._formula);
                instance.StrRef.F = formula;
            }

            // The cache is written only when there is at least one name. Points get indices 0 to
            // n-1 and the count is n, so ["Sales"] becomes one point with index 0 and a count of
            // 1.
            var cache = name.GetNames();
            if (cache != null && cache.Length > 0)
            {
                instance.StrRef.StrCache = new CT_StrData()
                {
                    Pt = new List<CT_StrVal>(),
                    PtCount = new CT_UnsignedInt() { Val = (uint)cache.Length }
                };

                for (int i = 0; i < cache.Length; i++)
                {
                    instance.StrRef.StrCache.Pt.Add(new CT_StrVal() { Idx = (uint)i, V = cache[i] });
                }
            }

            return instance;
        }

        #endregion //To_CT_SerTx

        #region ToLegend
        /// <summary>
        /// Builds a legend: overlay, position or manual layout, fill, border, default text
        /// properties and per-series entries. Returns null when the element is missing.
        /// </summary>
        public static Legend ToLegend(CT_Legend legend, SeriesCollection seriesCollection, Sheet sheet)
        {
            if (legend == null)
                return null;

            Legend instance = new Legend();

            var overlay = legend.Overlay;

            if (overlay != null)
                instance.Overlay = overlay.ValResolved;

            // Position stays Automatic unless a manual layout is parsed, so a layout element
            // without a manual layout still falls through to the legend-position enum below.
            var position = ElementPosition.Automatic;

            var layout = legend.Layout;
            if (layout != null)
            {
                double left, top, width, height;
                bool? inner = null;

                // Only a Custom result copies the layout's left, top, width and height. The inner
                // flag is read but not used for legends.
                ParseLayout(layout, out position, out left, out top, out width, out height, out inner);

                if (position == ElementPosition.Custom)
                {
                    instance.Position = LegendPosition.Custom;
                    instance.Left = left;
                    instance.Top = top;
                    instance.Width = width;
                    instance.Height = height;
                }
            }

            // An automatic legend uses the markup's position when present and Default otherwise.
            if (position == ElementPosition.Automatic)
            {
                var enumPosition = legend.LegendPos == null ? (ST_LegendPos?)null : legend.LegendPos.Val;

                if (enumPosition != null)
                    instance.Position = enumPosition.Value.ToLegendPosition();
                else
                    instance.Position = LegendPosition.Default;
            }

            var spPr = legend.SpPr;
            var ln = spPr != null ? spPr.Ln : null;

            // The fill comes from the shape's fill group, while the border is built from its line,
            // and each is set independently of the other.
            if (spPr != null)
                instance.Fill = ToFill(spPr.Group2);

            if (ln != null)
            {
                ChartBorder border = new ChartBorder((IChartObject)null);
                border.InitializeFrom(ln, sheet);
                instance.Border = border;
            }

            InitializeLegendTextProps(instance, legend.TxPr, sheet);

            var entries = legend.LegendEntry;

            // Entries are placed by series index into an array sized to the series collection, and
            // are only replaced when the markup has legend entries.
            if (entries != null)
            {
                int count = seriesCollection.Count;
                var igLegendEntries = new LegendEntry[count];

                foreach (var entry in entries)
                {
                    // An entry whose index is beyond the series count is dropped. When two entries
                    // share an index, the later one overwrites the earlier.
                    int idx = (int)entry.Idx.Val;
                    if (idx >= count)
                        continue;

                    var igEntry = ToLegendEntry(entry, sheet);
                    igLegendEntries[idx] = igEntry;
                }

                // Gaps are filled with default entries. With three series and entries at indices 1
                // and 5, the result is [default, parsed 1, default].
                for (int i = 0; i < igLegendEntries.Length; i++)
                {
                    if (igLegendEntries[i] == null)
                        igLegendEntries[i] = new LegendEntry(null);
                }

                instance.LegendEntries.ReplaceEntries(igLegendEntries);
            }

            return instance;
        }

        #region InitializeLegendTextProps
        /// <summary>
        /// Copies rotation and text direction from the body properties. Then applies the first
        /// paragraph's default run properties to a new legend font and stores their fill as the
        /// legend's default font fill.
        /// </summary>
        public static void InitializeLegendTextProps(Legend igLegend, CT_TextBody_DML txPr, Sheet sheet)
        {
            var bodyPr = txPr != null ? txPr.BodyPr : null;

            if (bodyPr != null)
            {
                if (bodyPr.Rot != null)
                    igLegend.Rotation = ST_Angle.ToDegrees(bodyPr.Rot.Value);

                if (bodyPr.Vert != null)
                    igLegend.TextDirection = bodyPr.Vert.Value.ToTextDirection();
            }

            // Only the first paragraph is examined. Default run properties of another type fail
            // the as cast and give null, which triggers the end-of-paragraph fallback.
            var p = txPr != null && txPr.P != null && txPr.P.Count > 0 ? txPr.P[0] : null;
            var pPr = p != null ? p.PPr : null;
            var endParaRPr = p != null ? p.EndParaRPr : null;
            var defRPr = pPr != null ? pPr.DefRPr as CT_TextCharacterProperties_DML : null;

            if (defRPr == null)
                defRPr = endParaRPr;

            if (defRPr != null)
            {
                var font = igLegend.CreateFont(sheet.Workbook);
                InitializeFont(font, defRPr);
                var fill = ToFill(defRPr.Group_Fill);
                igLegend.DefaultFontFill = fill;
            }
        }
        #endregion // InitializeLegendTextProps
        #endregion // ToLegend

        #region ToLegendEntry
        /// <summary>
        /// Builds a legend entry with no owner, applies the delete flag, and takes font and fill
        /// from the entry's text properties. A font is created even when there are no text
        /// properties, in which case the fill stays null.
        /// </summary>
        public static LegendEntry ToLegendEntry(CT_LegendEntry entry, Sheet sheet)
        {
            LegendEntry instance = new LegendEntry(null);

            if (entry.Delete != null && entry.Delete.ValResolved)
                instance.Delete();

            var txPr = entry.Group.TxPr;
            var font = instance.CreateFont(sheet.Workbook);
            ChartFillBase fill;
            ToFontAndFill(txPr, sheet, font, out fill);
            instance.FontFill = fill;

            return instance;
        }
        #endregion // ToLegendEntry

        #region ParseLayout
        /// <summary>
        /// Reads a manual layout. Without one, the position is Automatic, all sizes are 0 and inner
        /// is null. With one, the position is Custom, each missing coordinate stays 0, and inner is
        /// true only when the layout target is inner.
        /// </summary>
        public static void ParseLayout(CT_Layout layout,
            out ElementPosition position, out double left, out double top, out double width, out double height, out bool? inner)
        {
            position = ElementPosition.Automatic;
            inner = null;
            left = top = width = height = 0;

            var manualLayout = layout != null ? layout.ManualLayout : null;
            if (manualLayout != null)
            {
                // A manual layout with no target, or an outer target, gives false, not null, so
                // null always means that no manual layout was present.
                inner = manualLayout.LayoutTarget != null && (manualLayout.LayoutTarget.Val == ST_LayoutTarget.inner);
                position = ElementPosition.Custom;

                if (manualLayout.X != null)
                    left = manualLayout.X.Val;

                if (manualLayout.Y != null)
                    top = manualLayout.Y.Val;

                if (manualLayout.W != null)
                    width = manualLayout.W.Val;

                if (manualLayout.H != null)
                    height = manualLayout.H.Val;
            }
        }
        #endregion // ParseLayout

        #region ToFontAndFill
        /// <summary>
        /// Same first-paragraph, default-then-end properties lookup as InitializeLegendTextProps,
        /// but the font is supplied by the caller and the fill is returned through an out
        /// parameter. Fill is null whenever no properties are found.
        /// </summary>
        private static void ToFontAndFill(CT_TextBody_DML txPr, Sheet sheet, IWorkbookFont font, out ChartFillBase fill)
        {
            fill = null;

            if (txPr == null)
                return;

            var p = txPr != null && txPr.P != null && txPr.P.Count > 0 ? txPr.P[0] : null;
            var pPr = p != null ? p.PPr : null;
            var endParaRPr = p != null ? p.EndParaRPr : null;
            var defRPr = pPr != null ? pPr.DefRPr as CT_TextCharacterProperties_DML : null;

            // Fall back from defRPr to endParaRPr; when neither is present there is
            // no formatting to apply
            if (defRPr == null)
                defRPr = endParaRPr;

            if (defRPr != null)
            {
                InitializeFont(font, defRPr);
                fill = ToFill(defRPr.Group_Fill);
            }
        }
        #endregion //ToFontAndFill

        #region GetSolidFill
        /// <summary>
        /// Chooses how to write a color. At most one of the three out values is set: a scheme color
        /// for theme colors, a system color for system colors that map to a named value, and
        /// otherwise an sRGB color of the resolved value.
        /// </summary>
        public static void GetSolidFill(WorkbookColorInfo colorInfo, IWorkbookProvider ws,
            out CT_SchemeColor_DML schemeClr, out CT_SystemColor sysClr, out CT_SRgbColor_DML srgbClr)
        {
            schemeClr = null;
            srgbClr = null;
            sysClr = null;
            var wb = ws.Workbook;

            CT_SolidColorFillProperties solidFill = new CT_SolidColorFillProperties();

            // Theme colors return before any color is resolved. Both a transform and a tint are
            // written when present, unlike reading, where a transform hides the tint.
            if (colorInfo.ThemeColorType != null)
            {
                schemeClr = new CT_SchemeColor_DML()
                {
                    Val = XlsxUtilities.ToST_SchemeColorVal(colorInfo.ThemeColorType.Value)
                };

                if (colorInfo.Transform != null)
                    schemeClr.Group.InitializeFrom(colorInfo.Transform);

                // The tint is clamped to [0, 1] and complemented to undo the inversion applied
                // when reading. A tint of 0.25 is written as 0.75, and 1.3 is clamped to 1 and
                // written as 0.
                if (colorInfo.Tint != null)
                {
                    double tint = colorInfo.Tint.Value;

                    tint = Math.Min(tint, 1);
                    tint = Math.Max(tint, 0);

                    tint = 1 - tint;
                    schemeClr.Group.Tint = new CT_PositiveFixedPercentage()
                    {
                        Value = (ST_PositiveFixedPercentage)ST_Percentage.FromFraction(tint)
                    };
                }

                return;
            }

            // The color is resolved against the workbook before the system-color test, so the
            // lookup compares a concrete color.
            var color = colorInfo.GetResolvedColor(wb);

            ST_SystemColorVal? sysColorVal = null;
            // If the color is ColorInfo.Empty, the ToArgb will be 0, which does not match a system color and will not need a transform.
            if (colorInfo.IsSystemColor)
            {
                sysColorVal = XlsxUtilities.ToST_SystemColorVal(color);

                if (sysColorVal != null)
                {
                    sysClr = new CT_SystemColor() { Val = sysColorVal.Value };
                    return;
                }
            }

            // Reached for non-system colors and for system colors with no matching named value.
            // Any transform is copied onto the sRGB element.
            srgbClr = new CT_SRgbColor_DML() { Val = new ST_HexColorRGB(color) };

            if (colorInfo.Transform != null)
                srgbClr.Group.InitializeFrom(colorInfo.Transform);
        }
        #endregion // GetSolidFill

        #region IsExplicitlyNoFill

        /// <summary>
        /// True only when the series' line explicitly has no fill. Missing shape or line properties
        /// give false.
        /// </summary>
        public static bool IsExplicitlyNoFill(EG_SerShared group)
        {
            if (group == null || group.SpPr == null || group.SpPr.Ln == null)
                return false;

            return group != null ? IsExplicitlyNoFill(group.SpPr.Ln) : false;
        }

        /// <summary>
        /// Only the no-fill choice counts. A line with no fill choice at all is not explicitly
        /// unfilled.
        /// </summary>
        public static bool IsExplicitlyNoFill(CT_LineProperties_DML ln)
        {
            if (ln == null)
                return false;

            var fillProps = ln.Group_Fill;

            return fillProps.NoFill != null;
        }
        #endregion //IsExplicitlyNoFill

        #region AllSeriesHaveMarkers
        /// <summary>
        /// Both wrappers return false for a null chart and true for a chart with no series, since
        /// zero counted series equals a count of zero.
        /// </summary>
        public static bool AllSeriesHaveMarkers(IChart instance)
        {
            return AllSeriesHaveMarkersHelper(instance, true);
        }

        public static bool AllSeriesHaveNoMarkers(IChart instance)
        {
            return AllSeriesHaveMarkersHelper(instance, false);
        }

        /// <summary>
        /// Counts series whose marker symbol is something other than none, and series whose symbol
        /// is none, then compares the chosen count with the total number of series.
        /// </summary>
        private static bool AllSeriesHaveMarkersHelper(IChart instance, bool testForMarker)
        {
            if (instance == null)
                return false;

            var all_series = instance.GetSeries();

            int counted_has_markers = 0;
            int counted_does_not_have_markers = 0;
            foreach (var cur in all_series)
            {
                var marker = cur.CT_Marker;

                // A series with no marker element ends the loop, so neither count can reach the
                // series total and both tests return false.
                if (marker == null)
                    break;

                var symbol = marker.Symbol;
                if (symbol != null)
                {
                    if (symbol.Val != ST_MarkerStyle.none)
                        counted_has_markers++;
                    else
                        counted_does_not_have_markers++;
                }
                else
                {
                    // MS spec says that an element exists under the default style, so
                    // this scenario is abnormal
                    counted_has_markers++;
                }
            }

            // A series with a marker but no symbol is counted as having a marker, so it makes
            // AllSeriesHaveNoMarkers false.
            return testForMarker ? counted_has_markers == all_series.Count : counted_does_not_have_markers == all_series.Count;
        }
        #endregion // AllSeriesHaveMarkers

        #region GetMarkerStyle
        /// <summary>
        /// Returns null when the series, its marker or the marker's symbol is missing, so null
        /// means unspecified rather than the none style.
        /// </summary>
        public static ST_MarkerStyle? GetMarkerStyle(ISeries series)
        {
            var marker = series != null ? series.CT_Marker : null;

            var symbol = marker != null ? marker.Symbol : null;
            return symbol == null ? (ST_MarkerStyle?)null : symbol.Val;
        }
        #endregion // GetMarkerStyle

        #region ToArray
        /// <summary>
        /// Copies the set in its enumeration order. Returns null for a null set and an empty array
        /// for an empty one.
        /// </summary>
        public static T[] ToArray<T>(HashSet<T> instance)
        {
            if (instance == null)
                return null;

            T[] a = new T[instance.Count];
            int i = 0;
            foreach (T o in instance)
            {
                a[i] = o;
                ++i;
            }

            return a;
        }
        #endregion // ToArray

        #region HasLineFill
        /// <summary>
        /// Three-valued result: false when the series line explicitly has no fill, true when it has
        /// some other fill, and null when there is no line or no fill choice. The no-fill test runs
        /// first, so it decides whenever a no-fill element is present.
        /// </summary>
        public static bool? HasLineFill(EG_SerShared sharedProps)
        {
            bool? hasLineFill = null;

            var spPr = sharedProps != null ? sharedProps.SpPr : null;
            var ln = spPr != null ? spPr.Ln : null;
            var fillProps = ln != null ? ln.Group_Fill : null;
            var noFill = fillProps != null ? fillProps.NoFill : null;
            if (noFill != null)
            {
                hasLineFill = false;
            }
            else if (fillProps != null && fillProps.HasFill)
            {
                hasLineFill = true;
            }

            return hasLineFill;
        }
        #endregion // HasLineFill
    }
}
