using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Represents a widget in a dashboard layout.
    /// If the data spec is not specificed, it can share its data spec (and filtering functionality) with another widget
    /// (needed for visualizations that need multiple data specs).
    /// It is composed of a title properties, identifier, and a data specification.
    /// </summary>
    public class Widget : BaseWidget, IDashboardModelObject, IJSONSerializable
    {
        public bool IsTitleVisible { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public bool? IsFilterVisible { get; set; }

        public DataSpec DataSpec { get; set; }

        public VisualizationSettings VisualizationSettings { get; set; }

        public VisualizationDataSpec VisualizationDataSpec { get; set; }

        public ActionsModel ActionsModel { get; set; }

        public string MetadataId { get; set; }

        public string CustomBackgroundColor { get; set; }

        public List<PostTransformation> PostTransformations { get; set; }

        public VisualizationAI VisualizationAI { get; set; }

        public Widget() : base()
        {
            // PostTransformations and VisualizationAI are never left null after default
            // construction, so ToJson can save them without a check.
            PostTransformations = new List<PostTransformation>();
            VisualizationAI = new VisualizationAI();
        }

        public Widget(Widget other) : base(other)
        {
            IsTitleVisible = other.IsTitleVisible;
            Title = other.Title;
            Description = other.Description;
            IsFilterVisible = other.IsFilterVisible;
            // Each nested spec is cloned, so the copy does not share mutable model objects with
            // the source widget.
            DataSpec = (DataSpec)CloneUtils.CloneObject(other.DataSpec);
            VisualizationSettings = (VisualizationSettings)CloneUtils.CloneObject(other.VisualizationSettings);
            VisualizationDataSpec = (VisualizationDataSpec)CloneUtils.CloneObject(other.VisualizationDataSpec);
            ActionsModel = (ActionsModel)CloneUtils.CloneObject(other.ActionsModel);
            MetadataId = other.MetadataId;
            CustomBackgroundColor = other.CustomBackgroundColor;
            // The list is cloned into a new instance. The shown code does not show whether its
            // items are cloned too.
            PostTransformations = CloneListUtils.CloneList(other.PostTransformations, new List<PostTransformation>());
            VisualizationAI = (VisualizationAI)CloneUtils.CloneObject(other.VisualizationAI);

            // Fix the names of tabular columns in the viz data spec to match those in the data spec
            DashboardModelUtils.SetTabularFields(VisualizationDataSpec, DataSpec);
        }

        /// <summary>
        /// Public JSON loading always performs the wiring step. Only internal callers can skip it.
        /// </summary>
        public Widget(IReadOnlyDictionary<string, object> json) : this(json, false) { }

        /// <summary>
        /// With skipWiring set to true, tabular field names are not synchronized and hierarchy
        /// specs are not completed. The caller must then do that wiring itself.
        /// </summary>
        internal Widget(IReadOnlyDictionary<string, object> json, bool skipWiring) : base(json)
        {
            IsTitleVisible = JsonUtility.LoadBool(json, "IsTitleVisible");
            Title = JsonUtility.LoadString(json, "Title");
            Description = JsonUtility.LoadString(json, "Description");
            IsFilterVisible = JsonUtility.LoadOptionalBool(json, "IsFilterVisible");


            // Each nested object is loaded only when its key is present. If FromJson does not
            // recognize the type, the property can still end up null.
            if (JsonUtility.ContainsKey(json, "DataSpec"))
                DataSpec = DataSpec.FromJson(NativeDataLayerUtility.GetJsonObject(json["DataSpec"]));

            if (JsonUtility.ContainsKey(json, "VisualizationSettings"))
                VisualizationSettings = VisualizationSettings.FromJson(NativeDataLayerUtility.GetJsonObject(json["VisualizationSettings"]));

            if (JsonUtility.ContainsKey(json, "VisualizationDataSpec"))
                VisualizationDataSpec = VisualizationDataSpec.FromJson(NativeDataLayerUtility.GetJsonObject(json["VisualizationDataSpec"]));
            
            if (JsonUtility.ContainsKey(json, "ActionsModel"))
                ActionsModel = new ActionsModel(NativeDataLayerUtility.GetJsonObject(json["ActionsModel"]));
            
            // This runs after both DataSpec and VisualizationDataSpec are loaded, because
            // SetTabularFields needs both of them.
            if (!skipWiring)
            {
                // Fix the names of tabular columns in the viz data spec to match those in the data spec
                DashboardModelUtils.SetTabularFields(VisualizationDataSpec, DataSpec);

                // WiringComplete runs only after the tabular fields are set, so it sees the
                // corrected names.
                if (VisualizationDataSpec is HierarchyVisualizationDataSpec)
                    ((HierarchyVisualizationDataSpec) VisualizationDataSpec).WiringComplete();
            }
        
            MetadataId = JsonUtility.LoadString(json, "MetadataId");

            CustomBackgroundColor = JsonUtility.LoadString(json, "CustomBackgroundColor");

            // The list is rebuilt from scratch. Transformations with an unknown type are dropped
            // without error.
            PostTransformations = new List<PostTransformation>();

            if (JsonUtility.ContainsKey(json, "PostTransformations"))
            {
                List<object> list = NativeDataLayerUtility.GetJsonList(json, "PostTransformations");
                int count = list.Count;

                for (int k = 0; k < count; k++)
                {
                    PostTransformation trans = PostTransformation.FromJson(NativeDataLayerUtility.GetJsonObject(list[k]));

                    if (trans != null)
                        PostTransformations.Add(trans);
                }
            }

            // When the "AI" key is absent, a default VisualizationAI object is created, so the
            // property is never null after loading.
            if (JsonUtility.ContainsKey(json, "AI"))
            {
                VisualizationAI = new VisualizationAI(NativeDataLayerUtility.GetJsonObject(json["AI"]));
            }
            else
            {
                VisualizationAI = new VisualizationAI();
            }

            // Only the loaded description is trimmed. Values assigned later through the setter are
            // not trimmed.
            if (!string.IsNullOrEmpty(Description))
            {
                Description = NativeStringUtility.Trim(Description);
            }
        }

        public object Clone()
        {
            return new Widget(this);
        }

        public override Dictionary<string, object> ToJson()
        {
            var json = new Dictionary<string, object>();

            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(json, "Id", Id);
            JsonUtility.SaveInt(json, "RowSpan", RowSpan);
            JsonUtility.SaveInt(json, "ColumnSpan", ColumnSpan);
            JsonUtility.SaveBool(json, "IsTitleVisible", IsTitleVisible);
            JsonUtility.SaveObject(json, "Title", Title);
            JsonUtility.SaveObject(json, "Description", Description);
            JsonUtility.SaveOptionalBool(json, "IsFilterVisible", IsFilterVisible);
            JsonUtility.SaveJsonObject(json, "DataSpec", DataSpec);
            JsonUtility.SaveJsonObject(json, "VisualizationSettings", VisualizationSettings);
            JsonUtility.SaveJsonObject(json, "VisualizationDataSpec", VisualizationDataSpec);
            JsonUtility.SaveJsonObject(json, "ActionsModel", ActionsModel);

            JsonUtility.SaveObject(json, "MetadataId", MetadataId);            

            JsonUtility.SaveObject(json, "CustomBackgroundColor", CustomBackgroundColor);

            JsonUtility.SaveContainer(json, "PostTransformations", PostTransformations);

            // AI is written only when it is non-null and reports something to save, which keeps
            // default values out of the JSON.
            if (VisualizationAI != null && VisualizationAI.ShouldSerialize())
                JsonUtility.SaveJsonObject(json, "AI", VisualizationAI);

            return json;
        }
        public Binding GetBindingByParameterName(string parameterName)
        {
            // This assumes a non-null DataSpec and would throw if DataSpec is null.
            return DataSpec.Bindings.GetBindingByParameterName(parameterName);
        }

        public Binding GetBindingByFilterId(string filterId)
        {
            return DataSpec.Bindings.GetBindingByFilterId(filterId);
        }
        
        /// <summary>
        /// Whether or not the exporting of data to an excel file is supported.
        /// It calls ExportParams.HasExportParams to check if export parameters exist, and if
        /// the "Resource" property is set or an error is present.
        /// Returns true if there are no export parameters
        /// </summary>
        public bool SupportsExportToExcelOrCsv
        {
            get 
            {
                // Text box widgets never support export.
                if (DataSpec is TextBoxDataSpec)
                    return false;
                // When export parameters exist, export is allowed only if no Resource is set and
                // Error is null or empty. Without parameters, export is always allowed.
                if (ExportParams.HasExportParams(DataSpec))
                {
                    ExportParams exportParams = DataSpec.DataSourceItem.ExportParameters;
                    return exportParams.Resource == null && (exportParams.Error == null || exportParams.Error.Length == 0);
                }
                else
                {
                    return true;
                }
            }
        }
        
        public IDataTable GetEmbeddedDataTable()
        {
            IDataTable dt = null;

            // The table is filled only when export parameters exist. Otherwise the method returns
            // null.
            if (ExportParams.HasExportParams(DataSpec))
            {
                dt = ExportParams.GetData(DataSpec).Table;
            }

            return dt;
        }

        /// <summary>
        /// Whether or not this widget is configured as an external reference.
        /// When the current dashboard is rendered, check whether or not any widget has a Widget reference binding from
        /// this, and if so, that widget will end up getting a DataSpec assigned that is its owner/
        /// </summary>
        public bool IsExternalReference
        {
            // Identification relies only on the "_w" suffix of the Id.
            get { return NativeStringUtility.EndsWith(Id, "_w"); }
        }

        public override DataSpecBindings DashboardBindings
        {
            get
            {
                if (DataSpec != null)
                    return DataSpec.Bindings;

                return null;
            }
        }

        public QuickFilter GetQuickFilter(string fieldName)
        {
            // Only tabular specs have quick filters. Any other spec, or a null spec, returns null.
            if (DataSpec == null || !(DataSpec is TabularDataSpec))
                return null;

            return ((TabularDataSpec) DataSpec).GetQuickFilter(fieldName);
        }

        public XmlaDimensionElement GetXmlaQuickFilter(string filterId)
        {
            if (DataSpec == null || !(DataSpec is XmlaDataSpec))
                return null;

            return ((XmlaDataSpec)DataSpec).GetXmlaQuickFilter(filterId);
        }

        public XmlaDataSpec XmlaDataSpec
        {
            get
            {
                if (!(DataSpec is XmlaDataSpec))
                    return null;

                return (XmlaDataSpec) DataSpec;
            }
        }

        public void UpdateDataSpec(DataSpec dataSpec)
        {
            // The tabular field names must be re-synchronized after either spec changes.
            DataSpec = dataSpec;
            
            // Fix the names of tabular columns in the viz data spec to match those in the data spec
            SetTabularFields();
        }
        
        public void UpdateVisualizationDataSpec(VisualizationDataSpec vizDataSpec)
        {
            VisualizationDataSpec = vizDataSpec;
            
            // Fix the names of tabular columns in the viz data spec to match those in the data spec
            SetTabularFields();
        }
        
        /// <summary>
        /// Both specs are assigned before a single synchronization, so it never runs against a
        /// mismatched pair.
        /// </summary>
        public void UpdateSpecs(DataSpec dataSpec, VisualizationDataSpec vizDataSpec)
        {   
            DataSpec = dataSpec;
            VisualizationDataSpec = vizDataSpec;
            
            // Fix the names of tabular columns in the viz data spec to match those in the data spec
            SetTabularFields();
        }
        
        private void SetTabularFields()
        {
            DashboardModelUtils.SetTabularFields(VisualizationDataSpec, DataSpec);
        }
    }
}
