/*
 * Marker measure column that XmlaColumnDataProvider treats as holding no data.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Xmla
{
    public class XmlaEmptyColumn: XmlaMeasureColumn
    {
        public XmlaEmptyColumn()
        {
        }
    }
}
