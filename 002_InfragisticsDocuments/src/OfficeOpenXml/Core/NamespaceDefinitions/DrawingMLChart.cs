/*
 * Describes the chart namespace of the drawing markup through one shared object that gives a
 * namespace URI picked by conformance class and the prefix c. It also holds a string constant for
 * each chart element name, plus a static read and write pair for a chart reference element. The
 * overrides GetNamespaceUri and NamespacePrefix let callers treat this class like any other
 * namespace definition. WriteChartElement opens a c:chart start tag that carries the relationship
 * id attribute, and ReadChartElement reads that same attribute back through the part manager.
 * Nothing in the class changes after start-up: every member is a constant, the readonly Instance
 * or a static method.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// Sealed and derived from XmlNamespaceDefinitionBase, so code that takes a namespace
	/// definition object can be given Instance. WriteChartElement below does this when it declares
	/// the c namespace.
	/// </summary>
	internal sealed class DrawingMLChart : XmlNamespaceDefinitionBase
	{
		#region Default Singleton

		/// <summary>
		/// Set once when the type is first used, because it is a static readonly field. It is the
		/// object handed to WriteNamespaceDeclaration, so every declaration of this namespace goes
		/// through this single instance.
		/// </summary>
		public static readonly DrawingMLChart Instance = new DrawingMLChart();

		/// <summary>
		/// Private and empty, so no other instance can be made and the one instance carries no data
		/// of its own.
		/// </summary>
		private DrawingMLChart()
		{
		}

		#endregion Default Singleton

		#region Base class overrides

		/// <summary>
		/// NamespaceTransitional and NamespaceStrict are different strings here, so the conformance
		/// class decides which URI is written. Any other enum value, such as one cast from an
		/// out-of-range integer, matches neither case and falls through to the transitional URI.
		/// Both constants are non-null, so the method never returns null.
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
		/// Returns the same c held in _NamespacePrefix whatever the conformance class, so only the
		/// URI, never the prefix, changes between transitional and strict output.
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
		///  "http://schemas.openxmlformats.org/drawingml/2006/chart"
		/// </summary>
		private const string NamespaceTransitional = "http://schemas.openxmlformats.org/drawingml/2006/chart";

		/// <summary>
		///  "http://purl.oclc.org/ooxml/drawingml/chart"
		/// </summary>
		private const string NamespaceStrict = "http://purl.oclc.org/ooxml/drawingml/chart";
        #endregion //Namespaces

		#region Prefixes
		/// <summary>
		/// A const beside the property so that static code such as WriteChartElement can name the
		/// prefix without going through Instance. Changing it changes both the property and the
		/// prefix of the element WriteChartElement opens.
		/// </summary>
		internal const string _NamespacePrefix = "c";
		#endregion // Prefixes

	    #region Namespace local name declarations	    
	    
	    /// <summary>
	    /// Every constant below is the strict namespace string followed by a slash and one element
	    /// name. The values therefore stay the same whatever conformance class GetNamespaceUri is
	    /// given. They are kept in case-insensitive alphabetical order by name, which makes it easy
	    /// to see whether a name already exists before adding one.
	    /// </summary>
	    internal const string applyToEnd = "http://purl.oclc.org/ooxml/drawingml/chart/applyToEnd";
	    
	    internal const string applyToFront = "http://purl.oclc.org/ooxml/drawingml/chart/applyToFront";
	    
	    internal const string applyToSides = "http://purl.oclc.org/ooxml/drawingml/chart/applyToSides";
	    
	    internal const string area3DChart = "http://purl.oclc.org/ooxml/drawingml/chart/area3DChart";
	    
	    internal const string areaChart = "http://purl.oclc.org/ooxml/drawingml/chart/areaChart";
	    
	    internal const string auto = "http://purl.oclc.org/ooxml/drawingml/chart/auto";
	    
	    internal const string autoTitleDeleted = "http://purl.oclc.org/ooxml/drawingml/chart/autoTitleDeleted";
	    
	    internal const string autoUpdate = "http://purl.oclc.org/ooxml/drawingml/chart/autoUpdate";
	    
	    internal const string axId = "http://purl.oclc.org/ooxml/drawingml/chart/axId";
	    
	    internal const string axPos = "http://purl.oclc.org/ooxml/drawingml/chart/axPos";
	    
	    internal const string backWall = "http://purl.oclc.org/ooxml/drawingml/chart/backWall";
	    
	    internal const string backward = "http://purl.oclc.org/ooxml/drawingml/chart/backward";
	    
	    /// <summary>
	    /// bandFmt and bandFmts differ only by a trailing s, and each is its own constant. Mixing
	    /// them up still compiles and yields the other string, so check the singular or plural form
	    /// against the element being handled.
	    /// </summary>
	    internal const string bandFmt = "http://purl.oclc.org/ooxml/drawingml/chart/bandFmt";
	    
	    internal const string bandFmts = "http://purl.oclc.org/ooxml/drawingml/chart/bandFmts";
	    
	    internal const string bar3DChart = "http://purl.oclc.org/ooxml/drawingml/chart/bar3DChart";
	    
	    internal const string barChart = "http://purl.oclc.org/ooxml/drawingml/chart/barChart";
	    
	    internal const string barDir = "http://purl.oclc.org/ooxml/drawingml/chart/barDir";
	    
	    internal const string baseTimeUnit = "http://purl.oclc.org/ooxml/drawingml/chart/baseTimeUnit";
	    
	    internal const string bubble3D = "http://purl.oclc.org/ooxml/drawingml/chart/bubble3D";
	    
	    internal const string bubbleChart = "http://purl.oclc.org/ooxml/drawingml/chart/bubbleChart";
	    
	    internal const string bubbleScale = "http://purl.oclc.org/ooxml/drawingml/chart/bubbleScale";
	    
	    internal const string bubbleSize = "http://purl.oclc.org/ooxml/drawingml/chart/bubbleSize";
	    
	    internal const string builtInUnit = "http://purl.oclc.org/ooxml/drawingml/chart/builtInUnit";
	    
	    /// <summary>
	    /// cat, like several other names here, also exists in DrawingMLChart2012 with a different
	    /// stem, so code that uses both classes must qualify the name with the class.
	    /// </summary>
	    internal const string cat = "http://purl.oclc.org/ooxml/drawingml/chart/cat";
	    
	    internal const string catAx = "http://purl.oclc.org/ooxml/drawingml/chart/catAx";
	    
	    /// <summary>
	    /// The only constant in this class that the class itself uses: WriteChartElement passes it
	    /// as the element name together with the c prefix. DrawingMLChart2014 has a constant with
	    /// the same name but a different string.
	    /// </summary>
	    internal const string chart = "http://purl.oclc.org/ooxml/drawingml/chart/chart";
	    
	    internal const string chartObject = "http://purl.oclc.org/ooxml/drawingml/chart/chartObject";
	    
	    internal const string chartSpace = "http://purl.oclc.org/ooxml/drawingml/chart/chartSpace";
	    
	    internal const string clrMapOvr = "http://purl.oclc.org/ooxml/drawingml/chart/clrMapOvr";
	    
	    internal const string crossAx = "http://purl.oclc.org/ooxml/drawingml/chart/crossAx";
	    
	    internal const string crossBetween = "http://purl.oclc.org/ooxml/drawingml/chart/crossBetween";
	    
	    internal const string crosses = "http://purl.oclc.org/ooxml/drawingml/chart/crosses";
	    
	    internal const string crossesAt = "http://purl.oclc.org/ooxml/drawingml/chart/crossesAt";
	    
	    internal const string custSplit = "http://purl.oclc.org/ooxml/drawingml/chart/custSplit";
	    
	    internal const string custUnit = "http://purl.oclc.org/ooxml/drawingml/chart/custUnit";
	    
	    internal const string data = "http://purl.oclc.org/ooxml/drawingml/chart/data";
	    
	    internal const string date1904 = "http://purl.oclc.org/ooxml/drawingml/chart/date1904";
	    
	    internal const string dateAx = "http://purl.oclc.org/ooxml/drawingml/chart/dateAx";
	    
	    internal const string delete = "http://purl.oclc.org/ooxml/drawingml/chart/delete";
	    
	    internal const string depthPercent = "http://purl.oclc.org/ooxml/drawingml/chart/depthPercent";
	    
	    internal const string dispBlanksAs = "http://purl.oclc.org/ooxml/drawingml/chart/dispBlanksAs";
	    
	    internal const string dispEq = "http://purl.oclc.org/ooxml/drawingml/chart/dispEq";
	    
	    internal const string dispRSqr = "http://purl.oclc.org/ooxml/drawingml/chart/dispRSqr";
	    
	    internal const string dispUnits = "http://purl.oclc.org/ooxml/drawingml/chart/dispUnits";
	    
	    internal const string dispUnitsLbl = "http://purl.oclc.org/ooxml/drawingml/chart/dispUnitsLbl";
	    
	    /// <summary>
	    /// dLbl, dLblPos and dLbls share a stem and differ only at the end. A slip between dLbl and
	    /// dLbls compiles and gives the other string.
	    /// </summary>
	    internal const string dLbl = "http://purl.oclc.org/ooxml/drawingml/chart/dLbl";
	    
	    internal const string dLblPos = "http://purl.oclc.org/ooxml/drawingml/chart/dLblPos";
	    
	    internal const string dLbls = "http://purl.oclc.org/ooxml/drawingml/chart/dLbls";
	    
	    internal const string doughnutChart = "http://purl.oclc.org/ooxml/drawingml/chart/doughnutChart";
	    
	    internal const string downBars = "http://purl.oclc.org/ooxml/drawingml/chart/downBars";
	    
	    internal const string dPt = "http://purl.oclc.org/ooxml/drawingml/chart/dPt";
	    
	    internal const string dropLines = "http://purl.oclc.org/ooxml/drawingml/chart/dropLines";
	    
	    internal const string dTable = "http://purl.oclc.org/ooxml/drawingml/chart/dTable";
	    
	    internal const string errBars = "http://purl.oclc.org/ooxml/drawingml/chart/errBars";
	    
	    internal const string errBarType = "http://purl.oclc.org/ooxml/drawingml/chart/errBarType";
	    
	    internal const string errDir = "http://purl.oclc.org/ooxml/drawingml/chart/errDir";
	    
	    internal const string errValType = "http://purl.oclc.org/ooxml/drawingml/chart/errValType";
	    
	    internal const string evenFooter = "http://purl.oclc.org/ooxml/drawingml/chart/evenFooter";
	    
	    internal const string evenHeader = "http://purl.oclc.org/ooxml/drawingml/chart/evenHeader";
	    
	    internal const string explosion = "http://purl.oclc.org/ooxml/drawingml/chart/explosion";
	    
	    internal const string ext = "http://purl.oclc.org/ooxml/drawingml/chart/ext";
	    
	    internal const string externalData = "http://purl.oclc.org/ooxml/drawingml/chart/externalData";
	    
	    internal const string extLst = "http://purl.oclc.org/ooxml/drawingml/chart/extLst";
	    
	    /// <summary>
	    /// Single-letter names such as f, h, v, w, x and y are spelled exactly as the name appended
	    /// to the stem. Outside this class they are reached as DrawingMLChart.f and so on, which
	    /// keeps them apart from locals of the same spelling.
	    /// </summary>
	    internal const string f = "http://purl.oclc.org/ooxml/drawingml/chart/f";
	    
	    internal const string firstFooter = "http://purl.oclc.org/ooxml/drawingml/chart/firstFooter";
	    
	    internal const string firstHeader = "http://purl.oclc.org/ooxml/drawingml/chart/firstHeader";
	    
	    internal const string firstSliceAng = "http://purl.oclc.org/ooxml/drawingml/chart/firstSliceAng";
	    
	    internal const string floor = "http://purl.oclc.org/ooxml/drawingml/chart/floor";
	    
	    internal const string fmtId = "http://purl.oclc.org/ooxml/drawingml/chart/fmtId";
	    
	    internal const string formatCode = "http://purl.oclc.org/ooxml/drawingml/chart/formatCode";
	    
	    internal const string formatting = "http://purl.oclc.org/ooxml/drawingml/chart/formatting";
	    
	    internal const string forward = "http://purl.oclc.org/ooxml/drawingml/chart/forward";
	    
	    internal const string gapDepth = "http://purl.oclc.org/ooxml/drawingml/chart/gapDepth";
	    
	    internal const string gapWidth = "http://purl.oclc.org/ooxml/drawingml/chart/gapWidth";
	    
	    internal const string grouping = "http://purl.oclc.org/ooxml/drawingml/chart/grouping";
	    
	    internal const string h = "http://purl.oclc.org/ooxml/drawingml/chart/h";
	    
	    internal const string headerFooter = "http://purl.oclc.org/ooxml/drawingml/chart/headerFooter";
	    
	    internal const string hiLowLines = "http://purl.oclc.org/ooxml/drawingml/chart/hiLowLines";
	    
	    internal const string hMode = "http://purl.oclc.org/ooxml/drawingml/chart/hMode";
	    
	    internal const string holeSize = "http://purl.oclc.org/ooxml/drawingml/chart/holeSize";
	    
	    internal const string hPercent = "http://purl.oclc.org/ooxml/drawingml/chart/hPercent";
	    
	    internal const string idx = "http://purl.oclc.org/ooxml/drawingml/chart/idx";
	    
	    internal const string intercept = "http://purl.oclc.org/ooxml/drawingml/chart/intercept";
	    
	    internal const string invertIfNegative = "http://purl.oclc.org/ooxml/drawingml/chart/invertIfNegative";
	    
	    internal const string lang = "http://purl.oclc.org/ooxml/drawingml/chart/lang";
	    
	    internal const string layout = "http://purl.oclc.org/ooxml/drawingml/chart/layout";
	    
	    internal const string layoutTarget = "http://purl.oclc.org/ooxml/drawingml/chart/layoutTarget";
	    
	    internal const string lblAlgn = "http://purl.oclc.org/ooxml/drawingml/chart/lblAlgn";
	    
	    internal const string lblOffset = "http://purl.oclc.org/ooxml/drawingml/chart/lblOffset";
	    
	    internal const string leaderLines = "http://purl.oclc.org/ooxml/drawingml/chart/leaderLines";
	    
	    internal const string legacyDrawingHF = "http://purl.oclc.org/ooxml/drawingml/chart/legacyDrawingHF";
	    
	    internal const string legend = "http://purl.oclc.org/ooxml/drawingml/chart/legend";
	    
	    internal const string legendEntry = "http://purl.oclc.org/ooxml/drawingml/chart/legendEntry";
	    
	    internal const string legendPos = "http://purl.oclc.org/ooxml/drawingml/chart/legendPos";
	    
	    internal const string line3DChart = "http://purl.oclc.org/ooxml/drawingml/chart/line3DChart";
	    
	    internal const string lineChart = "http://purl.oclc.org/ooxml/drawingml/chart/lineChart";
	    
	    internal const string logBase = "http://purl.oclc.org/ooxml/drawingml/chart/logBase";
	    
	    internal const string lvl = "http://purl.oclc.org/ooxml/drawingml/chart/lvl";
	    
	    internal const string majorGridlines = "http://purl.oclc.org/ooxml/drawingml/chart/majorGridlines";
	    
	    internal const string majorTickMark = "http://purl.oclc.org/ooxml/drawingml/chart/majorTickMark";
	    
	    internal const string majorTimeUnit = "http://purl.oclc.org/ooxml/drawingml/chart/majorTimeUnit";
	    
	    internal const string majorUnit = "http://purl.oclc.org/ooxml/drawingml/chart/majorUnit";
	    
	    internal const string manualLayout = "http://purl.oclc.org/ooxml/drawingml/chart/manualLayout";
	    
	    internal const string marker = "http://purl.oclc.org/ooxml/drawingml/chart/marker";
	    
	    internal const string max = "http://purl.oclc.org/ooxml/drawingml/chart/max";
	    
	    internal const string min = "http://purl.oclc.org/ooxml/drawingml/chart/min";
	    
	    internal const string minorGridlines = "http://purl.oclc.org/ooxml/drawingml/chart/minorGridlines";
	    
	    internal const string minorTickMark = "http://purl.oclc.org/ooxml/drawingml/chart/minorTickMark";
	    
	    internal const string minorTimeUnit = "http://purl.oclc.org/ooxml/drawingml/chart/minorTimeUnit";
	    
	    internal const string minorUnit = "http://purl.oclc.org/ooxml/drawingml/chart/minorUnit";
	    
	    internal const string minus = "http://purl.oclc.org/ooxml/drawingml/chart/minus";
	    
	    internal const string multiLvlStrCache = "http://purl.oclc.org/ooxml/drawingml/chart/multiLvlStrCache";
	    
	    internal const string multiLvlStrRef = "http://purl.oclc.org/ooxml/drawingml/chart/multiLvlStrRef";
	    
	    internal const string name = "http://purl.oclc.org/ooxml/drawingml/chart/name";
	    
	    internal const string noEndCap = "http://purl.oclc.org/ooxml/drawingml/chart/noEndCap";
	    
	    internal const string noMultiLvlLbl = "http://purl.oclc.org/ooxml/drawingml/chart/noMultiLvlLbl";
	    
	    /// <summary>
	    /// numCache, numLit and numRef form a group with strCache, strLit and strRef further down,
	    /// and with multiLvlStrCache and multiLvlStrRef above. Each is a separate constant with its
	    /// own string.
	    /// </summary>
	    internal const string numCache = "http://purl.oclc.org/ooxml/drawingml/chart/numCache";
	    
	    internal const string numFmt = "http://purl.oclc.org/ooxml/drawingml/chart/numFmt";
	    
	    internal const string numLit = "http://purl.oclc.org/ooxml/drawingml/chart/numLit";
	    
	    internal const string numRef = "http://purl.oclc.org/ooxml/drawingml/chart/numRef";
	    
	    internal const string oddFooter = "http://purl.oclc.org/ooxml/drawingml/chart/oddFooter";
	    
	    internal const string oddHeader = "http://purl.oclc.org/ooxml/drawingml/chart/oddHeader";
	    
	    internal const string ofPieChart = "http://purl.oclc.org/ooxml/drawingml/chart/ofPieChart";
	    
	    internal const string ofPieType = "http://purl.oclc.org/ooxml/drawingml/chart/ofPieType";
	    
	    internal const string order = "http://purl.oclc.org/ooxml/drawingml/chart/order";
	    
	    internal const string orientation = "http://purl.oclc.org/ooxml/drawingml/chart/orientation";
	    
	    internal const string overlap = "http://purl.oclc.org/ooxml/drawingml/chart/overlap";
	    
	    internal const string overlay = "http://purl.oclc.org/ooxml/drawingml/chart/overlay";
	    
	    internal const string pageMargins = "http://purl.oclc.org/ooxml/drawingml/chart/pageMargins";
	    
	    internal const string pageSetup = "http://purl.oclc.org/ooxml/drawingml/chart/pageSetup";
	    
	    internal const string period = "http://purl.oclc.org/ooxml/drawingml/chart/period";
	    
	    internal const string perspective = "http://purl.oclc.org/ooxml/drawingml/chart/perspective";
	    
	    internal const string pictureFormat = "http://purl.oclc.org/ooxml/drawingml/chart/pictureFormat";
	    
	    internal const string pictureOptions = "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions";
	    
	    internal const string pictureStackUnit = "http://purl.oclc.org/ooxml/drawingml/chart/pictureStackUnit";
	    
	    internal const string pie3DChart = "http://purl.oclc.org/ooxml/drawingml/chart/pie3DChart";
	    
	    internal const string pieChart = "http://purl.oclc.org/ooxml/drawingml/chart/pieChart";
	    
	    /// <summary>
	    /// pivotFmt and pivotFmts, like bandFmt and bandFmts, differ only by a trailing s.
	    /// </summary>
	    internal const string pivotFmt = "http://purl.oclc.org/ooxml/drawingml/chart/pivotFmt";
	    
	    internal const string pivotFmts = "http://purl.oclc.org/ooxml/drawingml/chart/pivotFmts";
	    
	    internal const string pivotSource = "http://purl.oclc.org/ooxml/drawingml/chart/pivotSource";
	    
	    internal const string plotArea = "http://purl.oclc.org/ooxml/drawingml/chart/plotArea";
	    
	    internal const string plotVisOnly = "http://purl.oclc.org/ooxml/drawingml/chart/plotVisOnly";
	    
	    internal const string plus = "http://purl.oclc.org/ooxml/drawingml/chart/plus";
	    
	    internal const string printSettings = "http://purl.oclc.org/ooxml/drawingml/chart/printSettings";
	    
	    internal const string protection = "http://purl.oclc.org/ooxml/drawingml/chart/protection";
	    
	    internal const string pt = "http://purl.oclc.org/ooxml/drawingml/chart/pt";
	    
	    internal const string ptCount = "http://purl.oclc.org/ooxml/drawingml/chart/ptCount";
	    
	    internal const string radarChart = "http://purl.oclc.org/ooxml/drawingml/chart/radarChart";
	    
	    internal const string radarStyle = "http://purl.oclc.org/ooxml/drawingml/chart/radarStyle";
	    
	    internal const string rAngAx = "http://purl.oclc.org/ooxml/drawingml/chart/rAngAx";
	    
	    internal const string rich = "http://purl.oclc.org/ooxml/drawingml/chart/rich";
	    
	    internal const string rotX = "http://purl.oclc.org/ooxml/drawingml/chart/rotX";
	    
	    internal const string rotY = "http://purl.oclc.org/ooxml/drawingml/chart/rotY";
	    
	    internal const string roundedCorners = "http://purl.oclc.org/ooxml/drawingml/chart/roundedCorners";
	    
	    internal const string scaling = "http://purl.oclc.org/ooxml/drawingml/chart/scaling";
	    
	    internal const string scatterChart = "http://purl.oclc.org/ooxml/drawingml/chart/scatterChart";
	    
	    internal const string scatterStyle = "http://purl.oclc.org/ooxml/drawingml/chart/scatterStyle";
	    
	    internal const string secondPiePt = "http://purl.oclc.org/ooxml/drawingml/chart/secondPiePt";
	    
	    internal const string secondPieSize = "http://purl.oclc.org/ooxml/drawingml/chart/secondPieSize";
	    
	    internal const string selection = "http://purl.oclc.org/ooxml/drawingml/chart/selection";
	    
	    internal const string separator = "http://purl.oclc.org/ooxml/drawingml/chart/separator";
	    
	    /// <summary>
	    /// ser, spPr, tx, dLbl, marker, numFmt and layout are among the names that
	    /// DrawingMLChart2012 also declares with its own stem. An unqualified name inside each
	    /// class resolves to that class's string.
	    /// </summary>
	    internal const string ser = "http://purl.oclc.org/ooxml/drawingml/chart/ser";
	    
	    internal const string serAx = "http://purl.oclc.org/ooxml/drawingml/chart/serAx";
	    
	    internal const string serLines = "http://purl.oclc.org/ooxml/drawingml/chart/serLines";
	    
	    internal const string shape = "http://purl.oclc.org/ooxml/drawingml/chart/shape";
	    
	    internal const string showBubbleSize = "http://purl.oclc.org/ooxml/drawingml/chart/showBubbleSize";
	    
	    internal const string showCatName = "http://purl.oclc.org/ooxml/drawingml/chart/showCatName";
	    
	    internal const string showDLblsOverMax = "http://purl.oclc.org/ooxml/drawingml/chart/showDLblsOverMax";
	    
	    internal const string showHorzBorder = "http://purl.oclc.org/ooxml/drawingml/chart/showHorzBorder";
	    
	    internal const string showKeys = "http://purl.oclc.org/ooxml/drawingml/chart/showKeys";
	    
	    internal const string showLeaderLines = "http://purl.oclc.org/ooxml/drawingml/chart/showLeaderLines";
	    
	    internal const string showLegendKey = "http://purl.oclc.org/ooxml/drawingml/chart/showLegendKey";
	    
	    internal const string showNegBubbles = "http://purl.oclc.org/ooxml/drawingml/chart/showNegBubbles";
	    
	    internal const string showOutline = "http://purl.oclc.org/ooxml/drawingml/chart/showOutline";
	    
	    internal const string showPercent = "http://purl.oclc.org/ooxml/drawingml/chart/showPercent";
	    
	    internal const string showSerName = "http://purl.oclc.org/ooxml/drawingml/chart/showSerName";
	    
	    internal const string showVal = "http://purl.oclc.org/ooxml/drawingml/chart/showVal";
	    
	    internal const string showVertBorder = "http://purl.oclc.org/ooxml/drawingml/chart/showVertBorder";
	    
	    internal const string sideWall = "http://purl.oclc.org/ooxml/drawingml/chart/sideWall";
	    
	    internal const string size = "http://purl.oclc.org/ooxml/drawingml/chart/size";
	    
	    internal const string sizeRepresents = "http://purl.oclc.org/ooxml/drawingml/chart/sizeRepresents";
	    
	    internal const string smooth = "http://purl.oclc.org/ooxml/drawingml/chart/smooth";
	    
	    internal const string splitPos = "http://purl.oclc.org/ooxml/drawingml/chart/splitPos";
	    
	    internal const string splitType = "http://purl.oclc.org/ooxml/drawingml/chart/splitType";
	    
	    internal const string spPr = "http://purl.oclc.org/ooxml/drawingml/chart/spPr";
	    
	    internal const string stockChart = "http://purl.oclc.org/ooxml/drawingml/chart/stockChart";
	    
	    internal const string strCache = "http://purl.oclc.org/ooxml/drawingml/chart/strCache";
	    
	    internal const string strLit = "http://purl.oclc.org/ooxml/drawingml/chart/strLit";
	    
	    internal const string strRef = "http://purl.oclc.org/ooxml/drawingml/chart/strRef";
	    
	    internal const string style = "http://purl.oclc.org/ooxml/drawingml/chart/style";
	    
	    internal const string surface3DChart = "http://purl.oclc.org/ooxml/drawingml/chart/surface3DChart";
	    
	    internal const string surfaceChart = "http://purl.oclc.org/ooxml/drawingml/chart/surfaceChart";
	    
	    internal const string symbol = "http://purl.oclc.org/ooxml/drawingml/chart/symbol";
	    
	    internal const string thickness = "http://purl.oclc.org/ooxml/drawingml/chart/thickness";
	    
	    internal const string tickLblPos = "http://purl.oclc.org/ooxml/drawingml/chart/tickLblPos";
	    
	    internal const string tickLblSkip = "http://purl.oclc.org/ooxml/drawingml/chart/tickLblSkip";
	    
	    internal const string tickMarkSkip = "http://purl.oclc.org/ooxml/drawingml/chart/tickMarkSkip";
	    
	    internal const string title = "http://purl.oclc.org/ooxml/drawingml/chart/title";
	    
	    internal const string trendline = "http://purl.oclc.org/ooxml/drawingml/chart/trendline";
	    
	    internal const string trendlineLbl = "http://purl.oclc.org/ooxml/drawingml/chart/trendlineLbl";
	    
	    internal const string trendlineType = "http://purl.oclc.org/ooxml/drawingml/chart/trendlineType";
	    
	    internal const string tx = "http://purl.oclc.org/ooxml/drawingml/chart/tx";
	    
	    internal const string txPr = "http://purl.oclc.org/ooxml/drawingml/chart/txPr";
	    
	    internal const string upBars = "http://purl.oclc.org/ooxml/drawingml/chart/upBars";
	    
	    internal const string upDownBars = "http://purl.oclc.org/ooxml/drawingml/chart/upDownBars";
	    
	    internal const string userInterface = "http://purl.oclc.org/ooxml/drawingml/chart/userInterface";
	    
	    internal const string userShapes = "http://purl.oclc.org/ooxml/drawingml/chart/userShapes";
	    
	    internal const string v = "http://purl.oclc.org/ooxml/drawingml/chart/v";
	    
	    internal const string val = "http://purl.oclc.org/ooxml/drawingml/chart/val";
	    
	    internal const string valAx = "http://purl.oclc.org/ooxml/drawingml/chart/valAx";
	    
	    internal const string varyColors = "http://purl.oclc.org/ooxml/drawingml/chart/varyColors";
	    
	    internal const string view3D = "http://purl.oclc.org/ooxml/drawingml/chart/view3D";
	    
	    internal const string w = "http://purl.oclc.org/ooxml/drawingml/chart/w";
	    
	    internal const string wireframe = "http://purl.oclc.org/ooxml/drawingml/chart/wireframe";
	    
	    internal const string wMode = "http://purl.oclc.org/ooxml/drawingml/chart/wMode";
	    
	    /// <summary>
	    /// x, xMode and xVal come before y, yMode and yVal, in keeping with the alphabetical order
	    /// of the list. New names belong at their alphabetical place.
	    /// </summary>
	    internal const string x = "http://purl.oclc.org/ooxml/drawingml/chart/x";
	    
	    internal const string xMode = "http://purl.oclc.org/ooxml/drawingml/chart/xMode";
	    
	    internal const string xVal = "http://purl.oclc.org/ooxml/drawingml/chart/xVal";
	    
	    internal const string y = "http://purl.oclc.org/ooxml/drawingml/chart/y";
	    
	    internal const string yMode = "http://purl.oclc.org/ooxml/drawingml/chart/yMode";
	    
	    internal const string yVal = "http://purl.oclc.org/ooxml/drawingml/chart/yVal";
        #endregion
        #endregion

        #region Public Methods
        /// <summary>
        /// Reads back the relationship id that WriteChartElement writes, looking up the attribute
        /// named by OfficeDocumentRelationships.id through the part manager's
        /// GetOnlyAttributeValue. The value goes out through idValue rather than as a return value.
        /// No member of this class takes part in the lookup, and whatever GetOnlyAttributeValue
        /// returns is passed out unchanged.
        /// </summary>
        public static void ReadChartElement(PartManagers.XmlPartManagerBase partManager, out string idValue)
        {
            idValue = partManager.GetOnlyAttributeValue(OfficeDocumentRelationships.id);
        }

        /// <summary>
        /// Writes the opening of a chart reference element in this order: the start tag with prefix
        /// c, the c namespace declaration, the relationships namespace declaration, then the id
        /// attribute. idValue defaults to null. No end element is written here, so closing the
        /// element is left to the caller.
        /// </summary>
        public static void WriteChartElement(PartManagers.XmlPartManagerBase partManager, string idValue = null)
        {
            // This call has to come first, because the two declarations and the attribute that
            // follow belong to the start tag it opens.
            partManager.XmlWriteManager.WriteStartElement(chart, _NamespacePrefix);
            // Declares the namespace for the c prefix on the element just opened, passing Instance
            // rather than a URI string. The false argument is passed as given.
            partManager.XmlWriteManager.WriteNamespaceDeclaration(DrawingMLChart.Instance, false);
            // The relationships namespace is declared on the same element because the id attribute
            // written next is named by OfficeDocumentRelationships.id.
            partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentRelationships.Instance, false);
            // idValue is passed through unchecked, so a null, the default when the argument is
            // left out, reaches WriteAttribute as null.
            partManager.XmlWriteManager.WriteAttribute(OfficeDocumentRelationships.id, idValue);
        }

        #endregion Public Methods

    }
}
