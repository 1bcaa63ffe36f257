/*
 * Backing-store record holding an assignment id under "id" and the assigned data source's id under
 * "dataSourceId", each read and written directly through the base key accessors.
 */
namespace Infragistics
{
    public class DataSourceAssignment : BackingStoreObjectBase
    {
        #region Methods

        public DataSourceAssignment()
        {
        }

        public DataSourceAssignment(CPJSONObject json) : base(json)
        {
        }

        #endregion

        #region Properties

        public string Id
        {
            get { return ResolveStringForKey("id"); }
            set { SetValueForKey("id", value); }
        }

        public string DataSourceId
        {
            get { return ResolveStringForKey("dataSourceId"); }
            set { SetValueForKey("dataSourceId", value); }
        }

        #endregion
    }
}
