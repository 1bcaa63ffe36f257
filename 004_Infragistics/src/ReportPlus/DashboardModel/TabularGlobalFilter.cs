/*
 * A global filter whose values come from one field of a tabular data spec: it holds its own
 * TabularDataSpec and the selected field name, alongside the common filter settings of its base
 * class. It is copied through CloneUtils and read from JSON. ToJson writes the base properties out
 * explicitly next to its own. It can also be converted into an XmlaGlobalFilter that uses the same
 * data source item.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Global filter for tabular or excel data spec based filter
	/// </summary>
	public class TabularGlobalFilter : DataSourceBasedGlobalFilter
	{
		/// <summary>
		/// DataSourceItemX and ToXmlaFilter read this spec's DataSourceItem directly, so DataSpec
		/// must be set before either is used.
		/// </summary>
		public TabularDataSpec DataSpec { get; set; }

		/// <summary>
		/// Name of the field selected for tabular filter
		/// </summary>
		public string SelectedFieldName { get; set; }

		#region Clone

		public TabularGlobalFilter(TabularGlobalFilter other) : base(other)
		{
			this.DataSpec = (TabularDataSpec)CloneUtils.CloneObject(other.DataSpec);
			this.SelectedFieldName = other.SelectedFieldName;
		}

		#endregion

		#region IJSONSerializable Members

		/// <summary>
		/// DataSpec stays null when the "DataSpec" key is absent.
		/// </summary>
		public TabularGlobalFilter(IReadOnlyDictionary<string, object> json) : base(json)
		{
			if (json.ContainsKey("DataSpec"))
				this.DataSpec = new TabularDataSpec(json["DataSpec"].GetJsonObject());

			this.SelectedFieldName = json.LoadString("SelectedFieldName");
		}

		public virtual object Clone()
		{
			return new TabularGlobalFilter(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			var dic = new Dictionary<string, object>();

			dic.SaveObject("_type", this.GetClassTypeName());
			dic.SaveObject("Id", this.Id);
			dic.SaveObject("Title", this.Title);
			dic.SaveBool("IsHidden", this.IsHidden);
			dic.SaveBool("IsDynamic", this.IsDynamic);
			dic.SaveBool("AllowMultipleSelection", this.AllowMultipleSelection);
			dic.SaveBool("AllowEmptySelection", this.AllowEmptySelection);
			dic.SaveBool("SortByLabel", this.SortByLabel);
			dic.SaveBool("IsReadOnly", this.IsReadOnly);
			dic.SaveContainer("SelectedItems", this.SelectedItems);
			dic.SaveObject("MetadataId", this.MetadataId);
			dic.SaveJsonObject("DataSpec", this.DataSpec);
			dic.SaveObject("SelectedFieldName", this.SelectedFieldName);
			dic.SaveObject("CrossFilteringSourceWidgetId", this.CrossFilteringSourceWidgetId);

			return dic;
		}
		#endregion

		public TabularGlobalFilter() { }

		public override BaseDataSourceItem DataSourceItemX
		{
			get { return DataSpec.DataSourceItem; }
			set { DataSpec.DataSourceItem = value; }
		}

		/// <summary>
		/// SelectedFieldName becomes DimensionUniqueName, and the same DataSourceItem is assigned.
		/// CopyCommonProperties then carries the shared filter settings over to the new filter.
		/// </summary>
		public XmlaGlobalFilter ToXmlaFilter()
		{
			XmlaGlobalFilter filter = new XmlaGlobalFilter();
			filter.DataSourceItem = DataSpec.DataSourceItem;
			filter.DimensionUniqueName = SelectedFieldName;
			this.CopyCommonProperties(filter);
			return filter;
		}
		/// <summary>
		/// Crossfilter widget id
		/// </summary>
		public static string CrossFilterId(string dsItemId, string fieldName)
		{
			// Example: dsItemId "ds1" and fieldName "Region" give X_FILTERING_PREFIX followed by
			// "ds1_Region".
			return GlobalFilter.X_FILTERING_PREFIX + dsItemId + "_" + fieldName;
		}

		/// <summary>
		/// The display name is the raw SelectedFieldName; it is not looked up in DataSpec's fields.
		/// </summary>
		protected override string GetDisplayFieldName()
		{
			return SelectedFieldName;
		}
	}
}
