/*
 * Reads a tabular JSON data source configuration kept as a dictionary and turns it into typed
 * values: per-column metadata entries, table schema columns, iteration-level include settings and
 * scalar options. `GetColumnsConfig` and `GetTableSchemaColumns` walk the same `"columnsConfig"`
 * array. The first builds `JSONMetadataEntry` objects with keys, depths, mapping types and value
 * converters; the second builds name and type pairs. Static helpers convert between integer type
 * codes and `DashboardDataType`, and they split a column key into path components, which
 * `GetColumnsConfig` applies together with the configured iteration depth.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;


namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	public class TabularDataSourceConfig
	{
    	private Dictionary<string, Object> json;

    	public TabularDataSourceConfig(Dictionary<string, Object> json)
    	{
        	this.json = json;
    	}

    	// serviceURL
    	public String GetServiceURL()
    	{
        	return JsonUtility.LoadString(json, "serviceUrl");
    	}

    	// iterationDepth
    	public int GetIterationDepth()
    	{
        	// A missing value gives 0, and `SetKeyFromConfig` uses this as the base depth for keys
        	// that climb with `".."`.
        	return JsonUtility.LoadInt(json, "iterationDepth", 0);
	    }

    	// generateRowsWithAnything
    	public bool GetGenerateRowsWithAnything()
    	{
        	var value = JsonUtility.LoadOptionalBool(json, "generateRowsWithAnything");

        	// An absent or null flag counts as false.
        	if (NativeDataLayerUtility.IsNull(value))
        	{
            	return false;
        	}

        	return NativeDataLayerUtility.UnwrapBool(value);
    	}

    	// columnsConfig
    	public CPList GetColumnsConfig()
    	{
        	CPList res = new CPList();
        	// As in GetTableSchemaColumns, a missing "columnsConfig" yields an empty list.
        	var columnsConfig = (CPList)JsonUtility.LoadObject(json, "columnsConfig");
        	if (columnsConfig == null)
        	{
            	return res;
        	}
        	for (int i = 0; i < columnsConfig.Count; i++)
        	{
            	// This local shadows the `json` field, so every lookup in the loop body reads the
            	// column's own entry rather than the whole configuration.
            	var json = NativeDataLayerUtility.GetJsonObject(columnsConfig[i]);
            	var entry = new JSONMetadataEntry();

            	entry.ColumnIndex = i;

            	// The depth is set only when present, and it is set before the key on purpose, so
            	// a key containing `".."` can replace it below.
            	if (JsonUtility.ContainsKey(json, "depth"))
            	{
                	entry.Depth = JsonUtility.LoadInt(json, "depth");
            	}

            	var mappingType = JsonUtility.LoadOptionalInt(json, "mappingType");
            	if (!NativeDataLayerUtility.IsNull(mappingType))
            	{
                	entry.MappingType = IntToMappingType(NativeDataLayerUtility.UnwrapInt(mappingType));
            	}
            
                // `GetIterationDepth` is read again for every column.
                SetKeyFromConfig(entry, JsonUtility.LoadString(json, "key"), GetIterationDepth());

            	// Falls back to `Key`, which stays unset when `"key"` is missing because
            	// `SetKeyFromConfig` returns early on null.
            	entry.UniqueName = JsonUtility.ContainsKey(json, "uniqueName") ? JsonUtility.LoadString(json, "uniqueName") : entry.Key;

            	// A missing type code reads as 0, which maps to `String`.
            	entry.Type = IntToDashboardDataType(JsonUtility.LoadInt(json, "type", 0));

            	// formats
            	ValueConverter formatter = null;
            	if (JsonUtility.ContainsKey(json, "valueConverter"))
            	{
                	formatter = (ValueConverter)json["valueConverter"];
            	}

            	// An explicit converter takes precedence. Without one, date-like types get the ISO
            	// 8601 converter unless a `"dateFormat"` pattern is given, in which case that
            	// pattern builds the formatter. Other types get neither.
            	if (formatter != null)
            	{
                	entry.ValueConverter = formatter;
            	}
            	else if (entry.Type == DashboardDataType.Date || entry.Type == DashboardDataType.DateTime || entry.Type == DashboardDataType.Time)
            	{
                	var dateFormat = JsonUtility.LoadString(json, "dateFormat");
                	if (dateFormat == null)
                	{
                    	entry.ValueConverter = ISO8601DateTimeValueConverter.Instance;
                	}
                	else
                	{
                    	entry.DateFormat = dateFormat;
                    	entry.DateFormatter = new CPDateTimeFormatter(dateFormat);
                	}
            	}

            	res.Add(entry);
        	}
        	return res;
    	}


        private JSONMappingType IntToMappingType(int mappingType)
        {
            // Unknown codes fall back to a path mapping, the same result as code 0.
            switch (mappingType)
            {
                case 0:  return JSONMappingType.JSONMappingTypePath;
                case 1:  return JSONMappingType.JSONMappingTypeDictionaryKey;
                case 2:  return JSONMappingType.JSONMappingTypeDictionaryValue;
                default: return JSONMappingType.JSONMappingTypePath;
            }
        }


    	// tableSchemaColumns
    	public List<TableSchemaColumn> GetTableSchemaColumns()
    	{
        	List<TableSchemaColumn> res = new List<TableSchemaColumn>();
        	CPList columnsConfig = (CPList)JsonUtility.LoadObject(json, "columnsConfig");
        	if (columnsConfig == null)
        	{
            	return res;
        	}
        	for (int i = 0; i < columnsConfig.Count; i++)
        	{
            	var json = NativeDataLayerUtility.GetJsonObject(columnsConfig[i]);

            	// The names fall back on each other. `columnName` comes from `"key"` when absent,
            	// and `uniqueName` comes from `columnName`; for example, an entry with only
            	// `"key":"k"` yields `"k"` for both. An entry with only `"uniqueName":"u"` takes
            	// `"u"` as its column name too. With none of the three keys, both names stay null.
            	var columnName = JsonUtility.LoadString(json, "columnName");
            	if (columnName == null)
            	{
                	columnName = JsonUtility.LoadString(json, "key");
            	}

            	var uniqueName = JsonUtility.LoadString(json, "uniqueName");
            	if (uniqueName == null)
            	{
                	uniqueName = columnName;
            	}
            	if (columnName == null)
            	{
                	columnName = uniqueName;
            	}

            	var dataType = IntToDashboardDataType(JsonUtility.LoadInt(json, "type", 0));

            	var col = new TableSchemaColumn(columnName, uniqueName, dataType);
            	res.Add(col);
        	}

        	return res;
    	}

    	// iterationLevelConfig
    	public CPList GetIterationLevelConfig()
    	{
        	// A missing setting gives null here, not the empty list the column methods return.
        	var levels = (CPList)JsonUtility.LoadObject(json, "iterationLevelConfig");
        	if (levels == null)
        	{
            	return null;
        	}

        	CPList res = new CPList();

        	for (int i = 0; i < levels.Count; i++)
        	{
            	Object o = null;
            	var level = levels[i];
            	if (!NativeDataLayerUtility.IsNull(level))
            	{
                	o = NativeDataLayerUtility.GetJsonObject(level)["include"];
            	}

            	// One result is added per level, even for null levels, so positions stay aligned
            	// with the configured levels.
            	res.Add(NativeDataLayerUtility.WrapNull(o));
        	}

        	return res;
    	}

    	// suggestedTitle
    	public String GetSuggestedTitle()
    	{
        	return JsonUtility.LoadString(json, "suggestedTitle");
    	}


        public static DashboardDataType IntToDashboardDataType(int num)
        {
            // Unknown codes are logged and treated as `String`.
            switch (num)
            { // DataType = { string: 0, number: 1, date: 2, datetime: 3, time: 4 };
                case 0: return DashboardDataType.String;
                case 1: return DashboardDataType.Number;
                case 2: return DashboardDataType.Date;
                case 3: return DashboardDataType.DateTime;
                case 4: return DashboardDataType.Time;
                default:
                {
                    logger.Info("Unexpected dashboard type: {}", num);
                    return DashboardDataType.String;
                }
            }
        }



    	/// <summary>
    	/// This is the reverse of `IntToDashboardDataType`. `String` and any unlisted type give 0,
    	/// so the five listed codes round-trip.
    	/// </summary>
    	public static int DashboardDataTypeToInt(DashboardDataType dataType) {
        	switch (dataType) {
        	case DashboardDataType.Number: return 1;
        	case DashboardDataType.Date: return 2;
        	case DashboardDataType.DateTime: return 3;
        	case DashboardDataType.Time: return 4;
        	default: return 0;
        	}
    	}

    	// DEFAULT_DATE_TIME_PATTERN
    	public static readonly String DEFAULT_DATE_TIME_PATTERN = "yyyy-MM-dd'T'HH:mm:ss.SSSZZZZZ";

    	// DEFAULT_DATE_PATTERN
        public static readonly String DEFAULT_DATE_PATTERN = "yyyy-MM-dd";




    	// entry = key, depth
    	public static void SetKeyFromConfig(JSONMetadataEntry entry, string key, int iterationDepth)
    	{
        	// A null key leaves `Key`, `KeyComponents` and `Depth` as they were.
        	if (key == null) {
            return;
        	}

        	// normalize path
        	CPList keyComponents = new CPList();

        	String[] split;

        	// `"/items/0/name"` loses its leading slash and splits into `"items"`, `"0"` and
        	// `"name"`. A key without a leading slash or `".."` stays a single component even if
        	// it contains slashes.
        	if (NativeStringUtility.StartsWith(key, "/")) {
            	split = NativeStringUtility.Split(NativeStringUtility.Substring(key, 1, key.Length - 1), "/");
        	}
        	else if (NativeStringUtility.StartsWith(key, ".."))
        	{
            	split = NativeStringUtility.Split(key, "/");
        	}
        	else
        	{
            	split = new String[] {key};
        	}

        	int depthChange = 0;
        	for (int i = 0; i < split.Length; i++) 
			{
            	String component = split[i];
            	// A component that parses to a non-negative integer becomes an array index; for
            	// example, `"0"` becomes 0. Negative numbers and text fall through to the cases
            	// below.
            	int num = NativeStringUtility.ConvertToInt(component, -1);
            	if (num >= 0) {
                	keyComponents.Add(num);
            	} 
				else if (component == "..")
				{
                	// Each `".."` moves the column one level up from the iteration depth.
                	depthChange--;
            	}
				else if (NativeStringUtility.StartsWith(component, "[?(@."))
				{
                	// [?(@.Category=="Snacks")]
                	String expr = NativeStringUtility.SubstringToIndex(component, 5, component.Length - 2);
                	// Trimming five leading and two trailing characters turns the example into
                	// `Category=="Snacks"`. Splitting on `"=="` gives the key `Category` and the
                	// quoted text, which is stripped to `Snacks`; unquoted text such as `5`
                	// becomes a double instead.
                	String[] parts = NativeStringUtility.Split(expr, "==");
                	String selectorKey = parts[0];
                	String valueText = parts[1];
                	object value;
                	if (NativeStringUtility.StartsWith(valueText, "'") || NativeStringUtility.StartsWith(valueText, "\"")) {
                    	value = NativeStringUtility.SubstringToIndex(valueText, 1, valueText.Length - 1);
                	}
                	else {
                    	value = NativeDataLayerUtility.ToDouble(valueText);
                	}
                	keyComponents.Add(new JSONArraySelectorMatcher(selectorKey, value));
            	} else {
                	keyComponents.Add(component);
            	}
        	}

        	// For example, iteration depth 2 and key `"../../name"` give a change of -2, so the
        	// depth becomes 2 + 1 - 2 = 1. A key without `".."` keeps whatever depth was set
        	// before.
        	if (depthChange < 0) {
            	entry.Depth = iterationDepth + 1 + depthChange;
        	}

        	// `Key` keeps the original, unsplit string, including slashes.
        	entry.Key = key;
        	entry.KeyComponents = keyComponents;
    	}




		private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("TabularDataSourceConfig");



    	// column config: the given dictionary is the one in the columnsConfig JSON config option.
    	public static Dictionary<String, Object> ColumnConfigJson(CPList columnsConfig, String identifier) {
        	// Columns match on `"columnName"`, or on `"key"` when that is absent; `"uniqueName"`
        	// is not considered. The first match wins, and null is returned when the list is null
        	// or nothing matches.
        	if (columnsConfig == null) {
            	return null;
        	}
        	for (int i = 0; i < columnsConfig.Count; i++) {
            	Dictionary<String, Object> colConfig = NativeDataLayerUtility.GetJsonObject(columnsConfig[i]);
            	String columnIdentifier = JsonUtility.LoadString(colConfig, "columnName");
            	if (columnIdentifier == null) {
                	columnIdentifier = JsonUtility.LoadString(colConfig, "key");
            	}
            	if (identifier == columnIdentifier) {
                	return colConfig;
            	}
        	}
        	return null;
    	}

	}
}
