/*
 * Holds one named, saved workbook view: its window settings plus per-sheet entries for display,
 * print, hidden rows, hidden columns and filter settings. Each Get method looks up its dictionary
 * by sheet. Only when createIfNull is true and no entry exists does it build a new object, fill it
 * from the sheet's current state where shown, and cache it, so later calls return that same
 * instance. With createIfNull false, a missing entry comes back as null. Window options are
 * created lazily on first read.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Filtering;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A saved view of a workbook: window, display settings and (optionally) print settings and
	/// hidden rows and columns of each sheet, applied all at once.
	/// </summary>
	public class CustomView
	{
		/// <summary>
		/// This is null when the loader constructor gets a null workbook, and Workbook then returns
		/// null too.
		/// </summary>
		private readonly CustomViewCollection _collection;
		private string _name;
		private CustomViewWindowOptions _windowOptions;
		/// <summary>
		/// Keyed by sheet, so each sheet has at most one entry. Each Get method checks with
		/// TryGetValue before calling Add, so Add never meets a duplicate key.
		/// </summary>
		private readonly Dictionary<Sheet, DisplayOptionsBase> _displayOptions = new Dictionary<Sheet, DisplayOptionsBase>();
		private readonly Dictionary<Sheet, PrintOptionsBase> _printOptions = new Dictionary<Sheet, PrintOptionsBase>();
		private readonly Dictionary<Worksheet, HiddenRowCollection> _hiddenRows = new Dictionary<Worksheet, HiddenRowCollection>();
		private readonly Dictionary<Worksheet, HiddenColumnCollection> _hiddenColumns = new Dictionary<Worksheet, HiddenColumnCollection>();
		private readonly Dictionary<Worksheet, WorksheetFilterSettings> _filterSettings = new Dictionary<Worksheet, WorksheetFilterSettings>();

		internal CustomView(CustomViewCollection collection, string name, bool savePrintOptions, bool saveHiddenRowsAndColumns)
		{
			_collection = collection;
			_name = name;
			// The name passed in here does not go through the Name setter's empty check, so it may
			// be null.
			this.Id = Guid.NewGuid();
			this.SavePrintOptions = savePrintOptions;
			this.SaveHiddenRowsAndColumns = saveHiddenRowsAndColumns;
		}

		// A view made by a loader; its id and name are set by the loader afterwards.
		internal CustomView(Workbook workbook, bool savePrintOptions, bool saveHiddenRowsAndColumns)
			: this(workbook == null ? null : workbook.CustomViews, null, savePrintOptions, saveHiddenRowsAndColumns)
		{
		}

		#region Properties

		/// <summary>The name of the view.</summary>
		public string Name
		{
			get { return _name; }
			set
			{
				// Null and empty names are rejected, but a name made only of whitespace is
				// accepted.
				if (string.IsNullOrEmpty(value))
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_CustomViewNameEmpty"), "value");
				_name = value;
			}
		}

		internal Guid Id { get; set; }

		/// <summary>Whether the view holds print settings.</summary>
		public bool SavePrintOptions { get; private set; }

		/// <summary>Whether the view holds hidden rows and columns.</summary>
		public bool SaveHiddenRowsAndColumns { get; private set; }

		/// <summary>The window settings of the view.</summary>
		public CustomViewWindowOptions WindowOptions
		{
			get
			{
				if (_windowOptions == null)
					_windowOptions = new CustomViewWindowOptions(this);
				return _windowOptions;
			}
		}

		internal Workbook Workbook
		{
			get { return _collection == null ? null : _collection.Workbook; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Internal code uses this to change a flag whose public setter is private.
		/// </summary>
		internal void SetSavePrintOptions(bool value)
		{
			this.SavePrintOptions = value;
		}

		internal void SetSaveHiddenRowsAndColumns(bool value)
		{
			this.SaveHiddenRowsAndColumns = value;
		}

		internal CustomViewDisplayOptions GetDisplayOptions(Worksheet worksheet, bool createIfNull)
		{
			return (CustomViewDisplayOptions)this.GetSheetDisplayOptions(worksheet, createIfNull);
		}

		internal DisplayOptionsBase GetSheetDisplayOptions(Sheet sheet, bool createIfNull)
		{
			DisplayOptionsBase options;
			// When createIfNull is false and nothing is stored, options stays null and is returned
			// as it is.
			if (!_displayOptions.TryGetValue(sheet, out options) && createIfNull)
			{
				// The sheet chooses the concrete type. GetDisplayOptions casts the result to
				// CustomViewDisplayOptions, so for a worksheet any other type would make that cast
				// throw.
				options = sheet.CreateCustomViewDisplayOptions(this);
				// Copies the sheet's live display settings, so the view starts as a snapshot of
				// the sheet.
				options.InitializeFrom(sheet.DisplayOptionsInternal);
				_displayOptions.Add(sheet, options);
			}
			return options;
		}

		internal PrintOptions GetPrintOptions(Worksheet worksheet, bool createIfNull)
		{
			return (PrintOptions)this.GetSheetPrintOptions(worksheet, createIfNull);
		}

		internal PrintOptionsBase GetSheetPrintOptions(Sheet sheet, bool createIfNull)
		{
			PrintOptionsBase options;
			if (!_printOptions.TryGetValue(sheet, out options) && createIfNull)
			{
				options = sheet.CreateCustomViewPrintOptions();
				// Copies the sheet's current print settings, so later changes to the view do not
				// touch the sheet.
				options.InitializeFrom(sheet.PrintOptionsBase);
				_printOptions.Add(sheet, options);
			}
			return options;
		}

		internal HiddenRowCollection GetHiddenRows(Worksheet worksheet, bool createIfNull)
		{
			HiddenRowCollection rows;
			if (!_hiddenRows.TryGetValue(worksheet, out rows) && createIfNull)
			{
				rows = new HiddenRowCollection(this, worksheet);
				// Records only the rows that are hidden right now. For example, if rows 3 and 7
				// are hidden, the collection holds those two rows.
				foreach (WorksheetRow row in worksheet.Rows)
				{
					if (row.Hidden)
						rows.Add(row);
				}
				_hiddenRows.Add(worksheet, rows);
			}
			return rows;
		}

		internal HiddenColumnCollection GetHiddenColumns(Worksheet worksheet, bool createIfNull)
		{
			HiddenColumnCollection columns;
			if (!_hiddenColumns.TryGetValue(worksheet, out columns) && createIfNull)
			{
				columns = new HiddenColumnCollection(this, worksheet);
				// Hidden columns are stored as index ranges, one per hidden block. A hidden block
				// covering columns 2 to 4 adds the range 2–4 in a single call.
				foreach (WorksheetColumnBlock block in worksheet.ColumnBlocks)
				{
					if (block.Hidden)
						columns.AddRange(block.FirstColumnIndex, block.LastColumnIndex);
				}
				_hiddenColumns.Add(worksheet, columns);
			}
			return columns;
		}

		internal WorksheetFilterSettings GetFilterSettings(Worksheet worksheet, bool createIfNull)
		{
			WorksheetFilterSettings settings;
			if (!_filterSettings.TryGetValue(worksheet, out settings) && createIfNull)
			{
				// Unlike the other per-sheet entries, no InitializeFrom call follows; the settings
				// come only from the worksheet and the flag passed to the constructor.
				settings = new WorksheetFilterSettings(worksheet, true);
				_filterSettings.Add(worksheet, settings);
			}
			return settings;
		}

		public override string ToString()
		{
			// For a view built by the loader, this is null until the loader sets the name.
			return _name;
		}

		#endregion // Methods
	}
}
