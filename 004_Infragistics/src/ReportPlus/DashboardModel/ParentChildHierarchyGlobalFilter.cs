using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Uses two fields on the same data source to produce a hierarchical filtering UI.
    /// </summary>
    public class ParentChildHierarchyGlobalFilter : HierarchicalGlobalFilter
    {
        #region Properties

        #region Public

        /// <summary>
        /// The name of the field containing parent references
        /// </summary>
        public string ParentFieldName { get; set; }

        /// <summary>
        /// The name of the field containing child references
        /// </summary>
        public string ChildFieldName { get; set; }

        /// <summary>
        /// The value that represents a root-level parent
        /// </summary>
        public object RootParentValue { get; set; }

        #endregion // Public

        #endregion // Properties

		#region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ParentChildHierarchyGlobalFilter" /> class.
        /// </summary>
        public ParentChildHierarchyGlobalFilter()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParentChildHierarchyGlobalFilter" />
        /// class that is a copy of an existing instance.
        /// </summary>
        /// <param name="other">The <see cref="ParentChildHierarchyGlobalFilter" /> to copy.</param>
        public ParentChildHierarchyGlobalFilter(ParentChildHierarchyGlobalFilter other)
            : base(other)
        {
            this.ParentFieldName = other.ParentFieldName;
            this.ChildFieldName = other.ChildFieldName;
            // The root value is cloned because it may be a mutable object.
            this.RootParentValue = CloneUtils.CloneObject(other.RootParentValue);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParentChildHierarchyGlobalFilter" /> class that is initialized from JSON.
        /// </summary>
        /// <param name="json">The json.</param>
        public ParentChildHierarchyGlobalFilter(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            this.ParentFieldName = JsonUtility.LoadString(json, "ParentFieldName");
            this.ChildFieldName = JsonUtility.LoadString(json, "ChildFieldName");
            // The root marker is loaded as a raw object, with no type coercion. Matching it
            // against parent values depends on how the stored type compares.
            this.RootParentValue = JsonUtility.LoadObject(json, "RootParentValue");
        }

        #endregion // Constructors

		#region Cloning
        
        /// <summary>
        /// Creates a new instance of the <see cref="ParentChildHierarchyGlobalFilter"/>
        /// class that a copy of this object.
        /// </summary>
        /// <returns>The object that is a copy of this object.</returns>
        public override object Clone()
        {
            return new ParentChildHierarchyGlobalFilter(this);
        }

        #endregion // Cloning

		#region Serialization
        
        /// <summary>
        /// Returns an object that is suitable for JSON serialization.    
        /// Any serilization customization can be done in this method as well.
        /// </summary>
		/// <returns>An json-friendly object representing this ParentChildHierarchyGlobalFilter/</returns>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> toReturn = new Dictionary<string, object>();
            // Same hand-written inherited fields as ParameterBasedHierarchyGlobalFilter.ToJson;
            // keep the two in step when HierarchicalGlobalFilter gains properties.
            JsonUtility.SaveObject(toReturn, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(toReturn, "Id", this.Id);
            JsonUtility.SaveObject(toReturn, "Title", this.Title);
            JsonUtility.SaveBool(toReturn, "IsHidden", this.IsHidden);
            JsonUtility.SaveBool(toReturn, "IsDynamic", this.IsDynamic);
            JsonUtility.SaveBool(toReturn, "AllowMultipleSelection", this.AllowMultipleSelection);
            JsonUtility.SaveBool(toReturn, "AllowEmptySelection", this.AllowEmptySelection);
            JsonUtility.SaveBool(toReturn, "SortByLabel", this.SortByLabel);
            JsonUtility.SaveBool(toReturn, "IsReadOnly", this.IsReadOnly);
            JsonUtility.SaveContainer(toReturn, "SelectedItems", this.SelectedItems);
            JsonUtility.SaveObject(toReturn, "MetadataId", this.MetadataId);

            JsonUtility.SaveJsonObject(toReturn, "DataSpec", this.DataSpec);
            JsonUtility.SaveObject(toReturn, "SelectedFieldName", this.SelectedFieldName);
            JsonUtility.SaveObject(toReturn, "ParentFieldName", this.ParentFieldName);
            JsonUtility.SaveObject(toReturn, "ChildFieldName", this.ChildFieldName);
            // Saved with SaveJsonObject to match how it is read back with LoadObject.
            JsonUtility.SaveJsonObject(toReturn, "RootParentValue", this.RootParentValue);

            JsonUtility.SaveObject(toReturn, "CrossFilteringSourceWidgetId", this.CrossFilteringSourceWidgetId);
            return toReturn;
        }
        
        #endregion // Serialization
    }
}
