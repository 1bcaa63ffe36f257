/*
 * Supplies X values as an object array and splits any item into its index and value.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    internal interface IProvideXValuesData
    {
        object[] GetValues();

        void GetIndexAndValue(object item, out int index, out object value);
    }
}
