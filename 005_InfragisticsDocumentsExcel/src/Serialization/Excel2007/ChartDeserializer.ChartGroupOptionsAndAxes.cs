/*
 * Builds chart object-model nodes from chart XML while a chart part is loaded. It covers
 * chart-group options (bar series lines and shapes, of-pie split settings, surface wireframe and
 * band formats, bubble settings) and axis settings. Each static Load handler casts the part
 * manager to ObjectModelChartPartManager and finds the expected parent object through Get<T> or
 * SerializationUtils.GetISupportSetPropertyImpl. It then reads the current element and attaches
 * the result to that parent, either through a typed property or through SetProperty with an
 * ElementPropertyIds key. Handlers for elements that contain child elements also Push the new
 * object, so the handlers for those children find it as their parent; the parent link is always
 * set before the Push.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

#region Infragistics Using

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using Infragistics.Documents.Excel.Serialization.XLSX;
	using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
	using System;
	using System.Collections.Generic;
	using System.Security.Cryptography;
	using Infragistics;
	using Infragistics.Documents.Excel;
	using IO = System.IO;

    #region ChartDeserializer

    internal partial class ChartDeserializer
    {
        #region LoadSerLines

        /// <summary>
        /// Handles the series-lines element under a bar or of-pie chart. It gives the parent an
        /// empty CT_ChartLines and pushes that same instance, so the element's nested content is
        /// loaded into the object the parent already references.
        /// </summary>
        public static void LoadSerLines(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            // The parent may be either chart type. GetISupportSetPropertyImpl returns it through
            // ISupportSetProperty, so one SetProperty call with a property id serves both types
            // without a type switch.
            Type[] parentTypes = new Type[]
            {
                typeof(CT_BarChart),
                typeof(CT_OfPieChart)
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            // With no bar or of-pie chart as the current parent, the element is ignored and
            // nothing is pushed. Child handlers then find no CT_ChartLines from this element.
            if (parent == null)
            {
                return;
            }

            // Create object for the optional element
            CT_ChartLines serLines = new CT_ChartLines();

            // Pass it up to the parent
            parent.SetProperty(ElementPropertyIds.SerLines, serLines);

            // Push the object for the next step in loading.
            Push(chartPartManager, serLines);
        }

        #endregion // LoadSerLines

        #region LoadShape

        /// <summary>
        /// Reads a shape value and stores it on a bar series or a 3-D bar chart. Nothing is pushed
        /// because the element carries only a value and has no children to load.
        /// </summary>
        public static void LoadShape(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_BarSer),
                typeof(CT_Bar3DChart)
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            if (parent == null)
            {
                return;
            }

            ST_Shape stShapeValue;
            // Read hands back the raw ST_Shape through an out parameter. The handler then wraps it
            // in a new CT_Shape_Chart, because the parent stores the wrapper type.
            CT_Shape_Chart.Read(chartPartManager, out stShapeValue);

            CT_Shape_Chart val = new CT_Shape_Chart();
            val.Val = stShapeValue;

            parent.SetProperty(ElementPropertyIds.Shape, val);
        }

        #endregion // LoadShape

        #region LoadOfPieType

        /// <summary>
        /// Reads the of-pie type value and stores it on the enclosing of-pie chart. The handler
        /// returns without reading when there is no such chart.
        /// </summary>
        public static void LoadOfPieType(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            // Get<T> returns a typed parent, so this group of of-pie handlers assigns strongly
            // typed properties directly instead of going through SetProperty and a property id.
            CT_OfPieChart parent = Get<CT_OfPieChart>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            ST_OfPieType stValue;
            CT_OfPieType.Read(chartPartManager, out stValue);

            CT_OfPieType val = new CT_OfPieType();
            val.Val = stValue;

            parent.OfPieType = val;
        }

        #endregion // LoadOfPieType

        #region LoadSplitType

        /// <summary>
        /// Same pattern as LoadOfPieType, but for the split type: the enum is read into an out
        /// value, wrapped in CT_SplitType and assigned to the of-pie chart.
        /// </summary>
        public static void LoadSplitType(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            CT_OfPieChart parent = Get<CT_OfPieChart>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            ST_SplitType stValue;
            CT_SplitType.Read(chartPartManager, out stValue);

            CT_SplitType val = new CT_SplitType();
            val.Val = stValue;

            parent.SplitType = val;
        }

        #endregion // LoadSplitType

        #region LoadSplitPos

        /// <summary>
        /// Reads the split position for an of-pie chart.
        /// </summary>
        public static void LoadSplitPos(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            CT_OfPieChart parent = Get<CT_OfPieChart>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            // Unlike the enum-valued handlers, CT_Double.Read builds and returns the wrapper
            // itself, so it can be assigned as is.
            CT_Double splitPos = CT_Double.Read(chartPartManager);
            parent.SplitPos = splitPos;
        }

        #endregion // LoadSplitPos

        #region LoadCustSplit

        /// <summary>
        /// Starts a custom-split group under an of-pie chart. The CT_CustSplit is pushed so that
        /// LoadSecondPiePt can find it as the parent for each point element inside the group.
        /// </summary>
        public static void LoadCustSplit(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            CT_OfPieChart parent = Get<CT_OfPieChart>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            // Create object for the group element
            CT_CustSplit custSplit = new CT_CustSplit();

            // The of-pie chart keeps the point list taken from the new CT_CustSplit, not the
            // CT_CustSplit wrapper. The wrapper serves only as the pushed parent for the point
            // elements.
            parent.CustSplit = custSplit.SecondPiePt;

            // Push the object for the next step in loading.
            Push(chartPartManager, custSplit);
        }

        #endregion // LoadCustSplit

        #region LoadSecondPieSize

        /// <summary>
        /// Reads the size of the second pie as a ushort and stores it, wrapped in CT_SecondPieSize,
        /// on the of-pie chart.
        /// </summary>
        public static void LoadSecondPieSize(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            CT_OfPieChart parent = Get<CT_OfPieChart>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            ushort usValue;
            CT_SecondPieSize.Read(chartPartManager, out usValue);

            CT_SecondPieSize val = new CT_SecondPieSize();
            val.Val = usValue;

            parent.SecondPieSize = val;
        }

        #endregion // LoadSecondPieSize

        #region LoadSecondPiePt

        /// <summary>
        /// Adds one point index to the custom-split group for each second-pie-point element, in
        /// document order. For example, three such elements leave SecondPiePt with three entries.
        /// </summary>
        public static void LoadSecondPiePt(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            CT_CustSplit parent = Get<CT_CustSplit>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            CT_UnsignedInt secondPiePt = CT_UnsignedInt.Read(chartPartManager, false);

            // The list is created only when the first point arrives, so a group with no point
            // elements leaves SecondPiePt as the CT_CustSplit left it.
            if (parent.SecondPiePt == null)
            {
                parent.SecondPiePt = new List<CT_UnsignedInt>();
            }
            parent.SecondPiePt.Add(secondPiePt);
        }

        #endregion // LoadSecondPiePt

        #region LoadWireframe

        /// <summary>
        /// Reads the wireframe flag for a 2-D or 3-D surface chart and hands it to the parent under
        /// the WireFrame property id.
        /// </summary>
        public static void LoadWireframe(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_SurfaceChart),
                typeof(CT_Surface3DChart)
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            if (parent == null)
            {
                return;
            }

            // The Boolean is read in the Chart namespace context, which tells CT_Boolean.Read
            // which element namespace applies.
            CT_Boolean wireframe = CT_Boolean.Read(chartPartManager,
                ElementNamespaceContext.Chart);

            // Pass it up to the parent
            parent.SetProperty(ElementPropertyIds.WireFrame, wireframe);
        }

        #endregion // LoadWireframe

        #region LoadBandFmts

        /// <summary>
        /// Starts the band-formats collection of a surface chart. It attaches the collection to the
        /// parent and pushes it so each band-format element can add itself.
        /// </summary>
        public static void LoadBandFmts(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_SurfaceChart),
                typeof(CT_Surface3DChart)
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            if (parent == null)
            {
                return;
            }

            // Create object for the optional element
            CT_BandFmts bandFmts = new CT_BandFmts();
            // The list must exist before any band format is read. LoadBandFmt calls
            // parent.BandFmt.Add with no null check, so without this line the first band format
            // would throw a NullReferenceException.
            bandFmts.BandFmt = new List<CT_BandFmt>();

            // Pass it up to the parent
            parent.SetProperty(ElementPropertyIds.BandFormats, bandFmts);

            // Push the object for the next step in loading.
            Push(chartPartManager, bandFmts);
        }

        #endregion // LoadBandFmts

        #region LoadBandFmt

        /// <summary>
        /// Adds one CT_BandFmt per band-format element, in document order, and pushes it so that
        /// element's children fill that item. For example, a collection holding two band formats
        /// ends with two list entries.
        /// </summary>
        public static void LoadBandFmt(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            // Band-format elements are accepted only where the current parent is a CT_BandFmts.
            // Any other parent makes the handler return without adding an item.
            CT_BandFmts parent = Get<CT_BandFmts>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            // Create element collection item
            CT_BandFmt bandFmt = new CT_BandFmt();

            // Pass it up to the parent
            parent.BandFmt.Add(bandFmt);

            // Push the object for the next step in loading.
            Push(chartPartManager, bandFmt);
        }

        #endregion // LoadBandFmt

        #region LoadBubbleScale

        /// <summary>
        /// Reads the bubble scale as a uint and stores it, wrapped in CT_BubbleScale, on the
        /// enclosing bubble chart.
        /// </summary>
        public static void LoadBubbleScale(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            CT_BubbleChart parent = Get<CT_BubbleChart>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            uint uintValue;
            CT_BubbleScale.Read(chartPartManager, out uintValue);

            CT_BubbleScale val = new CT_BubbleScale();
            val.Val = uintValue;

            parent.BubbleScale = val;
        }

        #endregion // LoadBubbleScale

        #region LoadShowNegBubbles

        /// <summary>
        /// Reads whether negative bubbles are shown and stores the CT_Boolean directly on the
        /// bubble chart. It uses the same Chart namespace context as the wireframe handler.
        /// </summary>
        public static void LoadShowNegBubbles(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            CT_BubbleChart parent = Get<CT_BubbleChart>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            CT_Boolean showNegBubbles = CT_Boolean.Read(chartPartManager,
                ElementNamespaceContext.Chart);
            parent.ShowNegBubbles = showNegBubbles;
        }

        #endregion // LoadShowNegBubbles

        #region LoadSizeRepresents

        /// <summary>
        /// Reads the size-represents enum and stores it, wrapped in CT_SizeRepresents, on the
        /// bubble chart.
        /// </summary>
        public static void LoadSizeRepresents(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            CT_BubbleChart parent = Get<CT_BubbleChart>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            ST_SizeRepresents stValue;
            CT_SizeRepresents.Read(chartPartManager, out stValue);

            CT_SizeRepresents val = new CT_SizeRepresents();
            val.Val = stValue;

            parent.SizeRepresents = val;
        }

        #endregion // LoadSizeRepresents

        #region LoadBubbleSize

        /// <summary>
        /// Gives a bubble series an empty numeric data source for its bubble sizes and pushes it,
        /// so the nested reference or literal elements load into it.
        /// </summary>
        public static void LoadBubbleSize(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            // The parent here is the series (CT_BubbleSer), not the chart. A bubble-size element
            // found directly under a bubble chart is ignored.
            CT_BubbleSer parent = Get<CT_BubbleSer>(chartPartManager, false);
            if (parent == null)
            {
                return;
            }

            // Create object for the optional element
            CT_NumDataSource bubbleSize = new CT_NumDataSource();

            // Pass it up to the parent
            parent.BubbleSize = bubbleSize;

            // Push the object for the next step in loading.
            Push(chartPartManager, bubbleSize);
        }

        #endregion // LoadBubbleSize

        #region LoadScaling

        /// <summary>
        /// Attaches an empty CT_Scaling to any of the four axis types and pushes it, so the scaling
        /// element's children fill it.
        /// </summary>
        public static void LoadScaling(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            // Every axis handler below repeats this same list of four axis types. Supporting
            // another axis type means updating each of those lists.
            Type[] parentTypes = new Type[]
            {
                typeof(CT_ValAx),
                typeof(CT_CatAx),
                typeof(CT_DateAx),
                typeof(CT_SerAx),
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            if (parent == null)
            {
                return;
            }

            // Create object for the optional element
            CT_Scaling scaling = new CT_Scaling();

            // Pass it up to the parent
            parent.SetProperty(ElementPropertyIds.Scaling, scaling);

            // Push the object for the next step in loading.
            Push(chartPartManager, scaling);
        }

        #endregion // LoadScaling

        #region LoadAxPos

        /// <summary>
        /// Reads the axis position enum and stores it, wrapped in CT_AxPos, on the axis under
        /// AxisPos.
        /// </summary>
        public static void LoadAxPos(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_ValAx),
                typeof(CT_CatAx),
                typeof(CT_DateAx),
                typeof(CT_SerAx),
            };

            // From here on, the axis handlers call SetProperty on the parent directly. They
            // therefore require one of the four axis types to be the current parent; a null parent
            // would make SetProperty throw a NullReferenceException.
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            ST_AxPos stValue;
            CT_AxPos.Read(chartPartManager, out stValue);

            CT_AxPos val = new CT_AxPos();
            val.Val = stValue;

            parent.SetProperty(ElementPropertyIds.AxisPos, val);
        }

        #endregion // LoadAxPos

        #region LoadMajorGridlines

        /// <summary>
        /// Same pattern as LoadSerLines, but on an axis: an empty CT_ChartLines is stored under
        /// MajorGridLines and pushed so its content loads into that instance.
        /// </summary>
        public static void LoadMajorGridlines(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_ValAx),
                typeof(CT_CatAx),
                typeof(CT_DateAx),
                typeof(CT_SerAx),
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            // Create object for the optional element
            CT_ChartLines majorGridlines = new CT_ChartLines();

            // Pass it up to the parent
            parent.SetProperty(ElementPropertyIds.MajorGridLines, majorGridlines);

            // Push the object for the next step in loading.
            Push(chartPartManager, majorGridlines);
        }

        #endregion // LoadMajorGridlines

        #region LoadMinorGridlines

        /// <summary>
        /// Same as LoadMajorGridlines, except that the object is stored under MinorGridLines, so
        /// the two gridline sets stay separate.
        /// </summary>
        public static void LoadMinorGridlines(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_ValAx),
                typeof(CT_CatAx),
                typeof(CT_DateAx),
                typeof(CT_SerAx),
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            // Create object for the optional element
            CT_ChartLines minorGridlines = new CT_ChartLines();

            // Pass it up to the parent
            parent.SetProperty(ElementPropertyIds.MinorGridLines, minorGridlines);

            // Push the object for the next step in loading.
            Push(chartPartManager, minorGridlines);
        }

        #endregion // LoadMinorGridlines

        #region LoadMajorTickMark

        /// <summary>
        /// Reads a tick-mark enum and stores it under MajorTickMark.
        /// </summary>
        public static void LoadMajorTickMark(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_ValAx),
                typeof(CT_CatAx),
                typeof(CT_DateAx),
                typeof(CT_SerAx),
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            ST_TickMark stValue;
            CT_TickMark.Read(chartPartManager, out stValue);

            CT_TickMark val = new CT_TickMark();
            val.Val = stValue;

            parent.SetProperty(ElementPropertyIds.MajorTickMark, val);
        }

        #endregion // LoadMajorTickMark

        #region LoadMinorTickMark

        /// <summary>
        /// Uses the same ST_TickMark type and reading steps as LoadMajorTickMark. The only
        /// difference is the MinorTickMark property id, which decides which of the two settings the
        /// value fills.
        /// </summary>
        public static void LoadMinorTickMark(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_ValAx),
                typeof(CT_CatAx),
                typeof(CT_DateAx),
                typeof(CT_SerAx),
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            ST_TickMark stValue;
            CT_TickMark.Read(chartPartManager, out stValue);

            CT_TickMark val = new CT_TickMark();
            val.Val = stValue;

            parent.SetProperty(ElementPropertyIds.MinorTickMark, val);
        }

        #endregion // LoadMinorTickMark

        #region LoadTickLblPos

        /// <summary>
        /// Reads the tick-label position enum and stores it, wrapped in CT_TickLblPos, on the axis
        /// under TickLabelPos.
        /// </summary>
        public static void LoadTickLblPos(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_ValAx),
                typeof(CT_CatAx),
                typeof(CT_DateAx),
                typeof(CT_SerAx),
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            ST_TickLblPos stValue;
            CT_TickLblPos.Read(chartPartManager, out stValue);

            CT_TickLblPos val = new CT_TickLblPos();
            val.Val = stValue;

            parent.SetProperty(ElementPropertyIds.TickLabelPos, val);
        }

        #endregion // LoadTickLblPos

        #region LoadCrossAx

        /// <summary>
        /// Reads an unsigned integer from the element and stores it on the axis under the CrossAxId
        /// property id.
        /// </summary>
        public static void LoadCrossAx(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_ValAx),
                typeof(CT_CatAx),
                typeof(CT_DateAx),
                typeof(CT_SerAx),
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            // This read passes true as its second argument, whereas LoadSecondPiePt passes false
            // for the same CT_UnsignedInt.Read call.
            CT_UnsignedInt crossAx = CT_UnsignedInt.Read(chartPartManager, true);

            // Pass it up to the parent
            parent.SetProperty(ElementPropertyIds.CrossAxId, crossAx);
        }

        #endregion // LoadCrossAx

        #region LoadCrosses

        /// <summary>
        /// Reads the crosses enum, wraps it in CT_Crosses and stores it on the axis under the
        /// Crosses property id.
        /// </summary>
        public static void LoadCrosses(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;

            Type[] parentTypes = new Type[]
            {
                typeof(CT_ValAx),
                typeof(CT_CatAx),
                typeof(CT_DateAx),
                typeof(CT_SerAx),
            };

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartPartManager,
                parentTypes, false);

            ST_Crosses stValue;
            CT_Crosses.Read(chartPartManager, out stValue);

            CT_Crosses val = new CT_Crosses();
            val.Val = stValue;

            parent.SetProperty(ElementPropertyIds.Crosses, val);

            // Unlike the other value-only axis handlers, this one also pushes the CT_Crosses
            // wrapper, so a later handler that looks for a CT_Crosses parent finds this same
            // instance.
            Push(chartPartManager, val);
        }

        #endregion // LoadCrosses

    }
		#endregion // ChartDeserializer
}
#endregion // Infragistics Using
