/*
 * Abstract base for global filters whose choices come from a data source. It keeps flags for
 * dynamic, multi-select and empty-selection behavior, plus a list of selected items. Each selected
 * item holds a field-to-value map, and the add and delete helpers write and match those maps. For
 * XmlaGlobalFilter, these helpers use the MEMBER_UNIQUE_NAME and MEMBER_CAPTION keys in place of
 * the given field name. GetSelectedValuesFromFilter reads values back under the display field name
 * that each subclass supplies.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public abstract class DataSourceBasedGlobalFilter : GlobalFilter
	{
		public bool IsDynamic { get; set; }
		public bool AllowMultipleSelection { get; set; }
		public bool AllowEmptySelection { get; set; }
		public bool SortByLabel { get; set; }
		public List<GlobalFilterSelectedItem> SelectedItems { get; set; }
		public string MetadataId { get; set; }

		public abstract BaseDataSourceItem DataSourceItemX { get; set; }

		protected DataSourceBasedGlobalFilter()
		: base()
		{
			this.SelectedItems = new List<GlobalFilterSelectedItem>();
			// SortByLabel starts true, the same default the JSON constructor uses when the key is
			// missing.
			this.SortByLabel = true;
		}

		protected DataSourceBasedGlobalFilter(DataSourceBasedGlobalFilter other)
		: base(other)
		{
			this.IsDynamic = other.IsDynamic;
			this.AllowMultipleSelection = other.AllowMultipleSelection;
			this.AllowEmptySelection = other.AllowEmptySelection;
			this.SortByLabel = other.SortByLabel;
			this.IsReadOnly = other.IsReadOnly;
			// Selected items go into a new list here, whereas CopyCommonProperties hands over the
			// same list.
			this.SelectedItems = CloneListUtils.CloneList(other.SelectedItems, new List<GlobalFilterSelectedItem>());
			this.MetadataId = other.MetadataId;
		}

		protected DataSourceBasedGlobalFilter(IReadOnlyDictionary<string, object> json)
		: base(json)
		{
			this.IsDynamic = JsonUtility.LoadBool(json, "IsDynamic");
			this.AllowMultipleSelection = JsonUtility.LoadBool(json, "AllowMultipleSelection");
			this.AllowEmptySelection = JsonUtility.LoadBool(json, "AllowEmptySelection");
			this.SortByLabel = JsonUtility.LoadBool(json, "SortByLabel", true);
			this.IsReadOnly = JsonUtility.LoadBool(json, "IsReadOnly", false);
			this.SelectedItems = new List<GlobalFilterSelectedItem>();
			if (JsonUtility.ContainsKey(json, "SelectedItems"))
			{
				CPList selectedItemsArray = NativeDataLayerUtility.GetJsonList(json, "SelectedItems");
				for (int index = 0, count = selectedItemsArray.Count; index < count; index++)
				{
					this.SelectedItems.Add(new GlobalFilterSelectedItem(NativeDataLayerUtility.GetJsonObject(selectedItemsArray[index])));
				}
			}
			this.MetadataId = JsonUtility.LoadString(json, "MetadataId");
		}
		/// <summary>
		/// SelectedItems is assigned by reference, so both filters then read and change one list;
		/// SortByLabel and MetadataId are not copied.
		/// </summary>
		internal virtual void CopyCommonProperties(DataSourceBasedGlobalFilter to)
		{
			to.AllowMultipleSelection = this.AllowMultipleSelection;
			to.AllowEmptySelection = this.AllowEmptySelection;
			to.Id = this.Id;
			to.IsDynamic = this.IsDynamic;
			to.Title = this.Title;
			to.SelectedItems = this.SelectedItems;
			to.CrossFilteringSourceWidgetId = this.CrossFilteringSourceWidgetId;
			to.IsReadOnly = this.IsReadOnly;
			to.IsHidden = this.IsHidden;
		}

		public void AddSelectedItemFieldValue(string field, object value, bool isXmlaPretender)
		{
			var item = new GlobalFilterSelectedItem();
			
			// An XML/A filter stores field under MEMBER_UNIQUE_NAME and value under
			// MEMBER_CAPTION; isXmlaPretender set to true forces the plain form. For example,
			// field "Region" with value "West" on a plain filter gives the single entry Region =
			// West.
			if (this is XmlaGlobalFilter && !isXmlaPretender)
			{
				item.FieldValues.SetObjectValue("MEMBER_UNIQUE_NAME", field);
				item.FieldValues.SetObjectValue("MEMBER_CAPTION", value);
			}
			else
				item.FieldValues.SetObjectValue(field, value);
			
			this.SelectedItems.Add(item);
		}

		/// <summary>
		/// Removes only the first item whose value equals the given one. Values are compared under
		/// MEMBER_CAPTION for XML/A filters and under field otherwise. value must not be null,
		/// since Equals is called on it. With no match, the list is left unchanged.
		/// </summary>
		public void DeleteSelectedItemFieldValue(string field, object value)
		{
			bool isXmla = this is XmlaGlobalFilter;
			GlobalFilterSelectedItem item = null;
			for (int i = 0; i < this.SelectedItems.Count; i ++)
			{
				var selectedItem = this.SelectedItems[i];
                object valueFromItem = selectedItem.FieldValues.GetObjectValue(isXmla ? "MEMBER_CAPTION" : field);
				if (value.Equals(valueFromItem))
				{
					item = selectedItem;
					break;
				}
			}
			if (item != null)
				this.SelectedItems.Remove(item);
		}

		/// <summary>
		/// Gives one entry per selected item, in list order; an empty selection gives an empty
		/// list.
		/// </summary>
		public override CPList GetSelectedValuesFromFilter()
		{
			CPList values = new CPList();
			string fieldName = this.GetDisplayFieldName();
			for (int i = 0; i < this.SelectedItems.Count; i++)
			{
				GlobalFilterSelectedItem selectedItem = this.SelectedItems[i];
				values.Add(selectedItem.FieldValues.GetObjectValue(fieldName));
			}
			return values;
		}

		protected abstract string GetDisplayFieldName();

		public abstract override Dictionary<string, object> ToJson();
	}
}
