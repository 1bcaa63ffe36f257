using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A workbook that formulas refer to: the workbook itself, another workbook, a DDE or OLE link,
	/// or the add-in functions. It hands out the references to its worksheets and keeps the names
	/// formulas use from it, in the order they are stored in files.
	/// </summary>
	internal abstract class WorkbookReferenceBase
	{
		#region Member Variables

		private readonly Workbook _targetWorkbook;
		private readonly List<NamedReferenceBase> _namedReferences = new List<NamedReferenceBase>();
		private readonly Dictionary<int, WorksheetReferenceSingle> _worksheetReferences = new Dictionary<int, WorksheetReferenceSingle>();

		#endregion // Member Variables

		#region Constructor

		/// <param name="targetWorkbook">The workbook whose formulas use this reference.</param>
		protected WorkbookReferenceBase(Workbook targetWorkbook)
		{
			this._targetWorkbook = targetWorkbook;
		}

		#endregion // Constructor

		#region Abstract and Virtual Members

		/// <summary>Creates a name of this workbook.</summary>
		public abstract NamedReferenceBase CreateNamedReference(string name, object scope, bool validateName);

		/// <summary>Creates the reference to the worksheet at <paramref name="worksheetIndex"/>.</summary>
		public abstract WorksheetReferenceSingle CreateWorksheetReference(int worksheetIndex);

		/// <summary>A copy that is not connected to any workbook.</summary>
		internal abstract WorkbookReferenceUnconnected Disconnect();

		/// <summary>The name of the worksheet at <paramref name="worksheetIndex"/>.</summary>
		public abstract string GetWorksheetName(int worksheetIndex);

		/// <summary>The reference to the worksheet named <paramref name="worksheetName"/>.</summary>
		public abstract WorksheetReferenceSingle GetWorksheetReference(string worksheetName);

		/// <summary>The text that names worksheets of this workbook in formulas, such as Sheet1! or [Book2.xlsx]Sheet1:Sheet3!.</summary>
		public abstract string GetWorksheetReferenceString(int firstWorksheetIndex, int lastWorksheetIndex, GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName);

		/// <summary>
		/// The workbook part of a name of this workbook in formula text (for a DDE or OLE link
		/// "service|topic!"): the reference string with no particular sheet.
		/// </summary>
		public virtual string GetWorkbookReferenceString(GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName)
		{
			return this.GetWorksheetReferenceString(-1, -1, getFormulaStringInfo, forceIncludeScopeName);
		}

		/// <summary>The file name of the workbook, or null for the workbook itself.</summary>
		public virtual string FileName
		{
			get { return null; }
		}

		/// <summary>Whether the workbook is another file.</summary>
		public virtual bool IsExternal
		{
			get { return false; }
		}

		/// <summary>Whether the reference is connected to the workbook it names.</summary>
		public virtual bool IsConnected
		{
			get { return true; }
		}

		/// <summary>The kind of formula the names of this workbook have.</summary>
		protected virtual FormulaType NamedReferenceFormulaType
		{
			get { return FormulaType.NamedReferenceFormula; }
		}

		/// <summary>The scope of the names that belong to the whole workbook.</summary>
		public virtual object WorkbookScope
		{
			get { return this; }
		}

		/// <summary>The names of the worksheets of the workbook, in order.</summary>
		public virtual IList<string> WorksheetNames
		{
			get { return new string[0]; }
		}

		/// <summary>
		/// The connected reference this one stands for in <paramref name="context"/>.
		/// </summary>
		internal virtual WorkbookReferenceBase Connect(FormulaContext context)
		{
			return this;
		}

		#endregion // Abstract and Virtual Members

		#region Methods

		/// <summary>
		/// Adds a name read from a file or created for a formula.
		/// </summary>
		public void AddNamedReference(NamedReferenceBase namedReference)
		{
			this._namedReferences.Add(namedReference);
		}

		/// <summary>
		/// Removes all the names.
		/// </summary>
		public void ClearNamedReferences()
		{
			this._namedReferences.Clear();
		}

		/// <summary>
		/// The name <paramref name="name"/> with the scope <paramref name="scope"/>; when there is
		/// none, one is created and added if <paramref name="createIfMissing"/> is true.
		/// </summary>
		public virtual NamedReferenceBase GetNamedReference(string name, object scope, bool createIfMissing)
		{
			foreach (NamedReferenceBase namedReference in this._namedReferences)
			{
				if (object.Equals(namedReference.Scope, scope) && string.Equals(namedReference.Name, name, StringComparison.CurrentCultureIgnoreCase))
					return namedReference;
			}

			if (!createIfMissing)
				return null;

			NamedReferenceBase created = this.CreateNamedReference(name, scope, false);
			this.AddNamedReference(created);
			return created;
		}

		/// <summary>
		/// The reference to the worksheets from <paramref name="firstWorksheetReference"/> to
		/// <paramref name="lastWorksheetReference"/>, or the single one when they are the same.
		/// </summary>
		public WorksheetReference GetMultiSheetReference(WorksheetReferenceSingle firstWorksheetReference, WorksheetReferenceSingle lastWorksheetReference)
		{
			if (firstWorksheetReference == lastWorksheetReference || lastWorksheetReference == null)
				return firstWorksheetReference;

			return new WorksheetReferenceMulti(firstWorksheetReference, lastWorksheetReference);
		}

		/// <summary>
		/// The file name to write in formulas, and whether it could be made absolute.
		/// </summary>
		protected string GetResolvedFileName(GetFormulaStringInfo getFormulaStringInfo, out bool isFullyResolved)
		{
			string fileName = this.FileName;
			isFullyResolved = fileName != null && (System.IO.Path.IsPathRooted(fileName) || Uri.IsWellFormedUriString(fileName, UriKind.Absolute));
			return fileName;
		}

		/// <summary>
		/// The reference to the worksheet at <paramref name="worksheetIndex"/>; references are created once.
		/// </summary>
		public WorksheetReferenceSingle GetWorksheetReference(int worksheetIndex)
		{
			WorksheetReferenceSingle reference;
			if (!this._worksheetReferences.TryGetValue(worksheetIndex, out reference))
			{
				reference = this.CreateWorksheetReference(worksheetIndex);
				this._worksheetReferences[worksheetIndex] = reference;
			}

			return reference;
		}

		/// <summary>
		/// The reference to the worksheets named <paramref name="firstWorksheetName"/> to
		/// <paramref name="lastWorksheetName"/> (null for a single worksheet).
		/// </summary>
		public WorksheetReference GetWorksheetReference(string firstWorksheetName, string lastWorksheetName)
		{
			WorksheetReferenceSingle first = this.GetWorksheetReference(firstWorksheetName);

			if (lastWorksheetName == null)
				return first;

			return this.GetMultiSheetReference(first, this.GetWorksheetReference(lastWorksheetName));
		}

		/// <summary>
		/// Forgets the cached references to worksheets, so they are created again (after worksheets
		/// were added, removed or moved).
		/// </summary>
		protected void ClearWorksheetReferences()
		{
			this._worksheetReferences.Clear();
		}

		#endregion // Methods

		#region Properties

		/// <summary>The names formulas use from this workbook, in file order.</summary>
		public List<NamedReferenceBase> NamedReferences
		{
			get { return this._namedReferences; }
		}

		/// <summary>The workbook whose formulas use this reference.</summary>
		public Workbook TargetWorkbook
		{
			get { return this._targetWorkbook; }
		}

		#endregion // Properties
	}
}
