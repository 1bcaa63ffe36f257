/*
 * Maps the DrawingML main namespace to qualified element-name constants and bare attribute-name
 * constants, and converts the attributes of those elements to typed values and back through a part
 * manager. Most readers walk partManager.XmlReadManager.CurrentElementAttributes, or ask
 * GetOnlyAttributeValue for a single attribute, normalize each name with GetStrictQualifiedName,
 * and fill out parameters that start at fixed defaults. Most writers open the element with
 * WriteStartElement under the prefix "a", add attributes through WriteAttribute, and leave the
 * element open so the caller can write children and then close it. Many writers skip a value equal
 * to the default that the matching reader assigns, so an omitted attribute reads back as the same
 * value. Element names are built on the strict namespace, GetNamespaceUri chooses the strict or
 * transitional URI by conformance class, and callers reach the class through its single static
 * Instance.
 */
using System.Linq;
using System.Diagnostics;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// Contains the XML elements and attributes of the DrawingML Main namespace.
	/// </summary>
	internal sealed class DrawingMLMain : XmlNamespaceDefinitionBase
	{
	#region Fields

		#region PRIVATE

		// CT (Component Types)
		// ST (Simple Types)

		/// <summary>
		/// Default value of the charset attribute of CT_TextFont.
		/// </summary>
		public const sbyte Default_CT_TextFont_CharsetValue								= 1;

		#endregion //PRIVATE

		#region INTERNAL

		/// <summary>
		/// GetNamespaceUri returns this URI for transitional conformance and also as its fallback
		/// for an unrecognized conformance value. Unlike NamespaceStrict, no element-name constant
		/// is built from it, so element names keep one form whatever the document's conformance.
		/// </summary>
		private const string NamespaceTransitional = @"http://schemas.openxmlformats.org/drawingml/2006/main";
		/// <summary>
		/// Every element-name constant below is this URI followed by a slash and the local name,
		/// and so is the default elementName of ReadRPrElement. GetNamespaceUri returns it for
		/// strict conformance.
		/// </summary>
		private const string NamespaceStrict = @"http://purl.oclc.org/ooxml/drawingml/main";
		/// <summary>
		/// Passed to every WriteStartElement call in this class and returned by NamespacePrefix, so
		/// each element written here carries the prefix "a" whichever namespace URI the conformance
		/// selects.
		/// </summary>
		public const string _NamespacePrefix									= @"a";

	#region ELEMENTS

		/// <summary>
		/// Each element constant is a constant expression of NamespaceStrict, "/", and the local
		/// name, so it is fixed and can be compared as a whole string. The writers pass these to
		/// WriteStartElement together with _NamespacePrefix. Public versus internal only changes
		/// which callers outside the class may use the name; the string form is the same for both.
		/// </summary>
		public const string accent1												= NamespaceStrict + @"/accent1";
		public const string accent2												= NamespaceStrict + @"/accent2";
		public const string accent3												= NamespaceStrict + @"/accent3";
		public const string accent4												= NamespaceStrict + @"/accent4";
		public const string accent5												= NamespaceStrict + @"/accent5";
		public const string accent6												= NamespaceStrict + @"/accent6";
		internal const string ahLst												= NamespaceStrict + @"/ahLst";
		internal const string ahPolar											= NamespaceStrict + @"/ahPolar";
		internal const string ahXY												= NamespaceStrict + @"/ahXY";
		public const string alpha												= NamespaceStrict + @"/alpha";
		internal const string alphaBiLevel										= NamespaceStrict + @"/alphaBiLevel";
		internal const string alphaCeiling										= NamespaceStrict + @"/alphaCeiling";
		internal const string alphaFloor										= NamespaceStrict + @"/alphaFloor";
		internal const string alphaInv											= NamespaceStrict + @"/alphaInv";
		public const string alphaMod											= NamespaceStrict + @"/alphaMod";
		internal const string alphaModFix										= NamespaceStrict + @"/alphaModFix";
		public const string alphaOff											= NamespaceStrict + @"/alphaOff";
		internal const string alphaOutset										= NamespaceStrict + @"/alphaOutset";
		internal const string alphaRepl											= NamespaceStrict + @"/alphaRepl";
		internal const string anchor											= NamespaceStrict + @"/anchor";
		public const string arcTo												= NamespaceStrict + @"/arcTo";
		public const string avLst												= NamespaceStrict + @"/avLst";
		internal const string backdrop											= NamespaceStrict + @"/backdrop";
		internal const string bevel												= NamespaceStrict + @"/bevel";
		internal const string bevelB											= NamespaceStrict + @"/bevelB";
		internal const string bevelT											= NamespaceStrict + @"/bevelT";
		internal const string biLevel											= NamespaceStrict + @"/biLevel";
		internal const string blend												= NamespaceStrict + @"/blend";
		public const string blip												= NamespaceStrict + @"/blip";
		public const string blipFill											= NamespaceStrict + @"/blipFill";
		public const string blue												= NamespaceStrict + @"/blue";
		public const string blueMod												= NamespaceStrict + @"/blueMod";
		public const string blueOff												= NamespaceStrict + @"/blueOff";
		internal const string blur												= NamespaceStrict + @"/blur";
		/// <summary>
		/// Read by ReadBodyPrElement only through its attributes; WriteBodyPrElement is the method
		/// that opens this element.
		/// </summary>
		public const string bodyPr												= NamespaceStrict + @"/bodyPr"; //Text Body Properties
		internal const string bgClr												= NamespaceStrict + @"/bgClr";
		internal const string bgFillStyleLst									= NamespaceStrict + @"/bgFillStyleLst";
		internal const string br												= NamespaceStrict + @"/br";
		internal const string buAutoNum											= NamespaceStrict + @"/buAutoNum";
		internal const string buBlip											= NamespaceStrict + @"/buBlip";
		internal const string buChar											= NamespaceStrict + @"/buChar";
		internal const string buClr												= NamespaceStrict + @"/buClr";
		internal const string buClrTx											= NamespaceStrict + @"/buClrTx";
		internal const string buFont											= NamespaceStrict + @"/buFont";
		internal const string buFontTx											= NamespaceStrict + @"/buFontTx";
		internal const string buNone											= NamespaceStrict + @"/buNone";
		internal const string buSzPct											= NamespaceStrict + @"/buSzPct";
		internal const string buSzPts											= NamespaceStrict + @"/buSzPts";
		internal const string buSzTx											= NamespaceStrict + @"/buSzTx";
		internal const string camera											= NamespaceStrict + @"/camera";
		public const string chExt												= NamespaceStrict + @"/chExt";
		public const string chOff												= NamespaceStrict + @"/chOff";
		public const string close												= NamespaceStrict + @"/close";
		internal const string clrChange											= NamespaceStrict + @"/clrChange";
		internal const string clrFrom											= NamespaceStrict + @"/clrFrom";
		internal const string clrRepl											= NamespaceStrict + @"/clrRepl";
		public const string clrScheme											= NamespaceStrict + @"/clrScheme";
		internal const string clrTo												= NamespaceStrict + @"/clrTo";
		public const string comp												= NamespaceStrict + @"/comp";
		internal const string cont												= NamespaceStrict + @"/cont";
		internal const string contourClr										= NamespaceStrict + @"/contourClr";
		public const string cs													= NamespaceStrict + @"/cs";
		public const string cubicBezTo											= NamespaceStrict + @"/cubicBezTo";
		public const string custClr												= NamespaceStrict + @"/custClr";
		public const string custClrLst											= NamespaceStrict + @"/custClrLst";
		internal const string custDash											= NamespaceStrict + @"/custDash";
		public const string custGeom											= NamespaceStrict + @"/custGeom";
		internal const string cxn												= NamespaceStrict + @"/cxn";
		internal const string cxnLst											= NamespaceStrict + @"/cxnLst";
		internal const string ds												= NamespaceStrict + @"/ds";
		public const string dk1													= NamespaceStrict + @"/dk1";
		public const string dk2													= NamespaceStrict + @"/dk2";
		public const string ea													= NamespaceStrict + @"/ea";
		internal const string defPPr											= NamespaceStrict + @"/defPPr";
		internal const string defRPr											= NamespaceStrict + @"/defRPr";
		internal const string duotone											= NamespaceStrict + @"/duotone";
		internal const string effect											= NamespaceStrict + @"/effect";
		internal const string effectDag											= NamespaceStrict + @"/effectDag";
		internal const string effectLst											= NamespaceStrict + @"/effectLst";
		public const string effectRef											= NamespaceStrict + @"/effectRef";
		internal const string effectStyle										= NamespaceStrict + @"/effectStyle";
		internal const string effectStyleLst									= NamespaceStrict + @"/effectStyleLst";
		internal const string endParaRPr										= NamespaceStrict + @"/endParaRPr";
		internal const string extrusionClr										= NamespaceStrict + @"/extrusionClr";
		public const string ext													= NamespaceStrict + @"/ext";
		public const string extLst												= NamespaceStrict + @"/extLst";
		public const string extraClrScheme										= NamespaceStrict + @"/extraClrScheme";
		public const string extraClrSchemeLst									= NamespaceStrict + @"/extraClrSchemeLst";
		internal const string fgClr												= NamespaceStrict + @"/fgClr";
		internal const string fld												= NamespaceStrict + @"/fld";
		internal const string flatTx											= NamespaceStrict + @"/flatTx";
		public const string fillRect											= NamespaceStrict + @"/fillRect";
		internal const string fill												= NamespaceStrict + @"/fill";
		internal const string fillOverlay										= NamespaceStrict + @"/fillOverlay";
		public const string fillRef												= NamespaceStrict + @"/fillRef";
		internal const string fillStyleLst										= NamespaceStrict + @"/fillStyleLst";
		internal const string fillToRect										= NamespaceStrict + @"/fillToRect";
		public const string fmtScheme											= NamespaceStrict + @"/fmtScheme";
		public const string folHlink											= NamespaceStrict + @"/folHlink";
		public const string font												= NamespaceStrict + @"/font";
		public const string fontRef												= NamespaceStrict + @"/fontRef";
		public const string fontScheme											= NamespaceStrict + @"/fontScheme";
		internal const string gamma												= NamespaceStrict + @"/gamma";
		/// <summary>
		/// Both ReadGdElement and WriteGdElement use this name; gd carries a name and a formula
		/// string that are read and written verbatim.
		/// </summary>
		public const string gd													= NamespaceStrict + @"/gd";
		internal const string gdLst												= NamespaceStrict + @"/gdLst";
		internal const string glow												= NamespaceStrict + @"/glow";
		internal const string gradFill											= NamespaceStrict + @"/gradFill";
		public const string graphic												= NamespaceStrict + @"/graphic";
		public const string graphicData											= NamespaceStrict + @"/graphicData";
		public const string graphicFrameLocks									= NamespaceStrict + @"/graphicFrameLocks";
		public const string gray												= NamespaceStrict + @"/gray";
		internal const string grayscl											= NamespaceStrict + @"/grayscl";
		public const string green												= NamespaceStrict + @"/green";
		public const string greenMod											= NamespaceStrict + @"/greenMod";
		public const string greenOff											= NamespaceStrict + @"/greenOff";
		public const string grpFill												= NamespaceStrict + @"/grpFill";
		internal const string gs												= NamespaceStrict + @"/gs";
		internal const string gsLst												= NamespaceStrict + @"/gsLst";
		public const string headEnd												= NamespaceStrict + @"/headEnd";
		internal const string highlight											= NamespaceStrict + @"/highlight";
		public const string hlink												= NamespaceStrict + @"/hlink";
		public const string hlinkClick											= NamespaceStrict + @"/hlinkClick";
		internal const string hlinkMouseOver									= NamespaceStrict + @"/hlinkMouseOver";
		internal const string hsl												= NamespaceStrict + @"/hsl";
		internal const string hslClr											= NamespaceStrict + @"/hslClr";
		public const string hue													= NamespaceStrict + @"/hue";
		public const string hueMod												= NamespaceStrict + @"/hueMod";
		public const string hueOff												= NamespaceStrict + @"/hueOff";
		internal const string innerShdw											= NamespaceStrict + @"/innerShdw";
		public const string inv													= NamespaceStrict + @"/inv";
		internal const string invGamma											= NamespaceStrict + @"/invGamma";
		public const string latin												= NamespaceStrict + @"/latin";
		internal const string lightRig											= NamespaceStrict + @"/lightRig";
		public const string ln													= NamespaceStrict + @"/ln";
		public const string lnRef												= NamespaceStrict + @"/lnRef";
		internal const string lnSpc												= NamespaceStrict + @"/lnSpc";
		internal const string lnStyleLst										= NamespaceStrict + @"/lnStyleLst";
		public const string lnTo												= NamespaceStrict + @"/lnTo";
		internal const string lin												= NamespaceStrict + @"/lin";
		public const string lstStyle											= NamespaceStrict + @"/lstStyle";
		public const string lt1													= NamespaceStrict + @"/lt1";
		public const string lt2													= NamespaceStrict + @"/lt2";
		public const string lum													= NamespaceStrict + @"/lum";
		public const string lumMod												= NamespaceStrict + @"/lumMod";
		public const string lumOff												= NamespaceStrict + @"/lumOff";
		/// <summary>
		/// The nine paragraph-level names differ only by their digit; no method in this class opens
		/// them, so a caller that writes them must pass the constant to the part manager itself.
		/// </summary>
		internal const string lvl1pPr											= NamespaceStrict + @"/lvl1pPr";
		internal const string lvl2pPr											= NamespaceStrict + @"/lvl2pPr";
		internal const string lvl3pPr											= NamespaceStrict + @"/lvl3pPr";
		internal const string lvl4pPr											= NamespaceStrict + @"/lvl4pPr";
		internal const string lvl5pPr											= NamespaceStrict + @"/lvl5pPr";
		internal const string lvl6pPr											= NamespaceStrict + @"/lvl6pPr";
		internal const string lvl7pPr											= NamespaceStrict + @"/lvl7pPr";
		internal const string lvl8pPr											= NamespaceStrict + @"/lvl8pPr";
		internal const string lvl9pPr											= NamespaceStrict + @"/lvl9pPr";
		public const string majorFont											= NamespaceStrict + @"/majorFont";
		public const string minorFont											= NamespaceStrict + @"/minorFont";
		internal const string miter												= NamespaceStrict + @"/miter";
		public const string moveTo												= NamespaceStrict + @"/moveTo";
		internal const string norm												= NamespaceStrict + @"/norm";
		internal const string normAutofit										= NamespaceStrict + @"/normAutofit";
		internal const string noAutofit											= NamespaceStrict + @"/noAutofit";
		public const string noFill												= NamespaceStrict + @"/noFill";
		public const string objectDefaults										= NamespaceStrict + @"/objectDefaults";
		public const string off													= NamespaceStrict + @"/off";
		internal const string outerShdw											= NamespaceStrict + @"/outerShdw";
		/// <summary>
		/// The paragraph element name; WritePElement opens it with no attributes, and its children
		/// such as r and pPr are written by the caller afterwards.
		/// </summary>
		public const string p													= NamespaceStrict + @"/p";
		public const string picLocks											= NamespaceStrict + @"/picLocks";		
		internal const string path												= NamespaceStrict + @"/path";
		internal const string pathLst											= NamespaceStrict + @"/pathLst";
		internal const string pattFill											= NamespaceStrict + @"/pattFill";
		internal const string pos												= NamespaceStrict + @"/pos";
		public const string pPr													= NamespaceStrict + @"/pPr"; //paragraph properties
		public const string prstClr												= NamespaceStrict + @"/prstClr";
		internal const string prstDash											= NamespaceStrict + @"/prstDash";
		public const string prstGeom											= NamespaceStrict + @"/prstGeom";
		internal const string prstShdw											= NamespaceStrict + @"/prstShdw";
		internal const string prstTxWarp										= NamespaceStrict + @"/prstTxWarp";
		public const string pt													= NamespaceStrict + @"/pt";
		public const string quadBezTo											= NamespaceStrict + @"/quadBezTo";
		/// <summary>
		/// The element "r" here is namespace-qualified, while r_Attribute further down is the bare
		/// name "r"; the two are never interchangeable because element names and attribute names
		/// are compared in different forms.
		/// </summary>
		public const string r													= NamespaceStrict + @"/r";
		internal const string rect												= NamespaceStrict + @"/rect";
		public const string red													= NamespaceStrict + @"/red";
		public const string redMod												= NamespaceStrict + @"/redMod";
		public const string redOff												= NamespaceStrict + @"/redOff";
		internal const string reflection										= NamespaceStrict + @"/reflection";
		internal const string relOff											= NamespaceStrict + @"/relOff";
		public const string rPr													= NamespaceStrict + @"/rPr";
		internal const string round												= NamespaceStrict + @"/round";
		public const string sat													= NamespaceStrict + @"/sat";
		public const string satMod												= NamespaceStrict + @"/satMod";
		public const string satOff												= NamespaceStrict + @"/satOff";
		internal const string scene3d											= NamespaceStrict + @"/scene3d";
		internal const string scrgbClr											= NamespaceStrict + @"/scrgbClr";
		public const string shade												= NamespaceStrict + @"/shade";
		public const string schemeClr											= NamespaceStrict + @"/schemeClr";
		internal const string softEdge											= NamespaceStrict + @"/softEdge";
		public const string solidFill											= NamespaceStrict + @"/solidFill";
		internal const string snd												= NamespaceStrict + @"/snd";
		internal const string sym												= NamespaceStrict + @"/sym";
		internal const string spAutoFit											= NamespaceStrict + @"/spAutoFit";
		internal const string sp3d												= NamespaceStrict + @"/sp3d";
		public const string spLocks												= NamespaceStrict + @"/spLocks";
		internal const string spcAft											= NamespaceStrict + @"/spcAft";
		internal const string spcBef											= NamespaceStrict + @"/spcBef";
		internal const string spcPct											= NamespaceStrict + @"/spcPct";
		internal const string spcPts											= NamespaceStrict + @"/spcPts";
		public const string srcRect												= NamespaceStrict + @"/srcRect";
		public const string srgbClr												= NamespaceStrict + @"/srgbClr";
		public const string stretch												= NamespaceStrict + @"/stretch";
		public const string sysClr												= NamespaceStrict + @"/sysClr";
		/// <summary>
		/// The text element name; ReadTElement and WriteTElement pass it to the shared
		/// string-element helpers rather than opening it directly.
		/// </summary>
		public const string t													= NamespaceStrict + @"/t";
		internal const string tab												= NamespaceStrict + @"/tab";
		internal const string tabLst											= NamespaceStrict + @"/tabLst";
		public const string tailEnd												= NamespaceStrict + @"/tailEnd";
		internal const string tile												= NamespaceStrict + @"/tile";
		internal const string tileRect											= NamespaceStrict + @"/tileRect";
		public const string theme												= NamespaceStrict + @"/theme";
		public const string themeElements										= NamespaceStrict + @"/themeElements";
		public const string themeManager										= NamespaceStrict + @"/themeManager";
		public const string tint												= NamespaceStrict + @"/tint";
		internal const string uFill												= NamespaceStrict + @"/uFill";
		internal const string uFillTx											= NamespaceStrict + @"/uFillTx";
		internal const string uLn												= NamespaceStrict + @"/uLn";
		internal const string uLnTx												= NamespaceStrict + @"/uLnTx";
		internal const string up												= NamespaceStrict + @"/up";
		public const string xfrm												= NamespaceStrict + @"/xfrm";
		/// <summary>
		/// This qualified element name differs from rot_Attribute, which is the bare "rot" used for
		/// the rotation attribute on xfrm and bodyPr.
		/// </summary>
		internal const string rot												= NamespaceStrict + @"/rot";

	#endregion // ELEMENTS

	#region ATTRIBUTES

		/// <summary>
		/// Attribute constants are bare local names with no namespace. The readers' switches
		/// compare GetStrictQualifiedName results against these bare names, and against full
		/// namespace-plus-name strings only for the relationship attributes of blip and hlinkClick.
		/// The writers pass them straight to WriteAttribute.
		/// </summary>
		public const string action_Attribute									= @"action";
		public const string algn_Attribute										= @"algn";
		public const string altLang_Attribute									= @"altLang";
		public const string anchor_Attribute									= @"anchor";
		public const string anchorCtr_Attribute									= @"anchorCtr";
		public const string b_Attribute											= @"b";
		public const string baseline_Attribute									= @"baseline";
		public const string bIns_Attribute										= @"bIns";
		public const string bmk_Attribute										= @"bmk";
		public const string bwMode_Attribute									= @"bwMode";
		public const string cap_Attribute										= @"cap";
		public const string charset_Attribute									= @"charset";
		public const string cmpd_Attribute										= @"cmpd";
		public const string compatLnSpc_Attribute								= @"compatLnSpc";
		public const string cstate_Attribute									= @"cstate";
		public const string cx_Attribute										= @"cx";
		public const string cy_Attribute										= @"cy";
		public const string defTabSz_Attribute									= @"defTabSz";
		public const string descr_Attribute										= @"descr";
		public const string dirty_Attribute										= @"dirty";
		public const string dpi_Attribute										= @"dpi";
		public const string eaLnBrk_Attribute									= @"eaLnBrk";
		public const string endSnd_Attribute									= @"endSnd";
		public const string err_Attribute										= @"err";
		public const string flipH_Attribute										= @"flipH";
		public const string flipV_Attribute										= @"flipV";
		public const string fmla_Attribute										= @"fmla";
		public const string fontAlgn_Attribute									= @"fontAlgn";
		public const string forceAA_Attribute									= @"forceAA";
		public const string fromWordArt_Attribute								= @"fromWordArt";
		public const string hangingPunct_Attribute								= @"hangingPunct";
		public const string hidden_Attribute									= @"hidden";
		public const string highlightClick_Attribute							= @"highlightClick";
		public const string history_Attribute									= @"history";
		public const string horzOverflow_Attribute								= @"horzOverflow";
		public const string hR_Attribute										= @"hR";
		public const string i_Attribute											= @"i";
		public const string id_Attribute										= @"id";
		public const string idx_Attribute										= @"idx";
		public const string indent_Attribute									= @"indent";
		public const string invalidUrl_Attribute								= @"invalidUrl";
		public const string kern_Attribute										= @"kern";
		public const string kumimoji_Attribute									= @"kumimoji";
		public const string kx_Attribute										= @"kx";
		public const string ky_Attribute										= @"ky";
		public const string l_Attribute											= @"l";
		public const string lang_Attribute										= @"lang";
		public const string lastClr_Attribute									= @"lastClr";
		public const string latinLnBrk_Attribute								= @"latinLnBrk";
		public const string len_Attribute										= @"len";
		public const string lIns_Attribute										= @"lIns";
		public const string lvl_Attribute										= @"lvl";
		public const string marL_Attribute										= @"marL";
		public const string marR_Attribute										= @"marR";
		public const string name_Attribute										= @"name";
		public const string noAdjustHandles_Attribute							= @"noAdjustHandles";
		public const string noChangeArrowheads_Attribute						= @"noChangeArrowheads";
		public const string noChangeAspect_Attribute							= @"noChangeAspect";
		public const string noChangeShapeType_Attribute						= @"noChangeShapeType";
		public const string noCrop_Attribute									= @"noCrop";
		public const string noDrilldown_Attribute								= @"noDrilldown";
		public const string noEditPoints_Attribute								= @"noEditPoints";
		public const string noGrp_Attribute										= @"noGrp";
		public const string noMove_Attribute									= @"noMove";
		public const string noProof_Attribute									= @"noProof";
		public const string noResize_Attribute									= @"noResize";
		public const string normalizeH_Attribute								= @"normalizeH";
		public const string noRot_Attribute										= @"noRot";
		public const string noSelect_Attribute									= @"noSelect";
		public const string noTextEdit_Attribute								= @"noTextEdit";
		public const string numCol_Attribute									= @"numCol";
		public const string panose_Attribute									= @"panose";
		public const string pitchFamily_Attribute								= @"pitchFamily";
		public const string prst_Attribute										= @"prst";
		/// <summary>
		/// Used for the right edge of a relative rectangle in ReadCT_RelativeRectElement and
		/// WriteCT_RelativeRectElement, alongside l, t and b.
		/// </summary>
		public const string r_Attribute											= @"r";
		public const string rIns_Attribute										= @"rIns";
		public const string rot_Attribute										= @"rot";
		public const string rotWithShape_Attribute								= @"rotWithShape";
		public const string rtl_Attribute										= @"rtl";
		public const string rtlCol_Attribute									= @"rtlCol";
		public const string script_Attribute									= @"script";
		public const string smtClean_Attribute									= @"smtClean";
		public const string smtId_Attribute										= @"smtId";
		public const string spc_Attribute										= @"spc";
		public const string spcCol_Attribute									= @"spcCol";
		public const string spcFirstLastPara_Attribute							= @"spcFirstLastPara";
		public const string stAng_Attribute										= @"stAng";
		public const string strike_Attribute									= @"strike";
		public const string swAng_Attribute										= @"swAng";
		public const string sx_Attribute										= @"sx";
		public const string sy_Attribute										= @"sy";
		public const string sz_Attribute										= @"sz";
		/// <summary>
		/// Used as the top edge of a relative rectangle; it is the bare attribute name, not the
		/// qualified t element constant.
		/// </summary>
		public const string t_Attribute											= @"t";
		public const string tgtFrame_Attribute									= @"tgtFrame";
		public const string tIns_Attribute										= @"tIns";
		public const string title_Attribute										= @"title";
		public const string tooltip_Attribute									= @"tooltip";
		public const string tx_Attribute										= @"tx";
		public const string ty_Attribute										= @"ty";
		public const string type_Attribute										= @"type";
		public const string typeface_Attribute									= @"typeface";
		public const string u_Attribute											= @"u";
		public const string upright_Attribute									= @"upright";
		public const string uri_Attribute										= @"uri";
		/// <summary>
		/// The single attribute read and written by most value-carrying helpers: angle, percentage,
		/// fixed percentage, preset, scheme, sRGB and system colors all use "val".
		/// </summary>
		public const string val_Attribute										= @"val";
		public const string vert_Attribute										= @"vert";
		public const string vertOverflow_Attribute								= @"vertOverflow";
		public const string w_Attribute											= @"w";
		public const string wR_Attribute										= @"wR";
		public const string wrap_Attribute										= @"wrap";
		public const string x_Attribute											= @"x";
		public const string y_Attribute											= @"y";

	#endregion // ATTRIBUTES

	#endregion // INTERNAL

	#endregion // Fields

	#region Constructor (Private)

		/// <summary>
		/// Private, so no other type can construct the class; the static Instance field is the one
		/// object handed to callers that need an XmlNamespaceDefinitionBase.
		/// </summary>
		private DrawingMLMain()
		{
		}

	#endregion // Constructor (Private)

	#region Methods

		#region Public (Base)

		/// <summary>
		/// Returns the namespace uri for the specified conformance class.
		/// </summary>
		/// <param name="conformance"></param>
		/// <returns></returns>
		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			// Chooses the URI by conformance class. Only transitional and strict have cases; any
			// other enum value falls to the default branch.
			switch (conformance)
			{
				// For example, a document manager reporting transitional conformance gets
				// NamespaceTransitional here, even though element constants in this class are
				// still in strict form.
				case ST_ConformanceClass.transitional: return NamespaceTransitional;
				case ST_ConformanceClass.strict: return NamespaceStrict;
				// An unrecognized conformance value raises a debug failure and then still returns
				// the transitional URI, so the caller gets a usable string rather than null.
				default:
					ExceptionUtilities.DebugFail("Unknown conformance");
				return NamespaceTransitional;
			}
		}

		#endregion // Public (Base)

	#region ST (Types)

		/// <summary>
		/// Returns the default namespace prefix for this namespace.
		/// </summary>
		/// <value>Namespace prefix e.g. <c>w -></c> for WordProcessingML</value>
		public override string NamespacePrefix { get { return _NamespacePrefix; } }

	#endregion // ST (Types)

	#region CT (Types)

		/// <summary>
		/// Reads only the val attribute through GetOnlyAttributeValue. A null result is treated as
		/// the attribute being absent and yields an angle of zero degrees; otherwise ST_Angle.Parse
		/// converts the text. ReadHueOffElement is the element wrapper that uses it.
		/// </summary>
		private static void ReadCT_AngleElement(XmlPartManagerBase partManager, string elementName, out ST_Angle valValue)
		{
			string valAttributeValue = partManager.GetOnlyAttributeValue(val_Attribute);

			// Absent val maps to ST_Angle.FromDegrees(0), the same value a writer would have to
			// emit to round trip a zero offset.
			if (valAttributeValue == null)
				valValue = ST_Angle.FromDegrees(0);
			else
				valValue = ST_Angle.Parse(valAttributeValue);
		}

		/// <summary>
		/// Opens the element and always writes val, including when the angle is zero; unlike
		/// WriteXfrmElement, it never omits a zero rotation.
		/// </summary>
		private static void WriteCT_AngleElement(XmlPartManagerBase partManager, string elementName, ST_Angle valValue)
		{
			// The element is left open, so the caller must write any children and close it after
			// this method returns.
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			string valAttributeValue = valValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valAttributeValue);
		}
	
		/// <summary>
		/// Conditional("DEBUG") removes calls to this method unless DEBUG is defined where the call
		/// is compiled, and the body is empty, so it returns nothing in any build. Color base
		/// elements carry their color as a child, which the caller reads separately.
		/// </summary>
		[Conditional("DEBUG")]
		private static void ReadCT_ColorElement(XmlPartManagerBase partManager, string elementName)
		{
		}

		/// <summary>
		/// Writes only the start tag for a color slot such as accent1, dk1, lt1, hlink or folHlink;
		/// the color child, for example srgbClr or sysClr, is written by the caller inside the open
		/// element.
		/// </summary>
		private static void WriteCT_ColorElement(XmlPartManagerBase partManager, string elementName)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);
		}

		/// <summary>
		/// Reads val and converts it with ST_FixedPercentage.Parse using the document manager's
		/// conformance, since the textual form of a percentage is parsed according to that
		/// conformance. An absent val yields default(ST_FixedPercentage).
		/// </summary>
		private static void ReadCT_FixedPercentageElement(XmlPartManagerBase partManager, string elementName, out ST_FixedPercentage valValue)
		{
			string valAttributeValue = partManager.GetOnlyAttributeValue(val_Attribute);

			if (valAttributeValue == null)
				valValue = default(ST_FixedPercentage);
			else
				valValue = ST_FixedPercentage.Parse(valAttributeValue, partManager.DocumentManager.Conformance);
		}

		/// <summary>
		/// Always writes val, formatted with the same conformance that the reader uses, so a value
		/// read from a document is written back in that document's form.
		/// </summary>
		private static void WriteCT_FixedPercentageElement(XmlPartManagerBase partManager, string elementName, ST_FixedPercentage valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			// Reading DocumentManager.Conformance at write time ties the output form to the
			// document being written rather than to the document the value came from.
			string valAttributeValue = valValue.ToString(partManager.DocumentManager.Conformance);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valAttributeValue);
		}

		/// <summary>
		/// All three outputs start as null and stay null when their attribute is missing, so the
		/// caller can tell an absent attribute from one present with its default value. Unknown
		/// attributes fall through the switch and are ignored.
		/// </summary>
		private static void ReadCT_LineEndPropertiesElement(XmlPartManagerBase partManager, string elementName, out ST_LineEndType? typeValue, out ST_LineEndWidth? wValue, out ST_LineEndLength? lenValue)
		{
			typeValue = null;
			wValue = null;
			lenValue = null;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// GetStrictQualifiedName normalizes each attribute name through the document
				// manager so the case labels, written in one form, match however the document
				// spelled the name.
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case type_Attribute:
						// ParseAttributeEnumValue receives none as its second argument; the same
						// pattern with sm is used for width and length below.
						typeValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LineEndType>(attr.Value, ST_LineEndType.none);
						break;
					case w_Attribute:
						wValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LineEndWidth>(attr.Value, ST_LineEndWidth.sm);
						break;
					case len_Attribute:
						lenValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LineEndLength>(attr.Value, ST_LineEndLength.sm);
						break;
				}
			}
		}

		/// <summary>
		/// Writes each of type, w and len only when its value is non-null. For example, type set to
		/// a value and w and len null yields a start tag with just the type attribute, and reading
		/// that back returns the same value with w and len still null.
		/// </summary>
		private static void WriteCT_LineEndPropertiesElement(XmlPartManagerBase partManager, string elementName, ST_LineEndType? typeValue, ST_LineEndWidth? wValue, ST_LineEndLength? lenValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			// The null checks are what keep an attribute that was absent on read from appearing on
			// write.
			if (typeValue != null)
			{
				string typeAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(typeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(type_Attribute, typeAttributeValue);
			}
			if (wValue != null)
			{
				string wAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(wValue.Value);
				partManager.XmlWriteManager.WriteAttribute(w_Attribute, wAttributeValue);
			}
			if (lenValue != null)
			{
				string lenAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(lenValue.Value);
				partManager.XmlWriteManager.WriteAttribute(len_Attribute, lenAttributeValue);
			}
		}

		/// <summary>
		/// Reads the non-visual drawing properties. id starts at default(ST_DrawingElementId), the
		/// three strings at null and hidden at false; each present attribute overwrites its
		/// starting value and others are ignored.
		/// </summary>
		public static void ReadCT_NonVisualDrawingPropsElement(XmlPartManagerBase partManager, string elementName, out ST_DrawingElementId idValue, out string nameValue, out string descrValue, out bool hiddenValue, out string titleValue)
		{
			idValue = default(ST_DrawingElementId);
			nameValue = null;
			descrValue = null;
			hiddenValue = false;
			titleValue = null;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case id_Attribute:
						// The id text is converted by ST_DrawingElementId.Parse; any exception it
						// raises on malformed text propagates out of this method.
						idValue = ST_DrawingElementId.Parse(attr.Value);
						break;
					case name_Attribute:
						nameValue = attr.Value;
						break;
					case descr_Attribute:
						descrValue = attr.Value;
						break;
					case hidden_Attribute:
						// hidden goes through ST_OnOff.ParseBool, the shared on/off parser that
						// every boolean attribute in this class uses.
						hiddenValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case title_Attribute:
						titleValue = attr.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Writes id unconditionally and hands name, descr and title to WriteAttribute exactly as
		/// given, nulls included; hidden is the only attribute here that is conditionally skipped.
		/// </summary>
		public static void WriteCT_NonVisualDrawingPropsElement(XmlPartManagerBase partManager, string elementName, ST_DrawingElementId idValue, string nameValue, string descrValue, bool hiddenValue, string titleValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			string idAttributeValue = idValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, idAttributeValue);
			string nameAttributeValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, nameAttributeValue);
			string descrAttributeValue = descrValue;
			partManager.XmlWriteManager.WriteAttribute(descr_Attribute, descrAttributeValue);
			// hidden is written only when true, because the reader starts at false; a false value
			// therefore round trips as an absent attribute.
			if (hiddenValue)
			{
			string hiddenAttributeValue = ST_OnOff.ToString(hiddenValue);
			partManager.XmlWriteManager.WriteAttribute(hidden_Attribute, hiddenAttributeValue);
			}
			string titleAttributeValue = titleValue;
			partManager.XmlWriteManager.WriteAttribute(title_Attribute, titleAttributeValue);
		}
	
		/// <summary>
		/// Reads val as an ST_Percentage using the document's conformance; an absent val yields
		/// default(ST_Percentage). Red, green, blue, luminance and saturation readers and their Mod
		/// and Off forms all go through this method.
		/// </summary>
		private static void ReadCT_PercentageElement(XmlPartManagerBase partManager, string elementName, out ST_Percentage valValue)
		{
			string valAttributeValue = partManager.GetOnlyAttributeValue(val_Attribute);

			if (valAttributeValue == null)
				valValue = default(ST_Percentage);
			else
				valValue = ST_Percentage.Parse(valAttributeValue, partManager.DocumentManager.Conformance);
		}

		/// <summary>
		/// Always writes val in the conformance-dependent form produced by
		/// ST_Percentage.ToString(conformance), including for a zero percentage.
		/// </summary>
		private static void WriteCT_PercentageElement(XmlPartManagerBase partManager, string elementName, ST_Percentage valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			string valAttributeValue = valValue.ToString(partManager.DocumentManager.Conformance);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valAttributeValue);
		}

		/// <summary>
		/// Read CT_Point2D element.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="elementName"></param>
		/// <param name="xValue"></param>
		/// <param name="yValue"></param>
		public static void ReadCT_Point2DElement(XmlPartManagerBase partManager, string elementName, out ST_Coordinate xValue, out ST_Coordinate yValue)
		{
			// Both coordinates start at default(ST_Coordinate), so an element missing x or y reads
			// that coordinate as the default rather than failing.
			xValue = default(ST_Coordinate);
			yValue = default(ST_Coordinate);

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Only x and y are recognized; other attributes on the element pass through the
				// switch without effect.
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case x_Attribute:
						xValue = ST_Coordinate.Parse(attr.Value);
						break;
					case y_Attribute:
						yValue = ST_Coordinate.Parse(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Write CT_Point2D element.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="elementName"></param>
		/// <param name="xValue"></param>
		/// <param name="yValue"></param>
		public static void WriteCT_Point2DElement(XmlPartManagerBase partManager, string elementName, ST_Coordinate xValue, ST_Coordinate yValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			// Both x and y are always written, default values included, so the element written
			// here always carries both coordinates.
			string xAttributeValue = xValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(x_Attribute, xAttributeValue);
			string yAttributeValue = yValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(y_Attribute, yAttributeValue);
		}

		/// <summary>
		/// Reads val as an ST_PositiveFixedAngle; when val is absent the value is zero degrees.
		/// ReadHueElement uses this helper.
		/// </summary>
		private static void ReadCT_PositiveFixedAngleElement(XmlPartManagerBase partManager, string elementName, out ST_PositiveFixedAngle valValue)
		{
			string valAttributeValue = partManager.GetOnlyAttributeValue(val_Attribute);

			// There is no direct zero for this type in the code, so zero degrees is built as an
			// ST_Angle and converted with an explicit cast.
			if (valAttributeValue == null)
				valValue = (ST_PositiveFixedAngle)ST_Angle.FromDegrees(0);
			else
				valValue = ST_PositiveFixedAngle.Parse(valAttributeValue);
		}

		/// <summary>
		/// Always writes val using the angle's own ToString, with no conformance argument, unlike
		/// the percentage helpers.
		/// </summary>
		private static void WriteCT_PositiveFixedAngleElement(XmlPartManagerBase partManager, string elementName, ST_PositiveFixedAngle valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			string valAttributeValue = valValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valAttributeValue);
		}

		/// <summary>
		/// Reads val as an ST_PositiveFixedPercentage using the document's conformance; absent val
		/// yields the type's default. alpha, shade and tint all read through this method.
		/// </summary>
		private static void ReadCT_PositiveFixedPercentageElement(XmlPartManagerBase partManager, string elementName, out ST_PositiveFixedPercentage valValue)
		{
			string valAttributeValue = partManager.GetOnlyAttributeValue(val_Attribute);

			if (valAttributeValue == null)
				valValue = default(ST_PositiveFixedPercentage);
			else
				valValue = ST_PositiveFixedPercentage.Parse(valAttributeValue, partManager.DocumentManager.Conformance);
		}

		/// <summary>
		/// Writes val in the document's conformance form; the value is written even when it equals
		/// the reader's default.
		/// </summary>
		private static void WriteCT_PositiveFixedPercentageElement(XmlPartManagerBase partManager, string elementName, ST_PositiveFixedPercentage valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			string valAttributeValue = valValue.ToString(partManager.DocumentManager.Conformance);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valAttributeValue);
		}

		/// <summary>
		/// Parses the CT_PositivePercentage element from the current position in partManager.XmlReadManager
		/// </summary>
		/// <param name="partManager">The reader</param>
		/// <param name="elementName">The node name of the current element being read</param>
		/// <param name="valValue">The output value of the val attribute</param>
		private static void ReadCT_PositivePercentageElement(XmlPartManagerBase partManager, string elementName, out ST_PositivePercentage valValue)
		{
			string valAttributeValue = partManager.GetOnlyAttributeValue(val_Attribute);

			// A missing val gives default(ST_PositivePercentage); present text is parsed with the
			// document's conformance, which is the same rule the alphaMod and hueMod readers
			// inherit.
			if (valAttributeValue == null)
				valValue = default(ST_PositivePercentage);
			else
				valValue = ST_PositivePercentage.Parse(valAttributeValue, partManager.DocumentManager.Conformance);
		}

		/// <summary>
		/// Writes the CT_PositivePercentage element from the current position in partManager.XmlWriteManager.
		/// </summary>
		/// <param name="partManager">The writer</param>
		/// <param name="elementName">The node name of the current element being written</param>
		/// <param name="valValue">The input value for the val attribute</param>
		private static void WriteCT_PositivePercentageElement(XmlPartManagerBase partManager, string elementName, ST_PositivePercentage valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			// Formats with the document's conformance so that the written text matches how the
			// reader would parse it back for the same document.
			string valAttributeValue = valValue.ToString(partManager.DocumentManager.Conformance);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valAttributeValue);
		}

		/// <summary>
		/// Reads cx and cy as ST_PositiveCoordinate, each starting at the type's default when the
		/// attribute is missing. ReadExtElement and ReadChExtElement share it.
		/// </summary>
		public static void ReadCT_PositiveSize2DElement(XmlPartManagerBase partManager, string elementName, out ST_PositiveCoordinate cxValue, out ST_PositiveCoordinate cyValue)
		{
			cxValue = default(ST_PositiveCoordinate);
			cyValue = default(ST_PositiveCoordinate);

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case cx_Attribute:
						cxValue = ST_PositiveCoordinate.Parse(attr.Value);
						break;
					case cy_Attribute:
						cyValue = ST_PositiveCoordinate.Parse(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Always writes both cx and cy, defaults included, so every ext or chExt element produced
		/// here carries both sizes.
		/// </summary>
		public static void WriteCT_PositiveSize2DElement(XmlPartManagerBase partManager, string elementName, ST_PositiveCoordinate cxValue, ST_PositiveCoordinate cyValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			string cxAttributeValue = cxValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(cx_Attribute, cxAttributeValue);
			string cyAttributeValue = cyValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(cy_Attribute, cyAttributeValue);
		}

		/// <summary>
		/// Reads the l, t, r and b edges of a relative rectangle. All four start at a zero
		/// percentage, and the writer omits zero edges, so a missing edge and a zero edge mean the
		/// same thing on both sides.
		/// </summary>
		private static void ReadCT_RelativeRectElement(XmlPartManagerBase partManager, string elementName, out ST_Percentage lValue, out ST_Percentage tValue, out ST_Percentage rValue, out ST_Percentage bValue)
		{
			lValue = (ST_Percentage)0;
			tValue = (ST_Percentage)0;
			rValue = (ST_Percentage)0;
			bValue = (ST_Percentage)0;

			// Conformance is looked up once before the loop and reused for each of the four Parse
			// calls.
			ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case l_Attribute:
						lValue = ST_Percentage.Parse(attr.Value, conformance);
						break;
					case t_Attribute:
						tValue = ST_Percentage.Parse(attr.Value, conformance);
						break;
					case r_Attribute:
						rValue = ST_Percentage.Parse(attr.Value, conformance);
						break;
					case b_Attribute:
						bValue = ST_Percentage.Parse(attr.Value, conformance);
						break;
				}
			}
		}

		/// <summary>
		/// Writes only the edges that are not zero. For example, l and r zero with t and b non-zero
		/// produce a start tag with only t and b, and the reader restores l and r as zero.
		/// </summary>
		private static void WriteCT_RelativeRectElement(XmlPartManagerBase partManager, string elementName, ST_Percentage lValue, ST_Percentage tValue, ST_Percentage rValue, ST_Percentage bValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);


			ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;
			// Comparisons are against a zero cast to ST_Percentage, the same value the reader
			// assigns before looking at attributes.
			if (lValue != (ST_Percentage)0)
			{
				string lAttributeValue = lValue.ToString(conformance);
				partManager.XmlWriteManager.WriteAttribute(l_Attribute, lAttributeValue);
			}
			if (tValue != (ST_Percentage)0)
			{
				string tAttributeValue = tValue.ToString(conformance);
				partManager.XmlWriteManager.WriteAttribute(t_Attribute, tAttributeValue);
			}
			if (rValue != (ST_Percentage)0)
			{
				string rAttributeValue = rValue.ToString(conformance);
				partManager.XmlWriteManager.WriteAttribute(r_Attribute, rAttributeValue);
			}
			if (bValue != (ST_Percentage)0)
			{
				string bAttributeValue = bValue.ToString(conformance);
				partManager.XmlWriteManager.WriteAttribute(b_Attribute, bAttributeValue);
			}
		}

		/// <summary>
		/// Parses the CT_StyleMatrixReference element from the current position in partManager.XmlReadManager
		/// </summary>
		/// <param name="partManager">The reader</param>
		/// <param name="elementName">The node name of the current element being read</param>
		/// <param name="idxValue">The output value of the idx attribute</param>
		public static void ReadCT_StyleMatrixReferenceElement(XmlPartManagerBase partManager, string elementName, out uint idxValue)
		{
			string idxAttributeValue = partManager.GetOnlyAttributeValue(idx_Attribute);

			// A missing idx gives 0. Present text is parsed with uint.Parse in the invariant
			// culture, so a value such as "-1" throws OverflowException and non-numeric text
			// throws FormatException.
			if (idxAttributeValue == null)
				idxValue = default(uint);
			else
				idxValue = uint.Parse(idxAttributeValue, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Writes the CT_StyleMatrixReference element from the current position in partManager.XmlWriteManager.
		/// </summary>
		/// <param name="partManager">The writer</param>
		/// <param name="elementName">The node name of the current element being written</param>
		/// <param name="idxValue">The input value for the idx attribute</param>
		public static void WriteCT_StyleMatrixReferenceElement(XmlPartManagerBase partManager, string elementName, uint idxValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			// idx is always written, including 0; since the reader turns a missing idx into 0,
			// both forms read back the same.
			string idxAttributeValue = idxValue.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(idx_Attribute, idxAttributeValue);
		}

		/// <summary>
		/// Reads a text font: typeface and panose as given, pitchFamily and charset as signed
		/// bytes. With resolve true, a missing charset becomes Default_CT_TextFont_CharsetValue,
		/// which is 1; with resolve false it stays null so the caller can see that it was absent.
		/// </summary>
		public static void ReadCT_TextFontElement(XmlPartManagerBase partManager, string elementName, out string typefaceValue, out ST_Panose panoseValue, out sbyte? pitchFamilyValue, out sbyte? charsetValue, bool resolve = true)
		{
			typefaceValue = null;
			panoseValue = null;
			pitchFamilyValue = null;
			charsetValue = null;

			// This schema declared it this way
			const sbyte defaultValue = Default_CT_TextFont_CharsetValue;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case typeface_Attribute:
						typefaceValue = attr.Value;
						break;
					case panose_Attribute:
						panoseValue = ST_Panose.Parse(attr.Value);
						break;
					case pitchFamily_Attribute:
						// sbyte.Parse limits these values to -128 through 127 in the invariant
						// culture; for example "200" throws OverflowException instead of wrapping.
						pitchFamilyValue = sbyte.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case charset_Attribute:
						charsetValue = sbyte.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
				}
			}

			// Don't fill with defaults in read-forward scenario
			if (resolve)
			{
				// Apply defaults declared in the schema for any optional attributes that were not present
				if (charsetValue == null)
					charsetValue = defaultValue;
			}
		}

		/// <summary>
		/// Writes a text font. typeface is always written, panose and pitchFamily only when
		/// non-null, and charset only when it differs from the default of 1.
		/// </summary>
		private static void WriteCT_TextFontElement(XmlPartManagerBase partManager, string elementName, string typefaceValue, ST_Panose panoseValue, sbyte? pitchFamilyValue, sbyte charsetValue)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			// A null typeface is written as an empty string instead of being passed to
			// WriteAttribute as null.
			string typefaceAttributeValue = typefaceValue ?? "";
			partManager.XmlWriteManager.WriteAttribute(typeface_Attribute, typefaceAttributeValue);
			if (panoseValue != null)
			{
			string panoseAttributeValue = panoseValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(panose_Attribute, panoseAttributeValue);
			}
			if (pitchFamilyValue != null)
			{
			string pitchFamilyAttributeValue = pitchFamilyValue.Value.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(pitchFamily_Attribute, pitchFamilyAttributeValue);
			}
			// Omitting charset 1 pairs with the reader's default: charset 1 written here reads
			// back as 1 with resolve true, while charset 0 is written as "0" and reads back as 0.
			if (charsetValue != Default_CT_TextFont_CharsetValue)
			{
			string charsetAttributeValue = charsetValue.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(charset_Attribute, charsetAttributeValue);
			}
		}

	#endregion // CT (Types)

	#region CT (Elements)

		/// <summary>
		/// Conditional("DEBUG") with an empty body: calls vanish unless DEBUG is defined at the
		/// call site, and nothing is read in any build. The same pattern is used for every other
		/// attribute-less Read method in this class.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadAccent1Element(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens accent1 through the shared color helper; the caller writes the color child and
		/// closes it. The accent2 through accent6 writers below do the same with their own names.
		/// </summary>
		public static void WriteAccent1Element(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, accent1);
		}

		[Conditional("DEBUG")]
		public static void ReadAccent2Element(XmlPartManagerBase partManager)
		{
		}

		public static void WriteAccent2Element(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, accent2);
		}

		[Conditional("DEBUG")]
		public static void ReadAccent3Element(XmlPartManagerBase partManager)
		{
		}

		public static void WriteAccent3Element(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, accent3);
		}

		[Conditional("DEBUG")]
		public static void ReadAccent4Element(XmlPartManagerBase partManager)
		{
		}

		public static void WriteAccent4Element(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, accent4);
		}

		[Conditional("DEBUG")]
		public static void ReadAccent5Element(XmlPartManagerBase partManager)
		{
		}

		public static void WriteAccent5Element(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, accent5);
		}

		[Conditional("DEBUG")]
		public static void ReadAccent6Element(XmlPartManagerBase partManager)
		{
		}

		public static void WriteAccent6Element(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, accent6);
		}

		/// <summary>
		/// alpha is read as an ST_PositiveFixedPercentage, so it uses the document's conformance
		/// and defaults to the type's default when val is missing.
		/// </summary>
		public static void ReadAlphaElement(XmlPartManagerBase partManager, out ST_PositiveFixedPercentage valValue)
		{
			ReadCT_PositiveFixedPercentageElement(partManager, alpha, out valValue);
		}

		/// <summary>
		/// Writes alpha through the positive fixed percentage helper, always emitting val.
		/// </summary>
		public static void WriteAlphaElement(XmlPartManagerBase partManager, ST_PositiveFixedPercentage valValue)
		{
			WriteCT_PositiveFixedPercentageElement(partManager, alpha, valValue);
		}

		/// <summary>
		/// alphaMod uses ST_PositivePercentage rather than a fixed percentage, so the reader and
		/// writer pair is different from alpha's.
		/// </summary>
		public static void ReadAlphaModElement(XmlPartManagerBase partManager, out ST_PositivePercentage valValue)
		{
			ReadCT_PositivePercentageElement(partManager, alphaMod, out valValue);
		}

		public static void WriteAlphaModElement(XmlPartManagerBase partManager, ST_PositivePercentage valValue)
		{
			WriteCT_PositivePercentageElement(partManager, alphaMod, valValue);
		}

		/// <summary>
		/// alphaOff uses ST_FixedPercentage, a third percentage type, with the same
		/// conformance-based parsing.
		/// </summary>
		public static void ReadAlphaOffElement(XmlPartManagerBase partManager, out ST_FixedPercentage valValue)
		{
			ReadCT_FixedPercentageElement(partManager, alphaOff, out valValue);
		}

		public static void WriteAlphaOffElement(XmlPartManagerBase partManager, ST_FixedPercentage valValue)
		{
			WriteCT_FixedPercentageElement(partManager, alphaOff, valValue);
		}

		[Conditional("DEBUG")]
		public static void ReadAvLstElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens avLst with no attributes; adjust values, if any, are written by the caller as gd
		/// children before closing it.
		/// </summary>
		public static void WriteAvLstElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(avLst, _NamespacePrefix);
		}

		/// <summary>
		/// Reads blip attributes. With resolve true, cstate starts at none so an absent attribute
		/// reads as none; with resolve false it stays null when absent. embed and link stay null
		/// when missing.
		/// </summary>
		public static void ReadBlipElement(XmlPartManagerBase partManager, out string embedValue, out string linkValue, out ST_BlipCompression? cstateValue, bool resolve = true)
		{
			embedValue = null;
			linkValue = null;

			// Apply defaults declared in the schema for any optional attributes that were not present
			if (resolve)
				cstateValue = ST_BlipCompression.none;
			else
				cstateValue = null;

			// The relationship attributes are compared by their full namespace-plus-name strings,
			// which is the form GetStrictQualifiedName produces for namespaced attributes, while
			// cstate is compared by its bare name.
			const string embedNS = @"http://purl.oclc.org/ooxml/officeDocument/relationships/embed";
			const string linkNS = @"http://purl.oclc.org/ooxml/officeDocument/relationships/link";

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case embedNS: //relationships:embed
						embedValue = attr.Value;
						break;
					case linkNS: //relationships:link
						linkValue = attr.Value;
						break;
					case cstate_Attribute:
						// A present cstate is parsed with none as the second argument to
						// ParseAttributeEnumValue.
						cstateValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BlipCompression>(attr.Value, ST_BlipCompression.none);
						break;
				}
			}
		}

		/// <summary>
		/// Writes embed and link under their full relationship names and adds cstate only when it
		/// is set and not none.
		/// </summary>
		public static void WriteBlipElement(XmlPartManagerBase partManager, string embedValue, string linkValue, ST_BlipCompression? cstateValue)
		{
			partManager.XmlWriteManager.WriteStartElement(blip, _NamespacePrefix);

			// The attribute name handed to WriteAttribute is the full namespace-plus-name string,
			// and the write manager receives it as is.
			string embedNS = @"http://purl.oclc.org/ooxml/officeDocument/relationships/embed";
			partManager.XmlWriteManager.WriteAttribute(embedNS, embedValue); //relationships:embed

			string linkNS = @"http://purl.oclc.org/ooxml/officeDocument/relationships/link";
			partManager.XmlWriteManager.WriteAttribute(linkNS, linkValue); //relationships:link

			// Both null and none are skipped; with resolve true the reader turns a missing cstate
			// back into none, so none survives the round trip.
			if (cstateValue != null && cstateValue != ST_BlipCompression.none)
			{
				string cstateAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(cstateValue.Value);
				partManager.XmlWriteManager.WriteAttribute(cstate_Attribute, cstateAttributeValue);
			}
		}

		/// <summary>
		/// dpi and rotWithShape both start null and stay null when absent, which lets a writer
		/// reproduce exactly the attributes that were present.
		/// </summary>
		public static void ReadBlipFillElement(XmlPartManagerBase partManager, out uint? dpiValue, out bool? rotWithShapeValue)
		{
			dpiValue = null;
			rotWithShapeValue = null;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case dpi_Attribute:
						// uint.Parse in the invariant culture; a negative dpi such as "-96" throws
						// OverflowException.
						dpiValue = uint.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case rotWithShape_Attribute:
						rotWithShapeValue = ST_OnOff.ParseBool(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Each optional attribute is written only when non-null, so calling with no arguments
		/// writes a bare blipFill start tag.
		/// </summary>
		public static void WriteBlipFillElement(XmlPartManagerBase partManager, uint? dpiValue = null, bool? rotWithShapeValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(blipFill, _NamespacePrefix);

			if (dpiValue != null)
			{
			string dpiAttributeValue = dpiValue.Value.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(dpi_Attribute, dpiAttributeValue);
			}
			if (rotWithShapeValue != null)
			{
			string rotWithShapeAttributeValue = ST_OnOff.ToString(rotWithShapeValue.Value);
			partManager.XmlWriteManager.WriteAttribute(rotWithShape_Attribute, rotWithShapeAttributeValue);
			}
		}

		/// <summary>
		/// blue, blueMod and blueOff all use the plain ST_Percentage helpers, unlike alpha's three
		/// variants that use three distinct types.
		/// </summary>
		public static void ReadBlueElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, blue, out valValue);
		}

		public static void WriteBlueElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, blue, valValue);
		}

		public static void ReadBlueModElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, blueMod, out valValue);
		}

		public static void WriteBlueModElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, blueMod, valValue);
		}
		/// <summary>
		/// Same ST_Percentage pairing as blue and blueMod, with the blueOff element name.
		/// </summary>
		public static void ReadBlueOffElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, blueOff, out valValue);
		}

		public static void WriteBlueOffElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, blueOff, valValue);
		}

		/// <summary>
		/// Reads text body properties. All outputs start null except upright, which is a plain bool
		/// starting false, so upright cannot report absence. Integers use int.Parse in the
		/// invariant culture, insets use ST_Coordinate32, enums go through ParseAttributeEnumValue
		/// and on/off flags through ST_OnOff.ParseBool.
		/// </summary>
		public static void ReadBodyPrElement(XmlPartManagerBase partManager, out int? rotValue, out bool? spcFirstLastParaValue, out ST_TextVertOverflowType? vertOverflowValue, out ST_TextHorzOverflowType? horzOverflowValue, out ST_TextVerticalType? vertValue, out ST_TextWrappingType? wrapValue, out ST_Coordinate32? lInsValue, out ST_Coordinate32? tInsValue, out ST_Coordinate32? rInsValue, out ST_Coordinate32? bInsValue, out int? numColValue, out int? spcColValue, out bool? rtlColValue, out bool? fromWordArtValue, out ST_TextAnchoringType? anchorValue, out bool? anchorCtrValue, out bool? forceAAValue, out bool uprightValue, out bool? compatLnSpcValue)
		{
			rotValue = null;
			spcFirstLastParaValue = null;
			vertOverflowValue = null;
			horzOverflowValue = null;
			vertValue = null;
			wrapValue = null;
			lInsValue = null;
			tInsValue = null;
			rInsValue = null;
			bInsValue = null;
			numColValue = null;
			spcColValue = null;
			rtlColValue = null;
			fromWordArtValue = null;
			anchorValue = null;
			anchorCtrValue = null;
			forceAAValue = null;
			// upright is the one non-nullable output, matching WriteBodyPrElement, which writes
			// upright only when true.
			uprightValue = false;
			compatLnSpcValue = null;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case rot_Attribute:
						// rot is read as a plain int with int.Parse, not as an ST_Angle as in
						// xfrm, so its text is whatever integer the document holds.
						rotValue = int.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case spcFirstLastPara_Attribute:
						spcFirstLastParaValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case vertOverflow_Attribute:
						vertOverflowValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextVertOverflowType>(attr.Value, ST_TextVertOverflowType.overflow);
						break;
					case horzOverflow_Attribute:
						horzOverflowValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextHorzOverflowType>(attr.Value, ST_TextHorzOverflowType.overflow);
						break;
					case vert_Attribute:
						vertValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextVerticalType>(attr.Value, ST_TextVerticalType.horz);
						break;
					case wrap_Attribute:
						wrapValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextWrappingType>(attr.Value, ST_TextWrappingType.none);
						break;
					case lIns_Attribute:
						// All four insets are parsed by ST_Coordinate32.Parse and stay null when
						// absent.
						lInsValue = ST_Coordinate32.Parse(attr.Value);
						break;
					case tIns_Attribute:
						tInsValue = ST_Coordinate32.Parse(attr.Value);
						break;
					case rIns_Attribute:
						rInsValue = ST_Coordinate32.Parse(attr.Value);
						break;
					case bIns_Attribute:
						bInsValue = ST_Coordinate32.Parse(attr.Value);
						break;
					case numCol_Attribute:
						numColValue = int.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case spcCol_Attribute:
						spcColValue = int.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case rtlCol_Attribute:
						rtlColValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case fromWordArt_Attribute:
						fromWordArtValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case anchor_Attribute:
						anchorValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextAnchoringType>(attr.Value, ST_TextAnchoringType.t);
						break;
					case anchorCtr_Attribute:
						anchorCtrValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case forceAA_Attribute:
						forceAAValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case upright_Attribute:
						uprightValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case compatLnSpc_Attribute:
						compatLnSpcValue = ST_OnOff.ParseBool(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Every parameter is optional; each nullable value is written only when non-null, so a
		/// call with no arguments writes a bare bodyPr start tag. Attributes appear in parameter
		/// order.
		/// </summary>
		public static void WriteBodyPrElement(XmlPartManagerBase partManager, int? rotValue = null, bool? spcFirstLastParaValue = null, ST_TextVertOverflowType? vertOverflowValue = null, ST_TextHorzOverflowType? horzOverflowValue = null, ST_TextVerticalType? vertValue = null, ST_TextWrappingType? wrapValue = null, ST_Coordinate32? lInsValue = null, ST_Coordinate32? tInsValue = null, ST_Coordinate32? rInsValue = null, ST_Coordinate32? bInsValue = null, int? numColValue = null, int? spcColValue = null, bool? rtlColValue = null, bool? fromWordArtValue = null, ST_TextAnchoringType? anchorValue = null, bool? anchorCtrValue = null, bool? forceAAValue = null, bool uprightValue = false, bool? compatLnSpcValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(bodyPr, _NamespacePrefix);

			if (rotValue != null)
			{
			string rotAttributeValue = rotValue.Value.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(rot_Attribute, rotAttributeValue);
			}
			if (spcFirstLastParaValue != null)
			{
			string spcFirstLastParaAttributeValue = ST_OnOff.ToString(spcFirstLastParaValue.Value);
			partManager.XmlWriteManager.WriteAttribute(spcFirstLastPara_Attribute, spcFirstLastParaAttributeValue);
			}
			if (vertOverflowValue != null)
			{
			string vertOverflowAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(vertOverflowValue.Value);
			partManager.XmlWriteManager.WriteAttribute(vertOverflow_Attribute, vertOverflowAttributeValue);
			}
			if (horzOverflowValue != null)
			{
			string horzOverflowAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(horzOverflowValue.Value);
			partManager.XmlWriteManager.WriteAttribute(horzOverflow_Attribute, horzOverflowAttributeValue);
			}
			if (vertValue != null)
			{
			string vertAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(vertValue.Value);
			partManager.XmlWriteManager.WriteAttribute(vert_Attribute, vertAttributeValue);
			}
			if (wrapValue != null)
			{
			string wrapAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(wrapValue.Value);
			partManager.XmlWriteManager.WriteAttribute(wrap_Attribute, wrapAttributeValue);
			}
			if (lInsValue != null)
			{
			// ToString here is the inset's own ToString, with no culture argument, unlike the int
			// attributes that use the invariant culture.
			string lInsAttributeValue = lInsValue.Value.ToString();
			partManager.XmlWriteManager.WriteAttribute(lIns_Attribute, lInsAttributeValue);
			}
			if (tInsValue != null)
			{
			string tInsAttributeValue = tInsValue.Value.ToString();
			partManager.XmlWriteManager.WriteAttribute(tIns_Attribute, tInsAttributeValue);
			}
			if (rInsValue != null)
			{
			string rInsAttributeValue = rInsValue.Value.ToString();
			partManager.XmlWriteManager.WriteAttribute(rIns_Attribute, rInsAttributeValue);
			}
			if (bInsValue != null)
			{
			string bInsAttributeValue = bInsValue.Value.ToString();
			partManager.XmlWriteManager.WriteAttribute(bIns_Attribute, bInsAttributeValue);
			}
			if (numColValue != null)
			{
			string numColAttributeValue = numColValue.Value.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(numCol_Attribute, numColAttributeValue);
			}
			if (spcColValue != null)
			{
			string spcColAttributeValue = spcColValue.Value.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(spcCol_Attribute, spcColAttributeValue);
			}
			if (rtlColValue != null)
			{
			string rtlColAttributeValue = ST_OnOff.ToString(rtlColValue.Value);
			partManager.XmlWriteManager.WriteAttribute(rtlCol_Attribute, rtlColAttributeValue);
			}
			if (fromWordArtValue != null)
			{
			string fromWordArtAttributeValue = ST_OnOff.ToString(fromWordArtValue.Value);
			partManager.XmlWriteManager.WriteAttribute(fromWordArt_Attribute, fromWordArtAttributeValue);
			}
			if (anchorValue != null)
			{
			string anchorAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(anchorValue.Value);
			partManager.XmlWriteManager.WriteAttribute(anchor_Attribute, anchorAttributeValue);
			}
			if (anchorCtrValue != null)
			{
			string anchorCtrAttributeValue = ST_OnOff.ToString(anchorCtrValue.Value);
			partManager.XmlWriteManager.WriteAttribute(anchorCtr_Attribute, anchorCtrAttributeValue);
			}
			if (forceAAValue != null)
			{
			string forceAAAttributeValue = ST_OnOff.ToString(forceAAValue.Value);
			partManager.XmlWriteManager.WriteAttribute(forceAA_Attribute, forceAAAttributeValue);
			}
			// upright is written only when true, so false and absent both read back as false.
			if (uprightValue)
			{
			string uprightAttributeValue = ST_OnOff.ToString(uprightValue);
			partManager.XmlWriteManager.WriteAttribute(upright_Attribute, uprightAttributeValue);
			}
			if (compatLnSpcValue != null)
			{
			string compatLnSpcAttributeValue = ST_OnOff.ToString(compatLnSpcValue.Value);
			partManager.XmlWriteManager.WriteAttribute(compatLnSpc_Attribute, compatLnSpcAttributeValue);
			}
		}

		/// <summary>
		/// chExt reads cx and cy through the positive size helper, sharing defaults with ext.
		/// </summary>
		public static void ReadChExtElement(XmlPartManagerBase partManager, out ST_PositiveCoordinate cxValue, out ST_PositiveCoordinate cyValue)
		{
			ReadCT_PositiveSize2DElement(partManager, chExt, out cxValue, out cyValue);
		}

		public static void WriteChExtElement(XmlPartManagerBase partManager, ST_PositiveCoordinate cxValue, ST_PositiveCoordinate cyValue)
		{
			WriteCT_PositiveSize2DElement(partManager, chExt, cxValue, cyValue);
		}

		/// <summary>
		/// chOff reads x and y through the point helper, sharing defaults with off.
		/// </summary>
		public static void ReadChOffElement(XmlPartManagerBase partManager, out ST_Coordinate xValue, out ST_Coordinate yValue)
		{
			ReadCT_Point2DElement(partManager, chOff, out xValue, out yValue);
		}

		public static void WriteChOffElement(XmlPartManagerBase partManager, ST_Coordinate xValue, ST_Coordinate yValue)
		{
			WriteCT_Point2DElement(partManager, chOff, xValue, yValue);
		}

		/// <summary>
		/// name comes straight from GetOnlyAttributeValue, so a missing name yields whatever that
		/// method returns for an absent attribute, with no default applied here.
		/// </summary>
		public static void ReadClrSchemeElement(XmlPartManagerBase partManager, out string nameValue)
		{
			nameValue = partManager.GetOnlyAttributeValue(name_Attribute);
		}

		/// <summary>
		/// Always hands name to WriteAttribute, null included; the color entries are written by the
		/// caller as children.
		/// </summary>
		public static void WriteClrSchemeElement(XmlPartManagerBase partManager, string nameValue)
		{
			partManager.XmlWriteManager.WriteStartElement(clrScheme, _NamespacePrefix);

			string nameAttributeValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, nameAttributeValue);
		}

		[Conditional("DEBUG")]
		public static void ReadCompElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteCompElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(comp, _NamespacePrefix);
		}

		/// <summary>
		/// Calls ReadCT_TextFontElement without a resolve argument, so that method's default of
		/// true applies and an absent charset comes back as 1 rather than null.
		/// </summary>
		public static void ReadCsElement(XmlPartManagerBase partManager, out string typefaceValue, out ST_Panose panoseValue, out sbyte? pitchFamilyValue, out sbyte? charsetValue, bool resolve = true)
		{
			ReadCT_TextFontElement(partManager, cs, out typefaceValue, out panoseValue, out pitchFamilyValue, out charsetValue);
		}

		/// <summary>
		/// charset defaults to 1, which the shared writer omits, so a call that leaves it out
		/// writes no charset attribute.
		/// </summary>
		public static void WriteCsElement(XmlPartManagerBase partManager, string typefaceValue, ST_Panose panoseValue = null, sbyte? pitchFamilyValue = null, sbyte charsetValue = Default_CT_TextFont_CharsetValue)
		{
			WriteCT_TextFontElement(partManager, cs, typefaceValue, panoseValue, pitchFamilyValue, charsetValue);
		}

		/// <summary>
		/// Unlike clrScheme, a missing name is replaced by an empty string here.
		/// </summary>
		public static void ReadCustClrElement(XmlPartManagerBase partManager, out string nameValue)
		{
			string nameAttributeValue = partManager.GetOnlyAttributeValue(name_Attribute);

			if (nameAttributeValue == null)
				nameValue = @"";
			else
				nameValue = nameAttributeValue;
		}

		public static void WriteCustClrElement(XmlPartManagerBase partManager, string nameValue = @"")
		{
			partManager.XmlWriteManager.WriteStartElement(custClr, _NamespacePrefix);

			// An empty name is not written, so the reader's empty default and the writer's
			// omission round trip; any non-empty name is written as given.
			if (nameValue != @"")
			{
			string nameAttributeValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, nameAttributeValue);
			}
		}

		[Conditional("DEBUG")]
		public static void ReadCustClrLstElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteCustClrLstElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(custClrLst, _NamespacePrefix);
		}

		[Conditional("DEBUG")]
		public static void ReadDk1Element(XmlPartManagerBase partManager)
		{
		}

		public static void WriteDk1Element(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, dk1);
		}

		[Conditional("DEBUG")]
		public static void ReadDk2Element(XmlPartManagerBase partManager)
		{
		}

		public static void WriteDk2Element(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, dk2);
		}

		/// <summary>
		/// Returns charset as a plain sbyte. The shared reader already fills a missing charset with
		/// 1 when resolve is true, so the null-coalesce to 1 below acts only if that reader returns
		/// null.
		/// </summary>
		public static void ReadEaElement(XmlPartManagerBase partManager, out string typefaceValue, out ST_Panose panoseValue, out sbyte? pitchFamilyValue, out sbyte charsetValue)
		{
			sbyte? charsetValueNullable;
			ReadCT_TextFontElement(partManager, ea, out typefaceValue, out panoseValue, out pitchFamilyValue, out charsetValueNullable);
			// For example, an ea element without a charset attribute gives charsetValueNullable as
			// 1 from the shared reader, and charsetValue becomes 1.
			charsetValue = charsetValueNullable ?? 1;
		}

		public static void WriteEaElement(XmlPartManagerBase partManager, string typefaceValue, ST_Panose panoseValue = null, sbyte? pitchFamilyValue = null, sbyte charsetValue = Default_CT_TextFont_CharsetValue)
		{
			WriteCT_TextFontElement(partManager, ea, typefaceValue, panoseValue, pitchFamilyValue, charsetValue);
		}

		/// <summary>
		/// effectRef, fillRef and lnRef all share the style matrix reference helpers, differing
		/// only in element name.
		/// </summary>
		public static void ReadEffectRefElement(XmlPartManagerBase partManager, out uint idxValue)
		{
			ReadCT_StyleMatrixReferenceElement(partManager, effectRef, out idxValue);
		}

		public static void WriteEffectRefElement(XmlPartManagerBase partManager, uint idxValue)
		{
			WriteCT_StyleMatrixReferenceElement(partManager, effectRef, idxValue);
		}

		/// <summary>
		/// ext reads cx and cy with the positive size helper; a missing value keeps the type's
		/// default.
		/// </summary>
		public static void ReadExtElement(XmlPartManagerBase partManager, out ST_PositiveCoordinate cxValue, out ST_PositiveCoordinate cyValue)
		{
			ReadCT_PositiveSize2DElement(partManager, ext, out cxValue, out cyValue);
		}

		public static void WriteExtElement(XmlPartManagerBase partManager, ST_PositiveCoordinate cxValue, ST_PositiveCoordinate cyValue)
		{
			WriteCT_PositiveSize2DElement(partManager, ext, cxValue, cyValue);
		}

		[Conditional("DEBUG")]
		public static void ReadExtLstElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteExtLstElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(extLst, _NamespacePrefix);
		}

		[Conditional("DEBUG")]
		public static void ReadExtraClrSchemeElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteExtraClrSchemeElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(extraClrScheme, _NamespacePrefix);
		}

		[Conditional("DEBUG")]
		public static void ReadExtraClrSchemeLstElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteExtraClrSchemeLstElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(extraClrSchemeLst, _NamespacePrefix);
		}

		/// <summary>
		/// fillRect and srcRect share the relative rectangle helpers, so both default missing edges
		/// to zero and omit zero edges on write.
		/// </summary>
		public static void ReadFillRectElement(XmlPartManagerBase partManager, out ST_Percentage lValue, out ST_Percentage tValue, out ST_Percentage rValue, out ST_Percentage bValue)
		{
			ReadCT_RelativeRectElement(partManager, fillRect, out lValue, out tValue, out rValue, out bValue);
		}

		public static void WriteFillRectElement(XmlPartManagerBase partManager, ST_Percentage lValue, ST_Percentage tValue, ST_Percentage rValue, ST_Percentage bValue)
		{
			WriteCT_RelativeRectElement(partManager, fillRect, lValue, tValue, rValue, bValue);
		}

		public static void ReadFillRefElement(XmlPartManagerBase partManager, out uint idxValue)
		{
			ReadCT_StyleMatrixReferenceElement(partManager, fillRef, out idxValue);
		}

		public static void WriteFillRefElement(XmlPartManagerBase partManager, uint idxValue)
		{
			WriteCT_StyleMatrixReferenceElement(partManager, fillRef, idxValue);
		}

		[Conditional("DEBUG")]
		public static void ReadFolHlinkElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteFolHlinkElement(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, folHlink);
		}

		/// <summary>
		/// script and typeface start null and are set only from attributes that are present.
		/// </summary>
		public static void ReadFontElement(XmlPartManagerBase partManager, out string scriptValue, out string typefaceValue)
		{
			scriptValue = null;
			typefaceValue = null;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case script_Attribute:
						scriptValue = attr.Value;
						break;
					case typeface_Attribute:
						typefaceValue = attr.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Both script and typeface are passed to WriteAttribute unconditionally, whatever their
		/// values.
		/// </summary>
		public static void WriteFontElement(XmlPartManagerBase partManager, string scriptValue, string typefaceValue)
		{
			partManager.XmlWriteManager.WriteStartElement(font, _NamespacePrefix);

			string scriptAttributeValue = scriptValue;
			partManager.XmlWriteManager.WriteAttribute(script_Attribute, scriptAttributeValue);
			string typefaceAttributeValue = typefaceValue;
			partManager.XmlWriteManager.WriteAttribute(typeface_Attribute, typefaceAttributeValue);
		}

		/// <summary>
		/// A missing idx reads as major; present text is parsed with major as the second argument
		/// to ParseAttributeEnumValue.
		/// </summary>
		public static void ReadFontRefElement(XmlPartManagerBase partManager, out ST_FontCollectionIndex idxValue)
		{
			// This schema declared it this way
			const ST_FontCollectionIndex defaultValue = ST_FontCollectionIndex.major;

			string idxAttributeValue = partManager.GetOnlyAttributeValue(idx_Attribute);

			if (idxAttributeValue == null)
				idxValue = defaultValue;
			else
				idxValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(idxAttributeValue, defaultValue);
		}

		/// <summary>
		/// idx is always written, major included, even though the reader would restore major for a
		/// missing attribute.
		/// </summary>
		public static void WriteFontRefElement(XmlPartManagerBase partManager, ST_FontCollectionIndex idxValue)
		{
			partManager.XmlWriteManager.WriteStartElement(fontRef, _NamespacePrefix);

			string idxAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(idxValue);
			partManager.XmlWriteManager.WriteAttribute(idx_Attribute, idxAttributeValue);

		}

		/// <summary>
		/// Like clrScheme, the name is returned as GetOnlyAttributeValue gives it, with no default.
		/// </summary>
		public static void ReadFontSchemeElement(XmlPartManagerBase partManager, out string nameValue)
		{
			nameValue = partManager.GetOnlyAttributeValue(name_Attribute);
		}

		public static void WriteFontSchemeElement(XmlPartManagerBase partManager, string nameValue)
		{
			partManager.XmlWriteManager.WriteStartElement(fontScheme, _NamespacePrefix);

			string nameAttributeValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, nameAttributeValue);
		}

		/// <summary>
		/// Reads the guide's name and formula as raw strings; no parsing of the formula happens
		/// here.
		/// </summary>
		public static void ReadGdElement(XmlPartManagerBase partManager, out string nameValue, out string fmlaValue)
		{
			nameValue = null;
			fmlaValue = null;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case name_Attribute:
						nameValue = attr.Value;
						break;
					case fmla_Attribute:
						fmlaValue = attr.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Writes name then fmla unconditionally; the formula text is not checked.
		/// </summary>
		public static void WriteGdElement(XmlPartManagerBase partManager, string nameValue, string fmlaValue)
		{
			partManager.XmlWriteManager.WriteStartElement(gd, _NamespacePrefix);

			string nameAttributeValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, nameAttributeValue);
			string fmlaAttributeValue = fmlaValue;
			partManager.XmlWriteManager.WriteAttribute(fmla_Attribute, fmlaAttributeValue);
		}

		/// <summary>
		/// uri is returned unchanged from GetOnlyAttributeValue.
		/// </summary>
		public static void ReadGraphicDataElement(XmlPartManagerBase partManager, out string uriValue)
		{
			uriValue = partManager.GetOnlyAttributeValue(uri_Attribute);
		}

		/// <summary>
		/// The element stays open so the caller can write the graphic's content inside it.
		/// </summary>
		public static void WriteGraphicDataElement(XmlPartManagerBase partManager, string uriValue)
		{
			partManager.XmlWriteManager.WriteStartElement(graphicData, _NamespacePrefix);

			string uriAttributeValue = uriValue;
			partManager.XmlWriteManager.WriteAttribute(uri_Attribute, uriAttributeValue);
		}

		[Conditional("DEBUG")]
		public static void ReadGraphicElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteGraphicElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(graphic, _NamespacePrefix);
		}

		/// <summary>
		/// Six lock flags all start false and are set only by attributes that are present; every
		/// flag goes through ST_OnOff.ParseBool.
		/// </summary>
		public static void ReadGraphicFrameLocksElement(XmlPartManagerBase partManager, out bool noGrpValue, out bool noDrilldownValue, out bool noSelectValue, out bool noChangeAspectValue, out bool noMoveValue, out bool noResizeValue)
		{
			noGrpValue = false;
			noDrilldownValue = false;
			noSelectValue = false;
			noChangeAspectValue = false;
			noMoveValue = false;
			noResizeValue = false;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case noGrp_Attribute:
						noGrpValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noDrilldown_Attribute:
						noDrilldownValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noSelect_Attribute:
						noSelectValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noChangeAspect_Attribute:
						noChangeAspectValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noMove_Attribute:
						noMoveValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noResize_Attribute:
						noResizeValue = ST_OnOff.ParseBool(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Each flag defaults to false and is written only when true, so a call with no arguments
		/// writes a graphicFrameLocks start tag with no attributes.
		/// </summary>
		public static void WriteGraphicFrameLocksElement(XmlPartManagerBase partManager, bool noGrpValue = false, bool noDrilldownValue = false, bool noSelectValue = false, bool noChangeAspectValue = false, bool noMoveValue = false, bool noResizeValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(graphicFrameLocks, _NamespacePrefix);

			if (noGrpValue)
			{
			string noGrpAttributeValue = ST_OnOff.ToString(noGrpValue);
			partManager.XmlWriteManager.WriteAttribute(noGrp_Attribute, noGrpAttributeValue);
			}
			if (noDrilldownValue)
			{
			string noDrilldownAttributeValue = ST_OnOff.ToString(noDrilldownValue);
			partManager.XmlWriteManager.WriteAttribute(noDrilldown_Attribute, noDrilldownAttributeValue);
			}
			if (noSelectValue)
			{
			string noSelectAttributeValue = ST_OnOff.ToString(noSelectValue);
			partManager.XmlWriteManager.WriteAttribute(noSelect_Attribute, noSelectAttributeValue);
			}
			if (noChangeAspectValue)
			{
			string noChangeAspectAttributeValue = ST_OnOff.ToString(noChangeAspectValue);
			partManager.XmlWriteManager.WriteAttribute(noChangeAspect_Attribute, noChangeAspectAttributeValue);
			}
			if (noMoveValue)
			{
			string noMoveAttributeValue = ST_OnOff.ToString(noMoveValue);
			partManager.XmlWriteManager.WriteAttribute(noMove_Attribute, noMoveAttributeValue);
			}
			if (noResizeValue)
			{
			string noResizeAttributeValue = ST_OnOff.ToString(noResizeValue);
			partManager.XmlWriteManager.WriteAttribute(noResize_Attribute, noResizeAttributeValue);
			}
		}

		[Conditional("DEBUG")]
		public static void ReadGrayElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteGrayElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(gray, _NamespacePrefix);
		}

		/// <summary>
		/// green and its Mod and Off variants use the same ST_Percentage helpers as red and blue.
		/// </summary>
		public static void ReadGreenElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, green, out valValue);
		}

		public static void WriteGreenElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, green, valValue);
		}

		public static void ReadGreenModElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, greenMod, out valValue);
		}

		public static void WriteGreenModElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, greenMod, valValue);
		}

		public static void ReadGreenOffElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, greenOff, out valValue);
		}

		public static void WriteGreenOffElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, greenOff, valValue);
		}

		[Conditional("DEBUG")]
		public static void ReadGrpFillElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteGrpFillElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(grpFill, _NamespacePrefix);
		}

		/// <summary>
		/// headEnd and tailEnd share the line-end helpers, so both keep null for missing type, w
		/// and len.
		/// </summary>
		public static void ReadHeadEndElement(XmlPartManagerBase partManager, out ST_LineEndType? typeValue, out ST_LineEndWidth? wValue, out ST_LineEndLength? lenValue)
		{
			ReadCT_LineEndPropertiesElement(partManager, headEnd, out typeValue, out wValue, out lenValue);
		}

		public static void WriteHeadEndElement(XmlPartManagerBase partManager, ST_LineEndType? typeValue, ST_LineEndWidth? wValue, ST_LineEndLength? lenValue)
		{
			WriteCT_LineEndPropertiesElement(partManager, headEnd, typeValue, wValue, lenValue);
		}

		/// <summary>
		/// Reads hyperlink click data. The relationship id starts null, the four strings start
		/// empty, history starts true and highlightClick and endSnd start false; present attributes
		/// overwrite these.
		/// </summary>
		public static void ReadHlinkClickElement(XmlPartManagerBase partManager, out string idValue, out string invalidUrlValue, out string actionValue, out string tgtFrameValue, out string tooltipValue, out bool historyValue, out bool highlightClickValue, out bool endSndValue)
		{
			idValue = null;
			invalidUrlValue = "";
			actionValue = "";
			tgtFrameValue = "";
			tooltipValue = "";
			historyValue = true;
			highlightClickValue = false;
			endSndValue = false;

			// The relationship id is matched by its full namespaced name, not by the bare
			// id_Attribute constant.
			const string relIdNS = @"http://purl.oclc.org/ooxml/officeDocument/relationships/id";

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case relIdNS:
						idValue = attr.Value;
						break;
					case invalidUrl_Attribute:
						invalidUrlValue = attr.Value;
						break;
					case action_Attribute:
						actionValue = attr.Value;
						break;
					case tgtFrame_Attribute:
						tgtFrameValue = attr.Value;
						break;
					case tooltip_Attribute:
						tooltipValue = attr.Value;
						break;
					case history_Attribute:
						historyValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case highlightClick_Attribute:
						highlightClickValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case endSnd_Attribute:
						endSndValue = ST_OnOff.ParseBool(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Writes the relationship id and the four strings unconditionally; history is written only
		/// when false and highlightClick and endSnd only when true, mirroring the reader's starting
		/// values.
		/// </summary>
		public static void WriteHlinkClickElement(XmlPartManagerBase partManager, string idValue = null, string invalidUrlValue = "", string actionValue = "", string tgtFrameValue = "", string tooltipValue = "", bool historyValue = true, bool highlightClickValue = false, bool endSndValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(hlinkClick, _NamespacePrefix);

			const string relIdNS = @"http://purl.oclc.org/ooxml/officeDocument/relationships/id";
			partManager.XmlWriteManager.WriteAttribute(relIdNS, idValue);

			string invalidUrlAttributeValue = invalidUrlValue;
			partManager.XmlWriteManager.WriteAttribute(invalidUrl_Attribute, invalidUrlAttributeValue);
			string actionAttributeValue = actionValue;
			partManager.XmlWriteManager.WriteAttribute(action_Attribute, actionAttributeValue);
			string tgtFrameAttributeValue = tgtFrameValue;
			partManager.XmlWriteManager.WriteAttribute(tgtFrame_Attribute, tgtFrameAttributeValue);
			string tooltipAttributeValue = tooltipValue;
			partManager.XmlWriteManager.WriteAttribute(tooltip_Attribute, tooltipAttributeValue);
			// history defaults to true on both sides, so only a false value needs to be written;
			// for example historyValue false writes history with ST_OnOff's text for false.
			if (!historyValue)
			{
			string historyAttributeValue = ST_OnOff.ToString(historyValue);
			partManager.XmlWriteManager.WriteAttribute(history_Attribute, historyAttributeValue);
			}
			if (highlightClickValue)
			{
			string highlightClickAttributeValue = ST_OnOff.ToString(highlightClickValue);
			partManager.XmlWriteManager.WriteAttribute(highlightClick_Attribute, highlightClickAttributeValue);
			}
			if (endSndValue)
			{
				string endSndAttributeValue = ST_OnOff.ToString(endSndValue);
				partManager.XmlWriteManager.WriteAttribute(endSnd_Attribute, endSndAttributeValue);
			}
		}

		[Conditional("DEBUG")]
		public static void ReadHlinkElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteHlinkElement(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, hlink);
		}

		/// <summary>
		/// hue is read as an ST_PositiveFixedAngle and defaults to zero degrees when val is
		/// missing.
		/// </summary>
		public static void ReadHueElement(XmlPartManagerBase partManager, out ST_PositiveFixedAngle valValue)
		{
			ReadCT_PositiveFixedAngleElement(partManager, hue, out valValue);
		}

		public static void WriteHueElement(XmlPartManagerBase partManager, ST_PositiveFixedAngle valValue)
		{
			WriteCT_PositiveFixedAngleElement(partManager, hue, valValue);
		}

		public static void ReadHueModElement(XmlPartManagerBase partManager, out ST_PositivePercentage valValue)
		{
			ReadCT_PositivePercentageElement(partManager, hueMod, out valValue);
		}

		public static void WriteHueModElement(XmlPartManagerBase partManager, ST_PositivePercentage valValue)
		{
			WriteCT_PositivePercentageElement(partManager, hueMod, valValue);
		}

		/// <summary>
		/// hueOff is a signed ST_Angle, read through the plain angle helper, also defaulting to
		/// zero.
		/// </summary>
		public static void ReadHueOffElement(XmlPartManagerBase partManager, out ST_Angle valValue)
		{
			ReadCT_AngleElement(partManager, hueOff, out valValue);
		}

		public static void WriteHueOffElement(XmlPartManagerBase partManager, ST_Angle valValue)
		{
			WriteCT_AngleElement(partManager, hueOff, valValue);
		}

		[Conditional("DEBUG")]
		public static void ReadInvElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteInvElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(inv, _NamespacePrefix);
		}

		/// <summary>
		/// Same as ReadEaElement but for the latin font element; a missing charset ends up as 1.
		/// </summary>
		public static void ReadLatinElement(XmlPartManagerBase partManager, out string typefaceValue, out ST_Panose panoseValue, out sbyte? pitchFamilyValue, out sbyte charsetValue)
		{
			sbyte? charsetValueNullable;
			ReadCT_TextFontElement(partManager, latin, out typefaceValue, out panoseValue, out pitchFamilyValue, out charsetValueNullable);
			charsetValue = charsetValueNullable ?? 1;
		}

		public static void WriteLatinElement(XmlPartManagerBase partManager, string typefaceValue, ST_Panose panoseValue = null, sbyte? pitchFamilyValue = null, sbyte charsetValue = Default_CT_TextFont_CharsetValue)
		{
			WriteCT_TextFontElement(partManager, latin, typefaceValue, panoseValue, pitchFamilyValue, charsetValue);
		}

		/// <summary>
		/// Reads line properties; all four outputs stay null when their attribute is missing. w is
		/// parsed by ST_LineWidth.Parse and the rest are enums.
		/// </summary>
		public static void ReadLnElement(XmlPartManagerBase partManager, out ST_LineWidth? wValue, out ST_LineCap? capValue, out ST_CompoundLine? cmpdValue, out ST_PenAlignment? algnValue)
		{
			wValue = null;
			capValue = null;
			cmpdValue = null;
			algnValue = null;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case w_Attribute:
						wValue = ST_LineWidth.Parse(attr.Value);
						break;
					case cap_Attribute:
						capValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LineCap>(attr.Value, ST_LineCap.rnd);
						break;
					case cmpd_Attribute:
						cmpdValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_CompoundLine>(attr.Value, ST_CompoundLine.sng);
						break;
					case algn_Attribute:
						algnValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PenAlignment>(attr.Value, ST_PenAlignment.ctr);
						break;
				}
			}
		}

		/// <summary>
		/// Writes each of w, cap, cmpd and algn only when non-null.
		/// </summary>
		public static void WriteLnElement(XmlPartManagerBase partManager, ST_LineWidth? wValue, ST_LineCap? capValue, ST_CompoundLine? cmpdValue, ST_PenAlignment? algnValue)
		{
			partManager.XmlWriteManager.WriteStartElement(ln, _NamespacePrefix);

			if (wValue != null)
			{
			// wValue is a nullable; after the null check its ToString returns the underlying
			// ST_LineWidth's ToString result.
			string wAttributeValue = wValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(w_Attribute, wAttributeValue);
			}
			if (capValue != null)
			{
			string capAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(capValue.Value);
			partManager.XmlWriteManager.WriteAttribute(cap_Attribute, capAttributeValue);
			}
			if (cmpdValue != null)
			{
			string cmpdAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(cmpdValue.Value);
			partManager.XmlWriteManager.WriteAttribute(cmpd_Attribute, cmpdAttributeValue);
			}
			if (algnValue != null)
			{
			string algnAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(algnValue.Value);
			partManager.XmlWriteManager.WriteAttribute(algn_Attribute, algnAttributeValue);
			}
		}

		/// <summary>
		/// lnRef reads idx as a uint through the style matrix reference helper; a missing idx gives
		/// 0.
		/// </summary>
		public static void ReadLnRefElement(XmlPartManagerBase partManager, out uint idxValue)
		{
			ReadCT_StyleMatrixReferenceElement(partManager, lnRef, out idxValue);
		}

		public static void WriteLnRefElement(XmlPartManagerBase partManager, uint idxValue)
		{
			WriteCT_StyleMatrixReferenceElement(partManager, lnRef, idxValue);
		}

		[Conditional("DEBUG")]
		public static void ReadLstStyleElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteLstStyleElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(lstStyle, _NamespacePrefix);
		}

		[Conditional("DEBUG")]
		public static void ReadLt1Element(XmlPartManagerBase partManager)
		{
		}

		public static void WriteLt1Element(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, lt1);
		}

		[Conditional("DEBUG")]
		public static void ReadLt2Element(XmlPartManagerBase partManager)
		{
		}

		public static void WriteLt2Element(XmlPartManagerBase partManager)
		{
			WriteCT_ColorElement(partManager, lt2);
		}

		/// <summary>
		/// lum, lumMod and lumOff all use the ST_Percentage helpers and always write val.
		/// </summary>
		public static void ReadLumElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, lum, out valValue);
		}

		public static void WriteLumElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, lum, valValue);
		}

		public static void ReadLumModElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, lumMod, out valValue);
		}

		public static void WriteLumModElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, lumMod, valValue);
		}

		public static void ReadLumOffElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, lumOff, out valValue);
		}

		public static void WriteLumOffElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, lumOff, valValue);
		}

		[Conditional("DEBUG")]
		public static void ReadMajorFontElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteMajorFontElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(majorFont, _NamespacePrefix);
		}

		[Conditional("DEBUG")]
		public static void ReadMinorFontElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteMinorFontElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(minorFont, _NamespacePrefix);
		}

		[Conditional("DEBUG")]
		public static void ReadNoFillElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteNoFillElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(noFill, _NamespacePrefix);
		}

		[Conditional("DEBUG")]
		public static void ReadObjectDefaults(XmlPartManagerBase partManager)
		{
		}

		public static void WriteObjectDefaults(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(objectDefaults, _NamespacePrefix);
		}

		/// <summary>
		/// off reads x and y through the point helper; missing coordinates keep the default.
		/// </summary>
		public static void ReadOffElement(XmlPartManagerBase partManager, out ST_Coordinate xValue, out ST_Coordinate yValue)
		{
			ReadCT_Point2DElement(partManager, off, out xValue, out yValue);
		}

		public static void WriteOffElement(XmlPartManagerBase partManager, ST_Coordinate xValue, ST_Coordinate yValue)
		{
			WriteCT_Point2DElement(partManager, off, xValue, yValue);
		}

		[Conditional("DEBUG")]
		public static void ReadPElement(XmlPartManagerBase partManager)
		{
		}

		public static void WritePElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(p, _NamespacePrefix);
		}

		/// <summary>
		/// Eleven picture lock flags, all starting false. This set has noCrop where the spLocks
		/// reader has noTextEdit; the other ten are the same.
		/// </summary>
		public static void ReadPicLocksElement(XmlPartManagerBase partManager, out bool noGrpValue, out bool noSelectValue, out bool noRotValue, out bool noChangeAspectValue, out bool noMoveValue, out bool noResizeValue, out bool noEditPointsValue, out bool noAdjustHandlesValue, out bool noChangeArrowheadsValue, out bool noChangeShapeTypeValue, out bool noCropValue)
		{
			noGrpValue = false;
			noSelectValue = false;
			noRotValue = false;
			noChangeAspectValue = false;
			noMoveValue = false;
			noResizeValue = false;
			noEditPointsValue = false;
			noAdjustHandlesValue = false;
			noChangeArrowheadsValue = false;
			noChangeShapeTypeValue = false;
			noCropValue = false;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case noGrp_Attribute:
						noGrpValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noSelect_Attribute:
						noSelectValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noRot_Attribute:
						noRotValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noChangeAspect_Attribute:
						noChangeAspectValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noMove_Attribute:
						noMoveValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noResize_Attribute:
						noResizeValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noEditPoints_Attribute:
						noEditPointsValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noAdjustHandles_Attribute:
						noAdjustHandlesValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noChangeArrowheads_Attribute:
						noChangeArrowheadsValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noChangeShapeType_Attribute:
						noChangeShapeTypeValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noCrop_Attribute:
						noCropValue = ST_OnOff.ParseBool(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Each flag is written only when true, so only locked properties appear on the element.
		/// </summary>
		public static void WritePicLocksElement(XmlPartManagerBase partManager, bool noGrpValue = false, bool noSelectValue = false, bool noRotValue = false, bool noChangeAspectValue = false, bool noMoveValue = false, bool noResizeValue = false, bool noEditPointsValue = false, bool noAdjustHandlesValue = false, bool noChangeArrowheadsValue = false, bool noChangeShapeTypeValue = false, bool noCropValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(picLocks, _NamespacePrefix);

			if (noGrpValue)
			{
			string noGrpAttributeValue = ST_OnOff.ToString(noGrpValue);
			partManager.XmlWriteManager.WriteAttribute(noGrp_Attribute, noGrpAttributeValue);
			}
			if (noSelectValue)
			{
			string noSelectAttributeValue = ST_OnOff.ToString(noSelectValue);
			partManager.XmlWriteManager.WriteAttribute(noSelect_Attribute, noSelectAttributeValue);
			}
			if (noRotValue)
			{
			string noRotAttributeValue = ST_OnOff.ToString(noRotValue);
			partManager.XmlWriteManager.WriteAttribute(noRot_Attribute, noRotAttributeValue);
			}
			if (noChangeAspectValue)
			{
			string noChangeAspectAttributeValue = ST_OnOff.ToString(noChangeAspectValue);
			partManager.XmlWriteManager.WriteAttribute(noChangeAspect_Attribute, noChangeAspectAttributeValue);
			}
			if (noMoveValue)
			{
			string noMoveAttributeValue = ST_OnOff.ToString(noMoveValue);
			partManager.XmlWriteManager.WriteAttribute(noMove_Attribute, noMoveAttributeValue);
			}
			if (noResizeValue)
			{
			string noResizeAttributeValue = ST_OnOff.ToString(noResizeValue);
			partManager.XmlWriteManager.WriteAttribute(noResize_Attribute, noResizeAttributeValue);
			}
			if (noEditPointsValue)
			{
			string noEditPointsAttributeValue = ST_OnOff.ToString(noEditPointsValue);
			partManager.XmlWriteManager.WriteAttribute(noEditPoints_Attribute, noEditPointsAttributeValue);
			}
			if (noAdjustHandlesValue)
			{
			string noAdjustHandlesAttributeValue = ST_OnOff.ToString(noAdjustHandlesValue);
			partManager.XmlWriteManager.WriteAttribute(noAdjustHandles_Attribute, noAdjustHandlesAttributeValue);
			}
			if (noChangeArrowheadsValue)
			{
			string noChangeArrowheadsAttributeValue = ST_OnOff.ToString(noChangeArrowheadsValue);
			partManager.XmlWriteManager.WriteAttribute(noChangeArrowheads_Attribute, noChangeArrowheadsAttributeValue);
			}
			if (noChangeShapeTypeValue)
			{
			string noChangeShapeTypeAttributeValue = ST_OnOff.ToString(noChangeShapeTypeValue);
			partManager.XmlWriteManager.WriteAttribute(noChangeShapeType_Attribute, noChangeShapeTypeAttributeValue);
			}
			if (noCropValue)
			{
			string noCropAttributeValue = ST_OnOff.ToString(noCropValue);
			partManager.XmlWriteManager.WriteAttribute(noCrop_Attribute, noCropAttributeValue);
			}
		}

		/// <summary>
		/// Reads paragraph properties; every output is nullable and stays null when its attribute
		/// is absent. Margins, level, indent and tab size each use their own Parse method;
		/// alignments are enums and the rest are on/off flags.
		/// </summary>
		public static void ReadPPrElement(XmlPartManagerBase partManager, out ST_TextMargin? marLValue, out ST_TextMargin? marRValue, out ST_TextIndentLevelType? lvlValue, out ST_TextIndent? indentValue, out ST_TextAlignType? algnValue, out ST_Coordinate32? defTabSzValue, out bool? rtlValue, out bool? eaLnBrkValue, out ST_TextFontAlignType? fontAlgnValue, out bool? latinLnBrkValue, out bool? hangingPunctValue)
		{
			marLValue = null;
			marRValue = null;
			lvlValue = null;
			indentValue = null;
			algnValue = null;
			defTabSzValue = null;
			rtlValue = null;
			eaLnBrkValue = null;
			fontAlgnValue = null;
			latinLnBrkValue = null;
			hangingPunctValue = null;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case marL_Attribute:
						marLValue = ST_TextMargin.Parse(attr.Value);
						break;
					case marR_Attribute:
						marRValue = ST_TextMargin.Parse(attr.Value);
						break;
					case lvl_Attribute:
						// lvl is parsed as an ST_TextIndentLevelType; any exception from a
						// malformed value propagates out of this method.
						lvlValue = ST_TextIndentLevelType.Parse(attr.Value);
						break;
					case indent_Attribute:
						indentValue = ST_TextIndent.Parse(attr.Value);
						break;
					case algn_Attribute:
						algnValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextAlignType>(attr.Value, ST_TextAlignType.l);
						break;
					case defTabSz_Attribute:
						defTabSzValue = ST_Coordinate32.Parse(attr.Value);
						break;
					case rtl_Attribute:
						rtlValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case eaLnBrk_Attribute:
						eaLnBrkValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case fontAlgn_Attribute:
						fontAlgnValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextFontAlignType>(attr.Value, ST_TextFontAlignType.auto);
						break;
					case latinLnBrk_Attribute:
						latinLnBrkValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case hangingPunct_Attribute:
						hangingPunctValue = ST_OnOff.ParseBool(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Every value is optional and written only when non-null, in parameter order.
		/// </summary>
		public static void WritePPrElement(XmlPartManagerBase partManager, ST_TextMargin? marLValue = null, ST_TextMargin? marRValue = null, ST_TextIndentLevelType? lvlValue = null, ST_TextIndent? indentValue = null, ST_TextAlignType? algnValue = null, ST_Coordinate32? defTabSzValue = null, bool? rtlValue = null, bool? eaLnBrkValue = null, ST_TextFontAlignType? fontAlgnValue = null, bool? latinLnBrkValue = null, bool? hangingPunctValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(pPr, _NamespacePrefix);

			if (marLValue != null)
			{
			string marLAttributeValue = marLValue.Value.ToString();
			partManager.XmlWriteManager.WriteAttribute(marL_Attribute, marLAttributeValue);
			}
			if (marRValue != null)
			{
			string marRAttributeValue = marRValue.Value.ToString();
			partManager.XmlWriteManager.WriteAttribute(marR_Attribute, marRAttributeValue);
			}
			if (lvlValue != null)
			{
			string lvlAttributeValue = lvlValue.Value.ToString();
			partManager.XmlWriteManager.WriteAttribute(lvl_Attribute, lvlAttributeValue);
			}
			if (indentValue != null)
			{
			string indentAttributeValue = indentValue.Value.ToString();
			partManager.XmlWriteManager.WriteAttribute(indent_Attribute, indentAttributeValue);
			}
			if (algnValue != null)
			{
			string algnAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(algnValue.Value);
			partManager.XmlWriteManager.WriteAttribute(algn_Attribute, algnAttributeValue);
			}
			if (defTabSzValue != null)
			{
			string defTabSzAttributeValue = defTabSzValue.Value.ToString();
			partManager.XmlWriteManager.WriteAttribute(defTabSz_Attribute, defTabSzAttributeValue);
			}
			if (rtlValue != null)
			{
			string rtlAttributeValue = ST_OnOff.ToString(rtlValue.Value);
			partManager.XmlWriteManager.WriteAttribute(rtl_Attribute, rtlAttributeValue);
			}
			if (eaLnBrkValue != null)
			{
			string eaLnBrkAttributeValue = ST_OnOff.ToString(eaLnBrkValue.Value);
			partManager.XmlWriteManager.WriteAttribute(eaLnBrk_Attribute, eaLnBrkAttributeValue);
			}
			if (fontAlgnValue != null)
			{
			string fontAlgnAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(fontAlgnValue.Value);
			partManager.XmlWriteManager.WriteAttribute(fontAlgn_Attribute, fontAlgnAttributeValue);
			}
			if (latinLnBrkValue != null)
			{
			string latinLnBrkAttributeValue = ST_OnOff.ToString(latinLnBrkValue.Value);
			partManager.XmlWriteManager.WriteAttribute(latinLnBrk_Attribute, latinLnBrkAttributeValue);
			}
			if (hangingPunctValue != null)
			{
			string hangingPunctAttributeValue = ST_OnOff.ToString(hangingPunctValue.Value);
			partManager.XmlWriteManager.WriteAttribute(hangingPunct_Attribute, hangingPunctAttributeValue);
			}
		}

		/// <summary>
		/// A missing val gives black; present text is parsed with black as the second argument to
		/// ParseAttributeEnumValue.
		/// </summary>
		public static void ReadPrstClrElement(XmlPartManagerBase partManager, out ST_PresetColorVal valValue)
		{
			ST_PresetColorVal defaultValue = ST_PresetColorVal.black;

			string valAttributeValue = partManager.GetOnlyAttributeValue(val_Attribute);

			if (valAttributeValue == null)
				valValue = defaultValue;
			else
				valValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(valAttributeValue, defaultValue);
		}

		/// <summary>
		/// val is always written, black included.
		/// </summary>
		public static void WritePrstClrElement(XmlPartManagerBase partManager, ST_PresetColorVal valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(prstClr, _NamespacePrefix);

			string valAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(valValue);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valAttributeValue);
		}

		/// <summary>
		/// prstValue is set to line before the null check so the same variable serves as both the
		/// result for a missing prst and the second argument passed to ParseAttributeEnumValue.
		/// </summary>
		public static void ReadPrstGeomElement(XmlPartManagerBase partManager, out ST_ShapeType prstValue)
		{
			string prstAttributeValue = partManager.GetOnlyAttributeValue(prst_Attribute);

			// This schema declared it this way
			prstValue = ST_ShapeType.line;

			if (prstAttributeValue != null)
				prstValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(prstAttributeValue, prstValue);
		}

		/// <summary>
		/// prst is always written, line included.
		/// </summary>
		public static void WritePrstGeomElement(XmlPartManagerBase partManager, ST_ShapeType prstValue)
		{
			partManager.XmlWriteManager.WriteStartElement(prstGeom, _NamespacePrefix);

			string prstAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(prstValue);
			partManager.XmlWriteManager.WriteAttribute(prst_Attribute, prstAttributeValue);
		}

		/// <summary>
		/// red, redMod and redOff use the ST_Percentage helpers shared with green and blue.
		/// </summary>
		public static void ReadRedElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, red, out valValue);
		}

		public static void WriteRedElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, red, valValue);
		}

		public static void ReadRedModElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, redMod, out valValue);
		}

		public static void WriteRedModElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, redMod, valValue);
		}

		public static void ReadRedOffElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, redOff, out valValue);
		}

		public static void WriteRedOffElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, redOff, valValue);
		}

		[Conditional("DEBUG")]
		public static void ReadRElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteRElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(r, _NamespacePrefix);
		}

		/// <summary>
		/// Reads run properties. Every output starts null; with resolve true, missing dirty becomes
		/// true, err false, smtClean true and smtId 0 after the loop, which are the same values
		/// WriteRPrElement omits.
		/// </summary>
		public static void ReadRPrElement(XmlPartManagerBase partManager, out bool? kumimojiValue, out string langValue, out string altLangValue, out ST_TextFontSize? szValue, out bool? bValue, out bool? iValue, out ST_TextUnderlineType? uValue, out ST_TextStrikeType? strikeValue, out int? kernValue, out ST_TextCapsType? capValue, out ST_TextPoint? spcValue, out bool? normalizeHValue, out ST_Percentage? baselineValue, out bool? noProofValue, out bool? dirtyValue, out bool? errValue, out bool? smtCleanValue, out uint? smtIdValue, out string bmkValue, string elementName = NamespaceStrict + @"/rPr", bool resolve = true)
		{
			kumimojiValue = null;
			langValue = null;
			altLangValue = null;
			szValue = null;
			bValue = null;
			iValue = null;
			uValue = null;
			strikeValue = null;
			kernValue = null;
			capValue = null;
			spcValue = null;
			normalizeHValue = null;
			baselineValue = null;
			noProofValue = null;
			dirtyValue = null;
			errValue = null;
			smtCleanValue = null;
			smtIdValue = null;
			bmkValue = null;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case kumimoji_Attribute:
						kumimojiValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case lang_Attribute:
						langValue = attr.Value;
						break;
					case altLang_Attribute:
						altLangValue = attr.Value;
						break;
					case sz_Attribute:
						szValue = ST_TextFontSize.Parse(attr.Value);
						break;
					case b_Attribute:
						bValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case i_Attribute:
						iValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case u_Attribute:
						uValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextUnderlineType>(attr.Value, ST_TextUnderlineType.none);
						break;
					case strike_Attribute:
						strikeValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextStrikeType>(attr.Value, ST_TextStrikeType.noStrike);
						break;
					case kern_Attribute:
						kernValue = int.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case cap_Attribute:
						capValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextCapsType>(attr.Value, ST_TextCapsType.none);
						break;
					case spc_Attribute:
						spcValue = ST_TextPoint.Parse(attr.Value);
						break;
					case normalizeH_Attribute:
						normalizeHValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case baseline_Attribute:
						// baseline uses the document's conformance when parsing, unlike the other
						// numeric run attributes.
						baselineValue = ST_Percentage.Parse(attr.Value, partManager.DocumentManager.Conformance);
						break;
					case noProof_Attribute:
						noProofValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case dirty_Attribute:
						dirtyValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case err_Attribute:
						errValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case smtClean_Attribute:
						smtCleanValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case smtId_Attribute:
						// smtId uses uint.Parse in the invariant culture; negative text throws
						// OverflowException.
						smtIdValue = uint.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case bmk_Attribute:
						bmkValue = attr.Value;
						break;
				}
			}

			// Don't fill with defaults in read-forward scenario
			if (resolve)
			{
				// Apply defaults declared in the schema for any optional attributes that were not present
				if (dirtyValue == null)
					dirtyValue = true;
				// With resolve true, a missing err is set to false; with resolve false it stays
				// null.
				if (errValue == null)
					errValue = false;
				if (smtCleanValue == null)
					smtCleanValue = true;
				// With resolve true, a missing smtId becomes 0, which the writer then omits.
				if (smtIdValue == null)
					smtIdValue = 0;
			}
		}

		/// <summary>
		/// Writes run properties. Nullable values are written when non-null; dirty, err, smtClean
		/// and smtId default to true, false, true and 0 and are also skipped when equal to those
		/// defaults, so a run read with resolve true writes back without them.
		/// </summary>
		public static void WriteRPrElement(XmlPartManagerBase partManager, bool? kumimojiValue = null, string langValue = null, string altLangValue = null, ST_TextFontSize? szValue = null, bool? bValue = null, bool? iValue = null, ST_TextUnderlineType? uValue = null, ST_TextStrikeType? strikeValue = null, int? kernValue = null, ST_TextCapsType? capValue = null, ST_TextPoint? spcValue = null, bool? normalizeHValue = null, ST_Percentage? baselineValue = null, bool? noProofValue = null, bool? dirtyValue = true, bool? errValue = false, bool? smtCleanValue = true, uint? smtIdValue = 0, string bmkValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(rPr, _NamespacePrefix);

			if (kumimojiValue != null)
			{
				string kumimojiAttributeValue = ST_OnOff.ToString(kumimojiValue.Value);
			partManager.XmlWriteManager.WriteAttribute(kumimoji_Attribute, kumimojiAttributeValue);
			}
			// lang and altLang are passed to WriteAttribute whether or not they are null.
			string langAttributeValue = langValue;
			partManager.XmlWriteManager.WriteAttribute(lang_Attribute, langAttributeValue);
			string altLangAttributeValue = altLangValue;
			partManager.XmlWriteManager.WriteAttribute(altLang_Attribute, altLangAttributeValue);
			if (szValue != null)
			{
				ST_TextFontSize tempValue = szValue.Value;
				string szAttributeValue = tempValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(sz_Attribute, szAttributeValue);
			}
			if (bValue != null)
			{
			string bAttributeValue = ST_OnOff.ToString(bValue.Value);
			partManager.XmlWriteManager.WriteAttribute(b_Attribute, bAttributeValue);
			}
			if (iValue != null)
			{
			string iAttributeValue = ST_OnOff.ToString(iValue.Value);
			partManager.XmlWriteManager.WriteAttribute(i_Attribute, iAttributeValue);
			}
			if (uValue != null)
			{
			string uAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(uValue.Value);
			partManager.XmlWriteManager.WriteAttribute(u_Attribute, uAttributeValue);
			}
			if (strikeValue != null)
			{
			string strikeAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(strikeValue.Value);
			partManager.XmlWriteManager.WriteAttribute(strike_Attribute, strikeAttributeValue);
			}
			if (kernValue != null)
			{
				int tempValue = kernValue.Value;
				string kernAttributeValue = tempValue.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(kern_Attribute, kernAttributeValue);
			}
			if (capValue != null)
			{
			string capAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(capValue.Value);
			partManager.XmlWriteManager.WriteAttribute(cap_Attribute, capAttributeValue);
			}
			if (spcValue != null)
			{
				ST_TextPoint tempValue = spcValue.Value;
				string spcAttributeValue = tempValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(spc_Attribute, spcAttributeValue);
			}
			if (normalizeHValue != null)
			{
			string normalizeHAttributeValue = ST_OnOff.ToString(normalizeHValue.Value);
			partManager.XmlWriteManager.WriteAttribute(normalizeH_Attribute, normalizeHAttributeValue);
			}
			if (baselineValue != null)
			{
				ST_Percentage tempValue = baselineValue.Value;
				string baselineAttributeValue = tempValue.ToString(partManager.DocumentManager.Conformance);
			partManager.XmlWriteManager.WriteAttribute(baseline_Attribute, baselineAttributeValue);
			}
			if (noProofValue != null)
			{
			string noProofAttributeValue = ST_OnOff.ToString(noProofValue.Value);
			partManager.XmlWriteManager.WriteAttribute(noProof_Attribute, noProofAttributeValue);
			}
			// dirty is written only when it is non-null and false, for example false writes dirty
			// with ST_OnOff's text for false, while true and null write nothing.
			if (dirtyValue != null && dirtyValue != true)
			{
				string dirtyAttributeValue = ST_OnOff.ToString(dirtyValue.Value);
			partManager.XmlWriteManager.WriteAttribute(dirty_Attribute, dirtyAttributeValue);
			}
			if (errValue != null && errValue != false)
			{
				string errAttributeValue = ST_OnOff.ToString(errValue.Value);
			partManager.XmlWriteManager.WriteAttribute(err_Attribute, errAttributeValue);
			}
			if (smtCleanValue != null && smtCleanValue != true)
			{
				string smtCleanAttributeValue = ST_OnOff.ToString(smtCleanValue.Value);
			partManager.XmlWriteManager.WriteAttribute(smtClean_Attribute, smtCleanAttributeValue);
			}
			// smtId is written only for non-null values other than 0; for example 5 writes "5" in
			// the invariant culture.
			if (smtIdValue != null && smtIdValue != 0)
			{
				uint tempValue = smtIdValue.Value;
				string smtIdAttributeValue = tempValue.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(smtId_Attribute, smtIdAttributeValue);
			}
			// bmk is passed to WriteAttribute unconditionally, null included.
			string bmkAttributeValue = bmkValue;
			partManager.XmlWriteManager.WriteAttribute(bmk_Attribute, bmkAttributeValue);
		}
	
		/// <summary>
		/// sat, satMod and satOff use the ST_Percentage helpers like the other color component
		/// modifiers.
		/// </summary>
		public static void ReadSatElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, sat, out valValue);
		}

		public static void WriteSatElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, sat, valValue);
		}

		public static void ReadSatModElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, satMod, out valValue);
		}

		public static void WriteSatModElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, satMod, valValue);
		}

		public static void ReadSatOffElement(XmlPartManagerBase partManager, out ST_Percentage valValue)
		{
			ReadCT_PercentageElement(partManager, satOff, out valValue);
		}

		public static void WriteSatOffElement(XmlPartManagerBase partManager, ST_Percentage valValue)
		{
			WriteCT_PercentageElement(partManager, satOff, valValue);
		}

		/// <summary>
		/// A missing val gives bg1; present text is parsed with bg1 as the second argument to
		/// ParseAttributeEnumValue.
		/// </summary>
		public static void ReadSchemeClrElement(XmlPartManagerBase partManager, out ST_SchemeColorVal valValue)
		{
			// This schema declared it this way
			const ST_SchemeColorVal defaultValue = ST_SchemeColorVal.bg1;

			string valAttributeValue = partManager.GetOnlyAttributeValue(val_Attribute);

			if (valAttributeValue == null)
				valValue = defaultValue;
			else
				valValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(valAttributeValue, defaultValue);
		}

		/// <summary>
		/// val is always written, bg1 included.
		/// </summary>
		public static void WriteSchemeClrElement(XmlPartManagerBase partManager, ST_SchemeColorVal valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(schemeClr, _NamespacePrefix);

			string valAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(valValue);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valAttributeValue);
		}

		/// <summary>
		/// shade uses the positive fixed percentage helpers shared with alpha and tint.
		/// </summary>
		public static void ReadShadeElement(XmlPartManagerBase partManager, out ST_PositiveFixedPercentage valValue)
		{
			ReadCT_PositiveFixedPercentageElement(partManager, shade, out valValue);
		}

		public static void WriteShadeElement(XmlPartManagerBase partManager, ST_PositiveFixedPercentage valValue)
		{
			WriteCT_PositiveFixedPercentageElement(partManager, shade, valValue);
		}

		[Conditional("DEBUG")]
		public static void ReadSolidFillElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens solidFill with no attributes; the color child is written by the caller.
		/// </summary>
		public static void WriteSolidFillElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(solidFill, _NamespacePrefix);
		}

		/// <summary>
		/// Eleven shape lock flags starting false; noTextEdit takes the place of picLocks' noCrop.
		/// </summary>
		public static void ReadSpLocksElement(XmlPartManagerBase partManager, out bool noGrpValue, out bool noSelectValue, out bool noRotValue, out bool noChangeAspectValue, out bool noMoveValue, out bool noResizeValue, out bool noEditPointsValue, out bool noAdjustHandlesValue, out bool noChangeArrowheadsValue, out bool noChangeShapeTypeValue, out bool noTextEditValue)
		{
			noGrpValue = false;
			noSelectValue = false;
			noRotValue = false;
			noChangeAspectValue = false;
			noMoveValue = false;
			noResizeValue = false;
			noEditPointsValue = false;
			noAdjustHandlesValue = false;
			noChangeArrowheadsValue = false;
			noChangeShapeTypeValue = false;
			noTextEditValue = false;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case noGrp_Attribute:
						noGrpValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noSelect_Attribute:
						noSelectValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noRot_Attribute:
						noRotValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noChangeAspect_Attribute:
						noChangeAspectValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noMove_Attribute:
						noMoveValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noResize_Attribute:
						noResizeValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noEditPoints_Attribute:
						noEditPointsValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noAdjustHandles_Attribute:
						noAdjustHandlesValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noChangeArrowheads_Attribute:
						noChangeArrowheadsValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noChangeShapeType_Attribute:
						noChangeShapeTypeValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case noTextEdit_Attribute:
						noTextEditValue = ST_OnOff.ParseBool(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Each flag is written only when true, in parameter order.
		/// </summary>
		public static void WriteSpLocksElement(XmlPartManagerBase partManager, bool noGrpValue = false, bool noSelectValue = false, bool noRotValue = false, bool noChangeAspectValue = false, bool noMoveValue = false, bool noResizeValue = false, bool noEditPointsValue = false, bool noAdjustHandlesValue = false, bool noChangeArrowheadsValue = false, bool noChangeShapeTypeValue = false, bool noTextEditValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(spLocks, _NamespacePrefix);

			if (noGrpValue)
			{
			string noGrpAttributeValue = ST_OnOff.ToString(noGrpValue);
			partManager.XmlWriteManager.WriteAttribute(noGrp_Attribute, noGrpAttributeValue);
			}
			if (noSelectValue)
			{
			string noSelectAttributeValue = ST_OnOff.ToString(noSelectValue);
			partManager.XmlWriteManager.WriteAttribute(noSelect_Attribute, noSelectAttributeValue);
			}
			if (noRotValue)
			{
			string noRotAttributeValue = ST_OnOff.ToString(noRotValue);
			partManager.XmlWriteManager.WriteAttribute(noRot_Attribute, noRotAttributeValue);
			}
			if (noChangeAspectValue)
			{
			string noChangeAspectAttributeValue = ST_OnOff.ToString(noChangeAspectValue);
			partManager.XmlWriteManager.WriteAttribute(noChangeAspect_Attribute, noChangeAspectAttributeValue);
			}
			if (noMoveValue)
			{
			string noMoveAttributeValue = ST_OnOff.ToString(noMoveValue);
			partManager.XmlWriteManager.WriteAttribute(noMove_Attribute, noMoveAttributeValue);
			}
			if (noResizeValue)
			{
			string noResizeAttributeValue = ST_OnOff.ToString(noResizeValue);
			partManager.XmlWriteManager.WriteAttribute(noResize_Attribute, noResizeAttributeValue);
			}
			if (noEditPointsValue)
			{
			string noEditPointsAttributeValue = ST_OnOff.ToString(noEditPointsValue);
			partManager.XmlWriteManager.WriteAttribute(noEditPoints_Attribute, noEditPointsAttributeValue);
			}
			if (noAdjustHandlesValue)
			{
			string noAdjustHandlesAttributeValue = ST_OnOff.ToString(noAdjustHandlesValue);
			partManager.XmlWriteManager.WriteAttribute(noAdjustHandles_Attribute, noAdjustHandlesAttributeValue);
			}
			if (noChangeArrowheadsValue)
			{
			string noChangeArrowheadsAttributeValue = ST_OnOff.ToString(noChangeArrowheadsValue);
			partManager.XmlWriteManager.WriteAttribute(noChangeArrowheads_Attribute, noChangeArrowheadsAttributeValue);
			}
			if (noChangeShapeTypeValue)
			{
			string noChangeShapeTypeAttributeValue = ST_OnOff.ToString(noChangeShapeTypeValue);
			partManager.XmlWriteManager.WriteAttribute(noChangeShapeType_Attribute, noChangeShapeTypeAttributeValue);
			}
			if (noTextEditValue)
			{
			string noTextEditAttributeValue = ST_OnOff.ToString(noTextEditValue);
			partManager.XmlWriteManager.WriteAttribute(noTextEdit_Attribute, noTextEditAttributeValue);
			}
		}

		/// <summary>
		/// srcRect shares the relative rectangle helpers with fillRect.
		/// </summary>
		public static void ReadSrcRectElement(XmlPartManagerBase partManager, out ST_Percentage lValue, out ST_Percentage tValue, out ST_Percentage rValue, out ST_Percentage bValue)
		{
			ReadCT_RelativeRectElement(partManager, srcRect, out lValue, out tValue, out rValue, out bValue);
		}

		public static void WriteSrcRectElement(XmlPartManagerBase partManager, ST_Percentage lValue, ST_Percentage tValue, ST_Percentage rValue, ST_Percentage bValue)
		{
			WriteCT_RelativeRectElement(partManager, srcRect, lValue, tValue, rValue, bValue);
		}

		/// <summary>
		/// A missing val gives ST_HexColorRGB.Empty; present text is parsed by
		/// ST_HexColorRGB.Parse.
		/// </summary>
		public static void ReadSrgbClrElement(XmlPartManagerBase partManager, out ST_HexColorRGB valValue)
		{
			string valAttributeValue = partManager.GetOnlyAttributeValue(val_Attribute);

			if (valAttributeValue == null)
				valValue = ST_HexColorRGB.Empty;
			else
				valValue = ST_HexColorRGB.Parse(valAttributeValue);
		}

		/// <summary>
		/// val is always written using the color's ToString, whatever the value.
		/// </summary>
		public static void WriteSrgbClrElement(XmlPartManagerBase partManager, ST_HexColorRGB valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(srgbClr, _NamespacePrefix);

			string valAttributeValue = valValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valAttributeValue);
		}

		[Conditional("DEBUG")]
		public static void ReadStretchElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteStretchElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(stretch, _NamespacePrefix);
		}

		/// <summary>
		/// val starts at activeBorder and lastClr at ST_HexColorRGB.Empty; present attributes
		/// overwrite them.
		/// </summary>
		public static void ReadSysClrElement(XmlPartManagerBase partManager, out ST_SystemColorVal valValue, out ST_HexColorRGB lastClrValue)
		{
			valValue = ST_SystemColorVal.activeBorder;
			lastClrValue = ST_HexColorRGB.Empty;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case val_Attribute:
						// The current value of valValue, activeBorder, is passed as the second
						// argument to ParseAttributeEnumValue.
						valValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attr.Value, valValue);
						break;
					case lastClr_Attribute:
						lastClrValue = ST_HexColorRGB.Parse(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Writes val and lastClr unconditionally; lastClr is written through its ToString even
		/// when it is Empty.
		/// </summary>
		public static void WriteSysClrElement(XmlPartManagerBase partManager, ST_SystemColorVal valValue, ST_HexColorRGB lastClrValue)
		{
			partManager.XmlWriteManager.WriteStartElement(sysClr, _NamespacePrefix);

			string valAttributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(valValue);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valAttributeValue);
			string lastClrAttributeValue = lastClrValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(lastClr_Attribute, lastClrAttributeValue);
		}

		/// <summary>
		/// tailEnd uses the same line-end helpers as headEnd.
		/// </summary>
		public static void ReadTailEndElement(XmlPartManagerBase partManager, out ST_LineEndType? typeValue, out ST_LineEndWidth? wValue, out ST_LineEndLength? lenValue)
		{
			ReadCT_LineEndPropertiesElement(partManager, tailEnd, out typeValue, out wValue, out lenValue);
		}

		public static void WriteTailEndElement(XmlPartManagerBase partManager, ST_LineEndType? typeValue, ST_LineEndWidth? wValue, ST_LineEndLength? lenValue)
		{
			WriteCT_LineEndPropertiesElement(partManager, tailEnd, typeValue, wValue, lenValue);
		}

		/// <summary>
		/// The text content is read by the shared string-element helper with
		/// PreserveSpaceMode.HonorBoth rather than through attributes.
		/// </summary>
		public static void ReadTElement(XmlPartManagerBase partManager, out string value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, t, PreserveSpaceMode.HonorBoth);
		}

		/// <summary>
		/// Writes the whole text element, content included, through the shared helper with the same
		/// HonorBoth mode used for reading.
		/// </summary>
		public static void WriteTElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, t, _NamespacePrefix, value, null, PreserveSpaceMode.HonorBoth);
		}

		/// <summary>
		/// name is returned as GetOnlyAttributeValue gives it, with no default applied.
		/// </summary>
		public static void ReadThemeElement(XmlPartManagerBase partManager, out string nameValue)
		{
			nameValue = partManager.GetOnlyAttributeValue(name_Attribute);
		}

		public static void WriteThemeElement(XmlPartManagerBase partManager, string nameValue)
		{
			partManager.XmlWriteManager.WriteStartElement(theme, _NamespacePrefix);

			string nameAttributeValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, nameAttributeValue);

			// The namespace declaration for IGOfficeExtensions.Instance is written after the name
			// attribute, while the theme start tag is still open, so it lands on the theme element
			// itself.
			partManager.XmlWriteManager.WriteNamespaceDeclaration(IGOfficeExtensions.Instance, true);
		}

		[Conditional("DEBUG")]
		public static void ReadThemeElementsElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteThemeElementsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(themeElements, _NamespacePrefix);
		}

		[Conditional("DEBUG")]
		public static void ReadThemeManagerElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteThemeManagerElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(themeManager, _NamespacePrefix);
		}

		/// <summary>
		/// tint uses the positive fixed percentage helpers shared with alpha and shade.
		/// </summary>
		public static void ReadTintElement(XmlPartManagerBase partManager, out ST_PositiveFixedPercentage valValue)
		{
			ReadCT_PositiveFixedPercentageElement(partManager, tint, out valValue);
		}

		public static void WriteTintElement(XmlPartManagerBase partManager, ST_PositiveFixedPercentage valValue)
		{
			WriteCT_PositiveFixedPercentageElement(partManager, tint, valValue);
		}

		/// <summary>
		/// Reads the transform's attributes; rot starts at zero degrees and both flips start false,
		/// with present attributes overwriting them. Offset and extent are children read separately
		/// through ReadOffElement and ReadExtElement.
		/// </summary>
		public static void ReadXfrmElement(XmlPartManagerBase partManager, out ST_Angle rotValue, out bool flipHValue, out bool flipVValue)
		{
			rotValue = ST_Angle.FromDegrees(0);
			flipHValue = false;
			flipVValue = false;

			// Iterate through all the attributes of this element
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case rot_Attribute:
						rotValue = ST_Angle.Parse(attr.Value);
						break;
					case flipH_Attribute:
						flipHValue = ST_OnOff.ParseBool(attr.Value);
						break;
					case flipV_Attribute:
						flipVValue = ST_OnOff.ParseBool(attr.Value);
						break;
				}
			}
		}

		/// <summary>
		/// rot defaults to default(ST_Angle) and both flips to false; each is written only when it
		/// differs from the reader's starting value.
		/// </summary>
		public static void WriteXfrmElement(XmlPartManagerBase partManager, ST_Angle rotValue = default, bool flipHValue = false, bool flipVValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(xfrm, _NamespacePrefix);

			// The rotation is compared by degrees, so an angle of zero degrees is omitted and
			// reads back as zero through the reader's default.
			if (rotValue.ToDegrees() != 0)
			{
				string rotAttributeValue = rotValue.ToString();
			partManager.XmlWriteManager.WriteAttribute(rot_Attribute, rotAttributeValue);
			}
			if (flipHValue)
			{
			string flipHAttributeValue = ST_OnOff.ToString(flipHValue);
			partManager.XmlWriteManager.WriteAttribute(flipH_Attribute, flipHAttributeValue);
			}
			if (flipVValue)
			{
			string flipVAttributeValue = ST_OnOff.ToString(flipVValue);
			partManager.XmlWriteManager.WriteAttribute(flipV_Attribute, flipVAttributeValue);
			}
		}

	#endregion // CT (Elements)
	#endregion // Methods
	

	#region Instance

	   /// <summary>
	   /// The single instance of the class, created once when the type is initialized and shared by
	   /// every caller.
	   /// </summary>
	   public static readonly DrawingMLMain Instance = new DrawingMLMain();

	   #endregion // Instance

	}
}
