using System;
using System.Diagnostics;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions {
    /// <summary>
    /// Holds the element and attribute names of the spreadsheet drawing namespace and the helpers
    /// that write and read anchors, markers, positions and sizes. Every method works on the current
    /// element of the part manager, so callers must keep the schema's child order themselves.
    /// </summary>
    internal sealed class DrawingMLSpreadsheetDrawing : DrawingNamespaceDefinitionBase {
        #region Constants

        /// <summary>
        /// Kept so the base class can answer with this URI when the document is in transitional
        /// conformance.
        /// </summary>
        private const string _NamespaceTransitional = "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";
        private const string _NamespaceStrict = "http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing";
        internal const string _NamespacePrefix = "xdr";

        //Element strings
        public const string absoluteAnchor = _NamespaceStrict + "/absoluteAnchor";
        /// <summary>
        /// Element names are built on the strict URI, so lookups compare against strict qualified
        /// names whichever conformance the file was saved in.
        /// </summary>
        public const string clientData = _NamespaceStrict + "/clientData";
        public const string col = _NamespaceStrict + "/col";
        public const string colOff = _NamespaceStrict + "/colOff";
        public const string ext = _NamespaceStrict + "/ext";
        public const string from = _NamespaceStrict + "/from";
        public const string oneCellAnchor = _NamespaceStrict + "/oneCellAnchor";
        public const string pos = _NamespaceStrict + "/pos";
        public const string row = _NamespaceStrict + "/row";
        public const string rowOff = _NamespaceStrict + "/rowOff";
        public const string to = _NamespaceStrict + "/to";
        public const string twoCellAnchor = _NamespaceStrict + "/twoCellAnchor";
        public const string wsDr = _NamespaceStrict + "/wsDr";
        public const string cxnSp = _NamespaceStrict + "/cxnSp";
        public const string graphicFrame = _NamespaceStrict + "/graphicFrame";
        public const string grpSp = _NamespaceStrict + "/grpSp";
        public const string pic = _NamespaceStrict + "/pic";
        public const string sp = _NamespaceStrict + "/sp";
        public const string nvSpPr = _NamespaceStrict + "/nvSpPr";
        public const string cNvPr = _NamespaceStrict + "/cNvPr";
        public const string cNvSpPr = _NamespaceStrict + "/cNvSpPr";
        public const string spPr = _NamespaceStrict + "/spPr";
        public const string txBody = _NamespaceStrict + "/txBody";

        /// <summary>
        /// Attribute names have no namespace prefix, so they are matched against the bare local
        /// name.
        /// </summary>
        private const string editAs_Attribute = "editAs";
        private const string fLocksWithSheet_Attribute = "fLocksWithSheet";
        private const string fPrintsWithSheet_Attribute = "fPrintsWithSheet";


        // Attribute strings
        public const string macro = "macro";
        public const string textlink = "textlink";
        public const string id = "id";
        public const string name = "name";

        #endregion Constants
        // Singleton
        public static readonly DrawingMLSpreadsheetDrawing Instance = new DrawingMLSpreadsheetDrawing();

        /// <summary>
        /// Strict is passed first and transitional second; swapping the two would change which URI
        /// is treated as the canonical element prefix.
        /// </summary>
        private DrawingMLSpreadsheetDrawing()
            : base(_NamespaceStrict, _NamespaceTransitional) {
        }

        public override string NamespacePrefix {
            get { return _NamespacePrefix; }
        }

        #region Helpers

        /// <summary>
        /// Compiled only in DEBUG builds, so calls to it disappear from release builds and it must
        /// never be made to return data.
        /// </summary>
        [Conditional("DEBUG")]
        private static void ReadCT_MarkerElement(XmlPartManagerBase partManager, string elementName) {
            //   <xsd:complexType name="CT_MarkerType">
            //    <xsd:sequence>
            //     <xsd:element name="col" type="ST_ColID"/>
            //     <xsd:element name="colOff" type="ST_Coordinate"/>
            //     <xsd:element name="row" type="ST_RowID"/>
            //     <xsd:element name="rowOff" type="ST_Coordinate"/>
            //    </xsd:sequence>
            //   </xsd:complexType>
        }

        /// <summary>
        /// Only opens the marker element; the caller writes col, colOff, row and rowOff in that
        /// order, as the sequence requires.
        /// </summary>
        private static void WriteCT_MarkerElement(XmlPartManagerBase partManager, string elementName) {
            //   <xsd:complexType name="CT_MarkerType">
            //    <xsd:sequence>
            //     <xsd:element name="col" type="ST_ColID"/>
            //     <xsd:element name="colOff" type="ST_Coordinate"/>
            //     <xsd:element name="row" type="ST_RowID"/>
            //     <xsd:element name="rowOff" type="ST_Coordinate"/>
            //    </xsd:sequence>
            //   </xsd:complexType>

            partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);
        }

        /// <summary>
        /// The element name is not used; the value always comes from whatever element the reader is
        /// positioned on.
        /// </summary>
        private static void ReadST_CoordinateElement(XmlPartManagerBase partManager, string elementName, out ST_Coordinate value) {
            value = ST_Coordinate.Parse(partManager.XmlReadManager.CurrentElementValue);
        }

        /// <summary>
        /// Writes the start tag and the text but never closes the element, which is left to the
        /// caller.
        /// </summary>
        private static void WriteST_CoordinateElement(XmlPartManagerBase partManager, string elementName, ST_Coordinate value) {
            partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString());
        }

        #endregion Helpers

        #region absoluteAnchor

        /// <summary>
        /// DEBUG-only stub: the anchor carries no attributes of its own, and its children are read
        /// by their own methods.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadAbsoluteAnchorElement(XmlPartManagerBase partManager) {

            // <xsd:complexType name="CT_AbsoluteAnchor">
            //  <xsd:sequence>
            //   <xsd:element name="pos" type="CT_Point2D"/>
            //   <xsd:element name="ext" type="CT_PositiveSize2D"/>
            //    <xsd:choice maxOccurs="unbounded">
            //     <xsd:element name="sp" type="CT_Shape"/>
            //     <xsd:element name="grpSp" type="CT_GroupShape"/>
            //     <xsd:element name="graphicFrame" type="CT_GraphicalObjectFrame"/>
            //     <xsd:element name="cxnSp" type="CT_Connector"/>
            //     <xsd:element name="pic" type="CT_Picture"/>
            //   </xsd:choice>
            //   <xsd:element name="clientData" type="CT_AnchorClientData"/>
            //  </xsd:sequence>
            // </xsd:complexType>

        }

        /// <summary>
        /// The caller must follow this with pos, ext, at least one shape and clientData, in that
        /// order.
        /// </summary>
        public static void WriteAbsoluteAnchorElement(XmlPartManagerBase partManager) {

            // <xsd:complexType name="CT_AbsoluteAnchor">
            //  <xsd:sequence>
            //   <xsd:element name="pos" type="CT_Point2D"/>
            //   <xsd:element name="ext" type="CT_PositiveSize2D"/>
            //    <xsd:choice maxOccurs="unbounded">
            //     <xsd:element name="sp" type="CT_Shape"/>
            //     <xsd:element name="grpSp" type="CT_GroupShape"/>
            //     <xsd:element name="graphicFrame" type="CT_GraphicalObjectFrame"/>
            //     <xsd:element name="cxnSp" type="CT_Connector"/>
            //     <xsd:element name="pic" type="CT_Picture"/>
            //   </xsd:choice>
            //   <xsd:element name="clientData" type="CT_AnchorClientData"/>
            //  </xsd:sequence>
            // </xsd:complexType>

            partManager.XmlWriteManager.WriteStartElement(absoluteAnchor, _NamespacePrefix);

        }

        #endregion absoluteAnchor

        #region clientData

        /// <summary>
        /// Both flags start at true because the schema defaults apply whenever an attribute is
        /// missing.
        /// </summary>
        public static void ReadClientDataElement(XmlPartManagerBase partManager,
            out bool fLocksWithSheetValue,
            out bool fPrintsWithSheetValue) {

            // <xsd:complexType name="CT_AnchorClientData">
            //  <xsd:attribute name="fLocksWithSheet" type="xsd:boolean" use="optional" default="true"/>
            //  <xsd:attribute name="fPrintsWithSheet" type="xsd:boolean" use="optional" default="true"/>
            // </xsd:complexType>

            fLocksWithSheetValue = true;
            fPrintsWithSheetValue = true;

            // Unknown attributes fall through the switch and are ignored. A repeated attribute
            // overwrites the value read before it.
            foreach (AttributeValue att in partManager.XmlReadManager.CurrentElementAttributes) {
                // Comparing strict qualified names lets transitional and strict files match the
                // same constants.
                switch (att.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
                    case fLocksWithSheet_Attribute:
                        fLocksWithSheetValue = ST_OnOff.ParseBool(att.Value);
                        break;
                    case fPrintsWithSheet_Attribute:
                        fPrintsWithSheetValue = ST_OnOff.ParseBool(att.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Opens clientData but never closes it.
        /// </summary>
        public static void WriteClientDataElement(XmlPartManagerBase partManager,
            bool fLocksWithSheetValue = true, // because [default= true]
            bool fPrintsWithSheetValue = true) { // because [default= true]

            // <xsd:complexType name="CT_AnchorClientData">
            //  <xsd:attribute name="fLocksWithSheet" type="xsd:boolean" use="optional" default="true"/>
            //  <xsd:attribute name="fPrintsWithSheet" type="xsd:boolean" use="optional" default="true"/>
            // </xsd:complexType>

            partManager.XmlWriteManager.WriteStartElement(clientData, _NamespacePrefix);
            String attributeValue;
            // Only non-default values are written, so a true flag leaves no attribute and reads
            // back as true.
            if (fLocksWithSheetValue != true) {
                attributeValue = ST_OnOff.ToString(fLocksWithSheetValue);
                partManager.XmlWriteManager.WriteAttribute(fLocksWithSheet_Attribute, attributeValue);
            }

            if (fPrintsWithSheetValue != true) {
                attributeValue = ST_OnOff.ToString(fPrintsWithSheetValue);
                partManager.XmlWriteManager.WriteAttribute(fPrintsWithSheet_Attribute, attributeValue);
            }
        }

        #endregion clientData

        #region col

        /// <summary>
        /// The element is read as a plain int, so no range check is made on the column index here.
        /// </summary>
        public static void ReadColElement(XmlPartManagerBase partManager,
            out int value) {

            // <xsd:element name="col" type="xsd:int"/>

            value = ReadXmlIntElement(partManager, col);
        }

        public static void WriteColElement(XmlPartManagerBase partManager,
            int value) {

            // <xsd:element name="col" type="xsd:int"/>

            WriteXmlIntElement(partManager, col, _NamespacePrefix, value);
        }

        #endregion col

        #region colOff

        /// <summary>
        /// The coordinate is read from the current element's text by ReadST_CoordinateElement.
        /// </summary>
        public static void ReadColOffElement(XmlPartManagerBase partManager,
            out ST_Coordinate value) {

            // <xsd:element name="colOff" type="ST_Coordinate"/>

            ReadST_CoordinateElement(partManager, colOff, out value);
        }

        public static void WriteColOffElement(XmlPartManagerBase partManager,
            ST_Coordinate value) {

            // <xsd:element name="colOff" type="ST_Coordinate"/>

            WriteST_CoordinateElement(partManager, colOff, value);
        }

        #endregion colOff

        #region ext

        // CT_PositiveSize2D (Positive 2D Size)
        public static void ReadExtElement(XmlPartManagerBase partManager,
            out ST_PositiveCoordinate cxValue,
            out ST_PositiveCoordinate cyValue) {

            // <xsd:element name="ext" type="CT_PositiveSize2D"/>

            DrawingMLMain.ReadCT_PositiveSize2DElement(partManager, ext, out cxValue, out cyValue);
        }

        // CT_PositiveSize2D (Positive 2D Size)
        public static void WriteExtElement(XmlPartManagerBase partManager,
            ST_PositiveCoordinate cxValue,
            ST_PositiveCoordinate cyValue) {

            // <xsd:element name="ext" type="CT_PositiveSize2D"/>

            DrawingMLMain.WriteCT_PositiveSize2DElement(partManager, ext, cxValue, cyValue);
        }

        #endregion ext

        #region from

        /// <summary>
        /// DEBUG-only stub: the marker's four children are read through ReadColElement,
        /// ReadColOffElement, ReadRowElement and ReadRowOffElement.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadFromElement(XmlPartManagerBase partManager) {

            // <xsd:complexType name="CT_MarkerType">
            //  <xsd:sequence>
            //   <xsd:element name="col" type="ST_ColID"/>
            //   <xsd:element name="colOff" type="ST_Coordinate"/>
            //   <xsd:element name="row" type="ST_RowID"/>
            //   <xsd:element name="rowOff" type="ST_Coordinate"/>
            //  </xsd:sequence>
            // </xsd:complexType>
        }

        /// <summary>
        /// Opens the from marker. It must come first in oneCellAnchor and twoCellAnchor.
        /// </summary>
        public static void WriteFromElement(XmlPartManagerBase partManager) {

            // <xsd:complexType name="CT_MarkerType">
            //  <xsd:sequence>
            //   <xsd:element name="col" type="ST_ColID"/>
            //   <xsd:element name="colOff" type="ST_Coordinate"/>
            //   <xsd:element name="row" type="ST_RowID"/>
            //   <xsd:element name="rowOff" type="ST_Coordinate"/>
            //  </xsd:sequence>
            // </xsd:complexType>

            WriteCT_MarkerElement(partManager, from);
        }

        #endregion from

        #region oneCellAnchor

        /// <summary>
        /// DEBUG-only stub, kept to document the schema for the one-cell anchor.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadOneCellAnchorElement(XmlPartManagerBase partManager) {

            // <xsd:complexType name="CT_OneCellAnchor">
            //  <xsd:sequence>
            //    <xsd:element name="from" type="CT_Marker"/>
            //     <xsd:element name="ext" type="CT_PositiveSize2D"/>
            //     <xsd:choice maxOccurs="unbounded">
            //       <xsd:element name="sp" type="CT_Shape"/>
            //       <xsd:element name="grpSp" type="CT_GroupShape"/>
            //       <xsd:element name="graphicFrame" type="CT_GraphicalObjectFrame"/>
            //       <xsd:element name="cxnSp" type="CT_Connector"/>
            //       <xsd:element name="pic" type="CT_Picture"/>
            //     </xsd:choice>
            //     <xsd:element name="clientData" type="CT_AnchorClientData"/>
            //  </xsd:sequence>
            // </xsd:complexType>

        }

        /// <summary>
        /// The caller must write from, then ext, then the shapes and clientData.
        /// </summary>
        public static void WriteOneCellAnchorElement(XmlPartManagerBase partManager) {

            // <xsd:complexType name="CT_OneCellAnchor">
            //  <xsd:sequence>
            //    <xsd:element name="from" type="CT_Marker"/>
            //     <xsd:element name="ext" type="CT_PositiveSize2D"/>
            //     <xsd:choice maxOccurs="unbounded">
            //       <xsd:element name="sp" type="CT_Shape"/>
            //       <xsd:element name="grpSp" type="CT_GroupShape"/>
            //       <xsd:element name="graphicFrame" type="CT_GraphicalObjectFrame"/>
            //       <xsd:element name="cxnSp" type="CT_Connector"/>
            //       <xsd:element name="pic" type="CT_Picture"/>
            //     </xsd:choice>
            //     <xsd:element name="clientData" type="CT_AnchorClientData"/>
            //  </xsd:sequence>
            // </xsd:complexType>

            partManager.XmlWriteManager.WriteStartElement(oneCellAnchor, _NamespacePrefix);

        }

        #endregion oneCellAnchor

        #region pos

        // CT_Point2D (2D Point)
        public static void ReadPosElement(XmlPartManagerBase partManager,
            out ST_Coordinate xValue,
            out ST_Coordinate yValue) {

            // <xsd:element name="pos" type="CT_Point2D"/>

            DrawingMLMain.ReadCT_Point2DElement(partManager, pos, out xValue, out yValue);
        }

        // CT_Point2D (2D Point)
        public static void WritePosElement(XmlPartManagerBase partManager,
            ST_Coordinate xValue,
            ST_Coordinate yValue) {

            // <xsd:element name="pos" type="CT_Point2D"/>
            DrawingMLMain.WriteCT_Point2DElement(partManager, pos, xValue, yValue);
        }

        #endregion pos

        #region row

        /// <summary>
        /// Reads the row as a plain int with no range check.
        /// </summary>
        public static void ReadRowElement(XmlPartManagerBase partManager,
            out int value) {

            // <xsd:element name="row" type="xsd:int"/>

            value = ReadXmlIntElement(partManager, row);
        }

        public static void WriteRowElement(XmlPartManagerBase partManager,
            int value) {

            // <xsd:element name="row" type="xsd:int"/>

            WriteXmlIntElement(partManager, row, _NamespacePrefix, value);
        }

        #endregion row

        #region rowOff

        public static void ReadRowOffElement(XmlPartManagerBase partManager,
            out ST_Coordinate value) {

            // <xsd:element name="rowOff" type="ST_Coordinate"/>

            ReadST_CoordinateElement(partManager, rowOff, out value);
        }

        public static void WriteRowOffElement(XmlPartManagerBase partManager,
           ST_Coordinate value) {

            // <xsd:element name="rowOff" type="ST_Coordinate"/>

            WriteST_CoordinateElement(partManager, rowOff, value);
        }

        #endregion rowOff

        #region to

        /// <summary>
        /// DEBUG-only stub, kept to document the schema for the to marker.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadToElement(XmlPartManagerBase partManager) {

            // <xsd:complexType name="CT_MarkerType">
            //  <xsd:sequence>
            //   <xsd:element name="col" type="ST_ColID"/>
            //   <xsd:element name="colOff" type="ST_Coordinate"/>
            //   <xsd:element name="row" type="ST_RowID"/>
            //   <xsd:element name="rowOff" type="ST_Coordinate"/>
            //  </xsd:sequence>
            // </xsd:complexType>
        }

        /// <summary>
        /// Opens the to marker. In a twoCellAnchor it must directly follow the closed from marker.
        /// </summary>
        public static void WriteToElement(XmlPartManagerBase partManager) {

            // <xsd:complexType name="CT_MarkerType">
            //  <xsd:sequence>
            //   <xsd:element name="col" type="ST_ColID"/>
            //   <xsd:element name="colOff" type="ST_Coordinate"/>
            //   <xsd:element name="row" type="ST_RowID"/>
            //   <xsd:element name="rowOff" type="ST_Coordinate"/>
            //  </xsd:sequence>
            // </xsd:complexType>

            WriteCT_MarkerElement(partManager, to);
        }

        #endregion to

        #region twoCellAnchor

        /// <summary>
        /// Returns only the editAs attribute; the children are read element by element afterwards.
        /// </summary>
        public static void ReadTwoCellAnchorElement(XmlPartManagerBase partManager,
            out ST_EditAs editAsValue) {

            // <xsd:complexType name="CT_TwoCellAnchor">
            //  <xsd:sequence>
            //   <xsd:element name="from" type="CT_Marker"/>
            //   <xsd:element name="to" type="CT_Marker"/>
            //   <xsd:choice maxOccurs="unbounded">
            //     <xsd:element name="sp" type="CT_Shape"/>
            //     <xsd:element name="grpSp" type="CT_GroupShape"/>
            //     <xsd:element name="graphicFrame" type="CT_GraphicalObjectFrame"/>
            //     <xsd:element name="cxnSp" type="CT_Connector"/>
            //     <xsd:element name="pic" type="CT_Picture"/>
            //   </xsd:choice>
            //   <xsd:element name="clientData" type="CT_AnchorClientData "/>
            //  </xsd:sequence>
            //  <xsd:attribute name="editAs" type="ST_EditAs" use="optional" default="twoCell "/>
            // </xsd:complexType>

            editAsValue = ST_EditAs.twoCell;

            // A null result means the attribute is absent, and the schema default twoCell is kept.
            String editAsString = partManager.GetOnlyAttributeValue(editAs_Attribute);
            if (editAsString != null) {
                // The current value is passed in as the fallback for text that is not recognised.
                editAsValue = ParseAttributeEnumValue(editAsString, editAsValue);
            }

        }

        /// <summary>
        /// The default argument mirrors the schema default, so most callers omit it.
        /// </summary>
        public static void WriteTwoCellAnchorElement(XmlPartManagerBase partManager,
            ST_EditAs editAsValue = ST_EditAs.twoCell) {

            // <xsd:complexType name="CT_TwoCellAnchor">
            //  <xsd:sequence>
            //   <xsd:element name="from" type="CT_Marker"/>
            //   <xsd:element name="to" type="CT_Marker"/>
            //   <xsd:choice maxOccurs="unbounded">
            //     <xsd:element name="sp" type="CT_Shape"/>
            //     <xsd:element name="grpSp" type="CT_GroupShape"/>
            //     <xsd:element name="graphicFrame" type="CT_GraphicalObjectFrame"/>
            //     <xsd:element name="cxnSp" type="CT_Connector"/>
            //     <xsd:element name="pic" type="CT_Picture"/>
            //   </xsd:choice>
            //   <xsd:element name="clientData" type="CT_AnchorClientData "/>
            //  </xsd:sequence>
            //  <xsd:attribute name="editAs" type="ST_EditAs" use="optional" default="twoCell "/>
            // </xsd:complexType>

            partManager.XmlWriteManager.WriteStartElement(twoCellAnchor, _NamespacePrefix);

            // twoCell is left out, so a round trip gives back the same value without the
            // attribute.
            if (editAsValue != ST_EditAs.twoCell) {
                String attributeValue = GetEnumAttributeString(editAsValue);
                partManager.XmlWriteManager.WriteAttribute(editAs_Attribute, attributeValue);
            }

        }

        #endregion twoCellAnchor

        #region wsDr

        /// <summary>
        /// A DEBUG-only stub, because the root element is already consumed when the drawing
        /// relation is loaded.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadWsDrElement(XmlPartManagerBase partManager) {

            // <xsd:complexType name="CT_Drawing">
            //  <xsd:choice minOccurs="0" maxOccurs="unbounded">
            //   <xsd:element name="absoluteAnchor" type="CT_AbsoluteAnchor"/>
            //   <xsd:element name="oneCellAnchor" type="CT_OneCellAnchor"/>
            //   <xsd:element name="twoCellAnchor" type="CT_TwoCellAnchor"/>
            //  </xsd:choice>
            // </xsd:complexType>

            // For reference but already read when reading the relation
        }

        /// <summary>
        /// Opens the root element and declares both namespaces on it, so every descendant can use
        /// the a and xdr prefixes without declaring them again.
        /// </summary>
        public static void WriteWsDrElement(XmlPartManagerBase partManager) {

            // <xsd:complexType name="CT_Drawing">
            //  <xsd:choice minOccurs="0" maxOccurs="unbounded">
            //   <xsd:element name="absoluteAnchor" type="CT_AbsoluteAnchor"/>
            //   <xsd:element name="oneCellAnchor" type="CT_OneCellAnchor"/>
            //   <xsd:element name="twoCellAnchor" type="CT_TwoCellAnchor"/>
            //  </xsd:choice>
            // </xsd:complexType>

            partManager.XmlWriteManager.WriteStartElement(wsDr, _NamespacePrefix);
            // Declared on the root so that shape properties further down can use the main
            // DrawingML prefix.
            partManager.XmlWriteManager.WriteNamespaceDeclaration(DrawingMLMain.Instance, false);
            partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);
        }

        #endregion wsDr

    }
}
