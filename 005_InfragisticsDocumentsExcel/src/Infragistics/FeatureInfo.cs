/*
 * String constants pairing feature names with the version strings they are grouped under. Each
 * region holds one version string followed by the feature names declared beside it. Because the
 * members are const, each use takes the text itself, so a renamed value changes what every caller
 * compares against.
 */
namespace Infragistics
{
    internal static class FeatureInfo
    {
        #region Version_11_1

        /// <summary>
        /// Each version string is a major and minor number written as text.
        /// </summary>
        internal const string Version_11_1 = "11.1";

        /// <summary>
        /// Each feature name's text equals its constant name without the FeatureName_ prefix.
        /// </summary>
        internal const string FeatureName_IGWord = "IGWord";

        internal const string FeatureName_IGWordDOM = "IGWordDOM";

        #endregion Version_11_1

        #region Version_11_2

        internal const string Version_11_2 = "11.2";

        internal const string FeatureName_ExcelAdditions = "ExcelAdditions";

        internal const string FeatureName_ExcelShapesSupport = "ExcelShapesSupport";

        #endregion Version_11_2

        #region Version_12_1

        internal const string Version_12_1 = "12.1";

        internal const string FeatureName_ExcelTables = "ExcelTables";

        internal const string FeatureName_ExcelCellFormats = "ExcelCellFormats";

        internal const string FeatureName_ExcelGetCellByName = "ExcelGetCellByName";

        #endregion Version_12_1

        #region Version_13_2

        internal const string Version_13_2 = "13.2";

        internal const string FeatureName_ExcelHyperlinks = "ExcelHyperlinks";

        #endregion Version_13_2

        #region Version_14_2

        internal const string Version_14_2 = "14.2";

        internal const string FeatureName_ExcelProtection = "ExcelProtection";

        #endregion Version_14_2

        #region Version_15_1

        internal const string Version_15_1 = "15.1";

        internal const string FeatureName_WordBulletLists = "WordBulletLists";

        #endregion Version_15_1

        #region Version_15_2

        internal const string Version_15_2 = "15.2";

        internal const string FeatureName_DataValidation = "DataValidation";

        #endregion Version_15_2

        #region Version_16_1
        /// <summary>
        /// No feature constant is declared beside this version.
        /// </summary>
        internal const string Version_16_1 = "16.1";
        #endregion Version_16_1
    }
}
