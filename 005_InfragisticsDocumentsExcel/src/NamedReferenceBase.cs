using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A defined name: a name that stands for a formula, scoped to the workbook or a worksheet.
	/// </summary>
	public abstract class NamedReferenceBase
	{
		#region Constants

		internal const string BuiltInNamePrefix = "_xlnm.";

		// The names of the built-in names, by BuiltInName.
		private static readonly string[] BuiltInNames = new string[]
		{
			"Consolidate_Area", "Auto_Open", "Auto_Close", "Extract", "Database", "Criteria", "Print_Area",
			"Print_Titles", "Recorder", "Data_Form", "Auto_Activate", "Auto_Deactivate", "Sheet_Title", "_FilterDatabase",
		};

		#endregion // Constants

		#region Member Variables

		private string _name;
		private object _scope;
		private bool _hidden;
		private string _comment;
		private Formula _formula;

		#endregion // Member Variables

		internal NamedReferenceBase(object scope, bool hidden)
		{
			_scope = scope;
			_hidden = hidden;
		}

		#region Properties

		/// <summary>The name.</summary>
		public string Name
		{
			get { return _name; }
			set { this.SetNameInternal(value, true); }
		}

		/// <summary>The workbook or worksheet the name can be used in.</summary>
		public object Scope
		{
			get { return _scope; }
		}

		internal object ScopeInternal
		{
			get { return _scope; }
			set { _scope = value; }
		}

		/// <summary>A comment on the name.</summary>
		public string Comment
		{
			get { return _comment; }
			set { _comment = value; }
		}

		internal bool Hidden
		{
			get { return _hidden; }
			set { _hidden = value; }
		}

		internal bool IsFunction { get; set; }

		internal bool IsMacroName { get; set; }

		// True for the simple shared names of a BIFF8 file (NAME flag 0x1000, the rest in a NAMEEXT
		// record); the .xls load skips them, so no name of the model is one.
		internal bool IsSimple
		{
			get { return false; }
		}

		internal Formula FormulaInternal
		{
			get { return _formula; }
			set { this.SetFormulaInternal(value, true); }
		}

		/// <summary>True for the names the application defines, such as Print_Area.</summary>
		public bool IsBuiltIn
		{
			get { return this.BuiltInName.HasValue; }
		}

		internal BuiltInName? BuiltInName
		{
			get
			{
				if (_name == null)
					return null;
				int index = Array.FindIndex(BuiltInNames, n => string.Equals(n, _name, StringComparison.OrdinalIgnoreCase));
				return index < 0 ? (BuiltInName?)null : (BuiltInName)index;
			}
		}

		internal abstract RefBase CalcReference { get; }

		internal abstract bool CanUndo { get; }

		internal abstract CultureInfo Culture { get; }

		internal abstract NameType Type { get; }

		internal abstract Workbook Workbook { get; }

		internal abstract WorkbookReferenceBase WorkbookReference { get; }

		#endregion // Properties

		#region Methods

		internal static string NameFromBuiltInName(BuiltInName builtInName)
		{
			return BuiltInNames[(int)builtInName];
		}

		internal virtual void SetNameInternal(string name, bool validateName)
		{
			if (validateName)
			{
				if (string.IsNullOrEmpty(name))
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_NamedReferenceNameEmpty"), "value");

				WorkbookFormat format = this.Workbook == null ? WorkbookFormat.Excel2007 : this.Workbook.CurrentFormat;
				CultureInfo culture = this.Workbook == null ? CultureInfo.CurrentCulture : this.Workbook.CultureResolved;
				if (!FormulaParser.IsValidNamedReference(name, format, culture))
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidNamedReferenceName", name), "value");
			}

			_name = name;
		}

		internal virtual void SetFormulaInternal(Formula formula, bool validate)
		{
			_formula = formula;
		}

		// The name as it is written in a formula (built-in names get their prefix).
		internal string PreprocessName()
		{
			return this.IsBuiltIn ? BuiltInNamePrefix + _name : _name;
		}

		internal abstract string ToString(GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName = false);

		// The print areas a Print_Area name holds.
		internal static void LoadPrintAreas(NamedReferenceBase reference, PrintOptions printOptions)
		{
			Worksheet worksheet = printOptions.Worksheet;
			if (reference.FormulaInternal == null || worksheet == null)
				return;

			foreach (CellAddressRange range in Utilities.GetRangesFromFormula(reference.FormulaInternal))
			{
				WorksheetRegion region = range.GetTargetRegion(worksheet, -1, -1, false);
				if (region != null)
					printOptions.PrintAreas.Add(region);
			}
		}

		// The rows and columns a Print_Titles name repeats on each page.
		internal static void LoadPrintTitles(NamedReferenceBase reference, PrintOptions printOptions)
		{
			Worksheet worksheet = printOptions.Worksheet;
			if (reference.FormulaInternal == null || worksheet == null)
				return;

			foreach (CellAddressRange range in Utilities.GetRangesFromFormula(reference.FormulaInternal))
			{
				WorksheetRegion region = range.GetTargetRegion(worksheet, -1, -1, false);
				if (region == null)
					continue;

				if (region.FirstColumn == 0 && region.LastColumn == worksheet.Columns.MaxCount - 1)
					printOptions.RowsToRepeatAtTop = new RepeatTitleRange(region.FirstRow, region.LastRow);
				else if (region.FirstRow == 0 && region.LastRow == worksheet.Rows.MaxCount - 1)
					printOptions.ColumnsToRepeatAtLeft = new RepeatTitleRange(region.FirstColumn, region.LastColumn);
			}
		}

		#endregion // Methods
	}
}
