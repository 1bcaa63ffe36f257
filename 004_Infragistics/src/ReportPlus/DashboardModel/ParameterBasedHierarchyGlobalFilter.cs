using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Hierarchical global filter whose expansion is driven by parameter mappings.
    /// </summary>
    public class ParameterBasedHierarchyGlobalFilter : HierarchicalGlobalFilter
    {
        #region Properties

        #region Public

        /// <summary>
        /// The parameters for the expansion
        /// </summary>
        public List<ParameterMapping> ExpansionParameters { get; set; }

        #endregion // Public

        #endregion // Properties

		#region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterBasedHierarchyGlobalFilter" /> class.
        /// </summary>
        public ParameterBasedHierarchyGlobalFilter()
            : base()
        {
            // Never null after construction; the JSON constructor gives an empty list when the key
            // is missing.
            this.ExpansionParameters = new List<ParameterMapping>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterBasedHierarchyGlobalFilter" />
        /// class that is a copy of an existing instance.
        /// </summary>
        /// <param name="other">The <see cref="ParameterBasedHierarchyGlobalFilter" /> to copy.</param>
        public ParameterBasedHierarchyGlobalFilter(ParameterBasedHierarchyGlobalFilter other)
            : base(other)
        {
            // Each mapping is cloned into a new list, so copies can edit mappings on their own.
            this.ExpansionParameters = CloneListUtils.CloneList(other.ExpansionParameters, new List<ParameterMapping>());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterBasedHierarchyGlobalFilter" /> class that is initialized from JSON.
        /// </summary>
        /// <param name="json">The json.</param>
        public ParameterBasedHierarchyGlobalFilter(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
			this.ExpansionParameters = new List<ParameterMapping>();
            if (JsonUtility.ContainsKey(json, "ExpansionParameters"))
            {
                // Entries are read in order. The list position of each mapping is kept, not merged
                // or deduplicated.
                CPList jsonList = NativeDataLayerUtility.GetJsonList(json, "ExpansionParameters");
                for (int i = 0; i < jsonList.Count; i++)
                {
                    this.ExpansionParameters.Add(new ParameterMapping(NativeDataLayerUtility.GetJsonObject(jsonList[i])));
                }
            }
			
        }

        #endregion // Constructors

		#region Cloning
        
        /// <summary>
        /// Creates a new instance of the <see cref="ParameterBasedHierarchyGlobalFilter"/>
        /// class that a copy of this object.
        /// </summary>
        /// <returns>The object that is a copy of this object.</returns>
        public override object Clone()
        {
            return new ParameterBasedHierarchyGlobalFilter(this);
        }

        #endregion // Cloning

		#region Serialization
        
        /// <summary>
        /// Returns an object that is suitable for JSON serialization.    
        /// Any serilization customization can be done in this method as well.
        /// </summary>
		/// <returns>An json-friendly object representing this ParameterBasedHierarchyGlobalFilter/</returns>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> toReturn = new Dictionary<string, object>();
            // All inherited filter fields are written by hand. A new base property must be added
            // here too, or it will be lost on save.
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
            // An empty list is still passed to SaveContainer; whether it is written is up to
            // JsonUtility.
            JsonUtility.SaveContainer(toReturn, "ExpansionParameters", this.ExpansionParameters);

            JsonUtility.SaveObject(toReturn, "CrossFilteringSourceWidgetId", this.CrossFilteringSourceWidgetId);
            return toReturn;
        }
        
        #endregion // Serialization
    }
}
