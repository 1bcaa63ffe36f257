/*
 * Defines the 2012 chart extension namespace, with prefix c15, as one shared object whose
 * GetNamespaceUri picks a URI by conformance class. It also lists string constants for the element
 * names of that namespace. Unlike DrawingMLChart it has no read or write helpers; it holds only
 * the constants, the prefix and the URI mapping.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// Sealed and derived from XmlNamespaceDefinitionBase, so Instance can be used wherever a
	/// namespace definition object is taken.
	/// </summary>
	internal sealed class DrawingMLChart2012 : XmlNamespaceDefinitionBase
	{
		#region Default Singleton

		/// <summary>
		/// The single instance, set once when the type is first used; the private constructor stops
		/// any other from being made.
		/// </summary>
		public static readonly DrawingMLChart2012 Instance = new DrawingMLChart2012();

		private DrawingMLChart2012()
		{
		}

		#endregion Default Singleton

		#region Base class overrides

		/// <summary>
		/// The transitional and strict URIs differ here. Any enum value outside both cases falls
		/// through to the transitional URI, and both constants are non-null, so the method never
		/// returns null.
		/// </summary>
		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					return NamespaceTransitional;
				case ST_ConformanceClass.strict:
					return NamespaceStrict;
			}

			// default to transitional
			//
			return NamespaceTransitional;
		}

		/// <summary>
		/// Returns c15 for every conformance class, so only the URI changes between transitional
		/// and strict output.
		/// </summary>
		public override string NamespacePrefix
		{
			get
			{
				return _NamespacePrefix;
			}
		}
		#endregion // Base class overrides
		#region Namespace Declarations
		#region Namespaces
        /// <summary>
		///  "http://schemas.microsoft.com/office/drawing/2012/chart"
		/// </summary>
		private const string NamespaceTransitional = "http://schemas.microsoft.com/office/drawing/2012/chart";

		/// <summary>
		///  "http://purl.oclc.org/ooxml/drawing/2012/chart"
		/// </summary>
		private const string NamespaceStrict = "http://purl.oclc.org/ooxml/drawing/2012/chart";
        #endregion //Namespaces

		#region Prefixes

		/// <summary>
		/// The const form of the prefix, which static code can read without going through Instance.
		/// </summary>
		internal const string _NamespacePrefix = "c15";

        /// <summary>
        /// Holds the same string as NamespaceTransitional but does not follow the conformance
        /// class, so code that reads it gets the transitional URI even when the conformance class
        /// is strict.
        /// </summary>
        internal const string Namespace = @"http://schemas.microsoft.com/office/drawing/2012/chart";

		#endregion // Prefixes

	    #region Namespace local name declarations	    

	    /// <summary>
	    /// Each constant below is the transitional URI followed by a slash and one name, whereas
	    /// DrawingMLChart builds its constants on its strict URI. Names such as cat, dLbl, ser,
	    /// spPr and tx appear in both classes with different strings, so code that uses both must
	    /// qualify each name with the class.
	    /// </summary>
	    internal const string autoCat = "http://schemas.microsoft.com/office/drawing/2012/chart/autoCat";
	    
	    internal const string bubble3D = "http://schemas.microsoft.com/office/drawing/2012/chart/bubble3D";
	    
	    internal const string cat = "http://schemas.microsoft.com/office/drawing/2012/chart/cat";
	    
	    /// <summary>
	    /// categoryFilterException and categoryFilterExceptions differ only by a trailing s, and a
	    /// slip between them compiles.
	    /// </summary>
	    internal const string categoryFilterException = "http://schemas.microsoft.com/office/drawing/2012/chart/categoryFilterException";
	    
	    internal const string categoryFilterExceptions = "http://schemas.microsoft.com/office/drawing/2012/chart/categoryFilterExceptions";
	    
	    internal const string datalabelsRange = "http://schemas.microsoft.com/office/drawing/2012/chart/datalabelsRange";
	    
	    internal const string dLbl = "http://schemas.microsoft.com/office/drawing/2012/chart/dLbl";
	    
	    internal const string dlblFieldTable = "http://schemas.microsoft.com/office/drawing/2012/chart/dlblFieldTable";
	    
	    internal const string dlblFieldTableCache = "http://schemas.microsoft.com/office/drawing/2012/chart/dlblFieldTableCache";
	    
	    internal const string dlblFTEntry = "http://schemas.microsoft.com/office/drawing/2012/chart/dlblFTEntry";
	    
	    internal const string dlblRangeCache = "http://schemas.microsoft.com/office/drawing/2012/chart/dlblRangeCache";
	    
	    internal const string explosion = "http://schemas.microsoft.com/office/drawing/2012/chart/explosion";
	    
	    internal const string f = "http://schemas.microsoft.com/office/drawing/2012/chart/f";
	    
	    /// <summary>
	    /// The filtered constants each differ only in the word between filtered and Series or
	    /// Title. Each is a separate string and none is derived from another.
	    /// </summary>
	    internal const string filteredAreaSeries = "http://schemas.microsoft.com/office/drawing/2012/chart/filteredAreaSeries";
	    
	    internal const string filteredBarSeries = "http://schemas.microsoft.com/office/drawing/2012/chart/filteredBarSeries";
	    
	    internal const string filteredBubbleSeries = "http://schemas.microsoft.com/office/drawing/2012/chart/filteredBubbleSeries";
	    
	    internal const string filteredCategoryTitle = "http://schemas.microsoft.com/office/drawing/2012/chart/filteredCategoryTitle";
	    
	    internal const string filteredLineSeries = "http://schemas.microsoft.com/office/drawing/2012/chart/filteredLineSeries";
	    
	    internal const string filteredPieSeries = "http://schemas.microsoft.com/office/drawing/2012/chart/filteredPieSeries";
	    
	    internal const string filteredRadarSeries = "http://schemas.microsoft.com/office/drawing/2012/chart/filteredRadarSeries";
	    
	    internal const string filteredScatterSeries = "http://schemas.microsoft.com/office/drawing/2012/chart/filteredScatterSeries";
	    
	    internal const string filteredSeriesTitle = "http://schemas.microsoft.com/office/drawing/2012/chart/filteredSeriesTitle";
	    
	    internal const string filteredSurfaceSeries = "http://schemas.microsoft.com/office/drawing/2012/chart/filteredSurfaceSeries";
	    
	    internal const string formulaRef = "http://schemas.microsoft.com/office/drawing/2012/chart/formulaRef";
	    
	    internal const string fullRef = "http://schemas.microsoft.com/office/drawing/2012/chart/fullRef";
	    
	    internal const string invertIfNegative = "http://schemas.microsoft.com/office/drawing/2012/chart/invertIfNegative";
	    
	    internal const string layout = "http://schemas.microsoft.com/office/drawing/2012/chart/layout";
	    
	    internal const string leaderLines = "http://schemas.microsoft.com/office/drawing/2012/chart/leaderLines";
	    
	    internal const string levelRef = "http://schemas.microsoft.com/office/drawing/2012/chart/levelRef";
	    
	    internal const string marker = "http://schemas.microsoft.com/office/drawing/2012/chart/marker";
	    
	    internal const string numFmt = "http://schemas.microsoft.com/office/drawing/2012/chart/numFmt";
	    
	    internal const string pivotSource = "http://schemas.microsoft.com/office/drawing/2012/chart/pivotSource";
	    
	    internal const string ser = "http://schemas.microsoft.com/office/drawing/2012/chart/ser";
	    
	    internal const string showDataLabelsRange = "http://schemas.microsoft.com/office/drawing/2012/chart/showDataLabelsRange";
	    
	    internal const string showLeaderLines = "http://schemas.microsoft.com/office/drawing/2012/chart/showLeaderLines";
	    
	    internal const string spPr = "http://schemas.microsoft.com/office/drawing/2012/chart/spPr";
	    
	    internal const string sqref = "http://schemas.microsoft.com/office/drawing/2012/chart/sqref";
	    
	    internal const string tx = "http://schemas.microsoft.com/office/drawing/2012/chart/tx";
	    
	    internal const string txfldGUID = "http://schemas.microsoft.com/office/drawing/2012/chart/txfldGUID";
	    
	    internal const string xForSave = "http://schemas.microsoft.com/office/drawing/2012/chart/xForSave";
        #endregion
        #endregion
    }
}
