/*
 * Holds one sort key: a property name, whether the sort is ascending, and a dictionary cache that
 * callers may fill.
 */
namespace Infragistics
{
    public class CPCustomSortPropInfo
    {
        public string Property;
        public bool Ascending;
        public CPDictionary Cache;

        public CPCustomSortPropInfo(string prop, bool asc)
        {
            this.Property = prop;
            this.Ascending = asc;
        }
    }
}
