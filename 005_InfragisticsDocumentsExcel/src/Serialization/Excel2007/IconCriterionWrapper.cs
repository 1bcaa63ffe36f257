/*
 * Pairs an icon set type with an icon index; ResolveIconCriteriaCollection fills default ones with
 * ids counting from zero.
 */
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal class IconCriterionWrapper
    {
        public ST_IconSetType IconSet
        {
            get;
            set;
        }

        public int Id
        {
            get;
            set;
        }
    }
}
