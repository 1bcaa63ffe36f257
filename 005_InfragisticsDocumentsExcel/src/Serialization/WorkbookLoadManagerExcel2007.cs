/*
 * Loads an Office Open XML spreadsheet package into a Workbook and holds the state that part
 * loaders share while it is read. The static constructor installs this class's static methods into
 * hooks on Workbook, the style collections, Utilities and WorkbookOptionsBase, so file loading,
 * format detection, preset cell and table styles and custom themes run through here. An instance
 * wraps a document manager built in its constructor. LoadCore runs that manager's load and then
 * copies theme and extensibility data onto the workbook. Sheets by part path, shape anchors and
 * shape transforms are stored through public setters and read back when root-level shapes are
 * attached; OnAfterLoadGlobalSettings adds the collected named references and connects indexed
 * external workbook references in every formula.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Encoding = System.Text.Encoding;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Rectangle = System.Drawing.Rectangle;
using PointF = System.Drawing.PointF;

#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization
{
	internal class WorkbookLoadManagerExcel2007 : WorkbookLoadManager
	{
		#region Constants and Variables

		/// <summary>
		/// Font colors collected while styles load; the preset table style loader clears this list
		/// before each new table style.
		/// </summary>
		private readonly List<Excel2007.ColorInfo> _fontColorInfos = new List<Excel2007.ColorInfo>();
		/// <summary>
		/// Holds the document manager and the shared style lists (borders, fills, cell XFs, cell
		/// style XFs, cell styles) that the public properties below forward to.
		/// </summary>
		private WorkbookSerializationDataExcel2007 _commonData;
		/// <summary>
		/// Raw legacy drawing document bytes keyed by string, exposed through
		/// LegacyDrawingDocuments.
		/// </summary>
		private readonly Dictionary<string, byte[]> _legacyDrawingDocuments = new Dictionary<string, byte[]>();
		/// <summary>
		/// Legacy shapes keyed by their numeric shape id, exposed through
		/// LoadedLegacyShapesByShapeId.
		/// </summary>
		private readonly Dictionary<uint, UnknownShape> _loadedLegacyShapesByShapeId = new Dictionary<uint, UnknownShape>();
		/// <summary>
		/// Theme major fonts; LoadCore copies DefaultFontName to Workbook.MajorFontName once the
		/// package has loaded.
		/// </summary>
		private readonly FontCollection _majorFonts = new FontCollection();
		/// <summary>
		/// Theme minor fonts; LoadCore copies DefaultFontName to Workbook.MinorFontName once the
		/// package has loaded.
		/// </summary>
		private readonly FontCollection _minorFonts = new FontCollection();
		/// <summary>
		/// Named references gathered during the load, held with their hidden flag until
		/// OnAfterLoadGlobalSettings adds them to the workbook.
		/// </summary>
		private readonly List<NamedReferenceInfo> _namedReferenceInfos = new List<NamedReferenceInfo>();
		/// <summary>
		/// External workbook references in order; the constructor puts the current workbook's
		/// reference at index 0 before anything else is added.
		/// </summary>
		private readonly List<WorkbookReferenceBase> _orderedExternalReferences;
		/// <summary>
		/// Root-level shapes grouped by the name of the drawing part they were read from.
		/// </summary>
		private readonly Dictionary<string, List<WorksheetShape>> _rootLevelShapesByDrawingPartName = new Dictionary<string, List<WorksheetShape>>();
		/// <summary>
		/// Anchor recorded for each shape by SetShapeAnchor; AttachRootLevelShapeToWorksheet reads
		/// it to position the shape.
		/// </summary>
		private readonly Dictionary<WorksheetShape, EG_Anchor> _shapeAnchors = new Dictionary<WorksheetShape, EG_Anchor>();
		/// <summary>
		/// Transform recorded for each shape by SetShapeTransform; a group's entry must be a
		/// CT_GroupTransform2D, since SetChildShapeBoundsFromTransform casts it.
		/// </summary>
		public readonly Dictionary<WorksheetShape, CT_Transform2D> _shapeTransforms = new Dictionary<WorksheetShape, CT_Transform2D>();
		/// <summary>
		/// Workbook styles keyed by their cell style XF index.
		/// </summary>
		private readonly Dictionary<int, WorkbookStyle> _stylesByCellStyleXfId = new Dictionary<int, WorkbookStyle>();
		/// <summary>
		/// Sheets keyed by package part path; AddSheet overwrites an existing entry for the same
		/// path.
		/// </summary>
		private readonly Dictionary<string, Sheet> _sheetsByPartName = new Dictionary<string, Sheet>();
		/// <summary>
		/// Set once in the constructor: true when no load options are given, otherwise copied from
		/// the options.
		/// </summary>
		internal readonly bool IsDuplicateFormulaParsingOptimized;
		/// <summary>Whether the file asks for every formula to be calculated after loading (calcPr fullCalcOnLoad).</summary>
		internal bool FullCalcOnLoad;

		#endregion Constants and Variables

		#region Constructor

		/// <summary>
		/// Runs once before the class is first used and stores delegates to this class's static
		/// methods in static hooks, so the workbook and style collections can call these loaders.
		/// </summary>
		static WorkbookLoadManagerExcel2007()
		{
			WorkbookStyleCollection._InitializePresetCellStyles = InitializePresetCellStyles;

			StandardTableStyleCollection._InitializeStandardTableStyles = InitializeStandardTableStyles;

			Utilities._GetXlsxWorkbookFormatFunc = GetXlsxWorkbookFormat;

			Workbook._LoadXLSXFunc = LoadXLSXFile;
			Workbook._LoadCustomThemeAction = LoadCustomTheme;

			// Define the package factory delegate only if it was not already set (such as when using a custom driver).
			if (WorkbookOptionsBase._CreatePackageFactoryFunc == null)
				WorkbookOptionsBase._CreatePackageFactoryFunc = delegate { return new PackageFactory(); };
		}

		#region Excel2007

		/// <summary>
		/// The stream may be null: the preset style loaders pass null and feed their part from an
		/// embedded resource instead. The package factory is chosen in order: the override, then
		/// the load options' resolved factory, then that of a fresh WorkbookLoadOptions.
		/// </summary>
		public WorkbookLoadManagerExcel2007(Workbook workbook, Stream stream, WorkbookLoadOptions loadOptions, ST_ConformanceClass? conformance = null, IPackageFactory packageFactoryOverride = null)
			: base( workbook, Utilities.GetFileName( stream ) )
		{
			// By default, we put the referenced workbook in the reference list.
			_orderedExternalReferences = new List<WorkbookReferenceBase>();
			// Index 0 of the ordered references is always the workbook being loaded.
			_orderedExternalReferences.Add(this.Workbook.CurrentWorkbookReference);

			// A null options object counts as the optimization being on.
			this.IsDuplicateFormulaParsingOptimized = loadOptions == null || loadOptions.IsDuplicateFormulaParsingOptimized;

			// Use the overridden IPackageFactory if it was specified.
			_commonData = new WorkbookSerializationDataExcel2007(
				new ObjectModelExcelDocumentManager( this, packageFactoryOverride ?? ( loadOptions ?? new WorkbookLoadOptions( ) ).PackageFactoryResolved, stream, conformance ) );
		}

		#endregion // Excel2007

		#endregion Constructor

		#region Methods

		#region Dispose

		/// <summary>
		/// Disposes the current object and its data.
		/// </summary>
		/// <param name="disposing"><b>True</b> to also release the document manager.</param>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal is the document manager released; on a finalizer path
			// (disposing false) only the base cleanup runs.
			if ( disposing )
			{
				// Allows us to release all of the stream readers and associated resources.
				((IDisposable)this.DocumentManager).Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region GetLoadedDefaultCellFormat

		/// <summary>
		/// Returns the format data of the first cell XF, or null when no cell XFs were loaded.
		/// </summary>
		public override WorksheetCellFormatData GetLoadedDefaultCellFormat()
		{
			// Don't continue if the cell XFS array is empty
			if ( this.CellXfs.Count == 0 )
				return null;

			// The XF at index 0 is treated as the default cell format.
			Excel2007.FormatInfo info = this.CellXfs[ 0 ];
			return info.FormatDataObject;
		}
		#endregion //GetLoadedDefaultCellFormat

		#region LoadCore

		/// <summary>
		/// Loads the package and document information for the specific format.
		/// </summary>
		protected override WorkItem LoadCore()
		{
			// Add the document referencing itself to the WorkbookReferences. 
			this.WorkbookReferences.Add(this.Workbook.CurrentWorkbookReference);

			// The continuation runs only after the document manager's load work item has finished,
			// so the theme fonts and extensibility data it copies are already populated.
			return ((OfficeDocumentManager)this.DocumentManager).Load().Then(delegate()
			{
				this.Workbook.Office2007ExtensibilityCache = this.DocumentManager.Office2007Extensibility;
				this.Workbook.Office2010ExtensibilityCache = this.DocumentManager.Office2010Extensibility;
				this.Workbook.MajorFontName = this.MajorFonts.DefaultFontName;
				this.Workbook.MinorFontName = this.MinorFonts.DefaultFontName;

				// Cell formulas are loaded before their sheet's tables, so their table references found
				// no cells; once every table is loaded they are connected to them.
				this.Workbook.IterateFormulas((sheet, formula) =>
				{
					// Only formulas whose postfix token list holds a StructuredTableReference are
					// refreshed; all other formulas stay as loaded.
					if (Array.Exists(formula.PostfixTokenList, token => token is StructuredTableReference))
						formula.RefreshInCalcNetwork();
				}, false);
			});
		}

		#endregion // LoadCore

		#region OnAfterLoadGlobalSettings

		/// <summary>
		/// The order matters: the collected names are added to the workbook first, then each name's
		/// formula is initialized against the workbook, then base processing runs, and finally
		/// every formula is visited to connect indexed workbook references.
		/// </summary>
		public override void OnAfterLoadGlobalSettings( )
		{
			// Each NamedReferenceInfo becomes an internal named reference, keeping its hidden
			// flag.
			foreach( NamedReferenceInfo info in this.NamedReferenceInfos )
				this.AddInternalNamedReference( info.Reference, info.Hidden );

			foreach ( NamedReference namedReference in this.Workbook.NamedReferences )
			{
				// Names without a formula are skipped.
				if ( namedReference.FormulaInternal != null )
					namedReference.FormulaInternal.InitializeLoadedFormula( this.Workbook );
			}

			base.OnAfterLoadGlobalSettings( );

			// Visits formulas of named references and sheets; the visitor rewrites cell reference
			// tokens whose workbook reference holds an index into WorkbookReferences.
			this.Workbook.IterateFormulas( (Sheet ws, Formula f) =>
				{
					// One visitor instance is used per thread.
					FormulaContext context = new FormulaContext( this.Workbook, f );
					// Initialize reuses one instance per thread, replacing its context and load
					// manager, so the visitor must finish VisitAll before the next formula on the
					// same thread initializes it again.
					UpdateIndexedWorkbookReferencesVisitor visitor = UpdateIndexedWorkbookReferencesVisitor.Initialize( context, this );
					visitor.VisitAll( );
				}, this.Workbook.NamedReferences, this.Workbook.Sheets, true );
		}

		#endregion // OnAfterLoadGlobalSettings

		#region AddSheet

		/// <summary>
		/// Records which sheet a part path belongs to; a later call with the same path replaces the
		/// earlier sheet.
		/// </summary>
		public void AddSheet( Sheet sheet, string partPath )
		{
			_sheetsByPartName[ partPath ] = sheet;
		}

		#endregion // AddSheet

		#region AttachRootLevelShapeToWorksheet

		/// <summary>
		/// SetShapeAnchor must have been called for the shape first, since the anchor is
		/// dereferenced here without a null check.
		/// </summary>
		public void AttachRootLevelShapeToWorksheet( Sheet sheet, WorksheetShape shape )
		{
			EG_Anchor anchor = this.GetShapeAnchor( shape );
			// The anchor visitor sets the root shape's positioning mode and bounds; this must
			// happen before PrepareShapeToBeAttached, because child bounds are computed from the
			// group's bounds.
			anchor.Accept( ShapeAnchorApplicator.Instance, Tuple.Create( sheet, shape ) );
			PrepareShapeToBeAttached( sheet, shape );

			// The shape joins the sheet only after its own bounds and those of all nested children
			// are set.
			sheet.ShapesInternal.Add( shape );
		}

		/// <summary>
		/// Recurses through groups: each child's bounds are set from its transform, then its own
		/// children are handled, then the group's OnLoadComplete runs; shapes that are not groups
		/// return at once.
		/// </summary>
		private void PrepareShapeToBeAttached( Sheet sheet, WorksheetShape shape )
		{
			WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;
			if ( group == null )
				return;

			foreach ( WorksheetShape childShape in group.Shapes )
			{
				// The shapes are loaded without their bounds set as the transform must be applied to the shape's bounds before they are known.
				this.SetChildShapeBoundsFromTransform( sheet, childShape, group );

				// We need to call this on the children too.
				this.PrepareShapeToBeAttached( sheet, childShape );
			}

			// Runs depth-first, so inner groups complete before the group that contains them.
			group.OnLoadComplete( );
		}

		/// <summary>
		/// Maps the child's transform from the group's coordinate space into absolute twips, using
		/// the group's transform and current bounds and the child's rotation, then applies the
		/// result to the child.
		/// </summary>
		private void SetChildShapeBoundsFromTransform( Sheet sheet, WorksheetShape shape, WorksheetShapeGroupBase owningGroup )
		{
			CT_Transform2D childTransform = this.GetShapeTransform( shape );
			// The group's stored transform must be a CT_GroupTransform2D; another type throws
			// InvalidCastException here.
			CT_GroupTransform2D groupTransform = (CT_GroupTransform2D)this.GetShapeTransform( owningGroup );
			Rectangle absoluteShapeBounds = GetAbsoluteShapeBoundsInTwips( childTransform, (float)shape.Rotation, groupTransform, owningGroup.GetBoundsInTwips( ) );

			shape.SetBoundsInTwips( sheet, absoluteShapeBounds );
		}

		#endregion // AttachRootLevelShapeToWorksheet

		#region GetShapeAnchor

		/// <summary>
		/// Returns null when no anchor was recorded for the shape.
		/// </summary>
		public EG_Anchor GetShapeAnchor( WorksheetShape shape )
		{
			EG_Anchor anchor; 
			_shapeAnchors.TryGetValue( shape, out anchor );

			return anchor;
		}

		#endregion //GetShapeAnchor

		#region GetShapeTransform

		/// <summary>
		/// Returns null when no transform was recorded for the shape.
		/// </summary>
		public CT_Transform2D GetShapeTransform( WorksheetShape shape )
		{
			CT_Transform2D transform;
			_shapeTransforms.TryGetValue( shape, out transform );
			return transform;
		}

		#endregion // GetShapeTransform

		#region GetSheet

		/// <summary>
		/// Returns null when no sheet was registered for the part path.
		/// </summary>
		public Sheet GetSheet( string partPath )
		{
			Sheet sheet;
			_sheetsByPartName.TryGetValue( partPath, out sheet );
			return sheet;
		}

		/// <summary>
		/// Throws InvalidCastException when the part belongs to a sheet that is not a Worksheet; a
		/// missing sheet stays null.
		/// </summary>
		public Worksheet GetWorksheet( string partPath )
		{
			Sheet sheet = this.GetSheet( partPath );
			return (Worksheet)sheet;
		}

		#endregion // GetSheet

		#region PreprocessLoadedFormula

		/// <summary>
		/// Adds a leading equals sign when it is missing: "SUM(A1)" becomes "=SUM(A1)", while
		/// "=A1", null and empty strings are left unchanged.
		/// </summary>
		public static void PreprocessLoadedFormula( ref string value )
		{
			if ( !string.IsNullOrEmpty(value) && value[0] != '=' )
				value = value.Insert( 0, "=" );
		}

		#endregion // PreprocessLoadedFormula

		#region SetShapeAnchor

		public void SetShapeAnchor( WorksheetShape shape, EG_Anchor anchor )
		{
			_shapeAnchors[ shape ] = anchor;
		}

		#endregion //SetShapeAnchor

		#region SetShapeTransform

		public void SetShapeTransform( WorksheetShape shape, CT_Transform2D transform )
		{
			_shapeTransforms[ shape ] = transform;
		}

		#endregion // SetShapeTransform

		#region TryGetDxf

		/// <summary>
		/// Gives the dxfId attribute's format only when it parses as an integer inside the loaded
		/// Dxfs list. With three dxfs, "2" returns the third entry and true, while "3", "-1" or
		/// "abc" return false with dxf left null.
		/// </summary>
		public static bool TryGetDxf( UnknownElementCache formatElement, ObjectModelExcelDocumentManager manager, out WorksheetCellFormatData dxf )
		{
			dxf = null;

			// We need to resolve using the manager's namespaces.
			AttributeValue? attribute = formatElement.GetAttribute( "dxfId", manager );

			if ( attribute == null )
				return false;

			int dxfId; 
			// The first Value unwraps the nullable AttributeValue; the second is its text.
			if ( int.TryParse( attribute.Value.Value, out dxfId ) )
			{
				// the index is invalid, so ignore it
				if ( dxfId < 0 || manager.LoadManager.Dxfs.Count <= dxfId )
					return false;
			}
			else
			{
				// the index is invalid, so ignore it
				return false;
			}

			dxf = manager.LoadManager.Dxfs[ dxfId ];

			return true;
		}

		#endregion TryGetDxf

		#endregion Methods

		#region Properties

		#region Public Properties

		/// <summary>
		/// The style lists below forward to the shared serialization data, so part loaders and this
		/// class see the same lists.
		/// </summary>
		public List<Excel2007.BorderInfo> Borders
		{
			get { return _commonData.Borders; }
		}

		public List<Excel2007.StyleInfo> CellStyles
		{
			get { return _commonData.CellStyles; }
		}

		public List<Excel2007.FormatInfo> CellStyleXfs
		{
			get { return _commonData.CellStyleXfs; }
		}

		public List<Excel2007.FormatInfo> CellXfs
		{
			get { return _commonData.CellXfs; }
		}

		public ObjectModelExcelDocumentManager DocumentManager
		{
			get { return _commonData.DocumentManager; }
		}

		public List<Excel2007.FillInfo> Fills
		{
			get { return _commonData.Fills; }
		}

		public List<Excel2007.ColorInfo> FontColorInfos
		{
			get { return _fontColorInfos; }
		}

		/// <summary>
		/// In this code it is set to true only by InitializeStandardTableStyles.
		/// </summary>
		public bool IsLoadingPresetTableStyles { get; set; }

		internal Dictionary<string, byte[]> LegacyDrawingDocuments
		{
			get { return _legacyDrawingDocuments; }
		}

		public Dictionary<uint, UnknownShape> LoadedLegacyShapesByShapeId
		{
			get { return _loadedLegacyShapesByShapeId; }
		}

		public FontCollection MajorFonts
		{
			get { return _majorFonts; }
		}

		public FontCollection MinorFonts
		{
			get { return _minorFonts; }
		}

		public List<NamedReferenceInfo> NamedReferenceInfos
		{
			get { return _namedReferenceInfos; }
		}

		public List<WorkbookReferenceBase> OrderedExternalReferences
		{
			get { return _orderedExternalReferences; }
		}

		public Dictionary<string, List<WorksheetShape>> RootLevelShapesByDrawingPartName
		{
			get { return _rootLevelShapesByDrawingPartName; }
		}

		public Dictionary<int, WorkbookStyle> StylesByCellStyleXfId
		{
			get { return _stylesByCellStyleXfId; }
		}

		#endregion Public Properties

		#endregion Properties

		#region Static Helpers

		#region Methods

		#region GetXlsxWorkbookFormat

		/// <summary>
		/// Walks the package relationships and uses the first office document relationship,
		/// transitional or strict, whose target part has a known workbook content type; returns
		/// null when none matches.
		/// </summary>
		internal static WorkbookFormat? GetXlsxWorkbookFormat( IPackage package )
		{
			foreach (IPackageRelationship packageRelationship in package.GetRelationships())
			{
				// We need to support the strict Office Open XML format, so make no distinction here for the
				// two relationship types.
				if ( packageRelationship.RelationshipType != "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument" &&
					 packageRelationship.RelationshipType != "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument")
					continue;

				System.Uri targetPartPath = PackageUtilities.GetTargetPartPath(packageRelationship);
				IPackagePart packagePart = package.GetPart(targetPartPath);
				switch ( packagePart.ContentType )
				{
					case "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml":
						// The plain workbook content type reached through the strict relationship
						// type means StrictOpenXml; through the transitional one it means
						// Excel2007.
						if (packageRelationship.RelationshipType == "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument")
							return WorkbookFormat.StrictOpenXml;

						return WorkbookFormat.Excel2007;

					case "application/vnd.ms-excel.sheet.macroEnabled.main+xml":
						return WorkbookFormat.Excel2007MacroEnabled;

					case "application/vnd.ms-excel.template.macroEnabled.main+xml":
						return WorkbookFormat.Excel2007MacroEnabledTemplate;

					case "application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml":
						return WorkbookFormat.Excel2007Template;

					default:
						// Inside the switch, continue moves the foreach on to the next
						// relationship.
						continue;
				}
			}

			return null;
		}

		#endregion GetXlsxWorkbookFormat

		#region InitializePresetCellStyles

		// This method loads the preset cell styles and runs synchronously.
		internal static void InitializePresetCellStyles( List<WorkbookBuiltInStyle> list )
		{
			// A throwaway workbook whose Styles collection receives the preset styles as the part
			// loads.
			Workbook workbook = new Workbook( WorkbookFormat.Excel2007 );

			// No package stream is passed; the preset document comes from an embedded resource,
			// and the using block disposes the manager on every path, the early return included.
			using ( WorkbookLoadManagerExcel2007 loadManager = new WorkbookLoadManagerExcel2007( workbook, null, new WorkbookLoadOptions( ), default( ST_ConformanceClass ) ) )
			{
				ObjectModelExcelDocumentManager manager = loadManager.DocumentManager;
				((OfficeDocumentManager)manager).Initialize();
				// Initialization runs synchronously on this thread before any part is loaded.
				WorkItemScheduler.Synchronous().Execute(((OfficeDocumentManager)manager).InitializationWorkItem);

				// Null means the embedded resource was not found; the caller's list is then left
				// unchanged.
				XmlPartManagerBase partManager = LoadPresetCellStylesDocument(manager);

				// If the part is null, ignore any changes and return
				if (partManager == null)
					return;

				// The styles part is loaded synchronously, so workbook.Styles is complete before
				// it is scanned.
				WorkItemScheduler.Synchronous().Execute( partManager.Load() );

				foreach ( WorkbookStyle style in workbook.Styles )
				{
					// we should only be looking at the built in styles.
					WorkbookBuiltInStyle builtInStyle = style as WorkbookBuiltInStyle;

					// Styles that are not WorkbookBuiltInStyle are skipped.
					if ( builtInStyle != null )
					{
						list.Add( builtInStyle );
					}
				}
			}
		}
		#endregion InitializePresetCellStyles

		#region InitializeStandardTableStyles

		/// <summary>
		/// Unlike the cell style loader, this returns the part's load as a work item instead of
		/// running it synchronously; only the manager's initialization is executed synchronously
		/// here.
		/// </summary>
		internal static WorkItem InitializeStandardTableStyles(List<WorksheetTableStyle> list)
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);

			return Async.Using(new WorkbookLoadManagerExcel2007(workbook, null, new WorkbookLoadOptions(), default(ST_ConformanceClass)),
				(loadManager) =>
				{
					// Lets other loaders tell that preset table styles are being read.
					loadManager.IsLoadingPresetTableStyles = true;

					ObjectModelExcelDocumentManager manager = loadManager.DocumentManager;
					manager.Initialize();
					WorkItemScheduler.Synchronous().Execute(manager.InitializationWorkItem);

					XmlPartManagerBase partManager = LoadPresetTableStylesDocument(manager, list);

					// A missing embedded resource yields a null work item.
					return partManager == null ? null : partManager.Load();
				});
		}
		#endregion InitializeStandardTableStyles

		#region LoadXLSXFile

		/// <summary>
		/// Builds a load manager for the caller's stream and options, passing no conformance class,
		/// and returns its Load work item inside Async.Using.
		/// </summary>
		internal static WorkItem LoadXLSXFile( Workbook workbook, Stream stream, WorkbookLoadOptions loadOptions, IPackageFactory packageFactoryOverride )
		{
			return Async.Using( new WorkbookLoadManagerExcel2007( workbook, stream, loadOptions, null, packageFactoryOverride ), loadManager => loadManager.Load( ) );
		}

		#endregion LoadXLSXFile

		#region LoadCustomTheme

		private static WorkItem LoadCustomTheme( Workbook workbook, Stream stream, IPackageFactory packageFactory )
		{
			// A null factory falls back to the default PackageFactory.
			if ( packageFactory == null )
				// Use the default implementation for the current platform.
				packageFactory = new PackageFactory( );

			return Async.Using(new ExcelThemeDocumentManager(workbook,
				new FontCollection(), new FontCollection(), packageFactory, stream, true, default(ST_ConformanceClass)),
				(themeManager) =>
				{
					return themeManager.Load();
				});
		}

		#endregion // LoadCustomTheme

		#region GetPresetCellStyles

		private static Stream GetPresetCellStyles( )
		{
			return XlsxUtilities.GetEmbeddedResourceStream( "presetCellStyles.xml.gz" );
		}
		#endregion // GetPresetCellStyles

		#region GetPresetTableStyles

		private static Stream GetPresetTableStyles()
		{
			return XlsxUtilities.GetEmbeddedResourceStream("presetTableStyles.xml.gz");
		}
		#endregion GetPresetTableStyles

		#region LoadPresetCellStylesDocument

		/// <summary>
		/// Decompresses the gzip resource into a MemoryStream so the part manager gets a seekable
		/// stream. Exceptions while decompressing are caught and ignored, so the bytes copied
		/// before any failure are still parsed.
		/// </summary>
		private static XmlPartManagerBase LoadPresetCellStylesDocument( ObjectModelExcelDocumentManager manager )
		{
			using ( Stream stylesXmlStream = GetPresetCellStyles( ) )
			{
				if ( stylesXmlStream == null )
					return null;

				// let's copy the preset cell styles into a seekable stream.
				MemoryStream memoryStream = new MemoryStream( );
				try
				{
					using ( GZipStream decompressed = new GZipStream( stylesXmlStream, CompressionMode.Decompress ) )
					{
						// Copies in 4096-byte chunks; Read returns 0 only at the end of the
						// decompressed data.
						byte[] buffer = new byte[ 4096 ];
						while ( true )
						{
							int bytesRead = decompressed.Read( buffer, 0, buffer.Length );
							if ( bytesRead == 0 )
								break;

							memoryStream.Write( buffer, 0, bytesRead );
						}
					}
				}
				catch ( Exception )
				{
				}

				// Rewinds the copy so parsing starts at its first byte.
				memoryStream.Position = 0;
				// Clones the shared styles part manager, binding it to this document manager and
				// stream.
				return (XmlPartManagerBase)Excel2007.XLSX.PartManagers.ObjectModelStylesPartManager.Instance.CloneForSerialization( manager, memoryStream );
			}
		}
		#endregion // LoadPresetCellStylesDocument

		#region LoadPresetTableStylesDocument

		/// <summary>
		/// Same decompression as the cell style loader, but the stream goes to a new
		/// PresetTableStylesPartManager that fills the caller's list while it parses.
		/// </summary>
		private static XmlPartManagerBase LoadPresetTableStylesDocument(ObjectModelExcelDocumentManager manager, List<WorksheetTableStyle> standardTableStyles)
		{
			// We will use a style part manager, which has been subclassed, so we will use it to load the part which will populate the standardTableStyles list
			// due to the fact that we have overridden the GetUnknownElementAction and are actively capturing the table style information.
			using (Stream stylesXmlStream = GetPresetTableStyles())
			{
				if (stylesXmlStream == null)
					return null;

				// let's copy the preset table styles into a seekable stream.
				MemoryStream memoryStream = new MemoryStream();
				try
				{
					using ( GZipStream decompressed = new GZipStream( stylesXmlStream, CompressionMode.Decompress ) )
					{
						byte[] buffer = new byte[ 4096 ];
						while ( true )
						{
							int bytesRead = decompressed.Read( buffer, 0, buffer.Length );
							if ( bytesRead == 0 )
								break;

							memoryStream.Write( buffer, 0, bytesRead );
						}
					}
				}
				catch ( Exception )
				{
				}

				memoryStream.Position = 0;
				// A new part manager is created for each call, as each one holds the caller's
				// list.
				return (XmlPartManagerBase)new PresetTableStylesPartManager( standardTableStyles ).CloneForSerialization( manager, memoryStream );
			}
		}

		/// <summary>
		/// The preset table styles part manager, which only stops on Table Styles, including only their subComponents.
		/// </summary>
		private class PresetTableStylesPartManager : ObjectModelStylesPartManager
		{
			#region Member variables

			/// <summary>
			/// The caller's list; it receives each standard table style found while the part loads.
			/// </summary>
			private readonly List<WorksheetTableStyle> _standardTableStyles;

			#endregion Member variables

			#region Constructor

			public PresetTableStylesPartManager(List<WorksheetTableStyle> standardTableStyles)
			{
				_standardTableStyles = standardTableStyles;
			}

			#endregion Constructor

			#region GetUnknownElementAction
			/// <summary>
			/// Called for elements the base styles loader does not recognize. The outer container
			/// just loads its children, and elements inside a table style go to the base. Any other
			/// element starts a new table style named after the text following the last slash of
			/// the element name.
			/// </summary>
			public override UnknownElementAction GetUnknownElementAction(string strictElementName)
			{
				// First, let's handle the outermost element, which we don't need to handle.
				if (strictElementName == "http://purl.oclc.org/ooxml/spreadsheetml/main/presetTableStyles")
					return UnknownElementAction.LoadChildrenNormally;

				// If we have already encountered a table style, then let the base handle it.
				if (null != this.ContextStack.Get<WorksheetTableStyle>())
					return base.GetUnknownElementAction(strictElementName);

				// Only reached for an element that begins a new table style.
				ObjectModelExcelDocumentManager manager = this.ExcelDocumentManager;

				// Otherwise, let's clear out the dxfs, fills, fonts, and font colors, appending any that we encounter and capture a new table style.
				manager.LoadManager.Dxfs.Clear( );
				manager.LoadManager.Fills.Clear( );
				manager.LoadManager.Fonts.Clear( );
				manager.LoadManager.FontColorInfos.Clear( );
				WorksheetTableStyle tableStyle =
					new WorksheetTableStyle( System.IO.Path.GetFileName(strictElementName), false );

				tableStyle.IsLoading = true;

				// Only standard table styles will start with "Table"
				if ( tableStyle.Name.StartsWith( "Table" ) )
					_standardTableStyles.Add(tableStyle);

				// Pushing the style makes later child elements of it take the base path through
				// the context stack check above.
				this.ContextStack.Push(tableStyle);
				return UnknownElementAction.LoadChildrenNormally;
			}
			#endregion GetUnknownElementAction

			#region LoadCore

			/// <summary>
			/// After the base load finishes, clears IsLoading on every collected table style and
			/// passes the base result through.
			/// </summary>
			protected override WorkItem<object> LoadCore( )
			{
				WorkItem<object> result = base.LoadCore( );
				
				return result.Then<object>( () =>
					{
						// turn off the loading flag for each of the preset table styles.
						foreach ( WorksheetTableStyle tableStyle in _standardTableStyles )
						{
							tableStyle.IsLoading = false;
						}
						
						return result.GetResult();
					} );
			}

			#endregion // LoadCore
		}
		#endregion LoadPresetTableStylesDocument

		#endregion Methods

		#endregion Static Helpers

		#region FontCollection

		/// <summary>
		/// Maps script names to typefaces, ignoring case under the current culture, and records the
		/// order in which scripts were added so they can also be read by index.
		/// </summary>
		public class FontCollection
		{
			#region Member Variables

			private readonly Dictionary<string, string> _fontScripts;
			private readonly Dictionary<int, string> _indexes;

			#endregion // Member Variables

			#region Constructor

			public FontCollection( )
			{
				_fontScripts = new Dictionary<string, string>( StringComparer.CurrentCultureIgnoreCase );
				_indexes = new Dictionary<int, string>( );
			}

			#endregion // Constructor

			#region Methods

			#region AddFontScript
			public void AddFontScript( string script, string typeface )
			{
				// Adding a script again only replaces its typeface in the map.
				_fontScripts[ script ] = typeface;
				// Keys are the running count, so Add never finds a duplicate key; a repeated
				// script gets a second index. Adding "Jpan" then "jpan" leaves one typeface but
				// indexes 0 and 1 both naming the script.
				_indexes.Add( _indexes.Count, script );
			}
			#endregion // AddFontScript

			#region GetCurrentFont
			public string GetCurrentFont()
			{
				string typeface = null;

				// The "jpan" entry is consulted only under a Japanese current culture; otherwise
				// DefaultFontName is returned.
				if (Utilities.IsCurrentCultureJapanese)
					_fontScripts.TryGetValue("jpan", out typeface);

				// If the collection does not have a value in [jpan], return the default font name.
				if ( typeface != null )
					return typeface;
				else
					return this.DefaultFontName;
			}
			#endregion // GetCurrentFont

			#region TryGetFont
			/// <summary>
			/// Returns false when the index is unknown or its typeface is null or empty; script is
			/// still set whenever the index exists.
			/// </summary>
			public bool TryGetFont(
				int index,
				out string script,
				out string typeface )
			{
				script = null;
				typeface = null;
				if ( _indexes.TryGetValue( index, out script ) )
					typeface = _fontScripts[ script ];
				return !string.IsNullOrEmpty( typeface );
			}
			#endregion // TryGetFont

			#endregion // Methods

			#region Properties

			public string DefaultFontName
			{
				get;
				set;
			}

			#endregion // Properties
		}
		#endregion // FontCollection

		#region ShapeAnchorApplicator

		/// <summary>
		/// Visitor class for shape anchors, used when a shape is about to be put on a worksheet.
		/// </summary>
		private class ShapeAnchorApplicator : IEG_AnchorVisitor<Tuple<Sheet, WorksheetShape>, bool>
		{
			#region Member Variables

			/// <summary>
			/// One shared instance serves every call, as the sheet and shape travel in the argument
			/// tuple.
			/// </summary>
			public static readonly ShapeAnchorApplicator Instance = new ShapeAnchorApplicator( );

			#endregion // Member Variables

			/// <summary>
			/// Absolute anchors fix the shape's bounds in twips, each value rounded half away from
			/// zero; a missing position or extent gives a 1 by 1 twip rectangle at the origin and
			/// returns false.
			/// </summary>
			bool IEG_AnchorVisitor<Tuple<Sheet, WorksheetShape>, bool>.VisitCT_AbsoluteAnchor( CT_AbsoluteAnchor value, Tuple<Sheet, WorksheetShape> argument )
			{
				Sheet worksheet = argument.Item1;
				WorksheetShape shape = argument.Item2;

				// if you have an absolute anchor, your shape does NOT move or resize.
				shape.PositioningMode = ShapePositioningMode.DontMoveOrSizeWithCells;

				if ( value.Pos == null || value.Ext == null )
				{
					shape.SetBoundsInTwips( worksheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
					return false;
				}

				Rectangle anchorBounds = Utilities.CreateRectangle(
					(int)MathUtilities.MidpointRoundingAwayFromZero( value.Pos.X.GetTwips( ) ),
					(int)MathUtilities.MidpointRoundingAwayFromZero( value.Pos.Y.GetTwips( ) ),
					(int)MathUtilities.MidpointRoundingAwayFromZero( value.Ext.CX.GetTwips( ) ),
					(int)MathUtilities.MidpointRoundingAwayFromZero( value.Ext.CY.GetTwips( ) ) );

				shape.SetBoundsInTwips( worksheet, anchorBounds );
				return true;
			}

			/// <summary>
			/// One-cell anchors take the top-left corner from a cell plus offset and the size from
			/// the extent; a missing from or extent, or a sheet that is not a Worksheet, gives the
			/// 1 by 1 fallback and returns false.
			/// </summary>
			bool IEG_AnchorVisitor<Tuple<Sheet, WorksheetShape>, bool>.VisitCT_OneCellAnchor( CT_OneCellAnchor value, Tuple<Sheet, WorksheetShape> argument )
			{
				Sheet worksheet = argument.Item1;
				WorksheetShape shape = argument.Item2;

				// For one cell anchors, the shape moves with the cells.
				shape.PositioningMode = ShapePositioningMode.MoveWithCells;

				if ( value.From == null || value.Ext == null )
				{
					shape.SetBoundsInTwips( worksheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
					return false;
				}

				// Cell-based positions need a Worksheet, so other sheet types get the fallback
				// bounds.
				if ( worksheet.Type != SheetType.Worksheet )
				{
					shape.SetBoundsInTwips( worksheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
					return false;
				}

				Worksheet sheet = (Worksheet)worksheet;

				Tuple<WorksheetCellAddress, PointF> fromCellAndOffset = XlsxUtilities.ToWorksheetCellAndPosition( value.From, sheet );

				// Passing the same cell and offset as both corners yields a rectangle whose Left
				// and Top give the anchor point in twips.
				Rectangle shapeBounds = WorksheetShape.GetBoundsInTwips( sheet, fromCellAndOffset.Item1, fromCellAndOffset.Item2, fromCellAndOffset.Item1, fromCellAndOffset.Item2 );
				Rectangle anchorBounds = Utilities.CreateRectangle(
					(int)MathUtilities.MidpointRoundingAwayFromZero( (float)shapeBounds.Left ),
					(int)MathUtilities.MidpointRoundingAwayFromZero( (float)shapeBounds.Top ),
					(int)MathUtilities.MidpointRoundingAwayFromZero( value.Ext.CX.GetTwips( ) ),
					(int)MathUtilities.MidpointRoundingAwayFromZero( value.Ext.CY.GetTwips( ) ) );

				shape.SetBoundsInTwips( sheet, anchorBounds );

				return true;
			}

			/// <summary>
			/// Two-cell anchors set the positioning mode from editAs and pin both corners to cells;
			/// a missing corner or a sheet that is not a Worksheet gives the 1 by 1 fallback and
			/// returns false.
			/// </summary>
			bool IEG_AnchorVisitor<Tuple<Sheet, WorksheetShape>, bool>.VisitCT_TwoCellAnchor( CT_TwoCellAnchor value, Tuple<Sheet, WorksheetShape> argument )
			{
				Sheet worksheet = argument.Item1;
				WorksheetShape shape = argument.Item2;

				shape.PositioningMode = XlsxUtilities.ToShapePositioningMode( value.EditAs );

				if ( value.From == null || value.To == null )
				{
					shape.SetBoundsInTwips( worksheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
					return false;
				}

				if ( worksheet.Type != SheetType.Worksheet )
				{
					shape.SetBoundsInTwips( worksheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
					return false;
				}

				Worksheet sheet = (Worksheet)worksheet;

				Tuple<WorksheetCellAddress, PointF> fromCellAndOffset = XlsxUtilities.ToWorksheetCellAndPosition( value.From, sheet );
				Tuple<WorksheetCellAddress, PointF> toCellAndOffset = XlsxUtilities.ToWorksheetCellAndPosition( value.To, sheet );

				// Both corners are passed as cells plus offsets, so the shape's bounds follow from
				// the worksheet's cell sizes.
				shape.SetAnchors( sheet, fromCellAndOffset.Item1, fromCellAndOffset.Item2, toCellAndOffset.Item1, toCellAndOffset.Item2, false );

				return true;
			}
		}
		#endregion // ShapeAnchorApplicator

		#region NamedReferenceInfo
		/// <summary>
		/// Pairs a loaded name with its hidden flag until OnAfterLoadGlobalSettings adds it to the
		/// workbook.
		/// </summary>
		public struct NamedReferenceInfo
		{
			public NamedReference Reference;
			public bool Hidden;
		}
		#endregion // NamedReferenceInfo

		#region UpdateIndexedWorkbookReferencesVisitor

		// Connects worksheet references whose workbook reference holds an external reference index
		// to the matching workbook reference of the load manager.
		internal class UpdateIndexedWorkbookReferencesVisitor : FormulaTokenVisitor
		{
			#region Fields

			/// <summary>
			/// ThreadStatic gives each thread its own instance, starting as null on every thread.
			/// </summary>
			[ThreadStatic]
			private static UpdateIndexedWorkbookReferencesVisitor _instance;

			private WorkbookLoadManager _loadManager;

			#endregion Fields

			#region Constructor

			private UpdateIndexedWorkbookReferencesVisitor( )
			{
			} 

			#endregion Constructor

			#region Methods

			#region Reset

			/// <summary>
			/// Drops the load manager reference before the base reset.
			/// </summary>
			public override void Reset( )
			{
				_loadManager = null;

				base.Reset( );
			} 

			#endregion Reset

			#region VisitCellReferenceToken

			/// <summary>
			/// Only cell reference tokens are handled here.
			/// </summary>
			public override void VisitCellReferenceToken( CellReferenceToken token )
			{
				WorksheetReference reference = token.WorksheetReference;
				bool updated = this.UpdateIndexedWorkbookReference( ref reference );

				// Re-assign the worksheet reference to the token so it will use the connected reference.
				if ( updated )
					token.WorksheetReference = reference;
			}

			#endregion VisitCellReferenceToken

			#endregion Methods

			#region Static Methods

			#region Initialize

			/// <summary>
			/// Creates the thread's instance once and reuses it, replacing its load manager and
			/// context on every call.
			/// </summary>
			public static UpdateIndexedWorkbookReferencesVisitor Initialize( FormulaContext context, WorkbookLoadManager loadManager )
			{
				if ( _instance == null )
					_instance = new UpdateIndexedWorkbookReferencesVisitor( );

				_instance._loadManager = loadManager;
				_instance.Context = context;
				return _instance;
			} 

			#endregion Initialize

			#region UpdateIndexedWorkbookReference

			/// <summary>
			/// Skips references that are null, already connected, lack a workbook reference, or
			/// have an empty file name. A file name of "2" with three WorkbookReferences connects
			/// to entry 2, while "5", "-1" or a name that is not an integer return false and leave
			/// the reference unchanged.
			/// </summary>
			private bool UpdateIndexedWorkbookReference( ref WorksheetReference worksheet )
			{
				if ( worksheet == null || worksheet.IsConnected || worksheet.WorkbookReference == null
					|| string.IsNullOrEmpty( worksheet.WorkbookReference.FileName ) )
				{
					return false;
				}

				int index;
				// The file name holds the external reference index.
				if ( int.TryParse( worksheet.WorkbookReference.FileName, out index ) == false )
					return false;

				// The index must fall inside WorkbookReferences; LoadCore adds the current
				// workbook's own reference to that list.
				if ( index < 0 || _loadManager.WorkbookReferences.Count <= index )
					return false;

				WorkbookReferenceBase reference = _loadManager.WorkbookReferences[index];
				// The connected reference is handed back through the ref parameter.
				worksheet = worksheet.Connect( reference );
				return true;
			} 

			#endregion UpdateIndexedWorkbookReference

			#endregion Static Methods
		} 

		#endregion UpdateIndexedWorkbookReferencesVisitor
	}
}
