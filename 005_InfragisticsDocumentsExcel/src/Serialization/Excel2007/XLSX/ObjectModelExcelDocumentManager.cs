/*
 * Connects the workbook object model to an Open XML package so that xlsx-family files can be read
 * or written. The load constructor passes the load manager's workbook, its major and minor fonts
 * and a true flag to the base class. The save constructor passes the save manager's workbook, null
 * fonts and a false flag. Initialize registers the singleton part manager prototypes that handle
 * each part type and takes the workbook's extensibility caches. Saving chains work items in a
 * fixed order, ending with the workbook part chosen from the current format, and images become
 * parts by mapping their format GUID to an image part manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX
{
    /// <summary>
    /// Only one of the two managers is set, depending on which constructor built the instance; the
    /// other field stays null.
    /// </summary>
    internal class ObjectModelExcelDocumentManager :
        ExcelWorkbookDocumentManager
    {
        private readonly WorkbookLoadManagerExcel2007 _loadManager;
        private readonly WorkbookSaveManagerExcel2007 _saveManager;

        #region Initialization

        /// <summary>
        /// Conformance defaults to null here, so callers loading a package may omit it and leave it
        /// to the base class.
        /// </summary>
        public ObjectModelExcelDocumentManager( WorkbookLoadManagerExcel2007 loadManager,
            IPackageFactory packageFactory, Stream stream, ST_ConformanceClass? conformance = null )
            : base( loadManager.Workbook, loadManager.MajorFonts, loadManager.MinorFonts,
                packageFactory, stream, true, conformance )
        {
            this._loadManager = loadManager;
        }

        /// <summary>
        /// Unlike the load constructor, conformance must be passed explicitly, though null is still
        /// accepted; no theme fonts are supplied when saving.
        /// </summary>
        public ObjectModelExcelDocumentManager( WorkbookSaveManagerExcel2007 saveManager,
            IPackageFactory packageFactory, Stream stream, ST_ConformanceClass? conformance )
            : base( saveManager.Workbook, null, null, packageFactory, stream, false, conformance )
        {
            this._saveManager = saveManager;
        }

        public override void Initialize()
        {
            // The base setup runs before any of the prototypes below are registered.
            base.Initialize();

            // The extensibility part managers are not the default part managers of their content
            // types, unlike every part manager below.
            this.RegisterPartManagerPrototype( Office2007ExtensibilityPartManager.Instance, false );
            this.RegisterPartManagerPrototype( Office2010ExtensibilityPartManager.Instance, false );

            // True registers each of these managers as the default for its content type, in
            // contrast to the two extensibility managers above.
            this.RegisterPartManagerPrototype( ObjectModelActiveXBinaryPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelActiveXPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelCalcChainPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelChartPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelChartExPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelChartColorStylePartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelChartsheetPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelChartStylePartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelChartUserShapePartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelCommentsPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelConnectionsPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelCorePropertiesPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelCtrlPropPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelCustomXmlItemPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelCustomXmlItemPropsPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelDrawingPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelExtendedPropertiesPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelExternalLinkPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelMacroEnabledTemplatePartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelMacroEnabledWorkbookPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelPivotCacheDefinitionPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelPivotCacheRecordsPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelPivotTablePartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelPrinterSettingsPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelSharedStringsPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelSlicerCachePartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelSlicerPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelStylesPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelTablePartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelTemplatePartManager.Instance, true );
            // The theme uses the DocumentInstance singleton rather than an Instance member like
            // the other managers.
            this.RegisterPartManagerPrototype( ObjectModelThemePartManager.DocumentInstance, true );
            this.RegisterPartManagerPrototype( ObjectModelVmlDrawingPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelWorkbookPartManager.Instance, true );
            this.RegisterPartManagerPrototype( ObjectModelWorksheetPartManager.Instance, true );
            // Under strict conformance the VBA project manager is never registered, so no
            // prototype is available for VBA project parts in that mode.
            if (this.Conformance != ST_ConformanceClass.strict)
                this.RegisterPartManagerPrototype( ObjectModelVbaProjectPartManager.Instance, true );

            // Both extensibility properties are taken from the workbook after registration, on the
            // load path and the save path alike.
            this.Office2007Extensibility = this.Workbook.Office2007ExtensibilityCache;
            this.Office2010Extensibility = this.Workbook.Office2010ExtensibilityCache;
        }

        #endregion //Initialization

        #region Load

        /// <summary>
        /// The format is adjusted before base.LoadCore runs, so the base load already sees the
        /// corrected format.
        /// </summary>
        protected override WorkItem LoadCore()
        {
            var workbook = this.Workbook;

            // For backwards compatibility purposes, Excel2007 format == strict OpenXML.
            if (workbook.CurrentFormat == WorkbookFormat.Excel2007 && this.Conformance == ST_ConformanceClass.strict)
                workbook.SetCurrentFormatInternal( WorkbookFormat.StrictOpenXml );

            return base.LoadCore();
        }

        public const int MaxCellCountPerSlice = 1000;
        public const int MaxStringCountPerSlice = 1000;

        #endregion //Load

        #region Save

        /// <summary>
        /// Each Then step starts after the previous work item finishes, so extended properties,
        /// core properties, custom XML items and finally the workbook part are created in that
        /// order.
        /// </summary>
        protected override WorkItem SaveCore()
        {
            return this.CreatePart( ObjectModelExtendedPropertiesPartManager.Instance )
                       .Then( () => this.CreatePart( ObjectModelCorePropertiesPartManager.Instance ) ).Then( () => this.SaveCustomXmlParts() ).Then( () => CreateWorkbookPart() );
        }

        private WorkItem CreateWorkbookPart()
        {
           var partManager = this.GetWorkbookPartManager();
           // Deferring CreatePart in a lambda means it is only called when a workbook part manager
           // exists, so no part is created for a format outside the four handled cases.
           return Async.If( partManager != null, () => this.CreatePart( partManager ) );
        }

        private ObjectModelWorkbookPartManagerBase GetWorkbookPartManager()
        {
            // Excel2007 and StrictOpenXml share the plain workbook manager; the macro-enabled and
            // template variants each have their own, and any other format yields null.
            switch (this.Workbook.CurrentFormat)
            {
                case WorkbookFormat.Excel2007: 
                case WorkbookFormat.StrictOpenXml:
                    return ObjectModelWorkbookPartManager.Instance;
                case WorkbookFormat.Excel2007MacroEnabled: 
                    return ObjectModelMacroEnabledWorkbookPartManager.Instance;
                case WorkbookFormat.Excel2007MacroEnabledTemplate: 
                    return ObjectModelMacroEnabledTemplatePartManager.Instance;
                case WorkbookFormat.Excel2007Template: 
                    return ObjectModelTemplatePartManager.Instance;
            }

            return null;
        }

        /// <summary>
        /// Returns null without creating anything when either list is null.
        /// </summary>
        private WorkItem SaveCustomXmlParts()
        {
            var customXmlPropertiesParts = this.Workbook.CustomXmlPropertiesParts;
            if (customXmlPropertiesParts == null)
                return null;

            var customXmlParts = this.Workbook.CustomXmlParts;
            if ( customXmlParts == null )
                return null;

            // Items are paired by index and the shorter list sets the count: with 3 property parts
            // and 2 item parts, items 0 and 1 are saved and the third property part is not
            // written.
            int count = Math.Min( customXmlPropertiesParts.Count,
                                  customXmlParts.Count );
            return Async.For( 0, count, 1,
                              i => CreatePart( ObjectModelCustomXmlItemPartManager.Instance,
                                               Tuple.Create( customXmlParts[i], customXmlPropertiesParts[i] ) ) );
        }

        #endregion //Save

        #region Common

        /// <summary>
        /// When no preferred format is given, the image's own raw format is used.
        /// </summary>
        public WorkItem<Tuple<Uri, string>> CreateImagePart( ExcelImage image, Imaging.ImageFormat preferredFormat, string preferredRelationshipId = null )
        {
            ImagePartManagerBase partManager;
            Guid guid;

            // Reading the format can throw, for example on a disposed image, so any exception is
            // rethrown as an InvalidOperationException with a localized message and the original
            // as inner exception.
            try
            {
                if (preferredFormat == null)
                    preferredFormat = image.RawFormat;

                guid = preferredFormat.Guid;
            }
            catch ( Exception ex )
            {
                throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_ImageDisposed" ), ex );
            }

            // BMP and in-memory BMP images are re-encoded as PNG just like PNG images: a Bmp image
            // ends up with PngPartManager and preferredFormat set to Png.
            bool isBmp = guid == Imaging.ImageFormat.Bmp.Guid || guid == Imaging.ImageFormat.MemoryBmp.Guid;
            if ( isBmp || guid == Imaging.ImageFormat.Png.Guid )
            {
                partManager = PngPartManager.Instance;
                preferredFormat = Imaging.ImageFormat.Png;
                guid = preferredFormat.Guid;
            }
            else if (guid == Imaging.ImageFormat.Jpeg.Guid)
                partManager = JpegPartManager.Instance;
            else if (guid == Imaging.ImageFormat.Gif.Guid)
                partManager = GifPartManager.Instance;
            else if (guid == Imaging.ImageFormat.Tiff.Guid)
                partManager = TiffPartManager.Instance;
            else if (guid == Imaging.ImageFormat.Emf.Guid)
                partManager = EmfPartManager.Instance;
            else if (guid == Imaging.ImageFormat.Wmf.Guid)
                partManager = WmfPartManager.Instance;
            else
            {
                // assume that if the image format is bitmap-based, its a BMP
                if ( isBmp )
                    partManager = BmpPartManager.BmpInstance;
                else
                {
                    // Any format not matched above, such as an icon, is encoded as PNG.
                    partManager = PngPartManager.Instance;
                    preferredFormat = Imaging.ImageFormat.Png;
                }
            }

            // ToArray copies the encoded bytes before the stream is disposed, so the returned work
            // item does not depend on the stream.
            using ( var stream = new MemoryStream() )
            {
                Utilities.SaveImage( image, preferredFormat, stream );
                // The stored format comes from the part manager's base part name, so it matches
                // the encoding chosen above rather than the image's original format.
                var imageData = new ImageData( partManager.GetFormat( partManager.BaseExcelPartName ), stream.ToArray() );
                return CreatePart( partManager, imageData, preferredRelationshipId );
            }
        }

        /// <summary>
        /// Unlike the image overload, this one never re-encodes: the bytes in imageData are stored
        /// exactly as given, and only the part manager is chosen from their format GUID.
        /// </summary>
        public WorkItem<Tuple<Uri, string>> CreateImagePart( ImageData imageData, string preferredRelationshipId = null )
        {
            ImagePartManagerBase partManager;

            Guid guid = imageData.Format.Guid;
            if ( guid == Imaging.ImageFormat.PngGuid )
                partManager = PngPartManager.Instance;
            else if ( guid == Imaging.ImageFormat.BmpGuid )
                partManager = BmpPartManager.BmpInstance;
            else if ( guid == Imaging.ImageFormat.DibGuid )
                partManager = BmpPartManager.DibInstance;
            else if ( guid == Imaging.ImageFormat.JpegGuid )
                partManager = JpegPartManager.Instance;
            else if ( guid == Imaging.ImageFormat.GifGuid )
                partManager = GifPartManager.Instance;
            else if ( guid == Imaging.ImageFormat.TiffGuid )
                partManager = TiffPartManager.Instance;
            else if ( guid == Imaging.ImageFormat.EmfGuid )
                partManager = EmfPartManager.Instance;
            else if ( guid == Imaging.ImageFormat.WmfGuid )
                partManager = WmfPartManager.Instance;
            else
                partManager = PngPartManager.Instance;

            return CreatePart( partManager, imageData, preferredRelationshipId );
        }

        /// <summary>
        /// The relationship type for images depends on this manager's conformance class.
        /// </summary>
        public string GetImageRelationshipType() =>
            ImagePartManagerBase.GetImageRelationshipType( this.Conformance );

        #endregion //Common

        #region Public Properties

        /// <summary>
        /// Null when this manager was built for saving.
        /// </summary>
        public WorkbookLoadManagerExcel2007 LoadManager
        {
            get { return _loadManager; }
        }

        /// <summary>
        /// Null when this manager was built for loading.
        /// </summary>
        public WorkbookSaveManagerExcel2007 SaveManager
        {
            get { return _saveManager; }
        }

        /// <summary>
        /// Nothing in this class assigns these two properties; they only hold values set by other
        /// code.
        /// </summary>
        public Excel2007ChartData Excel2007ChartData { get; set; }

        public HashSet<string> ProcessedChartPartRelIds { get; set; }

        //  Chart colors and  chart styles are supported but we don't preserve the xml and
        //  we recreate them. So, we keep track of the chart elements that are processed
        //  and chart color and style parts that are not used by chart elements.
        //  The unused caches will be saved back.
        internal DeserializedChartInfo GetDeserializedChartInfo() =>
            DeserializedChartInfo.FromChartStylePartCache( this.Workbook.ChartDeserializationCache );

        #endregion
    }
}
