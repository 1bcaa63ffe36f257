/*
 * Handlers that each run for one XML element while a chart part is read, building DrawingML shape
 * geometry and chart print settings. Each handler looks up the parent object it needs in the part
 * manager with Get<T> or GetISupportSetPropertyImpl, returns at once if none is found, then
 * creates or reads the element's object and attaches it to that parent. Objects that can hold
 * child elements are passed to Push so the handlers for those children can find them, so a parent
 * element's handler must run before its children's. Leaf objects such as offsets, rectangles,
 * points and margins are attached without being pushed.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using Core = Infragistics.Documents.OfficeOpenXml.Core;

    internal partial class ChartDeserializer
    {
        /// <summary>
        /// Attaches an empty custom geometry to the enclosing shape properties; the geometry is
        /// filled in later by the gdLst, ahLst, cxnLst, rect and pathLst handlers.
        /// </summary>
        public static void LoadCustGeom(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            // Without shape properties the element is skipped and nothing is pushed, so this
            // geometry's child elements get no parent from this handler.
            Serialization.XLSX.DML.CT_ShapeProperties_DML c = Get<Serialization.XLSX.DML.CT_ShapeProperties_DML>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_CustomGeometry2D custGeom = new Core.CT_CustomGeometry2D();
            // The geometry is stored through SetProperty keyed by the CustGeom id rather than
            // through a typed property on the shape properties.
            c.SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CustGeom, custGeom);

            // Pushed so the child-list handlers below, which ask for a CT_CustomGeometry2D, can
            // reach it.
            Push(pm, custGeom);
        }

        /// <summary>
        /// Same pattern as LoadCustGeom, but the preset geometry is stored under the PresetGeom id
        /// and then pushed for its own nested elements.
        /// </summary>
        public static void LoadPrstGeom(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.CT_ShapeProperties_DML c = Get<Serialization.XLSX.DML.CT_ShapeProperties_DML>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_PresetGeometry2D prstGeom = new Core.CT_PresetGeometry2D();
            c.SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PresetGeom, prstGeom);

            Push(pm, prstGeom);
        }

        public static void LoadOff(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            // The offset belongs to a 2D transform, so it is dropped if no CT_Transform2D is
            // found.
            Core.CT_Transform2D c = Get<Core.CT_Transform2D>(pm, false);

            if (c == null)
            {
                return;
            }

            // The point is read in full from the current element by DMLUtils; it is not pushed, so
            // nothing nested inside the offset gets a parent from here.
            Core.CT_Point2D pt = Serialization.XLSX.DML.DMLUtils.Read_CT_Point2D(pm);
            c.Offset = pt;
        }

        /// <summary>
        /// Creates the guide list for the enclosing custom geometry and pushes it for the guide
        /// entries it will hold.
        /// </summary>
        public static void LoadGdLst(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_CustomGeometry2D c = Get<Core.CT_CustomGeometry2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_GeomGuideList gdLst = new Core.CT_GeomGuideList();
            // Assigning replaces any guide list already on the geometry, so a repeated gdLst
            // element keeps only the last one.
            c.GdLst = gdLst;

            Push(pm, gdLst);
        }

        /// <summary>
        /// Creates the adjust-handle list; LoadAhXY and LoadAhPolar add handles to it once it has
        /// been pushed.
        /// </summary>
        public static void LoadAhLst(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_CustomGeometry2D c = Get<Core.CT_CustomGeometry2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_AdjustHandleList ahLst = new Core.CT_AdjustHandleList();
            c.AhLst = ahLst;

            Push(pm, ahLst);
        }

        /// <summary>
        /// Creates the connection-site list; LoadCxn adds sites to it once it has been pushed.
        /// </summary>
        public static void LoadCxnLst(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_CustomGeometry2D c = Get<Core.CT_CustomGeometry2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_ConnectionSiteList cxnLst = new Core.CT_ConnectionSiteList();
            c.CxnLst = cxnLst;

            Push(pm, cxnLst);
        }

        /// <summary>
        /// Reads the text rectangle from the current element's attributes and assigns it straight
        /// to the geometry, with no push because the rectangle is complete after this read.
        /// </summary>
        public static void LoadRect(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_CustomGeometry2D c = Get<Core.CT_CustomGeometry2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_GeomRect rect = Serialization.XLSX.DML.DMLUtils.Read_CT_GeomRect(pm);
            c.Rect = rect;
        }

        /// <summary>
        /// Creates the path list and pushes it for the path elements it will contain.
        /// </summary>
        public static void LoadPathLst(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            // The path-command handlers further down look up a CT_Path2D, not this list.
            Core.CT_CustomGeometry2D c = Get<Core.CT_CustomGeometry2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_Path2DList pathLst = new Core.CT_Path2DList();
            c.PathLst = pathLst;

            Push(pm, pathLst);
        }

        /// <summary>
        /// Reads an XY adjust handle's attributes, appends it to the handle list in document order,
        /// and pushes it so LoadPos can set its position.
        /// </summary>
        public static void LoadAhXY(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_AdjustHandleList c = Get<Core.CT_AdjustHandleList>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_XYAdjustHandle xy = Serialization.XLSX.DML.DMLUtils.Read_CT_XYAdjustHandle(pm);
            // Handles is shared by XY and polar handles, so their relative order in the file is
            // kept.
            c.Handles.Add(xy);

            Push(pm, xy);
        }

        /// <summary>
        /// Same as LoadAhXY but for a polar handle, which also needs its position from LoadPos.
        /// </summary>
        public static void LoadAhPolar(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_AdjustHandleList c = Get<Core.CT_AdjustHandleList>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_PolarAdjustHandle polar = Serialization.XLSX.DML.DMLUtils.Read_CT_PolarAdjustHandle(pm);
            c.Handles.Add(polar);

            Push(pm, polar);
        }

        /// <summary>
        /// Sets the position of whichever parent is found among the types in the array.
        /// </summary>
        public static void LoadPos(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            // Only these three types are accepted as the owner of a pos element; for example, a
            // pos inside ahPolar reaches the CT_PolarAdjustHandle pushed by LoadAhPolar.
            Type[] _t = new Type[] { typeof(Core.CT_XYAdjustHandle), typeof(Core.CT_PolarAdjustHandle), typeof(Core.CT_ConnectionSite) };
            // Looks for a parent of one of the listed types that implements ISupportSetProperty; a
            // null result means none of the allowed owners is present and the position is dropped.
            Core.ISupportSetProperty c = Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(pm, _t, false);

            if (c == null)
            {
                return;
            }

            Core.CT_AdjPoint2D pos = Serialization.XLSX.DML.DMLUtils.Read_CT_AdjPoint2D(pm);
            // Setting through the Pos id lets one call serve all three owner types without a cast.
            c.SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Pos, pos);
        }

        /// <summary>
        /// Reads a connection site's attributes, appends it to the site list, and pushes it so its
        /// pos child is set by LoadPos.
        /// </summary>
        public static void LoadCxn(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_ConnectionSiteList c = Get<Core.CT_ConnectionSiteList>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_ConnectionSite cxn = Serialization.XLSX.DML.DMLUtils.Read_CT_ConnectionSite(pm);
            c.Cxn.Add(cxn);

            Push(pm, cxn);
        }

        /// <summary>
        /// Appends a close command to the current path; it is not pushed and reads no attributes.
        /// </summary>
        public static void LoadClose(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_Path2D c = Get<Core.CT_Path2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_Path2DClose cl = new Core.CT_Path2DClose();
            // Commands keeps file order, which is the order the path is drawn.
            c.Commands.Add(cl);
        }

        /// <summary>
        /// Appends an empty move-to command and pushes it; its target point arrives later through
        /// LoadPt_DML.
        /// </summary>
        public static void LoadMoveTo(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_Path2D c = Get<Core.CT_Path2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_Path2DMoveTo moveTo = new Core.CT_Path2DMoveTo();
            c.Commands.Add(moveTo);

            Push(pm, moveTo);
        }

        /// <summary>
        /// Appends an empty line-to command and pushes it so the following pt element can set its
        /// end point.
        /// </summary>
        public static void LoadLnTo(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_Path2D c = Get<Core.CT_Path2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_Path2DLineTo lnTo = new Core.CT_Path2DLineTo();
            c.Commands.Add(lnTo);

            Push(pm, lnTo);
        }

        /// <summary>
        /// An arc-to command is read whole from its attributes and not pushed, since its values
        /// come from the element itself rather than from pt children.
        /// </summary>
        public static void LoadArcTo(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_Path2D c = Get<Core.CT_Path2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_Path2DArcTo arcTo = Serialization.XLSX.DML.DMLUtils.Read_CT_Path2DArcTo(pm);
            c.Commands.Add(arcTo);
        }

        /// <summary>
        /// Appends an empty quadratic Bezier command and pushes it; each pt child is handed to it
        /// through SetProperty.
        /// </summary>
        public static void LoadQuadBezTo(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_Path2D c = Get<Core.CT_Path2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_Path2DQuadBezierTo quadBezTo = new Core.CT_Path2DQuadBezierTo();
            c.Commands.Add(quadBezTo);

            Push(pm, quadBezTo);
        }

        /// <summary>
        /// Appends an empty cubic Bezier command and pushes it; its pt children are handed to it
        /// through SetProperty.
        /// </summary>
        public static void LoadCubicBezTo(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Core.CT_Path2D c = Get<Core.CT_Path2D>(pm, false);

            if (c == null)
            {
                return;
            }

            Core.CT_Path2DCubicBezierTo cubicBezTo = new Core.CT_Path2DCubicBezierTo();
            c.Commands.Add(cubicBezTo);

            Push(pm, cubicBezTo);
        }

        /// <summary>
        /// Gives a point to the enclosing path command; arcTo and close are not in the accepted
        /// list, so a pt under them is dropped.
        /// </summary>
        public static void LoadPt_DML(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            // The four accepted types are the commands pushed by the handlers above.
            Type[] _t = new Type[] { typeof(Core.CT_Path2DMoveTo), typeof(Core.CT_Path2DLineTo), typeof(Core.CT_Path2DQuadBezierTo), typeof(Core.CT_Path2DCubicBezierTo) };
            Core.ISupportSetProperty c = Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(pm, _t, false);
            if (c == null)
            {
                return;
            }

            Core.CT_AdjPoint2D pt = Serialization.XLSX.DML.DMLUtils.Read_CT_AdjPoint2D(pm);
            // Each pt element makes one SetProperty call with the Point id, and the command object
            // decides how it stores the points it receives.
            c.SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Point, pt);
        }


        #region Chart Namespace

        /// <summary>
        /// Reads the auto-update flag of a chart's external-data reference.
        /// </summary>
        public static void LoadAutoUpdate(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_ExternalData c = Get<Serialization.XLSX.DML.Chart.CT_ExternalData>(pm, false);
            if (c == null)
            {
                return;
            }

            // The Chart namespace context is passed so CT_Boolean.Read takes the value from the
            // element in the chart namespace.
            Serialization.XLSX.CT_Boolean autoUpdate = Serialization.XLSX.CT_Boolean.Read(pm, Serialization.XLSX.ElementNamespaceContext.Chart);
            c.AutoUpdate = autoUpdate;
        }

        /// <summary>
        /// Builds the chart header/footer settings from the current element's three attributes and
        /// attaches them to the print settings.
        /// </summary>
        public static void LoadHeaderFooter(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_PrintSettings c = Get<Serialization.XLSX.DML.Chart.CT_PrintSettings>(pm, false);
            if (c == null)
            {
                return;
            }

            Boolean alignWithMargins;
            Boolean diffOddEven;
            Boolean diffFirst;
            // The three flags are read before the object exists and then copied in by the
            // initializer.
            Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart.Read(partManager, out alignWithMargins, out diffOddEven, out diffFirst);

            Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart headerFooter = new Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart
            {
                AlignWithMargins = alignWithMargins,
                DifferentOddEven = diffOddEven,
                DifferentFirst = diffFirst,
            };
            c.HeaderFooter = headerFooter;

            // Pushed so the odd, even and first header and footer handlers can store their text on
            // it.
            Push(pm, headerFooter);
        }

        /// <summary>
        /// Reads the six page margins from the current element's attributes and stores them on the
        /// print settings.
        /// </summary>
        public static void LoadPageMargins(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_PrintSettings c = Get<Serialization.XLSX.DML.Chart.CT_PrintSettings>(pm, false);
            if (c == null)
            {
                return;
            }

            Double l;
            Double r;
            Double t;
            Double b;
            Double header;
            Double footer;

            // All six values come back through out parameters and are assigned to the object at
            // once; it is not pushed because margins hold no child elements.
            Serialization.XLSX.DML.Chart.CT_PageMargins_Chart.Read(partManager, out l, out r, out t, out b, out header, out footer);

            Serialization.XLSX.DML.Chart.CT_PageMargins_Chart pageMargins = new Serialization.XLSX.DML.Chart.CT_PageMargins_Chart
            {
                L = l,
                R = r,
                T = t,
                B = b,
                Header = header,
                Footer = footer,
            };
            // Assigning replaces any earlier margins on the same print settings.
            c.PageMargins = pageMargins;
        }

        /// <summary>
        /// Reads the chart page setup attributes into nullable values and stores them as one object
        /// on the print settings.
        /// </summary>
        public static void LoadPageSetup(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_PrintSettings c = Get<Serialization.XLSX.DML.Chart.CT_PrintSettings>(pm, false);
            if (c == null)
            {
                return;
            }

            // The types are nullable so Read can leave a setting unset; out parameters must be
            // assigned by Read, so whatever it assigns replaces these initial nulls.
            UInt32? paperSize = null;
            UInt32? firstPageNumber = null;
            Serialization.XLSX.DML.Chart.ST_PageSetupOrientation? orientation = null;
            Boolean? blackAndWhite = null;
            Boolean? draft = null;
            Boolean? useFirstPageNumber = null;
            Int32? horizDpi = null;
            Int32? vertDpi = null;
            UInt32? copies = null;

            // The order of the out arguments here must match Read's signature, because several
            // share a type and a swap would still compile.
            Serialization.XLSX.DML.Chart.CT_PageSetup_Chart.Read(partManager, out paperSize, out firstPageNumber, out orientation, out blackAndWhite, out draft, out useFirstPageNumber, out horizDpi, out vertDpi, out copies);
            Serialization.XLSX.DML.Chart.CT_PageSetup_Chart pageSetup = new Serialization.XLSX.DML.Chart.CT_PageSetup_Chart()
            {
                BlackAndWhite = blackAndWhite,
                Copies = copies,
                Draft = draft,
                FirstPageNumber = firstPageNumber,
                HorizontalDpi = horizDpi,
                Orientation = orientation,
                PaperSize = paperSize,
                UseFirstPageNumber = useFirstPageNumber,
                VerticalDpi = vertDpi,
            };
            // Not pushed; page setup has no child element handlers here.
            c.PageSetup = pageSetup;
        }

        /// <summary>
        /// Stores the relationship id of the header/footer legacy drawing; the id is only kept here
        /// and is not resolved to a part.
        /// </summary>
        public static void LoadLegacyDrawingHF(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_PrintSettings c = Get<Serialization.XLSX.DML.Chart.CT_PrintSettings>(pm, false);
            if (c == null)
            {
                return;
            }

            Core.CT_RelId legacyDrawingHF = Serialization.XLSX.DML.Chart.DMLChartUtils.Read_CT_RelId(pm);
            c.LegacyDrawingHF = legacyDrawingHF;
        }

        /// <summary>
        /// Stores the element's text as the odd-page header; the five handlers below differ only in
        /// which header or footer property they set.
        /// </summary>
        public static void LoadOddHeader(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart c = Get<Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart>(pm, false);
            if (c == null)
            {
                return;
            }

            // The text comes from the read manager's current element value, not from an attribute.
            String oddHeader = pm.XmlReadManager.CurrentElementValue;
            c.OddHeader = oddHeader;
        }

        /// <summary>
        /// Stores the element's text as the odd-page footer on the header/footer object pushed by
        /// LoadHeaderFooter.
        /// </summary>
        public static void LoadOddFooter(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart c = Get<Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart>(pm, false);
            if (c == null)
            {
                return;
            }

            String oddFooter = pm.XmlReadManager.CurrentElementValue;
            c.OddFooter = oddFooter;
        }

        /// <summary>
        /// Stores the element's text as the even-page header; like the others, it does nothing if
        /// no header/footer object is found.
        /// </summary>
        public static void LoadEvenHeader(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart c = Get<Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart>(pm, false);
            if (c == null)
            {
                return;
            }

            String evenHeader = pm.XmlReadManager.CurrentElementValue;
            c.EvenHeader = evenHeader;
        }

        /// <summary>
        /// Stores the element's text as the even-page footer.
        /// </summary>
        public static void LoadEvenFooter(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart c = Get<Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart>(pm, false);
            if (c == null)
            {
                return;
            }

            String evenFooter = pm.XmlReadManager.CurrentElementValue;
            c.EvenFooter = evenFooter;
        }

        /// <summary>
        /// Stores the element's text as the first-page header.
        /// </summary>
        public static void LoadFirstHeader(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart c = Get<Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart>(pm, false);
            if (c == null)
            {
                return;
            }

            String firstHeader = pm.XmlReadManager.CurrentElementValue;
            c.FirstHeader = firstHeader;
        }

        /// <summary>
        /// Stores the element's text as the first-page footer; a repeated element overwrites the
        /// earlier text.
        /// </summary>
        public static void LoadFirstFooter(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            XLSX.PartManagers.ObjectModelChartPartManager pm = partManager as XLSX.PartManagers.ObjectModelChartPartManager;
            Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart c = Get<Serialization.XLSX.DML.Chart.CT_HeaderFooter_Chart>(pm, false);
            if (c == null)
            {
                return;
            }

            String firstFooter = pm.XmlReadManager.CurrentElementValue;
            c.FirstFooter = firstFooter;
        }

        #endregion Chart Namespace
    }
}
