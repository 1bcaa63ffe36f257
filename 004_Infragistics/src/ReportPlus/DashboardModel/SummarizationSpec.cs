/*
 * Describes how data is summarized: which fields go on rows and columns, which values are
 * aggregated, the grand-total switches and the drill-down state of an ad hoc hierarchy. A new spec
 * gets three empty lists, while AdHocExpandedElements stays null unless JSON supplies it, which
 * GetAdHocExpandedElementsUnder allows for. The query helpers only read Values, Rows and Columns;
 * the Remove methods change Values in place, and CopyRemovingAxes works on a copy. The drill-down
 * members all derive from DrillDownPath, which is rebuilt from the rows on each call.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// How a tabular data spec is summarized: row and column dimension fields, value fields,
	/// grand totals, and the ad hoc hierarchy state (number of ad hoc fields, drill-down and
	/// expanded elements).
	/// </summary>
	public class SummarizationSpec : IDashboardModelObject, IJSONSerializable
	{
		public List<SummarizationDimensionField> Rows { get; set; }
		public List<SummarizationDimensionField> Columns { get; set; }
		public List<SummarizationValueField> Values { get; set; }
		public bool HideGrandTotalRow { get; set; }
		public bool HideGrandTotalCol { get; set; }
		public bool OptionalTotals { get; set; }
		public bool KeepOriginalNameForAggregatedFields { get; set; }
		public int? AdHocFields { get; set; }
		public List<AdHocExpandedElement> AdHocExpandedElements { get; set; }

		public SummarizationSpec()
		{
			Rows = new List<SummarizationDimensionField>();
			Columns = new List<SummarizationDimensionField>();
			Values = new List<SummarizationValueField>();
		}

		public SummarizationSpec(SummarizationSpec other)
		{
			Rows = CloneListUtils.CloneList(other.Rows, new List<SummarizationDimensionField>());
			Columns = CloneListUtils.CloneList(other.Columns, new List<SummarizationDimensionField>());
			Values = CloneListUtils.CloneList(other.Values, new List<SummarizationValueField>());
			HideGrandTotalRow = other.HideGrandTotalRow;
			HideGrandTotalCol = other.HideGrandTotalCol;
			OptionalTotals = other.OptionalTotals;
			KeepOriginalNameForAggregatedFields = other.KeepOriginalNameForAggregatedFields;
			AdHocFields = other.AdHocFields;
			AdHocExpandedElements = CloneListUtils.CloneList(other.AdHocExpandedElements, new List<AdHocExpandedElement>());
		}

		/// <summary>
		/// Chaining to this() creates the three lists first, so ReadFields can add to them; a key
		/// that is absent leaves its list empty.
		/// </summary>
		public SummarizationSpec(IReadOnlyDictionary<string, object> json)
			: this()
		{
			ReadFields(json, "Rows", Rows);
			ReadFields(json, "Columns", Columns);
			ReadFields(json, "Values", Values);
			HideGrandTotalRow = JsonUtility.LoadBool(json, "HideGrandTotalRow");
			HideGrandTotalCol = JsonUtility.LoadBool(json, "HideGrandTotalCol");
			OptionalTotals = JsonUtility.LoadBool(json, "OptionalTotals");
			KeepOriginalNameForAggregatedFields = JsonUtility.LoadBool(json, "KeepOriginalNameForAggregatedFields");
			AdHocFields = JsonUtility.LoadOptionalInt(json, "AdHocFields");
			// Without the key, AdHocExpandedElements is left null, not empty.
			if (JsonUtility.ContainsKey(json, "AdHocExpandedElements"))
			{
				AdHocExpandedElements = new List<AdHocExpandedElement>();
				CPList list = NativeDataLayerUtility.GetJsonList(json, "AdHocExpandedElements");
				for (int i = 0; i < list.Count; i++)
				{
					AdHocExpandedElements.Add(new AdHocExpandedElement(NativeDataLayerUtility.GetJsonObject(list[i])));
				}
			}
		}

		/// <summary>
		/// Builds each entry through SummarizationBaseField.FromJson and keeps it only if it is a
		/// T. An entry of another field kind, or one for which FromJson gives null, is skipped
		/// instead of failing the load.
		/// </summary>
		private static void ReadFields<T>(IReadOnlyDictionary<string, object> json, string name, List<T> target) where T : SummarizationBaseField
		{
			if (!JsonUtility.ContainsKey(json, name))
				return;
			CPList list = NativeDataLayerUtility.GetJsonList(json, name);
			for (int i = 0; i < list.Count; i++)
			{
				var field = SummarizationBaseField.FromJson(NativeDataLayerUtility.GetJsonObject(list[i])) as T;
				if (field != null)
					target.Add(field);
			}
		}

		public virtual object Clone()
		{
			return new SummarizationSpec(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveContainer(json, "Rows", Rows);
			JsonUtility.SaveContainer(json, "Columns", Columns);
			JsonUtility.SaveContainer(json, "Values", Values);
			JsonUtility.SaveBool(json, "HideGrandTotalRow", HideGrandTotalRow);
			JsonUtility.SaveBool(json, "HideGrandTotalCol", HideGrandTotalCol);
			JsonUtility.SaveBool(json, "OptionalTotals", OptionalTotals);
			JsonUtility.SaveBool(json, "KeepOriginalNameForAggregatedFields", KeepOriginalNameForAggregatedFields);
			JsonUtility.SaveOptionalInt(json, "AdHocFields", AdHocFields);
			JsonUtility.SaveContainer(json, "AdHocExpandedElements", AdHocExpandedElements);
			return json;
		}

		#region Values

		/// <summary>
		/// Linear scan that returns the first value field with exactly that name, or null; with
		/// duplicate names, the later ones are never found.
		/// </summary>
		public SummarizationValueField ValueField(string fieldName)
		{
			foreach (var v in Values)
			{
				if (v.FieldName == fieldName)
					return v;
			}
			return null;
		}

		/// <summary>
		/// The fields of the list that are value fields of this spec.
		/// </summary>
		public List<Field> FilterValueFields(List<Field> fields)
		{
			// Keeps the input order and calls ValueField once per field, so the cost is the number
			// of fields times the number of Values.
			var result = new List<Field>();
			foreach (var f in fields)
			{
				if (ValueField(f.FieldName) != null)
					result.Add(f);
			}
			return result;
		}

		public bool HasVisibleValues()
		{
			foreach (var v in Values)
			{
				if (!v.IsHidden)
					return true;
			}
			return false;
		}

		public int AxesCount
		{
			// Counts fields on both axes; a spec with two row fields and one column field gives 3.
			get { return Rows.Count + Columns.Count; }
		}

		public void AddRegularRow(string fieldName)
		{
			Rows.Add(new SummarizationRegularField { FieldName = fieldName });
		}

		public List<SummarizationValueField> NonCalculatedValueFields
		{
			get { return DashboardModelUtils.GetNonCalculatedValueFields(this); }
		}

		public List<SummarizationValueField> CalculatedValueFields
		{
			get
			{
				var result = new List<SummarizationValueField>();
				foreach (var v in Values)
				{
					if (v.IsCalculated)
						result.Add(v);
				}
				return result;
			}
		}

		public bool HasPostCalculatedValues()
		{
			return CalculatedValueFields.Count > 0;
		}

		public bool HasSortingInValues()
		{
			foreach (var v in Values)
			{
				if (v.Sorting != DashboardSortingType.None)
					return true;
			}
			return false;
		}

		public bool HasFilteringInValues()
		{
			foreach (var v in Values)
			{
				// A null filter and an AllValues filter both count as no filtering.
				if (v.Filter != null && v.Filter.FilterType != DashboardFilterEnumType.AllValues)
					return true;
			}
			return false;
		}

		public bool HasGrandTotals()
		{
			// True when the grand total row is shown, or when the column total is shown and there
			// are column fields to total. Example: HideGrandTotalRow true, HideGrandTotalCol false
			// and no Columns gives false.
			return !HideGrandTotalRow || (!HideGrandTotalCol && Columns.Count > 0);
		}

		public bool IsSortByFieldUsed()
		{
			foreach (var d in Rows)
			{
				if (d.SortByField != null)
					return true;
			}
			foreach (var d in Columns)
			{
				if (d.SortByField != null)
					return true;
			}
			return false;
		}

		public void RemoveHiddenValues()
		{
			Values.RemoveAll(v => v.IsHidden);
		}

		public void RemovePostCalculated()
		{
			Values.RemoveAll(v => v.IsCalculated);
		}

		public void RemoveFilteringInValues()
		{
			// Clears the filter on every value field in place; no field is removed from Values.
			foreach (var v in Values)
				v.Filter = null;
		}

		/// <summary>
		/// A copy without the row and/or column fields, used for total queries.
		/// </summary>
		public SummarizationSpec CopyRemovingAxes(bool removeRows, bool removeColumns)
		{
			// The chosen axes are cleared only on the copy built by the copy constructor.
			var copy = new SummarizationSpec(this);
			if (removeRows)
				copy.Rows.Clear();
			if (removeColumns)
				copy.Columns.Clear();
			return copy;
		}

		#endregion

		#region Ad hoc hierarchy

		/// <summary>
		/// A date hierarchy has a date field in the first row; all its levels share that field.
		/// </summary>
		public bool IsDateHierarchy
		{
			get { return Rows.Count > 0 && Rows[0] is SummarizationDateField; }
		}

		/// <summary>
		/// The drilled-down path: for a date hierarchy the first row's drill-down list, otherwise
		/// the first drill-down element of each row up to the first row without one.
		/// </summary>
		public List<string> DrillDownPath
		{
			get
			{
				// Example: rows A, B and C with drill-down lists [x], [y, z] and empty give [x,
				// y], because C stops the walk. For a date hierarchy whose first row holds [p, q],
				// the whole list [p, q] is the path.
				var path = new List<string>();
				if (IsDateHierarchy)
				{
					if (Rows[0].DrillDownElements != null)
						path.AddRange(Rows[0].DrillDownElements);
					return path;
				}
				foreach (var row in Rows)
				{
					if (row.DrillDownElements == null || row.DrillDownElements.Count == 0)
						break;
					path.Add(row.DrillDownElements[0]);
				}
				return path;
			}
		}

		public int DrillDownLevelsCount
		{
			get { return DrillDownPath.Count; }
		}

		public bool HasDrillDown(int level)
		{
			// A negative level counts as drilled down, since only the upper bound is checked.
			return level < DrillDownLevelsCount;
		}

		public string DrillDownElementAtLevel(int level)
		{
			var path = DrillDownPath;
			// Out-of-range levels, negative ones included, give null. Each call rebuilds the path,
			// as HasDrillDown and DrillDownLevelsCount also do.
			return level >= 0 && level < path.Count ? path[level] : null;
		}

		/// <summary>
		/// The expanded elements that are direct children of the given path.
		/// </summary>
		public List<AdHocExpandedElement> GetAdHocExpandedElementsUnder(List<string> path)
		{
			var result = new List<AdHocExpandedElement>();
			// A spec without expanded elements yields an empty list rather than throwing.
			if (AdHocExpandedElements == null)
				return result;
			foreach (var e in AdHocExpandedElements)
			{
				if (AdHocExpandedElement.IsParent(e.Path, path))
					result.Add(e);
			}
			return result;
		}

		#endregion
	}
}
