namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Defines the Map Settings for Geographic Charts.
    /// </summary>
    /// <remarks>
    /// Every worksheet chart in Excel is associated with Map Settings. The Map Settings provide the ability to specify
    /// the Web Map Provider (only Bing supported currently), language and region, as well as map projection, labels and colors.
    /// </remarks>
    /// <seealso cref="Worksheet.GeographicMapSettings"/>
    public class GeographicMapSettings
    {
        #region Constants

        /// <summary>
        /// Provider always returns this value; the settings carry no other provider.
        /// </summary>
        internal const string BING_MAP_PROVIDER_GUID = "{E9337A44-BEBE-4D9F-B70C-5C5E7DAFC167}";
        internal const string DEFAULT_ATTRIBUTION = "Powered by Bing";
        internal const string DEFAULT_CULTURE_LANGUAGE = "en-US";
        internal const string DEFAULT_CULTURE_REGION = "US";

        #endregion // Constants

        #region Constructor

        /// <summary>
        /// Null projection or area leaves the choice to the spreadsheet application. Colors
        /// defaults to null, because this is a class.
        /// </summary>
        public GeographicMapSettings(
            string cultureLanguage,
            string cultureRegion,
            string attribution,
            GeographicMapProjection? projection = default(GeographicMapProjection?),
            GeographicMappingArea? area = default(GeographicMappingArea?),
            GeographicMapLabels labels = GeographicMapLabels.None,
            GeographicMapColors colors = default(GeographicMapColors)
        )
        {
            this.CultureLanguage = cultureLanguage;
            this.CultureRegion = cultureRegion;
            this.Attribution = attribution;
            this.Projection = projection;
            this.Area = area;
            this.Labels = labels;
            this.Colors = colors;
        }

        #endregion // Constructor

        #region CreateDefault

        /// <summary>
        /// Default is US English with the Bing attribution, and no projection, area, labels or
        /// colors.
        /// </summary>
        internal static GeographicMapSettings CreateDefault()
        {
            return new GeographicMapSettings(
                DEFAULT_CULTURE_LANGUAGE,
                DEFAULT_CULTURE_REGION,
                DEFAULT_ATTRIBUTION
            );
        }

        #endregion // CreateDefault

        #region Properties

        internal string Provider
        {
            get { return BING_MAP_PROVIDER_GUID; }
        }

        /// <summary>
        /// Defines the language used in standard Bing Map requests.
        /// </summary>
        /// <remarks>
        /// The language setting is typically used in conjunction with <see cref="CultureRegion"/>
        /// which defines the country in standard Bing Map requests.
        /// </remarks>
        /// <seealso cref="CultureRegion"/>
        public string CultureLanguage { get; private set; }

        /// <summary>
        /// Defines the country in standard Bing Map requests.
        /// </summary>
        /// <seealso cref="CultureLanguage"/>
        public string CultureRegion { get; private set; }

        /// <summary>
        /// Defines the copyright information provided in uploaded Custom Map Packages.
        /// </summary>
        /// <remarks>
        /// This attribution information is typically used in uploaded Custom Map Packages and not used
        /// for Web Map services.
        /// </remarks>
        public string Attribution { get; private set; }

        public GeographicMapProjection? Projection { get; private set; }

        public GeographicMappingArea? Area { get; private set; }

        public GeographicMapLabels Labels { get; private set; }

        /// <summary>
        /// Maintains information about the colors used in a Geographic Map chart.
        /// </summary>
        public GeographicMapColors Colors { get; private set; }

        #endregion // Properties
    }
}
