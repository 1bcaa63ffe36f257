/*
 * Maps the elements of the urn:schemas-microsoft-com:office:excel namespace, written with the
 * prefix x, to typed read and write helpers that XML part managers call. Each element is named by
 * a constant made of the namespace URI, a slash and the local name, and that full name is what the
 * helpers receive. Boolean elements go through one private pair of helpers built on
 * ST_TrueFalseBlank, while string and int elements go through helpers inherited from the base
 * class. CF and ClientData handle their enum values directly, and ClientData carries its value in
 * an ObjectType attribute rather than in element text. The class exposes one shared instance, but
 * its helpers are static and take the part manager as their first argument.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// Namespace definition for the Excel namespace; its constructor is private, so the Instance
	/// field at the end of the class is the only object of this type.
	/// </summary>
	internal sealed class ExcelNamespace : XmlNamespaceDefinitionBase
	{
		/// <summary>
		/// Returns the same URI whatever conformance class is passed in, so this namespace does not
		/// vary with conformance.
		/// </summary>
		public override string GetNamespaceUri( ST_ConformanceClass conformance )
		{
			return ExcelNamespace.Namespace;
		}

		/// <summary>
		/// Exposes the prefix x, the same constant every Write method here passes as the default
		/// prefix for the element it opens.
		/// </summary>
		public override string NamespacePrefix { get { return ExcelNamespace._NamespacePrefix; } }

		#region PrivateInstance

		/// <summary>
		/// Private so that no code outside the class can create a second instance beside Instance.
		/// </summary>
		private ExcelNamespace() { }

		#endregion // PrivateInstance

		#region Constants

		#region Namespace

		/// <summary>
		/// Base URI for every element constant below; each of them starts with this exact text, so
		/// a change here has to be repeated in all of them.
		/// </summary>
		private const string Namespace = @"urn:schemas-microsoft-com:office:excel";

		#endregion // Namespace

		// referred to as naming the prefix for this namesapce
		private const string _NamespacePrefix = @"x";

		// expression pointing to the local xml element

		#region Anchor

		public const string
			Anchor = @"urn:schemas-microsoft-com:office:excel/Anchor";

		#endregion // Anchor

		#region AutoFill

		/// <summary>
		/// Like Anchor above, the name is the namespace URI plus a slash and the local name, the
		/// full form the Read and Write helpers receive as the element name.
		/// </summary>
		public const string
			AutoFill = @"urn:schemas-microsoft-com:office:excel/AutoFill";

		#endregion // AutoFill

		#region AutoLine

		public const string
			AutoLine = @"urn:schemas-microsoft-com:office:excel/AutoLine";

		#endregion // AutoLine

		#region AutoPict

		public const string
			AutoPict = @"urn:schemas-microsoft-com:office:excel/AutoPict";

		#endregion // AutoPict

		#region AutoScale

		public const string
			AutoScale = @"urn:schemas-microsoft-com:office:excel/AutoScale";

		#endregion // AutoScale

		#region Camera

		public const string
			Camera = @"urn:schemas-microsoft-com:office:excel/Camera";

		#endregion // Camera

		#region Cancel

		public const string
			Cancel = @"urn:schemas-microsoft-com:office:excel/Cancel";

		#endregion // Cancel

		#region CF

		/// <summary>
		/// Unlike most elements here, CF is read and written as an ST_CF enum value rather than as
		/// a bool, int or plain string.
		/// </summary>
		public const string
			CF = @"urn:schemas-microsoft-com:office:excel/CF";

		#endregion // CF

		#region Checked

		/// <summary>
		/// Checked is handled as an int, not as a boolean, even though its name suggests a flag.
		/// </summary>
		public const string
			Checked = @"urn:schemas-microsoft-com:office:excel/Checked";

		#endregion // Checked

		#region ClientData

		/// <summary>
		/// ClientData carries its data in the ObjectType attribute, not in element text.
		/// </summary>
		public const string
			ClientData = @"urn:schemas-microsoft-com:office:excel/ClientData";

		#endregion // ClientData

		#region ColHidden

		/// <summary>
		/// ColHidden and RowHidden are boolean elements handled by the shared true/false helpers.
		/// </summary>
		public const string
			ColHidden = @"urn:schemas-microsoft-com:office:excel/ColHidden";

		#endregion // ColHidden

		#region Colored

		public const string
			Colored = @"urn:schemas-microsoft-com:office:excel/Colored";

		#endregion // Colored

		#region Column

		/// <summary>
		/// Column and Row are int elements, read with true as the helper's third argument.
		/// </summary>
		public const string
			Column = @"urn:schemas-microsoft-com:office:excel/Column";

		#endregion // Column

		#region DDE

		public const string
			DDE = @"urn:schemas-microsoft-com:office:excel/DDE";

		#endregion // DDE

		#region Default

		public const string
			Default = @"urn:schemas-microsoft-com:office:excel/Default";

		#endregion // Default

		#region DefaultSize

		public const string
			DefaultSize = @"urn:schemas-microsoft-com:office:excel/DefaultSize";

		#endregion // DefaultSize

		#region Disabled

		public const string
			Disabled = @"urn:schemas-microsoft-com:office:excel/Disabled";

		#endregion // Disabled

		#region Dismiss

		public const string
			Dismiss = @"urn:schemas-microsoft-com:office:excel/Dismiss";

		#endregion // Dismiss

		#region DropLines

		public const string
			DropLines = @"urn:schemas-microsoft-com:office:excel/DropLines";

		#endregion // DropLines

		#region DropStyle

		public const string
			DropStyle = @"urn:schemas-microsoft-com:office:excel/DropStyle";

		#endregion // DropStyle

		#region Dx

		/// <summary>
		/// Dx is an int element, read with false as the helper's third argument.
		/// </summary>
		public const string
			Dx = @"urn:schemas-microsoft-com:office:excel/Dx";

		#endregion // Dx

		#region FirstButton

		public const string
			FirstButton = @"urn:schemas-microsoft-com:office:excel/FirstButton";

		#endregion // FirstButton

		#region FmlaLink

		/// <summary>
		/// FmlaLink, FmlaMacro and FmlaRange are string elements, passed through as text without
		/// interpretation here.
		/// </summary>
		public const string
			FmlaLink = @"urn:schemas-microsoft-com:office:excel/FmlaLink";

		#endregion // FmlaLink

		#region FmlaMacro

		public const string
			FmlaMacro = @"urn:schemas-microsoft-com:office:excel/FmlaMacro";

		#endregion // FmlaMacro

		#region FmlaRange

		public const string
			FmlaRange = @"urn:schemas-microsoft-com:office:excel/FmlaRange";

		#endregion // FmlaRange

		#region Help

		public const string
			Help = @"urn:schemas-microsoft-com:office:excel/Help";

		#endregion // Help

		#region Horiz

		public const string
			Horiz = @"urn:schemas-microsoft-com:office:excel/Horiz";

		#endregion // Horiz

		#region Inc

		public const string
			Inc = @"urn:schemas-microsoft-com:office:excel/Inc";

		#endregion // Inc

		#region JustLastX

		public const string
			JustLastX = @"urn:schemas-microsoft-com:office:excel/JustLastX";

		#endregion // JustLastX

		#region LCT

		/// <summary>
		/// LCT is a string element, handled like Anchor.
		/// </summary>
		public const string
			LCT = @"urn:schemas-microsoft-com:office:excel/LCT";

		#endregion // LCT

		#region LockText

		public const string
			LockText = @"urn:schemas-microsoft-com:office:excel/LockText";

		#endregion // LockText

		#region Locked

		public const string
			Locked = @"urn:schemas-microsoft-com:office:excel/Locked";

		#endregion // Locked

		#region Min

		public const string
			Min = @"urn:schemas-microsoft-com:office:excel/Min";

		#endregion // Min

		#region MapOCX

		public const string
			MapOCX = @"urn:schemas-microsoft-com:office:excel/MapOCX";

		#endregion // MapOCX

		#region Max

		public const string
			Max = @"urn:schemas-microsoft-com:office:excel/Max";

		#endregion // Max

		#region MoveWithCells

		public const string
			MoveWithCells = @"urn:schemas-microsoft-com:office:excel/MoveWithCells";

		#endregion // MoveWithCells

		#region MultiLine

		public const string
			MultiLine = @"urn:schemas-microsoft-com:office:excel/MultiLine";

		#endregion // MultiLine

		#region NoThreeD

		public const string
			NoThreeD = @"urn:schemas-microsoft-com:office:excel/NoThreeD";

		#endregion // NoThreeD

		#region NoThreeD2

		public const string
			NoThreeD2 = @"urn:schemas-microsoft-com:office:excel/NoThreeD2";

		#endregion // NoThreeD2

		#region Page

		/// <summary>
		/// Page is an int element, read with false as the third argument.
		/// </summary>
		public const string
			Page = @"urn:schemas-microsoft-com:office:excel/Page";

		#endregion // Page

		#region PrintObject

		public const string
			PrintObject = @"urn:schemas-microsoft-com:office:excel/PrintObject";

		#endregion // PrintObject

		#region RecalcAlways

		public const string
			RecalcAlways = @"urn:schemas-microsoft-com:office:excel/RecalcAlways";

		#endregion // RecalcAlways

		#region Row

		public const string
			Row = @"urn:schemas-microsoft-com:office:excel/Row";

		#endregion // Row

		#region RowHidden

		public const string
			RowHidden = @"urn:schemas-microsoft-com:office:excel/RowHidden";

		#endregion // RowHidden

		#region SecretEdit

		public const string
			SecretEdit = @"urn:schemas-microsoft-com:office:excel/SecretEdit";

		#endregion // SecretEdit

		#region Sel

		/// <summary>
		/// Sel is an int element, while SelType below is a string element.
		/// </summary>
		public const string
			Sel = @"urn:schemas-microsoft-com:office:excel/Sel";

		#endregion // Sel

		#region SelType

		public const string
			SelType = @"urn:schemas-microsoft-com:office:excel/SelType";

		#endregion // SelType

		#region SizeWithCells

		public const string
			SizeWithCells = @"urn:schemas-microsoft-com:office:excel/SizeWithCells";

		#endregion // SizeWithCells

		#region TextHAlign

		public const string
			TextHAlign = @"urn:schemas-microsoft-com:office:excel/TextHAlign";

		#endregion // TextHAlign

		#region TextVAlign

		public const string
			TextVAlign = @"urn:schemas-microsoft-com:office:excel/TextVAlign";

		#endregion // TextVAlign

		#region UIObj

		public const string
			UIObj = @"urn:schemas-microsoft-com:office:excel/UIObj";

		#endregion // UIObj

		#region VScroll

		public const string
			VScroll = @"urn:schemas-microsoft-com:office:excel/VScroll";

		#endregion // VScroll

		#region Val

		public const string
			Val = @"urn:schemas-microsoft-com:office:excel/Val";

		#endregion // Val

		#region ValidIds

		public const string
			ValidIds = @"urn:schemas-microsoft-com:office:excel/ValidIds";

		#endregion // ValidIds

		#region Visible

		public const string
			Visible = @"urn:schemas-microsoft-com:office:excel/Visible";

		#endregion // Visible

		#region Attributes

		/// <summary>
		/// Unqualified attribute name: the ObjectType attribute is looked up and written by this
		/// bare name, with no namespace URI or prefix passed.
		/// </summary>
		private const string ObjectType_Attribute = @"ObjectType";

		#endregion Attributes

		#endregion // Constants

		#region Methods

		#region Public Methods

		#region ReadAnchorElement

		/// <summary>
		/// Hands back, through the out parameter, the string the inherited helper reads for the
		/// element's full namespaced name; no prefix is needed to read.
		/// </summary>
		public static void ReadAnchorElement( XmlPartManagerBase partManager, out string value )
		{
			// The result is whatever ReadXmlStringElement returns; no trimming or validation
			// happens here.
			value = ReadXmlStringElement( partManager, Anchor );
		}
		#endregion // ReadAnchorElement

		#region WriteAnchorElement

		/// <summary>
		/// String elements are written through the inherited helper with the x prefix; DropStyle,
		/// the Fmla elements, LCT, SelType and the two text alignments follow the same form.
		/// </summary>
		public static void WriteAnchorElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, Anchor, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteAnchorElement

		#region ReadAutoFillElement

		/// <summary>
		/// Takes the value from the read manager's current element, so the reader must already be
		/// positioned on the AutoFill element when this is called.
		/// </summary>
		public static void ReadAutoFillElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, AutoFill, out value );
		}
		#endregion // ReadAutoFillElement

		#region WriteAutoFillElement

		/// <summary>
		/// Opens AutoFill under x and writes its true/false text, or leaves it with no text when
		/// ST_TrueFalseBlank gives none for the value.
		/// </summary>
		public static void WriteAutoFillElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, AutoFill, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteAutoFillElement

		#region ReadAutoLineElement

		/// <summary>
		/// Like AutoFill, the value comes from the element the reader currently stands on, parsed
		/// by ST_TrueFalseBlank.ParseBool.
		/// </summary>
		public static void ReadAutoLineElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, AutoLine, out value );
		}
		#endregion // ReadAutoLineElement

		#region WriteAutoLineElement

		/// <summary>
		/// Opens AutoLine under x; its text is whatever ST_TrueFalseBlank.ToString returns for the
		/// value.
		/// </summary>
		public static void WriteAutoLineElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, AutoLine, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteAutoLineElement

		#region ReadAutoPictElement

		/// <summary>
		/// Reads AutoPict from the text of the current element through the shared boolean reader.
		/// </summary>
		public static void ReadAutoPictElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, AutoPict, out value );
		}
		#endregion // ReadAutoPictElement

		#region WriteAutoPictElement

		/// <summary>
		/// Writes AutoPict through the shared boolean writer, which always opens the element even
		/// when no text follows.
		/// </summary>
		public static void WriteAutoPictElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, AutoPict, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteAutoPictElement

		#region ReadAutoScaleElement

		/// <summary>
		/// Parses AutoScale from the current element's text; the reader's position decides which
		/// element is read.
		/// </summary>
		public static void ReadAutoScaleElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, AutoScale, out value );
		}
		#endregion // ReadAutoScaleElement

		#region WriteAutoScaleElement

		/// <summary>
		/// Writes AutoScale under x, with text only when the value converts to a non-empty string.
		/// </summary>
		public static void WriteAutoScaleElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, AutoScale, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteAutoScaleElement

		#region ReadCameraElement

		/// <summary>
		/// Reads Camera as a boolean from the current element value.
		/// </summary>
		public static void ReadCameraElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, Camera, out value );
		}
		#endregion // ReadCameraElement

		#region WriteCameraElement

		/// <summary>
		/// Opens Camera under x and writes its boolean text when there is some.
		/// </summary>
		public static void WriteCameraElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, Camera, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteCameraElement

		#region ReadCancelElement

		/// <summary>
		/// Reads Cancel through ParseBool on the current element value.
		/// </summary>
		public static void ReadCancelElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, Cancel, out value );
		}
		#endregion // ReadCancelElement

		#region WriteCancelElement

		/// <summary>
		/// Writes Cancel through the shared boolean writer with the x prefix.
		/// </summary>
		public static void WriteCancelElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, Cancel, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteCancelElement

		#region ReadCFElement

		/// <summary>
		/// Reads CF straight from the current element's text instead of through an inherited
		/// element helper.
		/// </summary>
		public static void ReadCFElement( XmlPartManagerBase partManager, out ST_CF value )
		{
			// ST_CF.PictOld goes in the second argument of ParseAttributeEnumValue, the same slot
			// ReadClientDataElement fills with its default Button.
			value = ParseAttributeEnumValue( partManager.XmlReadManager.CurrentElementValue, ST_CF.PictOld );
		}
		#endregion // ReadCFElement

		#region WriteCFElement

		/// <summary>
		/// Writes CF as an enum string under the x prefix rather than as a true/false value.
		/// </summary>
		public static void WriteCFElement( XmlPartManagerBase partManager, ST_CF value )
		{
			// Opens CF under x before its text is written, so the text lands inside this element.
			partManager.XmlWriteManager.WriteStartElement( CF, ExcelNamespace._NamespacePrefix );
			// No end element is written here; after this call the element is left open with its
			// text.
			partManager.XmlWriteManager.WriteValue( GetEnumAttributeString( value ) );
		}
		#endregion // WriteCFElement

		#region ReadCheckedElement

		/// <summary>
		/// Reads Checked as an int; Checked, Column and Row pass true as the third argument, every
		/// other int element here passes false.
		/// </summary>
		public static void ReadCheckedElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, Checked, true );
		}
		#endregion // ReadCheckedElement

		#region WriteCheckedElement

		/// <summary>
		/// Writes Checked through the inherited int helper under x; the value is passed as given,
		/// with no range check in this method.
		/// </summary>
		public static void WriteCheckedElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, Checked, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteCheckedElement

		#region ReadClientDataElement

		/// <summary>
		/// Produces the ClientData object type from its ObjectType attribute, not from element
		/// text.
		/// </summary>
		public static void ReadClientDataElement( XmlPartManagerBase partManager, out ST_ObjectType ObjectTypeValue )
		{
			// Button is the result whenever the ObjectType attribute is absent.
			ObjectTypeValue = ST_ObjectType.Button;

			// Looks only at the ObjectType attribute, by its unqualified name.
			string ObjectTypeText = partManager.GetOnlyAttributeValue( ObjectType_Attribute );
			// A missing attribute yields null and keeps Button; any other string, empty included,
			// goes to the parser with Button passed as its second argument.
			if ( null != ObjectTypeText )
			{
				ObjectTypeValue = ParseAttributeEnumValue( ObjectTypeText, ObjectTypeValue );
			}
		}
		#endregion // ReadClientDataElement

		#region WriteClientDataElement

		/// <summary>
		/// Writes ClientData with its object type as an attribute; no element text is written here.
		/// </summary>
		public static void WriteClientDataElement( XmlPartManagerBase partManager, ST_ObjectType ObjectTypeValue )
		{
			// Opens ClientData under x so that the attribute below is attached to it.
			partManager.XmlWriteManager.WriteStartElement( ClientData, ExcelNamespace._NamespacePrefix );

			// Converts the enum to the same attribute string form that ParseAttributeEnumValue
			// reads back.
			string ObjectTypeString = GetEnumAttributeString( ObjectTypeValue );
			// The attribute is written straight after the start element, before any child content,
			// since an XML writer only accepts attributes on an element that has no content yet.
			partManager.XmlWriteManager.WriteAttribute( ObjectType_Attribute, ObjectTypeString );

		}
		#endregion // WriteClientDataElement

		#region ReadColHiddenElement

		/// <summary>
		/// Reads ColHidden from the current element through the shared boolean reader.
		/// </summary>
		public static void ReadColHiddenElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, ColHidden, out value );
		}
		#endregion // ReadColHiddenElement

		#region WriteColHiddenElement

		/// <summary>
		/// Writes ColHidden under x, leaving the element with no text when the value converts to
		/// null or empty.
		/// </summary>
		public static void WriteColHiddenElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, ColHidden, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteColHiddenElement

		#region ReadColoredElement

		/// <summary>
		/// Reads Colored through ParseBool on the current element value.
		/// </summary>
		public static void ReadColoredElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, Colored, out value );
		}
		#endregion // ReadColoredElement

		#region WriteColoredElement

		/// <summary>
		/// Writes Colored through the shared boolean writer with the x prefix.
		/// </summary>
		public static void WriteColoredElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, Colored, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteColoredElement

		#region ReadColumnElement

		/// <summary>
		/// Reads Column as an int with true as the third argument, like Checked and Row.
		/// </summary>
		public static void ReadColumnElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, Column, true );
		}
		#endregion // ReadColumnElement

		#region WriteColumnElement

		/// <summary>
		/// Writes Column through the inherited int helper under x.
		/// </summary>
		public static void WriteColumnElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, Column, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteColumnElement

		#region ReadDDEElement

		/// <summary>
		/// Reads DDE as a boolean from the current element.
		/// </summary>
		public static void ReadDDEElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, DDE, out value );
		}
		#endregion // ReadDDEElement

		#region WriteDDEElement

		/// <summary>
		/// Writes DDE under x through the shared boolean writer.
		/// </summary>
		public static void WriteDDEElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, DDE, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteDDEElement

		#region ReadDefaultElement

		/// <summary>
		/// Reads Default through the shared boolean reader; the reader must be on the Default
		/// element.
		/// </summary>
		public static void ReadDefaultElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, Default, out value );
		}
		#endregion // ReadDefaultElement

		#region WriteDefaultElement

		/// <summary>
		/// Writes Default under x, with text only when ST_TrueFalseBlank yields some.
		/// </summary>
		public static void WriteDefaultElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, Default, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteDefaultElement

		#region ReadDefaultSizeElement

		/// <summary>
		/// Reads DefaultSize from the current element's text.
		/// </summary>
		public static void ReadDefaultSizeElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, DefaultSize, out value );
		}
		#endregion // ReadDefaultSizeElement

		#region WriteDefaultSizeElement

		/// <summary>
		/// Writes DefaultSize through the shared boolean writer.
		/// </summary>
		public static void WriteDefaultSizeElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, DefaultSize, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteDefaultSizeElement

		#region ReadDisabledElement

		/// <summary>
		/// Reads Disabled through ParseBool on the current element value.
		/// </summary>
		public static void ReadDisabledElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, Disabled, out value );
		}
		#endregion // ReadDisabledElement

		#region WriteDisabledElement

		/// <summary>
		/// Writes Disabled under x with its true/false text.
		/// </summary>
		public static void WriteDisabledElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, Disabled, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteDisabledElement

		#region ReadDismissElement

		/// <summary>
		/// Reads Dismiss from the current element through the shared boolean reader.
		/// </summary>
		public static void ReadDismissElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, Dismiss, out value );
		}
		#endregion // ReadDismissElement

		#region WriteDismissElement

		/// <summary>
		/// Writes Dismiss through the shared boolean writer with the x prefix.
		/// </summary>
		public static void WriteDismissElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, Dismiss, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteDismissElement

		#region ReadDropLinesElement

		/// <summary>
		/// Reads DropLines as an int, passing false as the third argument.
		/// </summary>
		public static void ReadDropLinesElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, DropLines, false );
		}
		#endregion // ReadDropLinesElement

		#region WriteDropLinesElement

		/// <summary>
		/// Writes DropLines through the inherited int helper under x.
		/// </summary>
		public static void WriteDropLinesElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, DropLines, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteDropLinesElement

		#region ReadDropStyleElement

		/// <summary>
		/// Reads DropStyle as a string through the inherited helper.
		/// </summary>
		public static void ReadDropStyleElement( XmlPartManagerBase partManager, out string value )
		{
			value = ReadXmlStringElement( partManager, DropStyle );
		}
		#endregion // ReadDropStyleElement

		#region WriteDropStyleElement

		/// <summary>
		/// Writes DropStyle as text under x.
		/// </summary>
		public static void WriteDropStyleElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, DropStyle, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteDropStyleElement

		#region ReadDxElement

		/// <summary>
		/// Reads Dx as an int with false as the third argument.
		/// </summary>
		public static void ReadDxElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, Dx, false );
		}
		#endregion // ReadDxElement

		#region WriteDxElement

		/// <summary>
		/// Writes Dx through the inherited int helper under x.
		/// </summary>
		public static void WriteDxElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, Dx, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteDxElement

		#region ReadFirstButtonElement

		/// <summary>
		/// Reads FirstButton from the current element as a boolean.
		/// </summary>
		public static void ReadFirstButtonElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, FirstButton, out value );
		}
		#endregion // ReadFirstButtonElement

		#region WriteFirstButtonElement

		/// <summary>
		/// Writes FirstButton through the shared boolean writer.
		/// </summary>
		public static void WriteFirstButtonElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, FirstButton, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteFirstButtonElement

		#region ReadFmlaLinkElement

		/// <summary>
		/// Reads FmlaLink as a string; its content is not parsed here.
		/// </summary>
		public static void ReadFmlaLinkElement( XmlPartManagerBase partManager, out string value )
		{
			value = ReadXmlStringElement( partManager, FmlaLink );
		}
		#endregion // ReadFmlaLinkElement

		#region WriteFmlaLinkElement

		/// <summary>
		/// Writes FmlaLink as text under x, exactly as passed in.
		/// </summary>
		public static void WriteFmlaLinkElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, FmlaLink, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteFmlaLinkElement

		#region ReadFmlaMacroElement

		/// <summary>
		/// Reads FmlaMacro as a string through the inherited helper.
		/// </summary>
		public static void ReadFmlaMacroElement( XmlPartManagerBase partManager, out string value )
		{
			value = ReadXmlStringElement( partManager, FmlaMacro );
		}
		#endregion // ReadFmlaMacroElement

		#region WriteFmlaMacroElement

		/// <summary>
		/// Writes FmlaMacro as text under x.
		/// </summary>
		public static void WriteFmlaMacroElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, FmlaMacro, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteFmlaMacroElement

		#region ReadFmlaRangeElement

		/// <summary>
		/// Reads FmlaRange as a string through the inherited helper.
		/// </summary>
		public static void ReadFmlaRangeElement( XmlPartManagerBase partManager, out string value )
		{
			value = ReadXmlStringElement( partManager, FmlaRange );
		}
		#endregion // ReadFmlaRangeElement

		#region WriteFmlaRangeElement

		/// <summary>
		/// Writes FmlaRange as text under x.
		/// </summary>
		public static void WriteFmlaRangeElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, FmlaRange, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteFmlaRangeElement

		#region ReadHelpElement

		/// <summary>
		/// Reads Help through the shared boolean reader.
		/// </summary>
		public static void ReadHelpElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, Help, out value );
		}
		#endregion // ReadHelpElement

		#region WriteHelpElement

		/// <summary>
		/// Writes Help under x through the shared boolean writer.
		/// </summary>
		public static void WriteHelpElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, Help, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteHelpElement

		#region ReadHorizElement

		/// <summary>
		/// Reads Horiz as a boolean from the current element's text.
		/// </summary>
		public static void ReadHorizElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, Horiz, out value );
		}
		#endregion // ReadHorizElement

		#region WriteHorizElement

		/// <summary>
		/// Writes Horiz through the shared boolean writer with the x prefix.
		/// </summary>
		public static void WriteHorizElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, Horiz, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteHorizElement

		#region ReadIncElement

		/// <summary>
		/// Reads Inc as an int, passing false as the third argument.
		/// </summary>
		public static void ReadIncElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, Inc, false );
		}
		#endregion // ReadIncElement

		#region WriteIncElement

		/// <summary>
		/// Writes Inc through the inherited int helper under x.
		/// </summary>
		public static void WriteIncElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, Inc, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteIncElement

		#region ReadJustLastXElement

		/// <summary>
		/// Reads JustLastX through ParseBool on the current element value.
		/// </summary>
		public static void ReadJustLastXElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, JustLastX, out value );
		}
		#endregion // ReadJustLastXElement

		#region WriteJustLastXElement

		/// <summary>
		/// Writes JustLastX under x with its true/false text when there is some.
		/// </summary>
		public static void WriteJustLastXElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, JustLastX, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteJustLastXElement

		#region ReadLCTElement

		/// <summary>
		/// Reads LCT as a string through the inherited helper.
		/// </summary>
		public static void ReadLCTElement( XmlPartManagerBase partManager, out string value )
		{
			value = ReadXmlStringElement( partManager, LCT );
		}
		#endregion // ReadLCTElement

		#region WriteLCTElement

		/// <summary>
		/// Writes LCT as text under x.
		/// </summary>
		public static void WriteLCTElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, LCT, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteLCTElement

		#region ReadLockTextElement

		/// <summary>
		/// Reads LockText from the current element through the shared boolean reader.
		/// </summary>
		public static void ReadLockTextElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, LockText, out value );
		}
		#endregion // ReadLockTextElement

		#region WriteLockTextElement

		/// <summary>
		/// Writes LockText through the shared boolean writer.
		/// </summary>
		public static void WriteLockTextElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, LockText, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteLockTextElement

		#region ReadLockedElement

		/// <summary>
		/// Reads Locked as a boolean; LockText above is a separate element with its own constant.
		/// </summary>
		public static void ReadLockedElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, Locked, out value );
		}
		#endregion // ReadLockedElement

		#region WriteLockedElement

		/// <summary>
		/// Writes Locked under x through the shared boolean writer.
		/// </summary>
		public static void WriteLockedElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, Locked, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteLockedElement

		#region ReadMapOCXElement

		/// <summary>
		/// Reads MapOCX through the shared boolean reader.
		/// </summary>
		public static void ReadMapOCXElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, MapOCX, out value );
		}
		#endregion // ReadMapOCXElement

		#region WriteMapOCXElement

		/// <summary>
		/// Writes MapOCX through the shared boolean writer with the x prefix.
		/// </summary>
		public static void WriteMapOCXElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, MapOCX, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteMapOCXElement

		#region ReadMaxElement

		/// <summary>
		/// Reads Max as an int with false as the third argument; no ordering against Min is checked
		/// here.
		/// </summary>
		public static void ReadMaxElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, Max, false );
		}
		#endregion // ReadMaxElement

		#region WriteMaxElement

		/// <summary>
		/// Writes Max through the inherited int helper under x.
		/// </summary>
		public static void WriteMaxElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, Max, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteMaxElement

		#region ReadMinElement

		/// <summary>
		/// Reads Min as an int with false as the third argument.
		/// </summary>
		public static void ReadMinElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, Min, false );
		}
		#endregion // ReadMinElement

		#region WriteMinElement

		/// <summary>
		/// Writes Min through the inherited int helper under x.
		/// </summary>
		public static void WriteMinElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, Min, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteMinElement

		#region ReadMoveWithCellsElement

		/// <summary>
		/// Reads MoveWithCells from the current element as a boolean.
		/// </summary>
		public static void ReadMoveWithCellsElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, MoveWithCells, out value );
		}
		#endregion // ReadMoveWithCellsElement

		#region WriteMoveWithCellsElement

		/// <summary>
		/// Writes MoveWithCells through the shared boolean writer.
		/// </summary>
		public static void WriteMoveWithCellsElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, MoveWithCells, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteMoveWithCellsElement

		#region ReadMultiLineElement

		/// <summary>
		/// Reads MultiLine through ParseBool on the current element value.
		/// </summary>
		public static void ReadMultiLineElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, MultiLine, out value );
		}
		#endregion // ReadMultiLineElement

		#region WriteMultiLineElement

		/// <summary>
		/// Writes MultiLine under x with its true/false text.
		/// </summary>
		public static void WriteMultiLineElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, MultiLine, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteMultiLineElement

		#region ReadNoThreeDElement

		/// <summary>
		/// Reads NoThreeD through the shared boolean reader.
		/// </summary>
		public static void ReadNoThreeDElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, NoThreeD, out value );
		}
		#endregion // ReadNoThreeDElement

		#region WriteNoThreeDElement

		/// <summary>
		/// Writes NoThreeD through the shared boolean writer.
		/// </summary>
		public static void WriteNoThreeDElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, NoThreeD, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteNoThreeDElement

		#region ReadNoThreeD2Element

		/// <summary>
		/// Reads NoThreeD2, a separate element from NoThreeD with its own constant.
		/// </summary>
		public static void ReadNoThreeD2Element( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, NoThreeD2, out value );
		}
		#endregion // ReadNoThreeD2Element

		#region WriteNoThreeD2Element

		/// <summary>
		/// Writes NoThreeD2 under x through the shared boolean writer.
		/// </summary>
		public static void WriteNoThreeD2Element( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, NoThreeD2, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteNoThreeD2Element

		#region ReadPageElement

		/// <summary>
		/// Reads Page as an int with false as the third argument.
		/// </summary>
		public static void ReadPageElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, Page, false );
		}
		#endregion // ReadPageElement

		#region WritePageElement

		/// <summary>
		/// Writes Page through the inherited int helper under x.
		/// </summary>
		public static void WritePageElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, Page, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WritePageElement

		#region ReadPrintObjectElement

		/// <summary>
		/// Reads PrintObject from the current element as a boolean.
		/// </summary>
		public static void ReadPrintObjectElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, PrintObject, out value );
		}
		#endregion // ReadPrintObjectElement

		#region WritePrintObjectElement

		/// <summary>
		/// Writes PrintObject through the shared boolean writer.
		/// </summary>
		public static void WritePrintObjectElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, PrintObject, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WritePrintObjectElement

		#region ReadRecalcAlwaysElement

		/// <summary>
		/// Reads RecalcAlways through the shared boolean reader.
		/// </summary>
		public static void ReadRecalcAlwaysElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, RecalcAlways, out value );
		}
		#endregion // ReadRecalcAlwaysElement

		#region WriteRecalcAlwaysElement

		/// <summary>
		/// Writes RecalcAlways under x with its true/false text.
		/// </summary>
		public static void WriteRecalcAlwaysElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, RecalcAlways, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteRecalcAlwaysElement

		#region ReadRowElement

		/// <summary>
		/// Reads Row as an int with true as the third argument, like Checked and Column.
		/// </summary>
		public static void ReadRowElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, Row, true );
		}
		#endregion // ReadRowElement

		#region WriteRowElement

		/// <summary>
		/// Writes Row through the inherited int helper under x.
		/// </summary>
		public static void WriteRowElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, Row, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteRowElement

		#region ReadRowHiddenElement

		/// <summary>
		/// Reads RowHidden through ParseBool on the current element value.
		/// </summary>
		public static void ReadRowHiddenElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, RowHidden, out value );
		}
		#endregion // ReadRowHiddenElement

		#region WriteRowHiddenElement

		/// <summary>
		/// Writes RowHidden through the shared boolean writer.
		/// </summary>
		public static void WriteRowHiddenElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, RowHidden, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteRowHiddenElement

		#region ReadSecretEditElement

		/// <summary>
		/// Reads SecretEdit as a boolean from the current element.
		/// </summary>
		public static void ReadSecretEditElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, SecretEdit, out value );
		}
		#endregion // ReadSecretEditElement

		#region WriteSecretEditElement

		/// <summary>
		/// Writes SecretEdit under x through the shared boolean writer.
		/// </summary>
		public static void WriteSecretEditElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, SecretEdit, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteSecretEditElement

		#region ReadSelElement

		/// <summary>
		/// Reads Sel as an int with false as the third argument.
		/// </summary>
		public static void ReadSelElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, Sel, false );
		}
		#endregion // ReadSelElement

		#region WriteSelElement

		/// <summary>
		/// Writes Sel through the inherited int helper under x.
		/// </summary>
		public static void WriteSelElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, Sel, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteSelElement

		#region ReadSelTypeElement

		/// <summary>
		/// Reads SelType as a string, not as an enum.
		/// </summary>
		public static void ReadSelTypeElement( XmlPartManagerBase partManager, out string value )
		{
			value = ReadXmlStringElement( partManager, SelType );
		}
		#endregion // ReadSelTypeElement

		#region WriteSelTypeElement

		/// <summary>
		/// Writes SelType as text under x.
		/// </summary>
		public static void WriteSelTypeElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, SelType, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteSelTypeElement

		#region ReadSizeWithCellsElement

		/// <summary>
		/// Reads SizeWithCells through the shared boolean reader.
		/// </summary>
		public static void ReadSizeWithCellsElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, SizeWithCells, out value );
		}
		#endregion // ReadSizeWithCellsElement

		#region WriteSizeWithCellsElement

		/// <summary>
		/// Writes SizeWithCells through the shared boolean writer.
		/// </summary>
		public static void WriteSizeWithCellsElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, SizeWithCells, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteSizeWithCellsElement

		#region ReadTextHAlignElement

		/// <summary>
		/// Reads TextHAlign as a string; the alignment text is not mapped to an enum here.
		/// </summary>
		public static void ReadTextHAlignElement( XmlPartManagerBase partManager, out string value )
		{
			value = ReadXmlStringElement( partManager, TextHAlign );
		}
		#endregion // ReadTextHAlignElement

		#region WriteTextHAlignElement

		/// <summary>
		/// Writes TextHAlign as text under x.
		/// </summary>
		public static void WriteTextHAlignElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, TextHAlign, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteTextHAlignElement

		#region ReadTextVAlignElement

		/// <summary>
		/// Reads TextVAlign as a string through the inherited helper.
		/// </summary>
		public static void ReadTextVAlignElement( XmlPartManagerBase partManager, out string value )
		{
			value = ReadXmlStringElement( partManager, TextVAlign );
		}
		#endregion // ReadTextVAlignElement

		#region WriteTextVAlignElement

		/// <summary>
		/// Writes TextVAlign as text under x.
		/// </summary>
		public static void WriteTextVAlignElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, TextVAlign, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteTextVAlignElement

		#region ReadUIObjElement

		/// <summary>
		/// Reads UIObj from the current element as a boolean.
		/// </summary>
		public static void ReadUIObjElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, UIObj, out value );
		}
		#endregion // ReadUIObjElement

		#region WriteUIObjElement

		/// <summary>
		/// Writes UIObj through the shared boolean writer.
		/// </summary>
		public static void WriteUIObjElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, UIObj, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteUIObjElement

		#region ReadVScrollElement

		/// <summary>
		/// Reads VScroll through ParseBool on the current element value.
		/// </summary>
		public static void ReadVScrollElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, VScroll, out value );
		}
		#endregion // ReadVScrollElement

		#region WriteVScrollElement

		/// <summary>
		/// Writes VScroll under x with its true/false text.
		/// </summary>
		public static void WriteVScrollElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, VScroll, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteVScrollElement

		#region ReadValidIdsElement

		/// <summary>
		/// Reads ValidIds as a boolean through the shared reader.
		/// </summary>
		public static void ReadValidIdsElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, ValidIds, out value );
		}
		#endregion // ReadValidIdsElement

		#region WriteValidIdsElement

		/// <summary>
		/// Writes ValidIds through the shared boolean writer.
		/// </summary>
		public static void WriteValidIdsElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, ValidIds, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteValidIdsElement

		#region ReadValElement

		/// <summary>
		/// Reads Val as an int with false as the third argument.
		/// </summary>
		public static void ReadValElement( XmlPartManagerBase partManager, out int value )
		{
			value = ReadXmlIntElement( partManager, Val, false );
		}
		#endregion // ReadValElement

		#region WriteValElement

		/// <summary>
		/// Writes Val through the inherited int helper under x.
		/// </summary>
		public static void WriteValElement( XmlPartManagerBase partManager, int value )
		{
			WriteXmlIntElement( partManager, Val, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteValElement

		#region ReadVisibleElement

		/// <summary>
		/// Reads Visible through the shared boolean reader.
		/// </summary>
		public static void ReadVisibleElement( XmlPartManagerBase partManager, out bool value )
		{
			ReadST_TrueFalseBlankElement( partManager, Visible, out value );
		}
		#endregion // ReadVisibleElement

		#region WriteVisibleElement

		/// <summary>
		/// Writes Visible under x through the shared boolean writer.
		/// </summary>
		public static void WriteVisibleElement( XmlPartManagerBase partManager, bool value )
		{
			WriteST_TrueFalseBlankElement( partManager, Visible, ExcelNamespace._NamespacePrefix, value );
		}
		#endregion // WriteVisibleElement

		#endregion Public Methods

		#region Private Methods

		#region ReadST_TrueFalseBlankElement

		/// <summary>
		/// Shared reader for every boolean element in this class; the value is parsed from the read
		/// manager's current element, so callers must call it while the reader is on the intended
		/// element.
		/// </summary>
		private static void ReadST_TrueFalseBlankElement( XmlPartManagerBase partManager, string elementName, out bool value )
		{
			// Whatever ParseBool makes of the text, an empty element included, becomes the out
			// value; no other default is applied here.
			value = ST_TrueFalseBlank.ParseBool( partManager.XmlReadManager.CurrentElementValue ); 
		}
		#endregion // ReadST_TrueFalseBlankElement

		#region WriteST_TrueFalseBlankElement

		/// <summary>
		/// Shared writer for every boolean element; callers in this class always pass x as
		/// defaultPrefix.
		/// </summary>
		private static void WriteST_TrueFalseBlankElement( XmlPartManagerBase partManager, string elementName, string defaultPrefix, bool value )
		{
			// The element is opened before the text check, so a boolean element is always emitted,
			// possibly with no text.
			partManager.XmlWriteManager.WriteStartElement( elementName, defaultPrefix );

			// The boolean value won't be present in the saved xml if it was not specified in the loaded XML. 
			// Excel might complain in such cases hence we set the string value only when we have a valid value.
			string blankVal = ST_TrueFalseBlank.ToString( value );
			// Null and empty are treated alike: either one leaves the element with no text at all.
			if( string.IsNullOrEmpty( blankVal ) == false )
				partManager.XmlWriteManager.WriteValue( blankVal );
		}
		#endregion // WriteST_TrueFalseBlankElement

		#endregion Private Methods
		#endregion // Methods

		// singleton instance
		public readonly static ExcelNamespace Instance = new ExcelNamespace();
	}
}
