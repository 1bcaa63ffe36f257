/*
 * Reads and writes a workbook's extended chart part through one shared instance. Loading first
 * captures the raw part bytes as round-trip data on the document manager, then rewinds or replaces
 * the part stream so the base loader can parse the same bytes. Saving either reproduces stored
 * round-trip content (raw chart bytes or a freshly serialized chart, plus user shape, color style,
 * chart style and image parts) or serializes the chart and adds default color and chart style
 * parts. Related parts are created through the document manager in a fixed chain of work items.
 */
#region Using directives

using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

#endregion

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// This Part Manager is used to create a ChartEx Part that is attached to the Workbook.
    /// </summary>
    internal sealed class ObjectModelChartExPartManager : ChartExPartManager
    {
        #region Members

        /// <summary>
        /// The constructor is private, so this is the only instance. Its fields, including the
        /// style id counter, are therefore shared by every chart this manager handles.
        /// </summary>
        public static readonly ObjectModelChartExPartManager Instance = new ObjectModelChartExPartManager();

        CT_ChartSpaceEx _currentChartSpace;
        CT_ChartStyle _defaultChartStyle;
        CT_ColorStyle _defaultColorStyle;
        /// <summary>
        /// Seeds the ids handed out by DefaultChartStyle. Each read of that property takes the
        /// current value and then increments it.
        /// </summary>
        uint _chartStyleId = 100;

        #endregion //Members

        #region Constructor

        /// <summary>
        /// Runs once, when Instance is initialized, so the deserializer's element callbacks are
        /// bound to the single shared manager.
        /// </summary>
        private ObjectModelChartExPartManager()
        {
            //This registers the property callbacks for the deserializer.
            ChartExDeserializer.RegisterElementCallbacks(this);
        }
        #endregion //Constructor

        #region Methods

        #region SaveCore protected method

        /// <summary>
        /// Builds a serializer for the chart's sheet and writes the chart through the save manager
        /// and XML writer. The work finishes inside the call, so no pending work item is returned.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            WorksheetChart chart = context as WorksheetChart;

            ObjectModelExcelDocumentManager docManager = this.ExcelDocumentManager;

            ChartExSerializer serializer = new ChartExSerializer(chart.Sheet);
            serializer.Save(chart, this, docManager.SaveManager, this.XmlWriteManager);
            return null;
        }
        #endregion //SaveCore protected method

        #region LoadCore protected method

        /// <summary>
        /// Adds nothing to the base loading behavior.
        /// </summary>
        protected override WorkItem<object> LoadCore()
        {
            return base.LoadCore();
        }

        #endregion
        #region Load method

        /// <summary>
        /// Loads the ChartEx Part
        /// </summary>
        /// <returns></returns>
        public override WorkItem<object> Load()
        {
            ObjectModelExcelDocumentManager document = this.ExcelDocumentManager;

            byte[] buffer;
            // The call reads the part stream, returns the round-trip data stored on the document
            // manager, and hands back the bytes it read in buffer.
            document.Excel2007ChartData = ObjectModelChartPartManager.CreateExcel2007ChartData(this.PartStream, document, out buffer);

            //PartStream always seems to be read-only when opening a file,
            //which means we can't seek back to position 0, or read bytes out of it, 
            //protecting the data for the Excel2007ChartData.cs RoundTrip. Let's check for that, and if so, construct
            //a MemoryStream that can be used instead for the base.Load() to read bytes.
            if (this.PartStream.CanSeek)
            {
                this.PartStream.Position = 0;
            }
            else
            {
                // The replacement stream wraps the captured bytes, so base.Load parses exactly
                // what was stored for round-tripping.
                this.PartStream = new MemoryStream(buffer);
            }

            return base.Load();
        }

        #endregion //Load method

        #region Save method

        /// <summary>
        /// Writes the ChartEx Part
        /// </summary>
        /// <returns></returns>
        public override WorkItem Save(object context)
        {
            WorksheetChart chart = context as WorksheetChart;

            // Anything other than a WorksheetChart produces no part content.
            if (chart == null)
                return null;

            // Raw round-trip writes the stored chart bytes unchanged. Style round-trip still
            // serializes the chart but reuses the stored style parts.
            bool roundtripChartPart = chart.ShouldRoundTripChartPart;
            bool roundTripChartStyles = chart.ShouldRoundTripChartStyles;
            Excel2007ChartData roundtripData = chart.Excel2007RoundTripData;

            // Raw round-trip needs stored bytes. When there is no data object, or its Data is
            // null, nothing is written and null is returned.
            if (roundtripData == null)
            {
                if(roundtripChartPart)
                    return null;
            }

            if (roundtripData != null && roundtripData.Data == null)
            {
                if(roundtripChartPart)
                    return null;
            }
            ObjectModelExcelDocumentManager docManager = this.ExcelDocumentManager;

            // handle roundtrip
            if(roundtripChartPart || roundTripChartStyles)
            {
                WorkItem chartPartWorkItem = null;
                if (roundtripChartPart)
                {
                    // The stored buffer is copied verbatim, so edits to the chart object model are
                    // not reflected in this branch.
                    this.PartStream.Write(roundtripData.Data.Buffer, 0, roundtripData.Data.Buffer.Length);
                }
                else
                {
                    // Starting base.Save here lets the second step of the chain below wait on this
                    // work item. It stays null in the raw-bytes branch, so that step is skipped.
                    chartPartWorkItem = base.Save(context);
                }


                // Steps run in order: user shape part, the pending chart serialization, color
                // style part, chart style part, then one image part per stored relationship. Each
                // optional step is skipped when its stored item is null.
                return
                    Async.If(roundtripData.UserShape != null, () =>
                    {
                        var shape = roundtripData.UserShape;
                        // Item1 of the stored tuple is passed along with the round-trip data so
                        // the user shape manager can rebuild the part.
                        return docManager.CreatePart(ObjectModelChartUserShapePartManager.Instance, roundtripData, shape.Item1);
                    })
                    .Then(() =>
                    {
                        return Async.If(chartPartWorkItem != null, () =>
                        {
                            return chartPartWorkItem;
                        });
                    })
                    .Then(() =>
                    {
                        // add color style
                        return Async.If(roundtripData.ColorStyle != null, () =>
                        {
                            var colorStyle = roundtripData.ColorStyle;
                            return docManager.CreatePart(ObjectModelChartColorStylePartManager.Instance, roundtripData, colorStyle.Item1);
                        });
                    })
                    .Then(() =>
                    {
                        // add chart style
                        return Async.If(roundtripData.Style != null, () =>
                        {
                            var style = roundtripData.Style;
                            return docManager.CreatePart(ObjectModelChartStylePartManager.Instance, roundtripData, style.Item1);
                        });
                    })
                    .Then(() =>
                    {
                        // stash images references
                        if (roundtripData.ImageRels == null)
                            return null;

                        return Async.ForEach(roundtripData.ImageRels, tuple =>
                        {
                            // Each image part is recreated from Item2 and the relationship id in
                            // Item1, keeping the stored id for the image.
                            return docManager.CreateImagePart(tuple.Item2, tuple.Item1.Id);
                        });
                    });
            }

            // steady state, create all parts
            return base.Save(context)
                .Then(() =>
                {
                    // Default styles are created lazily and reused, so every chart saved in steady
                    // state receives the same color style object.
                    CT_ColorStyle colorStyle = this.DefaultColorStyle;
                    return docManager.CreatePart(ObjectModelChartColorStylePartManager.Instance, colorStyle);
                })
                .Then(() =>
                {
                    CT_ChartStyle chartStyle = this.DefaultChartStyle;

                    // The shared default style is adjusted for each chart's type before its part
                    // is written, so it reflects the chart currently being saved.
                    chartStyle.SetDataLabelTextFill(chart.ChartType);

                    return docManager.CreatePart(ObjectModelChartStylePartManager.Instance, chartStyle);
                })
                ;
        }
        #endregion //Save method

        #region Public properties

        #region DefaultChartStyle
        /// <summary>
        /// The style object is created once and then reused. Each get stamps it with the next id;
        /// for example, the first read yields Id 100 and the second yields Id 101 on the same
        /// object.
        /// </summary>
        public CT_ChartStyle DefaultChartStyle
        {
            get
            {
                if (_defaultChartStyle == null)
                {
                    _defaultChartStyle = CT_ChartStyle.CreateDefault();
                }

                _defaultChartStyle.Id = _chartStyleId;
                _chartStyleId++;

                return _defaultChartStyle;
            }
        }
        #endregion //DefaultChartStyle

        #region DefaultColorStyle
        /// <summary>
        /// Unlike DefaultChartStyle, reading this property does not change the returned object.
        /// </summary>
        public CT_ColorStyle DefaultColorStyle
        {
            get
            {
                if (_defaultColorStyle == null)
                {
                    _defaultColorStyle = CT_ColorStyle.CreateDefault();
                }

                return _defaultColorStyle;
            }
        }
        #endregion //DefaultColorStyle

        #region ExcelDocumentManager

        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                return GetExcelDocumentManager(this);
            }
        }

        /// <summary>
        /// The cast assumes the part manager's document manager is an
        /// ObjectModelExcelDocumentManager; any other type throws an InvalidCastException.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        #endregion //ExcelDocumentManager

        #region CurrentChartSpace
        public CT_ChartSpaceEx CurrentChartSpace
        {
            get
            {
                return _currentChartSpace;
            }
            // The setter is private, so only this class can change the current chart space.
            private set
            {
                _currentChartSpace = value;
            }
        }
        #endregion //CurrentChartSpace

        #endregion //Public properties

        #endregion // Methods
    }
}
