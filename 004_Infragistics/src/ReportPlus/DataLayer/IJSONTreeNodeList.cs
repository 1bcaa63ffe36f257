/*
 * Node collection that serializes itself as a CPList.
 */
namespace Infragistics.ReportPlus.DataLayer {
    public interface IJSONTreeNodeList {
        CPList ToJsonList();
    }
}
