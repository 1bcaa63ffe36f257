/*
 * Describes the WordprocessingML main namespace: its two possible namespace URIs, its fixed "w"
 * prefix, a long set of element and attribute names held as string constants, and helpers that
 * turn justification enum values into attribute text and back. GetNamespaceUri picks a URI from a
 * conformance class, returning the strict one only for ST_ConformanceClass.strict and the
 * transitional one for any other value. Every name constant is built on the strict URI, so those
 * strings never change with the conformance in use. The Get...Text helpers read the current
 * document's conformance through the part manager passed in, spelling start and end as "left" and
 * "right" for transitional output. The Parse...Text helpers accept either spelling and return the
 * caller's default for empty or unknown text.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
	#region WordProcessingMLMain Class

	internal sealed partial class WordProcessingMLMain : XmlNamespaceDefinitionBase
	{
		#region Constants

		/// <summary>
		/// Namespace URI returned by GetNamespaceUri for transitional conformance, and also for any
		/// conformance value that is not strict, so it acts as the fallback namespace.
		/// </summary>
		private const string NamespaceTransitional =	"http://schemas.openxmlformats.org/wordprocessingml/2006/main";
		/// <summary>
		/// Namespace URI returned only when the conformance passed in is
		/// ST_ConformanceClass.strict; the same string, followed by a slash, is the prefix of every
		/// name constant below.
		/// </summary>
		private const string NamespaceStrict =      "http://purl.oclc.org/ooxml/wordprocessingml/main";

		/// <summary>
		/// Prefix exposed through NamespacePrefix; it is a single fixed value and does not depend
		/// on which of the two namespace URIs is chosen.
		/// </summary>
		private const string _NamespacePrefix = "w";
	
		// Element names.
		public const string abstractNum = "http://purl.oclc.org/ooxml/wordprocessingml/main/abstractNum";
		/// <summary>
		/// Each name constant joins the strict namespace URI, a slash and the local name into one
		/// string, the local name being exactly the text after the last slash. No constant is built
		/// on the transitional URI, so these strings stay the same whatever conformance a document
		/// being read or written uses; only GetNamespaceUri varies with conformance.
		/// </summary>
		public const string adjustRightInd = "http://purl.oclc.org/ooxml/wordprocessingml/main/adjustRightInd";
		public const string aliases = "http://purl.oclc.org/ooxml/wordprocessingml/main/aliases";
		public const string autoRedefine = "http://purl.oclc.org/ooxml/wordprocessingml/main/autoRedefine";
		public const string b = "http://purl.oclc.org/ooxml/wordprocessingml/main/b";
		public const string background = "http://purl.oclc.org/ooxml/wordprocessingml/main/background";
		public const string basedOn = "http://purl.oclc.org/ooxml/wordprocessingml/main/basedOn";
		public const string bdr = "http://purl.oclc.org/ooxml/wordprocessingml/main/bdr";
		public const string bCs = "http://purl.oclc.org/ooxml/wordprocessingml/main/bCs";
		public const string between = "http://purl.oclc.org/ooxml/wordprocessingml/main/between";
		public const string bidiVisual = "http://purl.oclc.org/ooxml/wordprocessingml/main/bidiVisual";
		public const string body = "http://purl.oclc.org/ooxml/wordprocessingml/main/body";
		public const string bottom = "http://purl.oclc.org/ooxml/wordprocessingml/main/bottom";
		public const string br = "http://purl.oclc.org/ooxml/wordprocessingml/main/br";
		public const string cantSplit = "http://purl.oclc.org/ooxml/wordprocessingml/main/cantSplit";
		public const string caps = "http://purl.oclc.org/ooxml/wordprocessingml/main/caps";
		public const string commentRangeEnd = "http://purl.oclc.org/ooxml/wordprocessingml/main/commentRangeEnd";
		public const string commentRangeStart = "http://purl.oclc.org/ooxml/wordprocessingml/main/commentRangeStart";
		public const string contextualSpacing = "http://purl.oclc.org/ooxml/wordprocessingml/main/contextualSpacing";
		public const string customXmlInsRangeEnd = "http://purl.oclc.org/ooxml/wordprocessingml/main/customXmlInsRangeEnd";
		public const string customXmlInsRangeStart = "http://purl.oclc.org/ooxml/wordprocessingml/main/customXmlInsRangeStart";
		public const string defaultTabStop = "http://purl.oclc.org/ooxml/wordprocessingml/main/defaultTabStop";
		public const string docDefaults = "http://purl.oclc.org/ooxml/wordprocessingml/main/docDefaults";
		public const string document = "http://purl.oclc.org/ooxml/wordprocessingml/main/document";
		public const string drawing = "http://purl.oclc.org/ooxml/wordprocessingml/main/drawing";
		public const string dstrike = "http://purl.oclc.org/ooxml/wordprocessingml/main/dstrike";
		public const string em = "http://purl.oclc.org/ooxml/wordprocessingml/main/em";
		public const string emboss = "http://purl.oclc.org/ooxml/wordprocessingml/main/emboss";
		public const string fldChar = "http://purl.oclc.org/ooxml/wordprocessingml/main/fldChar";
		public const string framePr = "http://purl.oclc.org/ooxml/wordprocessingml/main/framePr";
		public const string gridAfter = "http://purl.oclc.org/ooxml/wordprocessingml/main/gridAfter";
		public const string gridBefore = "http://purl.oclc.org/ooxml/wordprocessingml/main/gridBefore";
		public const string gridCol = "http://purl.oclc.org/ooxml/wordprocessingml/main/gridCol";
		public const string gridSpan = "http://purl.oclc.org/ooxml/wordprocessingml/main/gridSpan";
		public const string header = "http://purl.oclc.org/ooxml/wordprocessingml/main/header";
		public const string headers = "http://purl.oclc.org/ooxml/wordprocessingml/main/headers";
		public const string hidden = "http://purl.oclc.org/ooxml/wordprocessingml/main/hidden";
		public const string hideMark = "http://purl.oclc.org/ooxml/wordprocessingml/main/hideMark";
		public const string highlight = "http://purl.oclc.org/ooxml/wordprocessingml/main/highlight";
		public const string hyperlink = "http://purl.oclc.org/ooxml/wordprocessingml/main/hyperlink";
		public const string i = "http://purl.oclc.org/ooxml/wordprocessingml/main/i";
		public const string iCs = "http://purl.oclc.org/ooxml/wordprocessingml/main/iCs";
		public const string imprint = "http://purl.oclc.org/ooxml/wordprocessingml/main/imprint";
		public const string ind = "http://purl.oclc.org/ooxml/wordprocessingml/main/ind";
		public const string ins = "http://purl.oclc.org/ooxml/wordprocessingml/main/ins";
		public const string insideH = "http://purl.oclc.org/ooxml/wordprocessingml/main/insideH";
		public const string insideV = "http://purl.oclc.org/ooxml/wordprocessingml/main/insideV";
		public const string instrText = "http://purl.oclc.org/ooxml/wordprocessingml/main/instrText";
		public const string isLgl = "http://purl.oclc.org/ooxml/wordprocessingml/main/isLgl";
		public const string jc = "http://purl.oclc.org/ooxml/wordprocessingml/main/jc";
		public const string keepLines = "http://purl.oclc.org/ooxml/wordprocessingml/main/keepLines";
		public const string keepNext = "http://purl.oclc.org/ooxml/wordprocessingml/main/keepNext";
		public const string kern = "http://purl.oclc.org/ooxml/wordprocessingml/main/kern";
		public const string lang = "http://purl.oclc.org/ooxml/wordprocessingml/main/lang";
		public const string link = "http://purl.oclc.org/ooxml/wordprocessingml/main/link";
		public const string locked = "http://purl.oclc.org/ooxml/wordprocessingml/main/locked";
		public const string lvl = "http://purl.oclc.org/ooxml/wordprocessingml/main/lvl";
		public const string lvlJc = "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlJc";
		public const string lvlOverride = "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlOverride";
		public const string lvlRestart = "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlRestart";
		public const string lvlText = "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlText";
		public const string mirrorIndents = "http://purl.oclc.org/ooxml/wordprocessingml/main/mirrorIndents";
		public const string multiLevelType = "http://purl.oclc.org/ooxml/wordprocessingml/main/multiLevelType";
		public const string name = "http://purl.oclc.org/ooxml/wordprocessingml/main/name";
		public const string next = "http://purl.oclc.org/ooxml/wordprocessingml/main/next";
		public const string noProof = "http://purl.oclc.org/ooxml/wordprocessingml/main/noProof";
		public const string noWrap = "http://purl.oclc.org/ooxml/wordprocessingml/main/noWrap";
		public const string num = "http://purl.oclc.org/ooxml/wordprocessingml/main/num";
		public const string numbering = "http://purl.oclc.org/ooxml/wordprocessingml/main/numbering";
		public const string numFmt = "http://purl.oclc.org/ooxml/wordprocessingml/main/numFmt";
		public const string numPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/numPr";
		public const string numStyleLink = "http://purl.oclc.org/ooxml/wordprocessingml/main/numStyleLink";

		// Reserved words are prefixed with an underscore.
		public const string _object = "http://purl.oclc.org/ooxml/wordprocessingml/main/object";

		/// <summary>
		/// The local name in a string never carries the underscore, which appears only in C#
		/// identifiers such as _object; a maintainer adding a reserved-word name should keep the
		/// string's last segment in its plain spelling.
		/// </summary>
		public const string oMath = "http://purl.oclc.org/ooxml/wordprocessingml/main/oMath";
		public const string outline = "http://purl.oclc.org/ooxml/wordprocessingml/main/outline";
		public const string overflowPunct = "http://purl.oclc.org/ooxml/wordprocessingml/main/overflowPunct";
		public const string p = "http://purl.oclc.org/ooxml/wordprocessingml/main/p";
		public const string pageBreakBefore = "http://purl.oclc.org/ooxml/wordprocessingml/main/pageBreakBefore";
		public const string pBdr = "http://purl.oclc.org/ooxml/wordprocessingml/main/pBdr";
		public const string pict = "http://purl.oclc.org/ooxml/wordprocessingml/main/pict";
		public const string position = "http://purl.oclc.org/ooxml/wordprocessingml/main/position";
		public const string pPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/pPr";
		public const string pPrDefault = "http://purl.oclc.org/ooxml/wordprocessingml/main/pPrDefault";
		public const string pStyle = "http://purl.oclc.org/ooxml/wordprocessingml/main/pStyle";
		public const string qFormat = "http://purl.oclc.org/ooxml/wordprocessingml/main/qFormat";
		public const string r = "http://purl.oclc.org/ooxml/wordprocessingml/main/r";
		public const string rFonts = "http://purl.oclc.org/ooxml/wordprocessingml/main/rFonts";
		public const string rPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/rPr";
		public const string rPrDefault = "http://purl.oclc.org/ooxml/wordprocessingml/main/rPrDefault";
		public const string rStyle = "http://purl.oclc.org/ooxml/wordprocessingml/main/rStyle";
		public const string rtl = "http://purl.oclc.org/ooxml/wordprocessingml/main/rtl";
		public const string sdt = "http://purl.oclc.org/ooxml/wordprocessingml/main/sdt";
		public const string sdtContent = "http://purl.oclc.org/ooxml/wordprocessingml/main/sdtContent";
		public const string sectPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/sectPr";
		public const string semiHidden = "http://purl.oclc.org/ooxml/wordprocessingml/main/semiHidden";
		public const string settings = "http://purl.oclc.org/ooxml/wordprocessingml/main/settings";
		public const string shd = "http://purl.oclc.org/ooxml/wordprocessingml/main/shd";
		public const string smallCaps = "http://purl.oclc.org/ooxml/wordprocessingml/main/smallCaps";
		public const string snapToGrid = "http://purl.oclc.org/ooxml/wordprocessingml/main/snapToGrid";
		public const string spacing = "http://purl.oclc.org/ooxml/wordprocessingml/main/spacing";
		public const string specVanish = "http://purl.oclc.org/ooxml/wordprocessingml/main/specVanish";
		public const string startOverride = "http://purl.oclc.org/ooxml/wordprocessingml/main/startOverride";
		public const string strike = "http://purl.oclc.org/ooxml/wordprocessingml/main/strike";
		public const string style = "http://purl.oclc.org/ooxml/wordprocessingml/main/style";
		public const string styleLink = "http://purl.oclc.org/ooxml/wordprocessingml/main/styleLink";
		public const string styles = "http://purl.oclc.org/ooxml/wordprocessingml/main/styles";
		public const string suff = "http://purl.oclc.org/ooxml/wordprocessingml/main/suff";
		public const string suppressAutoHyphens = "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressAutoHyphens";
		public const string suppressLineNumbers = "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressLineNumbers";
		public const string suppressOverlap = "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressOverlap";
		public const string szCs = "http://purl.oclc.org/ooxml/wordprocessingml/main/szCs";
		public const string t = "http://purl.oclc.org/ooxml/wordprocessingml/main/t";
		public const string tab = "http://purl.oclc.org/ooxml/wordprocessingml/main/tab";
		public const string tabs = "http://purl.oclc.org/ooxml/wordprocessingml/main/tabs";
		public const string tbl = "http://purl.oclc.org/ooxml/wordprocessingml/main/tbl";
		public const string tblBorders = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblBorders";
		public const string tblCellMar = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblCellMar";
		public const string tblCellSpacing = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblCellSpacing";
		public const string tblGrid = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblGrid";
		public const string tblInd = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblInd";
		public const string tblLayout = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblLayout";
		public const string tblLook = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblLook";
		public const string tblOverlap = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblOverlap";
		public const string tblpPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblpPr";
		public const string tblPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblPr";
		public const string tblPrEx = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblPrEx";
		public const string tblStyle = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblStyle";
		public const string tblStyleColBandSize = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblStyleColBandSize";
		public const string tblStylePr = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblStylePr";
		public const string tblStyleRowBandSize = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblStyleRowBandSize";
		public const string tblW = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblW";
		public const string tc = "http://purl.oclc.org/ooxml/wordprocessingml/main/tc";
		public const string tcBorders = "http://purl.oclc.org/ooxml/wordprocessingml/main/tcBorders";
		public const string tcFitText = "http://purl.oclc.org/ooxml/wordprocessingml/main/tcFitText";
		public const string tcMar = "http://purl.oclc.org/ooxml/wordprocessingml/main/tcMar";
		public const string tcPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/tcPr";
		public const string tcW = "http://purl.oclc.org/ooxml/wordprocessingml/main/tcW";
		public const string textAlignment = "http://purl.oclc.org/ooxml/wordprocessingml/main/textAlignment";
		public const string textDirection = "http://purl.oclc.org/ooxml/wordprocessingml/main/textDirection";
		public const string themeFontLang = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeFontLang";
		public const string tl2br = "http://purl.oclc.org/ooxml/wordprocessingml/main/tl2br";
		public const string top = "http://purl.oclc.org/ooxml/wordprocessingml/main/top";
		public const string topLinePunct = "http://purl.oclc.org/ooxml/wordprocessingml/main/topLinePunct";
		public const string tr = "http://purl.oclc.org/ooxml/wordprocessingml/main/tr";
		public const string tr2bl = "http://purl.oclc.org/ooxml/wordprocessingml/main/tr2bl";
		public const string trHeight = "http://purl.oclc.org/ooxml/wordprocessingml/main/trHeight";
		public const string trPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/trPr";
		public const string u = "http://purl.oclc.org/ooxml/wordprocessingml/main/u";
		public const string uiPriority = "http://purl.oclc.org/ooxml/wordprocessingml/main/uiPriority";
		public const string unhideWhenUsed = "http://purl.oclc.org/ooxml/wordprocessingml/main/unhideWhenUsed";
		public const string vAlign = "http://purl.oclc.org/ooxml/wordprocessingml/main/vAlign";
		public const string vanish = "http://purl.oclc.org/ooxml/wordprocessingml/main/vanish";
		public const string vertAlign = "http://purl.oclc.org/ooxml/wordprocessingml/main/vertAlign";
		public const string vMerge = "http://purl.oclc.org/ooxml/wordprocessingml/main/vMerge";
		public const string wAfter = "http://purl.oclc.org/ooxml/wordprocessingml/main/wAfter";
		public const string wBefore = "http://purl.oclc.org/ooxml/wordprocessingml/main/wBefore";
		public const string webHidden = "http://purl.oclc.org/ooxml/wordprocessingml/main/webHidden";
		public const string widowControl = "http://purl.oclc.org/ooxml/wordprocessingml/main/widowControl";
		public const string wordWrap = "http://purl.oclc.org/ooxml/wordprocessingml/main/wordWrap";

		// Attribute names.
		public const string abstractNumId = "http://purl.oclc.org/ooxml/wordprocessingml/main/abstractNumId";
		/// <summary>
		/// Attribute names use the same strict-prefixed form as the element names above, so a
		/// string by itself does not show whether it names an element or an attribute; the split
		/// into two groups is kept only by the comments and by ordering.
		/// </summary>
		public const string after = "http://purl.oclc.org/ooxml/wordprocessingml/main/after";
		public const string afterAutospacing = "http://purl.oclc.org/ooxml/wordprocessingml/main/afterAutospacing";
		public const string afterLines = "http://purl.oclc.org/ooxml/wordprocessingml/main/afterLines";
		public const string anchor = "http://purl.oclc.org/ooxml/wordprocessingml/main/anchor";
		public const string anchorLock = "http://purl.oclc.org/ooxml/wordprocessingml/main/anchorLock";
		public const string ascii = "http://purl.oclc.org/ooxml/wordprocessingml/main/ascii";
		public const string asciiTheme = "http://purl.oclc.org/ooxml/wordprocessingml/main/asciiTheme";
		public const string author = "http://purl.oclc.org/ooxml/wordprocessingml/main/author";
		public const string before = "http://purl.oclc.org/ooxml/wordprocessingml/main/before";
		public const string beforeAutospacing = "http://purl.oclc.org/ooxml/wordprocessingml/main/beforeAutospacing";
		public const string beforeLines = "http://purl.oclc.org/ooxml/wordprocessingml/main/beforeLines";
		public const string bottomFromText = "http://purl.oclc.org/ooxml/wordprocessingml/main/bottomFromText";
		public const string clear = "http://purl.oclc.org/ooxml/wordprocessingml/main/clear";
		/// <summary>
		/// This constant is the attribute name, while conformanceDefault, the only non-string
		/// constant in the list, gives transitional as its default value, the same value that
		/// GetNamespaceUri falls back to for anything other than strict.
		/// </summary>
		public const string conformance = "http://purl.oclc.org/ooxml/wordprocessingml/main/conformance";

		// Default value of the conformance attribute.
		public const ST_ConformanceClass conformanceDefault = ST_ConformanceClass.transitional;

		public const string cstheme = "http://purl.oclc.org/ooxml/wordprocessingml/main/cstheme";
		public const string customStyle = "http://purl.oclc.org/ooxml/wordprocessingml/main/customStyle";
		public const string date = "http://purl.oclc.org/ooxml/wordprocessingml/main/date";

		/// <summary>
		/// Like _object, the identifier carries an underscore because default is a C# keyword,
		/// while the string's local name is plain "default".
		/// </summary>
		public const string _default = "http://purl.oclc.org/ooxml/wordprocessingml/main/default";

		public const string dirty = "http://purl.oclc.org/ooxml/wordprocessingml/main/dirty";
		public const string docLocation = "http://purl.oclc.org/ooxml/wordprocessingml/main/docLocation";
		public const string dropCap = "http://purl.oclc.org/ooxml/wordprocessingml/main/dropCap";
		public const string dxaOrig = "http://purl.oclc.org/ooxml/wordprocessingml/main/dxaOrig";
		public const string dyaOrig = "http://purl.oclc.org/ooxml/wordprocessingml/main/dyaOrig";
		public const string eastAsia = "http://purl.oclc.org/ooxml/wordprocessingml/main/eastAsia";
		public const string eastAsiaTheme = "http://purl.oclc.org/ooxml/wordprocessingml/main/eastAsiaTheme";
		public const string endChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/endChars";
		public const string fill = "http://purl.oclc.org/ooxml/wordprocessingml/main/fill";
		public const string firstColumn = "http://purl.oclc.org/ooxml/wordprocessingml/main/firstColumn";
		public const string firstLine = "http://purl.oclc.org/ooxml/wordprocessingml/main/firstLine";
		public const string firstLineChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/firstLineChars";
		public const string firstRow = "http://purl.oclc.org/ooxml/wordprocessingml/main/firstRow";
		public const string fldCharType = "http://purl.oclc.org/ooxml/wordprocessingml/main/fldCharType";
		public const string fldLock = "http://purl.oclc.org/ooxml/wordprocessingml/main/fldLock";
		public const string format = "http://purl.oclc.org/ooxml/wordprocessingml/main/format";
		public const string frame = "http://purl.oclc.org/ooxml/wordprocessingml/main/frame";
		public const string h = "http://purl.oclc.org/ooxml/wordprocessingml/main/h";
		public const string hAnchor = "http://purl.oclc.org/ooxml/wordprocessingml/main/hAnchor";
		public const string hanging = "http://purl.oclc.org/ooxml/wordprocessingml/main/hanging";
		public const string hangingChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/hangingChars";
		public const string hAnsi = "http://purl.oclc.org/ooxml/wordprocessingml/main/hAnsi";
		public const string hAnsiTheme = "http://purl.oclc.org/ooxml/wordprocessingml/main/hAnsiTheme";
		public const string hint = "http://purl.oclc.org/ooxml/wordprocessingml/main/hint";
		public const string history = "http://purl.oclc.org/ooxml/wordprocessingml/main/history";
		public const string horzAnchor = "http://purl.oclc.org/ooxml/wordprocessingml/main/horzAnchor";
		public const string hRule = "http://purl.oclc.org/ooxml/wordprocessingml/main/hRule";
		public const string hSpace = "http://purl.oclc.org/ooxml/wordprocessingml/main/hSpace";
		public const string id = "http://purl.oclc.org/ooxml/wordprocessingml/main/id";
		public const string lastColumn = "http://purl.oclc.org/ooxml/wordprocessingml/main/lastColumn";
		public const string lastRow = "http://purl.oclc.org/ooxml/wordprocessingml/main/lastRow";
		public const string leader = "http://purl.oclc.org/ooxml/wordprocessingml/main/leader";
		public const string left = "http://purl.oclc.org/ooxml/wordprocessingml/main/left";
		public const string leftChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/leftChars";
		public const string leftFromText = "http://purl.oclc.org/ooxml/wordprocessingml/main/leftFromText";
		public const string line = "http://purl.oclc.org/ooxml/wordprocessingml/main/line";
		public const string lineRule = "http://purl.oclc.org/ooxml/wordprocessingml/main/lineRule";
		public const string lines = "http://purl.oclc.org/ooxml/wordprocessingml/main/lines";
		public const string noHBand = "http://purl.oclc.org/ooxml/wordprocessingml/main/noHBand";
		public const string noVBand = "http://purl.oclc.org/ooxml/wordprocessingml/main/noVBand";
		/// <summary>
		/// Same keyword rule as _default: the identifier is _null, but the last segment of the
		/// string is plain "null".
		/// </summary>
		public const string _null = "http://purl.oclc.org/ooxml/wordprocessingml/main/null";
		public const string pos = "http://purl.oclc.org/ooxml/wordprocessingml/main/pos";
		public const string right = "http://purl.oclc.org/ooxml/wordprocessingml/main/right";
		public const string rightChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/rightChars";
		public const string rightFromText = "http://purl.oclc.org/ooxml/wordprocessingml/main/rightFromText";
		public const string rsidDel = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidDel";
		public const string rsidP = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidP";
		public const string rsidR = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidR";
		public const string rsidRDefault = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidRDefault";
		public const string rsidRPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidRPr";
		public const string rsidTr = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidTr";
		public const string space = "http://purl.oclc.org/ooxml/wordprocessingml/main/space";
		public const string startChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/startChars";
		public const string styleId = "http://purl.oclc.org/ooxml/wordprocessingml/main/styleId";
		public const string tblpX = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblpX";
		public const string tblpXSpec = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblpXSpec";
		public const string tblpY = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblpY";
		public const string tblpYSpec = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblpYSpec";
		public const string tentative = "http://purl.oclc.org/ooxml/wordprocessingml/main/tentative";
		public const string tgtFrame = "http://purl.oclc.org/ooxml/wordprocessingml/main/tgtFrame";
		public const string themeColor = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeColor";
		public const string themeFill = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeFill";
		public const string themeFillShade = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeFillShade";
		public const string themeFillTint = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeFillTint";
		public const string themeShade = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeShade";
		public const string themeTint = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeTint";
		public const string tooltip = "http://purl.oclc.org/ooxml/wordprocessingml/main/tooltip";
		public const string topFromText = "http://purl.oclc.org/ooxml/wordprocessingml/main/topFromText";
		public const string tplc = "http://purl.oclc.org/ooxml/wordprocessingml/main/tplc";
		public const string type = "http://purl.oclc.org/ooxml/wordprocessingml/main/type";
		public const string val = "http://purl.oclc.org/ooxml/wordprocessingml/main/val";
		public const string vAnchor = "http://purl.oclc.org/ooxml/wordprocessingml/main/vAnchor";
		public const string vertAnchor = "http://purl.oclc.org/ooxml/wordprocessingml/main/vertAnchor";
		public const string vSpace = "http://purl.oclc.org/ooxml/wordprocessingml/main/vSpace";
		public const string wrap = "http://purl.oclc.org/ooxml/wordprocessingml/main/wrap";
		public const string x = "http://purl.oclc.org/ooxml/wordprocessingml/main/x";
		public const string xAlign = "http://purl.oclc.org/ooxml/wordprocessingml/main/xAlign";
		public const string y = "http://purl.oclc.org/ooxml/wordprocessingml/main/y";
		public const string yAlign = "http://purl.oclc.org/ooxml/wordprocessingml/main/yAlign";

		/// <summary>
		/// This trailing group follows the same strict-prefixed pattern; it sits outside the
		/// alphabetical run above, and a constant's position in the class has no effect on its
		/// value.
		/// </summary>
		public const string bidi = "http://purl.oclc.org/ooxml/wordprocessingml/main/bidi";
		public const string color = "http://purl.oclc.org/ooxml/wordprocessingml/main/color";
		public const string cs = "http://purl.oclc.org/ooxml/wordprocessingml/main/cs";
		public const string end = "http://purl.oclc.org/ooxml/wordprocessingml/main/end";
		public const string ilvl = "http://purl.oclc.org/ooxml/wordprocessingml/main/ilvl";
		public const string numId = "http://purl.oclc.org/ooxml/wordprocessingml/main/numId";
		public const string shadow = "http://purl.oclc.org/ooxml/wordprocessingml/main/shadow";
		public const string start = "http://purl.oclc.org/ooxml/wordprocessingml/main/start";
		public const string sz = "http://purl.oclc.org/ooxml/wordprocessingml/main/sz";
		public const string w = "http://purl.oclc.org/ooxml/wordprocessingml/main/w";

		#endregion // Constants

		#region Constructor

		/// <summary>
		/// The private constructor stops code outside the class from creating instances; because
		/// the class is sealed and partial, only code inside WordProcessingMLMain, including its
		/// other partial parts, can construct one.
		/// </summary>
		private WordProcessingMLMain() { }

		#endregion // Constructor

		#region Base Overrides

		#region GetNamespaceUri

		/// <summary>
		/// Chooses the namespace URI for a conformance class. For example,
		/// ST_ConformanceClass.strict returns NamespaceStrict, while transitional returns
		/// NamespaceTransitional; any other value also reaches the transitional branch through
		/// default, so the method never throws and never returns null.
		/// </summary>
		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			switch ( conformance )
			{
				// Strict is the only case that yields the strict URI; adding a new conformance
				// class here is needed if it should map to something other than transitional.
				case ST_ConformanceClass.strict:
					return NamespaceStrict;
				case ST_ConformanceClass.transitional:
				// The default label shares the transitional return, so an unlisted enum value is
				// written with the transitional namespace rather than causing an error.
				default:
					return NamespaceTransitional;
			}
		}

		#endregion // GetNamespaceUri

		#region NamespacePrefix

		/// <summary>
		/// Returns the fixed prefix for every conformance; unlike GetNamespaceUri, this override
		/// takes no conformance input and has only one possible result.
		/// </summary>
		public override string NamespacePrefix { get { return WordProcessingMLMain._NamespacePrefix; } }

		#endregion // NamespacePrefix

		#endregion // Base Overrides

		#region Methods

		/// <summary>
		/// Converts a table justification value into the attribute text to write. When the
		/// document's conformance is transitional, start becomes "left" and end becomes "right";
		/// otherwise, and for every other member, the enum member's name from ToString is written,
		/// so those member names must match the XML spelling exactly. Example: ST_JcTable.end gives
		/// "right" for a transitional document and "end" for a strict one. partManager is read only
		/// when value is start or end.
		/// </summary>
		private static string GetST_JcTableText(XmlPartManagerBase partManager, ST_JcTable value)
		{
			switch(value)
			{
				case ST_JcTable.start:
					// Conformance comes from the document manager owned by the part manager, so
					// the same enum value can be written differently depending on the document
					// being saved.
					if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional)
						return "left";
					// break rather than return lets a non-transitional document fall through to
					// ToString, which gives "start" for this member.
					break;
				case ST_JcTable.end:
					if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional)
						return "right";
					break;
			}

			// Reached by every member other than start and end under transitional conformance, for
			// example center, which becomes "center".
			return value.ToString();
		}

		/// <summary>
		/// Reads table justification text back into the enum. Both spellings are accepted whatever
		/// the document's conformance, so "left" and "start" each give ST_JcTable.start, and
		/// "right" and "end" each give ST_JcTable.end; this lets text written by GetST_JcTableText
		/// in either conformance round-trip to the same value. A null or empty string returns
		/// defaultValue without entering the switch.
		/// </summary>
		private static ST_JcTable ParseST_JcTableText(string value, ST_JcTable defaultValue, XmlPartManagerBase partManager)
		{
			if (string.IsNullOrEmpty(value))
				return defaultValue;
			// String switch cases compare ordinally and are case-sensitive, so "Center" or "LEFT"
			// match nothing and end up at defaultValue.
			switch(value)
			{
				case "center":
					return ST_JcTable.center;
				case "left":
				case "start":
					return ST_JcTable.start;
				case "right":
				case "end":
					return ST_JcTable.end;
			}

			// Unrecognized text is not rejected; the caller's default is returned, so a bad
			// attribute value reads the same as an absent one.
			return defaultValue;
		}

		/// <summary>
		/// Paragraph justification counterpart of GetST_JcTableText, with the same rule: only start
		/// and end are respelled, as "left" and "right", and only for transitional documents.
		/// Members such as both, distribute or thaiDistribute go through ToString, whose member
		/// names match the strings ParseST_JcText accepts, so those values write and read back
		/// unchanged.
		/// </summary>
		private static string GetST_JcText(XmlPartManagerBase partManager, ST_Jc value)
		{
			switch(value)
			{
				case ST_Jc.start:
					// As with tables, the conformance check reads the part manager's document
					// manager, so a strict document gets "start" here through the fall-through
					// below.
					if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional)
						return "left";
					break;
				case ST_Jc.end:
					if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional)
						return "right";
					break;
			}

			// Every member not returned above is written by its C# member name, so renaming a
			// member of ST_Jc would change the text written to the file.
			return value.ToString();
		}

		/// <summary>
		/// Parses paragraph justification text, returning defaultValue for null, empty or
		/// unrecognized input. Each accepted spelling maps to a member of ST_Jc; for example
		/// "distribute" gives ST_Jc.distribute and "left" gives ST_Jc.start. Matching is exact and
		/// case-sensitive, as with ParseST_JcTableText.
		/// </summary>
		private static ST_Jc ParseST_JcText(string value, ST_Jc defaultValue, XmlPartManagerBase partManager)
		{
			if (string.IsNullOrEmpty(value))
				return defaultValue;
			switch(value)
			{
				case "both":
					return ST_Jc.both;
				case "center":
					return ST_Jc.center;
				case "distribute":
					return ST_Jc.distribute;
				case "mediumKashida":
					return ST_Jc.mediumKashida;
				case "numTab":
					return ST_Jc.numTab;
				case "highKashida":
					return ST_Jc.highKashida;
				case "lowKashida":
					return ST_Jc.lowKashida;
				case "thaiDistribute":
					return ST_Jc.thaiDistribute;
				// Transitional and strict spellings share one member, so a document written with
				// "left" and one written with "start" produce the same in-memory value.
				case "left":
				case "start":
					return ST_Jc.start;
				// Likewise "right" and "end" both read as ST_Jc.end, the inverse of the respelling
				// done by GetST_JcText for transitional output.
				case "right":
				case "end":
					return ST_Jc.end;
			}

			// Any other string, including a differently cased known word, gives the caller's
			// default.
			return defaultValue;
		}

		/// <summary>
		/// Converts a tab stop alignment into attribute text. Start and end follow the same
		/// transitional respelling as the other Get...Text helpers, and _decimal gets an explicit
		/// case because its identifier differs from the XML word. All other members are written by
		/// their member names through ToString.
		/// </summary>
		private static string GetST_TabJcText(XmlPartManagerBase partManager, ST_TabJc value)
		{
			switch(value)
			{
				// For transitional documents start is written as "left"; for strict documents the
				// break leads to ToString, giving "start".
				case ST_TabJc.start:
					if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional)
						return "left";
					break;
				// For transitional documents end is written as "right"; otherwise ToString gives
				// "end".
				case ST_TabJc.end:
					if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional)
						return "right";
					break;
				// Without this case, ToString would produce "_decimal", underscore included, which
				// is not the spelling the attribute value needs.
				case ST_TabJc._decimal:
					// The enum member is named _decimal since decimal is a reserved word.
					return "decimal";
			}
			// Reached by members other than _decimal, and by start or end when the document is not
			// transitional; the written text is exactly the enum member's name.
			return value.ToString();
		}

		#endregion // Methods
	}

	#endregion // WordProcessingMLMain Class
}
