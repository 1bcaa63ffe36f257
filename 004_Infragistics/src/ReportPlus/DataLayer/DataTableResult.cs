/*
 * Pairs a widget's main data table with an optional table of additional fields and optional cell
 * and row limits. It converts all of this to and from a JSON dictionary, and Clone is built on
 * that round trip.
 */
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
    public class DataTableResult : IDataTableResult
    {
        public IDataTable AdditionalFieldsTable { get; set; }
        public IDataTable Table { get; set; }
        public string WidgetId { get; private set; }
        public int? MaxCells { get; private set; }
        public int? TotalRowCount { get; set; }

        public DataTableResult(string widgetIdentifier, IDataTable t, int? maxCells)
        {
            WidgetId = widgetIdentifier;
            Table = t;
            MaxCells = maxCells;
        }

        /// <summary>
        /// The Table key must be present, while AdditionalFieldsTable is read only when its key
        /// exists.
        /// </summary>
        public DataTableResult(IReadOnlyDictionary<string, object> json)
        {
            WidgetId = JsonUtility.LoadString(json, "WidgetId");
            var dataTableJson = (IReadOnlyDictionary<string, object>)JsonUtility.LoadObject(json, "Table");
            Table = ClientDataTable.FromJSON(dataTableJson);

            if (json.ContainsKey("AdditionalFieldsTable"))
            {
                var dataTable2Json = (IReadOnlyDictionary<string, object>)JsonUtility.LoadObject(json, "AdditionalFieldsTable");
                AdditionalFieldsTable = ClientDataTable.FromJSON(dataTable2Json);
            }

            MaxCells = JsonUtility.LoadOptionalInt(json, "MaxCells");
            TotalRowCount = JsonUtility.LoadOptionalInt(json, "TotalRowCount");
        }

        /// <summary>
        /// MaxCells and TotalRowCount are written even when they are null, but
        /// AdditionalFieldsTable is left out when it is absent.
        /// </summary>
        public virtual Dictionary<string, object> ToJson()
        {
            var json= new Dictionary<string, object>();
            if (AdditionalFieldsTable != null)
            {
                json["AdditionalFieldsTable"] = AdditionalFieldsTable.ToJson();
            }

            json["Table"] = Table.ToJson();
            json["WidgetId"] = WidgetId;
            json["MaxCells"] = MaxCells;
            json["TotalRowCount"] = TotalRowCount;
            return json;
        }

        /// <summary>
        /// Serializes to dictionaries and parses them back, so the copy's tables are
        /// ClientDataTable instances whatever IDataTable types the original held.
        /// </summary>
        public object Clone()
        {
            return new DataTableResult((IReadOnlyDictionary<string, object>)this.ToJson());
        }
    }
}
