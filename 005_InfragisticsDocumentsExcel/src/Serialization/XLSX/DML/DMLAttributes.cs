/*
 * Gathers DrawingML attribute names as compile-time string constants, each named after its own
 * value, so the XML reading and writing code shares one spelling. Because they are const, they can
 * serve as case labels. The Read methods switch a resolved attribute name against these, and the
 * Write methods pass the same constants to WriteAttribute. A value here therefore controls both
 * what is recognised on load and what is emitted on save. Entries are kept in case-insensitive
 * alphabetical order.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
/// <summary>
/// Holds only const members, so nothing is stored per instance and the compiler substitutes each
/// literal at every use.
/// </summary>
internal class DMLAttributes
{
    /// <summary>
    /// Every value equals its member name exactly, including one-letter names like this one.
    /// Changing a value without renaming breaks that pairing and changes the attribute text matched
    /// and written everywhere it is used.
    /// </summary>
    internal const string a = "a";
    internal const string accent1 = "accent1";
    internal const string accent2 = "accent2";
    internal const string accent3 = "accent3";
    internal const string accent4 = "accent4";
    internal const string accent5 = "accent5";
    internal const string accent6 = "accent6";
    internal const string action = "action";
    /// <summary>
    /// Used by the tab stop Read and Write. On read, the matched value goes to
    /// ParseAttributeEnumValue with a fallback; on write, it is emitted only when the alignment
    /// argument is non-null.
    /// </summary>
    internal const string algn = "algn";
    internal const string altLang = "altLang";
    internal const string amt = "amt";
    internal const string anchor = "anchor";
    internal const string anchorCtr = "anchorCtr";
    internal const string ang = "ang";
    internal const string animBg = "animBg";
    internal const string b = "b";
    internal const string bandCol = "bandCol";
    internal const string bandRow = "bandRow";
    internal const string baseline = "baseline";
    internal const string bg1 = "bg1";
    internal const string bg2 = "bg2";
    /// <summary>
    /// Comes after bg2 because the order ignores case; an ordinal sort would put bIns before bg1.
    /// </summary>
    internal const string bIns = "bIns";
    internal const string bld = "bld";
    internal const string bldStep = "bldStep";
    internal const string blend = "blend";
    internal const string blurRad = "blurRad";
    internal const string bmk = "bmk";
    internal const string bright = "bright";
    internal const string builtIn = "builtIn";
    internal const string bwMode = "bwMode";
    internal const string cap = "cap";
    internal const string categoryIdx = "categoryIdx";
    internal const string @char = "char";
    internal const string charset = "charset";
    internal const string cmpd = "cmpd";
    internal const string compatLnSpc = "compatLnSpc";
    internal const string contourW = "contourW";
    internal const string contrast = "contrast";
    internal const string cstate = "cstate";
    internal const string cx = "cx";
    internal const string cy = "cy";
    internal const string d = "d";
    internal const string def = "def";
    internal const string defTabSz = "defTabSz";
    internal const string descr = "descr";
    internal const string dir = "dir";
    internal const string dirty = "dirty";
    internal const string dist = "dist";
    internal const string dpi = "dpi";
    internal const string dx = "dx";
    internal const string dy = "dy";
    internal const string dz = "dz";
    internal const string eaLnBrk = "eaLnBrk";
    internal const string endA = "endA";
    internal const string endPos = "endPos";
    internal const string endSnd = "endSnd";
    internal const string err = "err";
    internal const string extrusionH = "extrusionH";
    internal const string extrusionOk = "extrusionOk";
    internal const string fadeDir = "fadeDir";
    internal const string fill = "fill";
    internal const string firstCol = "firstCol";
    internal const string firstRow = "firstRow";
    internal const string flip = "flip";
    internal const string flipH = "flipH";
    internal const string flipV = "flipV";
    internal const string fmla = "fmla";
    internal const string folHlink = "folHlink";
    internal const string fontAlgn = "fontAlgn";
    internal const string fontScale = "fontScale";
    internal const string forceAA = "forceAA";
    internal const string fov = "fov";
    internal const string fromWordArt = "fromWordArt";
    internal const string g = "g";
    internal const string gdRefAng = "gdRefAng";
    internal const string gdRefR = "gdRefR";
    internal const string gdRefX = "gdRefX";
    internal const string gdRefY = "gdRefY";
    internal const string gridSpan = "gridSpan";
    internal const string grow = "grow";
    internal const string h = "h";
    internal const string hangingPunct = "hangingPunct";
    internal const string hidden = "hidden";
    internal const string highlightClick = "highlightClick";
    internal const string history = "history";
    internal const string hlink = "hlink";
    internal const string hMerge = "hMerge";
    internal const string horzOverflow = "horzOverflow";
    internal const string hR = "hR";
    internal const string hue = "hue";
    internal const string i = "i";
    /// <summary>
    /// CT_TextField matches this on read to fill its id output, and on write emits it after type
    /// when a non-null id is passed.
    /// </summary>
    internal const string id = "id";
    internal const string idx = "idx";
    internal const string indent = "indent";
    internal const string invalidUrl = "invalidUrl";
    internal const string kern = "kern";
    internal const string kumimoji = "kumimoji";
    internal const string kx = "kx";
    internal const string ky = "ky";
    internal const string l = "l";
    internal const string lang = "lang";
    internal const string lastClr = "lastClr";
    internal const string lastCol = "lastCol";
    internal const string lastRow = "lastRow";
    internal const string lat = "lat";
    internal const string latinLnBrk = "latinLnBrk";
    internal const string len = "len";
    internal const string lim = "lim";
    internal const string lIns = "lIns";
    internal const string lnSpcReduction = "lnSpcReduction";
    internal const string lon = "lon";
    internal const string lum = "lum";
    internal const string lvl = "lvl";
    internal const string marB = "marB";
    internal const string marL = "marL";
    internal const string marR = "marR";
    internal const string marT = "marT";
    internal const string maxAng = "maxAng";
    internal const string maxR = "maxR";
    internal const string maxX = "maxX";
    internal const string maxY = "maxY";
    internal const string minAng = "minAng";
    internal const string minR = "minR";
    internal const string minX = "minX";
    internal const string minY = "minY";
    internal const string n = "n";
    internal const string name = "name";
    internal const string noChangeAspect = "noChangeAspect";
    internal const string noCrop = "noCrop";
    internal const string noDrilldown = "noDrilldown";
    internal const string noGrp = "noGrp";
    internal const string noMove = "noMove";
    internal const string noProof = "noProof";
    internal const string noResize = "noResize";
    internal const string normalizeH = "normalizeH";
    internal const string noRot = "noRot";
    internal const string noSelect = "noSelect";
    internal const string noTextEdit = "noTextEdit";
    internal const string noUngrp = "noUngrp";
    internal const string numCol = "numCol";
    internal const string panose = "panose";
    internal const string path = "path";
    internal const string pitchFamily = "pitchFamily";
    /// <summary>
    /// Matched by the tab stop Read, which parses the value with int.Parse and the invariant
    /// culture, so "-12" parses but "1.5" throws a FormatException.
    /// </summary>
    internal const string pos = "pos";
    internal const string preferRelativeResize = "preferRelativeResize";
    internal const string prst = "prst";
    internal const string prstMaterial = "prstMaterial";
    internal const string r = "r";
    internal const string rad = "rad";
    internal const string @ref = "ref";
    internal const string rev = "rev";
    internal const string rig = "rig";
    internal const string rIns = "rIns";
    internal const string rot = "rot";
    internal const string rotWithShape = "rotWithShape";
    internal const string rowSpan = "rowSpan";
    internal const string rtl = "rtl";
    internal const string rtlCol = "rtlCol";
    internal const string sat = "sat";
    internal const string scaled = "scaled";
    internal const string script = "script";
    internal const string seriesIdx = "seriesIdx";
    internal const string smtClean = "smtClean";
    internal const string smtId = "smtId";
    internal const string sp = "sp";
    internal const string spc = "spc";
    internal const string spcCol = "spcCol";
    internal const string spcFirstLastPara = "spcFirstLastPara";
    internal const string stA = "stA";
    internal const string stAng = "stAng";
    internal const string startAt = "startAt";
    internal const string stPos = "stPos";
    internal const string strike = "strike";
    internal const string stroke = "stroke";
    internal const string styleId = "styleId";
    internal const string styleName = "styleName";
    internal const string swAng = "swAng";
    internal const string sx = "sx";
    internal const string sy = "sy";
    internal const string sz = "sz";
    internal const string t = "t";
    internal const string tgtFrame = "tgtFrame";
    internal const string thresh = "thresh";
    internal const string time = "time";
    /// <summary>
    /// The switches match these strings ordinally and case-sensitively, so tIns and a lowercase
    /// "tins" are different names; the same holds for bIns, lIns and rIns.
    /// </summary>
    internal const string tIns = "tIns";
    internal const string tooltip = "tooltip";
    internal const string track = "track";
    internal const string tx = "tx";
    internal const string tx1 = "tx1";
    internal const string tx2 = "tx2";
    internal const string txBox = "txBox";
    internal const string ty = "ty";
    /// <summary>
    /// Read by CT_TextField into its type output; on write it comes first and is skipped when the
    /// argument is null.
    /// </summary>
    internal const string type = "type";
    internal const string typeface = "typeface";
    internal const string u = "u";
    internal const string upright = "upright";
    internal const string uri = "uri";
    internal const string useA = "useA";
    /// <summary>
    /// Used by both spacing Read methods, which start the value at 0 so an element without it reads
    /// as zero. Their Write methods always emit it, formatting the integer with the invariant
    /// culture, so 6000 becomes "6000".
    /// </summary>
    internal const string val = "val";
    internal const string vert = "vert";
    internal const string vertOverflow = "vertOverflow";
    internal const string vMerge = "vMerge";
    internal const string w = "w";
    internal const string wR = "wR";
    internal const string wrap = "wrap";
    internal const string x = "x";
    internal const string y = "y";
    internal const string z = "z";
    /// <summary>
    /// A new name belongs at its case-insensitive alphabetical position and must not repeat an
    /// existing value, because two equal constants used as case labels in one switch would not
    /// compile.
    /// </summary>
    internal const string zoom = "zoom";
}
}
