using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The root of the spreadsheet object model: its sheets, styles, formats, fonts, names and the
	/// calculation engine. Files are read by <see cref="Load(Stream, WorkbookLoadOptions)"/> and written by
	/// <see cref="Save(Stream, WorkbookSaveOptions)"/>.
	/// </summary>
	public class Workbook
	{
		#region Constants

		internal const int MaxExcel2007RowCount = 1048576;
		internal const int MaxExcel2007ColumnCount = 16384;
		internal const int MaxExcelRowCount = 65536;
		internal const int MaxExcelColumnCount = 256;

		// Culture used for values written to and read from files.
		internal static readonly CultureInfo InvariantCultureForSerialization = CultureInfo.InvariantCulture;

		// The DPI all pixel measurements of the model are based on.
		internal static readonly SizeF ProcessDpi = new SizeF(96f, 96f);

		#endregion // Constants

		#region Serialization entry points

		// Set by the static constructors of the save and load managers.
		internal static Func<Workbook, Stream, WorkbookSaveOptions, WorkItem> _SaveXLSXFunc;
		internal static Func<Workbook, Stream, WorkbookLoadOptions, IPackageFactory, WorkItem> _LoadXLSXFunc;
		internal static Func<Workbook, Stream, IPackageFactory, WorkItem> _LoadCustomThemeAction;
		internal static Func<Workbook, Stream, string, WorkbookLoadOptions, WorkItem> _LoadBIFF8Func;

		static Workbook()
		{
			// The managers install the entry points above from their static constructors, which
			// nothing else runs before the first save or load.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WorkbookSaveManagerExcel2007).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WorkbookLoadManagerExcel2007).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WorkbookLoadManagerExcel2003).TypeHandle);
		}

		#endregion // Serialization entry points

		#region Member Variables

		private WorkbookFormat _currentFormat;
		private CultureInfo _culture;
		private DocumentProperties _documentProperties;
		private CurrentWorkbookReference _currentWorkbookReference;
		private readonly SheetCollection _sheets;
		private readonly WorksheetCollection _worksheets;
		private readonly WorkbookStyleCollection _styles;
		private readonly WorksheetCellFormatCollection _cellFormats;
		private readonly GenericCachedCollectionEx<WorksheetCellFormatData> _differentialCellFormats;
		private readonly GenericCachedCollection<WorkbookFontData> _fonts;
		private readonly GenericCachedCollection<WorkbookFontData> _nonSharedFonts;
		private readonly GenericCachedCollection<StringElement> _sharedStringTable;
		private WorkbookFormatCollection _formats;
		private readonly WorkbookWindowOptions _windowOptions;
		private readonly WorkbookProtection _protection;
		private NamedReferenceCollection _namedReferences;
		private NamedReferenceCollection _hiddenNamedReferences;
		private CustomViewCollection _customViews;
		private WorkbookColorPalette _palette;
		private ExcelCalcEngine _calcEngine;
		private CustomTableStyleCollection _customTableStyles;
		private WorksheetTableStyle _defaultTableStyle;
		private Dictionary<string, ExternalWorkbookReference> _externalWorkbooks;
		private List<PivotCacheInfo> _pivotCaches;
		private List<PivotCacheInfo> _pivotCaches2009;
		private List<BinaryData> _slicerCaches;
		private List<BinaryData> _customXmlParts;
		private List<BinaryData> _customXmlPropertiesParts;
		private Dictionary<string, byte[]> _additionalStructuredStorageFiles;
		private readonly Color[] _themeColors = new Color[12];
		private ActiveCellChangedInfo _activeCellChangedInfo;
		private WorkbookReferenceBase _addInFunctionsWorkbookReference;

		private CalculationMode _calculationMode = CalculationMode.Automatic;
		private CellReferenceMode _cellReferenceMode = CellReferenceMode.A1;
		private DateSystem _dateSystem = DateSystem.From1900;
		private Precision _precision = Precision.UseRealCellValues;
		private bool _iterativeCalculationsEnabled;
		private double _maxChangeInIteration = 0.001;
		private int _maxRecursionIterations = 100;
		private bool _recalculateBeforeSave = true;
		private int _suspendCalculationsCount;
		private bool _isLoading;
		private SizeF _screenDpi = SizeF.Empty;
		private ushort _nextSheetId = 1;
		private uint _nextTableId = 1;

		private string _openPassword;
		private SecureString _openPasswordSecure;
		private string _fileWriteProtectionPassword;
		private string _fileWriteProtectedBy;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates a new workbook in the <see cref="WorkbookFormat.Excel97To2003"/> format.
		/// </summary>
		public Workbook()
			: this(WorkbookFormat.Excel97To2003)
		{
		}

		/// <summary>
		/// Creates a new workbook in the given file format.
		/// </summary>
		public Workbook(WorkbookFormat format)
		{
			Utilities.VerifyEnumValue(format);
			_currentFormat = format;

			_fonts = new GenericCachedCollection<WorkbookFontData>(this);
			_nonSharedFonts = new GenericCachedCollection<WorkbookFontData>(this);
			_sharedStringTable = new GenericCachedCollection<StringElement>(this);
			_cellFormats = new WorksheetCellFormatCollection(this);
			_differentialCellFormats = new GenericCachedCollectionEx<WorksheetCellFormatData>(this);
			_styles = new WorkbookStyleCollection(this);
			_sheets = new SheetCollection(this);
			_worksheets = new WorksheetCollection(this);
			_windowOptions = new WorkbookWindowOptions(this);
			_protection = new WorkbookProtection(this);
			_calcEngine = new ExcelCalcEngine(this);
		}

		#endregion // Constructors

		#region Public Properties

		/// <summary>The format the workbook is saved in.</summary>
		public WorkbookFormat CurrentFormat
		{
			get { return _currentFormat; }
		}

		internal CultureInfo CultureResolved
		{
			get { return _culture ?? CultureInfo.CurrentCulture; }
		}

		/// <summary>The summary properties of the document.</summary>
		public DocumentProperties DocumentProperties
		{
			get
			{
				if (_documentProperties == null)
					_documentProperties = new DocumentProperties();
				return _documentProperties;
			}
		}

		/// <summary>The sheets of the workbook, worksheets and chartsheets.</summary>
		public SheetCollection Sheets
		{
			get { return _sheets; }
		}

		/// <summary>The worksheets of the workbook.</summary>
		public WorksheetCollection Worksheets
		{
			get { return _worksheets; }
		}

		/// <summary>The cell styles of the workbook.</summary>
		public WorkbookStyleCollection Styles
		{
			get { return _styles; }
		}

		/// <summary>The window settings of the workbook.</summary>
		public WorkbookWindowOptions WindowOptions
		{
			get { return _windowOptions; }
		}

		/// <summary>The protection settings of the workbook.</summary>
		public WorkbookProtection Protection
		{
			get { return _protection; }
		}

		/// <summary>True when the workbook structure or windows are protected.</summary>
		public bool IsProtected
		{
			get { return _protection.PasswordInfo.IsProtected; }
		}

		/// <summary>The names defined in the workbook.</summary>
		public NamedReferenceCollection NamedReferences
		{
			get
			{
				if (_namedReferences == null)
					_namedReferences = new NamedReferenceCollection(this);
				return _namedReferences;
			}
		}

		/// <summary>The custom views saved with the workbook.</summary>
		public CustomViewCollection CustomViews
		{
			get
			{
				if (_customViews == null)
					_customViews = new CustomViewCollection(this);
				return _customViews;
			}
		}

		/// <summary>The color palette used for colors of the .xls format.</summary>
		public WorkbookColorPalette Palette
		{
			get
			{
				if (_palette == null)
					_palette = new WorkbookColorPalette(this);
				return _palette;
			}
		}

		/// <summary>The custom table styles of the workbook.</summary>
		public CustomTableStyleCollection CustomTableStyles
		{
			get
			{
				if (_customTableStyles == null)
					_customTableStyles = new CustomTableStyleCollection(this);
				return _customTableStyles;
			}
		}

		/// <summary>
		/// The table style used by tables that have none of their own (TableStyleMedium2 unless
		/// another is set).
		/// </summary>
		public WorksheetTableStyle DefaultTableStyle
		{
			get { return _defaultTableStyle ?? this.StandardTableStyles.DefaultTableStyle; }
			set { _defaultTableStyle = value; }
		}

		/// <summary>How and when formulas are recalculated.</summary>
		public CalculationMode CalculationMode
		{
			get { return _calculationMode; }
			set
			{
				Utilities.VerifyEnumValue(value);
				_calculationMode = value;
			}
		}

		/// <summary>The style of cell references in formulas, A1 or R1C1.</summary>
		public CellReferenceMode CellReferenceMode
		{
			get { return _cellReferenceMode; }
			set
			{
				Utilities.VerifyEnumValue(value);
				_cellReferenceMode = value;
			}
		}

		/// <summary>The date system that converts numbers to dates.</summary>
		public DateSystem DateSystem
		{
			get { return _dateSystem; }
			set
			{
				Utilities.VerifyEnumValue(value);
				if (_dateSystem == value)
					return;
				_dateSystem = value;
				_calcEngine.DirtyAllFormulas();
			}
		}

		/// <summary>Whether calculations use stored values or the values as displayed.</summary>
		public Precision Precision
		{
			get { return _precision; }
			set
			{
				Utilities.VerifyEnumValue(value);
				_precision = value;
			}
		}

		/// <summary>Whether circular references are calculated iteratively.</summary>
		public bool IterativeCalculationsEnabled
		{
			get { return _iterativeCalculationsEnabled; }
			set { _iterativeCalculationsEnabled = value; }
		}

		/// <summary>The change below which iterative calculation stops.</summary>
		public double MaxChangeInIteration
		{
			get { return _maxChangeInIteration; }
			set { _maxChangeInIteration = value; }
		}

		/// <summary>The most iterations of an iterative calculation.</summary>
		public int MaxRecursionIterations
		{
			get { return _maxRecursionIterations; }
			set
			{
				if (value < 1 || 32767 < value)
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_MaxRecursionIterations"));
				_maxRecursionIterations = value;
			}
		}

		/// <summary>Whether formulas are recalculated before the file is saved.</summary>
		public bool RecalculateBeforeSave
		{
			get { return _recalculateBeforeSave; }
			set { _recalculateBeforeSave = value; }
		}

		/// <summary>Whether external data is refreshed when the file is opened.</summary>
		public bool RefreshAll { get; set; }

		/// <summary>Whether values of external links are saved.</summary>
		public bool SaveExternalLinkedValues { get; set; } = true;

		/// <summary>The name of the user who protected the file against writing.</summary>
		public string FileWriteProtectedBy
		{
			get { return _fileWriteProtectedBy; }
			internal set { _fileWriteProtectedBy = value; }
		}

		/// <summary>The number of rows of each worksheet in the current format.</summary>
		public int MaxRowCount
		{
			get { return GetMaxRowCount(_currentFormat); }
		}

		/// <summary>The number of columns of each worksheet in the current format.</summary>
		public int MaxColumnCount
		{
			get { return GetMaxColumnCount(_currentFormat); }
		}

		#endregion // Public Properties

		#region Internal Properties

		internal int MaxColumnCountInternal
		{
			get { return this.MaxColumnCount; }
		}

		internal CurrentWorkbookReference CurrentWorkbookReference
		{
			get
			{
				if (_currentWorkbookReference == null)
					_currentWorkbookReference = new CurrentWorkbookReference(this);
				return _currentWorkbookReference;
			}
		}

		internal ExcelCalcEngine CalcEngine
		{
			get { return _calcEngine; }
		}

		internal WorksheetCellFormatCollection CellFormats
		{
			get { return _cellFormats; }
		}

		internal GenericCachedCollectionEx<WorksheetCellFormatData> DifferentialCellFormats
		{
			get { return _differentialCellFormats; }
		}

		internal GenericCachedCollection<WorkbookFontData> Fonts
		{
			get { return _fonts; }
		}

		// Fonts that belong to one owner only (shapes, charts) and are not written to the font table.
		internal GenericCachedCollection<WorkbookFontData> NonSharedFonts
		{
			get { return _nonSharedFonts; }
		}

		internal GenericCachedCollection<StringElement> SharedStringTable
		{
			get { return _sharedStringTable; }
		}

		internal WorkbookFormatCollection Formats
		{
			get
			{
				if (_formats == null)
					_formats = new WorkbookFormatCollection(this);
				return _formats;
			}
		}

		internal bool HasFormats
		{
			get { return _formats != null && _formats.Count > 0; }
		}

		internal NamedReferenceCollection HiddenNamedReferences
		{
			get
			{
				if (_hiddenNamedReferences == null)
					_hiddenNamedReferences = new NamedReferenceCollection(this);
				return _hiddenNamedReferences;
			}
		}

		internal bool HasNamedReferences
		{
			get { return _namedReferences != null && _namedReferences.Count > 0; }
		}

		internal bool HasHiddenNamedReferences
		{
			get { return _hiddenNamedReferences != null && _hiddenNamedReferences.Count > 0; }
		}

		internal bool HasCustomViews
		{
			get { return _customViews != null && _customViews.Count > 0; }
		}

		internal Dictionary<string, ExternalWorkbookReference> ExternalWorkbooks
		{
			get { return _externalWorkbooks; }
		}

		internal bool IsLoading
		{
			get { return _isLoading; }
			set { _isLoading = value; }
		}

		internal string LoadingPath { get; set; }

		internal bool AreCalculationsSuspended
		{
			get { return _suspendCalculationsCount > 0; }
		}

		internal bool AreChartsSupported
		{
			get { return true; }
		}

		internal bool ShouldRemoveCarriageReturnsOnSave
		{
			get { return _currentFormat == WorkbookFormat.Excel97To2003 || _currentFormat == WorkbookFormat.Excel97To2003Template; }
		}

		// Round-trip data kept from a loaded file so that it is written back on save.
		internal BinaryData VBAData2007 { get; set; }
		internal string VBAObjectName { get; set; }
		internal ChartDeserializationCache ChartDeserializationCache { get; set; }
		internal RoundTripControlData ExternalConnectionsCache { get; set; }
		internal RoundTripControlData Office2007ExtensibilityCache { get; set; }
		internal RoundTripControlData Office2010ExtensibilityCache { get; set; }
		internal byte[] ThemeFileCache { get; set; }
		internal byte ThemeFileConformance { get; set; }
		internal uint? DefaultThemeVersion2007 { get; set; }
		internal string MajorFontName { get; set; }
		internal string MinorFontName { get; set; }
		internal WorksheetRegionAddress? OleSize { get; set; }
		internal uint NextTableId
		{
			get { return _nextTableId; }
			set { _nextTableId = value; }
		}
		internal readonly HashSet<uint> ReservedObjIds = new HashSet<uint>();
		internal ProtectionValidationInfo PendingFileWriteProtectionValidationInfo { get; set; }
		internal bool WasOpenPasswordUsedOnLoad { get; set; }
		internal OleDataSpacesEncryptionMode Preferred2007EncryptionMode { get; set; } = OleDataSpacesEncryptionMode.Agile;
		internal InPlaceTransformEncryptionMode Preferred2003EncryptionMode { get; set; } = InPlaceTransformEncryptionMode.RC4;

		// Set when a loaded .xls file had ActiveX controls, so the marker is written back.
		internal bool Has2003ActiveXMarker { get; set; }

		// The cell active when the workbook was last shown (for the CELL function).
		internal ActiveCellChangedInfo ActiveCellChangedInfo
		{
			get
			{
				if (_activeCellChangedInfo == null)
					_activeCellChangedInfo = new ActiveCellChangedInfo(this);
				return _activeCellChangedInfo;
			}
		}

		// The workbook the add-in functions of formulas belong to.
		internal WorkbookReferenceBase AddInFunctionsWorkbookReference
		{
			get
			{
				if (_addInFunctionsWorkbookReference == null)
					_addInFunctionsWorkbookReference = new AddInFunctionsWorkbookReference(this);
				return _addInFunctionsWorkbookReference;
			}
		}

		internal Color[] ThemeColors
		{
			get { return _themeColors; }
		}

		internal List<BinaryData> CustomXmlParts
		{
			get { return _customXmlParts; }
		}

		internal List<BinaryData> CustomXmlPropertiesParts
		{
			get { return _customXmlPropertiesParts; }
		}

		internal bool HasPivotCaches
		{
			get { return _pivotCaches != null && _pivotCaches.Count > 0; }
		}

		internal bool HasPivotCaches2009
		{
			get { return _pivotCaches2009 != null && _pivotCaches2009.Count > 0; }
		}

		internal bool HasSlicerCaches
		{
			get { return _slicerCaches != null && _slicerCaches.Count > 0; }
		}

		internal bool HasOpenPassword
		{
			get { return _openPassword != null || _openPasswordSecure != null; }
		}

		internal bool HasFileWriteProtectionPassword
		{
			get { return _fileWriteProtectionPassword != null || this.PendingFileWriteProtectionValidationInfo != null; }
		}

		internal string FileWriteProtectedByResolved
		{
			get { return _fileWriteProtectedBy ?? string.Empty; }
		}

		#endregion // Internal Properties

		#region Public Methods

		/// <summary>Loads a workbook from a stream holding an .xlsx or .xls file.</summary>
		public static Workbook Load(Stream stream, WorkbookLoadOptions loadOptions = null)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			if (loadOptions == null)
				loadOptions = new WorkbookLoadOptions();

			// A stream that can't seek is copied, since the format is found by looking at its start.
			if (!stream.CanSeek)
			{
				MemoryStream copy = new MemoryStream();
				stream.CopyTo(copy);
				copy.Position = 0;
				stream = copy;
			}

			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			workbook._culture = loadOptions.Culture;
			if (loadOptions.ScreenDpi != SizeF.Empty)
				workbook._screenDpi = loadOptions.ScreenDpi;
			loadOptions.SetOpenPasswordOnWorkbook(workbook);

			workbook.SuspendCalculations();
			workbook._isLoading = true;
			try
			{
				// An OLE compound file holds an .xls workbook or an encrypted .xlsx package; anything
				// else is taken for an .xlsx package.
				long start = stream.Position;
				WorkItem<bool> decrypt = OleDataSpaces.TryDecrypt(stream,
					() => loadOptions.GetOpenPasswordUnicode(),
					(packageStream, mode) =>
					{
						workbook.Preferred2007EncryptionMode = mode;
						workbook.WasOpenPasswordUsedOnLoad = true;
						return _LoadXLSXFunc(workbook, packageStream, loadOptions, null);
					},
					workbook.ThrowInvalidPasswordException,
					ThrowEncryptionAlgorithmNotSupportedException);
				WorkItemScheduler.Synchronous().Execute(decrypt);

				if (!decrypt.GetResult())
				{
					stream.Position = start;
					WorkItem load;
					if (IsCompoundFile(stream))
					{
						workbook._currentFormat = WorkbookFormat.Excel97To2003;
						load = _LoadBIFF8Func(workbook, stream, "stream", loadOptions);
					}
					else
					{
						load = _LoadXLSXFunc(workbook, stream, loadOptions, null);
					}

					WorkItemScheduler.Synchronous().Execute(load);
					load.RethrowIfExceptional();
				}
			}
			finally
			{
				workbook._isLoading = false;
				if (loadOptions.AutoResumeCalculations)
					workbook.ResumeCalculations();
			}

			return workbook;
		}

		/// <summary>Saves the workbook to a file in its current format.</summary>
		public void Save(string fileName, WorkbookSaveOptions saveOptions = null)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
				this.Save(stream, saveOptions);
		}

		/// <summary>Saves the workbook to a stream in its current format.</summary>
		public void Save(Stream stream, WorkbookSaveOptions saveOptions = null)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			if (saveOptions == null)
				saveOptions = new WorkbookSaveOptions();

			WorkItem save;
			if (Utilities.Is2003Format(_currentFormat))
				save = WorkbookSaveManagerExcel2003.SaveBIFF8File(this, stream, saveOptions);
			else
				save = _SaveXLSXFunc(this, stream, saveOptions);

			WorkItemScheduler.Synchronous().Execute(save);
			save.RethrowIfExceptional();
		}

		/// <summary>Changes the format the workbook is saved in.</summary>
		public void SetCurrentFormat(WorkbookFormat format)
		{
			Utilities.VerifyEnumValue(format);
			this.SetCurrentFormatInternal(format);
		}

		/// <summary>Sets the password needed to open the saved file.</summary>
		public void SetOpenPassword(string password)
		{
			_openPassword = password;
			_openPasswordSecure = null;
		}

		/// <summary>Sets the password needed to open the saved file.</summary>
		public void SetOpenPassword(SecureString password)
		{
			_openPasswordSecure = password;
			_openPassword = null;
		}

		/// <summary>Calculates every formula of the workbook.</summary>
		public void Recalculate()
		{
			_calcEngine.DirtyAllFormulas();
			_calcEngine.Recalculate(true, false);
		}

		/// <summary>Stops automatic calculation until <see cref="ResumeCalculations"/> is called.</summary>
		public void SuspendCalculations()
		{
			_suspendCalculationsCount++;
		}

		/// <summary>Resumes calculation stopped by <see cref="SuspendCalculations"/>.</summary>
		public void ResumeCalculations()
		{
			if (_suspendCalculationsCount == 0)
				return;
			_suspendCalculationsCount--;
			if (_suspendCalculationsCount == 0 && _calculationMode == CalculationMode.Automatic)
				_calcEngine.Recalculate(true, false);
		}

		/// <summary>The number of rows of a worksheet in the given format.</summary>
		public static int GetMaxRowCount(WorkbookFormat format)
		{
			return Utilities.Is2003Format(format) ? MaxExcelRowCount : MaxExcel2007RowCount;
		}

		/// <summary>The number of columns of a worksheet in the given format.</summary>
		public static int GetMaxColumnCount(WorkbookFormat format)
		{
			return Utilities.Is2003Format(format) ? MaxExcelColumnCount : MaxExcel2007ColumnCount;
		}

		#endregion // Public Methods

		// True when the stream starts with the signature of an OLE compound file; the position is kept.
		private static bool IsCompoundFile(Stream stream)
		{
			byte[] signature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
			long start = stream.Position;
			byte[] buffer = new byte[signature.Length];
			int read = stream.Read(buffer, 0, buffer.Length);
			stream.Position = start;

			if (read != signature.Length)
				return false;
			for (int i = 0; i < signature.Length; i++)
			{
				if (buffer[i] != signature[i])
					return false;
			}
			return true;
		}

		#region Internal Methods

		internal void SetCurrentFormatInternal(WorkbookFormat format)
		{
			WorkbookFormat oldFormat = _currentFormat;
			if (oldFormat == format)
				return;

			_currentFormat = format;
			foreach (Sheet sheet in _sheets)
				sheet.OnCurrentFormatChanged(oldFormat);
		}

		internal WorksheetCellFormatData CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType type)
		{
			return new WorksheetCellFormatData(this, type);
		}

		internal WorksheetTableStyle GetTableStyle(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;

			if (_customTableStyles != null)
			{
				WorksheetTableStyle style = _customTableStyles[name];
				if (style != null)
					return style;
			}

			return this.StandardTableStyles[name];
		}

		/// <summary>The table styles every workbook has.</summary>
		public StandardTableStyleCollection StandardTableStyles
		{
			get { return StandardTableStyleCollection.Instance; }
		}

		internal NamedReferenceBase GetNormalNamedItem(string name, object scope)
		{
			NamedReferenceBase reference = _namedReferences == null ? null : _namedReferences.Find(name, scope);
			if (reference == null && _hiddenNamedReferences != null)
				reference = _hiddenNamedReferences.Find(name, scope);
			return reference;
		}

		internal void VerifyChartSupport()
		{
			if (!this.AreChartsSupported)
				throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ChartsNotSupported"));
		}

		internal void VerifySheetName(Sheet sheet, string name, string paramName)
		{
			foreach (Sheet existing in _sheets)
			{
				if (existing == sheet)
					continue;
				if (string.Equals(existing.Name, name, StringComparison.CurrentCultureIgnoreCase))
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_SheetNameAlreadyExists", name), paramName);
			}
		}

		internal ushort GetNewSheetId()
		{
			while (this.GetSheetById(_nextSheetId) != null)
				_nextSheetId++;
			return _nextSheetId++;
		}

		internal Sheet GetSheetById(ushort sheetId)
		{
			foreach (Sheet sheet in _sheets)
			{
				if (sheet.SheetId == sheetId)
					return sheet;
			}
			return null;
		}

		// Hands out the next shape id not reserved by a loaded file.
		// Moves to the next obj id of a saved shape: ids run from 1 (after 65535 comes 1 again)
		// and skip the ids kept by loaded OLE objects.
		internal void GetNextObjId(ref ushort nextObjId)
		{
			do
			{
				nextObjId = nextObjId == ushort.MaxValue ? (ushort)1 : (ushort)(nextObjId + 1);
			}
			while (this.ReservedObjIds.Contains(nextObjId));
		}

		internal WorkbookReferenceBase GetWorkbookReference(string fileName)
		{
			if (_externalWorkbooks == null)
				_externalWorkbooks = new Dictionary<string, ExternalWorkbookReference>(StringComparer.CurrentCultureIgnoreCase);

			ExternalWorkbookReference reference;
			if (!_externalWorkbooks.TryGetValue(fileName, out reference))
			{
				reference = new ExternalWorkbookReference(fileName, this);
				_externalWorkbooks.Add(fileName, reference);
			}
			return reference;
		}

		internal DdeLinkWorkbookReference GetDdeWorkbookReference(string service, string topic)
		{
			return new DdeLinkWorkbookReference(service, topic, this);
		}

		internal OleLinkWorkbookReference GetOleWorkbookReference(string progId, Uri sourceUri)
		{
			return new OleLinkWorkbookReference(progId, sourceUri, this);
		}

		internal void AddFormula(SingleTargetFormula formula)
		{
			_calcEngine.AddFormula(formula);
		}

		internal void RemoveFormula(SingleTargetFormula formula)
		{
			_calcEngine.RemoveFormula(formula);
		}

		internal void EnsureCalculated(RefBase reference)
		{
			_calcEngine.EnsureCalculated(reference, true);
		}

		// Calls back with every formula of the sheets and names; with includeObjectFormulas the
		// formulas of charts and conditional formats are visited too. An array or shared formula
		// is visited once.
		internal void IterateFormulas(Action<Sheet, Formula> callback, bool includeObjectFormulas)
		{
			List<NamedReferenceBase> names = new List<NamedReferenceBase>();
			foreach (NamedReferenceCollection collection in new[] { _namedReferences, _hiddenNamedReferences })
			{
				if (collection != null)
					names.AddRange(collection);
			}
			this.IterateFormulas(callback, names, _sheets, includeObjectFormulas);
		}

		internal void IterateFormulas(Action<Sheet, Formula> callback, IEnumerable<NamedReferenceBase> namedReferences, IEnumerable<Sheet> sheets, bool includeObjectFormulas)
		{
			HashSet<Formula> visited = new HashSet<Formula>(ReferenceEqualityComparer.Instance);
			Action<Sheet, Formula> once = (sheet, formula) =>
			{
				if (formula != null && visited.Add(formula))
					callback(sheet, formula);
			};

			foreach (Sheet sheet in sheets)
			{
				Worksheet worksheet = sheet as Worksheet;
				if (worksheet != null)
					worksheet.IterateFormulas(once, includeObjectFormulas);
				else if (includeObjectFormulas && ((Chartsheet)sheet).Chart != null)
					((IChartObject)((Chartsheet)sheet).Chart).IterateFormulas(once);
			}

			if (namedReferences == null)
				return;

			foreach (NamedReferenceBase name in namedReferences)
			{
				NamedReference namedReference = name as NamedReference;
				if (namedReference != null)
					once(namedReference.Scope as Sheet, namedReference.FormulaInternal);
			}
		}

		// Cells of a worksheet have moved: each formula that refers to them is changed to refer to
		// them where they are now. An array or shared formula is shifted once, not once per cell.
		internal void OnCellsShifted(CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			HashSet<Formula> shifted = new HashSet<Formula>(ReferenceEqualityComparer.Instance);
			Action<IChartObject, object> ignoreUndoInfo = (chartObject, context) => { };

			foreach (Sheet sheet in _sheets)
			{
				Worksheet worksheet = sheet as Worksheet;
				if (worksheet == null)
				{
					WorksheetChart chart = ((Chartsheet)sheet).Chart;
					if (chart != null)
						((IChartObject)chart).OnShiftRegion(ignoreUndoInfo, shiftOperation, operationOverride);
					continue;
				}

				foreach (WorksheetRow row in worksheet.Rows)
				{
					foreach (CellDataContext context in new List<CellDataContext>(row.GetCellsWithData(0, int.MaxValue, false)))
					{
						Formula formula = row.GetCellFormulaInternal(context.ColumnIndex);
						if (formula != null && shifted.Add(formula) && formula.OnCellsShifted(worksheet, shiftOperation, ReferenceShiftType.MaintainReference))
							Workbook.OnFormulaShifted(formula);
					}
				}

				foreach (WorksheetShape shape in worksheet.Shapes)
				{
					IChartObject chart = shape as IChartObject;
					if (chart != null)
						chart.OnShiftRegion(ignoreUndoInfo, shiftOperation, operationOverride);
				}
			}

			foreach (NamedReferenceCollection names in new[] { _namedReferences, _hiddenNamedReferences })
			{
				if (names == null)
					continue;
				foreach (NamedReferenceBase name in names)
				{
					NamedReference namedReference = name as NamedReference;
					if (namedReference != null && namedReference.FormulaInternal != null && shifted.Add(namedReference.FormulaInternal) &&
						namedReference.FormulaInternal.OnCellsShifted(namedReference.Scope as Sheet ?? shiftOperation.Worksheet, shiftOperation, ReferenceShiftType.MaintainReference))
						Workbook.OnFormulaShifted(namedReference.FormulaInternal);
				}
			}
		}

		// A formula whose references moved enters the calculations again with them; a name's
		// formula drops the value (the old cells) it had found.
		private static void OnFormulaShifted(Formula formula)
		{
			SingleTargetFormula singleTargetFormula = formula as SingleTargetFormula;
			if (singleTargetFormula == null || singleTargetFormula.TargetReference == null)
				return;

			if (singleTargetFormula.TargetReference is NamedCalcReferenceBase)
				singleTargetFormula.CalculatedValue = null;
			singleTargetFormula.TargetReference.SetFormula(singleTargetFormula, false, true, true);
		}

		internal void OnVolatileFormulasDirtied()
		{
			if (_calculationMode == CalculationMode.Automatic && !this.AreCalculationsSuspended && !_isLoading)
				_calcEngine.Recalculate(true, false);
		}

		internal void OnConditonalFormatChanged(WorksheetRegion region)
		{
		}

		internal void OnIsProtectedChanged()
		{
		}

		// The first sheet of a workbook becomes its selected sheet.
		internal void OnSheetAdded(Sheet sheet)
		{
			if (_windowOptions.SelectedSheetInternal == null)
				_windowOptions.SetSelectedSheet(sheet, false);
		}

		internal void OnSheetMoved(Sheet sheet, int previousIndex)
		{
			_calcEngine.DirtyAllFormulas();
		}

		internal void OnSheetRemoving(Sheet sheet)
		{
		}

		// A removed selected sheet hands the selection to the sheet now at its place (or before).
		internal void OnSheetRemoved(Sheet sheet, int worksheetIndex)
		{
			if (_windowOptions.SelectedSheetInternal == sheet && _sheets.Count > 0)
				_windowOptions.SetSelectedSheet(_sheets[Math.Max(0, Math.Min(worksheetIndex, _sheets.Count - 1))], false);
			Worksheet worksheet = sheet as Worksheet;
			if (worksheet != null)
				this.IterateFormulas((owner, formula) => formula.OnWorksheetRemoved(worksheet, worksheetIndex), true);
			_calcEngine.DirtyAllFormulas();
		}

		internal void OnSheetRenamed(Sheet sheet, string oldName)
		{
		}

		internal IEnumerable<PivotCacheInfo> GetPivotCaches()
		{
			return (IEnumerable<PivotCacheInfo>)_pivotCaches ?? Array.Empty<PivotCacheInfo>();
		}

		internal IEnumerable<PivotCacheInfo> GetPivotCaches2009()
		{
			return (IEnumerable<PivotCacheInfo>)_pivotCaches2009 ?? Array.Empty<PivotCacheInfo>();
		}

		internal void AddPivotCache(PivotCacheInfo pivotCache)
		{
			if (_pivotCaches == null)
				_pivotCaches = new List<PivotCacheInfo>();
			_pivotCaches.Add(pivotCache);
		}

		internal void AddPivotCache2009(PivotCacheInfo pivotCache)
		{
			if (_pivotCaches2009 == null)
				_pivotCaches2009 = new List<PivotCacheInfo>();
			_pivotCaches2009.Add(pivotCache);
		}

		internal IEnumerable<BinaryData> GetSlicerCaches()
		{
			return (IEnumerable<BinaryData>)_slicerCaches ?? Array.Empty<BinaryData>();
		}

		internal void AddSlicerCache(BinaryData slicerCache)
		{
			if (_slicerCaches == null)
				_slicerCaches = new List<BinaryData>();
			_slicerCaches.Add(slicerCache);
		}

		internal void AddCustomXmlPart(BinaryData data)
		{
			if (_customXmlParts == null)
				_customXmlParts = new List<BinaryData>();
			_customXmlParts.Add(data);
		}

		internal void AddCustomXmlPropertiesPart(BinaryData data)
		{
			if (_customXmlPropertiesParts == null)
				_customXmlPropertiesParts = new List<BinaryData>();
			_customXmlPropertiesParts.Add(data);
		}

		// Keeps a stream of an .xls compound file that the loader does not read, for the next save.
		internal void CacheAdditionalStructuredStorageFile(string name, Stream stream)
		{
			if (_additionalStructuredStorageFiles == null)
				_additionalStructuredStorageFiles = new Dictionary<string, byte[]>();
			_additionalStructuredStorageFiles[name] = Core.Utilities.StreamToArray(stream);
		}

		// Keeps the streams of an .xls compound file that the loader does not read (VBA projects,
		// control data and so on), by their path ('\\' between storages).
		internal void CacheAdditionalStructuredStorageFiles(Core.StructuredStorage.StructuredStorageManager manager, Core.StructuredStorage.StructuredStorageManager.Directory directory, string path)
		{
			foreach (Core.StructuredStorage.StructuredStorageManager.Entry entry in directory.Children)
			{
				string entryPath = path.Length == 0 ? entry.Name : path + "\\" + entry.Name;

				Core.StructuredStorage.StructuredStorageManager.Directory childDirectory = entry as Core.StructuredStorage.StructuredStorageManager.Directory;
				if (childDirectory != null)
				{
					this.CacheAdditionalStructuredStorageFiles(manager, childDirectory, entryPath);
					continue;
				}

				if (path.Length == 0)
				{
					switch (entry.Name)
					{
						case "Workbook":
						case "Book":
						case "encryption":
						case "\u0005SummaryInformation":
						case "\u0005DocumentSummaryInformation":
							continue;
					}
				}

				Core.StructuredStorage.StructuredStorageManager.File file = entry as Core.StructuredStorage.StructuredStorageManager.File;
				if (file == null)
					continue;

				if (_additionalStructuredStorageFiles == null)
					_additionalStructuredStorageFiles = new Dictionary<string, byte[]>();
				_additionalStructuredStorageFiles[entryPath] = file.GetData();
			}
		}

		internal byte[] GetOpenPasswordUnicode()
		{
			return Utilities.GetPasswordUnicode(_openPassword, _openPasswordSecure);
		}

		internal byte[] GetFileWriteProtectionPasswordUnicode()
		{
			return Utilities.GetPasswordUnicode(_fileWriteProtectionPassword, null);
		}

		internal void ThrowInvalidPasswordException()
		{
			throw new InvalidPasswordException(Utilities.GetString("LE_InvalidPasswordException"));
		}

		internal static void ThrowEncryptionAlgorithmNotSupportedException()
		{
			throw new NotSupportedException(Utilities.GetString("LE_NotSupportedException_EncryptionAlgorithm"));
		}

		internal ST_TotalsRowFunction GetTotalRowFunction(WorksheetTableColumn column)
		{
			return column.TotalRowFunction;
		}

		internal Formula GetTotalFormula(WorksheetTableColumn column, ST_TotalsRowFunction function)
		{
			return column.CreateTotalFormula(function);
		}

		#endregion // Internal Methods

		#region DPI conversions

		internal static void ValidateScreenDpi(SizeF value)
		{
			if (value != SizeF.Empty && (value.Width <= 0 || value.Height <= 0))
				throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_InvalidScreenDpi"));
		}

		internal static double GetScreenDpi(Workbook workbook, bool isVertical)
		{
			SizeF dpi = workbook == null || workbook._screenDpi == SizeF.Empty ? ProcessDpi : workbook._screenDpi;
			return isVertical ? dpi.Height : dpi.Width;
		}

		// 1440 twips make an inch.
		internal static double ConvertPixelsToTwips(Workbook workbook, double pixels, bool isVertical)
		{
			return pixels * 1440.0 / GetScreenDpi(workbook, isVertical);
		}

		internal static double ConvertTwipsToPixels(Workbook workbook, double twips, bool isVertical, bool round)
		{
			double pixels = twips * GetScreenDpi(workbook, isVertical) / 1440.0;
			return round ? Math.Round(pixels) : pixels;
		}

		#endregion // DPI conversions
	}
}
