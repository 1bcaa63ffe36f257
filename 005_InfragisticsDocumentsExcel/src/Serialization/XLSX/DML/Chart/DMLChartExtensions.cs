/*
 * Translates chart settings between the workbook's chart model and the DrawingML chart schema
 * types, and writes those schema objects out as XML. Paired converters map model enums to ST_
 * schema enums and back, and each sends unmatched values to a fixed default, so a round trip can
 * change a value. InitializeFrom methods copy width, fill and dash from a schema line onto model
 * line objects, or build fill and color groups from color info. ResolveForChartType narrows a
 * label position to one the chart type accepts. The Save methods form a recursive writer: each
 * opens its element, saves each child that is present in schema order under that child's element
 * name, and closes its element, so every Save must leave the shared XmlWriteManager with as many
 * open elements as it found.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// Every member is a static extension method. A converter reads as a method on the value it
    /// converts, and a saver reads as a method on the schema object it writes. The many overloads
    /// named Save are told apart only by the type of their first parameter, so adding a saver for a
    /// new schema type means adding one more overload with that type as receiver.
    /// </summary>
    static class DMLChartExtensions
    {
        #region AxisPosition ToAxisPosition(ST_AxPos axPos)
        /// <summary>
        /// Maps the schema side codes l, t, r and b to the four model sides. Any other stored value
        /// falls through to Automatic, so reading never yields a side the model cannot show.
        /// Writing Automatic back goes through GetDefaultAxPos, which picks a side from the axis
        /// instead of restoring the value that was read.
        /// </summary>
        public static AxisPosition ToAxisPosition(this ST_AxPos instance)
        {
            switch (instance)
            {
                case ST_AxPos.l:
                    return AxisPosition.Left;
                case ST_AxPos.t:
                    return AxisPosition.Top;
                case ST_AxPos.r:
                    return AxisPosition.Right;
                case ST_AxPos.b:
                    return AxisPosition.Bottom;
            }

            return AxisPosition.Automatic;
        }

        #endregion // ToAxisPosition

        #region ST_AxPos? ToST_AxPos(AxisPosition axisPosition)
        /// <summary>
        /// Produces the axis position value for the schema. The axis is needed as well as the
        /// position because an Automatic position is resolved from the axis group and axis type. A
        /// null result means there is no position value for this axis.
        /// </summary>
        public static ST_AxPos? To_ST_AxPos(this AxisPosition instance, Axis axis)
        {
            // Series axes return null before the position is examined, so even an explicit Left or
            // Top on a series axis is dropped. The axis argument is dereferenced here, so a null
            // axis throws NullReferenceException.
            if (axis.Type == AxisType.SeriesAxis)
                return null;

            switch (instance)
            {
                case AxisPosition.Bottom:
                    return ST_AxPos.b;
                case AxisPosition.Left:
                    return ST_AxPos.l;
                case AxisPosition.Right:
                    return ST_AxPos.r;
                case AxisPosition.Top:
                    return ST_AxPos.t;
            }

            // Automatic, and any member without a case above, is replaced by a concrete side
            // chosen from the axis. For example, a secondary value axis left on Automatic is
            // written as r, and a primary category axis on Automatic is written as b.
            return GetDefaultAxPos(axis);
        }

        /// <summary>
        /// Picks the usual side for an axis from two yes-or-no questions: is the axis in the
        /// primary group, and is it a category axis. The four combinations give b, t, l and r, so
        /// every axis that reaches this method gets a side and the method never returns an
        /// undefined value.
        /// </summary>
        private static ST_AxPos GetDefaultAxPos(Axis axis)
        {
            #region Generated

            // Any group other than Primary counts as secondary, so the secondary branches also
            // cover every other AxisGroup member.
            bool isPrimary = axis.AxisGroup == AxisGroup.Primary;
            bool isSecondary = !isPrimary;

            // Every type other than Category counts as a value axis here. Series axes would also
            // take that branch, but To_ST_AxPos returns null for them before calling this method,
            // so in practice they never reach it.
            bool isCategory = axis.Type == AxisType.Category;
            bool isValue = !isCategory;

            // Worked cases: a primary category axis gives b, a secondary category axis gives t, a
            // primary value axis gives l, and the remaining case, a secondary value axis, gives r.
            // The final else needs no condition because the two booleans and their negations cover
            // all four combinations.
            if (isPrimary && isCategory)
            {
                return ST_AxPos.b;
            }
            else if (isSecondary && isCategory)
            {
                return ST_AxPos.t;
            }
            else if (isPrimary && isValue)
            {
                return ST_AxPos.l;
            }
            else
            {
                return ST_AxPos.r;
            }


            #endregion // Generated
        }
        #endregion // ST_AxPos? ToST_AxPos(AxisPosition axisPosition)

        #region VerticalTitleAlignment ToVerticalTitleAlignment(ST_TextAnchoringType anchoringType)
        /// <summary>
        /// Only b, dist, just and t have their own cases. ctr, and any anchoring value without a
        /// case, becomes Center. To_ST_TextAnchoringType writes Center as ctr, so the five listed
        /// members survive a round trip, while any other schema value comes back as ctr after a
        /// save.
        /// </summary>
        public static VerticalTitleAlignment ToVerticalTitleAlignment(this ST_TextAnchoringType instance)
        {
            switch (instance)
            {
                case ST_TextAnchoringType.b:
                    return VerticalTitleAlignment.Bottom;
                case ST_TextAnchoringType.dist:
                    return VerticalTitleAlignment.Distributed;
                case ST_TextAnchoringType.just:
                    return VerticalTitleAlignment.Justify;
                case ST_TextAnchoringType.t:
                    return VerticalTitleAlignment.Top;
                default:
                    return VerticalTitleAlignment.Center;
            }

        }
        #endregion // ToVerticalTitleAlignment(ST_TextAnchoringType anchoringType)

        #region ST_TextAnchoringType To_ST_TextAnchoringType(this VerticalTitleAlignment titleAlignment)
        /// <summary>
        /// Inverse of ToVerticalTitleAlignment. Center, and any member without a case, is written
        /// as ctr, so an unexpected alignment still yields a valid anchoring value instead of an
        /// exception.
        /// </summary>
        public static ST_TextAnchoringType To_ST_TextAnchoringType(this VerticalTitleAlignment instance)
        {
            switch (instance)
            {
                case VerticalTitleAlignment.Bottom:
                    return ST_TextAnchoringType.b;
                case VerticalTitleAlignment.Distributed:
                    return ST_TextAnchoringType.dist;
                case VerticalTitleAlignment.Justify:
                    return ST_TextAnchoringType.just;
                case VerticalTitleAlignment.Top:
                    return ST_TextAnchoringType.t;
                default:
                    return ST_TextAnchoringType.ctr;
            }

        }
        #endregion // ST_TextAnchoringType To_ST_TextAnchoringType(this VerticalTitleAlignment titleAlignment)	

        #region FontUnderlineStyle ToFontUnderlineStyle(this ST_TextUnderlineType instance)
        /// <summary>
        /// Converts to font underline style
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        [LosesFidelity]
        public static FontUnderlineStyle ToFontUnderlineStyle(this ST_TextUnderlineType instance)
        {
            // The result starts as Single, so every underline kind other than none and dbl
            // collapses to a single underline when read. Only None and Double are kept exactly. A
            // document with a different underline kind is therefore saved back as sng by
            // To_ST_TextUnderlineType.
            FontUnderlineStyle result = FontUnderlineStyle.Single;

            switch (instance)
            {
                case ST_TextUnderlineType.none:
                    result = FontUnderlineStyle.None;
                    break;
                case ST_TextUnderlineType.dbl:
                    result = FontUnderlineStyle.Double;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Converts to ST_TextUnderlineType
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        [LosesFidelity]
        public static ST_TextUnderlineType? To_ST_TextUnderlineType(this FontUnderlineStyle instance)
        {
            // Default gives null, which matches ShouldSerialize, where an underline style of
            // Default counts as unset. Double and None map to dbl and none, and Single, together
            // with any other member, falls through to sng at the end.
            switch (instance)
            {
                case FontUnderlineStyle.Default:
                    return null;
                case FontUnderlineStyle.Double:
                    return ST_TextUnderlineType.dbl;
                case FontUnderlineStyle.None:
                    return ST_TextUnderlineType.none;
            }

            return ST_TextUnderlineType.sng;
        }

        #endregion // IGFontUnderlineStyle ToFontUnderlineStyle(this ST_TextUnderlineType instance)

        #region GradientType To_GradientType(this CT_File instance)
        /// <summary>
        /// Reads a path shading kind. circle, rect and shape map to Radial, Rectangular and Path,
        /// and any other value becomes Linear, so the model always gets a gradient type even from
        /// an unknown path value.
        /// </summary>
        public static GradientType ToGradientType(this ST_PathShadeType instance)
        {
            switch (instance)
            {
                case ST_PathShadeType.circle:
                    return GradientType.Radial;
                case ST_PathShadeType.rect:
                    return GradientType.Rectangular;
                case ST_PathShadeType.shape:
                    return GradientType.Path;
            }

            return GradientType.Linear;
        }
        #endregion // GradientType To_GradientType(this CT_File instance)

        #region ST_PathShadeType? To_ST_GradientType(this GradientType instance)
        /// <summary>
        /// Inverse of ToGradientType, except that Linear, and any other member without a path
        /// shading kind, yields null. Only the three path-based gradient types produce a value, so
        /// callers must handle null for every linear gradient.
        /// </summary>
        public static ST_PathShadeType? To_ST_PathShadeType(this GradientType instance)
        {
            switch (instance)
            {
                case GradientType.Path:
                    return ST_PathShadeType.shape;
                case GradientType.Radial:
                    return ST_PathShadeType.circle;
                case GradientType.Rectangular:
                    return ST_PathShadeType.rect;
            }

            return null;
        }
        #endregion // ST_PathShadeType? To_ST_GradientType(this GradientType instance)

        #region LineStyle ToLineStyle(this ST_PresetLineDashVal instance)
        /// <summary>
        /// Converts to line style
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns></returns>
        public static LineStyle ToLineStyle(this ST_PresetLineDashVal instance)
        {
            // Goes through BorderLineStyle first, so the dash table exists only once, in
            // ToBorderLineStyle. The second step is the numeric cast in
            // ToLineStyle(BorderLineStyle). An unknown preset therefore becomes the LineStyle
            // whose number equals BorderLineStyle.None.
            var ls = instance.ToBorderLineStyle();
            return ls.ToLineStyle();
        }
        #endregion // LineStyle ToLineStyle(this ST_PresetLineDashVal instance)

        #region ST_PresetLineDashVal? To_ST_LineWidth(this BorderLineStyle instance)
        /// <summary>
        /// Despite its name, this returns a preset dash value, not a width. Each listed border
        /// style maps to the dash preset with the matching name. None returns null, as does any
        /// member without a case, so a border with no dash style produces no preset value.
        /// </summary>
        public static ST_PresetLineDashVal? To_ST_LineWidth(this BorderLineStyle instance)
        {
            switch (instance)
            {
                case BorderLineStyle.Solid:
                    return ST_PresetLineDashVal.solid;

                case BorderLineStyle.Dash:
                    return ST_PresetLineDashVal.dash;
                case BorderLineStyle.DashDot:
                    return ST_PresetLineDashVal.dashDot;
                case BorderLineStyle.Dot:
                    return ST_PresetLineDashVal.dot;
                case BorderLineStyle.LargeDash:
                    return ST_PresetLineDashVal.lgDash;
                case BorderLineStyle.LargeDashDot:
                    return ST_PresetLineDashVal.lgDashDot;
                case BorderLineStyle.LargeDashDotDot:
                    return ST_PresetLineDashVal.lgDashDotDot;
                // None has no preset dash counterpart, so it returns null, the same as an unknown
                // member at the end of the method.
                case BorderLineStyle.None:
                    return null;
                case BorderLineStyle.SysDash:
                    return ST_PresetLineDashVal.sysDash;
                case BorderLineStyle.SysDashDot:
                    return ST_PresetLineDashVal.sysDashDot;
                case BorderLineStyle.SysDashDotDot:
                    return ST_PresetLineDashVal.sysDashDotDot;
                case BorderLineStyle.SysDot:
                    return ST_PresetLineDashVal.sysDot;
            }

            return null;
        }
        #endregion // ST_PresetLineDashVal? To_ST_LineWidth(this BorderLineStyle instance)

        #region BorderLineStyle ToBorderLineStyle(this ST_PresetLineDashVal instance)
        /// <summary>
        /// Converts to border line style
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns></returns>
        public static BorderLineStyle ToBorderLineStyle(this ST_PresetLineDashVal instance)
        {
            // Inverse table of To_ST_LineWidth(BorderLineStyle): each preset dash maps to the
            // border style with the matching name. Presets without a case fall through to None, so
            // a dash kind outside this table reads as no line at all rather than as a solid line.
            switch (instance)
            {
                case ST_PresetLineDashVal.dash:
                    return BorderLineStyle.Dash;
                case ST_PresetLineDashVal.dashDot:
                    return BorderLineStyle.DashDot;
                case ST_PresetLineDashVal.dot:
                    return BorderLineStyle.Dot;
                case ST_PresetLineDashVal.lgDash:
                    return BorderLineStyle.LargeDash;
                case ST_PresetLineDashVal.lgDashDot:
                    return BorderLineStyle.LargeDashDot;
                case ST_PresetLineDashVal.lgDashDotDot:
                    return BorderLineStyle.LargeDashDotDot;
                case ST_PresetLineDashVal.solid:
                    return BorderLineStyle.Solid;
                case ST_PresetLineDashVal.sysDash:
                    return BorderLineStyle.SysDash;
                case ST_PresetLineDashVal.sysDashDot:
                    return BorderLineStyle.SysDashDot;
                case ST_PresetLineDashVal.sysDashDotDot:
                    return BorderLineStyle.SysDashDotDot;
                case ST_PresetLineDashVal.sysDot:
                    return BorderLineStyle.SysDot;
            }

            return BorderLineStyle.None;
        }
        #endregion // BorderLineStyle ToBorderLineStyle(this ST_PresetLineDashVal instance)

        #region ST_PresetLineDashVal? To_ST_LineWidth(this LineStyle instance)
        /// <summary>
        /// Converts a chart LineStyle by casting it to BorderLineStyle and reusing the border table
        /// above. A LineStyle whose number matches no BorderLineStyle case ends up as null, the
        /// same as None.
        /// </summary>
        public static ST_PresetLineDashVal? To_ST_LineWidth(this LineStyle instance)
        {
            var l = instance.ToBorderLineStyle();
            return To_ST_LineWidth(l);
        }
        #endregion // ST_PresetLineDashVal? To_ST_LineWidth(this LineStyle instance)

        #region LineStyle ToLineStyle(this BorderLineStyle bls)
        /// <summary>
        /// A plain numeric cast. It is correct only while Charts.LineStyle and BorderLineStyle give
        /// their shared members the same underlying values; renumbering either enum would map
        /// styles to the wrong dash without any error at compile time or run time.
        /// </summary>
        public static Charts.LineStyle ToLineStyle(this BorderLineStyle instance)
        {
            return (Charts.LineStyle)instance;
        }
        #endregion // LineStyle ToLineStyle(this BorderLineStyle bls)

        #region BorderLineStyle ToBorderLineStyle(this LineStyle instance)
        /// <summary>
        /// Reverse of the cast in ToLineStyle(BorderLineStyle), under the same rule that both enums
        /// keep matching numbers for matching members.
        /// </summary>
        public static BorderLineStyle ToBorderLineStyle(this LineStyle instance)
        {
            return (BorderLineStyle)instance;
        }
        #endregion // BorderLineStyle ToBorderLineStyle(this LineStyle instance)

        #region TextDirection ToTextDirection(this ST_TextVerticalType instance)
        /// <summary>
        /// eaVert, mongolianVert, vert, vert270, wordArtVert and wordArtVertRtl map one to one to
        /// the model directions. horz, and any other value, becomes Horizontal, so an unknown
        /// direction never reaches the model.
        /// </summary>
        public static TextDirection ToTextDirection(this ST_TextVerticalType instance)
        {
            switch (instance)
            {
                case ST_TextVerticalType.eaVert:
                    return TextDirection.EastAsianVertical;

				case ST_TextVerticalType.mongolianVert:
					return TextDirection.MongolianVertical;

				case ST_TextVerticalType.vert:
                    return TextDirection.Vertical;
                case ST_TextVerticalType.vert270:
                    return TextDirection.Vertical270;
                case ST_TextVerticalType.wordArtVert:
                    return TextDirection.WordArtVertical;
                case ST_TextVerticalType.wordArtVertRtl:
                    return TextDirection.WordArtVerticalRtl;
            }

            return TextDirection.Horizontal;
        }
        #endregion // TextDirection ToTextDirection(this ST_TextVerticalType instance)

        #region ST_TextVerticalType To_ST_TextVerticalType(this TextDirection instance)
        /// <summary>
        /// Mirror of ToTextDirection. Horizontal, and any member without a case, is written as
        /// horz, so all seven listed directions round-trip unchanged and an unexpected member
        /// degrades to horizontal text.
        /// </summary>
        public static ST_TextVerticalType To_ST_TextVerticalType(this TextDirection instance)
        {

            switch (instance)
            {
                case TextDirection.EastAsianVertical:
                    return ST_TextVerticalType.eaVert;
				case TextDirection.MongolianVertical:
					return ST_TextVerticalType.mongolianVert;
				case TextDirection.Vertical:
                    return ST_TextVerticalType.vert;
                case TextDirection.Vertical270:
                    return ST_TextVerticalType.vert270;
                case TextDirection.WordArtVertical:
                    return ST_TextVerticalType.wordArtVert;
                case TextDirection.WordArtVerticalRtl:
                    return ST_TextVerticalType.wordArtVertRtl;
            }

            return ST_TextVerticalType.horz;
        }
        #endregion // ST_TextVerticalType To_ST_TextVerticalType(this TextDirection instance)

        #region TextHorizontalOverflow ToTextHorizontalOverflow(this ST_TextHorzOverflowType instance)
        /// <summary>
        /// Only overflow is kept as Overflow. clip, and any other value, reads as Clip.
        /// </summary>
        public static TextHorizontalOverflow ToTextHorizontalOverflow(this ST_TextHorzOverflowType instance)
        {
            if (instance == ST_TextHorzOverflowType.overflow)
                return TextHorizontalOverflow.Overflow;

            return TextHorizontalOverflow.Clip;
        }
        #endregion // TextHorizontalOverflow ToTextHorizontalOverflow(this ST_TextHorzOverflowType instance)

        #region ST_TextHorzOverflowType To_ST_TextHorzOverflowType(this TextHorizontalOverflow instance)
        /// <summary>
        /// Overflow writes overflow; every other member writes clip. This matches the read side, so
        /// both model members round-trip.
        /// </summary>
        public static ST_TextHorzOverflowType To_ST_TextHorzOverflowType(this TextHorizontalOverflow instance)
        {
            if (instance == TextHorizontalOverflow.Overflow)
                return ST_TextHorzOverflowType.overflow;

            return ST_TextHorzOverflowType.clip;
        }
        #endregion // ST_TextHorzOverflowType To_ST_TextHorzOverflowType(this TextHorizontalOverflow instance)

        #region TextVerticalOverflow ToTextVerticalOverflow(this ST_TextVertOverflowType instance)
        /// <summary>
        /// overflow and ellipsis have cases. clip, and any other value, reads as Clip.
        /// </summary>
        public static TextVerticalOverflow ToTextVerticalOverflow(this ST_TextVertOverflowType instance)
        {
            switch (instance)
            {
                case ST_TextVertOverflowType.overflow:
                    return TextVerticalOverflow.Overflow;
                case ST_TextVertOverflowType.ellipsis:
                    return TextVerticalOverflow.Ellipsis;

                default:
                    return TextVerticalOverflow.Clip;
            }
        }
        #endregion // TextVerticalOverflow ToTextVerticalOverflow(this ST_TextVertOverflowType instance)

        #region ST_TextVertOverflowType To_ST_TextVertOverflowType(this TextVerticalOverflow instance)
        /// <summary>
        /// The default here differs from the read side. Clip and Overflow have their own cases, and
        /// Ellipsis, together with any other member, is written as ellipsis. All three members
        /// still round-trip, but an unexpected model member is saved as ellipsis while an
        /// unexpected schema value reads as Clip.
        /// </summary>
        public static ST_TextVertOverflowType To_ST_TextVertOverflowType(this TextVerticalOverflow instance)
        {
            switch (instance)
            {
                case TextVerticalOverflow.Clip:

                    return ST_TextVertOverflowType.clip;

                case TextVerticalOverflow.Overflow:
                    return ST_TextVertOverflowType.overflow;
                default:
                    return ST_TextVertOverflowType.ellipsis;
            }
        }
        #endregion // ST_TextVertOverflowType To_ST_TextVertOverflowType(this TextVerticalOverflow instance)

        #region Time To_ST_TimeUnit(this ST_TimeUnit val)
        /// <summary>
        /// months and years map across; days, and any other unit, reads as Days.
        /// </summary>
        public static TimeUnit ToTimeUnit(this ST_TimeUnit val)
        {
            switch (val)
            {
                case ST_TimeUnit.months:
                    return TimeUnit.Months;
                case ST_TimeUnit.years:
                    return TimeUnit.Years;
                default:
                    return TimeUnit.Days;
            }
        }
        #endregion // Time To_ST_TimeUnit(this ST_TimeUnit val)

        #region ST_TimeUnit To_ST_TimeUnit(this Time val)
        /// <summary>
        /// Days, and any member without a case, is written as days, matching the default of
        /// ToTimeUnit, so all three units round-trip.
        /// </summary>
        public static ST_TimeUnit To_ST_TimeUnit(this TimeUnit val)
        {
            switch (val)
            {
                case TimeUnit.Months:
                    return ST_TimeUnit.months;
                case TimeUnit.Years:
                    return ST_TimeUnit.years;
                default:
                    return ST_TimeUnit.days;
            }
        }
        #endregion // ST_TimeUnit To_ST_TimeUnit(this Time val)

        #region ST_Crosses To_ST_Crosses(this AxisCrosses instance)
        /// <summary>
        /// Automatic, Maximum and Minimum have schema equivalents: autoZero, max and min. Any other
        /// crossing choice returns null, because it has no ST_Crosses value.
        /// </summary>
        public static ST_Crosses? To_ST_Crosses(this AxisCrosses instance)
        {
            switch (instance)
            {
                case AxisCrosses.Automatic:
                    return ST_Crosses.autoZero;
                case AxisCrosses.Maximum:
                    return ST_Crosses.max;
                case AxisCrosses.Minimum:
                    return ST_Crosses.min;
            }
            return null;
        }
        #endregion // ST_Crosses To_ST_Crosses(this AxisCrosses instance)

        #region AxisCrosses ToAxisCrosses(this ST_Crosses instance)
        /// <summary>
        /// autoZero shares the default branch with unknown values, so everything except min and max
        /// reads as Automatic.
        /// </summary>
        public static AxisCrosses ToAxisCrosses(this ST_Crosses instance)
        {
            switch (instance)
            {
                case ST_Crosses.min:
                    return AxisCrosses.Minimum;
                case ST_Crosses.max:
                    return AxisCrosses.Maximum;
                case ST_Crosses.autoZero:
                default:
                    return AxisCrosses.Automatic;

            }
        }
        #endregion // AxisCrosses ToST_Crosses(this ST_Crosses instance)

        #region AxisTickMark ToAxisTickMark(this ST_AxisTickMark instance)
        /// <summary>
        /// cross, in and out map to Cross, Inside and Outside; none, and any other value, reads as
        /// None. The in and out members need the @ prefix because in and out are C# keywords.
        /// </summary>
        public static TickMark ToTickMark(this ST_TickMark instance)
        {
            switch (instance)
            {
                case ST_TickMark.cross:
                    return TickMark.Cross;
                case ST_TickMark.@in:
                    return TickMark.Inside;
                case ST_TickMark.@out:
                    return TickMark.Outside;
                case ST_TickMark.none:
                default:
                    return TickMark.None;
            }
        }
        #endregion // AxisTickMark ToAxisTickMark(this ST_AxisTickMark instance)

        #region ST_AxisTickMark ToST_AxisTickMark(this AxisTickMark instance)
        /// <summary>
        /// Shares the name ToTickMark with the read converter above. The compiler chooses between
        /// the two by the receiver's type, TickMark here and ST_TickMark there. None, and any
        /// member without a case, is written as none.
        /// </summary>
        public static ST_TickMark ToTickMark(this TickMark instance)
        {
            switch (instance)
            {
                case TickMark.Cross:
                    return ST_TickMark.cross;
                case TickMark.Inside:
                    return ST_TickMark.@in;
                case TickMark.Outside:
                    return ST_TickMark.@out;
                case TickMark.None:
                default:
                    return ST_TickMark.none;
            }
        }
        #endregion // ST_AxisTickMark ToST_AxisTickMark(this AxisTickMark instance)

        #region TickLabelPosition ToTickLabelPosition(this ST_TickLblPos instance)
        /// <summary>
        /// high, low and none map directly; nextTo, and any other value, reads as NextToAxis, the
        /// usual place for tick labels.
        /// </summary>
        public static TickLabelPosition ToTickLabelPosition(this ST_TickLblPos instance)
        {
            switch (instance)
            {
                case ST_TickLblPos.high:
                    return TickLabelPosition.High;
                case ST_TickLblPos.low:
                    return TickLabelPosition.Low;
                case ST_TickLblPos.none:
                    return TickLabelPosition.None;
                case ST_TickLblPos.nextTo:
                default:
                    return TickLabelPosition.NextToAxis;
            }
        }
        #endregion // TickLabelPosition ToTickLabelPosition(this ST_TickLblPos instance)

        #region ST_TickLblPos To_ST_TickLblPos(this TickLabelPosition instance)
        /// <summary>
        /// NextToAxis, and any member without a case, is written as nextTo, mirroring the read
        /// default, so all four positions round-trip.
        /// </summary>
        public static ST_TickLblPos To_ST_TickLblPos(this TickLabelPosition instance)
        {
            switch (instance)
            {
                case TickLabelPosition.None:
                    return ST_TickLblPos.none;
                case TickLabelPosition.Low:
                    return ST_TickLblPos.low;
                case TickLabelPosition.High:
                    return ST_TickLblPos.high;
                case TickLabelPosition.NextToAxis:
                default:
                    return ST_TickLblPos.nextTo;
            }
        }
        #endregion // ST_TickLblPos To_ST_TickLblPos(this TickLabelPosition instance)

        #region TickLabelAlignment ToTickLabelAlignment(this ST_LblAlgn instance)
        /// <summary>
        /// ctr and r map to Center and Right; l, and anything else, reads as Left.
        /// </summary>
        public static TickLabelAlignment ToTickLabelAlignment(this ST_LblAlgn instance)
        {
            switch (instance)
            {
                case ST_LblAlgn.ctr:
                    return TickLabelAlignment.Center;
                case ST_LblAlgn.r:
                    return TickLabelAlignment.Right;
                default:
                    return TickLabelAlignment.Left;
            }
        }
        #endregion // TickLabelAlignment ToTickLabelAlignment(this ST_LblAlgn instance)

        #region ST_LblAlgn To_ST_LblAlgn(this TickLabelAlignment instance)
        /// <summary>
        /// Left, and any member without a case, is written as l; all three alignments round-trip.
        /// </summary>
        public static ST_LblAlgn To_ST_LblAlgn(this TickLabelAlignment instance)
        {
            switch (instance)
            {
                case TickLabelAlignment.Center:
                    return ST_LblAlgn.ctr;
                case TickLabelAlignment.Right:
                    return ST_LblAlgn.r;
                case TickLabelAlignment.Left:
                default:
                    return ST_LblAlgn.l;
            }
        }
        #endregion // ST_LblAlgn To_ST_LblAlgn(this TickLabelAlignment instance)

        #region void InitializeFrom(this ChartTickLines igTickLine, CT_LineProperties_DML ln)
        /// <summary>
        /// Copies width and fill from a schema line onto tick lines. ln is dereferenced without a
        /// null check, so a null argument throws NullReferenceException here.
        /// </summary>
        public static void InitializeFrom(this ChartTickLines igTickLine, CT_LineProperties_DML ln)
        {
            if (ln.W != null)
                igTickLine.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);

            // Fill is assigned unconditionally from the fill choice group, replacing any earlier
            // fill with whatever DMLChartUtils.ToFill builds from that group.
            igTickLine.Fill = DMLChartUtils.ToFill(ln.Group_Fill);
        } 
        #endregion // void InitializeFrom(this ChartTickLines igTickLine, CT_LineProperties_DML ln)

        #region void InitializeFrom(this ChartGridLines igGridLine, CT_LineProperties_DML ln)
        /// <summary>
        /// The same width and fill copy as for tick lines, applied to grid lines, with a null guard
        /// in front.
        /// </summary>
        public static void InitializeFrom(this ChartGridLines igGridLine, CT_LineProperties_DML ln)
        {
            // A missing line definition returns early and leaves the grid lines unchanged.
            if (ln == null)
                return;

            // For a nullable value, HasValue is equivalent to the != null test used in the other
            // overloads. In both, an absent width keeps the current one; a w of 12700 EMU gives a
            // 1-point line.
            if (ln.W.HasValue)
                igGridLine.WidthInPoints = (Utilities.EMUToPoints((int)ln.W.Value));

            // Runs even when no width was given, so the fill is always refreshed from the line
            // definition.
            igGridLine.Fill = DMLChartUtils.ToFill(ln.Group_Fill);
        }
        #endregion // void InitializeFrom(this ChartGridLines igGridLine, CT_LineProperties_DML ln)
        #region BarShape ToBarShape(this ST_Shape instance)
        /// <summary>
        /// Reads the bar shape. cone and pyramid map to ConeToPoint and PyramidToPoint, which are
        /// separate from coneToMax and pyramidToMax. box, and any other value, reads as Box.
        /// </summary>
        public static BarShape ToBarShape(this ST_Shape instance)
        {
            switch (instance)
            {
                case ST_Shape.cone:
                    return BarShape.ConeToPoint;
                case ST_Shape.coneToMax:
                    return BarShape.ConeToMax;
                case ST_Shape.cylinder:
                    return BarShape.Cylinder;
                case ST_Shape.pyramid:
                    return BarShape.PyramidToPoint;
                case ST_Shape.pyramidToMax:
                    return BarShape.PyramidToMax;
                case ST_Shape.box:
                default:
                    return BarShape.Box;
            }
        }
        #endregion // BarShape ToBarShape(this ST_Shape instance)


        #region ST_Shape To_ST_Shape(this BarShape instance)

        /// <summary>
        /// Mirror of ToBarShape. Box, and any member without a case, is written as box, so all six
        /// shapes round-trip.
        /// </summary>
        public static ST_Shape To_ST_Shape(this BarShape instance)
        {
            switch (instance)
            {
                case BarShape.ConeToMax:
                    return ST_Shape.coneToMax;
                case BarShape.ConeToPoint:
                    return ST_Shape.cone;
                case BarShape.Cylinder:
                    return ST_Shape.cylinder;
                case BarShape.PyramidToMax:
                    return ST_Shape.pyramidToMax;
                case BarShape.PyramidToPoint:
                    return ST_Shape.pyramid;
                default:
                    return ST_Shape.box;
            }
        }
        #endregion // ST_Shape To_ST_Shape(this BarShape instance)

        #region ErrorBarDirection ToErrorBarDirection(this ST_ErrBarType instance)
        /// <summary>
        /// plus and minus map across; both, and any other value, reads as Both.
        /// </summary>
        public static ErrorBarDirection ToErrorBarDirection(this ST_ErrBarType instance)
        {
            switch (instance)
            {
                case ST_ErrBarType.plus:
                    return ErrorBarDirection.Plus;
                case ST_ErrBarType.minus:
                    return ErrorBarDirection.Minus;
                default:
                    return ErrorBarDirection.Both;
            }
        }

        #endregion // ErrorBarDirection ToErrorBarDirection(this ST_ErrBarType instance)

        #region ST_ErrBarType To_ST_ErrBarType(this ErrorBarDirection instance)
        /// <summary>
        /// Both, and any member without a case, is written as both, matching the read default.
        /// </summary>
        public static ST_ErrBarType To_ST_ErrBarType(this ErrorBarDirection instance)
        {
            switch (instance)
            {
                case ErrorBarDirection.Plus:
                    return ST_ErrBarType.plus;
                case ErrorBarDirection.Minus:
                    return ST_ErrBarType.minus;
                default:
                    return ST_ErrBarType.both;
            }
        }
        #endregion // ST_ErrBarType To_ST_ErrBarType(this ErrorBarDirection instance)

        #region ErrorValueType ToErrorValueType(this ST_ErrValType instance)
        /// <summary>
        /// fixedVal, percentage and stdDev map directly; stdErr, and anything else, reads as
        /// StandardError.
        /// </summary>
        public static ErrorValueType ToErrorValueType(this ST_ErrValType instance)
        {
            switch (instance)
            {
                case ST_ErrValType.fixedVal:
                    return ErrorValueType.FixedValue;
                case ST_ErrValType.percentage:
                    return ErrorValueType.Percentage;
                case ST_ErrValType.stdDev:
                    return ErrorValueType.StandardDeviation;
                default:
                    return ErrorValueType.StandardError;
            }
        }
        #endregion // ErrorValueType ToErrorValueType(this ST_ErrValType instance)

        #region ST_ErrValType To_ST_ErrValType(this ErrorValueType instance)
        /// <summary>
        /// StandardError, and any member without a case, is written as stdErr, mirroring the read
        /// default, so all four value types round-trip.
        /// </summary>
        public static ST_ErrValType To_ST_ErrValType(this ErrorValueType instance)
        {
            switch (instance)
            {
                case ErrorValueType.FixedValue:
                    return ST_ErrValType.fixedVal;
                case ErrorValueType.Percentage:
                    return ST_ErrValType.percentage;
                case ErrorValueType.StandardDeviation:
                    return ST_ErrValType.stdDev;
                default:
                    return ST_ErrValType.stdErr;
            }
        }
        #endregion // ST_ErrValType To_ST_ErrValType(this ErrorValueType instance)

        #region MarkerStyle ToMarkerStyle(ST_MarkerStyle instance)
        /// <summary>
        /// Converts <see cref="ST_MarkerStyle"/> to <see cref="MarkerStyle"/>.
        /// </summary>
        /// <param name="instance">The <see cref="ST_MarkerStyle"/> instance.</param>
        /// <returns>
        /// The converted <see cref="MarkerStyle"/> instance.
        /// </returns>
        public static MarkerStyle ToMarkerStyle(this ST_MarkerStyle instance)
        {
            // Each of the ten named marker shapes maps to the model value with the matching name.
            // none, and any value without a case, reads as None, so the model never receives a
            // shape it cannot draw.
            switch (instance)
            {
                case ST_MarkerStyle.circle:
                    return MarkerStyle.Circle;
                case ST_MarkerStyle.dash:
                    return MarkerStyle.Dash;
                case ST_MarkerStyle.diamond:
                    return MarkerStyle.Diamond;
                case ST_MarkerStyle.dot:
                    return MarkerStyle.Dot;
                case ST_MarkerStyle.picture:
                    return MarkerStyle.Picture;
                case ST_MarkerStyle.plus:
                    return MarkerStyle.Plus;
                case ST_MarkerStyle.square:
                    return MarkerStyle.Square;
                case ST_MarkerStyle.star:
                    return MarkerStyle.Star;
                case ST_MarkerStyle.triangle:
                    return MarkerStyle.Triangle;
                case ST_MarkerStyle.x:
                    return MarkerStyle.X;
                default:
                    return MarkerStyle.None;
            }
        }
        #endregion // MarkerStyle ToMarkerStyle(this ST_MarkerStyle instance)

        #region ST_MarkerStyle To_ST_MarkerStyle(this MarkerStyle instance)
        /// <summary>
        /// Converts <see cref="MarkerStyle"/> to <see cref="ST_MarkerStyle"/>.
        /// </summary>
        /// <param name="instance">The <see cref="MarkerStyle"/> instance.</param>
        /// <returns>The converted <see cref="ST_MarkerStyle"/> instance.</returns>
        public static ST_MarkerStyle To_ST_MarkerStyle(this MarkerStyle instance)
        {
            // Mirror of ToMarkerStyle. None, and any member without a case, is written as none, so
            // a model value outside the ten named shapes is saved as no marker.
            switch (instance)
            {
                case MarkerStyle.Circle:
                    return ST_MarkerStyle.circle;
                case MarkerStyle.Dash:
                    return ST_MarkerStyle.dash;
                case MarkerStyle.Diamond:
                    return ST_MarkerStyle.diamond;
                case MarkerStyle.Dot:
                    return ST_MarkerStyle.dot;
                case MarkerStyle.Picture:
                    return ST_MarkerStyle.picture;
                case MarkerStyle.Plus:
                    return ST_MarkerStyle.plus;
                case MarkerStyle.Square:
                    return ST_MarkerStyle.square;
                case MarkerStyle.Star:
                    return ST_MarkerStyle.star;
                case MarkerStyle.Triangle:
                    return ST_MarkerStyle.triangle;
                case MarkerStyle.X:
                    return ST_MarkerStyle.x;
                default:
                    return ST_MarkerStyle.none;
            }
        }
        #endregion // ST_MarkerStyle To_ST_MarkerStyle(this MarkerStyle instance)

        #region PictureType ToPictureType(this ST_PictureFormat instance)
        /// <summary>
        /// stack and stackScale become Stack and Scale; stretch, and any other format, reads as
        /// Stretch.
        /// </summary>
        public static PictureType ToPictureType(this ST_PictureFormat instance)
        {
            switch (instance)
            {
                case ST_PictureFormat.stack:
                    return PictureType.Stack;
                case ST_PictureFormat.stackScale:
                    return PictureType.Scale;
                default:
                    return PictureType.Stretch;
            }
        }
        #endregion // PictureType ToPictureType(this ST_PictureFormat instance)

        #region ST_PictureFormat To_ST_PictureFormat(this PictureType instance)
        /// <summary>
        /// Stretch, and any member without a case, is written as stretch, so all three picture
        /// types round-trip.
        /// </summary>
        public static ST_PictureFormat To_ST_PictureFormat(this PictureType instance)
        {
            switch (instance)
            {
                case PictureType.Stack:
                    return ST_PictureFormat.stack;
                case PictureType.Scale:
                    return ST_PictureFormat.stackScale;
                case PictureType.Stretch:
                default:
                    return ST_PictureFormat.stretch;

            }
        }
        #endregion // ST_PictureFormat To_ST_PictureFormat(this PictureType instance)

        #region LegendPosition ToLegendPosition(this ST_LegendPos instance)
        /// <summary>
        /// Converts the DML legend position to the equivalent <see cref="LegendPosition"/> enum value.
        /// </summary>
        /// <param name="instance">The DML legend position representation.</param>
        /// <returns>The equivalent <see cref="LegendPosition"/> enum value.</returns>
        public static LegendPosition ToLegendPosition(this ST_LegendPos instance)
        {
            // l, r, t and tr map directly; b, and any other value, reads as Bottom.
            switch (instance)
            {
                case ST_LegendPos.l:
                    return LegendPosition.Left;
                case ST_LegendPos.r:
                    return LegendPosition.Right;
                case ST_LegendPos.t:
                    return LegendPosition.Top;
                case ST_LegendPos.tr:
                    return LegendPosition.TopRight;
                default:
                    return LegendPosition.Bottom;
            }
        }
        #endregion // LegendPosition ToLegendPosition(this ST_LegendPos instance)

        #region ST_LegendPos? To_ST_LegendPos(this LegendPosition instance)
        /// <summary>
        /// Converts the given IG legend position value to the DML representation of the legend position if it has one. For LegendPosition.Default (which has no direct DML
        /// counterpart) will output null which indicates that the default should be used.
        /// </summary>
        /// <param name="instance">The IG legend position to be converted.</param>
        /// <returns>The DML representation of the legend position or null if the value is LegendPosition.Default which has no DML equivalent.</returns>
        public static ST_LegendPos? To_ST_LegendPos(this LegendPosition instance)
        {
            switch (instance)
            {
                case LegendPosition.Default:
                    return null;
                case LegendPosition.Left:
                    return ST_LegendPos.l;
                case LegendPosition.Top:
                    return ST_LegendPos.t;
                case LegendPosition.TopRight:
                    return ST_LegendPos.tr;
                case LegendPosition.Right:
                    return ST_LegendPos.r;
                // Bottom, and any member not matched above, is written as b; Default has already
                // returned null.
                default:
                    return ST_LegendPos.b;
            }
        }
        #endregion // ST_LegendPos? To_ST_LegendPos(this LegendPosition instance)

        #region ST_BarDir To_ST_BarDir(this ChartType chartType)
        /// <summary>
        /// Only the listed column chart types, in flat, 3D, cylinder, cone and pyramid forms, give
        /// col. Every other chart type gives bar, including types that are not bar charts at all,
        /// so the result is meaningful only for bar-family charts.
        /// </summary>
        public static ST_BarDir To_ST_BarDir(this ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Column3D:
                case ChartType.ColumnClustered:
                case ChartType.ColumnStacked:
                case ChartType.ColumnStacked100:
                case ChartType.Column3DClustered:
                case ChartType.Column3DStacked:
                case ChartType.Column3DStacked100:
                case ChartType.CylinderColClustered:
                case ChartType.CylinderColStacked:
                case ChartType.CylinderColStacked100:
                case ChartType.CylinderCol:
                case ChartType.ConeColClustered:
                case ChartType.ConeColStacked:
                case ChartType.ConeColStacked100:
                case ChartType.ConeCol:
                case ChartType.PyramidColClustered:
                case ChartType.PyramidColStacked:
                case ChartType.PyramidColStacked100:
                case ChartType.PyramidCol:
                    return ST_BarDir.col;
            }

            return ST_BarDir.bar;
        }
        #endregion // ST_BarDir To_ST_BarDir(this ChartType chartType)

        #region ST_BarGrouping To_ST_BarGrouping(this ChartType chartType)
        /// <summary>
        /// Derives the grouping from the chart type. The four plain 3D column kinds are standard,
        /// the listed clustered column kinds are clustered, and the stacked and 100% stacked lists
        /// cover both column and bar forms.
        /// </summary>
        public static ST_BarGrouping To_ST_BarGrouping(this ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Column3D:
                case ChartType.CylinderCol:
                case ChartType.ConeCol:
                case ChartType.PyramidCol:
                    return ST_BarGrouping.standard;

                case ChartType.ColumnClustered:
                case ChartType.CylinderColClustered:
                case ChartType.ConeColClustered:
                case ChartType.PyramidColClustered:
                    return ST_BarGrouping.clustered;

                case ChartType.ColumnStacked:
                case ChartType.Column3DStacked:
                case ChartType.BarStacked:
                case ChartType.Bar3DStacked:
                case ChartType.CylinderColStacked:
                case ChartType.CylinderBarStacked:
                case ChartType.ConeColStacked:
                case ChartType.ConeBarStacked:
                case ChartType.PyramidColStacked:
                case ChartType.PyramidBarStacked:
                    return ST_BarGrouping.stacked;

                case ChartType.ColumnStacked100:
                case ChartType.Column3DStacked100:
                case ChartType.BarStacked100:
                case ChartType.Bar3DStacked100:
                case ChartType.CylinderColStacked100:
                case ChartType.CylinderBarStacked100:
                case ChartType.ConeColStacked100:
                case ChartType.ConeBarStacked100:
                case ChartType.PyramidColStacked100:
                case ChartType.PyramidBarStacked100:
                    return ST_BarGrouping.percentStacked;
            }

            // Every type not listed falls back to clustered. For example, ChartType.BarStacked
            // gives stacked, ChartType.PyramidBarStacked100 gives percentStacked, and a bar type
            // that is neither stacked nor 100% stacked gives clustered through this line.
            return ST_BarGrouping.clustered;
        }
        #endregion // ST_BarGrouping To_ST_BarGrouping(this ChartType chartType)

        #region void InitializeFrom(this ChartLineBase instance)
        /// <summary>
        /// Public entry for any ChartLineBase. It forwards to a private helper so that the
        /// ChartLine overload can run the same width and fill copy.
        /// </summary>
        public static void InitializeFrom(this ChartLineBase igLine, CT_LineProperties_DML ln, Sheet sheet)
        {
            InitializeChartLineBase(igLine, ln, sheet);
        }

        /// <summary>
        /// A plain static method rather than an extension. If the ChartLine overload called
        /// igLine.InitializeFrom(ln, sheet), overload resolution would pick the ChartLine overload
        /// again and recurse without end; calling this helper directly avoids that, since a
        /// ChartLine is accepted where a ChartLineBase is expected.
        /// </summary>
        private static void InitializeChartLineBase(ChartLineBase igLine, CT_LineProperties_DML ln, Sheet sheet)
        {
            // A null line definition leaves width and fill unchanged.
            if (ln == null)
                return;

            // Width changes only when w is present; 25400 EMU, for example, is two points.
            if (ln.W != null)
                igLine.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);

            igLine.Fill = DMLChartUtils.ToFill(ln.Group_Fill);
        }
        #endregion // void InitializeFrom(this ChartLineBase instance)

        #region void InitializeFrom(this ChartLine instance)
        /// <summary>
        /// Adds the dash style on top of the shared width and fill copy.
        /// </summary>
        public static void InitializeFrom(this ChartLine igLine, CT_LineProperties_DML ln, Sheet sheet)
        {
            InitializeChartLineBase(igLine, ln, sheet);

            // ln is checked again because the helper's early return does not stop this method.
            // Group_Dash itself is read without a check, so it must be non-null whenever ln is.
            // The line style changes only when a preset dash with a value exists; otherwise the
            // previous style stays.
            if (ln != null && ln.Group_Dash.PrstDash != null)
            { 
                if(ln.Group_Dash.PrstDash.Val.HasValue)
                {
                    // Goes through BorderLineStyle and the numeric cast; see
                    // ToLineStyle(ST_PresetLineDashVal).
                    igLine.LineStyle = ToLineStyle(ln.Group_Dash.PrstDash.Val.Value);
                }
            }
        }
        #endregion // void InitializeFrom(this ChartLine instance)

        #region void InitializeFrom(this ChartBorder igBorder, CT_LineProperties_DML ln, Sheet sheet)
        /// <summary>
        /// Copies a schema line onto a chart border. ln and ln.Group_Dash are dereferenced without
        /// checks, so both must be non-null.
        /// </summary>
        public static void InitializeFrom(this ChartBorder igBorder, CT_LineProperties_DML ln, Sheet sheet)
        {
            if (ln.W != null)
                igBorder.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);

            // Fill is set before the style decision below, because the fallback style depends on
            // whether a fill resulted.
            igBorder.Fill = DMLChartUtils.ToFill(ln.Group_Fill);

            // An explicit preset dash wins: the style is taken from it, and the method returns
            // before the fallback can run.
            if (ln.Group_Dash.PrstDash != null)
            {
                if (ln.Group_Dash.PrstDash.Val.HasValue)
                {
                    igBorder.LineStyle = ToBorderLineStyle(ln.Group_Dash.PrstDash.Val.Value);
                    return;
                }
            }

            // Without a preset dash, a border that ended up with a fill is drawn Solid, and one
            // without a fill gets None. For example, a line with only a solid color fill and no
            // prstDash reads as a solid border.
            igBorder.LineStyle = igBorder.Fill != null ? BorderLineStyle.Solid : BorderLineStyle.None;
        }
        #endregion // void InitializeFrom(this ChartBorder igBorder, CT_LineProperties_DML ln, Sheet sheet)
        #region DisplayBlanksAs ToDisplayBlanksAs(this ST_DispBlanksAs instance)
        /// <summary>
        /// gap and span become NotPlotted and Interpolated; zero, and any other value, reads as
        /// Zero.
        /// </summary>
        public static DisplayBlanksAs ToDisplayBlanksAs(this ST_DispBlanksAs instance)
        {
            switch (instance)
            {
                case ST_DispBlanksAs.gap:
                    return DisplayBlanksAs.NotPlotted;
                case ST_DispBlanksAs.span:
                    return DisplayBlanksAs.Interpolated;
                case ST_DispBlanksAs.zero:
                default:
                    return DisplayBlanksAs.Zero;
            }
        }
        #endregion // DisplayBlanksAs ToDisplayBlanksAs(this ST_DispBlanksAs instance)

        #region ST_DispBlanksAs To_ST_DispBlanksAs(this DisplayBlanksAs instance)
        /// <summary>
        /// Zero, and any member without a case, is written as zero, so all three settings
        /// round-trip.
        /// </summary>
        public static ST_DispBlanksAs To_ST_DispBlanksAs(this DisplayBlanksAs instance)
        {
            switch (instance)
            {
                case DisplayBlanksAs.NotPlotted:
                    return ST_DispBlanksAs.gap;
                case DisplayBlanksAs.Interpolated:
                    return ST_DispBlanksAs.span;
                case DisplayBlanksAs.Zero:
                default:
                    return ST_DispBlanksAs.zero;
            }
        }
        #endregion // ST_DispBlanksAs To_ST_DispBlanksAs(this DisplayBlanksAs instance)

        #region CT_SolidColorFillProperties To_CT_SolidColorFillProperties(this WorkbookColorInfo colorInfo, Sheet sheet)
        /// <summary>
        /// Builds a solid fill for a color. DMLChartUtils.GetSolidFill returns its result as three
        /// candidate colors, scheme, system and sRGB, through out parameters; sheet is passed on to
        /// it.
        /// </summary>
        public static CT_SolidColorFillProperties To_CT_SolidColorFillProperties(this WorkbookColorInfo colorInfo, Sheet sheet)
        {
            Workbook workbook = sheet.Workbook;
            CT_SolidColorFillProperties result = new CT_SolidColorFillProperties();

            CT_SchemeColor_DML outSchemeClr = null;
            CT_SystemColor outSysClr = null;
            CT_SRgbColor_DML outSrgbClr = null;

            DMLChartUtils.GetSolidFill(colorInfo, sheet, out outSchemeClr, out outSysClr, out outSrgbClr);


            // All three candidates are copied, nulls included, so the group holds exactly what
            // GetSolidFill produced. The EG_ColorChoice_DML overload below instead keeps only one
            // candidate.
            result.Group.SchemeClr = outSchemeClr;
            result.Group.SysClr = outSysClr;
            result.Group.SrgbClr = outSrgbClr;


            return result;
        }
        #endregion // CT_SolidColorFillProperties ToCT_SolidColorFillProperties(this WorkbookColorInfo colorInfo, Sheet sheet)

        #region void InitializeFrom(this EG_FillProperties group, WorkbookColorInfo colorInfo, Sheet sheet)
        /// <summary>
        /// Turns a fill choice group into a plain solid fill of the given color.
        /// </summary>
        public static void InitializeFrom(this EG_FillProperties group, WorkbookColorInfo colorInfo, Sheet sheet)
        {
            Workbook workbook = sheet.Workbook;

            // Reset all the fields
            group.BlipFill = null;
            // BlipFill, cleared above, and the fields down to PattFill are set to null first
            // because the group holds alternative fill kinds; a leftover gradient or pattern would
            // otherwise remain beside the new solid fill.
            group.GradFill = null;
            group.GrpFill = null;
            group.NoFill = null;
            group.PattFill = null;

            // The solid fill is always replaced, built by To_CT_SolidColorFillProperties from the
            // same color and sheet.
            group.SolidFill = colorInfo.To_CT_SolidColorFillProperties(sheet);

        }
        #endregion // void InitializeFrom(this EG_FillProperties group, WorkbookColorInfo colorInfo, Sheet sheet)

        #region void InitializeFrom(this EG_ColorChoice_DML group, WorkbookColorInfo colorInfo, Sheet sheet)
        /// <summary>
        /// Sets a color choice group to a single color taken from the color info.
        /// </summary>
        public static void InitializeFrom(this EG_ColorChoice_DML group, WorkbookColorInfo colorInfo, Sheet sheet)
        {
            Workbook workbook = sheet.Workbook;

            // Reset all the fields
            group.HslClr = null;
            // HslClr, cleared above, and these fields are all set to null so that an earlier HSL,
            // preset or scRGB color cannot remain next to the new one.
            group.PrstClr = null;
            group.ScrgbClr = null;
            group.SchemeClr = null;
            group.SrgbClr = null;
            group.SysClr = null;

            
            
            CT_SchemeColor_DML outSchemeClr = null;
            CT_SRgbColor_DML outSrgbClr = null;
            CT_SystemColor outSysClr = null;

            // The same split as for solid fills, giving up to three candidate colors.
            DMLChartUtils.GetSolidFill(colorInfo, sheet, out outSchemeClr, out outSysClr, out outSrgbClr);

            // Only the first non-null candidate is stored, in the order scheme, system, sRGB,
            // because a color choice holds one color. If all three are null, the group stays empty
            // after the reset above.
            if (outSchemeClr != null)
                group.SchemeClr = outSchemeClr;
            else if (outSysClr != null)
                group.SysClr = outSysClr;
            else if (outSrgbClr != null)
                group.SrgbClr = outSrgbClr;

        }
        #endregion // void InitializeFrom(this EG_ColorChoice_DML group, WorkbookColorInfo colorInfo, Sheet sheet)

        #region bool? ToBoolean(this ReadingOrder readingOrder)
        /// <summary>
        /// Right-to-left gives true and left-to-right gives false. Any other reading order returns
        /// null, so an unset direction can be told apart from an explicit one.
        /// </summary>
        public static bool? ToBoolean(this ReadingOrder readingOrder)
        {
            switch (readingOrder)
            {
                case ReadingOrder.RightToLeft:
                    return true;
                case ReadingOrder.LeftToRight:
                    return false;
            }

            return null;
        }
        #endregion // ToBoolean

        #region ST_TrendlineType To_ST_TrendlineType(this TrendlineType instance)
        /// <summary>
        /// Exponential, Logarithmic, MovingAverage, Polynomial and Power map to their short schema
        /// codes; Linear, and any member without a case, is written as linear.
        /// </summary>
        public static ST_TrendlineType To_ST_TrendlineType(this TrendlineType instance)
        {
            switch (instance)
            {
                case TrendlineType.Exponential:
                    return ST_TrendlineType.exp;
                case TrendlineType.Logarithmic:
                    return ST_TrendlineType.log;
                case TrendlineType.MovingAverage:
                    return ST_TrendlineType.movingAvg;
                case TrendlineType.Polynomial:
                    return ST_TrendlineType.poly;
                case TrendlineType.Power:
                    return ST_TrendlineType.power;
                default:
                    return ST_TrendlineType.linear;
            }
        }
        #endregion // To_ST_TrendlineType(this TrendlineType instance)

        /// <summary>
        /// Mirror of To_ST_TrendlineType; linear, and any other code, reads as Linear, so all six
        /// kinds round-trip.
        /// </summary>
        public static TrendlineType To_TrendlineType(this ST_TrendlineType instance)
        {
            switch (instance)
            {
                case ST_TrendlineType.exp:
                    return TrendlineType.Exponential;
                case ST_TrendlineType.log:
                    return TrendlineType.Logarithmic;
                case ST_TrendlineType.movingAvg:
                    return TrendlineType.MovingAverage;
                case ST_TrendlineType.poly:
                    return TrendlineType.Polynomial;
                case ST_TrendlineType.power:
                    return TrendlineType.Power;
                default:
                    return TrendlineType.Linear;
            }
        }

        #region ST_DLblPos To_ST_DLblPos(this DataLabelPosition instance)
        /// <summary>
        /// Maps each concrete label position to its schema code. DataLabelPosition.Default and
        /// Custom have no case, so they join OutsideEnd on outEnd; writing Default through this
        /// method therefore yields outEnd.
        /// </summary>
        public static ST_DLblPos To_ST_DLblPos(this DataLabelPosition instance)
        {
            switch (instance)
            {
                case DataLabelPosition.Above:
                    return ST_DLblPos.t;
                case DataLabelPosition.Below:
                    return ST_DLblPos.b;
                case DataLabelPosition.Left:
                    return ST_DLblPos.l;
                case DataLabelPosition.Right:
                    return ST_DLblPos.r;
                case DataLabelPosition.BestFit:
                    return ST_DLblPos.bestFit;
                case DataLabelPosition.Center:
                    return ST_DLblPos.ctr;
                case DataLabelPosition.InsideBase:
                    return ST_DLblPos.inBase;
                case DataLabelPosition.InsideEnd:
                    return ST_DLblPos.inEnd;
				case DataLabelPosition.OutsideEnd:
				default:
                    return ST_DLblPos.outEnd;
            }
        }
        #endregion // To_ST_DLblPos(this DataLabelPosition instance)

        #region DataLabelPosition ToDataLabelPosition(this ST_DLblPos instance)
        /// <summary>
        /// outEnd reads back as OutsideEnd, but any code without a case reads as Default. So a
        /// Default written through To_ST_DLblPos comes back as OutsideEnd, not Default.
        /// </summary>
        public static DataLabelPosition ToDataLabelPosition(this ST_DLblPos instance)
        {
            switch (instance)
            {
                case ST_DLblPos.inBase:
                    return DataLabelPosition.InsideBase;
                case ST_DLblPos.inEnd:
                    return DataLabelPosition.InsideEnd;
                case ST_DLblPos.ctr:
                    return DataLabelPosition.Center;
                case ST_DLblPos.b:
                    return DataLabelPosition.Below;
                case ST_DLblPos.t:

                    return DataLabelPosition.Above;
                case ST_DLblPos.bestFit:
                    return DataLabelPosition.BestFit;
                case ST_DLblPos.r:
                    return DataLabelPosition.Right;
                case ST_DLblPos.l:
                    return DataLabelPosition.Left;
				case ST_DLblPos.outEnd:
					return DataLabelPosition.OutsideEnd;
				default:
                    return DataLabelPosition.Default;

            }
        }
        #endregion // DataLabelPosition ToDataLabelPosition(this ST_DLblPos instance)

        #region DataLabelPosition ResolveForChartType(this DataLabelPosition instance, ChartType chartType)

        /// <summary>
        /// Narrows a requested label position to one the chart type accepts, returning Default or a
        /// fixed position when the request is not allowed. The checks run from specific to general:
        /// the chart kinds reported by IsChartEx, then 3D, area, surface and radar, bar, line and
        /// scatter, pie, and anything else passes through unchanged.
        /// </summary>
        public static DataLabelPosition ResolveForChartType(this DataLabelPosition instance, ChartType chartType)
        {
            #region Excel 2016 charts
            // Default and Custom are returned as they are for every chart type, before any type
            // test.
            if (instance == DataLabelPosition.Default || instance == DataLabelPosition.Custom)
            {
                return instance;
            }

            // Only the chart kinds that IsChartEx reports enter this switch; those without a case
            // below continue to the general checks after it.
            if (WorksheetChart.IsChartEx(chartType))
            {
                switch (chartType)
                {
                    case ChartType.BoxAndWhisker:
                    {
                        // Box and whisker keeps the four side positions; any other request, such
                        // as Center, becomes Above.
                        if (instance == DataLabelPosition.Above ||
                            instance == DataLabelPosition.Below ||
                            instance == DataLabelPosition.Left ||
                            instance == DataLabelPosition.Right)
                        {
                            return instance;
                        }

                        return DataLabelPosition.Above;
                    }

                    // Pareto and histogram accept no explicit position, so every request becomes
                    // Default.
                    case ChartType.Pareto:
                    case ChartType.Histogram:
                    {
                        return DataLabelPosition.Default;
                    }

                    // Sunburst ignores the request and always gets Center.
                    case ChartType.Sunburst:
                    {
                        return DataLabelPosition.Center;
                    }

                    // Treemap likewise ignores the request and always gets Left.
                    case ChartType.Treemap:
                    {
                        return DataLabelPosition.Left;
                    }

                    case ChartType.Waterfall:
                    {
                        // Waterfall keeps Center, InsideBase, InsideEnd and OutsideEnd; a side
                        // request such as Left becomes OutsideEnd.
                        if (instance == DataLabelPosition.Center ||
                            instance == DataLabelPosition.InsideBase ||
                            instance == DataLabelPosition.InsideEnd ||
                            instance == DataLabelPosition.OutsideEnd)
                        {
                            return instance;
                        }

                        return DataLabelPosition.OutsideEnd;
                    }

                    case ChartType.Funnel:
                    {
                        // Funnel uses the same allowed set and the same OutsideEnd fallback as
                        // waterfall.
                        if (instance == DataLabelPosition.Center ||
                            instance == DataLabelPosition.InsideBase ||
                            instance == DataLabelPosition.InsideEnd ||
                            instance == DataLabelPosition.OutsideEnd)
                        {
                            return instance;
                        }

                        return DataLabelPosition.OutsideEnd;
                    }
                }
            }
            #endregion

            // The pie test is computed once here and reused by the pie branch at the end.
            bool isChart3D = WorksheetChart.Is3D(chartType);
            bool isChartPie = WorksheetChart.IsPieOrDoughnutChart(chartType);
            // 3D charts other than pie and doughnut take no explicit position. A 3D pie instead
            // continues to the pie rules, where, for example, BestFit is kept.
            if (isChart3D && !isChartPie)
            {
                return DataLabelPosition.Default;
            }

            // Area, surface and radar charts accept no explicit position either.
            if (WorksheetChart.IsAreaChart(chartType) || WorksheetChart.IsSurfaceChart(chartType) || WorksheetChart.IsRadarChart(chartType))
            {
                return DataLabelPosition.Default;
            }

            bool isStacked;
            bool isBarSeriesChart = false;
            // IsBarChart fills isBarSeriesChart, which decides below whether OutsideEnd survives
            // on a bar chart.
            bool isBarChart = WorksheetChart.IsBarChart(chartType, out isStacked, out isBarSeriesChart);

            if (isBarChart)
            {
                // For bar charts, the inside positions and Center are always kept.
                if (instance == DataLabelPosition.InsideBase ||
                    instance == DataLabelPosition.InsideEnd ||
                    instance == DataLabelPosition.Center)
                {
                    return instance;
                }
                else if (instance == DataLabelPosition.OutsideEnd)
                {
                    // OutsideEnd is kept only when isBarSeriesChart is true; otherwise it falls
                    // back to Default.
                    if (!isBarSeriesChart)
                    {
                        return DataLabelPosition.Default;
                    }

                    return instance;
                }

                // Side positions, BestFit and any other request are not placed on bars and become
                // Default.
                return DataLabelPosition.Default;

            }

            // IsLineChart is asked in the default context; scatter and bubble charts share the
            // line rules.
            if (WorksheetChart.IsLineChart(chartType, ChartTypeContext.Default) || WorksheetChart.IsScatterOrBubbleChart(chartType))
            {
                // Line, scatter and bubble charts accept the side positions, Above and Center.
                if (instance == DataLabelPosition.Above ||
                    instance == DataLabelPosition.Right ||
                    instance == DataLabelPosition.Left ||
                    instance == DataLabelPosition.Below ||
                    instance == DataLabelPosition.Center)
                {
                    return instance;
                }

                // InsideBase, InsideEnd, OutsideEnd and BestFit are not in that set and become
                // Default.
                return DataLabelPosition.Default;
            }

            if (isChartPie)
            {
                // Pie and doughnut charts accept the two end positions, Center and BestFit; a pie
                // with Above gets Default.
                if (instance == DataLabelPosition.InsideEnd ||
                    instance == DataLabelPosition.OutsideEnd ||
                    instance == DataLabelPosition.Center ||
                    instance == DataLabelPosition.BestFit)
                {
                    return instance;
                }

                return DataLabelPosition.Default;
            }

            // Chart types that no branch recognises keep the request unchanged.
            return instance;

        } 
        #endregion // DataLabelPosition ResolveForChartType(this DataLabelPosition instance, ChartType chartType)

        #region bool ShouldSerialize(this IWorkbookFont instance)
        /// <summary>
        /// Decides whether a font carries any explicit setting. It returns true at the first
        /// property that differs from its unset form, and false only when all eight are unset.
        /// </summary>
        public static bool ShouldSerialize(this IWorkbookFont instance)
        {
            if (instance.Bold != ExcelDefaultableBoolean.Default)
                return true;

            if (instance.ColorInfo != null)
                return true;

            // Height counts as set at zero or above, so an unset height must be negative. A font
            // whose only change is a height of 200 still returns true.
            if (instance.Height >= 0)
                return true;

            if (instance.Italic != ExcelDefaultableBoolean.Default)
                return true;

            // A null or empty name counts as unset.
            if (!string.IsNullOrEmpty(instance.Name))
                return true;

            if (instance.Strikeout != ExcelDefaultableBoolean.Default)
                return true;

            if (instance.SuperscriptSubscriptStyle != FontSuperscriptSubscriptStyle.Default)
                return true;

            if (instance.UnderlineStyle != FontUnderlineStyle.Default)
                return true;

            // For example, Bold, Italic, Strikeout, superscript and underline all at Default, no
            // color, an empty name and a negative height give false.
            return false;
        }
        #endregion // bool ShouldSerialize(this IWorkbookFont instance)

        #region CT_LblAlgn


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_LblAlgn instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The static Write opens the element under the caller's name, with Val as its content.
            // The WriteEndElement after it closes that element, so the two calls stay paired;
            // without the close, the parent's later children would be nested inside this element.
            CT_LblAlgn.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_LblAlgn

        #region CT_LblOffset

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_LblOffset instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The offset is written as Val by CT_LblOffset.Write. Nothing comes between the open
            // and the close, so the element is closed at once.
            CT_LblOffset.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save


        #endregion // CT_LblOffset

        #region CT_Skip


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Skip instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Another single-value element: Write opens it with Val, and the call below closes it
            // right away, since nothing is written between them.
            CT_Skip.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_Skip

        #region CT_DispUnits

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_DispUnits instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Container element opened with the caller's name. custUnit, builtInUnit and
            // dispUnitsLbl follow in that order when present, and a null child writes nothing.
            writer.WriteStartElement(elementName, null);

            if (instance.CustUnit != null)
                instance.CustUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/custUnit", null);

            if (instance.BuiltInUnit != null)
                instance.BuiltInUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/builtInUnit");

            if (instance.DispUnitsLbl != null)
                instance.DispUnitsLbl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispUnitsLbl");

            // Closes the element opened at the start; every child Save has already closed its own
            // element.
            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_DispUnits

        #region CT_CrossBetween


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_CrossBetween instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Writes crossBetween with its Val through the static writer; the close is issued here
            // because Write leaves the element open.
            CT_CrossBetween.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_CrossBetween

        #region CT_AxisUnit

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_AxisUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The element name comes from the caller, so this one method serves any axis-unit
            // element; Val is its only content.
            CT_AxisUnit.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save


        #endregion // CT_AxisUnit

        #region BuiltInUnit
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_BuiltInUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Written with Val only; CT_DispUnits.Save calls it with the builtInUnit name.
            CT_BuiltInUnit.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save
        #endregion // BuiltInUnit

        #region CT_BarSer
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_BarSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Bar chart series element. Children are written in a fixed order: the shared group,
            // invertIfNegative, pictureOptions, data points, labels, trendlines, error bars,
            // categories, values, shape and extensions. Moving a call changes the element order in
            // the output.
            writer.WriteStartElement(elementName, null);

            //Store the Idx & Order elements
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            // invertIfNegative is a flag element and gets the c prefix argument, as do the other
            // boolean and integer children in this class.
            if (instance.InvertIfNegative != null)
                instance.InvertIfNegative.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/invertIfNegative", "c");

            if (instance.PictureOptions != null)
                instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

            // One dPt element per point override, in list order; a null list and an empty list
            // both write none.
            if (instance.DPt != null)
            {
                foreach (CT_DPt point in instance.DPt)
                    point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            // Each trendline is written separately, since a series may carry several.
            if (instance.Trendline != null)
            {
                foreach (CT_Trendline trend in instance.Trendline)
                    trend.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
            }

            // A bar series holds a single error bar object here, unlike area and scatter series,
            // which iterate a list.
            if (instance.ErrBars != null)
                instance.ErrBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");

            // Categories precede values, matching the order in which the schema lists cat and val.
            if (instance.Cat != null)
                instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

            if (instance.Val != null)
                instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

            // shape is written after the data, just before the extension list.
            if (instance.Shape != null)
                instance.Shape.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/shape");

            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

            writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_BarSer

        #region CT_LineSer
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_LineSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Line series element: like the bar series, but with marker after the group and smooth
            // after the values, and without invertIfNegative, pictureOptions or shape.
            writer.WriteStartElement(elementName, null);

            //Store the Idx & Order elements
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            // marker comes right after the index and order group.
            if (instance.Marker != null)
                instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

            // Point overrides, each written by CT_DPt.Save.
            if (instance.DPt != null)
            {
                foreach (CT_DPt point in instance.DPt)
                    point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            if (instance.Trendline != null)
            {
                foreach (CT_Trendline trend in instance.Trendline)
                    trend.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
            }

            // A single error bar object, as for bar series.
            if (instance.ErrBars != null)
                instance.ErrBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");

            if (instance.Cat != null)
                instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

            if (instance.Val != null)
                instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

            // smooth follows val and precedes extLst; it takes the c prefix like other flag
            // elements.
            if (instance.Smooth != null)
                instance.Smooth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/smooth", "c");

            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");


            writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_LineSer

        #region CT_PieSer
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_PieSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Pie series element: group, explosion, points, labels, categories, values and
            // extensions. Pie series write no trendlines or error bars.
            writer.WriteStartElement(elementName, null);

            //Store the Idx & Order elements
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            // explosion is a numeric element written with the c prefix.
            if (instance.Explosion != null)
                instance.Explosion.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/explosion", "c");

            // Point overrides let single slices differ from the series, for example with their own
            // explosion in CT_DPt.
            if (instance.DPt != null)
            {
                foreach (CT_DPt point in instance.DPt)
                    point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            if (instance.Cat != null)
                instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

            if (instance.Val != null)
                instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");


            writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_PieSer

        #region CT_AreaSer
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_AreaSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Area series element: group, pictureOptions, points, labels, trendlines, a list of
            // error bars, categories, values and extensions.
            writer.WriteStartElement(elementName, null);

            //Store the Idx & Order elements
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            if (instance.PictureOptions != null)
                instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

            // Points are written only when the list holds at least one. The Count test gives the
            // same output as the plain null test in the other series, since iterating an empty
            // list writes nothing.
            if (instance.DPt != null && instance.DPt.Count > 0)
            {
                foreach (CT_DPt point in instance.DPt)
                    point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            if (instance.Trendline != null)
            {
                foreach (CT_Trendline trend in instance.Trendline)
                    trend.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
            }

            // ErrBars is a collection here, so every error bar object is written, each as its own
            // errBars element.
            if (instance.ErrBars != null)
            {
                foreach (CT_ErrBars errBar in instance.ErrBars)
                {
                    errBar.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");
                }

            }

            if (instance.Cat != null)
                instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

            if (instance.Val != null)
                instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");


            writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_AreaSer

        #region CT_SurfaceSer
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_SurfaceSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Surface series carry only the group, categories, values and extensions; no points,
            // labels or trendlines are written.
            writer.WriteStartElement(elementName, null);

            //Store the Idx & Order elements
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);


            // cat then val, after the index and order group.
            if (instance.Cat != null)
                instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

            if (instance.Val != null)
                instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");


            writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_SurfaceSer

        #region CT_ScatterSer
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_ScatterSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Scatter series element: group, marker, points, labels, trendlines, error bars, xVal,
            // yVal, smooth and extensions.
            writer.WriteStartElement(elementName, null);

            //Store the Idx & Order elements
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            // The marker precedes the point overrides, as in line series.
            if (instance.Marker != null)
                instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

            if (instance.DPt != null)
            {
                foreach (CT_DPt point in instance.DPt)
                    point.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            if (instance.Trendline != null)
            {
                foreach (CT_Trendline trend in instance.Trendline)
                    trend.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
            }

            // Every error bar entry is written, so x and y error bars are both kept.
            if (instance.ErrBars != null)
            {
                foreach (CT_ErrBars errBar in instance.ErrBars)
                {
                    // Null entries in the list are skipped rather than dereferenced.
                    if (errBar != null)
                        errBar.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");
                }
            }

            // Scatter series use xVal and yVal in place of cat and val; the x values come first.
            if (instance.XVal != null)
                instance.XVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/xVal");

            if (instance.YVal != null)
                instance.YVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/yVal");

            // smooth follows the value data.
            if (instance.Smooth != null)
                instance.Smooth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/smooth", "c");

            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");


            writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_ScatterSer

        #region CT_DPt
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_DPt instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Data point override: idx, invertIfNegative, marker, bubble3D, explosion, spPr and
            // pictureOptions, each only when set.
            writer.WriteStartElement(elementName, null);

            // idx tells which point of the series this override applies to, and it is written
            // first.
            if (instance.Idx != null)
                instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");

            if (instance.InvertIfNegative != null)
                instance.InvertIfNegative.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/invertIfNegative", "c");

			if (instance.Marker != null)
				instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

			if (instance.Bubble3D != null)
                instance.Bubble3D.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubble3D", "c");

            if (instance.Explosion != null)
                instance.Explosion.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/explosion", "c");

            // Shape properties come after the point-specific flags and before pictureOptions.
            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (instance.PictureOptions != null)
				instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

			writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_DPt

        #region CT_PictureOptions
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_PictureOptions instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Picture options: three applyTo flags, then pictureFormat and pictureStackUnit.
            writer.WriteStartElement(elementName, null);

            if (instance.ApplyToFront != null)
                instance.ApplyToFront.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/applyToFront", "c");

			if (instance.ApplyToSides != null)
				instance.ApplyToSides.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/applyToSides", "c");

			if (instance.ApplyToEnd != null)
                instance.ApplyToEnd.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/applyToEnd", "c");

            if (instance.PictureFormat != null)
            {
                // pictureFormat is written inline with the same Write-then-close pair that
                // CT_PictureFormat.Save uses.
                CT_PictureFormat.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/chart/pictureFormat", instance.PictureFormat.Val);
                writer.WriteEndElement();
            }

            if (instance.PictureStackUnit != null)
            {
                // pictureStackUnit is written the same way, inline, mirroring
                // CT_PictureStackUnit.Save.
                CT_PictureStackUnit.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/chart/pictureStackUnit", instance.PictureStackUnit.Val);
                writer.WriteEndElement();
            }

            // Closes the pictureOptions element itself; the two inline closes above ended only
            // their own children.
            writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_PictureOptions

        #region CT_Layout
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Layout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Layout element. It may be empty, which is written as an open and a close with
            // nothing between, or it may hold one manualLayout.
            writer.WriteStartElement(elementName, null);

            if (instance.ManualLayout != null)
                instance.ManualLayout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/manualLayout");


            writer.WriteEndElement();
        }

        #endregion // Save

        #endregion // CT_Layout

        #region CT_ManualLayout
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_ManualLayout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Manual layout: the target, the four mode elements, then the x, y, w and h values.
            writer.WriteStartElement(elementName, null);

            // layoutTarget comes first, and the modes and values follow in a fixed sequence.
            if (instance.LayoutTarget != null)
                instance.LayoutTarget.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layoutTarget");

            if (instance.XMode != null)
                instance.XMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/xMode");

            if (instance.YMode != null)
                instance.YMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/yMode");

            if (instance.WMode != null)
                instance.WMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/wMode");

            if (instance.HMode != null)
                instance.HMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hMode");

            // x, y, w and h are written last, each with a null prefix argument, unlike the flag
            // elements, which pass c.
            if (instance.X != null)
                instance.X.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/x", null);

            if (instance.Y != null)
                instance.Y.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/y", null);

            if (instance.W != null)
                instance.W.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/w", null);

            if (instance.H != null)
                instance.H.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/h", null);

            writer.WriteEndElement();
        }

        #endregion // Save

        #region Layout Modes

        #region CT_LayoutTarget
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_LayoutTarget instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Single-value element; the caller passes the layoutTarget name.
            CT_LayoutTarget.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save
        #endregion // CT_LayoutTarget

        #region CT_LayoutMode
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_LayoutMode instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // One method covers xMode, yMode, wMode and hMode, since CT_ManualLayout.Save passes
            // the name each time.
            CT_LayoutMode.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save
        #endregion // CT_LayoutMode

        #endregion // Layout Modes

        #endregion // CT_ManualLayout

        #region CT_Tx

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Tx instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Text source: a string reference, rich text, or both when both are set; each is
            // optional.
            writer.WriteStartElement(elementName, null);

            if (instance.StrRef != null)
                instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");

            if (instance.Rich != null)
                instance.Rich.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rich");

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_Tx

        #region CT_StrRef

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_StrRef instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // String reference: the formula f, then the cached strings.
            writer.WriteStartElement(elementName, null);

            // The formula is written as the text content of an f element with the c prefix.
            if (instance.F != null) 
                instance.F.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/f", "c");

            // The cache is optional; without it, only the reference is stored.
            if (instance.StrCache != null)
                instance.StrCache.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strCache");

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_StrRef

        #region CT_StrData

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_StrData instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // String cache: ptCount followed by each point.
            writer.WriteStartElement(elementName, null);

            if (instance.Pt != null)
            {
                // ptCount is derived from the list rather than stored, so it always matches the
                // number of pt elements written; with three points it is 3. A null list writes
                // neither ptCount nor points, while an empty list writes a ptCount of 0.
                CT_UnsignedInt tmp = new CT_UnsignedInt { Val = (uint)instance.Pt.Count };
                tmp.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ptCount", "c");

                // Points keep list order, and each carries its own idx.
                foreach (CT_StrVal pt in instance.Pt)
                    pt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pt");
            }


            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_StrData

        #region CT_StrVal

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_StrVal instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write opens pt with the idx attribute; the value follows as a v child, then the
            // close.
            CT_StrVal.Write(partManager, elementName, instance.Idx);

            // A point with no value still writes its pt element, with idx alone.
            if (instance.V != null)
            {
                instance.V.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/v", "c");
            }


            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_StrVal

        #region CT_DispUnitsLbl

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_DispUnitsLbl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Display units label: layout, tx, spPr and txPr in that order, each optional.
            writer.WriteStartElement(elementName, null);

            if (instance.Layout != null)
                instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

            if (instance.Tx != null)
                instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (instance.TxPr != null)
                instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_DispUnitsLbl

        #region CT_ScatterChart

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_ScatterChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Scatter chart group: scatterStyle, varyColors, each series, data labels, then the
            // axis ids.
            writer.WriteStartElement(elementName, null);

            if (instance.ScatterStyle != null)
                instance.ScatterStyle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterStyle");

            if (instance.VaryColors != null)
                instance.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");

            if (instance.Ser != null)
            {
                // Series are written by index in list order, so the output order follows the list.
                for (int i = 0; i < instance.Ser.Count; i++)
                    instance.Ser[i].Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            // Each axis id becomes its own axId element, written after the labels.
            if (instance.AxId != null)
            {
                foreach (CT_UnsignedInt axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_ScatterChart

        #region CT_ScatterStyle

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_ScatterStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Style value only; Write opens the element and the call below closes it.
            CT_ScatterStyle.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_ScatterStyle

        #region CT_SerTx

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_SerTx instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Series name: either a string reference or a literal v text value; both are written
            // when both are set.
            writer.WriteStartElement(elementName, null);

            if (instance.StrRef != null)
                instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");

            // The literal value is written as element text with the c prefix.
            if (instance.V != null)
                instance.V.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/v", "c");

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_SerTx

        #region CT_DLbls

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_DLbls instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Label settings for a series or chart group: individual dLbl overrides first, then
            // delete, the shared group and extensions.
            writer.WriteStartElement(elementName, null);

            // Per-label overrides come first, and the Count test skips an empty list.
            if (instance.DLbl != null && instance.DLbl.Count > 0)
            {
                foreach (CT_DLbl dLbl in instance.DLbl)
                    dLbl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbl");
            }

            if (instance.Delete != null)
                instance.Delete.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/delete", "c");

            // The group holds the shared label options and has no element of its own, so no name
            // is passed.
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            // The extension list is written only when it holds entries, so no empty extLst element
            // appears. Each extension is saved with typeof(CT_DLbls) as context rather than an
            // element name.
            if (instance.ExtLst != null && instance.ExtLst.List.Count > 0)
            {
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/extLst", "c");

                foreach (CT_Extension ext in instance.ExtLst.List)
                    ext.Save(partManager, saveManager, writer, typeof(CT_DLbls));

                // Closes extLst; the final call closes the dLbls element itself.
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_DLbls

        #region CT_Trendline

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Trendline instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Trendline: name, spPr, type, order, period, forward, backward, intercept, the two
            // display flags and the label.
            writer.WriteStartElement(elementName, null);

            // The name is plain text written through WriteValue.
            if (instance.Name != null)
                instance.Name.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/name", "c");

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (instance.TrendlineType != null)
                instance.TrendlineType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendlineType");

            // order and period are each written only when present, whatever the trendline type.
            if (instance.Order != null)
                instance.Order.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/order");

            if (instance.Period != null)
                instance.Period.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/period");

            // forward, backward and intercept are written with a null prefix argument; the display
            // flags after them use c.
            if (instance.Forward != null)
                instance.Forward.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/forward", null);

            if (instance.Backward != null)
                instance.Backward.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/backward", null);

            if (instance.Intercept != null)
                instance.Intercept.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/intercept", null);

            if (instance.DispRSqr != null)
                instance.DispRSqr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispRSqr", "c");

            if (instance.DispEq != null)
                instance.DispEq.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispEq", "c");

            if (instance.TrendlineLbl != null)
                instance.TrendlineLbl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendlineLbl");

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_Trendline

        #region CT_Order

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Order instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Single-value element; Write opens it with Val, and the call below closes it.
            CT_Order.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_Order

        #region CT_ErrBars

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_ErrBars instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Error bar element: direction, bar type, value type, noEndCap, plus, minus, val and
            // spPr.
            writer.WriteStartElement(elementName, null);

            // errDir is optional; a missing one writes no direction element.
            if (instance.ErrDir != null)
                instance.ErrDir.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errDir");

            if (instance.ErrBarType != null)
                instance.ErrBarType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBarType");

            if (instance.ErrValType != null)
                instance.ErrValType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errValType");

            if (instance.NoEndCap != null)
                instance.NoEndCap.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/noEndCap", "c");

            // plus and minus follow the flags, then val.
            if (instance.Plus != null)
                instance.Plus.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/plus");

            if (instance.Minus != null)
                instance.Minus.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/minus");

            // val takes a null prefix argument, and spPr ends the sequence.
            if (instance.Val != null)
                instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val", null);

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_ErrBars

        #region CT_AxDataSource

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_AxDataSource instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Category data source: whichever of multiLvlStrRef, numRef, numLit, strRef and strLit
            // are set, in that order.
            writer.WriteStartElement(elementName, null);

            // Each kind is tested on its own, in the listed order.
            if (instance.MultiLvlStrRef != null)
                instance.MultiLvlStrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/multiLvlStrRef");

            if (instance.NumRef != null)
                instance.NumRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numRef");

            if (instance.NumLit != null)
                instance.NumLit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numLit");

            if (instance.StrRef != null)
                instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");

            if (instance.StrLit != null)
                instance.StrLit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strLit");

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_AxDataSource

        #region CT_NumDataSource

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_NumDataSource instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Value data source: numRef, then numLit, each only when set.
            writer.WriteStartElement(elementName, null);

            if (instance.NumRef != null)
                instance.NumRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numRef");

            if (instance.NumLit != null)
                instance.NumLit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numLit");

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_NumDataSource

        #region ST_Shape_Chart

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Shape_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Bar shape value written through Write and closed here; CT_BarSer.Save passes the
            // shape name.
            CT_Shape_Chart.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // ST_Shape_Chart

        #region Fills
        #region CT_CustomGeometry2D


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_CustomGeometry2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Custom geometry: adjust values, guides, handles, connection sites, text rectangle
			// and paths, in that order, all under main drawing element names.
			writer.WriteStartElement(elementName, null);

			if (instance.AvLst != null)
				instance.AvLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/avLst");

			if (instance.GdLst != null)
				instance.GdLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gdLst");

			if (instance.AhLst != null)
				instance.AhLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ahLst");

			if (instance.CxnLst != null)
				instance.CxnLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cxnLst");

			if (instance.Rect != null)
				instance.Rect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rect");

			if (instance.PathLst != null)
				instance.PathLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pathLst");

			writer.WriteEndElement();
		}
		#endregion // Save



		#endregion // CT_CustomGeometry2D


        #region CT_BlipFillProperties_DML


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_BlipFillProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write opens the element with dpi and rotWithShape; blip, srcRect and the group
            // follow before the close.
            CT_BlipFillProperties_DML.Write(partManager, elementName, instance.Dpi, instance.RotWithShape);

            if (instance.Blip != null)
                instance.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");

            if (instance.SrcRect != null)
                instance.SrcRect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/srcRect");

            // The group has no element of its own and writes its children directly after srcRect.
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_BlipFillProperties_DML

        #region CT_PatternFillProperties


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_PatternFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The preset pattern is written by Write; the foreground and background colors follow
            // as children.
            CT_PatternFillProperties.Write(partManager, elementName, instance.Prst);

            // fgClr precedes bgClr.
            if (instance.FgClr != null)
                instance.FgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fgClr");

            if (instance.BgClr != null)
                instance.BgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bgClr");

            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_PatternFillProperties
        #endregion // Fills

        #region DML Effects
        #region Lists
        #region CT_EffectList

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_EffectList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Effect list: blur, fillOverlay, glow, innerShdw, outerShdw, prstShdw, reflection and
            // softEdge, each only when set and always in this order.
            writer.WriteStartElement(elementName, null);

            if (instance.Blur != null)
                instance.Blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");

            if (instance.FillOverlay != null)
                instance.FillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");

            if (instance.Glow != null)
                instance.Glow.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/glow");

            if (instance.InnerShdw != null)
                instance.InnerShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/innerShdw");

            if (instance.OuterShdw != null)
                instance.OuterShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/outerShdw");

            if (instance.PrstShdw != null)
                instance.PrstShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstShdw");

            if (instance.Reflection != null)
                instance.Reflection.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/reflection");

            if (instance.SoftEdge != null)
                instance.SoftEdge.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/softEdge");

            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // CT_EffectList

        #endregion // Lists

        #region CT_EffectContainer
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_EffectContainer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The name and type attributes are written by Write; the contained effects come from
            // the group.
            CT_EffectContainer.Write(partManager, elementName, instance.Name, instance.Type);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }
        #endregion // Save
        #endregion // CT_EffectContainer

        #region CT_Scene3D


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Scene3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // 3D scene: camera, lightRig, backdrop and extensions.
            writer.WriteStartElement(elementName, null);

            if (instance.Camera != null)
                instance.Camera.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/camera");

            if (instance.LightRig != null)
                instance.LightRig.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lightRig");

            if (instance.Backdrop != null)
                instance.Backdrop.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/backdrop");

            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            writer.WriteEndElement();
        }


        #endregion // Save
        #endregion // CT_Scene3D

        #region CT_Shape3D


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Shape3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write carries the four attributes contourW, extrusionH, prstMaterial and z; bevels
            // and colors follow as children.
            CT_Shape3D.Write(partManager, elementName, instance.ContourW, instance.ExtrusionH, instance.PrstMaterial, instance.Z);

            // The top bevel precedes the bottom bevel, then the extrusion and contour colors.
            if (instance.BevelT != null)
                instance.BevelT.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevelT");

            if (instance.BevelB != null)
                instance.BevelB.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevelB");

            if (instance.ExtrusionClr != null)
                instance.ExtrusionClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extrusionClr");

            if (instance.ContourClr != null)
                instance.ContourClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/contourClr");

            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            writer.WriteEndElement();
        }


        #endregion // Save
        #endregion // CT_Shape3D

        #region CT_OfficeArtExtensionList


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_OfficeArtExtensionList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The extensions come from the group, which writes them without a wrapper of its own.
            writer.WriteStartElement(elementName, null);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }


        #endregion // Save
        #endregion // CT_OfficeArtExtensionList
        #endregion // DML Effects
        #region CT_GeomGuideList


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_GeomGuideList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The list element is opened with the caller's name.
			writer.WriteStartElement(elementName, null);

			// Guides are written only when the list holds at least one.
			if (instance.Gd != null && instance.Gd.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/gdLst", "a");

				foreach (CT_GeomGuide gd in instance.Gd)
					gd.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gd");

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}


		#endregion // Save
		#endregion // CT_GeomGuideList
		#region CT_ComplementTransform


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_ComplementTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Flag element with no attributes or children: its presence is all it stores, so it is
			// opened and closed at once.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_ComplementTransform
		#region CT_InverseTransform


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_InverseTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only element, like the complement transform.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_InverseTransform
		#region CT_GrayscaleTransform
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_GrayscaleTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Written as an empty element, since grayscale carries no values here.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		}


		#endregion // Save

		#endregion // CT_GrayscaleTransform

		#region CT_GammaTransform


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_GammaTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Empty element; only its presence is written.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_GammaTransform

		#region CT_InverseGammaTransform


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_InverseGammaTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Also presence-only, opened and closed with nothing between.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_InverseGammaTransform
		#region CT_Blip_DML


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_Blip_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Write opens blip with the compression state. The optional effects follow in a fixed
			// order, alphabetical by element name, and then extLst.
			CT_Blip_DML.Write(partManager, elementName, instance.CState);

			// Each effect is a single property, so each appears at most once.
			if (instance.AlphaBiLevel != null)
				instance.AlphaBiLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel");

			if (instance.AlphaCeiling != null)
				instance.AlphaCeiling.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling");

			if (instance.AlphaFloor != null)
				instance.AlphaFloor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaFloor");

			if (instance.AlphaInv != null)
				instance.AlphaInv.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaInv");

			if (instance.AlphaMod != null)
				instance.AlphaMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaMod");

			if (instance.AlphaModFix != null)
				instance.AlphaModFix.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaModFix");

			if (instance.AlphaRepl != null)
				instance.AlphaRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaRepl");

			if (instance.BiLevel != null)
				instance.BiLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/biLevel");

			if (instance.Blur != null)
				instance.Blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");

			if (instance.ClrChange != null)
				instance.ClrChange.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrChange");

			if (instance.ClrRepl != null)
				instance.ClrRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrRepl");

			if (instance.Duotone != null)
				instance.Duotone.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/duotone");

			if (instance.FillOverlay != null)
				instance.FillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");

			if (instance.Grayscl != null)
				instance.Grayscl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/grayscl");

			if (instance.Hsl != null)
				instance.Hsl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hsl");

			if (instance.Lum != null)
				instance.Lum.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lum");

			if (instance.Tint != null)
				instance.Tint.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tint");

			// Extensions come last.
			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_Blip_DML

		#region Effects

		#region CT_AlphaBiLevelEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_AlphaBiLevelEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// thresh is the only attribute; there are no children.
			CT_AlphaBiLevelEffect.Write(partManager, elementName, instance.Thresh);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_AlphaBiLevelEffect

		#region CT_AlphaCeilingEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_AlphaCeilingEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only element.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_AlphaCeilingEffect

		#region CT_AlphaFloorEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_AlphaFloorEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Also presence-only, opened and closed with nothing between.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_AlphaFloorEffect

		#region CT_AlphaInverseEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_AlphaInverseEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Unlike the other alpha flags, this one may carry a color from its group.
			writer.WriteStartElement(elementName, null);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_AlphaInverseEffect

		#region CT_AlphaModulateFixedEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_AlphaModulateFixedEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// amt is the only attribute.
			CT_AlphaModulateFixedEffect.Write(partManager, elementName, instance.Amt);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_AlphaModulateFixedEffect

		#region CT_AlphaReplaceEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_AlphaReplaceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// a is the only attribute.
			CT_AlphaReplaceEffect.Write(partManager, elementName, instance.A);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_AlphaReplaceEffect

		#region CT_BiLevelEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_BiLevelEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// thresh only, as for alphaBiLevel.
			CT_BiLevelEffect.Write(partManager, elementName, instance.Thresh);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_BiLevelEffect

		#region CT_BlurEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_BlurEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// grow and rad are written as attributes, and nothing follows.
			CT_BlurEffect.Write(partManager, elementName, instance.Grow, instance.Rad);
			
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_BlurEffect
		#region CT_ColorChangeEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_ColorChangeEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// useA is an attribute; clrFrom and clrTo follow as children in that order.
			CT_ColorChangeEffect.Write(partManager, elementName, instance.UseA);

			if (instance.ClrFrom != null)
				instance.ClrFrom.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrFrom");

			if (instance.ClrTo != null)
				instance.ClrTo.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrTo");

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_ColorChangeEffect

		#region CT_ColorReplaceEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_ColorReplaceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The replacement color comes from the group.
			writer.WriteStartElement(elementName, null);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_ColorReplaceEffect

		#region CT_DuotoneEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_DuotoneEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The duotone colors come from the group.
			writer.WriteStartElement(elementName, null);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_DuotoneEffect

		#region CT_FillOverlayEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_FillOverlayEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// blend is an attribute; the fill comes from the group.
			CT_FillOverlayEffect.Write(partManager, elementName, instance.Blend);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_FillOverlayEffect

		#region CT_GrayscaleEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_GrayscaleEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_GrayscaleEffect

		#region CT_HSLEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_HSLEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// hue, lum and sat are written as attributes in one call; there are no children.
			CT_HSLEffect.Write(partManager, elementName, instance.Hue, instance.Lum, instance.Sat);

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_HSLEffect

		#region CT_EffectReference


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_EffectReference instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// ref is the only attribute.
			CT_EffectReference.Write(partManager, elementName, instance.Ref);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_EffectReference

		#region CT_AlphaOutsetEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_AlphaOutsetEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// rad only.
			CT_AlphaOutsetEffect.Write(partManager, elementName, instance.Rad);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_AlphaOutsetEffect

		#region CT_BlendEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_BlendEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The blend attribute, then the cont child when set.
			CT_BlendEffect.Write(partManager, elementName, instance.Blend);

			if (instance.Cont != null)
				instance.Cont.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cont");

			writer.WriteEndElement();
		} 
		#endregion // Save


		#endregion // CT_BlendEffect


		#region CT_FillEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_FillEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The fill comes from the group.
			writer.WriteStartElement(elementName, null);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save


		#endregion // CT_FillEffect

		#region CT_GlowEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_GlowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The rad attribute, then the glow color from the group.
			CT_GlowEffect.Write(partManager, elementName, instance.Rad);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_GlowEffect

		#region CT_InnerShadowEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_InnerShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// blurRad, dir and dist attributes, then the shadow color from the group.
			CT_InnerShadowEffect.Write(partManager, elementName, instance.BlurRad, instance.Dir, instance.Dist);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_InnerShadowEffect


		#region CT_OuterShadowEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_OuterShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Nine attributes in one call, then the shadow color from the group.
			CT_OuterShadowEffect.Write(partManager, elementName, instance.Algn, instance.BlurRad, instance.Dir, instance.Dist, instance.Kx, instance.Ky, instance.RotWithShape, instance.Sx, instance.Sy);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_OuterShadowEffect

		#region CT_PresetShadowEffect

		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_PresetShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// dir, dist and prst attributes, then the color from the group.
			CT_PresetShadowEffect.Write(partManager, elementName, instance.Dir, instance.Dist, instance.Prst);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_PresetShadowEffect

		#region CT_ReflectionEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_ReflectionEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Fourteen attributes and no children.
			CT_ReflectionEffect.Write(partManager, elementName, instance.Algn, instance.BlurRad, instance.Dir, instance.Dist, instance.EndA, instance.EndPos, instance.FadeDir, instance.Kx, instance.Ky, instance.RotWithShape, instance.StA, instance.StPos, instance.Sx, instance.Sy);

			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_ReflectionEffect

		#region CT_RelativeOffsetEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_RelativeOffsetEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// tx and ty only.
			CT_RelativeOffsetEffect.Write(partManager, elementName, instance.Tx, instance.Ty);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_RelativeOffsetEffect

		#region CT_SoftEdgesEffect


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName">Tempate: http://purl.oclc.org/ooxml/drawingml/main/softEdge</param>
		public static void Save(this CT_SoftEdgesEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// rad only.
			CT_SoftEdgesEffect.Write(partManager, elementName, instance.Rad);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // CT_SoftEdgesEffect

		#endregion // Effects

		#region Linetype
		#region CT_DashStopList


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_DashStopList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Dash stops are written as ds children, only when the list holds any.
			writer.WriteStartElement(elementName, null);


			if (instance.Ds != null && instance.Ds.Count > 0)
			{
				foreach (CT_DashStop ds in instance.Ds)
					ds.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ds");
			}

			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_DashStopList

		#region CT_LineJoinRound


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_LineJoinRound instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_LineJoinRound

		#region CT_LineJoinBevel


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_LineJoinBevel instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_LineJoinBevel
		#endregion // Linetype

		#region LightRig
		#region CT_Camera


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_Camera instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// fov, zoom and prst attributes, then an optional rot child.
			CT_Camera.Write(partManager, elementName, instance.Fov, instance.Zoom, instance.Prst);

			if (instance.Rot != null)
				instance.Rot.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rot");

			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_Camera
		#region CT_LightRig


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_LightRig instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// dir and rig attributes, then an optional rot.
			CT_LightRig.Write(partManager, elementName, instance.Dir, instance.Rig);

			if (instance.Rot != null)
				instance.Rot.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rot");

			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_LightRig
		#region CT_Backdrop


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_Backdrop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// anchor, norm, up and extensions, in that order.
			writer.WriteStartElement(elementName, null);

			if (instance.Anchor != null)
				instance.Anchor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/anchor");

			if (instance.Norm != null)
				instance.Norm.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/norm");

			if (instance.Up != null)
				instance.Up.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/up");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_Backdrop
		#region CT_SphereCoords


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_SphereCoords instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// lat, lon and rev.
			CT_SphereCoords.Write(partManager, elementName, instance.Lat, instance.Lon, instance.Rev);
			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_SphereCoords
		#region CT_Point3D


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_Point3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// x, y and z.
			CT_Point3D.Write(partManager, elementName, instance.X, instance.Y, instance.Z);
			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_Point3D
		#region CT_Vector3D


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_Vector3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// dx, dy and dz.
			CT_Vector3D.Write(partManager, elementName, instance.Dx, instance.Dy, instance.Dz);
			writer.WriteEndElement();
		}


		#endregion // Save


		#endregion // CT_Vector3D


		#endregion // LightRig

		#region 3D

		#region CT_Bevel


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_Bevel instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// h, prst and w.
			CT_Bevel.Write(partManager, elementName, instance.H, instance.Prst, instance.W);
			writer.WriteEndElement();
		}


		#endregion // Save

		#endregion // CT_Bevel

		#endregion // 3D

		#region CT_Color_DML
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_Color_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Wrapper whose single color comes from the group.
			writer.WriteStartElement(elementName, null);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}
		#endregion // Save
		#endregion // CT_Color_DML

		#region PictureFormat


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_PictureFormat instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Val only; Write opens the element and the call below closes it.
			CT_PictureFormat.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		} 
		#endregion // Save

		#endregion // PictureFormat

		#region PictureStackUnit


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_PictureStackUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Val only, as for pictureFormat.
			CT_PictureStackUnit.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // PictureStackUnit

		#region CT_Marker


		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_Marker_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// When Val is set, the marker is stored in its boolean form and the method returns
			// before any child is written, so Symbol, Size and SpPr are ignored in that case.
			if (instance.Val != null)
			{
				CT_Marker_Chart.WriteBoolean(partManager, elementName, instance.Val.Value);

				writer.WriteEndElement();
				return;
			}

			// Otherwise the full marker is written: symbol, size and spPr.
			writer.WriteStartElement(elementName, null);

			if (instance.Symbol != null)
				instance.Symbol.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/symbol");

			if (instance.Size != null)
				instance.Size.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/size");

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}
		#endregion // Save

        #region CT_MarkerStyle
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_MarkerStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_MarkerStyle.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        } 
        #endregion // Save
        #endregion // CT_MarkerStyle

        #region CT_MarkerSize
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_MarkerSize instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_MarkerSize.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        } 
        #endregion // Save
        #endregion // CT_MarkerSize

        #endregion // CT_Marker
        #region CT_DLbl


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_DLbl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Single label override: idx, delete, the shared group and extensions.
            writer.WriteStartElement(elementName, null);

            if (instance.Idx != null)
                instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");

            if (instance.Delete != null)
                instance.Delete.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/delete", "c");

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            // Extensions are written only when present, each saved with typeof(CT_DLbl) as
            // context, as CT_DLbls.Save does with its own type.
            if (instance.ExtLst != null && instance.ExtLst.Count > 0)
            {
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/extLst", "c");

                foreach (CT_Extension ext in instance.ExtLst)
                    ext.Save(partManager, saveManager, writer, typeof(CT_DLbl));

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_DLbl

        #region CT_NumFmt_Chart
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_NumFmt_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // formatCode and sourceLinked as attributes.
            CT_NumFmt_Chart.Write(partManager, elementName, instance.FormatCode, instance.SourceLinked);
            writer.WriteEndElement();
        }
        #endregion // CT_NumFmt_Chart

        #region CT_TextBody_DML

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_TextBody_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Text body: bodyPr, lstStyle, then each paragraph.
			writer.WriteStartElement(elementName, null);

			if (instance.BodyPr != null)
				instance.BodyPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bodyPr");

			if (instance.LstStyle != null)
				instance.LstStyle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lstStyle");

			// Paragraphs keep list order, one p element each.
			if (instance.P != null)
			{
				foreach (CT_TextParagraph_DML para in instance.P)
					para.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/p");
			}
				
			writer.WriteEndElement();
					 
		} 
		#endregion // Save

		#endregion // CT_TextBody_DML
        
        #region CT_DLblPos


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_DLblPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only; Write opens the element and the call below closes it.
            CT_DLblPos.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        } 


        #endregion // Save


        #endregion // CT_DLblPos

        #region CT_ChartLines


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_ChartLines instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Lines element whose only content is spPr.
            writer.WriteStartElement(elementName, null);

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            writer.WriteEndElement();
        }


        #endregion // Save
        #endregion // CT_ChartLines

        #region CT_TextListStyle_DML

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_TextListStyle_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// defPPr, the nine level properties lvl1pPr to lvl9pPr in order, then extensions.
			writer.WriteStartElement(elementName, null);

			if (instance.DefPPr != null)
				instance.DefPPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/defPPr");

			if (instance.Lvl1pPr != null)
				instance.Lvl1pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl1pPr");

			if (instance.Lvl2pPr != null)
				instance.Lvl2pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl2pPr");

			if (instance.Lvl3pPr != null)
				instance.Lvl3pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl3pPr");

			if (instance.Lvl4pPr != null)
				instance.Lvl4pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl4pPr");

			if (instance.Lvl5pPr != null)
				instance.Lvl5pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl5pPr");

			if (instance.Lvl6pPr != null)
				instance.Lvl6pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl6pPr");

			if (instance.Lvl7pPr != null)
				instance.Lvl7pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl7pPr");

			if (instance.Lvl8pPr != null)
				instance.Lvl8pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl8pPr");

			if (instance.Lvl9pPr != null)
				instance.Lvl9pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl9pPr");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		#endregion // Save

		#endregion // CT_TextListStyle_DML

		#region CT_TextParagraph_DML
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextParagraph_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// pPr, the runs, then endParaRPr.
			writer.WriteStartElement(elementName, null);

			if (instance.PPr != null)
				instance.PPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pPr");

			// Runs are written in list order between pPr and endParaRPr.
			if (instance.Runs != null)
				foreach (var run in instance.Runs)
					run.Save(partManager, saveManager, writer, null);

			// endParaRPr follows the runs, as the schema orders a paragraph's children.
			if (instance.EndParaRPr != null)
				instance.EndParaRPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/endParaRPr");

			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextParagraph_DML

		#region CT_PresetTextShape

		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_PresetTextShape instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// prst attribute, then avLst.
			CT_PresetTextShape.Write(partManager, elementName, instance.Prst);


			// An avLst wrapper is written whenever the list exists, even an empty one, holding one
			// gd per guide.
			if (instance.AvLst != null)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/avLst", "a");

				foreach (CT_GeomGuide geomGuide in instance.AvLst)
					geomGuide.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gd");

				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_PresetTextShape

		#region CT_TextNoAutofit
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextNoAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextNoAutofit

		#region CT_TextNormalAutofit
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextNormalAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// fontScale and lnSpcReduction.
			CT_TextNormalAutofit.Write(partManager, elementName, instance.FontScale, instance.LnSpcReduction);

			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextNormalAutofit

		#region CT_TextShapeAutofit
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextShapeAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextShapeAutofit

		#region CT_FlatText
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_FlatText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// z only.
			CT_FlatText.Write(partManager, elementName, instance.Z);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_FlatText

		#region CT_TextSpacing
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextSpacing instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Holds spcPct or spcPts; each is tested and written when set.
			writer.WriteStartElement(elementName, null);

			if (instance.SpcPct != null)
				instance.SpcPct.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcPct");

			if (instance.SpcPts != null)
				instance.SpcPts.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcPts");

			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextSpacing

		#region CT_TextBulletColorFollowText
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextBulletColorFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextBulletColorFollowText

		#region CT_TextBulletSizeFollowText
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextBulletSizeFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextBulletSizeFollowText

		#region CT_TextBulletSizePercent
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextBulletSizePercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Val only.
			CT_TextBulletSizePercent.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextBulletSizePercent

		#region CT_TextBulletSizePoint
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextBulletSizePoint instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Val only.
			CT_TextBulletSizePoint.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextBulletSizePoint

		#region CT_TextBulletTypefaceFollowText
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextBulletTypefaceFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextBulletTypefaceFollowText

		#region CT_TextNoBullet
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextNoBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextNoBullet

		#region CT_TextAutonumberBullet
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextAutonumberBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// startAt and type.
			CT_TextAutonumberBullet.Write(partManager, elementName, instance.StartAt, instance.Type);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextAutonumberBullet	

		#region CT_TextCharBullet
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextCharBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// char only.
			CT_TextCharBullet.Write(partManager, elementName, instance.Char);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextCharBullet

		#region CT_TextBlipBullet
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextBlipBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The blip child, when set.
			writer.WriteStartElement(elementName, null);

			if (instance.Blip != null)
				instance.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");

			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextBlipBullet

		#region CT_TextTabStopList
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextTabStopList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Tabs are written only when the list has entries.
			writer.WriteStartElement(elementName, null);

			if (instance.Tab != null && instance.Tab.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/tabLst", "a");

				foreach (var tab in instance.Tab)
					tab.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tab");

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextTabStopList

		#region CT_TextSpacingPercent
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextSpacingPercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Val only.
			CT_TextSpacingPercent.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextSpacingPercent

		#region CT_TextSpacingPoint
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextSpacingPoint instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Val only.
			CT_TextSpacingPoint.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextSpacingPoint

		#region CT_TextTabStop
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextTabStop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// algn and pos.
			CT_TextTabStop.Write(partManager, elementName, instance.Algn, instance.Pos);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextTabStop

		#region CT_TextUnderlineLineFollowText
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextUnderlineLineFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextUnderlineLineFollowText

		#region CT_TextUnderlineFillFollowText
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextUnderlineFillFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Presence-only.
			writer.WriteStartElement(elementName, null);
			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextUnderlineFillFollowText

		#region CT_TextUnderlineFillGroupWrapper
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextUnderlineFillGroupWrapper instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// The fill comes from the group.
			writer.WriteStartElement(elementName, null);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextUnderlineFillGroupWrapper

		#region CT_TextParagraphProperties_DML
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextParagraphProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Eleven attributes in one call; the spacing, tabs, default run properties and groups
			// follow.
			CT_TextParagraphProperties_DML.Write(partManager, elementName, instance.Algn, instance.DefTabSz, instance.EaLnBrk, instance.FontAlgn, instance.HangingPunct, instance.Indent, instance.LatinLnBrk, instance.Lvl, instance.MarL, instance.MarR, instance.Rtl);

			if (instance.LnSpc != null)
				instance.LnSpc.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lnSpc");

			if (instance.SpcBef != null)
				instance.SpcBef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcBef");

			if (instance.SpcAft != null)
				instance.SpcAft.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcAft");

			// tabLst is written inline, only when it is non-empty.
			if (instance.TabLst != null && instance.TabLst.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/tabLst", "a");

				foreach (var tab in instance.TabLst)
					tab.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tab");

				writer.WriteEndElement();
			}

			// DefRPr is saved only when it is a CT_TextCharacterProperties_DML; an object of any
			// other type is skipped without error.
			var defRPr = instance.DefRPr as CT_TextCharacterProperties_DML;
			if (defRPr != null)
				defRPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/defRPr");

			// The four groups follow in numbered order after defRPr.
			if (instance.Group1 != null)
				instance.Group1.Save(partManager, saveManager, writer, null);

			if (instance.Group2 != null)
				instance.Group2.Save(partManager, saveManager, writer, null);

			if (instance.Group3 != null)
				instance.Group3.Save(partManager, saveManager, writer, null);

			if (instance.Group4 != null)
				instance.Group4.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextParagraphProperties_DML

		#region CT_TextLineBreak
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextLineBreak instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// rPr only, when set.
			writer.WriteStartElement(elementName, null);

			if (instance.RPr != null)
				instance.RPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rPr");

			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextLineBreak

		#region CT_TextField
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this CT_TextField instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// type and id attributes, then rPr, pPr and the text.
			CT_TextField.Write(partManager, elementName, instance.Type, instance.Id);

			if (instance.RPr != null)
				instance.RPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rPr");

			if (instance.PPr != null)
				instance.PPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pPr");

			// t is written as element text with the a prefix.
			if (instance.T != null)
				instance.T.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/t", "a");

			writer.WriteEndElement();
		} 
		#endregion // Save
		#endregion // CT_TextField

        #region CT_TrendlineType


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_TrendlineType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_TrendlineType.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_TrendlineType

        #region CT_Period


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Period instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_Period.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_Period

        #region CT_TrendlineLbl


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_TrendlineLbl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // layout, tx, numFmt, spPr and txPr.
            writer.WriteStartElement(elementName, null);

            if(instance.Layout != null)
                instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

            if (instance.Tx != null)
                instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");

            if (instance.NumFmt != null)
                instance.NumFmt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numFmt");

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (instance.TxPr != null)
                instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_TrendlineLbl

        #region CT_ErrDir


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_ErrDir instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_ErrDir.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_ErrDir

        #region CT_ErrBarType


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_ErrBarType instance, XmlPartManagerBase partManager, 
            WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_ErrBarType.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_ErrBarType

        #region CT_ErrValType


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_ErrValType instance, XmlPartManagerBase partManager, 
            WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_ErrValType.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_ErrValType


        #region Data Sources
        #region CT_NumRef


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_NumRef instance, XmlPartManagerBase partManager, 
            WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName) 
        {
            // f, then numCache.
            writer.WriteStartElement(elementName, null);

            if (instance.F != null)
                instance.F.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/f", "c");

            if (instance.NumCache != null)
                instance.NumCache.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numCache");

            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_NumRef

        #region CT_NumVal


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_NumVal instance, XmlPartManagerBase partManager, 
            WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName) 
        {
            // Opens the point with its index; the value follows as v.
            CT_NumVal.Write(partManager, elementName, null, instance.Idx);

            // A point without a value keeps only its index.
            if (instance.V != null)
            {
                instance.V.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/v", "c");
            }

            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_NumVal

        #region CT_NumData


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_NumData instance, XmlPartManagerBase partManager, 
            WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName) 
        {
            // formatCode, ptCount, then the points.
            writer.WriteStartElement(elementName, null);


            if (instance.FormatCode != null)
                instance.FormatCode.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/formatCode", "c");

            // ptCount is taken from the stored PtCount, not counted from the list as in
            // CT_StrData.Save; a cache with PtCount set but Pt empty writes the count alone.
            if (instance.PtCount != null)
                instance.PtCount.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ptCount", "c");

            if (instance.Pt != null && instance.Pt.Count > 0)
            {
                foreach (CT_NumVal val in instance.Pt)
                    val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pt");
            }


            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_NumData

        #region CT_MultiLvlStrRef


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_MultiLvlStrRef instance, XmlPartManagerBase partManager, 
            WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName) 
        {
            // f, then multiLvlStrCache.
            writer.WriteStartElement(elementName, null);

            if (instance.F != null)
                instance.F.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/f", "c");

            if (instance.MultiLvlStrCache != null)
                instance.MultiLvlStrCache.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/multiLvlStrCache");

            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_MultiLvlStrRef

        #region CT_MultiLvlStrData


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_MultiLvlStrData instance, XmlPartManagerBase partManager, 
            WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName) 
        {
            // ptCount, then each level.
            writer.WriteStartElement(elementName, null);

            if (instance.PtCount != null)
                instance.PtCount.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ptCount", "c");

            if (instance.Lvl != null && instance.Lvl.Count > 0)
            {
                foreach (CT_Lvl lvl in instance.Lvl)
                    lvl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lvl");
            }


            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_MultiLvlStrData

        #region CT_Lvl


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Lvl instance, XmlPartManagerBase partManager, 
            WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName) 
        {
            // Each level lists its points in list order.
            writer.WriteStartElement(elementName, null);

            if (instance.Pt != null)
            {
                for (int i = 0; i < instance.Pt.Count; i++)
                {
                    var pt = instance.Pt[i];
                    pt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pt");
                }
            }

            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_Lvl
        #endregion // Data Sources

        #region CT_Scaling


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Scaling instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // logBase, orientation, max and min, in that order.
            writer.WriteStartElement(elementName, null);

            if (instance.LogBase != null)
                instance.LogBase.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/logBase");

            if (instance.Orientation != null)
                instance.Orientation.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/orientation");

            // max comes before min, each with a null prefix argument.
            if (instance.Max != null)
                instance.Max.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/max", null);

            if (instance.Min != null)
                instance.Min.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/min", null);


            writer.WriteEndElement();
        }


        #endregion // Save
        #endregion // CT_Scaling

        #region CT_LogBase


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_LogBase instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_LogBase.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_LogBase

        #region CT_Orientation


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Orientation instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_Orientation.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        #endregion // Save

        #endregion // CT_Orientation

        #region CT_AxPos


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_AxPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_AxPos.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        #endregion // Save

        #endregion // CT_AxPos

        #region CT_Title


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Title instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // tx, layout, overlay, spPr and txPr.
            writer.WriteStartElement(elementName, null);

            if (instance.Tx != null)
                instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");

            if (instance.Layout != null)
                instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

            // overlay is a flag element with the c prefix.
            if (instance.Overlay != null)
                instance.Overlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/overlay", "c");

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (instance.TxPr != null)
                instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");


            writer.WriteEndElement();
        }


        #endregion // Save


        #endregion // CT_Title

        #region CT_TickMark


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_TickMark instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_TickMark.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }


        #endregion // Save
        #endregion // CT_TickMark

        #region CT_TickLblPos



        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_TickLblPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_TickLblPos.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }


        #endregion // Save
        #endregion // CT_TickLblPos

        #region CT_Crosses


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Crosses instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_Crosses.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }


        #endregion // Save
        #endregion // CT_Crosses

        #region CT_Grouping
        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_Grouping instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_Grouping.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        #endregion // Save


        #endregion // CT_Grouping
        #region CT_BandFmts


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_BandFmts instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // A null or empty list writes nothing at all, not even the wrapper, and the wrapper
            // name is fixed rather than taken from elementName.
            if (instance.BandFmt != null && instance.BandFmt.Count > 0)
            {
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/bandFmts", "c");

                foreach (var bandFmt in instance.BandFmt)
                    bandFmt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bandFmt");

                writer.WriteEndElement();
            }
        }

        #endregion // Save

        #endregion // CT_BandFmts

        #region CT_BandFmt

        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_BandFmt instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // idx, then spPr.
            writer.WriteStartElement(elementName, null);

            if (instance.Idx != null)
                instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");


            writer.WriteEndElement();
        }


        #endregion // Save

        #endregion // CT_BandFmt

        #region CT_TimeUnit


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_TimeUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val only.
            CT_TimeUnit.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        #endregion // Save

        #endregion // CT_TimeUnit

        #region CT_ExtensionList


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_ExtensionList instance, XmlPartManagerBase partManager, 
            WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/chart/extLst") 
        {
            // As an extension method, this can be called on a null instance without an exception
            // at the call; the check turns a null, listless or empty extension list into no
            // output.
            if (instance == null || instance.List == null || instance.List.Count == 0)
                return;

            // Hands off to the List<CT_Extension> overload, which writes the extLst wrapper.
            instance.List.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");
        }

		#region System.Collections.Generic.List<CT_Extension>
		#region Save
		/// <summary>
		/// 
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
		/// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
		/// <param name="elementName"></param>
		public static void Save(this System.Collections.Generic.List<CT_Extension> instance, 
            XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/chart/extLst")
		{
			// Nothing, not even an empty wrapper, is written for a null or empty list.
			if (instance == null || instance.Count == 0)
				return;

			// The wrapper uses the fixed chart extLst name with the c prefix.
			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/extLst", "c");

			// Each extension gets a null element name.
			foreach (CT_Extension ext in instance)
				ext.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // Save
		#endregion // System.Collections.Generic.List<CT_Extension>

		#endregion // Save


		#endregion // CT_ExtensionList


        #region Chart2012
        #region CT_SeriesDataLabelsRange


        #region Save
        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance.</param>
        /// <param name="elementName"></param>
        public static void Save(this CT_SeriesDataLabelsRange instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://schemas.microsoft.com/office/drawing/2012/chart/datalabelsRange") 
        {
            // Opened with the c15 prefix of the 2012 chart extension namespace.
            writer.WriteStartElement(elementName, "c15");
            // The formula is written only when it is non-empty; a null or empty F leaves an empty
            // element.
            if (!string.IsNullOrEmpty(instance.F))
                instance.F.WriteValue(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chart/f", "c15");
            writer.WriteEndElement();
        } 
        #endregion // Save


        #endregion // CT_SeriesDataLabelsRange
        #endregion // Chart2012
    }
}
