/*
 * Shared SDK-level types. RPObjectResult carries either an error or a result value. The static
 * classes hold string keys for feature, setting, provider and OData settings, series limits for
 * charts, and scatter-map column feature names.
 */
namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Each constructor sets one of the two properties and both setters are private. An instance
    /// therefore keeps the Error or the Result it was built with, and the other property stays
    /// null.
    /// </summary>
    public class RPObjectResult
    {
        public ReportPlusError Error { get; private set; }
        public object Result { get; private set; }

        public RPObjectResult(ReportPlusError error)
        {
            Error = error;
        }

        public RPObjectResult(object result)
        {
            Result = result;
        }
    }

    public class SettingsConstants
    {
        /// <summary>
        /// These are static readonly fields rather than const, so other assemblies read their
        /// values at run time instead of copying them in at compile time.
        /// </summary>
        public static readonly string FeatureLocalDb = "localdb";
        public static readonly string FeatureDbCaching = "dbcaching";
        public static readonly string FeatureDbFileSystem = "dbfilesystem";
        public static readonly string FeatureDbOnPrem = "dbonprem";
        public static readonly string SettingConnection = "ConnectionString";
        public static readonly string SettingCachingProvider = "Provider";
        public static readonly string SqliteProvider = "sqlite";
        public static readonly string MssqlProvider = "mssql";
        public static readonly string OData_Url = "Url";
        public static readonly string OData_EntityType = "EntityType";
        public static readonly string OData_FunctionQName = "FunctionQName";
        public static readonly int MAX_SERIES_FOR_STACKED_CHARTS = 100;
        public static readonly int MAX_SERIES_FOR_STANDARD_CHARTS = 30;
    }

    

    /// <summary>
    /// Keys naming the role a result column plays in a scatter map: location, longitude, label,
    /// value, color, radius and category color.
    /// </summary>
    public class DataLayerResultFeatures
    {
        public static readonly string ColumnFeatureScatterMapLocation = "ScatterMapLocationColumn";
        public static readonly string ColumnFeatureScatterMapLongitude = "ScatterMapLongitudeColumn";
        public static readonly string ColumnFeatureScatterMapLabel = "ScatterMapLabelColumn";
        public static readonly string ColumnFeatureScatterMapValue = "ScatterMapValueColumn";
        public static readonly string ColumnFeatureScatterMapColor = "ScatterMapColorColumn";
        public static readonly string ColumnFeatureScatterMapRadius = "ScatterMapRadiusColumn";
        public static readonly string ColumnFeatureScatterMapCategoryColor = "ScatterMapCategoryColorColumn";
    }
}
