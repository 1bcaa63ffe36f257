/*
 * Holds the data request for a relational or spreadsheet source: the field list (with a separate
 * transposed list), quick filters, a summarization spec, and tables joined in for blending.
 * Instances are built empty, copied from another instance through CloneListUtils and CloneUtils,
 * or read from a JSON dictionary. ToJson writes back the same keys the JSON constructor reads,
 * plus the base DataSourceItem, Expiration and Bindings. The helper methods look up quick filters
 * and joined tables, add joined fields, and rewrite a value field into a calculated expression.
 * The rewriting and row methods read and change Fields and SummarizationSpec together, so
 * SummarizationSpec must be set before they run.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Data spec to support relational and excel data sources
	/// </summary>
	public class TabularDataSpec : DataSpec, IDashboardModelObject
	{
		/// <summary>
		/// Transposes columns to rows if true
		/// </summary>
		public bool IsTransposed { get; set; }

		/// <summary>
		/// Fields usable in data layer
		/// </summary>
		public List<Field> Fields { get; set; }

		/// <summary>
		/// Transposed fields usable in data layer
		/// </summary>
		public List<Field> TransposedFields { get; set; }

		/// <summary>
		/// Quick filters
		/// </summary>
		public List<QuickFilter> QuickFilters { get; set; }

		/// <summary>
		/// Summarization spec
		/// </summary>
		public SummarizationSpec SummarizationSpec { get; set; }

		/// <summary>
		/// Additional tables to join with main datasource item
		/// </summary>
		public List<AdditionalTable> AdditionalTables { get; set; }

		/// <summary>
		/// Additional tables based on service data sources for blending
		/// </summary>
		public List<ServiceAdditionalTable> ServiceAdditionalTables { get; set; }

		/// <summary>
		/// Field list sort order: it's need for sorting field list
		/// </summary>
		public DashboardSortingType FieldListSorting { get; set; }

		/// <summary>
		/// Every list starts empty rather than null, so AddAdditionalFields and the lookup loops
		/// can add or iterate without checks; SummarizationSpec is left null here.
		/// </summary>
		public TabularDataSpec()
		{
			this.Fields = new List<Field>();
			this.TransposedFields = new List<Field>();
			this.QuickFilters = new List<QuickFilter>();
			this.AdditionalTables = new List<AdditionalTable>();
			this.ServiceAdditionalTables = new List<ServiceAdditionalTable>();
			this.FieldListSorting = DashboardSortingType.Asc;
		}

		#region Clone

		/// <summary>
		/// Each list is rebuilt into a new List instance, so adding or removing entries on this
		/// spec leaves the source spec's lists unchanged.
		/// </summary>
		public TabularDataSpec(TabularDataSpec other) : base(other)
		{
			this.IsTransposed = other.IsTransposed;
			this.Fields = CloneListUtils.CloneList(other.Fields, new List<Field>());
			this.TransposedFields = CloneListUtils.CloneList(other.TransposedFields, new List<Field>());
			this.QuickFilters = CloneListUtils.CloneList(other.QuickFilters, new List<QuickFilter>());
			this.SummarizationSpec = (SummarizationSpec)CloneUtils.CloneObject(other.SummarizationSpec);
			this.AdditionalTables = CloneListUtils.CloneList(other.AdditionalTables, new List<AdditionalTable>());
			this.ServiceAdditionalTables = CloneListUtils.CloneList(other.ServiceAdditionalTables, new List<ServiceAdditionalTable>());
			this.FieldListSorting = other.FieldListSorting;
		}

		#endregion

		#region IJSONSerializable Members

		/// <summary>
		/// Each collection key is read only when present; otherwise an empty list is kept, so a
		/// document without "Fields" or "QuickFilters" still gives non-null lists. A missing
		/// "SummarizationSpec" leaves that property null.
		/// </summary>
		public TabularDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
		{
			this.IsTransposed = json.LoadBool("IsTransposed");

			this.Fields = new List<Field>();
			if (json.ContainsKey("Fields"))
			{
				var arr = json.GetJsonList("Fields");

				for (int i = 0, ln = arr.Count; i < ln; i++)
					this.Fields.Add(new Field(arr[i].GetJsonObject()));
			}

			this.TransposedFields = new List<Field>();
			if (json.ContainsKey("TransposedFields"))
			{
				var arr = json.GetJsonList("TransposedFields");

				for (int i = 0, ln = arr.Count; i < ln; i++)
					this.TransposedFields.Add(new Field(arr[i].GetJsonObject()));
			}

			this.QuickFilters = new List<QuickFilter>();
			if (json.ContainsKey("QuickFilters"))
			{
				var qfs = json.GetJsonList("QuickFilters");

				for (int i = 0, ln = qfs.Count; i < ln; i++)
					this.QuickFilters.Add(new QuickFilter(qfs[i].GetJsonObject()));
			}

			if (json.ContainsKey("SummarizationSpec"))
				this.SummarizationSpec = new SummarizationSpec(json["SummarizationSpec"].GetJsonObject());

			this.AdditionalTables = new List<AdditionalTable>();
			if (json.ContainsKey("AdditionalTables"))
			{
				var arr = json.GetJsonList("AdditionalTables");

				for (int i = 0, ln = arr.Count; i < ln; i++)
					this.AdditionalTables.Add(new AdditionalTable(arr[i].GetJsonObject()));
			}
			this.ServiceAdditionalTables = new List<ServiceAdditionalTable>();
			if (json.ContainsKey("ServiceAdditionalTables"))
			{
				var arr = json.GetJsonList("ServiceAdditionalTables");

				for (int i = 0, ln = arr.Count; i < ln; i++)
					this.ServiceAdditionalTables.Add(new ServiceAdditionalTable(arr[i].GetJsonObject()));
			}

			this.FieldListSorting = DashboardEnumDeserialization.ReadSortingType(json.LoadString("FieldListSorting"));
		}

		/// <summary>
		/// Because this uses new rather than override, it runs only when called through a reference
		/// typed as TabularDataSpec; calls through a base-typed reference reach the base Clone
		/// instead.
		/// </summary>
		public new object Clone()
		{
			return new TabularDataSpec(this);
		}

		/// <summary>
		/// "_type" records the concrete class name next to the fields; the base members
		/// DataSourceItem, Expiration and Bindings are written here as well, since nothing else in
		/// this method adds them.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			var dic = new Dictionary<string, object>();

			dic.SaveObject("_type", this.GetClassTypeName());
			dic.SaveJsonObject("DataSourceItem", this.DataSourceItem);
			dic.SaveInt("Expiration", this.Expiration);
			dic.SaveJsonObject("Bindings", this.Bindings);
			dic.SaveBool("IsTransposed", this.IsTransposed);
			dic.SaveContainer("Fields", this.Fields);
			dic.SaveContainer("TransposedFields", this.TransposedFields);
			dic.SaveContainer("QuickFilters", this.QuickFilters);
			dic.SaveJsonObject("SummarizationSpec", this.SummarizationSpec);
			dic.SaveContainer("AdditionalTables", this.AdditionalTables);
			dic.SaveContainer("ServiceAdditionalTables", this.ServiceAdditionalTables);
			dic.SaveObject("FieldListSorting", DashboardEnumSerialization.WriteSortingType(this.FieldListSorting));

			return dic;
		}

		/// <summary>
		/// Looks up each row dimension by name in TransposedFields when IsTransposed is true,
		/// otherwise in Fields, and returns true on the first one sorted Desc. Rows with no
		/// matching field are skipped, and SummarizationSpec must be non-null. Example: with rows
		/// Region and Year where only Year sorts Desc, the loop returns true on Year.
		/// </summary>
		public bool HasDescendingSortingInRows()
		{
			List<Field> fields = this.IsTransposed ? this.TransposedFields : this.Fields;
			foreach (var dimension in this.SummarizationSpec.Rows)
			{
				Field field = DashboardModelUtils.GetField(fields, dimension.FieldName);
				if (field != null && field.Sorting == DashboardSortingType.Desc)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Creates a list of fields (without subfields) from json definition
		/// </summary>
		/// <param name="jsonFields">json definition</param>
		public static List<Field> FieldListFromJson(CPList jsonFields)
		{
			// Produces one Field per JSON entry, in the same order; an empty list yields an empty
			// result.
			var flds = new List<Field>();
			for (int i = 0, ln = jsonFields.Count; i < ln; i++)
				flds.Add(new Field(jsonFields[i].GetJsonObject()));
			return flds;
		}

		#endregion

		/// <summary>
		/// Only AdditionalTables count here; entries in ServiceAdditionalTables do not make this
		/// true.
		/// </summary>
		public bool ContainsBlending
		{
			get { return this.AdditionalTables != null && this.AdditionalTables.Count > 0; }
		}

		/// <summary>
		/// These capability flags are constant for every tabular spec.
		/// </summary>
		public override bool SupportsDateAggregation
		{
			get { return true; }
		}

		public override bool SupportsDataFilters
		{
			get { return true; }
		}

		public override bool IsTabular
		{
			get { return true; }
		}

		public override bool IsXmla
		{
			get { return false; }
		}

		public override bool SupportsNumericAggregation
		{
			get { return true; }
		}
		
		/// <summary>
		/// Finds a quickfilter by its associated field name
		/// </summary>
		/// <param name="fieldName">associated field name</param>
		public QuickFilter GetQuickFilter(string fieldName)
		{
			// Returns the first quick filter whose FieldName equals the argument by ordinal string
			// comparison. Returns null when the list or the name is null, or when nothing matches.
			if (this.QuickFilters == null || fieldName == null) return null;

			for (int i = 0; i < this.QuickFilters.Count; i++)
			{
				QuickFilter qf = this.QuickFilters[i];
				if (qf.FieldName == fieldName)
				{
					return qf;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds an additional table joined on the given fields, together with its fields
		/// </summary>
		public void AddAdditionalFields(TabularDataSpec aDataSpec, string alias, string leftField,
			string rightField, bool fieldsAlreadyPrefixed)
		{
			// Registers aDataSpec as a joined table under alias with a single join condition. The
			// left side is the bracketed main field and the right side is the alias-qualified
			// bracketed field. Example: alias "t1", leftField "Id", rightField "CustId" give
			// "[Id]" and "t1.[CustId]".
			var blending = new AdditionalTable();
			blending.Alias = alias;
			blending.DataSpec = aDataSpec;
			JoinCondition joinCondition = new JoinCondition();
			joinCondition.LeftFieldName = "[" + leftField + "]";
			joinCondition.RightFieldName = alias + ".[" + rightField + "]";
			blending.JoinConditions.Add(joinCondition);
			this.AdditionalTables.Add(blending);
			// Each field of the joined spec is copied through the Field copy constructor, tagged
			// with the alias and appended to Fields. Unless fieldsAlreadyPrefixed is true, its
			// name becomes "alias.name", for example "t1.Amount".
			foreach (Field field in aDataSpec.Fields)
			{
				Field clone = new Field(field);
				if (!fieldsAlreadyPrefixed)
				{
					clone.FieldName = alias + "." + clone.FieldName;
				}
				clone.TableAlias = alias;
				this.Fields.Add(clone);
			}
		}

		/// <summary>
		/// Braces are doubled before brackets are turned into braces, so original braces stay
		/// distinguishable from converted brackets. Example: "[A]+{B}" becomes "[A]+{{B}}" and then
		/// "{A}+{{B}}". Swapping the order would double the converted brackets as well.
		/// </summary>
		private static string FieldNameFromExpression(string expression)
		{
			return expression.Replace("{", "{{").Replace("}", "}}").Replace("[", "{").Replace("]", "}");
		}

		/// <summary>
		/// Replaces value field definition with expression with possibility to refer field defintion
		/// </summary>
		/// <param name="valueFieldName">name of value field to replace</param>
		/// <param name="replacementExpression">replacement expression</param>
		/// <param name="errorHandler">error handler</param>
		public string ReplaceValueFieldWithExpression(string valueFieldName, string replacementExpression, DataLayerErrorBlock errorHandler)
		{
			// Expects SummarizationSpec to hold a value field named valueFieldName. That field is
			// renamed to the name, "__" and the escaped expression. Example: "Sales" with
			// "[Price]*[Qty]" becomes "Sales__{Price}*{Qty}". The field is then marked calculated
			// with that expression.
			SummarizationValueField oldField = this.SummarizationSpec.ValueField(valueFieldName);
			oldField.FieldName = valueFieldName + "__" + FieldNameFromExpression(replacementExpression);
			oldField.Expression = replacementExpression;
			oldField.IsCalculated = true;
			// When GetReferencedColumns returns null, the method returns null, and the rename and
			// expression set above stay applied.
			var referencedFields = ExpressionParser.GetReferencedColumns(replacementExpression, errorHandler);
			if (referencedFields == null) return null;
			// Each referenced column gets a Number field in Fields if none exists. It also gets a
			// hidden value field if the summarization has none, with Sum aggregation from the
			// SummarizationValueField constructor, so the expression's inputs are computed but not
			// shown.
			foreach (string referencedField in referencedFields)
			{
				if (DashboardModelUtils.GetField(this.Fields, referencedField) == null)
				{
					this.Fields.Add(new Field(referencedField, DashboardDataType.Number));
				}
				if (this.SummarizationSpec.ValueField(referencedField) == null)
				{
					SummarizationValueField newField = new SummarizationValueField();
					newField.FieldName = referencedField;
					newField.IsHidden = true;
					this.SummarizationSpec.Values.Add(newField);
				}
			}
			// Each calculated value field's expression is parsed first, and any failure returns
			// null, possibly after earlier fields were already rewritten. The replaced field is
			// then skipped. References to the old name in every other calculated expression are
			// pointed at the generated name.
			foreach (SummarizationValueField summarizationValueField in this.SummarizationSpec.CalculatedValueFields)
			{
				if (ExpressionParser.GetReferencedColumns(summarizationValueField.Expression, errorHandler) == null) return null;
				if (summarizationValueField == oldField) continue;
				summarizationValueField.Expression = ExprEvaluator.ReplaceReference(summarizationValueField.Expression, valueFieldName, oldField.FieldName);
			}
			// Returns the generated name so the caller can refer to the rewritten field.
			return oldField.FieldName;
		}

		/// <summary>
		/// Adds a String-typed field when fieldName is not yet in Fields, then adds the row to
		/// SummarizationSpec, which must be non-null.
		/// </summary>
		public void AddPivotRegularRow(string fieldName)
		{
			if (DashboardModelUtils.GetField(Fields, fieldName) == null)
			{
				Fields.Add(new Field(fieldName, DashboardDataType.String));
			}
			this.SummarizationSpec.AddRegularRow(fieldName);
		}

		/// <summary>
		/// Returns the first table whose Alias equals tableAlias, using a case-sensitive ordinal
		/// comparison, or null when none matches.
		/// </summary>
		public AdditionalTable GetAdditionalTableFromAlias(string tableAlias)
		{
			for (var i = 0; i < this.AdditionalTables.Count; i++)
			{
				AdditionalTable table = this.AdditionalTables[i];
				if (table.Alias.Equals(tableAlias))
				{
					return table;
				}
			}

			return null;
		}

		/// <summary>
		/// Same first-match alias lookup as GetAdditionalTableFromAlias, over
		/// ServiceAdditionalTables.
		/// </summary>
		public ServiceAdditionalTable GetServiceAdditionalTableFromAlias(string serviceTableAlias)
		{
			for (var i = 0; i < this.ServiceAdditionalTables.Count; i++)
			{
				ServiceAdditionalTable table = this.ServiceAdditionalTables[i];
				if (table.Alias.Equals(serviceTableAlias))
				{
					return table;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the given name unchanged when Fields has no match; otherwise uses the field's
		/// own GetFieldDisplayName(false).
		/// </summary>
		public string GetFieldDisplayName(string fieldName)
		{
			string fieldDisplayName = fieldName;

			Field field = DashboardModelUtils.GetField(Fields, fieldName);
			if (field != null)
			{
				// Value fields shouldn't have Caption, only label
				fieldDisplayName = field.GetFieldDisplayName(false);
			}

			return fieldDisplayName;
		}
	}
}
