/*
 * Holds what an export needs for one data source item: a JSON data table, an error message, or a
 * resource. FromData fills only Data, FromError fills only Error, and FromResource fills both Data
 * and Resource. The JSON constructor reads the current capitalized key names and falls back to the
 * underscore-prefixed ones. The static helpers reach the parameters through the DataSourceItem of
 * a DataSpec.
 */
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class ExportParams
    {
        public IReadOnlyDictionary<string, object> Data { get; set; }
        public string Error { get; set; }

        public IReadOnlyDictionary<string, object> Resource { get; set; }

        public ExportParams(IReadOnlyDictionary<string, object> data, string error, IReadOnlyDictionary<string, object> resource) {
            this.Data = data;
            this.Error = error;
            this.Resource = resource;
        }

        /// <summary>
        /// Each part prefers its capitalized key and falls back to its underscore key, so a missing
        /// part stays null. Error is kept only when it is neither null nor whitespace.
        /// </summary>
        public ExportParams(
            IReadOnlyDictionary<string, object> json) {
            IReadOnlyDictionary<string, object> data = json.ContainsKey("Data") ? NativeDataLayerUtility.GetJsonObject(json["Data"]) : (json.ContainsKey("_data") ? NativeDataLayerUtility.GetJsonObject(json["_data"]) : null);
            string error = (json).ContainsKey("Error") ? JsonUtility.LoadString(json, "Error") : JsonUtility.LoadString(json, "_error");
            IReadOnlyDictionary<string, object> resource = (json).ContainsKey("Resource") ? NativeDataLayerUtility.GetJsonObject(json["Resource"]) : ((json).ContainsKey("_resource") ? NativeDataLayerUtility.GetJsonObject(json["_resource"]) : null);
            if (data != null) {
                this.Data = new Dictionary<string, object>();
                this.Data = data;
            }
            if (resource != null) {
                this.Resource = new Dictionary<string, object>();
                this.Resource = resource;
            }
            if (!string.IsNullOrWhiteSpace(error)) {
                this.Error = error;
            }
        }

        public static ExportParams FromData(IDataTableResult data) {
            return new ExportParams(data.ToJson(), null, null);
        }

        /// <summary>
        /// The content type comes from "_contentType", or from "ContentType" when that is missing
        /// or empty. For example, "image/png" with base64 "AAA" gives "data:image/png;base64, AAA"
        /// under the "content" key.
        /// </summary>
        public static ExportParams FromResource(string base64, IReadOnlyDictionary<string, object> resource) {
            Dictionary<string, object> data = new Dictionary<string, object>();
            string contentType = JsonUtility.LoadString(resource, "_contentType");
            if(contentType == null || contentType == "") {                               
                contentType = JsonUtility.LoadString(resource, "ContentType");
            }

            JsonUtility.SaveJsonObject(data, "content", "data:" + contentType + ";base64, " + base64);
            
            return new ExportParams(data, null, resource);
        }

        public static ExportParams FromError(string error) {
            return new ExportParams(null, error, null);
        }
        public DataTableResult GetTableResult() {
            return new DataTableResult(Data);
        }

        /// <summary>
        /// True when the item has parameters holding Data, a non-empty Error or a Resource.
        /// dataSpec.DataSourceItem is dereferenced without a null check.
        /// </summary>
        public static bool HasExportParams(DataSpec dataSpec) {
            ExportParams exportParams = dataSpec.DataSourceItem.ExportParameters;
            return exportParams != null && !exportParams.IsEmpty();
        }

        /// <summary>
        /// An empty-string Error counts as having no error.
        /// </summary>
        private bool IsEmpty() {
            return (this.Data == null && String.IsNullOrEmpty(this.Error) && this.Resource == null);
        }

        /// <summary>
        /// Returns null only when the item has no export parameters; otherwise the result wraps
        /// Data through GetTableResult.
        /// </summary>
        internal static DataTableResult GetData(DataSpec dataSpec) {
            ExportParams exportParams = dataSpec.DataSourceItem.ExportParameters;
            if (exportParams == null) {
                return null;
            }
            return exportParams.GetTableResult();
        }
    }
}
