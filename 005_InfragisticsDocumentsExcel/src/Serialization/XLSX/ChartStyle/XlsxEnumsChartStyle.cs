/*
 * Enumerations for chart style parts, one per simple type, whose members are spelled as the
 * schema's literals; each enum's first member, such as auto or cycle, has value 0.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal enum ST_StyleColorEnum
    {
        auto,
    }

    internal enum ST_StyleReferenceModifierEnum
    {
        ignoreCSTransforms,
    }

    internal enum ST_StyleEntryModifierEnum
    {
        allowNoFillOverride,
        allowNoLineOverride,
    }

    internal enum ST_ColorStyleMethodEnum
    {
        cycle,
        withinLinear,
        acrossLinear,
        withinLinearReversed,
        acrossLinearReversed,
    }
}
