using System;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Decides which conditional formats go to the x14 extension of a worksheet. Only the kinds
    /// that X14Serializer writes (cell value, expression, color scale, data bar, icon set) can.
    /// </summary>
    internal static class ConditionBaseX14Extensions
    {
        /// <summary>
        /// True when the condition uses something the 2006 cfRule cannot hold: a reference to
        /// another worksheet, a data bar setting past the basic form, or an icon set that is custom
        /// or one of the sets added in 2010.
        /// </summary>
        public static bool HasX14Content( this ConditionBase condition )
        {
            switch ( condition.ConditionType )
            {
                case FormatConditionType.DataBar:
                    return ( (DataBarConditionalFormat)condition ).SerializeAsX14;

                case FormatConditionType.IconSets:
                    {
                        IconSetConditionalFormat iconSet = (IconSetConditionalFormat)condition;
                        return iconSet.IsCustom ||
                            iconSet.IconSet == FormatConditionIconSet.IconSet3Stars ||
                            iconSet.IconSet == FormatConditionIconSet.IconSet3Triangles ||
                            iconSet.IconSet == FormatConditionIconSet.IconSet5Boxes ||
                            condition.HasCrossSheetReference;
                    }

                case FormatConditionType.CellValue:
                case FormatConditionType.Expression:
                case FormatConditionType.ColorScale:
                    return condition.HasCrossSheetReference;

                default:
                    return false;
            }
        }

        /// <summary>
        /// A data bar with x14 content is written in both places; any other condition with x14
        /// content only in the extension.
        /// </summary>
        public static X14Serialization X14SerializationType( this ConditionBase condition )
        {
            if ( condition.HasX14Content() == false )
                return X14Serialization.None;

            if ( condition.ConditionType == FormatConditionType.DataBar )
                return X14Serialization.Both;

            return X14Serialization.X14Only;
        }
    }
}
