/*
 * Handlers for chart XML elements build the object model for titles, plot area, legend, 3D walls,
 * protection flags, pivot sources, text and extension lists; each is called with the part manager
 * while the reader sits on one element. Container elements follow one pattern: find the owning
 * object, create the child model object, attach it to that owner, then Push the child so handlers
 * for nested elements can find it as their owner. The owner is found either through
 * SerializationUtils.GetISupportSetPropertyImpl with a list of candidate types or through Get<T>.
 * Leaf elements such as booleans, names and enum values read the current element's value and
 * assign it to the owner without pushing. When no owner is found a handler returns without
 * attaching anything, so an element in an unexpected place is dropped, and a parent's handler must
 * have run and pushed before its children are handled.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartDeserializer
    {
        #region Methods
        #region Static
        #region Public

        #region LoadExtLst_DML
        /// <summary>
        /// Loads a ext_lst_dml (12) element from the current document.
        /// </summary>
        public static void LoadExtLst_DML(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            // The extension list may belong to any of these twelve drawing types; if none of them
            // is found as the current owner, no list is attached or pushed.
            Type[] types = new Type[]
                {
                    typeof(CT_ColorMapping),
                    typeof(CT_TextBodyProperties_DML),
                    typeof(CT_Scene3D),
                    typeof(CT_Backdrop),
                    typeof(CT_Shape3D),
                    typeof(CT_TextListStyle_DML),
                    typeof(CT_TextParagraphProperties_DML),
                    typeof(CT_Blip_DML),
                    typeof(CT_TextCharacterProperties_DML),
                    typeof(CT_LineProperties_DML),
                    typeof(CT_Hyperlink),
                    typeof(CT_ShapeProperties_DML)
                };
            var objPartManager = partManager as ObjectModelChartPartManager;
            // The list is created before the owner check, but it is only used when an owner is
            // found below.
            var box = new CT_OfficeArtExtensionList();
            // A null result means no owner of a listed type was found, so the element is ignored.
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, types);
            if (isp == null)
                return;
            // Attaching through the generic SetProperty call lets one code path serve all twelve
            // owner types with the same ElementPropertyIds.List id.
            isp.SetProperty(ElementPropertyIds.List, box);
            // Pushed so LoadExt_DML, which looks up CT_OfficeArtExtensionList with Get, can append
            // its entries to this list.
            Push(objPartManager, box);
            #endregion // Infrastructure
        }
        #endregion // LoadExtLst_DML

        #region LoadExt_DML
        /// <summary>
        /// Loads a ext_dml (13) element from the current document.
        /// </summary>
        public static void LoadExt_DML(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            string uri = null;
            // The uri attribute is read before the owner lookup, so it is consumed even when the
            // extension is later discarded because no list is open.
            CT_OfficeArtExtension.Read(objPartManager, out uri);
            // Only the uri is stored on the new extension; this handler captures nothing else from
            // the ext element.
            var officeArtExtension = new CT_OfficeArtExtension
            {
                Uri = uri
            };
            // Looks for the list that LoadExtLst_DML pushed; with no open list the extension is
            // dropped.
            var box = Get<CT_OfficeArtExtensionList>(objPartManager, false);
            if (box == null)
                return;
            // Each ext element appends one entry, so several ext elements in one list keep their
            // document order.
            box.Group.Ext.Add(officeArtExtension);
            #endregion // Infrastructure
        }
        #endregion // LoadExt_DML

        #region LoadName
        /// <summary>
        /// Loads a name (74) element from the current document.
        /// </summary>
        public static void LoadName(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            // A name element may sit under a pivot source or a trendline; both owners receive the
            // text under the same property id.
            Type[] types = new Type[]
                {
                    typeof(CT_PivotSource), 
                    typeof(CT_Trendline),
                };
            var objPartManager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, types);
            // With neither owner type found, the element's text is not read at all.
            if (isp == null)
                return;

            var manager = objPartManager.XmlReadManager;
            // The name is carried in the element's text content rather than in an attribute, so it
            // comes from CurrentElementValue.
            var str = manager.CurrentElementValue;
            isp.SetProperty(ElementPropertyIds.PivotSourceName, str);
            #endregion // Infrastructure
        }
        #endregion // LoadName

        #region LoadFmtId
        /// <summary>
        /// Loads a fmtId (76) element from the current document.
        /// </summary>
        public static void LoadFmtId(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // fmtId only has meaning inside a pivot source, so it is applied to the enclosing
            // CT_PivotSource and skipped elsewhere.
            var box = Get<CT_PivotSource>(objPartManager, false);
            if (box == null)
                return;
            // The number is kept in its CT_UnsignedInt wrapper rather than stored as a plain
            // integer.
            var fmtId = CT_UnsignedInt.Read(objPartManager, false);
            box.FmtId = fmtId;
            #endregion // Infrastructure
        }
        #endregion // LoadFmtId

        #region LoadChartObject
        /// <summary>
        /// Loads a chartObject (79) element from the current document.
        /// </summary>
        public static void LoadChartObject(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // chartObject, data, formatting, selection and userInterface are sibling flags of one
            // CT_Protection; each handler sets only its own property and leaves the others
            // untouched.
            var box = Get<CT_Protection>(objPartManager, false);
            if (box == null)
                return;
            // Chart booleans are read in the Chart namespace context, the same context used by
            // every CT_Boolean.Read call in these handlers.
            var chartObject = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            box.ChartObject = chartObject;
            #endregion // Infrastructure
        }
        #endregion // LoadChartObject

        #region LoadData
        /// <summary>
        /// Loads a data (80) element from the current document.
        /// </summary>
        public static void LoadData(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // Same lookup as the other protection flags; without an enclosing CT_Protection the
            // value is dropped.
            var box = Get<CT_Protection>(objPartManager, false);
            if (box == null)
                return;
            var data = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            // Sets only the Data flag of the protection object.
            box.Data = data;
            #endregion // Infrastructure
        }
        #endregion // LoadData

        #region LoadFormatting
        /// <summary>
        /// Loads a formatting (86) element from the current document.
        /// </summary>
        public static void LoadFormatting(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // Same lookup as the other protection flags; without an enclosing CT_Protection the
            // value is dropped.
            var box = Get<CT_Protection>(objPartManager, false);
            if (box == null)
                return;
            var formatting = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            // Sets only the Formatting flag of the protection object.
            box.Formatting = formatting;
            #endregion // Infrastructure
        }
        #endregion // LoadFormatting

        #region LoadSelection
        /// <summary>
        /// Loads a selection (89) element from the current document.
        /// </summary>
        public static void LoadSelection(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // Same lookup as the other protection flags; without an enclosing CT_Protection the
            // value is dropped.
            var box = Get<CT_Protection>(objPartManager, false);
            if (box == null)
                return;
            var selection = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            // Sets only the Selection flag of the protection object.
            box.Selection = selection;
            #endregion // Infrastructure
        }
        #endregion // LoadSelection

        #region LoadUserInterface
        /// <summary>
        /// Loads a userInterface (91) element from the current document.
        /// </summary>
        public static void LoadUserInterface(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // Same lookup as the other protection flags; without an enclosing CT_Protection the
            // value is dropped.
            var box = Get<CT_Protection>(objPartManager, false);
            if (box == null)
                return;
            var userInterface = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            // Sets only the UserInterface flag of the protection object.
            box.UserInterface = userInterface;
            #endregion // Infrastructure
        }
        #endregion // LoadUserInterface

        #region LoadTitle
        /// <summary>
        /// Loads a title (94) element from the current document.
        /// </summary>
        public static void LoadTitle(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // A title can be the chart's own title or the title of any of the four axis kinds
            // listed here; all of them receive it under ElementPropertyIds.Title.
            Type[] types = new Type[]
                {
                    typeof(CT_Chart), 
                    typeof(CT_ValAx), 
                    typeof(CT_CatAx), 
                    typeof(CT_DateAx),
                    typeof(CT_SerAx),
                };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, types);
            // A title found under any other owner is ignored, and nothing is pushed for its
            // children.
            if (isp == null)
                return;
            var box = new CT_Title();
            isp.SetProperty(ElementPropertyIds.Title, box);
            // Pushed so the tx, layout and overlay handlers, which all list CT_Title among their
            // owner types, attach their objects to this title.
            Push(objPartManager, box);
            #endregion // Infrastructure
        }
        #endregion // LoadTitle

        #region LoadAutoTitleDeleted
        /// <summary>
        /// Loads a autoTitleDeleted (95) element from the current document.
        /// </summary>
        public static void LoadAutoTitleDeleted(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // autoTitleDeleted is a chart-level flag, so it is applied only when a CT_Chart is the
            // current owner.
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            var autoTitleDeleted = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            box.AutoTitleDeleted = autoTitleDeleted;
            #endregion // Infrastructure
        }
        #endregion // LoadAutoTitleDeleted

        #region LoadPivotFmts
        /// <summary>
        /// Loads a pivotFmts (96) element from the current document.
        /// </summary>
        public static void LoadPivotFmts(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // Pivot formats belong to the chart itself; without a CT_Chart owner nothing is
            // created or pushed.
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            // The wrapper starts with an empty PivotFmt list, so the collection is never null when
            // nested entries are handled.
            var pivotFmts = new CT_PivotFmts
            {
                PivotFmt = new List<CT_PivotFmt>(),
            };
            // The chart's PivotFmts property takes a List<CT_PivotFmt>, so the wrapper is cast to
            // that type before it is assigned.
            box.PivotFmts = (List<CT_PivotFmt>)pivotFmts;
            // The wrapper, not the cast list, is pushed as the owner for nested elements.
            Push(objPartManager, pivotFmts);
            #endregion // Infrastructure
        }
        #endregion // LoadPivotFmts

        #region LoadView3D
        /// <summary>
        /// Loads a view3D (98) element from the current document.
        /// </summary>
        public static void LoadView3D(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            var view3D = new CT_View3D();
            // view3D is stored on the chart before it is pushed, so it stays attached even if none
            // of its child elements appear.
            box.View3D = view3D;
            // Pushed so handlers for the view's child elements find it as their owner.
            Push(objPartManager, view3D);
            #endregion // Infrastructure
        }
        #endregion // LoadView3D

        #region LoadFloor
        /// <summary>
        /// Loads a floor (110) element from the current document.
        /// </summary>
        public static void LoadFloor(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            // floor, sideWall and backWall all use CT_Surface; only the CT_Chart property that
            // stores the surface differs.
            var floor = new CT_Surface();
            box.Floor = floor;
            // Pushed so the surface's child elements attach to the floor rather than to the chart.
            Push(objPartManager, floor);
            #endregion // Infrastructure
        }
        #endregion // LoadFloor

        #region LoadSideWall
        /// <summary>
        /// Loads a sideWall (113) element from the current document.
        /// </summary>
        public static void LoadSideWall(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            var sideWall = new CT_Surface();
            box.SideWall = sideWall;
            // Pushed so the surface's child elements attach to the side wall.
            Push(objPartManager, sideWall);
            #endregion // Infrastructure
        }
        #endregion // LoadSideWall

        #region LoadBackWall
        /// <summary>
        /// Loads a backWall (116) element from the current document.
        /// </summary>
        public static void LoadBackWall(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            var backWall = new CT_Surface();
            box.BackWall = backWall;
            // Pushed so the surface's child elements attach to the back wall.
            Push(objPartManager, backWall);
            #endregion // Infrastructure
        }
        #endregion // LoadBackWall

        #region LoadPlotArea
        /// <summary>
        /// Loads a plotArea (118) element from the current document.
        /// </summary>
        public static void LoadPlotArea(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            var plotArea = new CT_PlotArea();
            // The plot area is attached to the chart before it is pushed, so an empty plotArea
            // element still leaves a non-null PlotArea.
            box.PlotArea = plotArea;
            // Pushed so nested elements such as layout, which lists CT_PlotArea among its owners,
            // attach here.
            Push(objPartManager, plotArea);
            #endregion // Infrastructure
        }
        #endregion // LoadPlotArea

        #region LoadLegend
        /// <summary>
        /// Loads a legend (125) element from the current document.
        /// </summary>
        public static void LoadLegend(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            // LegendEntry and ExtLst start as empty lists, so the legend's collections are
            // non-null even when the element has no such children.
            var legend = new CT_Legend
            {
                LegendEntry = new List<CT_LegendEntry>(),
                ExtLst = new List<CT_Extension>(),
            };
            box.Legend = legend;
            // Pushed so the layout and overlay handlers, which accept CT_Legend as an owner,
            // attach their values to this legend.
            Push(objPartManager, legend);
            #endregion // Infrastructure
        }
        #endregion // LoadLegend

        #region LoadPlotVisOnly
        /// <summary>
        /// Loads a plotVisOnly (128) element from the current document.
        /// </summary>
        public static void LoadPlotVisOnly(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            var plotVisOnly = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            box.PlotVisOnly = plotVisOnly;
            #endregion // Infrastructure
        }
        #endregion // LoadPlotVisOnly

        #region LoadDispBlanksAs
        /// <summary>
        /// Loads a dispBlanksAs (129) element from the current document.
        /// </summary>
        public static void LoadDispBlanksAs(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            ST_DispBlanksAs val;
            // The enum value is read out first and then wrapped, because the chart stores a
            // CT_DispBlanksAs object rather than the bare ST_DispBlanksAs value.
            CT_DispBlanksAs.Read(objPartManager, out val);
            var dispBlanksAs = new CT_DispBlanksAs
            {
                Val = val
            };
            // This is a leaf element, so the wrapper is assigned but not pushed.
            box.DispBlanksAs = dispBlanksAs;
            #endregion // Infrastructure
        }
        #endregion // LoadDispBlanksAs

        #region LoadShowDLblsOverMax
        /// <summary>
        /// Loads a showDLblsOverMax (131) element from the current document.
        /// </summary>
        public static void LoadShowDLblsOverMax(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // showDLblsOverMax is a chart-level flag; without a CT_Chart owner it is dropped.
            var box = Get<CT_Chart>(objPartManager, false);
            if (box == null)
                return;
            var showDLblsOverMax = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            box.ShowDLblsOverMax = showDLblsOverMax;
            #endregion // Infrastructure
        }
        #endregion // LoadShowDLblsOverMax

        #region LoadTx
        /// <summary>
        /// Loads a tx (133) element from the current document.
        /// </summary>
        public static void LoadTx(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // tx has two forms: text under titles and labels becomes CT_Tx, and text under a
            // series becomes CT_SerTx. CT_Tx is tried first, so the series form is only tried when
            // no title or label owner is found.
            if (TryLoad_CT_Tx(objPartManager))
                return;
            // If neither form finds an owner, the method ends without pushing anything, and a
            // nested strRef then has no CT_Tx or CT_SerTx to attach to.
            if (TryLoad_CT_SerTx(objPartManager))
                return;
            #endregion // Infrastructure
        }

        #region TryLoad_CT_Tx
        /// <summary>
        /// Returns true only when a title or label owner was found and a CT_Tx was attached and
        /// pushed; false tells LoadTx to try the series form.
        /// </summary>
        private static bool TryLoad_CT_Tx(XmlPartManagerBase pm)
        {
            Type[] types = new Type[]
                {
                    typeof(CT_Title), 
                    typeof(CT_DLbl), 
                    typeof(CT_TrendlineLbl), 
                    typeof(CT_DispUnitsLbl),
                };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, types);
            if (isp == null)
                return false;
            var box = new CT_Tx();
            // Both tx forms use ElementPropertyIds.ChartText, so which object is created depends
            // only on the type of owner that was found.
            isp.SetProperty(ElementPropertyIds.ChartText, box);
            // Pushed so a nested strRef, which accepts CT_Tx as an owner, attaches to this text.
            Push(pm, box);
            return true;
        }
        #endregion // TryLoad_CT_Tx

        #region TryLoad_CT_SerTx
        /// <summary>
        /// Covers the eight series types listed below; returns false when none of them is the
        /// owner, which leaves the tx element unhandled.
        /// </summary>
        private static bool TryLoad_CT_SerTx(XmlPartManagerBase pm)
        {
            Type[] types = new Type[]
                {
                    typeof(CT_AreaSer),
                    typeof(CT_BarSer),
                    typeof(CT_PieSer),
                    typeof(CT_LineSer),
                    typeof(CT_BubbleSer),
                    typeof(CT_SurfaceSer),
                    typeof(CT_ScatterSer),
                    typeof(CT_RadarSer),
                };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, types);
            if (isp == null)
                return false;
            var box = new CT_SerTx();
            // Uses the same ChartText id as the CT_Tx path, so a series receives its name text
            // through the same property.
            isp.SetProperty(ElementPropertyIds.ChartText, box);
            // Pushed so a nested strRef, which accepts CT_SerTx as an owner, attaches to this
            // series text.
            Push(pm, box);
            return true;
        }
        #endregion // TryLoad_CT_SerTx

        #endregion // LoadTx

        #region LoadLayout
        /// <summary>
        /// Loads a layout (171) element from the current document.
        /// </summary>
        public static void LoadLayout(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // A layout may belong to a title, data label, plot area, trendline label,
            // display-units label or legend; every one of them receives a CT_Layout under
            // ElementPropertyIds.Layout.
            Type[] types = new Type[]
                {
                    typeof(CT_Title), 
                    typeof(CT_DLbl), 
                    typeof(CT_PlotArea), 
                    typeof(CT_TrendlineLbl),
                    typeof(CT_DispUnitsLbl),
                    typeof(CT_Legend),
                };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, types);
            // With none of the six owner types found, the layout and any of its children are not
            // attached.
            if (isp == null)
                return;
            var box = new CT_Layout();
            isp.SetProperty(ElementPropertyIds.Layout, box);
            // Pushed so handlers for the layout's child elements find it as their owner.
            Push(objPartManager, box);
            #endregion // Infrastructure
        }
        #endregion // LoadLayout

        #region LoadOverlay
        /// <summary>
        /// Loads a overlay (172) element from the current document.
        /// </summary>
        public static void LoadOverlay(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // overlay applies only to titles and legends; under any other owner it is ignored.
            Type[] types = new Type[]
                {
                    typeof(CT_Title), 
                    typeof(CT_Legend),
                };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, types);
            if (isp == null)
                return;
            // A leaf boolean: it is read and set on the owner but not pushed, because it has no
            // child elements to own.
            var overlay = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            isp.SetProperty(ElementPropertyIds.Overlay, overlay);
            #endregion // Infrastructure
        }
        #endregion // LoadOverlay

        #region LoadStrRef
        /// <summary>
        /// Loads a strRef (398) element from the current document.
        /// </summary>
        public static void LoadStrRef(XmlPartManagerBase partManager)
        {
            #region Infrastructure

            var objPartManager = partManager as ObjectModelChartPartManager;
            // A string reference may belong to either tx form pushed by LoadTx or to an axis data
            // source, and all of them receive it under ElementPropertyIds.StringReference.
            Type[] types = new Type[]
                {
                    typeof(CT_Tx), 
                    typeof(CT_SerTx),
                    typeof(CT_AxDataSource),
                };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, types);
            // A strRef outside these owners is dropped, and its children then find no CT_StrRef to
            // attach to.
            if (isp == null)
                return;
            var box = new CT_StrRef();
            isp.SetProperty(ElementPropertyIds.StringReference, box);
            // Pushed so the reference's nested elements can find it as their owner.
            Push(objPartManager, box);
            #endregion // Infrastructure
        }
        #endregion // LoadStrRef

        #endregion // Public

        #endregion // Static
        #endregion // Methods
    }
}
