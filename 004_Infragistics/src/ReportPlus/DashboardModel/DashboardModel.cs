/*
 * Represents a whole dashboard: its metadata, widgets, data sources, global filters, global
 * variables and AI settings, with deep copy and JSON round-tripping. Reading JSON also upgrades
 * older documents. Documents below format 7 are parsed once by a nested instance marked with
 * version -1, repaired by FixGlobalFilterModel and MigrateToVersion7, and serialized again. Any
 * document below 8 then passes through MigrateToVersion8, which renames the main date filter's id
 * and redirects matching bindings. UpdateFilters copies filter selections from another filter list
 * into this model's filters, matching them by title.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using System;
using System.Collections;
using System.Collections.Generic;









namespace Infragistics.ReportPlus.DashboardModel
{
	public class DashboardModel : IDashboardModelObject, IJSONSerializable
	{
		/// <summary>
		/// Written into the JSON by MigrateToVersion8 and given to new empty models.
		/// </summary>
		public static readonly int CURRENT_FORMAT_VERSION = 8;

		public static readonly string isTemplateKey = "IsTemplate";
		public string Title { get; set; }

		public string Description { get; set; }

		public string ThemeName { get; set; }

		public string CreatedWith { get; set; }

		public string SavedWith { get; set; }

		public int FormatVersion { get; set; }

		public bool UseAutoLayout { get; set; }

		public int? AutoRefreshInterval { get; set; }

		public string PasswordHash { get; set; }

		public string Tags { get; set; }

		public List<Widget> Widgets { get; set; }

		public List<BaseDataSource> DataSources { get; set; }

		public List<GlobalFilter> GlobalFilters { get; set; }

		public List<GlobalVariable> GlobalVariables { get; set; }

		public bool IsTemplate { get; set; }
		
		public VisualizationAI VisualizationAI { get; set; }

		public DashboardModel()
		{
			// A new dashboard is stamped with the current format, and every collection plus the AI
			// settings start non-null.
			this.FormatVersion = CURRENT_FORMAT_VERSION;
			this.Widgets = new List<Widget>();
			this.DataSources = new List<BaseDataSource>();
			this.GlobalFilters = new List<GlobalFilter>();
			this.GlobalVariables = new List<GlobalVariable>();
			this.VisualizationAI = new VisualizationAI();
		}

		/// <summary>
		/// Strings and value fields are assigned directly, while each list goes through
		/// CloneListUtils into a new list, so adding to or removing from the copy's lists leaves
		/// the source unchanged.
		/// </summary>
		public DashboardModel(DashboardModel other)
		{
			this.Title = other.Title;
			this.Description = other.Description;
			this.ThemeName = other.ThemeName;
			this.CreatedWith = other.CreatedWith;
			this.SavedWith = other.SavedWith;
			this.FormatVersion = other.FormatVersion;
			this.UseAutoLayout = other.UseAutoLayout;
			this.AutoRefreshInterval = other.AutoRefreshInterval;
			this.PasswordHash = other.PasswordHash;
			this.Tags = other.Tags;
			this.Widgets = CloneListUtils.CloneList<Widget>(other.Widgets, new List<Widget>());
			this.DataSources = CloneListUtils.CloneList<BaseDataSource>(other.DataSources, new List<BaseDataSource>());
			this.GlobalFilters = CloneListUtils.CloneList<GlobalFilter>(other.GlobalFilters, new List<GlobalFilter>());
			this.GlobalVariables = CloneListUtils.CloneList<GlobalVariable>(other.GlobalVariables, new List<GlobalVariable>());
			this.IsTemplate = other.IsTemplate;
			this.VisualizationAI = (VisualizationAI)CloneUtils.CloneObject(other.VisualizationAI);
		}

		public DashboardModel(Dictionary<string, object> json)
		{
			// A document with no FormatVersion is treated as version 1, so it goes through both
			// migrations.
			this.FormatVersion = JsonUtility.LoadInt(json, "FormatVersion", 1);
			// A version of -1 marks the nested pass used during migration: the document is parsed
			// as it stands, and widgets get the legacy flag.
			if (this.FormatVersion != -1)
			{
				if (0 <= this.FormatVersion && this.FormatVersion < 7)
				{
					// This writes -1 into the caller's dictionary so that the nested constructor
					// skips migration instead of recursing. The nested model is then fixed, moved
					// to version 7 and serialized again. Example: version 5 becomes -1, is parsed
					// raw, is saved as 7, and then goes through the version 8 step below.
					JsonUtility.SaveInt(json, "FormatVersion", -1);
					DashboardModel model = new DashboardModel(json);
					model.FixGlobalFilterModel();
					model.MigrateToVersion7();
					json = model.ToJson();
					this.FormatVersion = 7;
				}
				// This also catches versions just raised to 7 above. A negative version other than
				// -1 reaches only this step.
				if (this.FormatVersion < 8)
				{
					json = MigrateToVersion8(json);
				}
			}

			this.Title = JsonUtility.LoadString(json, "Title");
			this.Description = JsonUtility.LoadString(json, "Description");
			this.ThemeName = JsonUtility.LoadString(json, "ThemeName");
			this.CreatedWith = JsonUtility.LoadString(json, "CreatedWith");
			this.SavedWith = JsonUtility.LoadString(json, "SavedWith");
			this.UseAutoLayout = JsonUtility.LoadBool(json, "UseAutoLayout");
			this.AutoRefreshInterval = JsonUtility.LoadOptionalInt(json, "AutoRefreshInterval");
			this.PasswordHash = JsonUtility.LoadString(json, "PasswordHash");
			this.Tags = JsonUtility.LoadString(json, "Tags");
			this.Widgets = new List<Widget>();
			if (JsonUtility.ContainsKey(json, "Widgets"))
			{
				IList widgetsJson = NativeDataLayerUtility.GetJsonList(json, "Widgets");
				for (int i = 0, n = widgetsJson.Count; i < n; ++i)
				{
					// After migration the version is no longer -1, so the legacy flag is true only
					// for the nested raw parse.
					Widget widget = new Widget(NativeDataLayerUtility.GetJsonObject(widgetsJson[i]), this.FormatVersion == -1);
					this.Widgets.Add(widget);
				}
			}

			this.DataSources = new List<BaseDataSource>();
			if (JsonUtility.ContainsKey(json, "DataSources"))
			{
				IList dataSourcesJSON = NativeDataLayerUtility.GetJsonList(json, "DataSources");
				for (int i = 0, n = dataSourcesJSON.Count; i < n; ++i)
				{
					// Entries for which FromJson returns null are skipped, so the list can be
					// shorter than the JSON array.
					BaseDataSource dataSource = BaseDataSource.FromJson(NativeDataLayerUtility.GetJsonObject(dataSourcesJSON[i]));
					if (dataSource != null)
					{
						this.DataSources.Add(dataSource);
					}
				}
			}

			this.GlobalFilters = new List<GlobalFilter>();
			if (JsonUtility.ContainsKey(json, "GlobalFilters"))
			{
				IList filtersJSON = NativeDataLayerUtility.GetJsonList(json, "GlobalFilters");

				for (int i = 0, n = filtersJSON.Count; i < n; ++i)
				{
					GlobalFilter globalFilter = GlobalFilter.FromJson(NativeDataLayerUtility.GetJsonObject(filtersJSON[i]));
					if (globalFilter != null)
					{
						this.GlobalFilters.Add(globalFilter);
					}
				}
			}

			this.GlobalVariables = new List<GlobalVariable>();
			if (JsonUtility.ContainsKey(json, "GlobalVariables"))
			{
				IList filtersJSON = NativeDataLayerUtility.GetJsonList(json, "GlobalVariables");

				for (int i = 0, n = filtersJSON.Count; i < n; ++i)
				{
					this.GlobalVariables.Add(new GlobalVariable(NativeDataLayerUtility.GetJsonObject(filtersJSON[i])));
				}
			}

			this.IsTemplate = JsonUtility.LoadBool(json, isTemplateKey, false);

			// A missing "AI" entry still yields a default VisualizationAI, so this property is
			// non-null after loading.
			if(JsonUtility.ContainsKey(json, "AI"))
			{
				this.VisualizationAI = new VisualizationAI(NativeDataLayerUtility.GetJsonObject(json["AI"]));
			}
			else
			{
				this.VisualizationAI = new VisualizationAI();
			}

			if (!string.IsNullOrEmpty(this.Description))
			{
				this.Description = NativeStringUtility.Trim(this.Description);
			}
		}

		/// <summary>
		/// For each widget, this migrates the visualization, raises a hierarchy spec at format 0 to
		/// format 1, and migrates the provider when the widget's data source uses the SSRS provider
		/// key. It must run after FixGlobalFilterModel and before ToJson in the upgrade path.
		/// </summary>
		void MigrateToVersion7()
		{
			if (this.Widgets != null)
			{
				for (int i = 0; i < this.Widgets.Count; ++i)
				{
					Widget widget = this.Widgets[i];
					DashboardModelUtils.MigrateVisualization(widget);
					if (widget.VisualizationDataSpec is HierarchyVisualizationDataSpec)
					{
						var spec = (HierarchyVisualizationDataSpec)widget.VisualizationDataSpec;
						if (spec.FormatVersion == 0)
						{
							spec.FormatVersion = 1;
						}
					}
					if (widget.DataSpec != null && widget.DataSpec.DataSourceItem != null)
					{
                        var dataSource = DashboardModelUtils.GetDataSource(this.DataSources,widget.DataSpec.DataSourceItem.DataSourceId);
						if (dataSource != null && dataSource.Provider == ProviderKeys.SSRSProviderKey)
						{
							DashboardModelUtils.MigrateProvider(widget);
						}
					}

				}
			}
			this.FormatVersion = 7;
		}

		/// <summary>
		/// Serializing to text and deserializing again gives a separate dictionary tree to edit, so
		/// the caller's original is not changed; a serialization error is thrown as an exception.
		/// Only the first date global filter that carries the shared main id gets a new unique id.
		/// Then every binding target in every widget that pointed at the shared id is moved to the
		/// new id.
		/// </summary>
		Dictionary<string, object> MigrateToVersion8(Dictionary<string, object> origJson)
		{
			var json = NativeJSONUtility.Deserialize(NativeDataLayerUtility.SerializeToJson(origJson, delegate (ReportPlusError e)
			{
				throw new Exception("Error serializing dashboard: " + e.ErrorMessage);
			}));

			if (JsonUtility.ContainsKey(json, "GlobalFilters"))
			{
				var globalFilters = (IList)json["GlobalFilters"];
				string newId = null;
				for (int i = 0; i < globalFilters.Count; ++i)
				{
					var filterJsonObj = (Dictionary<string, object>)globalFilters[i];
					
					if ((string)filterJsonObj["_type"] == "DateGlobalFilterType" && (string)filterJsonObj["Id"] == DateGlobalFilter.MainDateGlobalFilterId)
					{
						newId = NativeStringUtility.GenerateUID();
						filterJsonObj["Id"] = newId;
						break;
					}
				}

				if (newId != null && JsonUtility.ContainsKey(json, "Widgets"))
				{
					var widgets = (IList)json["Widgets"];
					for (int i = 0; i < widgets.Count; ++i)
					{
						var widgetJsonObj = (Dictionary<string, object>)widgets[i];
						if (JsonUtility.ContainsKey(widgetJsonObj, "DataSpec"))
						{
							var dataSpec = (Dictionary<string, object>)widgetJsonObj["DataSpec"];
							if (JsonUtility.ContainsKey(dataSpec, "Bindings"))
							{
								var bindings = (Dictionary<string, object>)dataSpec["Bindings"];
								if (JsonUtility.ContainsKey(bindings, "Bindings"))
								{
									var jslist = (IList)bindings["Bindings"];
									for(int j=0; j < jslist.Count; ++j)
									{
										var binding = (Dictionary<string, object>)((Dictionary<string, object>)jslist[j])["Target"];
										if((string)binding["GlobalFilterId"] == DateGlobalFilter.MainDateGlobalFilterId)
										{
											binding["GlobalFilterId"] = newId;
										}
									}
								}
							}
						}
					}
				}
			}

			// Both the model and the returned JSON now report CURRENT_FORMAT_VERSION.
			this.FormatVersion = CURRENT_FORMAT_VERSION;
			json["FormatVersion"] = this.FormatVersion;
			return json;
		}

		/// <summary>
		/// Gives date global filters the shared main id and attaches unbound date bindings to it.
		/// If any date filter has a cross-filter id, the method returns at once and changes nothing
		/// after that point, including bindings. When several date filters exist, the last one
		/// found becomes the target for bindings.
		/// </summary>
		void FixGlobalFilterModel()
		{
			DateGlobalFilter mainDateFilter = null;
			if (this.GlobalFilters == null)
			{
				return;
			}
			for (int i = 0; i < this.GlobalFilters.Count; ++i)
			{
				var filter = this.GlobalFilters[i];
				if (filter is DateGlobalFilter)
				{
					if(GlobalFilter.IsCrossFilterId(filter.Id))
					{
						return;
					}
					if (DateGlobalFilter.MainDateGlobalFilterId != filter.Id)
					{
						filter.Id = DateGlobalFilter.MainDateGlobalFilterId;
					}
					mainDateFilter = (DateGlobalFilter)filter;
				}
			}
			if(mainDateFilter != null)
			{
				if(this.Widgets == null)
				{
					return;
				}
				for (int i = 0; i < this.Widgets.Count; ++i)
				{
					var widget = this.Widgets[i];
					if(widget.DataSpec != null && widget.DataSpec.Bindings != null && widget.DataSpec.Bindings.Bindings != null)
					{
						var bindings = widget.DataSpec.Bindings.Bindings;
						for (int j = 0; j < bindings.Count; ++j)
						{
                            var binding = bindings[j];
							BindingTarget target = binding.Target;
							// Only date binding targets with no filter id are filled in; targets
							// that already have an id keep it.
							if(target != null && target is DateGlobalFilterBindingTarget && target.GlobalFilterId == null)
							{
								target.GlobalFilterId = mainDateFilter.Id;
							}
						}
					}
				}
			}
		}

		public virtual object Clone()
		{
			return new DashboardModel(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "Title", this.Title);
			JsonUtility.SaveObject(json, "Description", this.Description);
			JsonUtility.SaveObject(json, "ThemeName", this.ThemeName);
			JsonUtility.SaveObject(json, "CreatedWith", this.CreatedWith);
			JsonUtility.SaveObject(json, "SavedWith", this.SavedWith);
			JsonUtility.SaveInt(json, "FormatVersion", this.FormatVersion);
			JsonUtility.SaveBool(json, "UseAutoLayout", this.UseAutoLayout);
			JsonUtility.SaveOptionalInt(json, "AutoRefreshInterval", this.AutoRefreshInterval);
			JsonUtility.SaveObject(json, "PasswordHash", this.PasswordHash);
			JsonUtility.SaveObject(json, "Tags", this.Tags);
			JsonUtility.SaveContainer<Widget>(json, "Widgets", this.Widgets);
			JsonUtility.SaveContainer<BaseDataSource>(json, "DataSources", this.DataSources);
			JsonUtility.SaveContainer<GlobalFilter>(json, "GlobalFilters", this.GlobalFilters);
			JsonUtility.SaveContainer<GlobalVariable>(json, "GlobalVariables", this.GlobalVariables);
			JsonUtility.SaveBool(json, isTemplateKey, this.IsTemplate);

			// The "AI" key is written only when the settings report that they need saving, so
			// default settings leave no entry.
			if (this.VisualizationAI != null && this.VisualizationAI.ShouldSerialize())
      {
        JsonUtility.SaveJsonObject(json, "AI", this.VisualizationAI);
      }

			return json;
		}

		/// <summary>
		/// Each entry is cast to GlobalFilter and matched by title against this model's filters. A
		/// date filter copies its rule type, custom rule and custom range. A data-source filter
		/// replaces the matched filter's selected items. Entries with no match are ignored.
		/// </summary>
		public void UpdateFilters(CPList filters)
		{
			for (int i = 0; i < filters.Count; i++)
			{
				GlobalFilter filter = (GlobalFilter)filters[i];

				if (filter is DateGlobalFilter)
				{
					DateGlobalFilter dateFilter = (DateGlobalFilter)filter;
					// A filter of another kind whose title matches is skipped.
					DateGlobalFilter foundFilter = this.FindFilterByTitle(filter.Title) as DateGlobalFilter;

					if (foundFilter != null)
					{
						foundFilter.RuleType = dateFilter.RuleType;
						foundFilter.CustomRule = dateFilter.CustomRule;
						foundFilter.CustomDateRange = dateFilter.CustomDateRange;
					}
				}
				else if (filter is DataSourceBasedGlobalFilter)
				{
					DataSourceBasedGlobalFilter dsFilter = (DataSourceBasedGlobalFilter)filter;
					GlobalFilter foundFilter = this.FindFilterByTitle(dsFilter.Title);

					if (foundFilter != null && foundFilter is DataSourceBasedGlobalFilter)
					{
						DataSourceBasedGlobalFilter dsFoundFilter = (DataSourceBasedGlobalFilter)foundFilter;
						// Clearing first makes the result exactly the incoming selection, with no
						// items left from the old one.
						dsFoundFilter.SelectedItems.Clear();

						for (int j = 0; j < dsFilter.SelectedItems.Count; j++)
						{
							dsFoundFilter.SelectedItems.Add(dsFilter.SelectedItems[j]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the first filter with an equal title, so with duplicate titles the earlier one
		/// wins. A filter with a null title is never matched, even when the title asked for is
		/// null.
		/// </summary>
		GlobalFilter FindFilterByTitle(string title)
		{
			for (int i = 0; i < this.GlobalFilters.Count; ++i)
			{
				var filter = this.GlobalFilters[i];
				if (filter.Title != null && filter.Title == title)
				{
					return filter;
				}
			}

			return null;
		}
	}
}
