/*
 * Reads chart XML elements that hang off chart groups, axes, series, data points, trendlines and
 * error bars, and turns each one into an object-model value attached to its owner. Each loader
 * casts the incoming part manager to ObjectModelChartPartManager and finds the owner. For most
 * elements it asks SerializationUtils for an element of one of a listed set of types that supports
 * SetProperty. For children of a trendline or error bars it asks Get for that typed object.
 * Container elements are handed to Push, which is how the child loaders later find them through
 * Get. If no owner is found, the loader returns without storing the element's value.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007 {
    internal partial class ChartDeserializer {
        /// <summary>
        /// Handles axId, which can belong either to a chart group (area, line, bar, scatter and so
        /// on) or to one of the four axis types. The value is read as an unsigned integer and
        /// stored under ElementPropertyIds.axId on whichever listed element the lookup returns.
        /// </summary>
        public static void LoadAxId(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            // The list mixes chart-group types and axis types because the same element name is
            // used under both.
            Type[] axIdParents = new Type[]  {   typeof(CT_AreaChart), typeof(CT_Area3DChart),
                                                 typeof(CT_LineChart), typeof(CT_Line3DChart),
                                                 typeof(CT_StockChart), typeof(CT_RadarChart),
                                                 typeof(CT_ScatterChart), typeof(CT_BarChart),
                                                 typeof(CT_Bar3DChart), typeof(CT_SurfaceChart),
                                                 typeof(CT_Surface3DChart), typeof(CT_BubbleChart),
                                                 typeof(CT_ValAx), typeof(CT_CatAx),
                                                 typeof(CT_DateAx), typeof(CT_SerAx) };
            ISupportSetProperty parentElement =
                SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, axIdParents, false);

            // With no listed owner available, the value is not read here and axId is dropped.
            if (parentElement == null)
                return;

            CT_UnsignedInt value = CT_UnsignedInt.Read(
                objectModelPartManager,
                true
            );
            parentElement.SetProperty(ElementPropertyIds.axId, value);
        }

        /// <summary>
        /// Handles order, which has two different shapes depending on its owner. Under a trendline
        /// it is a CT_Order holding a byte. Under a series it is an unsigned integer stored through
        /// SetProperty.
        /// </summary>
        public static void LoadOrder(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            // CT_Trendline is listed together with the series types so that a single lookup covers
            // both owners. The branch below then tells them apart by type.
            Type[] serOrderParents = new Type[]  {   typeof(CT_Trendline), typeof(CT_AreaSer),
                                                     typeof(CT_LineSer), typeof(CT_RadarSer),
                                                     typeof(CT_ScatterSer), typeof(CT_PieSer),
                                                     typeof(CT_BarSer), typeof(CT_SurfaceSer),
                                                     typeof(CT_BubbleSer) };
            ISupportSetProperty parentElement =
                SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, serOrderParents, false);

            if (parentElement == null)
                return;

            // The trendline case is tested first because a trendline exposes a typed Order
            // property, not the generic SetProperty path used for series.
            CT_Trendline trendline = parentElement as CT_Trendline;
            if (trendline != null) {
                byte val = 0;
                // val starts at 0 and is then filled by CT_Order.Read, so if the read sets it to
                // nothing else the order stored is 0.
                CT_Order.Read(objectModelPartManager, out val);

                CT_Order order = new CT_Order() {
                    Val = val
                };
                trendline.Order = order;

                // Only the trendline branch pushes the new order object, so later loaders can
                // reach it through Get; the series branch pushes nothing.
                Push(objectModelPartManager, order);
            }
            else {
                CT_UnsignedInt value = CT_UnsignedInt.Read(
                    objectModelPartManager,
                    false
                );
                parentElement.SetProperty(ElementPropertyIds.order, value);
            }
        }

        /// <summary>
        /// Creates an empty data point for a series and pushes it. Nested elements such as
        /// invertIfNegative, bubble3D and explosion then find this CT_DPt as their owner.
        /// </summary>
        public static void LoadDPt(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            // Surface series are not listed, so a dPt under a surface series is not created by
            // this loader.
            Type[] dPtParents = new Type[]  {   typeof(CT_AreaSer),
                                                typeof(CT_LineSer), typeof(CT_RadarSer),
                                                typeof(CT_ScatterSer), typeof(CT_PieSer),
                                                typeof(CT_BarSer), typeof(CT_BubbleSer) };
            ISupportSetProperty parentElement =
                SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, dPtParents, false);

            if (parentElement == null)
                return;
            // The point starts empty. It is attached to the series before its children are read,
            // so the series already holds the same instance that those children fill in.
            CT_DPt dataPoint = new CT_DPt();
            parentElement.SetProperty(ElementPropertyIds.dPt, dataPoint);
            Push(objectModelPartManager, dataPoint);
        }

        /// <summary>
        /// Creates an empty trendline, attaches it to the series and pushes it. The trendline child
        /// loaders further down can only store their values while Get still returns this trendline.
        /// </summary>
        public static void LoadTrendline(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            // Only area, line, scatter, bar and bubble series are listed here; radar, pie and
            // surface series get no trendline from this loader.
            Type[] trendlineParents = new Type[]  {   typeof(CT_AreaSer),
                                                      typeof(CT_LineSer), typeof(CT_ScatterSer),
                                                      typeof(CT_BarSer), typeof(CT_BubbleSer) };
            ISupportSetProperty parentElement =
                SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, trendlineParents, false);

            if (parentElement == null)
                return;
            CT_Trendline trendline = new CT_Trendline();
            parentElement.SetProperty(ElementPropertyIds.trendline, trendline);
            Push(objectModelPartManager, trendline);
        }

        /// <summary>
        /// Creates an empty error-bars object and pushes it the same way as a trendline. errDir,
        /// errBarType, errValType, noEndCap and val then use Get to find it.
        /// </summary>
        public static void LoadErrBars(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            Type[] errBarsParents = new Type[]  {   typeof(CT_AreaSer),
                                                    typeof(CT_LineSer), typeof(CT_ScatterSer),
                                                    typeof(CT_BarSer), typeof(CT_BubbleSer) };
            ISupportSetProperty parentElement =
                SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, errBarsParents, false);

            if (parentElement == null)
                return;
            CT_ErrBars errBars = new CT_ErrBars();
            parentElement.SetProperty(ElementPropertyIds.errBars, errBars);
            Push(objectModelPartManager, errBars);
        }

        /// <summary>
        /// Creates the category axis data source for a series and pushes it so its content can be
        /// loaded into it.
        /// </summary>
        public static void LoadCat(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            // Scatter and bubble series are not listed, so a cat element under them is not
            // attached by this loader.
            Type[] axDataSourceParents = new Type[] {   typeof(CT_AreaSer), typeof(CT_LineSer),
                                                        typeof(CT_RadarSer), typeof(CT_PieSer), typeof(CT_BarSer),
                                                        typeof(CT_SurfaceSer) };
            ISupportSetProperty parentElement =
                SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, axDataSourceParents, false);

            if (parentElement == null)
                return;
            CT_AxDataSource dataSource = new CT_AxDataSource();
            parentElement.SetProperty(ElementPropertyIds.cat, dataSource);
            Push(objectModelPartManager, dataSource);
        }

        /// <summary>
        /// val means two different things. Inside error bars it is a plain double. Inside a series
        /// it is a numeric data source container that gets pushed.
        /// </summary>
        public static void LoadVal(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

            // The error-bars lookup runs first because error bars sit inside a series. If the
            // series lookup ran first, it could also succeed for a val nested in errBars and
            // wrongly create a data source.
            CT_ErrBars errBars = Get<CT_ErrBars>(objectModelPartManager, false);
            if (errBars != null) {
                errBars.Val = CT_Double.Read(objectModelPartManager);
            }
            else {
                // As with cat, scatter and bubble series are not in this list, so a val under them
                // is not stored by this branch.
                Type[] numDataSourceParents = new Type[] {   typeof(CT_AreaSer), typeof(CT_LineSer),
                                                             typeof(CT_RadarSer), typeof(CT_PieSer), typeof(CT_BarSer),
                                                             typeof(CT_SurfaceSer) };
                ISupportSetProperty parentElement =
                    SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, numDataSourceParents, false);

                if (parentElement == null)
                    return;
                CT_NumDataSource dataSource = new CT_NumDataSource();
                parentElement.SetProperty(ElementPropertyIds.val, dataSource);
                Push(objectModelPartManager, dataSource);
            }
        }

        /// <summary>
        /// Reads a chart-namespace boolean and stores it as invertIfNegative on a data point, a bar
        /// series or a bubble series, whichever the lookup returns.
        /// </summary>
        public static void LoadInvertIfNegative(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            Type[] invertIfNegativeParents = new Type[] {   typeof(CT_DPt), typeof(CT_BarSer), typeof(CT_BubbleSer) };
            ISupportSetProperty parentElement =
                SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, invertIfNegativeParents, false);
            if (parentElement == null)
                return;

            CT_Boolean boolean = CT_Boolean.Read(
                objectModelPartManager,
                ElementNamespaceContext.Chart
            );
            parentElement.SetProperty(ElementPropertyIds.invertIfNegative, boolean);
        }

        /// <summary>
        /// bubble3D can be set at three levels: on a single data point, on a bubble series or on
        /// the bubble chart group. All three are offered to the same lookup.
        /// </summary>
        public static void LoadBubble3D(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

            ISupportSetProperty parentElement =
                SerializationUtils.GetISupportSetPropertyImpl(
                    objectModelPartManager,
                    new Type[] { typeof(CT_DPt), typeof(CT_BubbleChart), typeof(CT_BubbleSer) },
                    false
                );
            // Returning early skips CT_Boolean.Read, so for an unowned element nothing is read by
            // this loader.
            if (parentElement == null)
                return;

            CT_Boolean bubble3D = CT_Boolean.Read(
                objectModelPartManager,
                ElementNamespaceContext.Chart
            );

            parentElement.SetProperty(ElementPropertyIds.bubble3D, bubble3D);
        }

        /// <summary>
        /// explosion is only accepted on pie series and on data points. Under any other owner the
        /// lookup returns null and the value is ignored.
        /// </summary>
        public static void LoadExplosion(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

            Type[] pieChartSerParents = new Type[] {   typeof(CT_DPt), typeof(CT_PieSer) };
            ISupportSetProperty parentElement =
                SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, pieChartSerParents, false);
            if (parentElement == null)
                return;

            // The explosion amount is read as an unsigned integer and stored without any range
            // check in this method.
            CT_UnsignedInt explosion = CT_UnsignedInt.Read(
                objectModelPartManager,
                false
            );
            parentElement.SetProperty(ElementPropertyIds.explosion, explosion);
        }

        /// <summary>
        /// The trendline child loaders from here through LoadTrendlineLbl share one pattern. Each
        /// gets the current CT_Trendline through Get and returns silently if there is none. Each
        /// reads a value and assigns it to a typed property rather than going through SetProperty.
        /// </summary>
        public static void LoadTrendlineType(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

            CT_Trendline parentElement = Get<CT_Trendline>(objectModelPartManager, false);
            if (parentElement == null) return;
            ST_TrendlineType val;
            // The enum comes back through an out parameter and is wrapped in a new
            // CT_TrendlineType before assignment, so the trendline never holds the reader's own
            // object.
            CT_TrendlineType.Read(objectModelPartManager, out val);
            CT_TrendlineType trendlineType = new CT_TrendlineType() { Val = val };
            parentElement.TrendlineType = trendlineType;
        }

        public static void LoadPeriod(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

            CT_Trendline parentElement = Get<CT_Trendline>(objectModelPartManager, false);
            if (parentElement == null) return;
            byte val;
            // The period is read as a byte, so values are limited to 0 through 255 by the type.
            CT_Period.Read(objectModelPartManager, out val);
            CT_Period period = new CT_Period() { Val = val };
            parentElement.Period = period;
        }

        public static void LoadForward(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            CT_Trendline parentElement = Get<CT_Trendline>(objectModelPartManager, false);
            if (parentElement == null) return;
            // The forward and backward loaders differ only in which trendline property receives
            // the double that is read.
            CT_Double forward = CT_Double.Read(
                objectModelPartManager
            );

            parentElement.Forward = forward;
        }

        public static void LoadBackward(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            CT_Trendline parentElement = Get<CT_Trendline>(objectModelPartManager, false);
            if (parentElement == null) return;
            CT_Double backward = CT_Double.Read(
                objectModelPartManager
            );

            parentElement.Backward = backward;
        }

        /// <summary>
        /// Stores the intercept as a CT_Double on the current trendline.
        /// </summary>
        public static void LoadIntercept(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            CT_Trendline parentElement = Get<CT_Trendline>(objectModelPartManager, false);
            if (parentElement == null) return;
            CT_Double intercept = CT_Double.Read(
                objectModelPartManager
            );

            parentElement.Intercept = intercept;
        }

        /// <summary>
        /// The two display flags are read as chart-namespace booleans, the same way
        /// invertIfNegative and bubble3D are.
        /// </summary>
        public static void LoadDispRSqr(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            CT_Trendline parentElement = Get<CT_Trendline>(objectModelPartManager, false);
            if (parentElement == null) return;
            CT_Boolean boolean = CT_Boolean.Read(
                objectModelPartManager,
                ElementNamespaceContext.Chart
            );

            parentElement.DispRSqr = boolean;
        }

        public static void LoadDispEq(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            CT_Trendline parentElement = Get<CT_Trendline>(objectModelPartManager, false);
            if (parentElement == null) return;
            CT_Boolean boolean = CT_Boolean.Read(
                objectModelPartManager,
                ElementNamespaceContext.Chart
            );

            parentElement.DispEq = boolean;
        }

        /// <summary>
        /// Creates an empty trendline label and pushes it. Its nested elements can then reach it,
        /// just as the trendline itself is reachable by this loader.
        /// </summary>
        public static void LoadTrendlineLbl(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            CT_Trendline parentElement = Get<CT_Trendline>(objectModelPartManager, false);
            if (parentElement == null) return;
            CT_TrendlineLbl trendlineLbl = new CT_TrendlineLbl();
            parentElement.TrendlineLbl = trendlineLbl;
            Push(objectModelPartManager, trendlineLbl);
        }

        /// <summary>
        /// The error-bar child loaders below follow the trendline pattern. Each needs Get to return
        /// CT_ErrBars, reads an enum or boolean, and assigns it to a typed property.
        /// </summary>
        public static void LoadErrDir(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            CT_ErrBars parentElement = Get<CT_ErrBars>(objectModelPartManager, false);
            if (parentElement == null) return;
            ST_ErrDir val;
            // The direction enum is copied into a new CT_ErrDir before it is assigned.
            CT_ErrDir.Read(objectModelPartManager, out val);
            CT_ErrDir errDir = new CT_ErrDir() { Val = val };
            parentElement.ErrDir = errDir;
        }

        public static void LoadErrBarType(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            CT_ErrBars parentElement = Get<CT_ErrBars>(objectModelPartManager, false);
            if (parentElement == null) return;
            ST_ErrBarType val;
            // Error bar type and value type are read the same way, each into its own wrapper
            // object.
            CT_ErrBarType.Read(objectModelPartManager, out val);
            CT_ErrBarType errBarType = new CT_ErrBarType() { Val = val };
            parentElement.ErrBarType = errBarType;
        }

        public static void LoadErrValType(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            CT_ErrBars parentElement = Get<CT_ErrBars>(objectModelPartManager, false);
            if (parentElement == null) return;
            ST_ErrValType val;
            CT_ErrValType.Read(objectModelPartManager, out val);
            CT_ErrValType errValType = new CT_ErrValType() { Val = val };
            parentElement.ErrValType = errValType;
        }

        /// <summary>
        /// Like the other error-bar children, a noEndCap with no current error bars is dropped
        /// without being read.
        /// </summary>
        public static void LoadNoEndCap(XmlPartManagerBase partManager) {
            ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;
            CT_ErrBars parentElement = Get<CT_ErrBars>(objectModelPartManager, false);
            if (parentElement == null) return;
            CT_Boolean boolean = CT_Boolean.Read(
                objectModelPartManager,
                ElementNamespaceContext.Chart
            );

            parentElement.NoEndCap = boolean;
        }
    }
}
