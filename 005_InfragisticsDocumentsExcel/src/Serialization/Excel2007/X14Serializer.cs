using System;
using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.Excel.ConditionalFormatting;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Manages write the Excel 2010 x14 conditional formatting.
    /// </summary>
    internal static class X14Serializer
    {
        #region Methods

        #region WriteCfRuleElement dispatchers

        /// <summary>
        /// Dispatches on the condition type to the matching overload; types with no case here write
        /// nothing.
        /// </summary>
        public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, ConditionX14Wrapper wrapper )
        {
            ConditionBase cf = wrapper.Condition;

            String id = wrapper.Id;
            Boolean hasNonX14Content = wrapper.HasNonX14Content;

            switch ( cf.ConditionType )
            {
                case FormatConditionType.CellValue:
                    X14Serializer.WriteCfRuleElement( partManager, saveManager, writer, cf as OperatorConditionalFormat, id );
                    break;
                case FormatConditionType.Expression:
                    X14Serializer.WriteCfRuleElement( partManager, saveManager, writer, cf as FormulaConditionalFormat, id );
                    break;
                case FormatConditionType.ColorScale:
                    X14Serializer.WriteCfRuleElement( partManager, saveManager, writer, cf as ColorScaleConditionalFormat, id );
                    break;
                case FormatConditionType.DataBar:
                    // Only the data bar overload takes the wrapper's non-x14 flag; the other
                    // overloads use their own local value of false.
                    X14Serializer.WriteCfRuleElement( partManager, saveManager, writer, cf as DataBarConditionalFormat, id, hasNonX14Content );
                    break;
                case FormatConditionType.IconSets:
                    X14Serializer.WriteCfRuleElement( partManager, saveManager, writer, cf as IconSetConditionalFormat, id );
                    break;
                default:
                    break;
            }
        }

        #endregion WriteCfRuleElement dispatchers

        #region Individuals by condition type

        #region WriteCfRuleElement for ColorScaleConditionalFormat

        public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, ColorScaleConditionalFormat condition, string id )
        {
            ST_CfType cft = ST_CfType.colorScale;

            // Always false here, so priority is always the condition's own and stopIfTrue is
            // always false.
            bool hasNonX14Content = false;

            // no priority -- required for X14-only, optional for CFComHdr
            int priority = hasNonX14Content ? 0 : condition.Priority;

            // no stopIfTrue -- required for X14-only, optional for CFComHdr
            bool stopIfTrue = hasNonX14Content && condition.StopIfTrue;

            Formula formula = condition.Formula;

            // no operator is written for this rule type
            NamespaceDefinitions.SpreadsheetML2009Main.WriteCfRuleElement( partManager, id, cft, priority, stopIfTrue, null, formula != null );

            if ( formula != null )
            {
                // write formula, if any
                ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, formula );
            }

            // write the two or three cfvo and color child elements
            NamespaceDefinitions.SpreadsheetML2009Main.WriteColorScaleElement( partManager );

            // Thresholds are written in min, mid, max order; the mid one only for three-color
            // scales, so the cfvo count matches the color count written below.
            ConditionValue threshold = condition.MinimumThreshold.InternalConditionValue;
            threshold.WriteCfvoElement( partManager, saveManager, writer, condition.Worksheet, true );

            if ( condition.ColorScaleType == ColorScaleType.ThreeColor )
            {
                threshold = condition.MidpointThreshold.InternalConditionValue;
                threshold.WriteCfvoElement( partManager, saveManager, writer, condition.Worksheet, true );
            }

            threshold = condition.MaximumThreshold.InternalConditionValue;
            threshold.WriteCfvoElement( partManager, saveManager, writer, condition.Worksheet, true );

            // write the color element(s)

            Worksheet ws = condition.Worksheet;

            // Colors follow the same order and count as the cfvo elements above, which pairs each
            // color with its threshold.
            WorkbookColorInfo color = condition.MinimumThreshold.FormatColorResolved;
            color.WriteColorElement( partManager, writer, ws, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/color" );
            
            if ( condition.ColorScaleType == ColorScaleType.ThreeColor )
            {
                color = condition.MidpointThreshold.FormatColorResolved;
                color.WriteColorElement( partManager, writer, ws, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/color" );
            }

            color = condition.MaximumThreshold.FormatColorResolved;
            color.WriteColorElement( partManager, writer, ws, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/color" );

            // Closes the colorScale element, which the WriteColorScaleElement call leaves open.
            writer.WriteEndElement( ); // </colorScale>
            writer.WriteEndElement( ); // </cfRule>
        }

        #endregion WriteCfRuleElement for ColorScaleConditionalFormat

        #region WriteCfRuleElement for DataBarConditionalFormat

        /// <summary>
        /// When the rule was already written as non-x14 content, priority is written as 0 and
        /// stopIfTrue is taken from the condition.
        /// </summary>
        public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, DataBarConditionalFormat condition, string id, bool hasNonX14Content )
        {
            ST_CfType cft = ST_CfType.dataBar;

            // if we already wrote the CFCommon (that is, non-x14 content), don't 
            // write a priority or stopIfTrue
            int priority = hasNonX14Content ? 0 : condition.Priority;
            bool stopIfTrue = hasNonX14Content && condition.StopIfTrue;

            Formula formula = condition.Formula;

            NamespaceDefinitions.SpreadsheetML2009Main.WriteCfRuleElement( partManager, id, cft, priority, stopIfTrue, null, formula != null );

            if ( formula != null )
            {
                // write formula, if any
                ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, formula );
            }

            // databar attributes
            bool gradient = condition.BarFillType == DataBarFillType.Gradient;
            ST_DataBarDirection barDirection = EnumConverter.FromDataBarDirection( condition.Direction );
            bool negativeBarColorSameAsPositive = condition.NegativeBarFormat.BarColorType == DataBarNegativeBarColorType.SameAsPositive;
            bool negativeBarBorderColorSameAsPositive = condition.NegativeBarFormat.BarBorderColorType == DataBarNegativeBarColorType.SameAsPositive;
            ST_DataBarAxisPosition axisPosition = EnumConverter.FromDataBarAxisPosition( condition.AxisPosition );

            // The fill percentages are cast straight to uint; a negative value does not fail here
            // but wraps around.
            NamespaceDefinitions.SpreadsheetML2009Main.WriteDatabarElement(
                partManager,
                (uint)condition.FillPercentMin,
                (uint)condition.FillPercentMax,
                condition.ShowValue,
                condition.ShowBorder,
                gradient,
                barDirection,
                negativeBarColorSameAsPositive,
                negativeBarBorderColorSameAsPositive,
                axisPosition );
          
            // the two cfvo subelements
            condition.MinPoint.WriteCfvoElement( partManager, saveManager, writer, condition.Worksheet, true );
            // Min and max cfvo come before any color element; the colors follow in border,
            // negative fill, negative border, axis order.
            condition.MaxPoint.WriteCfvoElement( partManager, saveManager, writer, condition.Worksheet, true );

            // now the possible color elements

            if ( condition.ShowBorder )
            {
                condition.BarBorderColorResolved.WriteColorElement( partManager, writer, condition.Worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/borderColor" );
            }
            // Negative colors are written only when user specified; a "same as positive" value is
            // carried by the attribute flags instead.
            if ( condition.NegativeBarFormat.BarColorType == DataBarNegativeBarColorType.Color )
            {
                condition.NegativeBarFormat.BarColorResolved.WriteColorElement( partManager, writer, condition.Worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeFillColor" );
            }
            if ( condition.NegativeBarFormat.BarBorderColorType == DataBarNegativeBarColorType.Color )
            {
                condition.NegativeBarFormat.BarBorderColorResolved.WriteColorElement( partManager, writer, condition.Worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeBorderColor" );
            }
            // No axis color element is written when AxisColor is null.
            if ( condition.AxisColor != null )
            {
                condition.AxisColor.WriteColorElement( partManager, writer, condition.Worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/axisColor" );
            }

            writer.WriteEndElement( ); // </dataBar>
            writer.WriteEndElement( ); // </cfRule>
        }

        #endregion WriteCfRuleElement for DataBarConditionalFormat

        #region WriteCfRuleElement for IconSetConditionalFormat

        public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, IconSetConditionalFormat condition, string id )
        {
            ST_CfType cft = ST_CfType.iconSet;

            // if we've already written the regular conditionalformatting element, we omit the priority and stopIfTrue
            bool hasNonX14Content = false;
            // hasNonX14Content is fixed to false, so the condition's priority is always written
            // and stopIfTrue is always false.
            int priority = hasNonX14Content ? 0 : condition.Priority;
            bool stopIfTrue = hasNonX14Content && condition.StopIfTrue;

            Formula formula = condition.Formula;

            NamespaceDefinitions.SpreadsheetML2009Main.WriteCfRuleElement( partManager, id, cft, priority, stopIfTrue, null, formula != null );

            if ( formula != null )
            {
                // write formula, if any
                ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, formula );
            }

            // get the iconset; the iconset's enum value as written is the same one that we use here
            ST_IconSetType iconSetType = Utilities.FromFormatConditionIconSet( condition.IconSet );
            bool isCustom = condition.IsCustom;

            // Left null so the percent and reverse attributes are not written; reversal is
            // handled by the cfIcon order below.
            bool? percent = null;
            bool? reverse = null;
            bool showValue = condition.ShowValue; // true by default (not really an x14 thing)

            // the iconset element begins here, on the same level as the cfvo and cfIcons
            NamespaceDefinitions.SpreadsheetMLMain.WriteIconSetElement(
                partManager,
                "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/iconSet",
                iconSetType,
                percent,
                reverse,
                showValue,
                isCustom );

            Worksheet ws = condition.Worksheet;

            // now the CFVO subelements
            // the condition.IconCriteria start off in Excel's "forward" collection, ie, where the first icon
            // doesn't have a threshold.
            for ( int i = 0; i < condition.IconCriteria.Count; i++ )
            {
                // Thresholds are written in collection order whatever the reverse setting; only
                // the icons below are reordered.
                IconCriterion ic = condition.IconCriteria[ i ];

                bool gte = ic.Comparison == ThresholdComparison.GreaterEqual;

                ConditionValue th = ic.InternalConditionValue;
                th.WriteCfvoElement( partManager, saveManager, writer, ws, true, gte );
            }

            // then write the cfIcons; this  allows us to adjust for a reversed collection without actually changing
            // the content of the condition.IconCriteria (to avoid dev complications later)
            bool reverseOrder = condition.IsReverseOrder;

            // Walks from the last index down to 0 when reversed, so three criteria give indexes 2,
            // 1, 0; an empty collection gives no iterations in either direction.
            int index = reverseOrder ? condition.IconCriteria.Count - 1 : 0;
            int end =  reverseOrder ? -1 : condition.IconCriteria.Count;
            int step = reverseOrder ? -1 : 1;

            for ( int i = index; i != end; i += step )
            {
                IconCriterion ic = condition.IconCriteria[ i ];

                // can't write the .Index of iconset because that gets decremented for the "no cell icon" iconset
                FormatConditionIconSet iconSet = ic.IconSet;

                // A "no cell icon" entry is written as icon id 0 of the NoIcons set; otherwise
                // GetIndexOfIcon may also change iconSet through the ref argument.
                uint iconId = ic.Icon == FormatConditionIcon.NoCellIcon ? 0u : (uint)IconSetConditionalFormat.GetIndexOfIcon( ic.Icon, ref iconSet );

                ST_IconSetType iconSetEnumValue = ic.Icon == FormatConditionIcon.NoCellIcon ? ST_IconSetType.NoIcons : Utilities.FromFormatConditionIconSet( iconSet );

                NamespaceDefinitions.SpreadsheetML2009Main.WriteCfIconElement( partManager, iconSetEnumValue, iconId );

                // close cfIcon that we just opened above in called method
                writer.WriteEndElement( );
            }

            // end the icon set element
            writer.WriteEndElement( );
            // end the cfRule
            writer.WriteEndElement( );
        }

        #endregion WriteCfRuleElement for IconSetConditionalFormat
        
        #region WriteCfRuleElement for OperatorConditionalFormat

        public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, OperatorConditionalFormat condition, string id )
        {
            // this CF type is present in the CFCommon
            bool hasNonX14Content = false;

            // no priority -- that's only using in "normal," non-x14, element
            int priority = hasNonX14Content ? 0 : condition.Priority;

            // no stopIfTrue -- required for X14-only, optional for CFComHdr
            bool stopIfTrue = hasNonX14Content && condition.StopIfTrue;

            ST_CfType cft = ST_CfType.cellIs;
            // Unlike the other overloads, this one passes an operator and no formula flag.
            ST_ConditionalFormattingOperator op = EnumConverter.FromOperator( condition.Operator );

            // dxfId -- this is the key into the list of saved x14 dxf's that we write out. So we can just leave that out, since it's saved/ read back 
            // per CF rather than using the list (which we don't save for x14). 
            NamespaceDefinitions.SpreadsheetML2009Main.WriteCfRuleElement( partManager, id, cft, priority, stopIfTrue, op, null );

            // write formula 1 and 2 (2 only if present) subelements
            ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, condition.Operand1 );
            // Operand2 is passed even when not set; whether an empty operand writes anything is up
            // to WriteFElement.
            ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, condition.Operand2 );

            // The cell format is written inline with the rule, not as an index into a shared dxf
            // list.
            if ( condition.CellFormatData != null )
            {
                // dxfList
                Excel2007.XLSX.PartManagers.ObjectModelStylesPartManager.SaveDxfElementHelper(
                    partManager,
                    saveManager,
                    condition.CellFormatData,
                    "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/dxf" );
            }

            writer.WriteEndElement( ); // </cfRule>
        }

        #endregion WriteCfRuleElement for OperatorConditionalFormat

        #region WriteCfRuleElement for FormulaConditionalFormat

        public static void WriteCfRuleElement( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, FormulaConditionalFormat condition, string id )
        {
            // this CF type is present in the CFCommon
            bool hasNonX14Content = false;

            // no priority -- that's only using in "normal," non-x14, element
            int priority = hasNonX14Content ? 0 : condition.Priority;

            // no stopIfTrue -- required for X14-only, optional for CFComHdr
            bool stopIfTrue = hasNonX14Content && condition.StopIfTrue;

            ST_CfType cft = ST_CfType.expression;
            // No operator is written, since an expression rule uses only its formula.
            NamespaceDefinitions.SpreadsheetML2009Main.WriteCfRuleElement( partManager, id, cft, priority, stopIfTrue, null, null );


            // write formula 1 (required by normal validation; formula 2 requires a cfRule type of cellIs, so omit)
            ConditionalFormattingSerializer.WriteFElement( partManager, saveManager, writer, condition.Formula );

            if ( condition.CellFormatData != null )
            {
                // dxfList
                Excel2007.XLSX.PartManagers.ObjectModelStylesPartManager.SaveDxfElementHelper( partManager, saveManager, condition.CellFormatData, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/dxf" );
            }

            writer.WriteEndElement( ); // </cfRule>
        }

        #endregion WriteCfRuleElement for FormulaConditionalFormat

        #endregion Individuals by condition type

        #endregion Methods
    }
}
