using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer {

/// <summary>
/// Utilities to support operations that are unique to the Data Layer.
/// </summary>
public partial class DashboardModelUtils {
	public static int GetUrlColumnIndex(IDataTableResult data) {
		int candidateCount = 0;
		int onlyCandidateIndex = -1;
		List<TableColumn> columns = data.Table.Columns;
		for (int i = 0, ilen = columns.Count; i < ilen; i++) {
			String checkName = columns [i].Name.ToLowerInvariant ();
			// Matching is on the lowercased name. For example, "URL", "imageUrl" and "url_link"
			// all count, and "curly" does not.
			if (NativeStringUtility.StartsWith (checkName, "url") || NativeStringUtility.EndsWith (checkName, "url")) {
				// Column name starts with  "url" or ends with "url". Note that the match is case insensitive
				candidateCount += 1;
				onlyCandidateIndex = i;
			}
		}

		// Returns an index only when exactly one column qualifies. Zero matches, or two or more,
		// give -1.
		if (candidateCount == 1) {
			// Exactly 1 column match for url. This is probably a url. 
			return onlyCandidateIndex;
		}

		// Too few or too many column names matched. Do not use the url feature.
		return -1;
	}

	///<summary>
	/// Calculate an identifier that uniquely identifies the contents of this dictionary instance. Do not attempt to reverse
	/// map this into a dictionary.</summary>
	public static string GetNonCanonicalUniqueIdentifierForDictionary (NativeTypedDictionary dictionary)
	{
		if (dictionary == null) {
			return "";
		}
		StringBuilder sb = new StringBuilder ();


		List<string> keys = dictionary.GetAllKeys ();
		// Sorting makes the output independent of the dictionary's key order. Every pair,
		// including the first, is prefixed with "&".
		NativeDataLayerUtility.SortStringList (keys);

		foreach (string key in keys) {
			object objValue =  dictionary.GetObjectValue (key);
			// Null values are skipped entirely, so a missing key and a null value give the same
			// identifier.
			if (objValue != null) {
				sb.Append ("&");
				sb.Append (key);
				sb.Append ("=");
				sb.Append (GetNonCanonicalUniqueIdentifierForObject (objValue));
			}
		}

		return NativeDataLayerUtility.GetStringFromBuilder (sb);
	}

	private static string GetNonCanonicalUniqueIdentifierForObject (object o)
	{
		if (o == null) {
			return "";
		} else if (o is CPList) {
			StringBuilder sb = new StringBuilder ();
			CPList list = (CPList)o;
			// List items are joined with ",". Nested lists are not bracketed, so [[a,b],c] and
			// [a,b,c] produce the same text.
			for (int n = 0; n < list.Count; n += 1) {
				String val = GetNonCanonicalUniqueIdentifierForObject (list [n]);
				sb.Append (val);
				if (n < list.Count - 1) {
					sb.Append (",");
				}
			}
			return NativeDataLayerUtility.GetStringFromBuilder (sb);
		} else if (o is NativeTypedDictionary) {
			return GetNonCanonicalUniqueIdentifierForDictionary ((NativeTypedDictionary)o);
		} else if (NativeDataLayerUtility.IsJsonObject (o)) {
			return GetNonCanonicalUniqueIdentifierForJsonObject (JsonUtility.GetCPJSONObject ((Dictionary<String, Object>)o));
		} else {
			return o.ToString ();
		}
	}

	///<summary>
	/// Calculate an identifier that uniquely identifies the contents of this dictionary. Do not attempt to reverse
	/// map this into a dictionary.</summary>
	public static string GetNonCanonicalUniqueIdentifierForNativeJson (Dictionary<string, object> json)
	{
		if (json == null) {
			return "";
		}
		return DashboardModelUtils.GetNonCanonicalUniqueIdentifierForJsonObject (JsonUtility.GetCPJSONObject (json));
	}

	///<summary>
	/// Calculate an identifier that uniquely identifies the contents of this JSON referenced. Do not attempt to reverse
	/// map this into a dictionary or json.</summary>
	public static string GetNonCanonicalUniqueIdentifierForJsonObject (CPJSONObject json)
	{
		if (json == null) {
			return "";
		}
		string uid = ""; // Accumulate the string to return

		// Keys are sorted so that the same content gives the same identifier whatever the
		// insertion order.
		CPList sortedKeys = NativeSortUtility.SortListAlpha (
			                   new CPObjectSortConverter (new StringForObjectBlock ((object o) => {
			return (string)o;
		}),(LongForObjectBlock)null,(DoubleForObjectBlock)null),
					       json.GetKeys (), true);
		for (int i = 0, ilen = sortedKeys.Count; i < ilen; i += 1) {
			// iterate over all keys in the list in alpha-sorted order
			string key =(string)sortedKeys [i];
			object val = json.ResolveObjectForKey(key);
			// The "&" goes before every key except the one at sorted index 0. If that key's value
			// is null, the result starts with "&".
			if (val != null) { // Skip null valued (missing). Nil values are supported and are not skipped.
				// The separator depends on the index in the sorted list, not on whether anything
				// was appended before.
				if (i > 0) {
					uid = uid + "&";
				}
				uid = uid + key;
				uid = uid + "=" + DashboardModelUtils.GetNonCanonicalUniqueIdentifierForObject (val);
			}
		}
		return uid;
	}

	public static SummarizationDimensionField CreateSummarizationField (Field field)
	{
		SummarizationDimensionField fieldSummarization;
		switch (field.FieldType)
		{
			case DashboardDataType.DateTime:
			case DashboardDataType.Date:
				// Date and datetime dimensions start grouped by year, and time dimensions by hour.
				fieldSummarization = new SummarizationDateField {
        					FieldName = field.FieldName,
        					DateAggregationType = DashboardDateAggregationType.Year
        				};
				break;
			case DashboardDataType.Time:
				fieldSummarization = new SummarizationDateField {
    					FieldName = field.FieldName,
    					DateAggregationType = DashboardDateAggregationType.Hour
    				};
				break;
			default:
				fieldSummarization = new SummarizationRegularField();
				fieldSummarization.FieldName = field.FieldName;
    			break;
		}

		if (field.Metadata != null) {
			fieldSummarization.Description = field.Metadata.Description;
		}

		return fieldSummarization;
	}

	public static SummarizationValueField CreateSummarizationValueField (Field field)
	{
		SummarizationValueField valueFieldSummarization = new SummarizationValueField ();
		valueFieldSummarization.FieldName = field.FieldName;
		// Passing false leaves UserCaption out of the label; it is stored separately on the next
		// line.
		valueFieldSummarization.FieldLabel = GetFieldDisplayName(field, false);
		valueFieldSummarization.UserCaption = field.UserCaption;

		// An explicit default aggregation wins. Otherwise numbers are summed and everything else
		// is counted.
		if (field.DefaultAggregation != DashboardAggregationType.Auto) {
			valueFieldSummarization.AggregationType = field.DefaultAggregation;
		} else if (field.FieldType == DashboardDataType.Number) {
			valueFieldSummarization.AggregationType = DashboardAggregationType.Sum;
		} else {
			valueFieldSummarization.AggregationType = DashboardAggregationType.CountRows;
		}

		if (field.FieldType == DashboardDataType.Number) {
			if (field.Metadata != null && field.Metadata.Formatting is NumberFormattingSpec) {
				// The spec is copied so that later edits to the value field do not change the
				// field's metadata spec.
				valueFieldSummarization.Formatting = new NumberFormattingSpec((NumberFormattingSpec)field.Metadata.Formatting);
				valueFieldSummarization.MetadataFormatting = field.Metadata.Formatting;
			}
		} else {
			// A non-number field is aggregated as a count, so it gets a number format with no
			// decimals.
			valueFieldSummarization.Formatting = DashboardModelUtils.GetDefaultFormattingSpec(DashboardDataType.Number);
			((NumberFormattingSpec)valueFieldSummarization.Formatting).DecimalDigits = 0;
		}

		if (field.Metadata != null) {
			valueFieldSummarization.Description = field.Metadata.Description;
		}

		return valueFieldSummarization;
	}

	private static BaseDataSource GetDataSourceFromList (List<BaseDataSource> dataSources, string dsId)
	{
		if (dataSources == null) {
			return null;
		}
		for (int i = 0, ilen = dataSources.Count; i < ilen; i += 1) {
			BaseDataSource dataSource = dataSources [i];
			if (dataSource.Id == dsId) {
				return dataSource;
			}
		}
		return null;
	}

	private static DataSource CreateLocalDataSource ()
	{
		return new DataSource { Id = ProviderKeys.LocalDataKey, Provider = ProviderKeys.LocalFileProviderKey };
	}

	private static DataSource CreateCsvDataSource ()
	{
		return new DataSource { Id = ProviderKeys.CSVDataSourceKey, Provider = ProviderKeys.CSVProviderKey };
	}

	private static DataSource CreateGoogleSheetDataSource ()
	{
		return new DataSource { Id = ProviderKeys.GoogleSheetDataSourceKey, Provider = ProviderKeys.GoogleSheetProviderKey };
	}

	private static DataSource CreateExcelDataSource ()
	{
		return new DataSource { Id = ProviderKeys.ExcelDataSourceKey, Provider = ProviderKeys.ExcelProviderKey };
	}


	private static DataSource CreateInMemoryDataSource ()
	{
		return new DataSource { Id = ProviderKeys.InMemoryDataSourceKey, Provider = ProviderKeys.InMemoryProviderKey };
	}

	/* Additions to Fields */

	public static Field GetField (List<Field> fieldList, CPList fieldNames)
	{
		// The outer loop is over fieldList, so the first field in list order wins, not the first
		// name in fieldNames.
		for (int i = 0; i < fieldList.Count; i++) {
			Field field = fieldList [i];
			for (int j = 0; j < fieldNames.Count; j++) {
				string name = (string)fieldNames [j];
				if (field.FieldName == name) {
					return field;
				}
			}
		}
		return null;
	}

	// Finds the field in the List               
	public static Field GetField (List<Field> fields, string name) {
		// A null list is treated as empty. Fields with a null name never match, even when name is
		// null.
		int count = fields == null ? 0 : fields.Count;                                                      
		if (count == 0) {                                                                                 
			return null ;                                                                             
		}                                                                                                 
		for (int i = 0; i < count; i++) {                                                                 
			Field field = fields[i];                                                                  
			if (field.FieldName != null && field.FieldName == name) {                                 
				return field;                                                                     
			}                                                                                         
		}                                                                                                 
		return null;                                                                                      
	}

	public static List<Field> GetFilteredFieldsNotInSelection (List<Field> filteredFields, List<Field> selectedFields) {
		List<Field> result = new List<Field>();

		foreach (Field f in filteredFields) {
			if (GetField(selectedFields, f.FieldName) == null) {
				result.Add(f);
			}
		}

		return result;
	}

	///<summary>
	/// Finds the field in the map
	/// @param name
	/// @return </summary>
	public static int GetFieldIndex (List<Field> fields, string name) {
		int count = fields == null ? 0 : fields.Count;                                                      
		if (count == 0) {                                                                                 
			return -1;                                                                                
		}                                                                                                 
		for (int i = 0; i < count; i++) {                                                                 
			Field field = fields[i];                                                                  
			if (field.FieldName != null && field.FieldName == name) {                                 
				return i;                                                                         
			}                                                                                         
		}                                                                                                 
		return -1;                                                                                        
	}

	///<summary>
	/// Finds the fields in the map that have the specified data type.
	/// @param dataType
	/// @return </summary>
	public static List<Field> GetFieldsByDataType (List<Field> fields, DashboardDataType dataType) {
		List<Field> retVal = new List<Field>();

		if (fields == null || fields.Count == 0) {
			return retVal;
		}

		foreach (Field field in fields) {
			if (field.FieldType == dataType) {
				retVal.Add(field);
			}
		}

		return retVal;
	}

	/* Additions to TabularDataSpec */
	public static List<Field> GetActiveFields (TabularDataSpec tabularSpec) {
		// Transposed specs keep their fields in a separate list.
		if (!tabularSpec.IsTransposed) {                                                  
			return tabularSpec.Fields;                                                        
		}                                                                                                    
		return tabularSpec.TransposedFields;
	}

	public static List<Binding> ReplaceBindings(List<Binding> bindings, String filterId, Binding binding, Binding secondaryBinding) {
		List<Binding> newBindings = DashboardModelUtils.GetBindingsExcludingFilter(bindings, filterId);

		if (binding != null) {
			newBindings.Add(binding);
		}

		if (secondaryBinding != null) {
			newBindings.Add(secondaryBinding);
		}

		return newBindings;
	}

	public static List<Binding> GetBindingsExcludingFilter (List<Binding> bindings, string gfToExclude) {

		List<Binding> ret = new List<Binding>();
		// i holds the count and n the index.
		for (int i = bindings.Count, n = 0; n < i; n += 1) {
			Binding binding = bindings[n];
			// Bindings with no global filter target are always kept.
			if (binding.Target.GlobalFilterId != null) {
				string gfId = binding.Target.GlobalFilterId;
				if (gfId != null && gfId == gfToExclude) {
					continue;
				}
			}
			ret.Add(binding);
		}
		return ret;
	}

	public static bool IsDateBasedDataType (DashboardDataType type) {
		return (( DashboardDataType.Date == type || DashboardDataType.DateTime == type) || DashboardDataType.Time == type);
	}

	public static bool IsDateOrDateTime (DashboardDataType type) {
		return (( DashboardDataType.Date == type || DashboardDataType.DateTime == type));
	}

	/// <summary>
	/// Replaces existing fields with new ones in a way that preserves the existing fields' user configuration.
	/// The original fields' order is always preserved.
	/// </summary>
	///  <param name="dataSpec"> The data specification containing the existing fields. </param>
	///  <param name="newFields"> The list of new fields. </param>
	public static void ApplyNewTabularFields(TabularDataSpec dataSpec, List<Field> newFields) {
		List<Field> oldFields = dataSpec.Fields;
		List<Field> replacementFields = new List<Field>();
		int newFieldsCount = newFields.Count;
		var oldFieldNames = new CPList();
		for (int i = 0; i < newFieldsCount; i++) {
			Field newField = newFields[i];
			Field existingField = GetField(oldFields, newField.FieldName);
			// The existing field is reused only when the name and the type both match. A type
			// change takes the new field, so settings made for the old type are dropped.
			Field selectedField = existingField != null && existingField.FieldType == newField.FieldType? existingField: newField;
			if (selectedField == existingField) {
				// If there is an existing field with the updated name and the same type, copy the properties and metadata
				// fields from the new field onto the existing field.
				selectedField.Properties = newField.Properties;
				selectedField.Metadata = newField.Metadata;
				// Metadata formatting is merged into the existing field's spec.
				// MergeFormattingSpecs leaves specs whose OverrideDefaultSettings is set
				// unchanged.
				if (selectedField.Formatting != null && newField.Metadata != null && newField.Metadata.Formatting != null)
				{
					MergeFormattingSpecs(selectedField.Formatting, newField.Metadata.Formatting);
				}
				if (DashboardModelUtils.IsDateOrDateTime(selectedField.FieldType) && DateTimeFieldSettings.IsWeekLevelEnabled(newField))
				{
					DateTimeFieldSettings.SetWeekLevelEnabled(selectedField);
				}
				selectedField.DefaultAggregation = newField.DefaultAggregation;
				selectedField.FieldLabel = newField.FieldLabel;
			} else {
				// Different types or no field existed before
				selectedField.IsHidden = existingField == null || existingField.IsHidden;
			}
			replacementFields.Add(selectedField);
			// Records the names already placed, so the second pass does not add a field twice.
			oldFieldNames.Add(selectedField.FieldName);
		}

		// Add back any existing field that hasn't been already added. At this point, this field is likely calculated or blended
		List<Field> allFields = dataSpec.Fields;
		for (int i = 0, n = allFields.Count; i < n; i++) {
			Field field = allFields[i];
			if (!oldFieldNames.Contains(field.FieldName)) {
				if (field.IsCalculated || DashboardModelUtils.IsBlendedField(field)) {
						replacementFields.Add(field);
				}
			}
		}
		dataSpec.Fields = replacementFields;
	}

	public static void UpdateFieldLabelsAndFormatting(TabularDataSpec dataSpec, VisualizationDataSpec vizSpec) {
		if (vizSpec == null){
			return;
		}

		List<Field> activeFields = GetActiveFields(dataSpec);
		CPList management = vizSpec.GetAllMeasureColumns();
		for (int i = management.Count, n = 0; n < i; n++) {
			MeasureColumnSpec measureColumn = (MeasureColumnSpec) management[n];
			SummarizationValueField valueField = measureColumn.SummarizationField;
			if (valueField != null) {
				String fieldName = valueField.FieldName;
				// Values are looked up in the active (possibly transposed) field list.
				Field valField = (fieldName == null ? null : GetField(activeFields, fieldName));
				if (valField != null) {
					valueField.FieldLabel = GetFieldDisplayName(valField);
					valueField.MetadataFormatting = valField.Metadata == null ? null : valField.Metadata.Formatting;
					// Metadata formatting is merged only into specs the user has not overridden.
					if (valueField.Formatting != null && !valueField.Formatting.OverrideDefaultSettings && valueField.MetadataFormatting != null)
					{
						DashboardModelUtils.MergeFormattingSpecs(valueField.Formatting, valueField.MetadataFormatting);
					}
				}
			}
		}
	}

	private static bool IsPostTransformationAvailable(Widget widget, IDataTable dataTable)
	{
		// Shared precondition: there must be a widget, at least one data row and a non-empty
		// visualization spec.
		if (widget == null || dataTable == null || dataTable.RowCount == 0)
		{
			return false;
		}

		if (widget.VisualizationDataSpec == null || widget.VisualizationDataSpec.IsEmpty)
		{
			return false;
		}

		return true;
	}

	private static int GetNumberOfOutputDimensionColumns(HierarchyVisualizationDataSpec hs)
	{
		int rowCount = hs.Rows.Count;
		int adHocCols = NativeDataLayerUtility.IsNullInt(hs.AdHocFields) ? 0 : Math.Min(rowCount, NativeDataLayerUtility.UnwrapInt(hs.AdHocFields));
		return adHocCols > 1 ? rowCount + 1 - adHocCols : rowCount;
	}

	public  static bool IsForecastingAvailable(Widget widget, IDataTable dataTable)
	{
		if (!IsPostTransformationAvailable(widget, dataTable))
		{
			return false;
		}
		if (widget.VisualizationDataSpec is HierarchyVisualizationDataSpec hs)
		{
			// Forecasting needs exactly one output dimension column after ad hoc fields are folded
			// together.
			if (hs.Rows == null || GetNumberOfOutputDimensionColumns(hs) != 1)
			{
				return false;
			}
			DimensionColumnSpec dim = hs.Rows[0];
			DashboardDataType dimType = dim.Type;
			// A numeric dimension, or a type left at the enum default, does not qualify for
			// forecasting.
			if (dimType == DashboardDataType.Number || dimType == default)
			{
				return false;
			}
			// Forecasting needs the dimension in ascending natural order, so a descending sort or
			// a sort by another field rules it out.
			if (dim.Sorting == DashboardSortingType.Desc || dim.SortByField != null)
			{
				return false;
			}
			CPList measureColumns = hs.GetAllMeasureColumns();
			if (measureColumns == null || measureColumns.Count == 0)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	public static  bool IsForecastingSupportedByData(IDataTable dataTable)
	{
		if (dataTable == null)
		{
			return false;
		}
		// The totals row is not data, so it is left out of the count. For example, 9 rows
		// including totals give 8, which is just enough.
		int rows = dataTable.RowCount;
		if (dataTable.HasTotalsRow())
		{
			rows--;
		}
		return rows >= 8;
	}

	public  static bool IsLinearRegressionAvailable(Widget widget, IDataTable dataTable)
	{
		if (!IsPostTransformationAvailable(widget, dataTable))
		{
			return false;
		}
		if (widget.VisualizationDataSpec is HierarchyVisualizationDataSpec spec)
		{
			if (GetDimensionColumnCount(spec) != 1)
			{
				return false;
			}
			CPList measureColumns = spec.GetAllMeasureColumns();
			if (measureColumns == null || measureColumns.Count == 0)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	private static int GetDimensionColumnCount(HierarchyVisualizationDataSpec spec)
	{
		if (spec == null || spec.Rows.Count == 0)
		{
			return 0;
		}

		int adhocCount;
		if (NativeDataLayerUtility.IsNullInt(spec.AdHocFields))
		{
			adhocCount = 1;
		}
		else
		{
			int count = Math.Max(1, NativeDataLayerUtility.UnwrapInt(spec.AdHocFields));
			adhocCount = Math.Min(spec.Rows.Count, count);
		}
		return spec.Rows.Count - adhocCount + 1;
	}

	public  static bool IsOutliersAvailable(Widget widget, IDataTable dataTable)
	{
		if (!IsPostTransformationAvailable(widget, dataTable))
		{
			return false;
		}
		if (widget.VisualizationDataSpec is HierarchyVisualizationDataSpec spec)
		{
			if (GetDimensionColumnCount(spec) != 1)
			{
				return false;
			}
			CPList measureColumns = spec.GetAllMeasureColumns();
			if (measureColumns == null || measureColumns.Count == 0)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	///<summary>
	/// Check if pre-transformation are enabled
	/// @param widget
	/// @return </summary>
	public static bool IsPreTransformationEnabled (Widget widget) {
		DataSpec spec = widget.DataSpec;
		if (spec is TabularDataSpec) {
			TabularDataSpec tsSpec = (TabularDataSpec)spec;
			return (tsSpec.ServiceAdditionalTables != null && tsSpec.ServiceAdditionalTables.Count > 0);
		}
		return false;
	}
 
	///<summary>
 	/// Provides Fields List but the ones that doesn't contain the required alias
 	/// @param fields
 	/// @param alias
 	/// @return </summary>
	public static List<Field> GetFieldsExcludingAlias (List<Field> fields, string alias) {
		List<Field> retVal = new List<Field>();
		
		for (int i = fields.Count, n = 0; n < i; n += 1) {
			Field field = fields[n];
			string fieldAlias = field.TableAlias;
			// When both aliases are null the field is dropped. Otherwise it is kept unless the two
			// aliases are equal.
			if (alias != null || fieldAlias != null) {
				if (alias == null || fieldAlias == null || !alias.Equals(fieldAlias)) {
					retVal.Add(field);
				}
			}
		}
		return retVal;
	}

	///<summary>
	/// Returns true if the given widget is backed by a scripting widget
	/// @param w
	/// @return </summary>
	public static bool IsScriptingWidget (Widget w) {
		return w.VisualizationSettings is ScriptVisualizationSettings;  
	}
	
	///<summary>
	/// Returns the key that will be used given the selection/drill down state of the widget.
	/// For example if the user has selected East and Chandler from the drill down selection
	/// hierarchy in xsd the key will be East_Chandler.
	/// @param w
	/// @return Return </summary>
	public static string GetDrillDownPath (Widget w) {
		if (w == null || w.VisualizationDataSpec == null) {
			return "";
		}
		VisualizationDataSpec vs = w.VisualizationDataSpec;
		if (!(vs is HierarchyVisualizationDataSpec)) {
			return "";
		}
		HierarchyVisualizationDataSpec hs = (HierarchyVisualizationDataSpec)vs;
		List<DimensionColumnSpec> columns = hs.Rows;
		if (columns == null || columns.Count == 0) {
			return "";
		}
		// Only the first row dimension defines the drill-down state.
		DimensionColumnSpec dimCol = columns[0];
		XmlaDimensionElement xmlaElement = dimCol.XmlaElement;
		// An XMLA element takes priority over the tabular summarization field.
		if (xmlaElement != null) {
			return GetDrillDownPathXmla(xmlaElement);
		}
		SummarizationDimensionField summarizationField = dimCol.SummarizationField;
		if (summarizationField != null) {
			return GetDrillDownPathTabular(summarizationField);
		}
		return "";
	}
	
	///<summary>
	///  Returns the path element for the label, or "_null_" when the label is null
	/// @param label
	/// @return </summary>
	public static string GetDrillDownPathElement (string label) {
		if (label != null) {
			return label;
		}
		return "_null_";
	}

	///<summary>
	/// Helper function to get the current depth the user is at in the data selection.
	/// @return 0 means no data has been selected and they are at the root. 1 means the node at the
	/// root corresponds to their selection and so on.
	///
	/// @since 13.1.2.3 </summary>
	public static int GetCurrentDrillDownLevel (Widget widget) {
		if (widget == null || widget.VisualizationDataSpec == null) {
			return 0;
		}
		VisualizationDataSpec vs = widget.VisualizationDataSpec;
		if (vs is HierarchyVisualizationDataSpec) {
			HierarchyVisualizationDataSpec hs = (HierarchyVisualizationDataSpec)vs;
			if (hs.Rows != null && hs.Rows.Count > 0) {
				DimensionColumnSpec dimCol = hs.Rows [0];
				XmlaDimensionElement xmlaElement = dimCol.XmlaElement;
				// The level is the number of drilled members. A null list means the root, level 0.
				if (xmlaElement != null) {
					if (xmlaElement.DrillDownMembers != null)
						return xmlaElement.DrillDownMembers.Count;
					return 0;
				}
				SummarizationDimensionField summarizationField = dimCol.SummarizationField;
				if (summarizationField != null) {
					if (summarizationField.DrillDownElements != null)
						return summarizationField.DrillDownElements.Count;
					return 0;
				}


			}
		}

		return 0;
	}

	public static String ApplySpecialDateFormatting(DateTime value, String dateFormat)
	{
			// Quarter and semester placeholders are replaced with literal text before the standard
			// formatting runs.
			dateFormat = ProcessSpecialDateFormatting(dateFormat, value);
			return NativeDateUtility.GetStringForDate(value, dateFormat, true);
	}

        /** Placeholder for the Quarter format specifier. */
	private const string QuarterFormatSpecifier = "QQ";

            /** Placeholder for the Semester format specifier. */
	private const string SemesterFormatSpecifier = "WW";

	public static string ProcessSpecialDateFormatting(string dateFormat, DateTime value)
	{
		// Quarter is handled before semester. A format holding both gets each replaced once per
		// occurrence.
		if (dateFormat.Contains(QuarterFormatSpecifier))
		{
			int quarterNumber = GetQuarterNumber(value);

			string strLocalizedQuarter = NativeDataLayerLocalizeUtil.Localize(
				"QuarterShortText",
				NativeDataLayerUtility.IntToString((quarterNumber))
			);

			// The localized text is wrapped in single quotes, so the date formatter outputs it
			// literally.
			dateFormat = dateFormat.Replace(QuarterFormatSpecifier, "'" + (strLocalizedQuarter) + "'");
		}

		if (dateFormat.Contains((SemesterFormatSpecifier)))
		{
			int semesterNumber = 0;
			semesterNumber = GetSemesterNumber(value);
			string strLocalizedSemester = NativeDataLayerLocalizeUtil.Localize(
				"SemesterShortText",
				NativeDataLayerUtility.IntToString(semesterNumber)
			);
			dateFormat = dateFormat.Replace(SemesterFormatSpecifier, "'" + (strLocalizedSemester) + "'");
		}

		return dateFormat;
	}

	/**
	 * Returns the label from the metadata if present
	 * @param field
	 * @return
	 */
	public static String GetFieldLabelFromMetadata(Field field)
	{
		FieldMetadata dashboardFieldMetadata = field.Metadata;
		if (dashboardFieldMetadata != null)
		{
			// See if the label from metadata exists, is valid, and has a value.
			string label = dashboardFieldMetadata.Label;
			if (!CPStringUtility.IsBlank(label))
			{
				return label;
			}
		}

		return null;
	}

	/**
	 * Computes the field display name and takes into account any hacks that we've put in place since the
	 * beginning of time. Guessing is done from top to bottom based on this order:
	 *
	 * <ol>
	 * <li>UserCaption</li>
	 * <li>fieldMetadata.Label</li>
	 * <li>field.fieldLabel</li>
	 * <li>field.fieldName</li>
	 * </ol>
	 * @param field the field to display
	 * @return the display name for the field
	 */
	static public String GetFieldDisplayName(Field field) {
		return GetFieldDisplayName(field, true);
	}

	static public String GetFieldDisplayName(Field field, bool includeUserCaption) {
		// Blank captions and labels fall through to the next source. FieldName is returned even
		// when it is blank.
		if (includeUserCaption && !CPStringUtility.IsBlank(field.UserCaption))
		{
			return field.UserCaption;
		}

		String labelFromMetadata = GetFieldLabelFromMetadata(field);
		if (labelFromMetadata != null)
		{
			return labelFromMetadata;
		}

		if (!CPStringUtility.IsBlank(field.FieldLabel))
		{
			return field.FieldLabel;
		}

		return field.FieldName;
	}

	static public string GetSummarizationValueFieldDisplayCaption (SummarizationValueField valueField) {
		if (!CPStringUtility.IsBlank(valueField.UserCaption))
		{
			return valueField.UserCaption;
		}

		if (!CPStringUtility.IsBlank(valueField.FieldLabel))
		{
			return valueField.FieldLabel;
		}

		return valueField.FieldName;
	}

	public static void MergeFormattingSpecs(FormattingSpec target, FormattingSpec metadataSpec) {
		// User-overridden formatting is never replaced by metadata. Mismatched spec types are left
		// as they are.
		if (!target.OverrideDefaultSettings) {
			// If the spec type is Number, copy all metadata properties onto it
			if (target is NumberFormattingSpec && metadataSpec is NumberFormattingSpec) {
				NumberFormattingSpec numberTarget = ((NumberFormattingSpec)target);
				NumberFormattingSpec numberMetadataSpec = ((NumberFormattingSpec)metadataSpec);
				numberTarget.FormatType = numberMetadataSpec.FormatType;
				numberTarget.DecimalDigits = numberMetadataSpec.DecimalDigits;
				numberTarget.CurrencySymbol = numberMetadataSpec.CurrencySymbol;
				numberTarget.ShowGroupingSeparator = numberMetadataSpec.ShowGroupingSeparator;
				numberTarget.ShowDataLabelsInChart = numberMetadataSpec.ShowDataLabelsInChart;
			} else if (target is DateFormattingSpec && metadataSpec is DateFormattingSpec) {
				String metadataDateFormat = ((DateFormattingSpec)metadataSpec).DateFormat;
				// A null metadata date format keeps the target's current format.
				if (metadataDateFormat != null) {
					((DateFormattingSpec)target).DateFormat = metadataDateFormat;
				}
			}
		}
	}

	public static String GetAssetUrl(Widget widget) {
		if (widget != null && widget.DataSpec != null && widget.DataSpec.DataSourceItem != null) {
			BaseDataSourceItem dataSourceItem = widget.DataSpec.DataSourceItem;
			// When there is a resource item, the URL property is read from it instead of from the
			// item itself.
			if (dataSourceItem.ResourceItem != null) {
				dataSourceItem = dataSourceItem.ResourceItem;
			}

			// Returns null when the property is absent. A non-string value would fail the cast.
			return (String)dataSourceItem.Properties.GetObjectValue(EngineConstants.UrlPropertyName);
		}

		return null;
	}

	/**
	 * Get the quarter for the specified date
	 *
	 * @param value
	 *            the date to use
	 * @return the quarter
	 */
	private static int GetQuarterNumber(DateTime value) {
		// Months 1–3 map to 1 and 10–12 to 4. For example, May (5) gives (4/3)+1 = 2.
		return ((NativeDataLayerUtility.GetMonth(value) - 1) / 3) + 1;
	}

	/**
	 * Get the semester for the specified date
	 *
	 * @param value
	 *            the date to use
	 * @return the semester
	 */
	private static int GetSemesterNumber(DateTime value) {
		// Months 1–6 map to 1 and 7–12 to 2. For example, July (7) gives (6/6)+1 = 2.
		return ((NativeDataLayerUtility.GetMonth(value) - 1) / 6) + 1;
	}
}
}
