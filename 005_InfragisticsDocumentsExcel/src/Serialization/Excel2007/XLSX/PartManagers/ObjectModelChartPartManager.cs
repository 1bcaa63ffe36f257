namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using System;
    using System.IO;
    using Infragistics.Documents.Core;
    using Infragistics.Documents.Core.Packaging;
    using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
    using PartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase;
    using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;

    /// <summary>
    /// The ObjectModelChartPartManager class implements the part manager for
    /// loading and saving chart data in the WorkbookFormat.Excel2007
    /// format.
    /// </summary>
    internal sealed class ObjectModelChartPartManager : ChartPartManager
    {
        /// <summary>
        /// The element callbacks are registered once, at construction. Because the manager is a
        /// singleton, every chart load shares them.
        /// </summary>
        private ObjectModelChartPartManager()
        {
            ChartDeserializer.RegisterElementCallbacks(this);
        }

        /// <summary>The nearest object of type <typeparamref name="T"/> on the context stack (the parent element being loaded).</summary>
        internal T Get<T>(bool assert = true)
        {
            return global::Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.Get<T>(this, assert);
        }

        /// <summary>Pushes the element being loaded so its children can find it.</summary>
        internal void Push(object context)
        {
            this.ContextStack.Push(context);
        }

        /// <summary>
        /// Serializes an Excel2007 part
        /// </summary>
        /// <param name="context">The chart being serialized</param>
        /// <returns>A work item containing the result of the operation</returns>
        protected override WorkItem SaveCore(object context)
        {
            // The cast is not checked, so a context that is not a WorksheetChart makes chart.Sheet
            // throw. Save filters out such contexts before base.Save can reach this.
            WorksheetChart chart = context as WorksheetChart;
            var docManager = this.ExcelDocumentManager;
            var serializer = new ChartSerializer(chart.Sheet);
            serializer.Save(chart, this, this.ExcelDocumentManager.SaveManager, XmlWriteManager);
            return null;
        }

        /// <summary>
        /// Deserializes an Excel2007 part
        /// </summary>
        /// <returns>A work item that represents the result of the deserialization process.</returns>
        protected override WorkItem<object> LoadCore()
        {
            return base.LoadCore();
        }

        /// <summary>
        /// Serializes an Excel2007 part.
        /// </summary>
        /// <param name="context">The object being serialized</param>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem Save(object context)
        {
            WorksheetChart chart = context as WorksheetChart;
            if (chart == null)
            {
                return null;
            }

            // A chart that is to be round-tripped but has no captured bytes, where either data or
            // data.Data is null, is skipped entirely. It does not fall back to serializing the
            // object model.
            bool shouldRoundTrip = chart.ShouldRoundTripChartPart;
            Excel2007ChartData data = chart.Excel2007RoundTripData;
            if (data == null)
            {
                if (shouldRoundTrip)
                {
                    return null;
                }
            }

            if (data != null && data.Data == null)
            {
                if (shouldRoundTrip)
                {
                    return null;
                }
            }

            var docManager = this.ExcelDocumentManager;
            if (shouldRoundTrip)
            {
                // The original chart XML is written back unchanged. Its relationships are
                // recreated below so the ids in those bytes still resolve.
                this.PartStream.Write(data.Data.Buffer, 0, data.Data.Buffer.Length);
                // The related parts are created in sequence: user shapes, then colour style, then
                // style, then images. Each CreatePart is made with data as its context, which is
                // what the byte-copying Save methods of those managers expect.
                return Async.If(data.UserShape != null, () =>
                    {
                        return docManager.CreatePart(ObjectModelChartUserShapePartManager.Instance, data, data.UserShape.Item1);
                    }, null)
                    .Then(() =>
                    {
                        return Async.If(data.ColorStyle != null, () =>
                            {
                                return docManager.CreatePart(ObjectModelChartColorStylePartManager.Instance, data, data.ColorStyle.Item1);
                            }, null);
                    })
                    .Then(() =>
                    {
                        return Async.If(data.Style != null, () =>
                            {
                                return docManager.CreatePart(ObjectModelChartStylePartManager.Instance, data, data.Style.Item1);
                            }, null);
                    })
                    .Then(() =>
                    {
                        if (data.ImageRels == null)
                        {
                            return null;
                        }

                        // Each image is recreated under its original relationship id, because the
                        // round-tripped chart XML refers to images by that id.
                        return Async.ForEach(data.ImageRels, tuple =>
                        {
                            return docManager.CreateImagePart(tuple.Item2, tuple.Item1.Id);
                        });
                    });
            }
            else
            {
                // When the chart is not round-tripped, it is serialized from the object model
                // through SaveCore.
                return base.Save(context);
            }
        }

        /// <summary>
        /// The Excel specific document manager associated with this part manager.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                return ObjectModelChartPartManager.GetExcelDocumentManager(this);
            }
        }

        /// <summary>
        /// The current chart style.
        /// </summary>
        public CT_ChartStyle CurrentChartStyle { get; private set; }

        /// <summary>
        /// The current chart color style.
        /// </summary>
        public CT_ColorStyle CurrentChartColorStyle { get; private set; }

        #region Private Methods
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
        #endregion // Private Methods

        #region Static Methods

        /// <summary>
        /// Creates the round-trip data for the chart part and its related parts.
        /// </summary>
        internal static Excel2007ChartData CreateExcel2007ChartData(Stream partStream,
            ObjectModelExcelDocumentManager docManager, out byte[] data)
        {
            // The whole stream is read first because the same bytes serve as round-trip data and,
            // if the stream cannot seek, as the source re-parsed by Load.
            data = Infragistics.Documents.Core.Utilities.StreamToArray(partStream);
            Excel2007ChartData excelData = new Excel2007ChartData();
            excelData.Data = new BinaryData(data);

            // These lookups read relationships of the active part, so this must run while the
            // chart part is the active part.
            excelData.UserShape = docManager.GetRelationshipDataFromActivePart<BinaryData>(
                ObjectModelChartUserShapePartManager.Instance);
            excelData.ColorStyle = docManager.GetRelationshipDataFromActivePart<BinaryData>(
                 ObjectModelChartColorStylePartManager.Instance);
            excelData.Style = docManager.GetRelationshipDataFromActivePart<BinaryData>(
                ObjectModelChartStylePartManager.Instance);

            // The relationship type depends on the document's conformance, so images are matched
            // against the type for the current conformance.
            var type = ImagePartManagerBase.GetImageRelationshipType(docManager.Conformance);
            var relationships = docManager.ActivePart.GetRelationships();
            foreach (IPackageRelationship relationship in relationships)
            {
                if (relationship.RelationshipType == type)
                {
                    var imageData = docManager.GetPartData(relationship) as ImageData;
                    if (imageData != null)
                    {
                        // The list is created only when a matching image is found. ImageRels stays
                        // null when there are no images, which is the case Save checks for.
                        if (excelData.ImageRels == null)
                        {
                            excelData.ImageRels = new System.Collections.Generic.List<Tuple<IPackageRelationship, ImageData>>();
                        }

                        excelData.ImageRels.Add(Tuple.Create(relationship, imageData));
                    }
                }
            }

            return excelData;
        }
        #endregion // Static Methods

        #region Public methods
        /// <summary>
        /// Deserializes an Excel2007 part.
        /// </summary>
        /// <returns>A work item that represents the result of the deserialization operation.</returns>
        public override WorkItem<object> Load()
        {
            var docManager = this.ExcelDocumentManager;
            byte[] data = null;
            // The round-trip data is stored on the document manager before parsing, so it is
            // available while the chart loads. It is cleared again if the chartSpace fails to
            // parse.
            docManager.Excel2007ChartData = CreateExcel2007ChartData(this.PartStream, docManager, out data);
            bool isChartEx = false;
            // The stream has already been read to its end, so it must be rewound or replaced
            // before base.Load can parse the XML.
            if (this.PartStream.CanSeek)
            {
                this.PartStream.Position = 0;
            }
            else
            {
                // Some implementations of overridden PartStream can't be seeked, but can be copied from
                this.PartStream = new MemoryStream(data);
            }

            // Only InvalidXLSXElementException is caught, and the handler does not rethrow. A
            // failure on any other element name continues with the same result r as the chartEx
            // case does not take.
            return Async.Try<InvalidXLSXElementException, object>(
                () => base.Load(),
                ex =>
                {
                    // Something doesn't match on the chartSpace. Clear the 2007 data.
                    docManager.Excel2007ChartData = null;

                    // If we're right at the point of the chart format, the chart may be chartEx
                    string elementName = ex.ElementName;
                    // This is the chartSpace element of the chartEx namespace. Seeing it means the
                    // part is an extended chart and not a classic chart.
                    if (elementName == "http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace")
                    {
                        isChartEx = true;
                    }
                },
                null)
                .Then(r =>
                    {
                        if (isChartEx)
                        {
                            // The part is reopened from the package because PartStream has been
                            // consumed by the failed parse. A cloned chartEx manager then loads
                            // it.
                            return Async.Using<Stream, object>(
                                docManager.ActivePart.GetStream(
                                FileMode.Open,
                                FileAccess.Read),
                                stream =>
                                {
                                    var chartEx = ObjectModelChartExPartManager.Instance.CloneForSerialization(docManager, stream);
                                    return chartEx.Load();
                                });
                        }

                        return WorkItem.FromResult(r.GetResult());
                    });
        }

        #endregion Public methods

        #region Special Instances
        /// <summary>
        /// The instance of this part manager.
        /// </summary>
        public static readonly ObjectModelChartPartManager Instance = new ObjectModelChartPartManager();
        #endregion
    }
}
