/*
 * Reads and writes a workbook's legacy VML drawing part, which holds comment shapes and shapes the
 * object model keeps only as UnknownShape data. On load, the root callback pushes a list onto the
 * context stack. Each shape callback then adds a LegacyShapeData to that list and pushes it, and
 * child callbacks find the current record on the stack and set its fields. The raw bytes of each
 * part are also stored by part URI before parsing. On save, the nested visitor turns worksheet
 * shapes taken from the context stack into LegacyShapeData, and these are written as shape types
 * followed by shapes; a LegacyDrawingHFInfo context is instead copied as stored bytes, with its
 * image parts created.
 */
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using Infragistics.Documents.Core;
using OXC = Infragistics.Documents.OfficeOpenXml.Core;
using OXE = Infragistics.Documents.OfficeOpenXml.Excel;
using O12PM = Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;
using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	#region ObjectModelVmlDrawingPartManager Class

	/// <summary>
	/// Sealed and built only through its private constructor, so Instance is the one object of this
	/// type. The load callbacks are static and keep their state in the part manager's context stack
	/// and LoadedData rather than in fields.
	/// </summary>
	internal sealed class ObjectModelVmlDrawingPartManager : Infragistics.Documents.OfficeOpenXml.Core.PartManagers.VmlDrawingPartManager
	{
		#region Constructor

		/// <summary>
		/// Passes false to the base constructor and registers each element handler once. Because
		/// Instance is a static readonly field, this runs when the type is initialized.
		/// </summary>
		private ObjectModelVmlDrawingPartManager()
			: base( false )
		{
			#region VML Drawing callbacks

			// The root xml callback has to run before the shape and shapetype callbacks. It
			// creates and pushes the list, and those callbacks return without doing anything when
			// no list is on the context stack.
			this.RegisterOnElementLoadedCallback( OXC.NamespaceDefinitions.EmptyNamespace.xml, LoadXmlElement, false );
			this.RegisterOnElementLoadedCallback( OXC.NamespaceDefinitions.VmlNamespace.imagedata, LoadImageDataElement, false );
			this.RegisterOnElementLoadedCallback( OXC.NamespaceDefinitions.VmlNamespace.path, LoadPathElement, false );
			this.RegisterOnElementLoadedCallback( OXC.NamespaceDefinitions.VmlNamespace.shadow, LoadShadowElement, false );
			this.RegisterOnElementLoadedCallback( OXC.NamespaceDefinitions.VmlNamespace.shape, LoadShapeElement, false );
			this.RegisterOnElementLoadedCallback( OXC.NamespaceDefinitions.VmlNamespace.shapetype, LoadShapetypeElement, false );
			this.RegisterOnElementLoadedCallback( OXC.NamespaceDefinitions.VmlNamespace.stroke, LoadStrokeElement, false );

			// The Office-namespace lock element is routed to whichever shape or shape type data is
			// on the context stack.
			this.RegisterOnElementLoadedCallback( OXC.NamespaceDefinitions.OfficeNamespace._lock, LoadLockElement, false );

			// Each Excel-namespace callback below stores one client data child value on the
			// current LegacyShapeData, and a matching Save method writes it back. Supporting a new
			// element therefore takes both a registration here and a call in
			// SaveClientDataElement.
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Anchor, LoadAnchorElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.AutoFill, LoadAutoFillElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.AutoLine, LoadAutoLineElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.AutoPict, LoadAutoPictElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.CF, LoadCFElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Checked, LoadCheckedElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.ClientData, LoadClientDataElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.ColHidden, LoadColHiddenElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Column, LoadColumnElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.DefaultSize, LoadDefaultSizeElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.DropLines, LoadDropLinesElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.DropStyle, LoadDropStyleElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Dx, LoadDxElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.FirstButton, LoadFirstButtonElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.FmlaLink, LoadFmlaLinkElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.FmlaMacro, LoadFmlaMacroElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.FmlaRange, LoadFmlaRangeElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Inc, LoadIncElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.LCT, LoadLCTElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.MapOCX, LoadMapOCXElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Max, LoadMaxElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Min, LoadMinElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.MoveWithCells, LoadMoveWithCellsElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.NoThreeD, LoadNoThreeDElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Page, LoadPageElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.PrintObject, LoadPrintObjectElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.RowHidden, LoadRowHiddenElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Row, LoadRowElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Sel, LoadSelElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.SelType, LoadSelTypeElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.SizeWithCells, LoadSizeWithCellsElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.TextHAlign, LoadTextHAlignElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.TextVAlign, LoadTextVAlignElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Val, LoadValElement, false );
			this.RegisterOnElementLoadedCallback( OXE.NamespaceDefinitions.ExcelNamespace.Visible, LoadVisibleElement, false );

			#endregion // VML Drawing callbacks
		}

		#endregion //Constructor

		#region Public Methods

		#region GetUnknownElementAction

		/// <summary>
		/// The VML textbox element has no callback here, so this makes it be kept as a cached
		/// structure instead of getting the base handling. OnUnknownStructureLoaded then receives
		/// it, and SaveClientDataElement writes it back unchanged.
		/// </summary>
		public override OXC.UnknownElementAction GetUnknownElementAction( string strictElementName )
		{
			// The compared name is the strict qualified form, namespace URI then a slash then the
			// local name. OnUnknownStructureLoaded compares the same literal, so the two must stay
			// identical.
			if ( strictElementName == "urn:schemas-microsoft-com:vml/textbox" )
                return OXC.UnknownElementAction.CacheStructure;

			return base.GetUnknownElementAction( strictElementName );
		}

		#endregion // GetUnknownElementAction

		#region Load

		/// <summary>
		/// Keeps a byte copy of the whole part in LegacyDrawingDocuments, keyed by the active
		/// part's URI, then makes sure the base parser starts reading at offset zero.
		/// </summary>
		public override WorkItem<object> Load()
		{
			var documentManager = this.ExcelDocumentManager;

			// Reading the stream to an array can leave its position past the start, which is why
			// the stream is rewound or replaced below.
			var data = Infragistics.Documents.Core.Utilities.StreamToArray( this.PartStream );
			// The key is the URI string of the active part, so each VML part is stored under its
			// own URI.
			documentManager.LoadManager.LegacyDrawingDocuments.Add( this.DocumentManager.ActivePart.Uri.ToString(), data );

			// A seek that throws is swallowed here. The check below then sees the unchanged
			// position and falls back to a memory stream.
			try
			{
				if ( this.PartStream.CanSeek )
					this.PartStream.Position = 0;
			}
			catch { }

			// Covers both a stream that cannot seek and a rewind that threw or did not take
			// effect. The memory stream over the copied bytes gives the base parser the full
			// content from the start.
			if ( !this.PartStream.CanSeek || this.PartStream.Position != 0 )
				this.PartStream = new MemoryStream( data );
			
			return base.Load();
		}

		#endregion // Load

		#region OnUnknownStructureLoaded

		public override void OnUnknownStructureLoaded( OXC.UnknownStructure unknownStructure )
		{
			// Builds the same namespace-slash-local-name form that GetUnknownElementAction
			// compares against.
			string fqName = unknownStructure.RootElement.ElementName.GetStrictQualifiedName( this.DocumentManager );

			// Attaches a cached textbox to the shape being loaded. With no LegacyShapeData on the
			// context stack, the textbox is dropped and never reaches the base handler; every
			// other unknown structure goes to the base.
			if ( fqName == "urn:schemas-microsoft-com:vml/textbox" )
			{
				var shapeData = this.ContextStack.Get<LegacyShapeData>();

				if ( shapeData == null )
					return;

				// Assigning replaces any textbox cached earlier for the same shape, so only the
				// last one is written back.
				shapeData.TextBoxCache = unknownStructure;
                return;
			}

            base.OnUnknownStructureLoaded(unknownStructure); 
		}

		#endregion // OnUnknownStructureLoaded

		#endregion //Public Methods

		#region Protected Methods

		#region SaveCore

		/// <summary>
		/// Chooses one of two output paths by the context type. A LegacyDrawingHFInfo context is
		/// written as its stored VML bytes plus one image part for each shape that has an image,
		/// and the returned work item covers those image parts. Any other context goes through
		/// SaveXmlElement and returns null, since no further work is pending.
		/// </summary>
		protected override WorkItem SaveCore( object context )
		{
			var manager = this.ExcelDocumentManager;

			var hfInfo = context as LegacyDrawingHFInfo;
			if ( hfInfo != null )
			{
				// The bytes are copied into the part as they are, with no XML writer involved, so
				// the content must already be a complete VML document.
				this.PartStream.Write( hfInfo.VmlDocumentContent, 0, hfInfo.VmlDocumentContent.Length );

				// Shapes without an image holder yield null for their step. For the rest, the
				// image part is created under shapeData.ImageId, which on load is the relationship
				// id read from the imagedata element.
				return Async.ForEach( hfInfo.ShapeData, shapeData =>
				{
					var holder = shapeData.ImageHolder;
					if ( holder == null )
						return null;

					return manager.CreateImagePart( holder.Image, holder.PreferredFormat, shapeData.ImageId );
				} );
			}

			// Any other context, including null, takes this path; the context object itself is not
			// used.
			this.SaveXmlElement( manager.SaveManager );
			return null;
		}

		#endregion // SaveCore

		#region ShouldWriteXmlDeclaration

		/// <summary>
		/// VML parts are written without the XML declaration line, so the output begins directly
		/// with the root element.
		/// </summary>
		protected override bool ShouldWriteXmlDeclaration
		{
			get { return false; }
		}

		#endregion // ShouldWriteXmlDeclaration

		#endregion //Protected Methods

		#region Private/Internal Methods

		#region Properties

		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			// Casts the base DocumentManager; see GetExcelDocumentManager.
			get { return GetExcelDocumentManager( this ); }
		}

		#endregion //Properties

		#region Functions

		/// <summary>
		/// Static so the static load callbacks, which receive only the base part manager type, can
		/// reach the workbook and load manager. The cast throws InvalidCastException if the
		/// document manager is of another type.
		/// </summary>
		private static ObjectModelExcelDocumentManager GetExcelDocumentManager( O12PM.XmlPartManagerBase partManager )
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}

		#endregion //Functions

		#region Loaded Element Callbacks

		/// <summary>
		/// Fills AnchorData from a comma-separated list of exactly eight integers, trimming
		/// whitespace around the whole value and around each item. For example, " 1, 15, 0, 2, 3,
		/// 15, 4, 16" sets indices 0 to 7 to 1, 15, 0, 2, 3, 15, 4 and 16.
		/// </summary>
		private static void LoadAnchorElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string value;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadAnchorElement( partManager, out value );

			value = value.Trim();
			string[] strs = value.Split( ',' );
			// A list of any other length is ignored as a whole; "1,2,3,4,5,6,7,8," splits into
			// nine items and is rejected.
			if ( strs.Length != 8 )
				return;

			for ( int i = 0; i < 8; i++ )
			{
				string str = strs[i];
				str = str.Trim();

				int intValue;
				// Parsing stops at the first item that is not an integer, and entries already
				// stored before it keep their new values.
				if ( !int.TryParse( str, out intValue ) )
					return;

				// AnchorData is indexed directly, not resized, so it must already hold at least
				// eight slots.
				legacyShapeData.AnchorData[i] = intValue;
			}

		}

		private static void LoadAutoFillElement( O12PM.XmlPartManagerBase partManager )
		{
			// Like every Excel-namespace loader, this returns without reading the element when no
			// LegacyShapeData is on the context stack.
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool autoFill;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadAutoFillElement( partManager, out autoFill );
			legacyShapeData.AutoFill = autoFill;
		}

		private static void LoadAutoLineElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool autoLine;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadAutoLineElement( partManager, out autoLine );
			legacyShapeData.AutoLine = autoLine;
		}

		private static void LoadAutoPictElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool autoPict;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadAutoPictElement( partManager, out autoPict );
			legacyShapeData.AutoPict = autoPict;
		}

		private static void LoadCFElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			OXE.ST_CF cf;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadCFElement( partManager, out cf );
			legacyShapeData.CF = cf;
		}

		private static void LoadCheckedElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			// Checked is kept as an int and written back through WriteCheckedElement as the same
			// int.
			int checkedValue;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadCheckedElement( partManager, out checkedValue );
			legacyShapeData.Checked = checkedValue;
		}

		/// <summary>
		/// Records only the object type attribute of the client data element. Its children are
		/// handled by their own callbacks, which store into the same LegacyShapeData.
		/// </summary>
		private static void LoadClientDataElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			OXE.ST_ObjectType objectType;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadClientDataElement( partManager, out objectType );
			legacyShapeData.ObjectType = objectType;
		}

		/// <summary>
		/// VisitWorksheetCellComment overwrites ColHidden, RowHidden, Row and Column with the
		/// comment cell's values before a comment is saved.
		/// </summary>
		private static void LoadColHiddenElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool colHidden;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadColHiddenElement( partManager, out colHidden );
			legacyShapeData.ColHidden = colHidden;
		}

		private static void LoadColumnElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			int column;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadColumnElement( partManager, out column );
			legacyShapeData.Column = column;
		}

		private static void LoadDefaultSizeElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool defaultSize;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadDefaultSizeElement( partManager, out defaultSize );
			legacyShapeData.DefaultSize = defaultSize;
		}

		private static void LoadDropLinesElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			int dropLines;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadDropLinesElement( partManager, out dropLines );
			legacyShapeData.DropLines = dropLines;
		}

		private static void LoadDropStyleElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string dropStyle;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadDropStyleElement( partManager, out dropStyle );
			legacyShapeData.DropStyle = dropStyle;
		}

		private static void LoadDxElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			int dx;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadDxElement( partManager, out dx );
			legacyShapeData.Dx = dx;
		}

		private static void LoadFirstButtonElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool firstButton;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadFirstButtonElement( partManager, out firstButton );
			legacyShapeData.FirstButton = firstButton;
		}

		/// <summary>
		/// A missing value is stored as an empty string. SaveFmlaLinkElement skips empty strings,
		/// so a missing link and an empty one both save as no element.
		/// </summary>
		private static void LoadFmlaLinkElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string fmlaLink;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadFmlaLinkElement( partManager, out fmlaLink );
			legacyShapeData.FmlaLink = fmlaLink ?? string.Empty;
		}

		/// <summary>
		/// Parses the macro text into a Formula instead of keeping the text, so that on save
		/// GetSerializableFormula can write it out again. The parse context uses the invariant
		/// culture, the R1C1 formula type, the worksheet found on the context stack, and the load
		/// manager's ordered external references.
		/// </summary>
		private static void LoadFmlaMacroElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string fmlaMacro;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadFmlaMacroElement( partManager, out fmlaMacro );

			// A failure in context creation, preprocessing or parsing leaves FmlaMacro as it was.
			// When it stays null, SaveFmlaMacroElement writes no element.
			try
			{
				var documentManager = ObjectModelVmlDrawingPartManager.GetExcelDocumentManager( partManager );
				var workbook = documentManager.Workbook;

				var context = FormulaUtilities.FormulaParser.CreateFormulaContext( workbook, partManager.ContextStack.Get<Worksheet>(), null, -1, CultureInfo.InvariantCulture, CellReferenceMode.A1, FormulaType.R1C1 );
				// Runs before Parse and may rewrite the text in place through the ref parameter.
				WorkbookLoadManagerExcel2007.PreprocessLoadedFormula( ref fmlaMacro );

				legacyShapeData.FmlaMacro = Formula.Parse( fmlaMacro, FormulaType.R1C1, context, documentManager.LoadManager.OrderedExternalReferences );
			}
			catch ( System.Exception ) { } // Ignore Excel should diaplay this as unrecognized formula.

		}

		/// <summary>
		/// Uses the same null-to-empty rule as FmlaLink, paired with the empty check in
		/// SaveFmlaRangeElement.
		/// </summary>
		private static void LoadFmlaRangeElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string fmlaRange;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadFmlaRangeElement( partManager, out fmlaRange );

			if ( fmlaRange == null )
				fmlaRange = string.Empty;

			legacyShapeData.FmlaRange = fmlaRange;
		}

		/// <summary>
		/// Of all the imagedata attributes, only relid is used. It is looked up in the active
		/// part's relationships, and a missing id or a target that is not ImageData leaves the
		/// shape without an image. When found, the id and an image holder built from the data are
		/// stored, and SaveCore later uses both to create the image part.
		/// </summary>
		private static void LoadImageDataElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string id;
			string src;
			string cropleft;
			string croptop;
			string cropright;
			string cropbottom;
			string gain;
			string blacklevel;
			string gamma;
			bool? grayscale;
			bool? bilevel;
			string chromakey;
			string embosscolor;
			string recolortarget;
			string href;
			string althref;
			string title;
			float? oleid;
			bool? detectMouseClick;
			float? movie;
			string relid;
			string relationshipId;
			string pict;
			string relationshipHref;
			OXC.NamespaceDefinitions.VmlNamespace.ReadImagedataElement( partManager, out id, out src, out cropleft, out croptop, out cropright, out cropbottom, out gain, out blacklevel, out gamma, out grayscale, out bilevel, out chromakey, out embosscolor, out recolortarget, out href, out althref, out title, out oleid, out detectMouseClick, out movie, out relid, out relationshipId, out pict, out relationshipHref );

			// Only relid decides here; the other id attributes read above are not consulted.
			if ( relid == null )
				return;

			var documentManager = ObjectModelVmlDrawingPartManager.GetExcelDocumentManager( partManager );
			var imageData = documentManager.GetRelationshipDataFromActivePart( relid ) as ImageData;

			if ( imageData == null )
				return;

			legacyShapeData.ImageId = relid;
			legacyShapeData.ImageHolder = XlsxUtilities.GetImageHolder( imageData );
		}

		private static void LoadIncElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			int inc;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadIncElement( partManager, out inc );
			legacyShapeData.Inc = inc;
		}

		private static void LoadLCTElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string lct;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadLCTElement( partManager, out lct );
			legacyShapeData.LCT = lct;
		}

		/// <summary>
		/// Works under either a shape or a shape type. A new LegacyShapeLockData replaces any
		/// earlier one, and only Ext, ShapeType and Rotation are kept, the three values
		/// SaveLockElement writes back.
		/// </summary>
		private static void LoadLockElement( O12PM.XmlPartManagerBase partManager )
		{
			var shapeLockData = partManager.ContextStack.Get<LegacyShapeData>();
			var shapeTypeLockData = partManager.ContextStack.Get<LegacyShapeTypeData>();

			if ( shapeLockData == null && shapeTypeLockData == null )
				return;

			OXC.ST_Ext? extension;
			bool? position;
			bool? selection;
			bool? grouping;
			bool? ungrouping;
			bool? rotation;
			bool? cropping;
			bool? verticies;
			bool? adjustHandles;
			bool? text;
			bool? aspectratio;
			bool? shapeType;
			OXC.NamespaceDefinitions.OfficeNamespace.ReadLockElement( partManager, out extension, out position, out selection, out grouping, out ungrouping, out rotation, out cropping, out verticies, out adjustHandles, out text, out aspectratio, out shapeType );

			LegacyShapeLockData lockData = new LegacyShapeLockData();

			// When both kinds of data are found on the context stack, the shape type receives the
			// lock and the shape does not.
			if ( shapeTypeLockData != null )
				shapeTypeLockData.LockElement = lockData;
			else if ( shapeLockData != null )
				shapeLockData.LockElement = lockData;

			// Filling the fields after attaching works because the owner holds a reference to this
			// same lock object.
			lockData.Ext = extension;
			lockData.ShapeType = shapeType;
			lockData.Rotation = rotation;
		}

		private static void LoadMapOCXElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool mapOCX;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadMapOCXElement( partManager, out mapOCX );
			legacyShapeData.MapOCX = mapOCX;
		}

		private static void LoadMaxElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			int max;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadMaxElement( partManager, out max );
			legacyShapeData.Max = max;
		}

		private static void LoadMinElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			int min;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadMinElement( partManager, out min );
			legacyShapeData.Min = min;
		}

		/// <summary>
		/// VisitWorksheetShape overwrites MoveWithCells and SizeWithCells from the shape's
		/// positioning mode during save.
		/// </summary>
		private static void LoadMoveWithCellsElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool moveWithCells;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadMoveWithCellsElement( partManager, out moveWithCells );
			legacyShapeData.MoveWithCells = moveWithCells;
		}

		private static void LoadNoThreeDElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool noThreeD;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadNoThreeDElement( partManager, out noThreeD );
			legacyShapeData.NoThreeD = noThreeD;
		}

		private static void LoadPageElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			int page;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadPageElement( partManager, out page );
			legacyShapeData.Page = page;
		}

		/// <summary>
		/// Mirrors LoadLockElement: a new LegacyShapePathData goes to the shape type if one is
		/// found, otherwise to the shape. Only the six flags that SavePathElement writes are kept.
		/// The path text, textbox rectangle and connection locations and angles are dropped.
		/// </summary>
		private static void LoadPathElement( O12PM.XmlPartManagerBase partManager )
		{
			var shapeData = partManager.ContextStack.Get<LegacyShapeData>();
			var shapeTypeData = partManager.ContextStack.Get<LegacyShapeTypeData>();

			if ( shapeData == null && shapeTypeData == null )
				return;

			string id;
			string v;
			string limo;
			string textboxrect;
			bool? fillOk;
			bool? strokeOk;
			bool? shadowOk;
			bool? arrowOk;
			bool? gradientShapeOk;
			bool? textPathOk;
			bool? insetPenOk;
			OXC.ST_ConnectType? connectType;
			string connectLocs;
			string connectAngles;
			bool? extrusionOk;
			OXC.NamespaceDefinitions.VmlNamespace.ReadPathElement( partManager, out id, out v, out limo, out textboxrect, out fillOk, out strokeOk, out shadowOk, out arrowOk, out gradientShapeOk, out textPathOk, out insetPenOk, out connectType, out connectLocs, out connectAngles, out extrusionOk );

			LegacyShapePathData pathData = new LegacyShapePathData();

			if ( shapeTypeData != null )
				shapeTypeData.PathElement = pathData;
			else if ( shapeData != null )
				shapeData.PathElement = pathData;

			pathData.ShadowOk = shadowOk;
			pathData.ExtrusionOk = extrusionOk;
			pathData.StrokeOk = strokeOk;
			pathData.FillOk = fillOk;
			pathData.GradientShapeOk = gradientShapeOk;
			pathData.ConnectType = connectType;
		}

		private static void LoadPrintObjectElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool printObject;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadPrintObjectElement( partManager, out printObject );
			legacyShapeData.PrintObject = printObject;
		}

		private static void LoadRowElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			int row;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadRowElement( partManager, out row );
			legacyShapeData.Row = row;
		}

		private static void LoadRowHiddenElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool rowHidden;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadRowHiddenElement( partManager, out rowHidden );
			legacyShapeData.RowHidden = rowHidden;
		}

		private static void LoadSelElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			int sel;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadSelElement( partManager, out sel );
			legacyShapeData.Sel = sel;
		}

		private static void LoadSelTypeElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string selType;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadSelTypeElement( partManager, out selType );
			legacyShapeData.SelType = selType;
		}

		/// <summary>
		/// Records only that a shadow is present; its attributes are read and discarded. On save,
		/// SaveShadowElement writes a fixed set of attributes instead of the loaded ones.
		/// </summary>
		private static void LoadShadowElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string id;
			bool? on;
			OXC.ST_ShadowType? type;
			bool? obscured;
			string color;
			string opacity;
			string offset;
			string color2;
			string offset2;
			string origin;
			string matrix;
			OXC.NamespaceDefinitions.VmlNamespace.ReadShadowElement( partManager, out id, out on, out type, out obscured, out color, out opacity, out offset, out color2, out offset2, out origin, out matrix );

			legacyShapeData.HasShadow = true;
		}

		/// <summary>
		/// Starts a new shape record and needs the list pushed by LoadXmlElement. The record is
		/// added to the list in document order and pushed, so client data and other child callbacks
		/// store into it. Of the attributes read, only id, spid, type, style, the stroke flag,
		/// stroke colour and inset mode are kept. Fill is not kept, because SaveShapeElement takes
		/// fill from the shape's resolved fill.
		/// </summary>
		private static void LoadShapeElement( O12PM.XmlPartManagerBase partManager )
		{
			var shapes = partManager.ContextStack.Get<List<LegacyShapeData>>();
			if ( shapes == null )
				return;

			string id;
			string style;
			string href;
			string target;
			string shapeClass;
			string title;
			string alt;
			string coordsize;
			string coordorigin;
			string wrapcoords;
			bool? print;
			string spid;
			bool? oned;
			string regroupid;
			bool? doubleclicknotify;
			bool? button;
			bool? userhidden;
			bool? bullet;
			bool? hr;
			bool? hrstd;
			bool? hrnoshade;
			float? hrpct;
			OXC.ST_HrAlign? hralign;
			bool? allowincell;
			bool? allowoverlap;
			bool? userdrawn;
			string bordertopcolor;
			string borderleftcolor;
			string borderbottomcolor;
			string borderrightcolor;
			string dgmlayout;
			string dgmnodekind;
			string dgmlayoutmru;
			OXC.ST_InsetMode? insetmode;
			string chromakey;
			bool? filled;
			string fillcolor;
			string opacity;
			bool? stroked;
			string strokecolor;
			string strokeweight;
			bool? insetpen;
			float? spt;
			OXC.ST_ConnectorType? connectortype;
			OXC.ST_BWMode? bwmode;
			OXC.ST_BWMode? bwpure;
			OXC.ST_BWMode? bwnormal;
			bool? forcedash;
			bool? oleicon;
			bool? ole;
			bool? preferrelative;
			bool? cliptowrap;
			bool? clip;
			string type;
			string adj;
			string path;
			string gfxdata;
			string equationxml;
			OXC.NamespaceDefinitions.VmlNamespace.ReadShapeElement( partManager, out id, out style, out href, out target, out shapeClass, out title, out alt, out coordsize, out coordorigin, out wrapcoords, out print, out spid, out oned, out regroupid, out doubleclicknotify, out button, out userhidden, out bullet, out hr, out hrstd, out hrnoshade, out hrpct, out hralign, out allowincell, out allowoverlap, out userdrawn, out bordertopcolor, out borderleftcolor, out borderbottomcolor, out borderrightcolor, out dgmlayout, out dgmnodekind, out dgmlayoutmru, out insetmode, out chromakey, out filled, out fillcolor, out opacity, out stroked, out strokecolor, out strokeweight, out insetpen, out spt, out connectortype, out bwmode, out bwpure, out bwnormal, out forcedash, out oleicon, out ole, out preferrelative, out cliptowrap, out clip, out type, out adj, out path, out gfxdata, out equationxml );

			LegacyShapeData shapeData = new LegacyShapeData
			{
				ShapeId = id,
				SpId = spid,
				Type = type,
				Style = style,
				Stroked = stroked,
				StrokeColor = strokecolor,
				InsetMode = insetmode
			};

			// Make it part of the loaded data.
			shapes.Add( shapeData );

			// Provide this data as a possible destination object for context sensitive elements encountered.
			partManager.ContextStack.Push( shapeData );
		}

		/// <summary>
		/// Requires the shape list on the stack but does not add to it. It pushes a new, empty
		/// LegacyShapeTypeData so that stroke, path and lock children have a target, and none of
		/// the attributes read are stored. On save, SaveXmlElement builds its shape types from
		/// fixed values.
		/// </summary>
		private static void LoadShapetypeElement( O12PM.XmlPartManagerBase partManager )
		{
			var shapeTypeList = partManager.ContextStack.Get<List<LegacyShapeData>>();
			if ( shapeTypeList == null )
				return;

			string id;
			string style;
			string href;
			string target;
			string shapeClass;
			string title;
			string alt;
			string coordsize;
			string coordorigin;
			string wrapcoords;
			bool? print;
			string spid;
			bool? oned;
			string regroupid;
			bool? doubleclicknotify;
			bool? button;
			bool? userhidden;
			bool? bullet;
			bool? hr;
			bool? hrstd;
			bool? hrnoshade;
			float? hrpct;
			OXC.ST_HrAlign? hralign;
			bool? allowincell;
			bool? allowoverlap;
			bool? userdrawn;
			string bordertopcolor;
			string borderleftcolor;
			string borderbottomcolor;
			string borderrightcolor;
			string dgmlayout;
			string dgmnodekind;
			string dgmlayoutmru;
			OXC.ST_InsetMode? insetmode;
			string chromakey;
			bool? filled;
			string fillcolor;
			string opacity;
			bool? stroked;
			string strokecolor;
			string strokeweight;
			bool? insetpen;
			float? spt;
			OXC.ST_ConnectorType? connectortype;
			OXC.ST_BWMode? bwmode;
			OXC.ST_BWMode? bwpure;
			OXC.ST_BWMode? bwnormal;
			bool? forcedash;
			bool? oleicon;
			bool? ole;
			bool? preferrelative;
			bool? cliptowrap;
			bool? clip;
			string adj;
			string path;
			string master;
			OXC.NamespaceDefinitions.VmlNamespace.ReadShapetypeElement( partManager, out id, out style, out href, out target, out shapeClass, out title, out alt, out coordsize, out coordorigin, out wrapcoords, out print, out spid, out oned, out regroupid, out doubleclicknotify, out button, out userhidden, out bullet, out hr, out hrstd, out hrnoshade, out hrpct, out hralign, out allowincell, out allowoverlap, out userdrawn, out bordertopcolor, out borderleftcolor, out borderbottomcolor, out borderrightcolor, out dgmlayout, out dgmnodekind, out dgmlayoutmru, out insetmode, out chromakey, out filled, out fillcolor, out opacity, out stroked, out strokecolor, out strokeweight, out insetpen, out spt, out connectortype, out bwmode, out bwpure, out bwnormal, out forcedash, out oleicon, out ole, out preferrelative, out cliptowrap, out clip, out adj, out path, out master );

			LegacyShapeTypeData shapeTypeData = new LegacyShapeTypeData();

			// Provide this data as a possible destination object for context sensitive elements encountered.
			partManager.ContextStack.Push(shapeTypeData);
		}

		private static void LoadSizeWithCellsElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool sizeWithCells;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadSizeWithCellsElement( partManager, out sizeWithCells );
			legacyShapeData.SizeWithCells = sizeWithCells;
		}

		/// <summary>
		/// Applies only when a LegacyShapeTypeData is on the context stack; otherwise the element
		/// is ignored. Just the join style is kept, matching the single attribute SaveStrokeElement
		/// writes.
		/// </summary>
		private static void LoadStrokeElement( O12PM.XmlPartManagerBase partManager )
		{
			var shapeTypeData = partManager.ContextStack.Get<LegacyShapeTypeData>();
			if ( shapeTypeData == null )
				return;

			string id;
			bool? on;
			string weight;
			string color;
			string opacity;
			OXC.ST_StrokeLineStyle? stLineStyle;
			decimal? miterlimit;
			OXC.ST_StrokeJoinStyle? stJoinStyle;
			OXC.ST_StrokeEndCap? stEndcap;
			string dashstyle;
			OXC.ST_FillType? stFillType;
			string src;
			OXC.ST_ImageAspect? stImageAspect;
			string imagesize;
			bool? imageAlignShape;
			string color2;
			OXC.ST_StrokeArrowType? startArrow;
			OXC.ST_StrokeArrowWidth? startArrowWidth;
			OXC.ST_StrokeArrowLength? startArrowLength;
			OXC.ST_StrokeArrowType? endArrow;
			OXC.ST_StrokeArrowWidth? endArrowWidth;
			OXC.ST_StrokeArrowLength? endArrowLength;
			string href;
			string altHref;
			string title;
			bool? forceDash;
			string relationshipId;
			bool? insetpen;
			string relid;
			OXC.NamespaceDefinitions.VmlNamespace.ReadStrokeElement( partManager, out id, out on, out weight, out color, out opacity, out stLineStyle, out miterlimit, out stJoinStyle, out stEndcap, out dashstyle, out stFillType, out src, out stImageAspect, out imagesize, out imageAlignShape, out color2, out startArrow, out startArrowWidth, out startArrowLength, out endArrow, out endArrowWidth, out endArrowLength, out href, out altHref, out title, out forceDash, out relationshipId, out insetpen, out relid );

			LegacyShapeStrokeData strokeData = new LegacyShapeStrokeData
			{
				JoinStyle = stJoinStyle
			};

			shapeTypeData.StrokeElement = strokeData;
		}

		/// <summary>
		/// A missing value becomes an empty string; see SaveTextHAlignElement for how that is
		/// written back.
		/// </summary>
		private static void LoadTextHAlignElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string textHAlign;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadTextHAlignElement( partManager, out textHAlign );
			legacyShapeData.TextHAlign = textHAlign ?? string.Empty;
		}

		private static void LoadTextVAlignElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			string textVAlign;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadTextVAlignElement( partManager, out textVAlign );
			legacyShapeData.TextVAlign = textVAlign ?? string.Empty;
		}

		private static void LoadValElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			int val;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadValElement( partManager, out val );
			legacyShapeData.Val = val;
		}

		/// <summary>
		/// VisitWorksheetShape clears or replaces Visible during save, and
		/// VisitWorksheetCellComment sets it from the comment.
		/// </summary>
		private static void LoadVisibleElement( O12PM.XmlPartManagerBase partManager )
		{
			var legacyShapeData = partManager.ContextStack.Get<LegacyShapeData>();
			if ( legacyShapeData == null )
				return;

			bool visible;
			OXE.NamespaceDefinitions.ExcelNamespace.ReadVisibleElement( partManager, out visible );
			legacyShapeData.Visible = visible;
		}

		/// <summary>
		/// Handles the root element: a fresh list becomes the part's LoadedData and is pushed as
		/// the target for the shape callbacks. Because the same list object is shared, shapes added
		/// later appear in LoadedData without being assigned again.
		/// </summary>
		private static void LoadXmlElement( O12PM.XmlPartManagerBase partManager )
		{
			var shapes = new List<LegacyShapeData>();

			// Set the LoadedData to be the list of shapes data.  Notice that we preserve source order.
			partManager.LoadedData = shapes;

			// Provide this data as a possible destination object for context sensitive elements encountered.
			partManager.ContextStack.Push( shapes );
		}

		#endregion Loaded Element Callbacks

		#region Saving

		/// <summary>
		/// Always writes the anchor, unlike the optional children. For AnchorData {1, 15, 0, 2, 3,
		/// 15, 4, 16}, string.Join with ", " gives "1, 15, 0, 2, 3, 15, 4, 16". LoadAnchorElement
		/// can read that back because it trims each item.
		/// </summary>
		private void SaveAnchorElement( LegacyShapeData shapeData )
		{
			OXE.NamespaceDefinitions.ExcelNamespace.WriteAnchorElement( this, string.Join( ", ", shapeData.AnchorData ) );
			// Each Write*Element call opens an element and leaves it open so children can follow,
			// so every such call here is paired with a WriteEndElement.
			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Nullable values follow one rule throughout: no value means no element, so a value absent
		/// on load stays absent on save.
		/// </summary>
		private void SaveAutoFillElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.AutoFill.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteAutoFillElement( this, shapeData.AutoFill.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveAutoLineElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.AutoLine.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteAutoLineElement( this, shapeData.AutoLine.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveAutoPictElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.AutoPict.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteAutoPictElement( this, shapeData.AutoPict.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveCFElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.CF.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteCFElement( this, shapeData.CF.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveCheckedElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Checked.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteCheckedElement( this, shapeData.Checked.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Child order follows the order in which these elements are written here. Each optional
		/// child is skipped when its value is null or empty, and the path, lock and cached text box
		/// are written under the shape before the client data element.
		/// </summary>
		private void SaveClientDataElement( WorkbookSaveManagerExcel2007 saveManager, LegacyShapeData shapeData )
		{
			// Path and lock are written first, as siblings ahead of client data inside the shape
			// element that SaveShapeElement opened.
			this.SavePathElement( shapeData.PathElement );
			this.SaveLockElement( shapeData.LockElement );

			// The cached textbox is replayed as it was read, between the lock and the client data.
			if ( shapeData.TextBoxCache != null )
				this.XmlWriteManager.WriteUnknownStructure( shapeData.TextBoxCache );

			// Opens client data; the calls below become its children in this order, and the final
			// WriteEndElement closes it.
			OXE.NamespaceDefinitions.ExcelNamespace.WriteClientDataElement( this, shapeData.ObjectType );
			this.SaveMoveWithCellsElement( shapeData );
			this.SaveSizeWithCellsElement( shapeData );
			this.SaveAnchorElement( shapeData );
			this.SaveRowElement( shapeData );
			this.SaveColumnElement( shapeData );
			this.SaveVisibleElement( shapeData );
			this.SaveRowHiddenElement( shapeData );
			this.SaveColHiddenElement( shapeData );
			this.SaveDefaultSizeElement( shapeData );
			this.SavePrintObjectElement( shapeData );
			this.SaveAutoFillElement( shapeData );
			this.SaveAutoLineElement( shapeData );
			this.SaveValElement( shapeData );
			this.SaveMinElement( shapeData );
			this.SaveMaxElement( shapeData );
			this.SaveIncElement( shapeData );
			this.SavePageElement( shapeData );
			this.SaveDxElement( shapeData );
			this.SaveCFElement( shapeData );
			this.SaveAutoPictElement( shapeData );
			this.SaveMapOCXElement( shapeData );
			this.SaveFmlaLinkElement( shapeData );
			// Needs the save manager to turn the parsed formula back into text.
			this.SaveFmlaMacroElement( saveManager, shapeData );
			this.SaveFmlaRangeElement( shapeData );
			this.SaveSelElement( shapeData );
			this.SaveSelTypeElement( shapeData );
			this.SaveLCTElement( shapeData );
			this.SaveDropStyleElement( shapeData );
			this.SaveDropLinesElement( shapeData );
			this.SaveTextHAlignElement( shapeData );
			this.SaveTextVAlignElement( shapeData );
			this.SaveCheckedElement( shapeData );
			this.SaveNoThreeDElement( shapeData );
			this.SaveFirstButtonElement( shapeData );

			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveColHiddenElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.ColHidden.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteColHiddenElement( this, shapeData.ColHidden.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveColumnElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Column.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteColumnElement( this, shapeData.Column.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveDefaultSizeElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.DefaultSize.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteDefaultSizeElement( this, shapeData.DefaultSize.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveDropLinesElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.DropLines.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteDropLinesElement( this, shapeData.DropLines.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveDropStyleElement( LegacyShapeData shapeData )
		{
			// String values are checked with IsNullOrEmpty, so an empty string is treated the same
			// as a missing one.
			if ( string.IsNullOrEmpty( shapeData.DropStyle ) )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteDropStyleElement( this, shapeData.DropStyle );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveDxElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Dx.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteDxElement( this, shapeData.Dx.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveFirstButtonElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.FirstButton.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteFirstButtonElement( this, shapeData.FirstButton.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveFmlaLinkElement( LegacyShapeData shapeData )
		{
			if ( string.IsNullOrEmpty( shapeData.FmlaLink ) )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteFmlaLinkElement( this, shapeData.FmlaLink );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveFmlaMacroElement( WorkbookSaveManagerExcel2007 saveManager, LegacyShapeData shapeData )
		{
			if ( shapeData.FmlaMacro == null )
				return;

			// GetSerializableFormula converts the Formula parsed at load time into the form
			// written to the file.
			OXE.NamespaceDefinitions.ExcelNamespace.WriteFmlaMacroElement( this, saveManager.GetSerializableFormula( shapeData.FmlaMacro ) );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveFmlaRangeElement( LegacyShapeData shapeData )
		{
			if ( string.IsNullOrEmpty( shapeData.FmlaRange ) )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteFmlaRangeElement( this, shapeData.FmlaRange );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveIncElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Inc.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteIncElement( this, shapeData.Inc.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveLCTElement( LegacyShapeData shapeData )
		{
			if ( string.IsNullOrEmpty( shapeData.LCT ) )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteLCTElement( this, shapeData.LCT );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveLockElement( LegacyShapeLockData lockData )
		{
			if ( lockData == null )
				return;

			// Writes only Ext, Rotation and ShapeType; every other lock attribute is passed as
			// null.
			OXC.NamespaceDefinitions.OfficeNamespace.WriteLockElement( this, lockData.Ext, null, null, null, null, lockData.Rotation, null, null, null, null, null, lockData.ShapeType );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveMaxElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Max.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteMaxElement( this, shapeData.Max.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveMinElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Min.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteMinElement( this, shapeData.Min.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveMapOCXElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.MapOCX.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteMapOCXElement( this, shapeData.MapOCX.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveMoveWithCellsElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.MoveWithCells.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteMoveWithCellsElement( this, shapeData.MoveWithCells.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveNoThreeDElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.NoThreeD.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteNoThreeDElement( this, shapeData.NoThreeD.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SavePageElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Page.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WritePageElement( this, shapeData.Page.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SavePathElement( LegacyShapePathData pathData )
		{
			if ( pathData == null )
				return;

			// Passes the six stored flags in their positions and null for the id, path text,
			// textbox rectangle, arrow, text path, inset pen, and connection locations and angles.
			OXC.NamespaceDefinitions.VmlNamespace.WritePathElement( this, null, null, null, null, pathData.FillOk, pathData.StrokeOk, pathData.ShadowOk, null, pathData.GradientShapeOk, null, null, pathData.ConnectType, null, null, pathData.ExtrusionOk );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SavePrintObjectElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.PrintObject.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WritePrintObjectElement( this, shapeData.PrintObject.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveRowElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Row.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteRowElement( this, shapeData.Row.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveRowHiddenElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.RowHidden.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteRowHiddenElement( this, shapeData.RowHidden.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveSelElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Sel.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteSelElement( this, shapeData.Sel.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveSelTypeElement( LegacyShapeData shapeData )
		{
			if ( string.IsNullOrEmpty( shapeData.SelType ) )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteSelTypeElement( this, shapeData.SelType );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveShadowElement()
		{
			// Writes a fixed shadow that is on, single, obscured and black. The loaded shadow
			// attributes are not stored, so these values take their place.
			OXC.NamespaceDefinitions.VmlNamespace.WriteShadowElement( this, null, true, OXC.ST_ShadowType.single, true, "black", null, null, null, null, null, null );
			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes one shape: its start element with the stored attributes plus fill taken from the
		/// live shape, then an optional shadow, the client data block and the closing tag.
		/// shapeData.Shape is dereferenced without a check, so it must be set before this is
		/// called.
		/// </summary>
		private void SaveShapeElement( WorkbookSaveManagerExcel2007 saveManager, LegacyShapeData shapeData )
		{
			// Resolved fill.
			string fillcolor = null;
			ShapeFillSolid solid = shapeData.Shape.FillResolved as ShapeFillSolid;

			// Only a solid fill gives a colour. It is resolved against the workbook and turned
			// into an HTML-style colour string; any other fill leaves fillcolor null.
			if ( solid != null )
				fillcolor = Utilities.ColorToHtml( Utilities.ToNative( solid.ColorInfo.GetResolvedColorInternal( saveManager.Workbook, false, false ) ) );

			bool? filled = null;

			// filled is false only for an explicit no-fill; for any other fill it stays null.
			if ( shapeData.Shape.FillResolved is ShapeFillNoFill )
				filled = false;

			OXC.NamespaceDefinitions.VmlNamespace.WriteShapeElement( this, shapeData.ShapeId, shapeData.Style, null, null, null, null, null, null, null, null, null, shapeData.SpId, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, shapeData.InsetMode, null, filled, fillcolor, null, shapeData.Stroked, shapeData.StrokeColor, null, null, null, null, null, null, null, null, null, null, null, null, null, shapeData.Type, null, null, null, null );

			// VisitWorksheetCellComment sets HasShadow for comments, and LoadShadowElement sets it
			// for loaded shapes.
			if ( shapeData.HasShadow )
				this.SaveShadowElement();

			this.SaveClientDataElement( saveManager, shapeData );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveShapetypeElement( LegacyShapeTypeData shapeTypeData )
		{
			// Writes the shape type with its id, coordinate size, shape type number and path text,
			// then its stroke, path and lock children in that order. Each child is skipped when
			// null.
			OXC.NamespaceDefinitions.VmlNamespace.WriteShapetypeElement( this, shapeTypeData.Id, null, null, null, null, null, null, shapeTypeData.Coordsize, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, shapeTypeData.Spt, null, null, null, null, null, null, null, null, null, null, null, shapeTypeData.Path, null );
			this.SaveStrokeElement( shapeTypeData.StrokeElement );
			this.SavePathElement( shapeTypeData.PathElement );
			this.SaveLockElement( shapeTypeData.LockElement );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveSizeWithCellsElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.SizeWithCells.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteSizeWithCellsElement( this, shapeData.SizeWithCells.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveStrokeElement( LegacyShapeStrokeData strokeData )
		{
			if ( strokeData == null )
				return;

			// Only the join style is written; every other stroke attribute is passed as null.
			OXC.NamespaceDefinitions.VmlNamespace.WriteStrokeElement( this, null, null, null, null, null, null, null, strokeData.JoinStyle, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveTextHAlignElement( LegacyShapeData shapeData )
		{
			// Only null skips this element, so an empty string, which LoadTextHAlignElement stores
			// for a missing value, still produces an element with an empty value.
			if ( shapeData.TextHAlign == null )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteTextHAlignElement( this, shapeData.TextHAlign );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveTextVAlignElement( LegacyShapeData shapeData )
		{
			// Same rule as SaveTextHAlignElement: only null skips the element.
			if ( shapeData.TextVAlign == null )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteTextVAlignElement( this, shapeData.TextVAlign );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveValElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Val.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteValElement( this, shapeData.Val.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		private void SaveVisibleElement( LegacyShapeData shapeData )
		{
			if ( !shapeData.Visible.HasValue )
				return;

			OXE.NamespaceDefinitions.ExcelNamespace.WriteVisibleElement( this, shapeData.Visible.Value );
			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Builds and writes the whole VML document from the List&lt;WorksheetShape&gt; on the
		/// context stack; with no list, nothing is written. Shapes that are neither UnknownShape
		/// nor WorksheetCellComment are left out.
		/// </summary>
		private void SaveXmlElement( WorkbookSaveManagerExcel2007 saveManager )
		{
			var shapes = this.ContextStack.Get<List<WorksheetShape>>();
			if ( shapes == null )
				return;

			var shapeData = new List<LegacyShapeData>();
			var createCommentHeader = false;
			var createGroupHeader = false;

			foreach ( WorksheetShape shape in shapes )
			{
				var unknownShape = shape as UnknownShape;
				LegacyShapeData legacyShapeData = null;

				// An UnknownShape reuses the LegacyShapeData kept from loading, so any value the
				// visitor does not recompute is written back as loaded. A comment starts from
				// empty data.
				if ( unknownShape != null )
					legacyShapeData = (LegacyShapeData) unknownShape.ShapeData2007;
				else if ( shape as WorksheetCellComment != null )
					legacyShapeData = new LegacyShapeData();

				if ( legacyShapeData == null )
					continue;

				// Any non-comment shape that gets this far is an UnknownShape, and it causes the
				// second shape type header to be written.
				if ( shape is WorksheetCellComment )
					createCommentHeader = true;
				else
					createGroupHeader = true;

				// The visitor fills or overwrites the position, visibility, link and positioning
				// fields; see UpdateLegacyShapeData.
				shape.Accept( UpdateLegacyShapeData.Instance, legacyShapeData );

				shapeData.Add( legacyShapeData );
			}

			List<LegacyShapeTypeData> shapeTypeDatas = new List<LegacyShapeTypeData>();

			// Each header is written at most once, however many shapes need it. The comment
			// header's Id is the same text as the Type "#_x0000_t202" that
			// VisitWorksheetCellComment assigns, without the leading #.
			if ( createCommentHeader )
			{
				LegacyShapeTypeData commentHeader = new LegacyShapeTypeData
				{
					Id = "_x0000_t202",
					Coordsize = "21600,21600",
					Spt = 202,
					Path = "m,l,21600r21600,l21600,xe"
				};

				commentHeader.StrokeElement = new LegacyShapeStrokeData
				{
					JoinStyle = OXC.ST_StrokeJoinStyle.miter
				};

				commentHeader.PathElement = new LegacyShapePathData
				{
					GradientShapeOk = true,
					ConnectType = OXC.ST_ConnectType.rect
				};

				shapeTypeDatas.Add( commentHeader );
			}

			// Unlike the comment header, this one turns off shadow, extrusion, stroke and fill in
			// its path and adds a lock with Ext set to edit and ShapeType set.
			if ( createGroupHeader )
			{
				LegacyShapeTypeData groupHeader = new LegacyShapeTypeData
				{
					Id = "_x0000_t201",
					Coordsize = "21600,21600",
					Spt = 201,
					Path = "m,l,21600r21600,l21600,xe"
				};

				groupHeader.StrokeElement = new LegacyShapeStrokeData
				{
					JoinStyle = OXC.ST_StrokeJoinStyle.miter
				};

				groupHeader.PathElement = new LegacyShapePathData
				{
					ShadowOk = false,
					ExtrusionOk = false,
					StrokeOk = false,
					FillOk = false,
					ConnectType = OXC.ST_ConnectType.rect
				};

				groupHeader.LockElement = new LegacyShapeLockData
				{
					Ext = OXC.ST_Ext.edit,
					ShapeType = true
				};

				shapeTypeDatas.Add( groupHeader );
			}

			// Opens the root element; the matching WriteEndElement is the last call in this
			// method.
			OXC.NamespaceDefinitions.EmptyNamespace.WriteXmlElement( this, null, null );

			// Declares the Excel namespace on the root, so the client data elements written later
			// are in scope of that declaration.
			this.XmlWriteManager.WriteNamespaceDeclaration( OXE.NamespaceDefinitions.ExcelNamespace.Instance, false );

			// Shape Type Serialization
			shapeTypeDatas.ForEach( std => this.SaveShapetypeElement( std ) );

			// Shape types must be saved before normal shapes.
			shapeData.ForEach( ( s ) => this.SaveShapeElement( saveManager, s ) );

			this.XmlWriteManager.WriteEndElement();
		}
		#endregion // Saving

		#endregion

		#region Nested type: UpdateLegacyShapeData

		/// <summary>
		/// Copies object model state onto LegacyShapeData just before it is written. Both visits
		/// return true in every case, and they return early, leaving the data untouched, when no
		/// data is passed.
		/// </summary>
		public class UpdateLegacyShapeData : WorksheetShapeVisitor<LegacyShapeData, bool>
		{
			#region Constructor

			private UpdateLegacyShapeData() { }

			#endregion //Constructor

			#region Base class overrides

			/// <summary>
			/// Fills the comment-specific fields from the comment's cell: its row and column
			/// indexes and whether each is hidden, plus a shadow, automatic inset mode, the Note
			/// object type and the comment shape type reference. When the cell has no worksheet,
			/// the data is left as it is.
			/// </summary>
			public override bool VisitWorksheetCellComment( WorksheetCellComment value, LegacyShapeData shapeData )
			{
				if ( shapeData == null )
					return true;

				// At this point in the save, we are expected to have a comment that is associated with a worksheet.
				Worksheet worksheet = value.Cell.Worksheet;

				if ( worksheet == null )
				{
					return true;
				}

				shapeData.ColHidden = worksheet.IsColumnHidden( value.Cell.ColumnIndexInternal );
				shapeData.Column = value.Cell.ColumnIndexInternal;
				shapeData.RowHidden = worksheet.IsRowHidden( value.Cell.RowIndex );
				shapeData.Row = value.Cell.RowIndex;
				shapeData.HasShadow = true;
				shapeData.InsetMode = OXC.ST_InsetMode.auto;
				shapeData.ObjectType = OXE.ST_ObjectType.Note;
				shapeData.Type = "#_x0000_t202";

				// Runs after the comment fields are set and before Visible is assigned, so when
				// this method returns, Visible holds value.Visible whatever the base visit stored.
				base.VisitWorksheetCellComment( value, shapeData );

				shapeData.Visible = value.Visible;

				return true;
			}

			/// <summary>
			/// Sets the fields common to all shapes: anchor, shape id text, visibility, formula
			/// link and positioning flags.
			/// </summary>
			public override bool VisitWorksheetShape( WorksheetShape value, LegacyShapeData shapeData )
			{
				if ( shapeData == null )
					return true;

				shapeData.InitializeAnchorData( value );

				// A ShapeId of 1025 gives "_x0000_s1025".
				shapeData.SpId = "_x0000_s" + ( (int) value.ShapeId );
				// Visible is cleared here; a hidden shape's state is carried by the style text
				// built below instead.
				shapeData.Visible = null;

				// Replaces the first visibility entry in the style with visibility:hidden. For
				// example, "position:absolute;visibility:visible;width:10pt" loses
				// "visibility:visible;" and becomes
				// "position:absolute;width:10pt;visibility:hidden". A null style becomes just
				// "visibility:hidden".
				if ( !value.Visible || !shapeData.VisibleResolved )
				{
					// Clear out the style first.
					string style = shapeData.Style ?? "";
					int styleVisibilityIndex = style.IndexOf( "visibility:" );
					if ( 0 <= styleVisibilityIndex )
					{
						int nextVisibilityTokenIndex = style.IndexOf( ";", styleVisibilityIndex );
						if ( nextVisibilityTokenIndex < 0 )
							style = style.Remove( styleVisibilityIndex );
						else
							style = style.Remove( styleVisibilityIndex, nextVisibilityTokenIndex - styleVisibilityIndex + 1 );
					}

					if ( style.Length != 0 )
						style += ";";

					style += "visibility:hidden";
					shapeData.Style = style;
				}

				// A link whose Row is null is not written, and the link is also cleared on the
				// shape itself, so saving changes the object model.
				if ( value.FormulaLinkCell != null )
				{
					if ( value.FormulaLinkCell.Row != null )
						shapeData.FmlaLink = value.FormulaLinkCell.ToString( CellReferenceMode.A1, false, false, false );
					else
					{
						value.FormulaLinkCell = null;
					}
				}

				// DontMoveOrSizeWithCells sets both flags true, and MoveWithCells sets only
				// SizeWithCells true. Any other mode leaves both null, so SaveClientDataElement
				// writes neither element.
				switch ( value.PositioningMode )
				{
					case ShapePositioningMode.DontMoveOrSizeWithCells:
						shapeData.MoveWithCells = true;
						shapeData.SizeWithCells = true;
						break;
					case ShapePositioningMode.MoveWithCells:
						shapeData.MoveWithCells = null;
						shapeData.SizeWithCells = true;
						break;
					default:
						shapeData.MoveWithCells = null;
						shapeData.SizeWithCells = null;
						break;
				}

				return true;
			}

			#endregion // Base class overrides

			#region Singleton

			/// <summary>
			/// Holds no state, so this one shared instance serves every save.
			/// </summary>
			public static readonly UpdateLegacyShapeData Instance = new UpdateLegacyShapeData();

			#endregion // Singleton
		}

		#endregion // Nested type: UpdateLegacyShapeData

		#region Singleton

		/// <summary>
		/// The shared instance; its private constructor registers the load callbacks once.
		/// </summary>
		public static readonly ObjectModelVmlDrawingPartManager Instance = new ObjectModelVmlDrawingPartManager();

		#endregion // Singleton
	}

	#endregion // ObjectModelVmlDrawingPartManager Class
}
