              
/*
 * Enumerations for the XLSX serializer's shared chart values and element namespace contexts.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX
{
    internal enum ST_DispBlanksAs
    {
        span,
        gap,
        zero,
    }

    internal enum ST_MarkerStyle
    {
        none,
        circle,
        dash,
        diamond,
        dot,
        plus,
        picture,
        square,
        star,
        triangle,
        x
    }

    internal enum ElementNamespaceContext
    {
        /// <summary>
        /// None is 0, so an unset context means no namespace.
        /// </summary>
        None,
        DML,

        /// <summary>
        /// Also called SpreadsheetML
        /// </summary>
        SML,

        Chart,
    }

}
