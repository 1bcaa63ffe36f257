/*
 * Converts conditional-format thresholds between parsed XLSX wrapper data and the object model,
 * and writes them back out as cfvo and color elements. On load, cfvo wrappers become
 * ConditionValue entries, and icon criteria get their comparison and icon. A whole icon-set
 * collection is rebuilt and swapped in with one SetItems call. On save, WriteCfvoElement chooses
 * between the 2009 x14 form, where a value goes into a child formula element, and the base form,
 * where the value is an attribute. WriteColorElement writes a CT_Color element from a resolved
 * color, and each writer closes the element it opened with WriteEndElement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    #region IconCriterionExtensions Class

    internal static class IconCriterionExtensions
    {
        #region InitializeFrom

        /// <summary>
        /// Fills one icon criterion from a parsed icon-criterion entry and its cfvo. The value and
        /// comparison come from the cfvo, and the icon is picked by the entry's Id from the icons
        /// of the set that the entry names.
        /// </summary>
        public static void InitializeFrom(this IconCriterion instance, IconCriterionWrapper criterion, CfvoWrapper value)
        {
            Worksheet ws = instance.Owner.Worksheet;
            // The owner's worksheet is passed along so that a non-numeric value can be parsed as a
            // formula in that sheet's reference mode.
            ConditionValueExtensions.InitializeFromWrapper(instance.InternalConditionValue, value, ws);

            // A gte flag in the cfvo gives a >= threshold; without it, the comparison is strict >.
            instance.Comparison = value.GreaterOrEqual ? ThresholdComparison.GreaterEqual : ThresholdComparison.Greater;

            FormatConditionIconSet iconSet = Utilities.ToFormatConditionIconSet(criterion.IconSet);
            FormatConditionIcon[] icons = Excel.ConditionalFormatting.IconSetConditionalFormat.GetIcons(iconSet, false);

            int index = criterion.Id;
            // An out-of-range id is pulled to the nearest end: with three icons, Id 5 becomes 2
            // and Id -1 becomes 0.
            if (index < 0 || index >= icons.Length)
            {
                // Clamp if the id is out of range.
                index = Math.Min(index, icons.Length - 1);
                index = Math.Max(index, 0);
            }

            instance.Icon = icons[index];
        }

        #endregion // InitializeFrom
    }

    #endregion // IconCriterionExtensions Class

    #region IconSetCriterionCollectionExtensions Class

    internal static class IconSetCriterionCollectionExtensions
    {
        #region InitializeFromWrapper

        /// <summary>
        /// Rebuilds the whole collection from cfvo entries in order. Entry i gets the i-th icon of
        /// the owner's current icon set, its comparison and its value, and the finished array
        /// replaces the items in one SetItems call. The values must not outnumber the icons the set
        /// returns, since icons[i] is indexed directly.
        /// </summary>
        public static void InitializeFromWrapper(this IconSetCriterionCollection instance, IList<CfvoWrapper> values, Worksheet ws)
        {
            IconCriterion[] criteria = new IconCriterion[values.Count];

            // The icons follow the owner's icon set, not anything carried in the cfvo entries.
            FormatConditionIconSet iconSet = instance.Owner.IconSet;

            FormatConditionIcon[] icons = IconSetConditionalFormat.GetIcons(iconSet, false);
            for (int i = 0, count = values.Count; i < count; i++)
            {
                CfvoWrapper value = values[i];

                IconCriterion criterion = new IconCriterion(instance, i, iconSet, icons[i]);
                criterion.Comparison = value.GreaterOrEqual ? ThresholdComparison.GreaterEqual : ThresholdComparison.Greater;

                ConditionValue internalValue = criterion.InternalConditionValue;
                ConditionValueExtensions.InitializeFromWrapper(internalValue, value, ws);

                criteria[i] = criterion;
            }

            instance.SetItems(criteria);
        }
        
        #endregion InitializeFromWrapper
    }

    #endregion // IconSetCriterionCollectionExtensions Class

    #region ConditionValueExtensions Class

    internal static class ConditionValueExtensions
    {
        #region Public Methods

        /// <summary>
        /// Sets this value from a cfvo entry. The worksheet supplies the cell reference mode when a
        /// non-formula value isn't numeric and is tried as a formula.
        /// </summary>
        public static void InitializeFromWrapper(this ConditionValue instance, CfvoWrapper value, Worksheet ws)
        {
            Workbook workbook = ws != null ? ws.Workbook : null;

            FormatConditionValueType valueType = EnumConverter.ToFormatConditionValueType(value.Type);
            if (false == String.IsNullOrEmpty(value.Value))
            {
                string str = null;

                switch (valueType)
                {
                    case FormatConditionValueType.Formula:
                        {
                            // The formula value (if value type == formula) doesn't include an initial '='
                            // so prepend one
                            str = ConditionFactory_XLSX.PrependEqualsSign(value.Value);
                            instance.SetFormula(str, null, FormatConditionValueType.Formula);
                            break;
                        }
                    default:
                        {
                            double? d;
                            int? num;
                            // When numeric parsing succeeds, an int result is preferred over a
                            // double result.
                            if (ConditionValue.TryParseNumericValue(value.Value, out num, out d))
                            {
                                if (num.HasValue)
                                {
                                    instance.ValueInternal = new ConditionValueInfo(num.Value, valueType);
                                }
                                else if (d.HasValue)
                                {
                                    instance.ValueInternal = new ConditionValueInfo(d.Value, valueType);
                                }
                            }
                            else
                            {
                                // If the value is not numeric, treat it as a formula when it parses as one.
                                str = ConditionFactory_XLSX.PrependEqualsSign(value.Value);

                                Formula formula;
                                // If the text parses neither as a number nor as a formula, the
                                // value is left unchanged.
                                if (Formula.TryParse(str, ws.CellReferenceMode, out formula))
                                    instance.SetFormulaInternal(formula as SingleTargetFormula, valueType);

                            }
                            break;
                        }
                }
            }
            else
            {
                // An empty or missing value stores NaN. WriteCfvoElement checks for NaN with
                // Double.IsNaN to decide whether to write a formula in place of a number.
                instance.ValueInternal = new ConditionValueInfo(double.NaN, valueType);
            }
        }

        #region WriteCfvoElement

        /// <summary>
        /// Writes one cfvo element for this value and closes it. A null greaterOrEqual is written
        /// as true, and isX14 chooses the 2009 form or the base form.
        /// </summary>
        public static void WriteCfvoElement(this ConditionValue instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer,  Worksheet ws, bool isX14, bool? greaterOrEqual = null )
        {
            FormatConditionValueType valType = instance.ValueType;
            // The base form gets LowestValue and HighestValue in place of the automatic minimum
            // and maximum types, so only the x14 form carries the automatic types.
            if ( !isX14 && valType == FormatConditionValueType.AutomaticMinimum )
            {
                valType = FormatConditionValueType.LowestValue;
            }
            else if ( !isX14 && valType == FormatConditionValueType.AutomaticMaximum )
            {
                valType = FormatConditionValueType.HighestValue;
            }

            ST_CfvoType cfvoType = EnumConverter.FromFormatConditionValueType( valType );

            // write the cfvo element 
            
            // per MS docs, CT_ConditionalFormattingVal (which is used by x14's cfv0 element) does *not* allow/include an Osel_xm attribute, but does always include gte

            greaterOrEqual = !greaterOrEqual.HasValue ? true : greaterOrEqual;
            string value = null;

            if ( isX14 )
            {
                // In the x14 form the cfvo itself carries only its type and gte flag; any value
                // follows as a child formula element.
                NamespaceDefinitions.SpreadsheetML2009Main.WriteCfvoElement( partManager, cfvoType, (bool)greaterOrEqual );

                switch ( instance.ValueType )
                {
                    // these types do not use the value
                    case FormatConditionValueType.LowestValue:
                    case FormatConditionValueType.HighestValue:
                    case FormatConditionValueType.AutomaticMinimum:
                    case FormatConditionValueType.AutomaticMaximum: 
                        value = null;
                        break;
                    // For a number, percentage or percentile, a NaN value with a formula set means
                    // the threshold is formula-driven, so the formula text is written. Otherwise
                    // the number is written as invariant text.
                    case FormatConditionValueType.Number:
                    case FormatConditionValueType.Percentage:
                    case FormatConditionValueType.Percentile:
                        // must use the formula if the value hasn't been set
                        if ( instance.Formula != null && Double.IsNaN( instance.Value ) )
                        {
                            value = saveManager.GetSerializableFormula( instance.Formula );
                        }
                        else
                        {
                            value = ConditionalFormattingSerializer.DoubleToStringInvariant( instance.Value );
                        }
                        break;
                    case FormatConditionValueType.Formula:
                        value = saveManager.GetSerializableFormula( instance.Formula );
                        break;
                    default:
                        break;
                }

                // Types that take no value, and formulas that serialize to empty text, leave the
                // cfvo without a formula child.
                if ( !String.IsNullOrEmpty( value ) )
                {
                    // <formula />
                    NamespaceDefinitions.Excel2006Main.WriteFElement( partManager, value );
                    writer.WriteEndElement( ); // </f>
                }
            }
            else
            {
                // The base form passes the value to the helper as an attribute; it stays null for
                // the lowest, highest and automatic types.
                switch ( instance.ValueType )
                {
                    // for X14, Excel shows <xm:f...>value</xm:f> whereas the others get a val="value" 
                    case FormatConditionValueType.Formula:
                        value = saveManager.GetSerializableFormula( instance.Formula );
                        break;
                    case FormatConditionValueType.Number:
                    case FormatConditionValueType.Percentage:
                    case FormatConditionValueType.Percentile:
                        // must use the formula if the value hasn't been set
                        if ( instance.Formula != null && Double.IsNaN( instance.Value ) )
                        {
                            value = saveManager.GetSerializableFormula( instance.Formula );
                        }
                        else
                        {
                            value = ConditionalFormattingSerializer.DoubleToStringInvariant( instance.Value );
                        }
                        break;
                    case FormatConditionValueType.LowestValue:
                    case FormatConditionValueType.HighestValue:
                    case FormatConditionValueType.AutomaticMinimum:
                    case FormatConditionValueType.AutomaticMaximum:
                        // these types do not use the value
                        break;
                    default:
                        break;
                }

                NamespaceDefinitions.SpreadsheetMLMain.WriteCfvoElement( partManager, cfvoType, value, (bool)greaterOrEqual );
            }

            // Closes the cfvo opened by either namespace helper, after any formula child has
            // already been closed.
            writer.WriteEndElement( ); // </cfvo>
        }

        #endregion WriteCfvoElement

        #endregion Public Methods
    }

    #endregion // ConditionValueExtensions Class

    #region ColorInfoExtensions Class

    internal static class ColorInfoExtensions
    {
        #region Public Methods

        /// <summary>
        /// Resolves the stored color through the load manager of the conditional format being read.
        /// </summary>
        public static WorkbookColorInfo ToWorkbookColorInfo(this ColorInfo instance, ConditionalFormatInfo cfi)
        {
            return instance.ResolveColorInfo(cfi.LoadManager);
        }

        #region WriteColorElement

        /// <summary>
        /// Writes a CT_Color element named elementName, or nothing when colorInfo is null. Only one
        /// source is written, checked in this order: automatic, explicit color as ARGB hex, theme
        /// index, then the color resolved against the workbook. The tint is always passed and
        /// defaults to 0 when unset.
        /// </summary>
        public static void WriteColorElement(this WorkbookColorInfo colorInfo, XmlPartManagerBase partManager, XmlWriteManager writer, Worksheet ws, string elementName )
        {
            if ( colorInfo == null )
                return;

            bool? automatic = null;
            ST_UnsignedIntHex? rgb = null;
            uint? theme = null;

            double tint = colorInfo.Tint == null ? 0.0 : (double)colorInfo.Tint;

            if ( colorInfo.IsAutomatic )
            {
                automatic = true;
            }
            else if ( colorInfo.Color != null )
            {
                // worth noting: having had .RGBA = 4278190080, colorInfo.Color is 0,0,0,0 (or Color.Empty) -- RGBA's internal value includes transparency
                rgb = ST_UnsignedIntHex.Parse( RGBToHexString( (System.Drawing.Color)colorInfo.Color ) );
            }
            else if ( colorInfo.ThemeColorType != null )
            {
                // The theme attribute is the numeric value of the ThemeColorType enum.
                theme = (uint)colorInfo.ThemeColorType;
            }
            else
            {
                // fall back to the color resolved against the workbook
                rgb = ST_UnsignedIntHex.Parse( RGBToHexString( colorInfo.GetResolvedColor( ws.Workbook ) ) );
            }

            NamespaceDefinitions.SpreadsheetMLMain.WriteCT_ColorElement( partManager, elementName, automatic, null, rgb, theme, tint );
            writer.WriteEndElement( ); // </elementName>
        }

        #endregion WriteColorElement

        private static string RGBToHexString( System.Drawing.Color color )
        {
            return RGBToHexString( color.A, color.R, color.G, color.B );
        }

        /// <summary>
        /// Formats the color as eight uppercase hex digits in alpha, red, green, blue order; for
        /// example, A=255, R=16, G=32, B=0 gives "FF102000".
        /// </summary>
        private static string RGBToHexString( byte a, byte r, byte g, byte b )
        {
            StringBuilder sb = new StringBuilder( );
            sb.Append( a.ToString( "X2" ) );
            sb.Append( r.ToString( "X2" ) );
            sb.Append( g.ToString( "X2" ) );
            sb.Append( b.ToString( "X2" ) );
            return sb.ToString( );
        }
        #endregion Public Methods
    }

    #endregion // ColorInfoExtensions Class
}
