/*
 * Builds the chart-ex object model while a chart part is read, with one static handler per XML
 * element. Each handler casts the part manager to ObjectModelChartExPartManager, gets the expected
 * parent object through Get, then creates or reads the child and attaches it to that parent.
 * Handlers whose elements can hold children push the new object onto the part manager's
 * ContextStack, and child handlers then get that object as their parent, so a parent element's
 * handler must run before its children's. Leaf values such as offsets, rectangles, arc commands,
 * margins and header strings are attached without a push. When the expected parent is not found,
 * the handler leaves the model unchanged.
 */
using System;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartExDeserializer
    {
        #region Public Properties
        #region Workbook
        /// <summary>
        /// Only code inside this class can assign the workbook, while PartName can be set by any
        /// caller.
        /// </summary>
        public Workbook Workbook { get; private set; }
        #endregion //Workbook

        #region PartName
        public string PartName { get; set; }
        #endregion //PartName
        #endregion //Public Properties

        #region Methods

       
        #region Deserialization

        #region LoadMinorTickMarks
        /// <summary>
        /// Handles a minor tick mark element. It needs a CT_Axis as the current parent.
        /// </summary>
        public static void LoadMinorTickMarks(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_Axis axis = Get<CT_Axis>(xmlPart, true);
            if (axis == null)
                return;

            // Nullable, so an element without a readable type leaves Type as null rather than
            // forcing a default value.
            ST_TickMarksType? type;
            CT_TickMarks.Read(xmlPart, out type);
            CT_TickMarks tickMarks = new CT_TickMarks { Type = type };
            axis.MinorTickMarks = tickMarks;

            // The tick marks object is pushed so that elements nested inside it can attach to it.
            Push(xmlPart, tickMarks);
        }
        #endregion //LoadMinorTickMarks

        #region LoadTickLabels
        /// <summary>
        /// Creates an empty tick labels object on the axis. Its content comes only from nested
        /// elements, which get it from the context stack after the push.
        /// </summary>
        public static void LoadTickLabels(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_Axis axis = Get<CT_Axis>(xmlPart, true);
            if (axis == null)
                return;

            CT_TickLabels tickLabels = new CT_TickLabels();
            axis.TickLabels = tickLabels;

            Push(xmlPart, tickLabels);
        }
        #endregion //LoadTickLabels

        #region LoadUnitsLabel
        /// <summary>
        /// Unlike the axis handlers above, this one attaches to a CT_AxisUnits parent, so the units
        /// element's handler must already have put that parent in place.
        /// </summary>
        public static void LoadUnitsLabel(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_AxisUnits axisUnits = Get<CT_AxisUnits>(xmlPart, true);
            if (axisUnits == null)
                return;

            CT_AxisUnitsLabel unitsLabel = new CT_AxisUnitsLabel();
            axisUnits.UnitsLabel = unitsLabel;

            Push(xmlPart, unitsLabel);
        }
        #endregion //LoadUnitsLabel

        #region LoadCustGeom
        /// <summary>
        /// Starts a custom geometry on the shape properties. LoadGdLst, LoadAhLst, LoadCxnLst,
        /// LoadRect and LoadPathLst all need the object pushed here as their parent.
        /// </summary>
        public static void LoadCustGeom(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_ShapeProperties_DML props = Get<CT_ShapeProperties_DML>(xmlPart, true);
            if (props == null)
                return;

            CT_CustomGeometry2D custGeom = new CT_CustomGeometry2D();
            // Custom and preset geometry are stored in separate fields of Group1. Each handler
            // sets only its own field.
            props.Group1.CustGeom = custGeom;

            Push(xmlPart, custGeom);
        }
        #endregion //LoadCustGeom

        #region LoadPrstGeom
        /// <summary>
        /// Preset geometry is pushed so that its nested elements can reach it. Nothing else in
        /// these handlers reads it back.
        /// </summary>
        public static void LoadPrstGeom(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_ShapeProperties_DML props = Get<CT_ShapeProperties_DML>(xmlPart, true);
            if (props == null)
                return;

            CT_PresetGeometry2D prstGeom = new CT_PresetGeometry2D();
            props.Group1.PrstGeom = prstGeom;

            Push(xmlPart, prstGeom);
        }
        #endregion //LoadPrstGeom

        #region LoadOff
        /// <summary>
        /// The offset comes entirely from the element's attributes, so nothing is pushed. A second
        /// off element under the same transform replaces the first offset.
        /// </summary>
        public static void LoadOff(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_Transform2D xfrm = Get<CT_Transform2D>(xmlPart, true);
            if (xfrm == null)
                return;

            CT_Point2D off = DMLUtils.Read_CT_Point2D(xmlPart);
            xfrm.Offset = off;
        }
        #endregion //LoadOff

        #region LoadGdLst
        public static void LoadGdLst(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_CustomGeometry2D custGeom = Get<CT_CustomGeometry2D>(xmlPart, true);
            if (custGeom == null)
                return;

            // The guide list starts empty. Guides nested inside it attach to the pushed list, not
            // to the custom geometry.
            CT_GeomGuideList gdLst = new CT_GeomGuideList();
            custGeom.GdLst = gdLst;

            Push(xmlPart, gdLst);
        }
        #endregion //LoadGdLst

        #region LoadAhLst
        public static void LoadAhLst(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_CustomGeometry2D custGeom = Get<CT_CustomGeometry2D>(xmlPart, true);
            if (custGeom == null)
                return;

            // The list pushed here is the parent that LoadAhXY and LoadAhPolar need. Without this
            // push, those handles would be dropped.
            CT_AdjustHandleList ahLst = new CT_AdjustHandleList();
            custGeom.AhLst = ahLst;

            Push(xmlPart, ahLst);
        }
        #endregion //LoadAhLst

        #region LoadCxnLst
        public static void LoadCxnLst(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_CustomGeometry2D custGeom = Get<CT_CustomGeometry2D>(xmlPart, true);
            if (custGeom == null)
                return;

            // The connection site list pushed here is the parent that LoadCxn appends to.
            CT_ConnectionSiteList cxnLst = new CT_ConnectionSiteList();
            custGeom.CxnLst = cxnLst;

            Push(xmlPart, cxnLst);
        }
        #endregion //LoadCxnLst

        #region LoadRect
        /// <summary>
        /// The text rectangle is fully described by attributes, so it is assigned directly and not
        /// pushed.
        /// </summary>
        public static void LoadRect(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_CustomGeometry2D custGeom = Get<CT_CustomGeometry2D>(xmlPart, true);
            if (custGeom == null)
                return;

            CT_GeomRect rect = DMLUtils.Read_CT_GeomRect(xmlPart);
            custGeom.Rect = rect;
        }
        #endregion //LoadRect

        #region LoadPathLst
        public static void LoadPathLst(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_CustomGeometry2D custGeom = Get<CT_CustomGeometry2D>(xmlPart, true);
            if (custGeom == null)
                return;

            // Path commands are added later to CT_Path2D objects, not to this list. The list is
            // pushed so that a nested path element's handler can reach it.
            CT_Path2DList pathLst = new CT_Path2DList();
            custGeom.PathLst = pathLst;

            Push(xmlPart, pathLst);
        }
        #endregion //LoadPathLst

        #region LoadAhXY
        /// <summary>
        /// Appends an XY adjust handle in document order. It is pushed so that its nested pos
        /// element can set the handle's position through LoadPos.
        /// </summary>
        public static void LoadAhXY(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_AdjustHandleList ahLst = Get<CT_AdjustHandleList>(xmlPart, true);
            if (ahLst == null)
                return;

            CT_XYAdjustHandle ahXY = DMLUtils.Read_CT_XYAdjustHandle(xmlPart);
            ahLst.Handles.Add(ahXY);

            Push(xmlPart, ahXY);
        }
        #endregion //LoadAhXY

        #region LoadAhPolar
        /// <summary>
        /// Polar handles share the same Handles collection as XY handles. For example, ahXY,
        /// ahPolar, ahXY produce a three-item list in that order.
        /// </summary>
        public static void LoadAhPolar(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_AdjustHandleList ahLst = Get<CT_AdjustHandleList>(xmlPart, true);
            if (ahLst == null)
                return;

            CT_PolarAdjustHandle ahPolar = DMLUtils.Read_CT_PolarAdjustHandle(xmlPart);
            ahLst.Handles.Add(ahPolar);

            Push(xmlPart, ahPolar);
        }
        #endregion //LoadAhPolar

        #region LoadPos
        public static void LoadPos(XmlPartManagerBase partManager)
        {
            // These are the parent kinds that can own a pos element: the two adjust handle kinds
            // and a connection site.
            Type[] typesToCheck = new Type[] 
            { 
                typeof(CT_XYAdjustHandle), 
                typeof(CT_PolarAdjustHandle),
                typeof(CT_ConnectionSite)
            };

            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            // The point is read from the x and y attributes and is not pushed, so nothing nested
            // under pos can find it as a parent.
            CT_AdjPoint2D pos = DMLUtils.Read_CT_AdjPoint2D(xmlPart);
            // When SerializationUtils finds no ISupportSetProperty among the listed types, the
            // point that was already read is discarded.
            ISupportSetProperty prop = SerializationUtils.GetISupportSetPropertyImpl(xmlPart, typesToCheck, false);
            if (prop != null)
                prop.SetProperty(ElementPropertyIds.Pos_1241, pos);
        }
        #endregion //LoadPos

        #region LoadCxn
        /// <summary>
        /// Appends a connection site, whose attributes are read by DMLUtils. The site is pushed so
        /// that its pos child can be applied to it.
        /// </summary>
        public static void LoadCxn(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_ConnectionSiteList cxnLst = Get<CT_ConnectionSiteList>(xmlPart, true);
            if (cxnLst == null)
                return;

            CT_ConnectionSite cxn = DMLUtils.Read_CT_ConnectionSite(xmlPart);
            cxnLst.Cxn.Add(cxn);

            Push(xmlPart, cxn);
        }
        #endregion //LoadCxn

        #region LoadClose
        /// <summary>
        /// A close command has no data or children, so it is only appended to the commands list and
        /// not pushed.
        /// </summary>
        public static void LoadClose(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_Path2D path = Get<CT_Path2D>(xmlPart, true);
            if (path == null)
                return;

            CT_Path2DClose close = new CT_Path2DClose();
            path.Commands.Add(close);
        }
        #endregion //LoadClose

        #region LoadMoveTo
        /// <summary>
        /// Commands are appended in document order. For example, moveTo, lnTo, close yields
        /// Commands = [MoveTo, LineTo, Close], and that order is the drawing order.
        /// </summary>
        public static void LoadMoveTo(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_Path2D path = Get<CT_Path2D>(xmlPart, true);
            if (path == null)
                return;

            CT_Path2DMoveTo moveTo = new CT_Path2DMoveTo();
            path.Commands.Add(moveTo);

            // Pushed so that the nested pt element's handler, LoadPt_DML, can set the start point
            // on this command.
            Push(xmlPart, moveTo);
        }
        #endregion //LoadMoveTo

        #region LoadLnTo
        public static void LoadLnTo(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_Path2D path = Get<CT_Path2D>(xmlPart, true);
            if (path == null)
                return;

            // A line-to command gets its end point from a nested pt element, so it is pushed like
            // moveTo.
            CT_Path2DLineTo lnTo = new CT_Path2DLineTo();
            path.Commands.Add(lnTo);

            Push(xmlPart, lnTo);
        }
        #endregion //LoadLnTo

        #region LoadArcTo
        public static void LoadArcTo(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_Path2D path = Get<CT_Path2D>(xmlPart, true);
            if (path == null)
                return;

            // The arc is read whole from its attributes and not pushed. CT_Path2DArcTo is also
            // absent from the types LoadPt_DML accepts.
            CT_Path2DArcTo arcTo = DMLUtils.Read_CT_Path2DArcTo(xmlPart);
            path.Commands.Add(arcTo);
        }
        #endregion //LoadArcTo

        #region LoadQuadBezTo
        public static void LoadQuadBezTo(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_Path2D path = Get<CT_Path2D>(xmlPart, true);
            if (path == null)
                return;

            // A quadratic Bezier is pushed empty. Each nested pt element is routed to it through
            // LoadPt_DML.
            CT_Path2DQuadBezierTo quadBezTo = new CT_Path2DQuadBezierTo();
            path.Commands.Add(quadBezTo);

            Push(xmlPart, quadBezTo);
        }
        #endregion //LoadQuadBezTo

        #region LoadCubicBezTo
        public static void LoadCubicBezTo(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_Path2D path = Get<CT_Path2D>(xmlPart, true);
            if (path == null)
                return;

            // A cubic Bezier is handled the same way as the quadratic one. Its control and end
            // points arrive through nested pt elements once it is on the stack.
            CT_Path2DCubicBezierTo cubicBezTo = new CT_Path2DCubicBezierTo();
            path.Commands.Add(cubicBezTo);

            Push(xmlPart, cubicBezTo);
        }
        #endregion //LoadCubicBezTo
    
        #region LoadPt_DML
        public static void LoadPt_DML(XmlPartManagerBase partManager)
        {
            // These are the command kinds that take a pt child. Close and arcTo are left out
            // because neither accepts a nested point.
            Type[] typesToCheck = new Type[] 
            { 
                typeof(CT_Path2DMoveTo),
                typeof(CT_Path2DLineTo),
                typeof(CT_Path2DQuadBezierTo),
                typeof(CT_Path2DCubicBezierTo)
            };

            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_AdjPoint2D pt = DMLUtils.Read_CT_AdjPoint2D(xmlPart);
            // The property id Pt_DML_1277 tells the command which field receives the point. How
            // repeated points are stored depends on each command's SetProperty.
            ISupportSetProperty prop = SerializationUtils.GetISupportSetPropertyImpl(xmlPart, typesToCheck, false);
            if (prop != null)
                prop.SetProperty(ElementPropertyIds.Pt_DML_1277, pt);
        }
        #endregion //LoadPt_DML
        
        #region LoadFmtOvr
        /// <summary>
        /// Each fmtOvr element appends a new override, so repeated elements accumulate in document
        /// order instead of replacing one another. The override is pushed for its nested
        /// formatting.
        /// </summary>
        public static void LoadFmtOvr(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_FormatOverrides formatOverrides = Get<CT_FormatOverrides>(xmlPart, true);
            if (formatOverrides == null)
                return;

            CT_FormatOverride formatOverride = new CT_FormatOverride();
            formatOverrides.FmtOvr.Add(formatOverride);

            Push(xmlPart, formatOverride);
        }
        #endregion //LoadFmtOvr

        #region LoadHeaderFooter
        public static void LoadHeaderFooter(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            // The parent here is CT_PrintSettings, the same type that LoadPageMargins needs.
            CT_PrintSettings printSettings = Get<CT_PrintSettings>(xmlPart);
            if (printSettings == null)
                return;

            bool alignWithMargins, differentOddEven, differentFirst;
            // The three flags come from the element's attributes before the object is built, so
            // they are already set when the header and footer strings arrive.
            CT_HeaderFooter_Chart.Read(xmlPart, out alignWithMargins, out differentOddEven, out differentFirst);
 
            CT_HeaderFooter_Chart headerFooter = new CT_HeaderFooter_Chart
            {
                AlignWithMargins = alignWithMargins,
                DifferentOddEven = differentOddEven,
                DifferentFirst = differentFirst
            };

            // The object is pushed after it is attached so that the odd, even and first header and
            // footer elements can find it.
            printSettings.HeaderFooter = headerFooter;

            Push(xmlPart, headerFooter);
        }
        #endregion //LoadHeaderFooter

        #region LoadPageMargins
        public static void LoadPageMargins(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_PrintSettings printSettings = Get<CT_PrintSettings>(xmlPart);
            if (printSettings == null)
                return;

            // Margins are read in a single call from attributes and not pushed. A repeated
            // pageMargins element replaces the earlier value.
            CT_PageMargins_Chart pageMargins = CT_PageMargins_Chart.Read(xmlPart);
            printSettings.PageMargins = pageMargins;
        }
        #endregion //LoadPageMargins

        #region LoadPageSetup
        public static void LoadPageSetup(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            // Page setup attaches to CT_PrintSettingsEx, not CT_PrintSettings, so a different kind
            // of parent must be available for this element than for margins and header/footer.
            CT_PrintSettingsEx printSettings = Get<CT_PrintSettingsEx>(xmlPart);
            if (printSettings == null)
                return;

            CT_PageSetup pageSetup = CT_PageSetup.Read(xmlPart);
            printSettings.PageSetupEx = pageSetup;
        }
        #endregion //LoadPageSetup

        #region LoadOddHeader
        /// <summary>
        /// Each of the six header and footer handlers copies the element's text into one property
        /// of the pushed header/footer object. A repeated element overwrites the earlier string.
        /// </summary>
        public static void LoadOddHeader(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_HeaderFooter_Chart headerFooter = Get<CT_HeaderFooter_Chart>(xmlPart, true);
            if (headerFooter == null)
                return;

            // GetString reads the text of the current element, so the header value is the element
            // body, not an attribute.
            string header = GetString(xmlPart);
            headerFooter.OddHeader = header;
        }
        #endregion //LoadOddHeader

        #region LoadOddFooter
        public static void LoadOddFooter(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_HeaderFooter_Chart headerFooter = Get<CT_HeaderFooter_Chart>(xmlPart, true);
            if (headerFooter == null)
                return;

            string footer = GetString(xmlPart);
            headerFooter.OddFooter = footer;
        }
        #endregion //LoadOddFooter

        #region LoadEvenHeader
        public static void LoadEvenHeader(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_HeaderFooter_Chart headerFooter = Get<CT_HeaderFooter_Chart>(xmlPart, true);
            if (headerFooter == null)
                return;

            string header = GetString(xmlPart);
            headerFooter.EvenHeader = header;
        }
        #endregion //LoadEvenHeader

        #region LoadEvenFooter
        public static void LoadEvenFooter(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_HeaderFooter_Chart headerFooter = Get<CT_HeaderFooter_Chart>(xmlPart, true);
            if (headerFooter == null)
                return;

            string footer = GetString(xmlPart);
            headerFooter.EvenFooter = footer;
        }
        #endregion //LoadEvenFooter

        #region LoadFirstHeader
        public static void LoadFirstHeader(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_HeaderFooter_Chart headerFooter = Get<CT_HeaderFooter_Chart>(xmlPart, true);
            if (headerFooter == null)
                return;

            string header = GetString(xmlPart);
            headerFooter.FirstHeader = header;
        }
        #endregion //LoadFirstHeader

        #region LoadFirstFooter
        public static void LoadFirstFooter(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_HeaderFooter_Chart headerFooter = Get<CT_HeaderFooter_Chart>(xmlPart, true);
            if (headerFooter == null)
                return;

            string footer = GetString(xmlPart);
            headerFooter.FirstFooter = footer;
        }
        #endregion //LoadFirstFooter

        #region LoadExt
        /// <summary>
        /// Appends an empty CT_Extension for each ext element. It is not pushed, so no nested
        /// handler gets it as a parent.
        /// </summary>
        public static void LoadExt(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager xmlPart = partManager as ObjectModelChartExPartManager;
            CT_ExtensionList extensions = Get<CT_ExtensionList>(xmlPart, true);
            if (extensions == null)
                return;

            CT_Extension extension = new CT_Extension();
            extensions.List.Add(extension);
        }
        #endregion //LoadExt

        #endregion //Deserialization

        #region Shared
        #region Get_T
        /// <summary>
        /// A thin wrapper so that the handlers can call Get with the assert flag defaulting to
        /// true. All lookup logic is in SerializationUtils.Get.
        /// </summary>
        private static T Get<T>(XmlPartManagerBase partManager, bool assert = true)
        {
            return SerializationUtils.Get<T>(partManager, assert);
        }
        #region Push_T
        /// <summary>
        /// Pushes onto the shared ContextStack of the part manager. This stack is the only channel
        /// by which a parent object passes to its child elements' handlers.
        /// </summary>
        private static void Push(XmlPartManagerBase partManager, object context)
        {
            partManager.ContextStack.Push(context);
        }
        #endregion // Push_T
        #endregion // Get_T

        private static double GetDouble(XmlPartManagerBase partManager, bool assert = true)
        {
            // The number is taken from the text of the current element, not from an attribute.
            string valueString = partManager.XmlReadManager.CurrentElementValue;
            double value;
            // TryParse uses the invariant culture, as XML numbers are written. When the text does not
            // parse, value is left at 0 and that 0 is what gets returned.
            if (!double.TryParse(valueString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
            }

            return value;
        }

        #endregion // Shared
        #endregion // Methods


    }
}
