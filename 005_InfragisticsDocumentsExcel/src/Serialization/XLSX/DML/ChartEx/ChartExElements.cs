/*
 * Defines fully qualified chartex element names. Each is the chartex namespace held in Namespace,
 * then a slash, then the element's local name, so one string carries both parts. For example,
 * pageSetup is Namespace followed by /pageSetup, and the text after the last slash is the local
 * name seen in markup. Constant names repeat the local name exactly, including short ones such as
 * f, v, pt, tx and nf. The entries are mostly alphabetical, but not strictly, so search for a name
 * rather than rely on its position.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class ChartExElements
	{
		/// <summary>
		/// Namespace is the bare namespace with no trailing slash. Every other constant repeats it
		/// literally instead of building on it, so changing it alone would leave the rest in the
		/// old namespace.
		/// </summary>
		internal const string Namespace = "http://schemas.microsoft.com/office/drawing/2014/chartex";

		/// <summary>
		/// Each value is Namespace, a slash and the constant's own name; address, for example, ends
		/// in /address.
		/// </summary>
		internal const string address = "http://schemas.microsoft.com/office/drawing/2014/chartex/address";

		internal const string aggregation = "http://schemas.microsoft.com/office/drawing/2014/chartex/aggregation";

		internal const string autoUpdate = "http://schemas.microsoft.com/office/drawing/2014/chartex/autoUpdate";

		internal const string axis = "http://schemas.microsoft.com/office/drawing/2014/chartex/axis";

		internal const string axisId = "http://schemas.microsoft.com/office/drawing/2014/chartex/axisId";

		/// <summary>
		/// Interior capitals such as those in binCount and binSize are part of the name, and XML
		/// names are case-sensitive, so casing must match the markup exactly.
		/// </summary>
		internal const string binary = "http://schemas.microsoft.com/office/drawing/2014/chartex/binary";

		internal const string binCount = "http://schemas.microsoft.com/office/drawing/2014/chartex/binCount";

		internal const string binning = "http://schemas.microsoft.com/office/drawing/2014/chartex/binning";

		internal const string binSize = "http://schemas.microsoft.com/office/drawing/2014/chartex/binSize";

		internal const string catScaling = "http://schemas.microsoft.com/office/drawing/2014/chartex/catScaling";

		/// <summary>
		/// chart, chartData and chartSpace share a prefix but are three separate names, so they
		/// must be compared as whole strings.
		/// </summary>
		internal const string chart = "http://schemas.microsoft.com/office/drawing/2014/chartex/chart";

		internal const string chartData = "http://schemas.microsoft.com/office/drawing/2014/chartex/chartData";

		internal const string chartSpace = "http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace";

		internal const string clear = "http://schemas.microsoft.com/office/drawing/2014/chartex/clear";

		internal const string clrMapOvr = "http://schemas.microsoft.com/office/drawing/2014/chartex/clrMapOvr";

		internal const string copyright = "http://schemas.microsoft.com/office/drawing/2014/chartex/copyright";

		internal const string copyrights = "http://schemas.microsoft.com/office/drawing/2014/chartex/copyrights";

		/// <summary>
		/// data, dataId, dataLabel, dataLabels and dataLabelHidden differ only by suffix; singular
		/// dataLabel and plural dataLabels are different elements.
		/// </summary>
		internal const string data = "http://schemas.microsoft.com/office/drawing/2014/chartex/data";

		internal const string dataId = "http://schemas.microsoft.com/office/drawing/2014/chartex/dataId";

		internal const string dataLabel = "http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabel";

		internal const string dataLabelHidden = "http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabelHidden";

		internal const string dataLabels = "http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabels";

		internal const string dataPt = "http://schemas.microsoft.com/office/drawing/2014/chartex/dataPt";

		internal const string entityType = "http://schemas.microsoft.com/office/drawing/2014/chartex/entityType";

		internal const string evenFooter = "http://schemas.microsoft.com/office/drawing/2014/chartex/evenFooter";

		internal const string evenHeader = "http://schemas.microsoft.com/office/drawing/2014/chartex/evenHeader";

		/// <summary>
		/// ext, externalData, extLst and extremeValue share the ext prefix but are four separate
		/// names.
		/// </summary>
		internal const string ext = "http://schemas.microsoft.com/office/drawing/2014/chartex/ext";

		internal const string externalData = "http://schemas.microsoft.com/office/drawing/2014/chartex/externalData";

		internal const string extLst = "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst";

		internal const string extremeValue = "http://schemas.microsoft.com/office/drawing/2014/chartex/extremeValue";

		/// <summary>
		/// f is a one-letter local name kept as it stands; its full value is Namespace followed by
		/// /f.
		/// </summary>
		internal const string f = "http://schemas.microsoft.com/office/drawing/2014/chartex/f";

		internal const string firstFooter = "http://schemas.microsoft.com/office/drawing/2014/chartex/firstFooter";

		internal const string firstHeader = "http://schemas.microsoft.com/office/drawing/2014/chartex/firstHeader";

		/// <summary>
		/// fmtOvr and fmtOvrs differ only by the trailing s and name two different elements.
		/// </summary>
		internal const string fmtOvr = "http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvr";

		internal const string fmtOvrs = "http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvrs";

		/// <summary>
		/// The geo names form a large family whose members differ by suffix, such as Query,
		/// QueryResult and QueryResults. geoLocationQueryResult and geoLocationQueryResults are
		/// different elements, so a lookup must match the whole string.
		/// </summary>
		internal const string geoCache = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoCache";

		internal const string geoChildEntities = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntities";

		internal const string geoChildEntitiesQuery = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQuery";

		internal const string geoChildEntitiesQueryResult = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQueryResult";

		internal const string geoChildEntitiesQueryResults = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQueryResults";

		internal const string geoChildTypes = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildTypes";

		internal const string geoData = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoData";

		internal const string geoDataEntityQuery = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQuery";

		internal const string geoDataEntityQueryResult = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQueryResult";

		internal const string geoDataEntityQueryResults = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQueryResults";

		internal const string geoDataPointQuery = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointQuery";

		internal const string geoDataPointToEntityQuery = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQuery";

		internal const string geoDataPointToEntityQueryResult = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQueryResult";

		internal const string geoDataPointToEntityQueryResults = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQueryResults";

		/// <summary>
		/// geography sits after the geoDataPoint names here, one place where position is not a
		/// reliable guide to order.
		/// </summary>
		internal const string geography = "http://schemas.microsoft.com/office/drawing/2014/chartex/geography";

		internal const string geoHierarchyEntity = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoHierarchyEntity";

		internal const string geoLocation = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocation";

		internal const string geoLocationQuery = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQuery";

		internal const string geoLocationQueryResult = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQueryResult";

		internal const string geoLocationQueryResults = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQueryResults";

		internal const string geoLocations = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocations";

		internal const string geoPolygon = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygon";

		internal const string geoPolygons = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygons";

		/// <summary>
		/// headerFooter and the first, odd and even header and footer names are all separate
		/// strings; evenHeader and oddHeader differ only in their leading word.
		/// </summary>
		internal const string headerFooter = "http://schemas.microsoft.com/office/drawing/2014/chartex/headerFooter";

		internal const string idx = "http://schemas.microsoft.com/office/drawing/2014/chartex/idx";

		internal const string layoutPr = "http://schemas.microsoft.com/office/drawing/2014/chartex/layoutPr";

		internal const string legend = "http://schemas.microsoft.com/office/drawing/2014/chartex/legend";

		internal const string lvl = "http://schemas.microsoft.com/office/drawing/2014/chartex/lvl";

		/// <summary>
		/// The major and minor gridline and tick mark names come in pairs that differ only in their
		/// first word.
		/// </summary>
		internal const string majorGridlines = "http://schemas.microsoft.com/office/drawing/2014/chartex/majorGridlines";

		internal const string majorTickMarks = "http://schemas.microsoft.com/office/drawing/2014/chartex/majorTickMarks";

		/// <summary>
		/// max, mid and min each have a separate Color variant, such as maxColor, and the bare and
		/// Color forms are different elements.
		/// </summary>
		internal const string max = "http://schemas.microsoft.com/office/drawing/2014/chartex/max";

		internal const string maxColor = "http://schemas.microsoft.com/office/drawing/2014/chartex/maxColor";

		internal const string mid = "http://schemas.microsoft.com/office/drawing/2014/chartex/mid";

		internal const string midColor = "http://schemas.microsoft.com/office/drawing/2014/chartex/midColor";

		internal const string min = "http://schemas.microsoft.com/office/drawing/2014/chartex/min";

		internal const string minColor = "http://schemas.microsoft.com/office/drawing/2014/chartex/minColor";

		internal const string minorGridlines = "http://schemas.microsoft.com/office/drawing/2014/chartex/minorGridlines";

		internal const string minorTickMarks = "http://schemas.microsoft.com/office/drawing/2014/chartex/minorTickMarks";

		/// <summary>
		/// number, nf, numDim and numFmt share leading letters but are four separate names, and
		/// number is placed before nf.
		/// </summary>
		internal const string number = "http://schemas.microsoft.com/office/drawing/2014/chartex/number";

		internal const string nf = "http://schemas.microsoft.com/office/drawing/2014/chartex/nf";

		internal const string numDim = "http://schemas.microsoft.com/office/drawing/2014/chartex/numDim";

		internal const string numFmt = "http://schemas.microsoft.com/office/drawing/2014/chartex/numFmt";

		internal const string oddFooter = "http://schemas.microsoft.com/office/drawing/2014/chartex/oddFooter";

		internal const string oddHeader = "http://schemas.microsoft.com/office/drawing/2014/chartex/oddHeader";

		/// <summary>
		/// pageMargins, pageSetup and printSettings are three separate names, each under the same
		/// Namespace prefix.
		/// </summary>
		internal const string pageMargins = "http://schemas.microsoft.com/office/drawing/2014/chartex/pageMargins";

		internal const string pageSetup = "http://schemas.microsoft.com/office/drawing/2014/chartex/pageSetup";

		internal const string parentLabelLayout = "http://schemas.microsoft.com/office/drawing/2014/chartex/parentLabelLayout";

		internal const string percent = "http://schemas.microsoft.com/office/drawing/2014/chartex/percent";

		/// <summary>
		/// plotArea, plotAreaRegion and plotSurface differ by suffix; plotArea is a leading part of
		/// plotAreaRegion, so prefix matching would confuse them.
		/// </summary>
		internal const string plotArea = "http://schemas.microsoft.com/office/drawing/2014/chartex/plotArea";

		internal const string plotAreaRegion = "http://schemas.microsoft.com/office/drawing/2014/chartex/plotAreaRegion";

		internal const string plotSurface = "http://schemas.microsoft.com/office/drawing/2014/chartex/plotSurface";

		internal const string printSettings = "http://schemas.microsoft.com/office/drawing/2014/chartex/printSettings";

		/// <summary>
		/// pt is a two-letter local name kept as it stands; its full value is Namespace followed by
		/// /pt.
		/// </summary>
		internal const string pt = "http://schemas.microsoft.com/office/drawing/2014/chartex/pt";

		internal const string regionLabelLayout = "http://schemas.microsoft.com/office/drawing/2014/chartex/regionLabelLayout";

		internal const string rich = "http://schemas.microsoft.com/office/drawing/2014/chartex/rich";

		internal const string separator = "http://schemas.microsoft.com/office/drawing/2014/chartex/separator";

		internal const string series = "http://schemas.microsoft.com/office/drawing/2014/chartex/series";

		internal const string spPr = "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr";

		internal const string statistics = "http://schemas.microsoft.com/office/drawing/2014/chartex/statistics";

		internal const string strDim = "http://schemas.microsoft.com/office/drawing/2014/chartex/strDim";

		internal const string subtotals = "http://schemas.microsoft.com/office/drawing/2014/chartex/subtotals";

		internal const string tickLabels = "http://schemas.microsoft.com/office/drawing/2014/chartex/tickLabels";

		internal const string title = "http://schemas.microsoft.com/office/drawing/2014/chartex/title";

		/// <summary>
		/// tx, txData and txPr are separate names; tx is a leading part of the other two, so they
		/// must be compared whole.
		/// </summary>
		internal const string tx = "http://schemas.microsoft.com/office/drawing/2014/chartex/tx";

		internal const string txData = "http://schemas.microsoft.com/office/drawing/2014/chartex/txData";

		internal const string txPr = "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr";

		/// <summary>
		/// units and unitsLabel differ only by suffix and name two different elements.
		/// </summary>
		internal const string units = "http://schemas.microsoft.com/office/drawing/2014/chartex/units";

		internal const string unitsLabel = "http://schemas.microsoft.com/office/drawing/2014/chartex/unitsLabel";

		/// <summary>
		/// valScaling is placed before v, another spot where the list departs from strict order.
		/// </summary>
		internal const string valScaling = "http://schemas.microsoft.com/office/drawing/2014/chartex/valScaling";

		/// <summary>
		/// v is a one-letter local name; its full value is Namespace followed by /v.
		/// </summary>
		internal const string v = "http://schemas.microsoft.com/office/drawing/2014/chartex/v";

		/// <summary>
		/// valueColorPositions and valueColors share the valueColor stem but are two separate
		/// names.
		/// </summary>
		internal const string valueColorPositions = "http://schemas.microsoft.com/office/drawing/2014/chartex/valueColorPositions";

		internal const string valueColors = "http://schemas.microsoft.com/office/drawing/2014/chartex/valueColors";

		/// <summary>
		/// visibility is the last entry; an added constant should use the same Namespace, slash and
		/// local name form as the others.
		/// </summary>
		internal const string visibility = "http://schemas.microsoft.com/office/drawing/2014/chartex/visibility";
	}
}
