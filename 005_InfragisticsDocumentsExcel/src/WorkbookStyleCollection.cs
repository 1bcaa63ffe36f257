/*
 * Keeps the cell styles of a workbook in two lists, visible and hidden, plus static maps between
 * built-in style types and their names. The constructor builds the Normal style and adds it first.
 * Lookups by name, Count, the indexers and enumeration see only the visible list. Add folds a
 * built-in style into the visible one of the same type and outline level rather than adding a
 * duplicate. Remove throws for Normal and points every cell format that used a removed style at
 * Normal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The cell styles of a workbook. It always holds the Normal style, which every cell format
	/// falls back to.
	/// </summary>
	public class WorkbookStyleCollection : IEnumerable<WorkbookStyle>
	{
		#region Static

		// Set by the .xlsx load manager: fills the list with the preset built-in styles of the
		// embedded presetCellStyles resource.
		internal static Action<List<WorkbookBuiltInStyle>> _InitializePresetCellStyles;

		/// <summary>
		/// Created and filled once under PresetLock by PresetCellStyles.
		/// </summary>
		private static List<WorkbookBuiltInStyle> _presetCellStyles;
		private static readonly object PresetLock = new object();

		// The names of the built-in styles, by type (the outline styles add their level).
		private static readonly Dictionary<BuiltInStyleType, string> BuiltInStyleNames = new Dictionary<BuiltInStyleType, string>
		{
			{ BuiltInStyleType.Normal, "Normal" }, { BuiltInStyleType.RowLevelX, "RowLevel_" }, { BuiltInStyleType.ColLevelX, "ColLevel_" },
			{ BuiltInStyleType.Comma, "Comma" }, { BuiltInStyleType.Currency, "Currency" }, { BuiltInStyleType.Percent, "Percent" },
			{ BuiltInStyleType.Comma0, "Comma [0]" }, { BuiltInStyleType.Currency0, "Currency [0]" },
			{ BuiltInStyleType.Hyperlink, "Hyperlink" }, { BuiltInStyleType.FollowedHyperlink, "Followed Hyperlink" },
			{ BuiltInStyleType.Note, "Note" }, { BuiltInStyleType.WarningText, "Warning Text" }, { BuiltInStyleType.Title, "Title" },
			{ BuiltInStyleType.Heading1, "Heading 1" }, { BuiltInStyleType.Heading2, "Heading 2" }, { BuiltInStyleType.Heading3, "Heading 3" },
			{ BuiltInStyleType.Heading4, "Heading 4" }, { BuiltInStyleType.Input, "Input" }, { BuiltInStyleType.Output, "Output" },
			{ BuiltInStyleType.Calculation, "Calculation" }, { BuiltInStyleType.CheckCell, "Check Cell" }, { BuiltInStyleType.LinkedCell, "Linked Cell" },
			{ BuiltInStyleType.Total, "Total" }, { BuiltInStyleType.Good, "Good" }, { BuiltInStyleType.Bad, "Bad" }, { BuiltInStyleType.Neutral, "Neutral" },
			{ BuiltInStyleType.ExplanatoryText, "Explanatory Text" },
		};

		/// <summary>
		/// Built on first read of StyleTypesByName and kept for later calls.
		/// </summary>
		private static Dictionary<string, BuiltInStyleInfo> _styleTypesByName;

		/// <summary>
		/// Types in the table use its name; RowLevelX and ColLevelX add the one-based level, e.g.
		/// RowLevelX at outline level 2 gives "RowLevel_3".
		/// </summary>
		internal static string GetBuiltInStyleName(BuiltInStyleType type, byte outlineLevel)
		{
			string name;
			if (BuiltInStyleNames.TryGetValue(type, out name))
			{
				if (type == BuiltInStyleType.RowLevelX || type == BuiltInStyleType.ColLevelX)
					name += (outlineLevel + 1).ToString(CultureInfo.InvariantCulture);
				return name;
			}

			// The accent styles: "Accent1", "20% - Accent1", "40% - Accent1", "60% - Accent1", ...
			if (type >= BuiltInStyleType.Accent1 && type <= BuiltInStyleType.Accent6_60)
			{
				// The code counts four types per accent from Accent1; e.g. offset 6 gives accent 6
				// / 4 + 1 = 2 and 6 % 4 = 2, so "40% - Accent2".
				int offset = type - BuiltInStyleType.Accent1;
				string accent = "Accent" + (offset / 4 + 1).ToString(CultureInfo.InvariantCulture);
				switch (offset % 4)
				{
					case 0: return accent;
					case 1: return "20% - " + accent;
					case 2: return "40% - " + accent;
					default: return "60% - " + accent;
				}
			}

			// Any other type falls back to its enum member name.
			return type.ToString();
		}

		// The built-in style of each built-in style name.
		internal static Dictionary<string, BuiltInStyleInfo> StyleTypesByName
		{
			get
			{
				if (_styleTypesByName == null)
				{
					// Ignores case, so "normal" and "Normal" find the same entry.
					Dictionary<string, BuiltInStyleInfo> names = new Dictionary<string, BuiltInStyleInfo>(StringComparer.OrdinalIgnoreCase);
					foreach (BuiltInStyleType type in Enum.GetValues(typeof(BuiltInStyleType)))
					{
						if (type == BuiltInStyleType.RowLevelX || type == BuiltInStyleType.ColLevelX)
						{
							// Outline levels 0 to 6 give names ending in 1 to 7, each mapped back
							// to its type and level.
							for (byte level = 0; level < 7; level++)
								names[GetBuiltInStyleName(type, level)] = new BuiltInStyleInfo(type, level);
						}
						else
						{
							// Every other type is keyed at level 0; a name met twice keeps the
							// later entry, since the indexer overwrites.
							names[GetBuiltInStyleName(type, 0)] = new BuiltInStyleInfo(type, 0);
						}
					}
					_styleTypesByName = names;
				}
				return _styleTypesByName;
			}
		}

		// The built-in styles with their preset formats.
		internal static IList<WorkbookBuiltInStyle> PresetCellStyles
		{
			get
			{
				// Under the lock the list is created and filled once; every later call returns
				// that same list.
				lock (PresetLock)
				{
					if (_presetCellStyles == null)
					{
						// Running the static constructor of WorkbookLoadManagerExcel2007 first
						// lets it set _InitializePresetCellStyles before the field is checked.
						System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WorkbookLoadManagerExcel2007).TypeHandle);
						List<WorkbookBuiltInStyle> list = new List<WorkbookBuiltInStyle>();
						_presetCellStyles = list;
						// With no initializer set, the list stays empty.
						if (_InitializePresetCellStyles != null)
							_InitializePresetCellStyles(list);
					}
					return _presetCellStyles;
				}
			}
		}

		#endregion // Static

		#region Member Variables

		private readonly Workbook _workbook;
		private readonly List<WorkbookStyle> _styles = new List<WorkbookStyle>();
		private readonly List<WorkbookStyle> _hiddenStyles = new List<WorkbookStyle>();
		/// <summary>
		/// Kept apart from the lists so NormalStyle and Remove can reach it without a search.
		/// </summary>
		private WorkbookBuiltInStyle _normalStyle;

		#endregion // Member Variables

		internal WorkbookStyleCollection(Workbook workbook)
		{
			_workbook = workbook;

			// The Normal style: the default font of the format, every value applied.
			WorksheetCellFormatData normalFormat = new WorksheetCellFormatData(workbook, WorksheetCellFormatType.StyleFormat);
			// The default font name and height depend on whether the current format is a 2003 one.
			bool is2003 = Utilities.Is2003Format(workbook.CurrentFormat);
			normalFormat.Font.Name = is2003 ? WorksheetCellFormatData.DefaultFontName2003 : WorksheetCellFormatData.DefaultFontName2007;
			normalFormat.Font.Height = is2003 ? WorksheetCellFormatData.DefaultFontHeight2003 : WorksheetCellFormatData.DefaultFontHeight2007;
			normalFormat.FormatOptions = WorksheetCellFormatOptions.All;

			_normalStyle = new WorkbookBuiltInStyle(workbook, normalFormat, BuiltInStyleType.Normal, 0);
			_normalStyle.IsAutomaticInternal = true;
			// Goes through AddInternal, so Normal is the first visible style and also gets
			// OnAddedToCollection.
			this.AddInternal(_normalStyle, _styles);
		}

		#region Properties

		/// <summary>The number of styles.</summary>
		public int Count
		{
			get { return _styles.Count; }
		}

		/// <summary>The style at the index.</summary>
		public WorkbookStyle this[int index]
		{
			get { return _styles[index]; }
		}

		/// <summary>The style of the name, or null.</summary>
		public WorkbookStyle this[string name]
		{
			get
			{
				// A linear search of the visible styles, ignoring case in the current culture;
				// hidden styles are never found by name.
				foreach (WorkbookStyle style in _styles)
				{
					if (string.Equals(style.Name, name, StringComparison.CurrentCultureIgnoreCase))
						return style;
				}
				return null;
			}
		}

		/// <summary>The Normal style.</summary>
		public WorkbookStyle NormalStyle
		{
			get { return _normalStyle; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>Adds a style of the format and name.</summary>
		public WorkbookStyle AddUserDefinedStyle(IWorksheetCellFormat styleFormat, string name)
		{
			// The name is checked for empty, length and a clash with a visible name before the
			// style is created.
			this.ValidateNewStyleName(name, "name");
			WorkbookStyle style = new WorkbookUserDefinedStyle(_workbook, styleFormat, name);
			this.AddInternal(style, _styles);
			return style;
		}

		internal WorkbookStyle AddHiddenUserDefinedStyle(IWorksheetCellFormat styleFormat, string name)
		{
			// Hidden styles skip the name check and go to the hidden list, so they are not
			// counted, indexed or enumerated.
			WorkbookStyle style = new WorkbookUserDefinedStyle(_workbook, styleFormat, name);
			style.IsHidden = true;
			this.AddInternal(style, _hiddenStyles);
			return style;
		}

		// Adds a style; a built-in style replaces the one of its type already there.
		internal WorkbookStyle Add(WorkbookStyle style)
		{
			WorkbookBuiltInStyle builtIn = style as WorkbookBuiltInStyle;
			if (builtIn != null)
			{
				// Only visible built-in styles are matched, on both type and outline level.
				WorkbookBuiltInStyle existing = this.GetBuiltInStyle(builtIn.Type, builtIn.OutlineLevel) as WorkbookBuiltInStyle;
				if (existing != null)
				{
					// The existing object takes the new formatting and customized flag and is
					// returned, so references to it stay valid; the style passed in is not added.
					existing.StyleFormatInternal.SetFormatting(builtIn.StyleFormatInternal);
					existing.IsCustomized = builtIn.IsCustomized;
					return existing;
				}
			}

			this.AddInternal(style, _styles);
			return style;
		}

		internal WorkbookStyle AddHiddenStyle(WorkbookStyle style)
		{
			style.IsHidden = true;
			this.AddInternal(style, _hiddenStyles);
			return style;
		}

		private void AddInternal(WorkbookStyle style, List<WorkbookStyle> list)
		{
			// The style is in the list before it is told it was added.
			list.Add(style);
			style.OnAddedToCollection();
		}

		internal WorkbookStyle GetBuiltInStyle(BuiltInStyleType type, byte outlineLevel = 0)
		{
			foreach (WorkbookStyle style in _styles)
			{
				WorkbookBuiltInStyle builtIn = style as WorkbookBuiltInStyle;
				if (builtIn != null && builtIn.Type == type && builtIn.OutlineLevel == outlineLevel)
					return builtIn;
			}
			return null;
		}

		internal IEnumerable<WorkbookBuiltInStyle> GetHiddenBuiltInStyles()
		{
			foreach (WorkbookStyle style in _hiddenStyles)
			{
				WorkbookBuiltInStyle builtIn = style as WorkbookBuiltInStyle;
				if (builtIn != null)
					yield return builtIn;
			}
		}

		internal void ValidateNewStyleName(string name, string paramName)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_StyleNameEmpty"), paramName);
			if (name.Length > WorkbookStyle.MaxNameLength)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_StyleNameTooLong", WorkbookStyle.MaxNameLength), paramName);
			// Only visible names clash, through the name indexer and its case rule.
			if (this[name] != null)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_StyleNameAlreadyExists", name), paramName);
		}

		internal void OnStyleRenamed(WorkbookStyle style, string oldName)
		{
		}

		/// <summary>Removes the style; cells that used it use the Normal style.</summary>
		public bool Remove(WorkbookStyle style)
		{
			// Normal can never be removed, since cell formats are pointed at it below.
			if (style == _normalStyle)
				throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_CannotRemoveNormalStyle"));

			// The visible list is searched first, then the hidden one.
			bool removed = _styles.Remove(style) || _hiddenStyles.Remove(style);
			if (removed)
			{
				style.OnRemovedFromCollection();
				// Scans every cell format of the workbook, so no format is left holding a style
				// outside the collection.
				foreach (WorksheetCellFormatData format in _workbook.CellFormats)
				{
					if (format.Style == style)
						format.SetStyleInternal(_normalStyle);
				}
			}
			return removed;
		}

		/// <summary>Removes the style at the index.</summary>
		public void RemoveAt(int index)
		{
			// The index counts visible styles only; an index out of range throws from the list.
			this.Remove(_styles[index]);
		}

		public IEnumerator<WorkbookStyle> GetEnumerator()
		{
			// Yields the visible styles only, in the order they were added.
			return _styles.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion // Methods
	}
}
