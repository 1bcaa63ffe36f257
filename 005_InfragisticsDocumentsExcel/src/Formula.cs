using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A formula that can be applied to cells. It is kept as its tokens in postfix order, the
	/// order they are evaluated in.
	/// </summary>
	public class Formula
	{
		#region Member Variables

		private readonly byte _creationCellReferenceModeEncoded;
		private readonly FormulaType _type;
		private FormulaToken[] _postfixTokenList;
		private bool _isConnected;
		private bool _isDirtyOnLoad;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates an empty formula of <paramref name="type"/>; the tokens are added by the parser or loader.
		/// </summary>
		/// <param name="creationCellReferenceModeEncoded">The <see cref="CellReferenceMode"/> the formula was created with, as a byte.</param>
		/// <param name="type">The kind of formula.</param>
		internal Formula(byte creationCellReferenceModeEncoded, FormulaType type)
		{
			this._creationCellReferenceModeEncoded = creationCellReferenceModeEncoded;
			this._type = type;
			this._postfixTokenList = new FormulaToken[0];
		}

		/// <summary>
		/// Creates a formula for one cell of an array formula; it shares the array formula's tokens.
		/// </summary>
		internal Formula(ArrayFormula arrayFormula)
			: this(arrayFormula._creationCellReferenceModeEncoded, FormulaType.Formula)
		{
			this._postfixTokenList = arrayFormula._postfixTokenList;
			this._isConnected = arrayFormula._isConnected;
			this._isDirtyOnLoad = arrayFormula._isDirtyOnLoad;
		}

		/// <summary>
		/// Creates a formula for one interior cell of a data table.
		/// </summary>
		internal Formula(WorksheetDataTable dataTable)
			: this((byte)CellReferenceMode.A1, FormulaType.Formula)
		{
		}

		/// <summary>
		/// Creates a copy of <paramref name="formula"/>. The tokens are cloned when
		/// <paramref name="forceCloneTokenArray"/> is true; otherwise the token array is shared, as
		/// tokens are not changed in place once a formula is built.
		/// </summary>
		internal Formula(Formula formula, bool forceCloneTokenArray)
			: this(formula._creationCellReferenceModeEncoded, formula._type)
		{
			this._isDirtyOnLoad = formula._isDirtyOnLoad;

			if (forceCloneTokenArray)
			{
				FormulaToken[] tokens = new FormulaToken[formula._postfixTokenList.Length];
				Array.Copy(formula._postfixTokenList, tokens, tokens.Length);
				this._postfixTokenList = tokens;
			}
			else
			{
				this._postfixTokenList = formula._postfixTokenList;
				this._isConnected = formula._isConnected;
			}
		}

		#endregion // Constructors

		#region Static Methods

		/// <summary>
		/// Creates an empty formula of <paramref name="type"/> to be filled by a loader.
		/// </summary>
		internal static Formula CreateFormula(CellReferenceMode cellReferenceMode, FormulaType type)
		{
			if (type == FormulaType.ArrayFormula)
				return new ArrayFormula((byte)cellReferenceMode);

			return new SingleTargetFormula((byte)cellReferenceMode, type);
		}

		/// <summary>
		/// Parses formula text such as "=SUM(A1:A3)".
		/// </summary>
		/// <exception cref="FormulaParseException">The text is not a valid formula.</exception>
		public static Formula Parse(string value, CellReferenceMode cellReferenceMode)
		{
			return Parse(value, cellReferenceMode, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Parses formula text written in <paramref name="culture"/>.
		/// </summary>
		/// <exception cref="FormulaParseException">The text is not a valid formula.</exception>
		public static Formula Parse(string value, CellReferenceMode cellReferenceMode, CultureInfo culture)
		{
			return Parse(value, cellReferenceMode, FormulaType.Formula, WorkbookFormat.Excel2007, culture, null);
		}

		internal static Formula Parse(string value, CellReferenceMode cellReferenceMode, FormulaType type, WorkbookFormat format,
			CultureInfo culture, IList<Serialization.WorkbookReferenceBase> indexedReferences)
		{
			Formula formula;
			FormulaParseException exception;

			if (!TryParse(value, cellReferenceMode, type, format, culture, indexedReferences, out formula, out exception))
				throw exception;

			return formula;
		}

		internal static Formula Parse(string value, FormulaType type, FormulaContext context, IList<Serialization.WorkbookReferenceBase> indexedReferences)
		{
			Formula formula = CreateFormula(context.CellReferenceMode, type);
			FormulaParseException exception;

			FormulaContext parseContext = context.Sheet == null
				? new FormulaContext(formula, context.CellReferenceMode, context.Culture)
				: new FormulaContext(context.Sheet, context.OwningCellAddress.RowIndex, context.OwningCellAddress.ColumnIndex, context.Format, formula, context.Culture, context.CellReferenceMode);

			Formula result = FormulaParser.ParseFormula(value, formula, parseContext, context.Culture, indexedReferences, out exception);
			if (result == null)
				throw exception;

			return result;
		}

		/// <summary>
		/// Parses formula text; returns false when it is not a valid formula.
		/// </summary>
		public static bool TryParse(string value, CellReferenceMode cellReferenceMode, out Formula formula)
		{
			return TryParse(value, cellReferenceMode, WorkbookFormat.Excel2007, CultureInfo.CurrentCulture, out formula);
		}

		internal static bool TryParse(string value, CellReferenceMode cellReferenceMode, WorkbookFormat format, CultureInfo culture, out Formula formula)
		{
			FormulaParseException exception;
			return TryParse(value, cellReferenceMode, FormulaType.Formula, format, culture, null, out formula, out exception);
		}

		internal static bool TryParse(string value, CellReferenceMode cellReferenceMode, FormulaType type, WorkbookFormat format,
			CultureInfo culture, IList<Serialization.WorkbookReferenceBase> indexedReferences, out Formula formula, out FormulaParseException exception)
		{
			Formula created = CreateFormula(cellReferenceMode, type);
			FormulaContext context = new FormulaContext((Sheet)null, -1, -1, format, created, culture, cellReferenceMode);

			formula = FormulaParser.ParseFormula(value, created, context, culture, indexedReferences, out exception);
			return formula != null;
		}

		#endregion // Static Methods

		#region ApplyTo

		/// <summary>
		/// Puts the formula into <paramref name="cell"/>.
		/// </summary>
		public void ApplyTo(WorksheetCell cell)
		{
			if (cell == null)
				throw new ArgumentNullException("cell");

			this.ApplyTo(cell.Worksheet.Rows[cell.RowIndex], (short)cell.ColumnIndex, ApplyFormulaFlags.None);
		}

		/// <summary>
		/// Puts the formula into every cell of <paramref name="region"/>. An array formula is put
		/// into the region as one; any other formula is put into each cell with its relative
		/// references shifted from the top-left cell, as filling does.
		/// </summary>
		public virtual void ApplyTo(WorksheetRegion region)
		{
			if (region == null)
				throw new ArgumentNullException("region");

			Worksheet worksheet = region.Worksheet;
			WorksheetRow firstRow = worksheet.Rows[region.FirstRow];

			for (int rowIndex = region.FirstRow; rowIndex <= region.LastRow; rowIndex++)
			{
				WorksheetRow row = worksheet.Rows[rowIndex];

				for (int columnIndex = region.FirstColumn; columnIndex <= region.LastColumn; columnIndex++)
					this.ApplyTo(firstRow, (short)region.FirstColumn, row, (short)columnIndex, ApplyFormulaFlags.None);
			}
		}

		/// <summary>
		/// Puts the formula into the cell of <paramref name="row"/> at <paramref name="columnIndex"/>.
		/// A formula that is already in a cell is copied first.
		/// </summary>
		internal void ApplyTo(WorksheetRow row, short columnIndex, ApplyFormulaFlags flags)
		{
			if (this.IsSharedFormula)
			{
				// The relative references of a shared formula are offsets from the cell it is put in.
				Workbook workbook = row.Worksheet.Workbook;
				FormulaContext context = new FormulaContext(row.Worksheet, row.Index, columnIndex,
					workbook == null ? WorkbookFormat.Excel2007 : workbook.CurrentFormat, this,
					workbook == null ? CultureInfo.CurrentCulture : workbook.CultureResolved, CellReferenceMode.A1);
				SharedTokenConverter toAbsolute = SharedTokenConverter.Initialize(context, false);
				SingleTargetFormula cellFormula = new SingleTargetFormula(this._creationCellReferenceModeEncoded, FormulaType.Formula);
				cellFormula._postfixTokenList = new FormulaToken[this._postfixTokenList.Length];
				for (int i = 0; i < this._postfixTokenList.Length; i++)
					cellFormula._postfixTokenList[i] = this._postfixTokenList[i].Accept(toAbsolute);

				row.SetCellValueRaw(columnIndex, cellFormula, true);
				return;
			}

			SingleTargetFormula formula = this as SingleTargetFormula;

			if (formula == null || formula.TargetReference != null || this.IsSharedFormula)
				formula = new SingleTargetFormula(this, false);

			row.SetCellValueRaw(columnIndex, formula, true);
		}

		/// <summary>
		/// Puts a copy of the formula, written for the cell in <paramref name="sourceRow"/> at
		/// <paramref name="sourceColumnIndex"/>, into the cell of <paramref name="targetRow"/> at
		/// <paramref name="targetColumnIndex"/>; relative references move by the distance between the cells.
		/// </summary>
		internal void ApplyTo(WorksheetRow sourceRow, short sourceColumnIndex, WorksheetRow targetRow, short targetColumnIndex, ApplyFormulaFlags flags)
		{
			if (sourceRow == null || (sourceRow == targetRow && sourceColumnIndex == targetColumnIndex))
			{
				this.ApplyTo(targetRow, targetColumnIndex, flags);
				return;
			}

			Worksheet sourceSheet = sourceRow.Worksheet;
			Worksheet targetSheet = targetRow.Worksheet;
			Workbook workbook = targetSheet.Workbook;
			WorkbookFormat format = workbook == null ? WorkbookFormat.Excel2007 : workbook.CurrentFormat;
			CultureInfo culture = workbook == null ? CultureInfo.CurrentCulture : workbook.CultureResolved;

			FormulaContext sourceContext = new FormulaContext(sourceSheet, sourceRow.Index, sourceColumnIndex, format, this, culture, CellReferenceMode.A1);
			FormulaToken[] tokens = new FormulaToken[this._postfixTokenList.Length];

			SharedTokenConverter toOffsets = SharedTokenConverter.Initialize(sourceContext, true);
			for (int i = 0; i < tokens.Length; i++)
				tokens[i] = this._postfixTokenList[i].Accept(toOffsets);

			SingleTargetFormula formula = new SingleTargetFormula(this._creationCellReferenceModeEncoded, FormulaType.Formula);
			formula._postfixTokenList = tokens;

			FormulaContext targetContext = new FormulaContext(targetSheet, targetRow.Index, targetColumnIndex, format, formula, culture, CellReferenceMode.A1);
			SharedTokenConverter toAbsolute = SharedTokenConverter.Initialize(targetContext, false);
			for (int i = 0; i < tokens.Length; i++)
				tokens[i] = tokens[i].Accept(toAbsolute);

			targetRow.SetCellValueRaw(targetColumnIndex, formula, true);
		}

		#endregion // ApplyTo

		#region Shifting and Regions

		/// <summary>
		/// The context the formula's references are read in: its sheet and owning cell, or
		/// <paramref name="sheet"/> when the formula is not in a cell.
		/// </summary>
		private FormulaContext GetReferenceContext(Sheet sheet)
		{
			Sheet owner = this.Sheet ?? sheet;
			WorksheetCellAddress cell = this.OwningCellAddress;
			Workbook workbook = owner == null ? null : owner.Workbook;

			if (owner == null)
				return new FormulaContext(this, CellReferenceMode.A1, CultureInfo.CurrentCulture);

			return new FormulaContext(owner, cell.RowIndex, cell.ColumnIndex,
				workbook == null ? WorkbookFormat.Excel2007 : workbook.CurrentFormat, this,
				workbook == null ? CultureInfo.CurrentCulture : workbook.CultureResolved, CellReferenceMode.A1);
		}

		/// <summary>
		/// The regions of <paramref name="worksheet"/> the formula's cell and region references refer to.
		/// </summary>
		internal WorksheetRegionAddress[] GetAllReferencedRegions(Workbook workbook, Worksheet worksheet)
		{
			FormulaContext context = this.GetReferenceContext(worksheet);
			List<WorksheetRegionAddress> regions = new List<WorksheetRegionAddress>();

			foreach (FormulaToken token in this._postfixTokenList)
			{
				WorksheetRegionAddress address;
				if (TryGetReferencedRegion(context, token, worksheet, out address))
					regions.Add(address);
			}

			return regions.ToArray();
		}

		/// <summary>
		/// Whether a cell or region reference of the formula refers to cells of
		/// <paramref name="region"/> on <paramref name="worksheet"/>.
		/// </summary>
		internal bool IsReferencingAnythingInRegion(Workbook workbook, Worksheet worksheet, WorksheetRegionAddress region)
		{
			foreach (WorksheetRegionAddress address in this.GetAllReferencedRegions(workbook, worksheet))
			{
				if (address.IntersectsWith(region))
					return true;
			}

			return false;
		}

		private static bool TryGetReferencedRegion(FormulaContext context, FormulaToken token, Worksheet worksheet, out WorksheetRegionAddress address)
		{
			address = WorksheetRegionAddress.InvalidReference;

			CellReferenceToken cellReferenceToken = token as CellReferenceToken;
			if (cellReferenceToken == null || cellReferenceToken.IsReferenceError)
				return false;

			if (cellReferenceToken.GetWorksheetContainingReference(context) != worksheet)
				return false;

			RefToken refToken = token as RefToken;
			if (refToken != null && refToken.CellAddress != null)
			{
				WorksheetCellAddress cell = refToken.CellAddress.ToAbsoluteAddress(context, refToken.AreRelativeAddressesOffsets, true);
				if (!cell.IsValid)
					return false;

				address = new WorksheetRegionAddress(cell, cell);
				return true;
			}

			AreaToken areaToken = token as AreaToken;
			if (areaToken != null && areaToken.CellAddressRange != null)
			{
				address = areaToken.CellAddressRange.ToAbsoluteAddress(context, areaToken.AreRelativeAddressesOffsets, true);
				return address.IsValid;
			}

			return false;
		}

		/// <summary>
		/// Moves the formula's references to cells that were shifted by inserting or deleting
		/// cells; references to deleted cells become #REF!. Returns whether anything changed, as
		/// the cells of a table that a structured reference stands for may have.
		/// </summary>
		internal bool OnCellsShifted(Sheet sheet, CellShiftOperation shiftOperation, ReferenceShiftType shiftType)
		{
			FormulaContext context = this.GetReferenceContext(sheet);
			FormulaToken[] tokens = null;
			bool hasTableReference = false;

			for (int i = 0; i < this._postfixTokenList.Length; i++)
			{
				hasTableReference |= this._postfixTokenList[i] is StructuredTableReference;
				CellReferenceToken token = this._postfixTokenList[i] as CellReferenceToken;

				if (token == null || token.IsReferenceError || token.AreRelativeAddressesOffsets)
					continue;

				if (token.GetWorksheetContainingReference(context) != shiftOperation.Worksheet)
					continue;

				FormulaToken replacement = null;

				RefToken refToken = token as RefToken;
				AreaToken areaToken = token as AreaToken;

				if (refToken != null && refToken.CellAddress != null)
				{
					CellAddress cellAddress = refToken.CellAddress;
					WorksheetCellAddress address = new WorksheetCellAddress(cellAddress.Row, cellAddress.Column);
					ShiftAddressResult result = shiftOperation.ShiftCellAddress(ref address);

					if (result.IsDeleted)
					{
						replacement = token.CreateEquivalentRefErrorToken();
					}
					else if (result.DidShift)
					{
						RefToken shifted = (RefToken)refToken.Accept(CloneTokenVisitor.Instance);
						shifted.CellAddress = new CellAddress(address.RowIndex, cellAddress.RowAddressIsRelative, address.ColumnIndex, cellAddress.ColumnAddressIsRelative);
						replacement = shifted;
					}
				}
				else if (areaToken != null && areaToken.CellAddressRange != null)
				{
					CellAddressRange range = areaToken.CellAddressRange;
					CellAddress topLeft = range.TopLeftCellAddress;
					CellAddress bottomRight = range.BottomRightCellAddress;

					WorksheetRegionAddress address = new WorksheetRegionAddress(topLeft.Row, bottomRight.Row, topLeft.Column, bottomRight.Column);
					ShiftAddressResult result = shiftOperation.ShiftRegionAddress(ref address, false);

					if (result.IsDeleted)
					{
						replacement = token.CreateEquivalentRefErrorToken();
					}
					else if (result.DidShift)
					{
						AreaToken shifted = (AreaToken)areaToken.Accept(CloneTokenVisitor.Instance);
						shifted.CellAddressRange = new CellAddressRange(
							new CellAddress(address.FirstRowIndex, topLeft.RowAddressIsRelative, address.FirstColumnIndex, topLeft.ColumnAddressIsRelative),
							new CellAddress(address.LastRowIndex, bottomRight.RowAddressIsRelative, address.LastColumnIndex, bottomRight.ColumnAddressIsRelative));
						replacement = shifted;
					}
				}

				if (replacement == null)
					continue;

				// The token array may be shared with copies of the formula, so it is copied first.
				if (tokens == null)
					tokens = (FormulaToken[])this._postfixTokenList.Clone();

				tokens[i] = replacement;
			}

			if (tokens == null)
				return hasTableReference;

			this._postfixTokenList = tokens;
			return true;
		}

		/// <summary>
		/// The key that formulas of one shared formula group have in common: their token array.
		/// </summary>
		internal object SharedGroupKey
		{
			get { return this._postfixTokenList; }
		}

		/// <summary>
		/// A shared formula equal to this one, with its relative references written as offsets
		/// from the cell at <paramref name="rowIndex"/> and <paramref name="columnIndex"/>.
		/// </summary>
		internal Formula ToSharedFormula(int rowIndex, short columnIndex, WorkbookFormat format)
		{
			SingleTargetFormula shared = new SingleTargetFormula(this._creationCellReferenceModeEncoded, FormulaType.SharedFormula);
			FormulaContext context = new FormulaContext((Sheet)null, rowIndex, columnIndex, format, shared, CultureInfo.InvariantCulture, CellReferenceMode.A1);

			SharedTokenConverter converter = SharedTokenConverter.Initialize(context, true);
			FormulaToken[] tokens = new FormulaToken[this._postfixTokenList.Length];

			for (int i = 0; i < tokens.Length; i++)
				tokens[i] = this._postfixTokenList[i].Accept(converter);

			shared._postfixTokenList = tokens;
			return shared;
		}

		/// <summary>
		/// Connects a formula loaded from a file to <paramref name="workbook"/>.
		/// </summary>
		internal void InitializeLoadedFormula(Workbook workbook)
		{
			SingleTargetFormula singleTargetFormula = this as SingleTargetFormula;

			if (singleTargetFormula != null)
				singleTargetFormula.InitializeLoadedFormula(workbook);
			else
				this.ReconnectReferences(workbook);
		}

		#endregion // Shifting and Regions

		#region Connecting References

		/// <summary>
		/// Connects the names and the references to other sheets and workbooks in the formula to
		/// the objects of <paramref name="workbook"/>.
		/// </summary>
		internal void ReconnectReferences(Workbook workbook)
		{
			this.ReconnectReferences(new FormulaContext(workbook, this));
		}

		/// <summary>
		/// Connects the names and the references to other sheets and workbooks in the formula to
		/// the objects of the context's workbook.
		/// </summary>
		internal void ReconnectReferences(FormulaContext context)
		{
			if (context.Workbook == null)
				return;

			foreach (FormulaToken token in this._postfixTokenList)
			{
				NameXToken nameXToken = token as NameXToken;
				if (nameXToken != null)
				{
					ConnectReferencesVisitor.ConnectNameXToken(context, nameXToken);
					continue;
				}

				NameToken nameToken = token as NameToken;
				if (nameToken != null)
				{
					ConnectReferencesVisitor.ConnectNameToken(context, nameToken);
					continue;
				}

				ReferenceToken referenceToken = token as ReferenceToken;
				if (referenceToken != null && referenceToken.WorksheetReference != null)
					referenceToken.WorksheetReference = referenceToken.WorksheetReference.Connect(context);
			}

			this._isConnected = true;
		}

		/// <summary>
		/// Detaches the names and the references to other sheets from the workbook, keeping what
		/// they name, so the formula can be connected to another workbook.
		/// </summary>
		internal void DisconnectReferences()
		{
			foreach (FormulaToken token in this._postfixTokenList)
			{
				NameToken nameToken = token as NameToken;
				if (nameToken != null && nameToken.NamedReference != null && !(nameToken.NamedReference is NamedReferenceUnconnected))
				{
					NamedReferenceBase connected = nameToken.NamedReference;
					NamedReferenceUnconnected unconnected = new NamedReferenceUnconnected(connected.Name, this.CurrentFormat, connected.Type, false);
					unconnected.ScopeInternal = connected.ScopeInternal;
					nameToken.NamedReference = unconnected;
				}

				ReferenceToken referenceToken = token as ReferenceToken;
				if (referenceToken != null && referenceToken.WorksheetReference != null)
					referenceToken.WorksheetReference = referenceToken.WorksheetReference.Disconnect();
			}

			this._isConnected = false;
		}

		/// <summary>
		/// Moves the ends of the formula's 3-D references off the worksheet removed from <paramref name="worksheetIndex"/>.
		/// </summary>
		internal void OnWorksheetRemoved(Worksheet worksheet, int worksheetIndex)
		{
			foreach (FormulaToken token in this._postfixTokenList)
			{
				ReferenceToken referenceToken = token as ReferenceToken;
				Serialization.WorksheetReferenceMulti multi = referenceToken == null ? null : referenceToken.WorksheetReference as Serialization.WorksheetReferenceMulti;
				if (multi != null)
					referenceToken.WorksheetReference = multi.OnWorksheetRemoved(worksheet, worksheetIndex);
			}
		}

		/// <summary>
		/// Makes sure the references of the formula are connected to its workbook before they are used.
		/// </summary>
		internal void VerifyTokenReferences()
		{
			if (this._isConnected)
				return;

			Workbook workbook = this.Workbook;
			if (workbook != null)
				this.ReconnectReferences(workbook);
		}

		/// <summary>
		/// Connects name tokens to the names of a workbook.
		/// </summary>
		internal static class ConnectReferencesVisitor
		{
			/// <summary>
			/// Replaces an unconnected name with the workbook's name of that name: a name of the
			/// context's worksheet first, then a name of the workbook. Add-in function names come
			/// from the workbook's add-in function reference.
			/// </summary>
			public static void ConnectNameToken(FormulaContext context, NameToken token)
			{
				Workbook workbook = context.Workbook;
				NamedReferenceUnconnected unconnected = token.NamedReference as NamedReferenceUnconnected;

				if (workbook == null || unconnected == null || unconnected.Name == null)
					return;

				if (unconnected.Type == NameType.AddInFunctionName)
				{
					Serialization.WorkbookReferenceBase addIns = workbook.AddInFunctionsWorkbookReference;
					token.NamedReference = addIns.GetNamedReference(unconnected.Name, addIns.WorkbookScope, true);
					return;
				}

				Serialization.CurrentWorkbookReference current = workbook.CurrentWorkbookReference;
				NamedReferenceBase connected = null;

				object scope = unconnected.ScopeInternal ?? context.Worksheet;
				if (scope != null)
					connected = current.GetNamedReference(unconnected.Name, scope, false);

				if (connected == null)
					connected = current.GetNamedReference(unconnected.Name, workbook, false);

				if (connected != null)
					token.NamedReference = connected;
			}

			/// <summary>
			/// Connects the sheet of a name on another sheet or in another workbook, then the name.
			/// </summary>
			public static void ConnectNameXToken(FormulaContext context, NameXToken token)
			{
				if (context.Workbook == null || token.WorksheetReference == null)
					return;

				token.WorksheetReference = token.WorksheetReference.Connect(context);

				NamedReferenceBase named = token.NamedReference;
				if (named == null || named.Name == null || !(named is NamedReferenceUnconnected))
					return;

				NamedReferenceBase connected = token.WorksheetReference.GetNamedReference(named.Name);
				if (connected != null)
					token.NamedReference = connected;
			}
		}

		#endregion // Connecting References

		#region ToString

		/// <summary>
		/// The text of the formula in A1 form, such as =SUM(A1:A3).
		/// </summary>
		public override string ToString()
		{
			return this.ToString(CellReferenceMode.A1, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// The text of the formula in <paramref name="cellReferenceMode"/>, written for the current culture.
		/// </summary>
		public string ToString(CellReferenceMode cellReferenceMode)
		{
			return this.ToString(cellReferenceMode, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// The text of the formula in <paramref name="cellReferenceMode"/>, written for <paramref name="culture"/>.
		/// </summary>
		public string ToString(CellReferenceMode cellReferenceMode, CultureInfo culture)
		{
			Sheet sheet = this.Sheet;
			WorksheetCellAddress owner = this.OwningCellAddress;
			FormulaContext context = sheet == null
				? new FormulaContext(this, cellReferenceMode, culture)
				: new FormulaContext(sheet, owner.RowIndex, owner.ColumnIndex, this.CurrentFormat, this, culture, cellReferenceMode);

			EvaluationResult<string> result = FormulaStringGenerator.Initialize(context).Evaluate();
			return result.Completed ? result.Result : string.Empty;
		}

		#endregion // ToString

		#region Virtual Members

		/// <summary>
		/// Returns a copy of the formula.
		/// </summary>
		internal virtual Formula Clone()
		{
			return new Formula(this, false);
		}

		/// <summary>
		/// The file format whose limits apply to the formula.
		/// </summary>
		internal virtual WorkbookFormat CurrentFormat
		{
			get
			{
				Workbook workbook = this.Workbook;

				if (workbook != null)
					return workbook.CurrentFormat;

				return WorkbookFormat.Excel2007;
			}
		}

		/// <summary>
		/// The formula whose tokens are evaluated for this one; another formula for the cells of an array formula.
		/// </summary>
		internal virtual Formula FormulaOwningTokensToEvaluate
		{
			get { return this; }
		}

		internal virtual bool IsArrayInteriorFormula
		{
			get { return false; }
		}

		internal virtual bool IsDataTableInteriorFormula
		{
			get { return false; }
		}

		/// <summary>
		/// The address of the cell that owns the formula, or an invalid address.
		/// </summary>
		internal virtual WorksheetCellAddress OwningCellAddress
		{
			get { return WorksheetCellAddress.InvalidReference; }
		}

		/// <summary>
		/// The column index of the cell that owns the formula, or -1.
		/// </summary>
		internal virtual short OwningCellColumnIndex
		{
			get { return -1; }
		}

		/// <summary>
		/// The row of the cell that owns the formula, or null.
		/// </summary>
		internal virtual WorksheetRow OwningCellRow
		{
			get { return null; }
		}

		/// <summary>
		/// Puts the formula back into the calculation network of its workbook.
		/// </summary>
		internal virtual void RefreshInCalcNetwork()
		{
		}

		/// <summary>
		/// The sheet the formula is on, or null.
		/// </summary>
		internal virtual Sheet Sheet
		{
			get { return null; }
		}

		/// <summary>
		/// The workbook the formula is in, or null.
		/// </summary>
		internal virtual Workbook Workbook
		{
			get { return null; }
		}

		#endregion // Virtual Members

		#region Properties

		/// <summary>
		/// The <see cref="CellReferenceMode"/> the formula was created with.
		/// </summary>
		internal CellReferenceMode CreationCellReferenceMode
		{
			get { return (CellReferenceMode)this._creationCellReferenceModeEncoded; }
		}

		/// <summary>
		/// Whether the named references and external references of the tokens are connected to the workbook.
		/// </summary>
		internal bool IsConnected
		{
			get { return this._isConnected; }
			set { this._isConnected = value; }
		}

		/// <summary>
		/// Whether the formula was marked in the file as needing a calculation after loading.
		/// </summary>
		internal bool IsDirtyOnLoad
		{
			get { return this._isDirtyOnLoad; }
			set { this._isDirtyOnLoad = value; }
		}

		/// <summary>
		/// Whether the formula calls HYPERLINK.
		/// </summary>
		internal bool HasHyperlink
		{
			get { return _hasHyperlinkLoaded || this.AnyFunction(function => function.Name == "HYPERLINK"); }
			set { _hasHyperlinkLoaded = value; }
		}

		// Flags a loader found in the file (the tokens may not name the function, e.g. add-ins).
		private bool _hasHyperlinkLoaded;
		private bool _mayUseDynamicReferencesLoaded;
		private bool _recalculateAlwaysLoaded;

		/// <summary>
		/// Whether calculating the formula met functions the calculation engine does not support.
		/// </summary>
		internal bool HasMissingFunctions { get; set; }

		/// <summary>
		/// Whether a function of the formula can produce references while calculating, or IF and
		/// CHOOSE jump over arguments whose references are then found only while calculating.
		/// </summary>
		internal bool MayUseDynamicReferences
		{
			get { return _mayUseDynamicReferencesLoaded || this.AnyFunction(function => function.MayUseDynamicReferences || function.IsOptimizableSelector); }
			set { _mayUseDynamicReferencesLoaded = value; }
		}

		/// <summary>
		/// Whether the formula must be calculated on every calculation: it is marked volatile or calls a volatile function.
		/// </summary>
		internal bool RecalculateAlways
		{
			set { _recalculateAlwaysLoaded = value; }
			get
			{
				if (_recalculateAlwaysLoaded)
					return true;

				foreach (FormulaToken token in this._postfixTokenList)
				{
					if (token is AttrVolatileToken || token is AttrSpaceVolitileToken)
						return true;
				}

				return this.AnyFunction(function => function.IsVolatile);
			}
		}

		private bool AnyFunction(Predicate<Function> match)
		{
			foreach (FormulaToken token in this._postfixTokenList)
			{
				IFunctionToken functionToken = token as IFunctionToken;

				if (functionToken != null && functionToken.Function != null && match(functionToken.Function))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Whether the formula only points at another formula: a cell of a shared formula or of a data table.
		/// </summary>
		internal bool IsReferenceFormula
		{
			get
			{
				if (this._postfixTokenList.Length != 1)
					return false;

				return this._postfixTokenList[0] is SpecialFormulaToken;
			}
		}

		/// <summary>
		/// Whether the formula is shared by a range of cells.
		/// </summary>
		internal bool IsSharedFormula
		{
			get { return this._type == FormulaType.SharedFormula; }
		}

		/// <summary>
		/// The tokens in postfix order.
		/// </summary>
		internal FormulaToken[] PostfixTokenList
		{
			get { return this._postfixTokenList; }
			set { this._postfixTokenList = value ?? new FormulaToken[0]; }
		}

		/// <summary>
		/// The kind of formula.
		/// </summary>
		internal FormulaType Type
		{
			get { return this._type; }
		}

		#endregion // Properties
	}
}
