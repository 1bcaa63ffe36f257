/*
 * Holds a formula that computes the value of one target reference and keeps, in one list, the
 * references the calculation engine uses to track what the target depends on. Setting the target
 * clears that list and fills its leading block with static references, found by a token visitor
 * that walks the postfix tokens with a stack of operand indexes. References met while evaluating
 * are added after that block by AddDynamicReference, and each is marked in a bit array.
 * ClearStaleDynamicReferences later drops every dynamic reference that was not marked again since
 * the previous clear, and then resets the marks. Evaluation builds a formula context for the
 * requested target and runs the evaluator. An empty result stack or a thrown exception is turned
 * into a value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Serves the calc engine as the formula of its target. Enumerating it yields every stored
	/// reference, static and dynamic alike, in list order.
	/// </summary>
	internal class SingleTargetFormula : Formula, IExcelCalcFormula, IExcelCalcReferenceCollectionEx, IEnumerable<IExcelCalcReference>
	{
		#region Private Vars

		/// <summary>
		/// Last value assigned through CalculatedValue. For data table interior formulas it is
		/// returned as is instead of being evaluated.
		/// </summary>
		private ExcelCalcValue _calculatedValue;
		/// <summary>
		/// One bit per dynamic reference, indexed by dynamic index. A set bit means the reference
		/// was used since the last clear. It stays null until the first reference is marked used.
		/// </summary>
		private SimpleBitArray _dynamicReferencesAreUsedFlags;
		/// <summary>
		/// Ordered as static references, then split references, then dynamic cell references sorted
		/// by column, row and sheet id, then other dynamic references in arrival order.
		/// </summary>
		private readonly List<IExcelCalcReference> _references;
		/// <summary>
		/// The static count marks the end of the static block, and the split count is the size of
		/// the block right after it. A dynamic index equals the total index minus the static count.
		/// </summary>
		private int _staticReferenceCount, _splitReferenceCount;
		private RefBase _targetReference;

		#endregion //Private Vars

		/// <summary>
		/// Every constructor starts with an empty reference list. The list is filled only once a
		/// target is set.
		/// </summary>
		internal SingleTargetFormula(byte creationCellReferenceModeEncoded, FormulaType type)
			: base(creationCellReferenceModeEncoded, type)
		{
			this._references = new List<IExcelCalcReference>();
		}

		internal SingleTargetFormula(ArrayFormula arrayFormula)
			: base(arrayFormula)
		{
			this._references = new List<IExcelCalcReference>();
		}

		internal SingleTargetFormula(WorksheetDataTable dataTable)
			: base(dataTable)
		{
			this._references = new List<IExcelCalcReference>();
		}

		internal SingleTargetFormula(Formula formula, bool forceCloneTokenArray = false)
			: base(formula, forceCloneTokenArray)
		{
			this._references = new List<IExcelCalcReference>();
		}

		#region Interface Implementation

		#region IExcelCalcFormula interface Implementation

		/// <summary>
		/// Takes the engine from the target's workbook when there is one. Without a workbook the
		/// reference is still recorded, but no engine dependency is registered.
		/// </summary>
		bool IExcelCalcFormula.AddDynamicReference(IExcelCalcReference reference)
		{
			ExcelCalcEngine calcEngine = null;
			Workbook workbook = this.TargetReference.Workbook;
			if (workbook != null)
				calcEngine = workbook.CalcEngine;

			bool hadEffect = this.AddDynamicReference(reference, calcEngine);

			return hadEffect;
		}

		IExcelCalcReference IExcelCalcFormula.BaseReference
		{
			get { return this._targetReference; }
		}

		IExcelCalcReferenceCollection IExcelCalcFormula.DynamicReferences
		{
			// Each call returns a new live view over the list rather than a snapshot, so later
			// adds and removals show through it.
			get { return new DynamicReferenceCollection(this); }
		}

		ExcelCalcValue IExcelCalcFormula.Evaluate(IExcelCalcReference reference)
		{
			return this.EvaluateHelper(this.TargetReference.Workbook, reference, false);
		}

		string IExcelCalcFormula.FormulaString
		{
			get { return this.ToString(); }
		}

		IExcelCalcReferenceCollection IExcelCalcFormula.References
		{
			get { return new StaticReferenceCollection(this); }
		}

		#endregion

		#region IEnumerable<IExcelCalcReference> Implementation

		/// <summary>
		/// Yields the whole list, so static, split and dynamic entries are all included.
		/// </summary>
		IEnumerator<IExcelCalcReference> IEnumerable<IExcelCalcReference>.GetEnumerator()
		{
			return this._references.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this._references.GetEnumerator();
		}

		#endregion

		#endregion

		#region Overrides

		internal override Formula Clone()
		{
			return new SingleTargetFormula(this);
		}

		/// <summary>
		/// Prefers the format of the target's workbook and falls back to the base value when there
		/// is no target or no workbook.
		/// </summary>
		internal override WorkbookFormat CurrentFormat
		{
			get
			{
				if (this._targetReference != null)
				{
					Workbook workbook = this._targetReference.Workbook;

					if (workbook != null)
						return workbook.CurrentFormat;
				}

				return base.CurrentFormat;
			}
		}

		/// <summary>
		/// A cell reference target is checked first, then a temporary cell reference. Any other
		/// target, such as a named reference, gives -1.
		/// </summary>
		internal override Int16 OwningCellColumnIndex
		{
			get
			{
				CellCalcReference calcReference = this._targetReference as CellCalcReference;

				if (calcReference != null)
					return calcReference.ColumnIndex;

				Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference tempReference = this._targetReference as Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference;

				if (tempReference != null)
					return tempReference.ColumnIndex;

				return -1;
			}
		}

		/// <summary>
		/// For a temporary cell reference the row is looked up by index on its worksheet. A
		/// negative row index or a missing worksheet gives null.
		/// </summary>
		internal override WorksheetRow OwningCellRow
		{
			get
			{
				CellCalcReference calcReference = this._targetReference as CellCalcReference;

				if (calcReference != null)
					return calcReference.Row;

				Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference tempReference = this._targetReference as Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference;

				if (tempReference != null && tempReference.RowIndex >= 0)
				{
					Worksheet worksheet = tempReference.Worksheet;

					if (worksheet != null)
						return worksheet.Rows[tempReference.RowIndex];
				}

				return null;
			}
		}

		/// <summary>
		/// Uses the same target precedence as the two properties above. Any other target gives
		/// InvalidReference.
		/// </summary>
		internal override WorksheetCellAddress OwningCellAddress
		{
			get
			{
				CellCalcReference calcReference = this._targetReference as CellCalcReference;

				if (calcReference != null)
					return new WorksheetCellAddress(calcReference.Row.Index, calcReference.ColumnIndex);

				Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference tempReference = this._targetReference as Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference;

				if (tempReference != null)
					return new WorksheetCellAddress(tempReference.RowIndex, tempReference.ColumnIndex);

				return WorksheetCellAddress.InvalidReference;
			}
		}

		internal override void RefreshInCalcNetwork()
		{
			// Re-registers only while the target still holds this very formula and that formula
			// sits in a worksheet row. A formula that has been replaced on its target is not
			// pushed back into the network.
			if (this._targetReference != null && this._targetReference.Formula == this && this.OwningCellRow != null)
				this._targetReference.SetFormula(this, false, true, false);
		}

		internal override Workbook Workbook
		{
			get
			{
				var targetReference = this._targetReference;
				if (targetReference == null)
					return null;
				return targetReference.Workbook;
			}
		}

		internal override Sheet Sheet
		{
			get
			{
				var targetReference = this._targetReference;
				return targetReference != null
					? targetReference.Sheet
					: null;
			}
		}

		#endregion

		#region CalcEngine

		#region Public Methods

		/// <summary>
		/// Returns true only when something new was stored and, given an engine, registered as a
		/// dependency of the target. Rejected, covered or already present references return false,
		/// but a present one still has its used bit set so the next stale clear keeps it.
		/// </summary>
		public bool AddDynamicReference(IExcelCalcReference reference, ExcelCalcEngine calcEngine, bool isSplitReference = false)
		{
			IExcelCalcReference resolvedReference = ExcelCalcEngine.GetResolvedReference(reference);

			// Errors and unconnected names are never stored.
			if (resolvedReference is ExcelReferenceError || resolvedReference is NamedCalcReferenceUnconnected)
				return false;

			// Make sure the resolved reference isn't completely covered by the current references
			int i = 0;

			// Any static reference that contains the new one already covers it, so the static
			// block alone needs no bookkeeping.
			for (; i < this._staticReferenceCount; i++)
				if (this._references[i].IsSubsetReference(resolvedReference))
					return false;

			int splitCount = i + this._splitReferenceCount;

			// A split entry absorbs the reference only if its bit is already set. An unused split
			// entry is skipped unless this call adds a split reference equal to it, in which case
			// it is re-marked as used.
			for (; i < splitCount; i++)
			{
				if (this._references[i].IsSubsetReference(resolvedReference))
				{
					int index = this.GetDynamicIndex(i);

					if (!this._dynamicReferencesAreUsedFlags.Get(index))
					{
						if (!isSplitReference || !this._references[i].Equals(resolvedReference))
							continue;

						this.OnDynamicReferenceUsed(index);
					}

					return false;
				}
			}

			// Insert the resolved reference at the proper location
			CellCalcReference cellReference = resolvedReference as CellCalcReference;

			// A split reference is appended at the end of the split block. After the increment,
			// split count minus one is its dynamic index.
			if (isSplitReference)
			{
				// Special cell reference collection given as a result of a split range selector

				this.InsertReference(reference, this._staticReferenceCount + this._splitReferenceCount);
				this._splitReferenceCount++;
				this.OnDynamicReferenceUsed(this._splitReferenceCount - 1);
			}
			else if (cellReference != null)
			{
				// Cell reference or reference to single cell

				int cellIndex = this.BinarySearchDynamicCells(cellReference);

				// A non-negative result means the same cell is already stored, so it is only
				// marked as used.
				if (0 <= cellIndex)
				{
					this.OnDynamicReferenceUsed(this.GetDynamicIndex(cellIndex));
					return false;
				}

				// The complement of the search result is the insertion point. Example: with
				// dynamic cells in columns 1 and 3, adding column 2 stops the search at the column
				// 3 entry, and inserting there keeps the columns in order 1, 2, 3.
				int insertedIndex = this.InsertReference(cellReference, ~cellIndex);
				this.OnDynamicReferenceUsed(insertedIndex);
			}
			else
			{
				// Other reference

				int totalCount = this._references.Count;
				// Here i starts at the end of the split block and j is the dynamic index of i,
				// which is passed to OnDynamicReferenceUsed.
				for (int j = this.GetDynamicIndex(i); i < totalCount; i++, j++)
				{
					IExcelCalcReference reference2 = this._references[i];

					// Only the non-cell entries are compared with the new reference.
					if (reference2 is CellCalcReference)
						continue;

					if (reference2.Equals(resolvedReference))
					{
						this.OnDynamicReferenceUsed(j);
						return false;
					}
				}

				// The dynamic index is computed before the add, so it equals the old count minus
				// the static count.
				int addedIndex = this.GetDynamicIndex(this._references.Count);

				this._references.Add(resolvedReference);
				this.OnDynamicReferenceUsed(addedIndex);
			}

			// This runs only on the paths that stored a new entry. The early returns above
			// register nothing.
			if (calcEngine != null)
				calcEngine.AddDynamicDependency(resolvedReference, this._targetReference);

			// Made it all the way through, so we had an effect
			return true;
		}

		/// <summary>
		/// Searches only the entries after the split block. CompareCells returns the entry minus
		/// the sought cell, so a negative result moves the search right. Non-cell entries compare
		/// as greater, so they sort after all cells. It returns the index on a match, otherwise the
		/// bitwise complement of the insertion point.
		/// </summary>
		private int BinarySearchDynamicCells(CellCalcReference cellReference)
		{
			int lowerBound = GetTotalIndex(this._splitReferenceCount);
			int upperBound = this._references.Count - 1;

			while (lowerBound <= upperBound)
			{
				// Written this way so that the midpoint cannot overflow when lower and upper
				// bounds are large.
				int testIndex = lowerBound + (upperBound - lowerBound) / 2;
				int comparisonResult = CompareCells(cellReference, _references[testIndex] as CellCalcReference);

				if (comparisonResult == 0)
					return testIndex;

				if (comparisonResult < 0)
					lowerBound = testIndex + 1;
				else
					upperBound = testIndex - 1;
			}

			return ~lowerBound;
		}

		/// <summary>
		/// Removes each dynamic reference whose bit is clear, tells the engine to drop it as a
		/// predecessor of the target, then clears all bits for the next round. The engine is used
		/// for every removal, so it must be non-null whenever something is stale.
		/// </summary>
		public void ClearStaleDynamicReferences(ExcelCalcEngine calcEngine)
		{
			int dynamicCount = this.GetDynamicReferenceCount();

			if (this._dynamicReferencesAreUsedFlags != null && dynamicCount != 0)
			{
				// Walking from the end means a removal never moves an entry that is still to be
				// checked, so the bit indexes stay aligned.
				for (int i = dynamicCount - 1; i >= 0; i--)
				{
					if (!this._dynamicReferencesAreUsedFlags.Get(i))
					{
						// Split entries come first among the dynamic ones, so an index below the
						// split count lies in the split block.
						if (i < this._splitReferenceCount)
							this._splitReferenceCount--;

						int totalIndex = this.GetTotalIndex(i);
						IExcelCalcReference resolvedReference = this._references[totalIndex];

						this._references.RemoveAt(totalIndex);

						calcEngine.RemoveDynamicPredecessor(resolvedReference, this._targetReference);
					}
				}

				this._dynamicReferencesAreUsedFlags.SetAll(false);
			}
		}

		/// <summary>
		/// Orders cells by column, then row index, then sheet id. Example: a test cell at column 3
		/// against a sought cell at column 5 gives -2, so the test cell sorts first.
		/// </summary>
		private static int CompareCells(CellCalcReference cellReference, CellCalcReference testValue)
		{
			// We need to make an exact reference match, not just overlapping as in IsSubsetOf
			if (cellReference == testValue)
				return 0;

			// If the test value is null (not of CellCalcReference type), make it "less than" the cell being compared
			if (testValue == null)
				return 1;

			int result = testValue.ColumnIndex - cellReference.ColumnIndex;
			if (result != 0)
				return result;
			result = testValue.Row.Index - cellReference.Row.Index;
			if (result != 0)
				return result;

			return testValue.Worksheet.SheetId - cellReference.Worksheet.SheetId;
		}

		/// <summary>
		/// Grows to at least the requested index plus one, doubling when that is larger. Example:
		/// length 32 and index 32 gives 64, while length 4 and index 20 gives 21.
		/// </summary>
		private void EnsureDynamicReferencesSize(int dynamicIndex)
		{
			if (this._dynamicReferencesAreUsedFlags == null)
				this._dynamicReferencesAreUsedFlags = new SimpleBitArray(dynamicIndex + 1);
			else if (this._dynamicReferencesAreUsedFlags.Length <= dynamicIndex)
				this._dynamicReferencesAreUsedFlags.Length = Math.Max(dynamicIndex + 1, this._dynamicReferencesAreUsedFlags.Length * 2);
		}

		public ExcelCalcValue Evaluate(Workbook workbook)
		{
			// For a named target the method returns null instead of a value.
			if (this._targetReference.IsNamedReference)
			{
				// Return null since otherwise the caller will not realize
				// that it didn't get a value and some of the initial conditions
				// are wiped out
				return null;
			}

			return this.EvaluateHelper(workbook, this._targetReference, false);
		}

		/// <summary>
		/// Evaluates this formula's tokens on behalf of ultimateTargetReference, which may differ
		/// from the stored target. In that case relative addresses are resolved at that cell
		/// through a context built for it.
		/// </summary>
		public ExcelCalcValue EvaluateHelper(Workbook workbook, IExcelCalcReference ultimateTargetReference, bool isInOptimizableSelector)
		{
			// Data table interior formulas are not evaluated here. The value set on them is
			// returned instead.
			if (this.IsDataTableInteriorFormula)
				return this._calculatedValue;

			// A target that is caught in a circularity made only of named references yields a
			// #NAME error.
			if (this.TargetReference.IsInNamedReferenceOnlyCircularity)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Name));
			}
			try
			{
				ExcelCalcNumberStack calcStack = new ExcelCalcNumberStack(ultimateTargetReference, this) { IsInOptimizableSelector = isInOptimizableSelector };

				FormulaContext context;
				// For its own target the workbook-level context is used. For another cell or
				// temporary cell, the context is positioned at that cell. Any other reference
				// falls back to the workbook context.
				if (this._targetReference == ultimateTargetReference)
					context = new FormulaContext(workbook, this.FormulaOwningTokensToEvaluate);
				else
				{
					CellCalcReference cellReference = ultimateTargetReference as CellCalcReference;
					if (cellReference != null)
						context = new FormulaContext(workbook, cellReference.Worksheet, cellReference.Row, cellReference.ColumnIndex, this.FormulaOwningTokensToEvaluate);
					else
					{
						var tempReference = ultimateTargetReference as Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference;
						if (tempReference != null)
						{
							context = new FormulaContext(tempReference.Sheet,
								tempReference.RowIndex,
								tempReference.ColumnIndex,
								workbook.CurrentFormat,
								this.FormulaOwningTokensToEvaluate,
								workbook.CultureResolved,
								workbook.CellReferenceMode);
						}
						else
							context = new FormulaContext(workbook, this.FormulaOwningTokensToEvaluate);
					}
				}

				FormulaEvaluator formulaEvaluator = FormulaEvaluator.Initialize(context, this.TargetReference, calcStack);
				formulaEvaluator.VisitAll();

				// An evaluation that leaves nothing on the stack is reported as a #VALUE error.
				if (calcStack.Count() == 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				ExcelCalcValue result = calcStack.Pop();

				// An error exception left on the stack is unwrapped into a plain error value with
				// the same code.
				if (result.Value is UltraCalcErrorException)
					result = new ExcelCalcValue(new ExcelCalcErrorValue(((UltraCalcErrorException)result.Value).Value.Code));

				return result;
			}
			catch (Exception ex)
			{
				// Any exception during evaluation is returned wrapped in a value rather than
				// thrown to the engine.
				return new ExcelCalcValue(ex);
			}
		}

		public int GetDynamicReferenceCount()
		{
			// Counts split and dynamic entries together, since both come after the static block.
			return this._references.Count - this._staticReferenceCount;
		}

		private int GetDynamicIndex(int totalIndex)
		{
			return totalIndex - this._staticReferenceCount;
		}

		private int GetTotalIndex(int dynamicReferenceIndex)
		{
			return dynamicReferenceIndex + this._staticReferenceCount;
		}

		/// <summary>
		/// Reconnects references for the workbook, then runs the static reference finder, which
		/// appends the static references it finds to the list.
		/// </summary>
		internal void InitializeLoadedFormula(Workbook workbook)
		{
			this.ReconnectReferences(workbook);

			FormulaContext context = new FormulaContext(workbook, this);
			StaticReferenceFinder refFinder = StaticReferenceFinder.Initialize(context, this);
			refFinder.VisitAll();
		}

		/// <summary>
		/// Inserts at a total index and returns the matching dynamic index. When bits exist they
		/// are shifted so that each existing reference keeps its own used flag, and the new slot
		/// starts clear.
		/// </summary>
		private int InsertReference(IExcelCalcReference resolvedReference, int referenceIndex)
		{
			int dynamicIndex = this.GetDynamicIndex(referenceIndex);

			if (this._dynamicReferencesAreUsedFlags != null)
			{
				int dynamicReferenceCount = this.GetDynamicReferenceCount();
				// Makes the array at least one bit longer than the current dynamic count, so that
				// the bit pushed off the end by the shift has room.
				this.EnsureDynamicReferencesSize(dynamicReferenceCount);
				this._dynamicReferencesAreUsedFlags.ShiftAt(dynamicIndex);
			}


			this._references.Insert(referenceIndex, resolvedReference);

			return dynamicIndex;
		}

		/// <summary>
		/// Creates or grows the bit array before setting the bit, because the indexer throws for
		/// indexes at or past Length.
		/// </summary>
		private void OnDynamicReferenceUsed(int dynamicIndex)
		{
			this.EnsureDynamicReferencesSize(dynamicIndex);
			this._dynamicReferencesAreUsedFlags.Set(dynamicIndex, true);
		}

		/// <summary>
		/// Replacing the target resets the reference list. Every reference found afterwards becomes
		/// static, and the dynamic part starts empty with all bits cleared.
		/// </summary>
		public void SetTargetReference(RefBase targetReference, Workbook workbook, bool isShiftingCells = false)
		{
			if (this._targetReference == targetReference)
				return;

			var oldTargetReference = this._targetReference;
			this._targetReference = targetReference;

			if (oldTargetReference != null)
			{
				// A shared formula leaves its references alone. The worksheet is told about the
				// removal only when the target is cleared and cells are not being shifted.
				if (this.IsSharedFormula)
				{
					if (targetReference == null && oldTargetReference.Worksheet != null && !isShiftingCells)
						oldTargetReference.Worksheet.OnSharedFormulaRemoved(this, true);
				}
				else
				{
					this.DisconnectReferences();
				}
			}

			this._references.Clear();
			this._splitReferenceCount = 0;

			if (this._dynamicReferencesAreUsedFlags != null)
				this._dynamicReferencesAreUsedFlags.SetAll(false);

			#region Set the reference count
			if (this._targetReference != null)
			{
				// Reconnects to the new target's workbook only when the formula is not already
				// connected.
				if (!this.IsConnected)
					this.ReconnectReferences(new FormulaContext(this._targetReference.Workbook, this));

				// Reference formulas get no static scan, which leaves the static count at zero.
				if (!this.FormulaOwningTokensToEvaluate.IsReferenceFormula)
				{
					FormulaContext context = new FormulaContext(workbook, this.FormulaOwningTokensToEvaluate);

					StaticReferenceFinder refFinder = StaticReferenceFinder.Initialize(context, this);

					refFinder.VisitAll();
				}
			}


			// Whatever the finder added counts as static. With no target this is zero, because the
			// list was just cleared.
			this._staticReferenceCount = this._references.Count;
			#endregion
		}
		#endregion
		#endregion
		#region Properties

		#region Public Properties

		public ExcelCalcValue CalculatedValue
		{
			get
			{
				return this._calculatedValue;
			}
			set
			{
				// The ignore flag is consumed by one assignment. If a value is already stored and
				// the target is not dirty, that assignment is dropped. Otherwise the new value is
				// stored.
				if (this._targetReference != null && this._targetReference.IgnoreNextCalculatedValue)
				{
					// Don't null the calculated value if this formula hasn't been replaced which can
					// happen if the formula is dirtied and then recalculated.
					//
					this._targetReference.IgnoreNextCalculatedValue = false;
					if (this._calculatedValue != null && !this._targetReference.IsDirty)
						return;
				}

				this._calculatedValue = value;
			}
		}

		public bool HasAlwaysDirty
		{
			get
			{
				return this.RecalculateAlways;
			}
		}

		public virtual bool IsTargetThePrimaryOwnerOfValue
		{
			get
			{
				return true;
			}
		}

		public RefBase TargetReference
		{ get { return this._targetReference; } }

		#endregion

		#endregion

		/// <summary>
		/// Bit set stored in 32-bit words, least significant bit first. Bit n lives in word n / 32
		/// at position n % 32, so bit 40 is bit 8 of word 1.
		/// </summary>
		private class SimpleBitArray
		{
			private int _count;
			private int[] _values;

			public SimpleBitArray(int length, bool defaultValue = false)
			{
				this._count = length;
				this._values = new int[GetArrayLengthFromBitLength(length)];
				// Fills whole words, so the bits past Length in the last word get the same value.
				this.SetAll(defaultValue);
			}

			public void SetAll(bool value)
			{
				// -1 has every bit set in two's complement, so true fills a word with ones.
				int newValue = value ? -1 : 0;

				for (int i = 0; i < this._values.Length; i++)
					this._values[i] = newValue;
			}

			public int Length
			{
				get { return this._count; }
				// Only ever grows the word array. Shrinking changes Length but keeps the words,
				// and new words start at zero.
				set
				{
					if (value < 0)
						throw new ArgumentOutOfRangeException();

					this._count = value;
					int newArrayLength = GetArrayLengthFromBitLength(this._count);

					if (this._values.Length < newArrayLength)
					{
						int[] newArray = this._values;
						this._values = new int[newArrayLength];

						for (int i = 0; i < newArray.Length; i++)
							this._values[i] = newArray[i];
					}
				}
			}

			public bool this[int index]
			{
				get
				{
					if (index < 0 || this._count <= index)
						throw new IndexOutOfRangeException();

					// Example: index 37 gives mask 1 << 5 in word 1.
					int bitIndex = 1 << (index % 32);
					return (this._values[index / 32] & bitIndex) != 0;
				}
				set
				{
					if (index < 0 || this._count <= index)
						throw new IndexOutOfRangeException();

					int bitIndex = 1 << (index % 32);

					if (value)
						this._values[index / 32] |= bitIndex;
					else
						this._values[index / 32] &= ~bitIndex;
				}
			}

			public bool Get(int index)
			{
				return this[index];
			}

			public void Set(int index, bool value)
			{
				this[index] = value;
			}

			private static int GetArrayLengthFromBitLength(int bitLen)
			{
				// Rounds up to whole words. 0 bits need no words, 1 to 32 bits need one word, and
				// 33 need two.
				return bitLen == 0 ? 0 : ((bitLen - 1) / 32) + 1;
			}

			/// <summary>
			/// Opens a clear bit at index by moving that bit and every higher bit up one place,
			/// carrying each word's top bit into bit 0 of the next word. The topmost bit of the
			/// last word is lost. Example: with shift 5, bits 0 to 4 stay put, old bits 5 to 30
			/// move to 6 to 31, bit 5 becomes 0, and old bit 31 becomes bit 0 of the next word.
			/// </summary>
			public void ShiftAt(int index)
			{
				// This is the word that holds index, i.e. index / 32.
				var lookAtIndex = GetArrayLengthFromBitLength(index + 1) - 1;
				var shift = index % 32;

				int oldValue = 0;

				for (int i = lookAtIndex; i < this._values.Length; i++)
				{
					// Need to use the value before we started modifying it for the next step.
					int oldValue2 = this._values[i];

					int firstPart = shift == 0 ? 0 : Utilities.GetBits(oldValue2, 0, shift - 1);
					// With shift 31 nothing above the split stays in the word, and the old top bit
					// leaves only through the carry.
					int secondPart = shift == 31 ? 0 : Utilities.GetBits(oldValue2, shift, 30) << (shift + 1);

					// This variable stores the last bit in the previous value to be shifted in.
					this._values[i] = firstPart | secondPart | oldValue;
					// Masks after the arithmetic shift so that a negative word carries exactly one
					// bit.
					oldValue = oldValue2 >> 31 & 1;

					// Only do the first iteration with the shift. After that, we need to be shifting
					// everything, or else we will shift the first part as well.
					shift = 0;
				}
			}
		}

		/// <summary>
		/// Live view of the entries after the static block, split ones included. Two views are
		/// equal when they share an owner.
		/// </summary>
		private class DynamicReferenceCollection : IExcelCalcReferenceCollection
		{
			private readonly SingleTargetFormula _owner;

			public DynamicReferenceCollection(SingleTargetFormula owner)
			{
				this._owner = owner;
			}

			System.Collections.IEnumerator IEnumerable.GetEnumerator()
			{
				for (int i = this._owner._staticReferenceCount; i < this._owner._references.Count; i++)
					yield return this._owner._references[i];
			}

			public override bool Equals(object obj)
			{
				DynamicReferenceCollection testCollection = obj as DynamicReferenceCollection;

				if (testCollection == null)
					return false;

				return this._owner == testCollection._owner;
			}

			public override int GetHashCode()
			{
				// The static view hashes the same way, which is consistent with Equals because the
				// two types never compare equal.
				return this._owner.GetHashCode() + 1;
			}
		}

		/// <summary>
		/// Live view of the static block only, read at enumeration time.
		/// </summary>
		private class StaticReferenceCollection : IExcelCalcReferenceCollection
		{
			private readonly SingleTargetFormula _owner;

			public StaticReferenceCollection(SingleTargetFormula owner)
			{
				this._owner = owner;
			}

			System.Collections.IEnumerator IEnumerable.GetEnumerator()
			{
				for (int i = 0; i < this._owner._staticReferenceCount; i++)
					yield return this._owner._references[i];
			}

			public override bool Equals(object obj)
			{
				StaticReferenceCollection testCollection = obj as StaticReferenceCollection;

				if (testCollection == null)
					return false;

				return this._owner == testCollection._owner;
			}

			public override int GetHashCode()
			{
				return this._owner.GetHashCode() + 1;
			}
		}

		/// <summary>
		/// Walks postfix tokens with a stack of operand token indexes. Each function pops its
		/// arguments and records those it will dereference, together with the expected class. After
		/// the walk, the recorded reference tokens become static references of the formula.
		/// </summary>
		private sealed class StaticReferenceFinder : FormulaTokenVisitor
		{
			// Singleton object.
			[ThreadStatic]
			private static StaticReferenceFinder _instance;

			private SingleTargetFormula _formula;
			private UltraCalcFunctionFactory _functionFactory;
			/// <summary>
			/// Each entry is the token index of a pending operand, either a reference or constant
			/// token or the result of an earlier function.
			/// </summary>
			private readonly Stack<int> _operandIndexStack;
			private FormulaToken[] _postfixTokenList;
			/// <summary>
			/// Maps a reference token index to the class its consumer expects. A token is recorded
			/// at most once per walk.
			/// </summary>
			private readonly Dictionary<int, TokenClass> _staticTokenReferenceIndexesAndClasses;

			private StaticReferenceFinder()
				: base()
			{
				this._operandIndexStack = new Stack<int>();
				this._staticTokenReferenceIndexesAndClasses = new Dictionary<int, TokenClass>();
			}

			public override void Reset()
			{
				this._staticTokenReferenceIndexesAndClasses.Clear();
				this._functionFactory = null;
				this._postfixTokenList = null;
				this._formula = null;

				base.Reset();
			}

			protected override void OnVisitAllCompleted()
			{
				// The result class depends on the target for normal formulas and is always Array
				// for array formulas. It is used for the operand left over at the end, which is
				// the formula's result.
				TokenClass resultClass = this.Context.Formula.Type == FormulaType.ArrayFormula ? TokenClass.Array : CalcUtilities.GetExpectedFormulaResultTokenClass(this._formula.TargetReference);
				if (this._operandIndexStack.Count > 0)
				{
					int tokenIndex = this._operandIndexStack.Pop();
					this.OnOperandAccessedStatically(tokenIndex, true, resultClass);
				}

				// A range in an array position is used whole, as the evaluator uses it.
				HashSet<int> tokensInArrayPosition = new HashSet<int>();
				// Only the set of tokens in array position is used here. The class dictionary
				// passed in is thrown away.
				FormulaEvaluator.FindExpectedOperandClasses(this._postfixTokenList, resultClass, new Dictionary<int, TokenClass>(), tokensInArrayPosition);

				for (int tokenIndex = 0; tokenIndex < this._postfixTokenList.Length; tokenIndex++)
				{
					TokenClass expectedParameterClass;

					if (this._staticTokenReferenceIndexesAndClasses.TryGetValue(tokenIndex, out expectedParameterClass))
					{
						// A range that is expected as a value but sits in array position is kept
						// whole instead of being narrowed to one cell.
						if (expectedParameterClass == TokenClass.Value && tokensInArrayPosition.Contains(tokenIndex))
							expectedParameterClass = TokenClass.Array;

						this.AddStaticReference(tokenIndex, expectedParameterClass);
					}
				}

				base.OnVisitAllCompleted();
			}

			/// <summary>
			/// The CHOOSE index operand is recorded as a value. The CHOOSE function's index is then
			/// pushed as the result, and the visit moves to that token.
			/// </summary>
			public override void VisitAttrChooseToken(AttrChooseToken token)
			{
				int operandTokenIndex = this._operandIndexStack.Pop();
				this.OnOperandAccessedStatically(operandTokenIndex, true, TokenClass.Value);

				this._operandIndexStack.Push((int)token.ChooseFunctionIndex);
				this.CurrentTokenIndex = token.ChooseFunctionIndex;
			}

			/// <summary>
			/// Same handling as CHOOSE: the condition is recorded as a value, and the IF function
			/// token's index stands for the result.
			/// </summary>
			public override void VisitAttrIfToken(AttrIfToken token)
			{
				int operandTokenIndex = this._operandIndexStack.Pop();
				this.OnOperandAccessedStatically(operandTokenIndex, true, TokenClass.Value);

				this._operandIndexStack.Push((int)token.IfFunctionIndex);
				this.CurrentTokenIndex = token.IfFunctionIndex;
			}

			/// <summary>
			/// Skip tokens neither consume nor produce operands, so the stack is left untouched.
			/// </summary>
			public override void VisitAttrSkipToken(AttrSkipToken token) { }

			/// <summary>
			/// A binary operator is treated as a two-argument function.
			/// </summary>
			public override void VisitBinaryOperatorToken(BinaryOperatorToken token)
			{
				FormulaToken formulaToken = token;
				this.ProcessFunction(formulaToken.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory), 2);
			}

			public override void VisitFunctionOperator(FunctionOperator token)
			{
				FormulaToken formulaToken = token;
				this.ProcessFunction(formulaToken.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory), token.ArgumentCount);
			}

			public override void VisitFunctionToken(IFunctionToken token)
			{
				FormulaToken formulaToken = token.FormulaToken;
				this.ProcessFunction(formulaToken.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory), token.ArgumentCount);
			}

			public override void VisitFunctionVOperator(FunctionVOperator token)
			{
				FormulaToken formulaToken = token;
				this.ProcessFunction(formulaToken.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory), token.ArgumentCount);
			}

			public override void VisitNameToken(NameToken token)
			{
				// Add-in function names are not passed on to the base visit.
				if (token.NamedReference.Type == NameType.AddInFunctionName)
					return;

				base.VisitNameToken(token);
			}

			public override void VisitOperandToken(OperandToken token)
			{
				// add the current token index to the stack so that when parameter's check works for 
				// static reference count (i.e. ExcelCell.Formula = "=A1", at the end of the visit the
				// static reference count will be 1
				this._operandIndexStack.Push((int)this.CurrentTokenIndex);
			}

			public override void VisitUnaryOperatorToken(UnaryOperatorToken token)
			{
				FormulaToken formulaToken = token;
				this.ProcessFunction(formulaToken.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory), 1);
			}

			/// <summary>
			/// Adds the reference of one token unless an existing entry already contains it.
			/// </summary>
			private void AddStaticReference(int index, TokenClass expectedParameterClass)
			{
				ReferenceToken referenceToken = (ReferenceToken)this._postfixTokenList[index];
				IExcelCalcReference calcRef = referenceToken.GetCalcValue(this.Context) as IExcelCalcReference;

				if (calcRef == null)
					return;

				// In an array formula, a multi-cell region that is expected as a value is not
				// added at all. A single-cell region, or a region list holding exactly one single
				// cell, still is.
				if (this.Context.Formula.Type == FormulaType.ArrayFormula && expectedParameterClass == TokenClass.Value)
				{
					object internalContext = ExcelCalcEngine.GetInternalContext(calcRef);
					WorksheetRegion region = internalContext as WorksheetRegion;

					if (region != null && region.IsSingleCell == false)
						return;

					List<WorksheetRegion> regionList = internalContext as List<WorksheetRegion>;

					if (regionList != null && (regionList.Count != 1 || regionList[0].IsSingleCell == false))
						return;
				}
				else if (expectedParameterClass == TokenClass.Value)
				{
					// Applies implicit intersection for a region on the owning cell's sheet that
					// does not contain that cell. Example: an owner at C5 reading A1:A10 adds A5,
					// and reading A1:D1 adds C1. If neither the row nor the column lines up, the
					// whole region is kept.
					if (this.Context.OwningCellAddress.IsValid)
					{
						object internalContext = ExcelCalcEngine.GetInternalContext(calcRef);
						WorksheetRegion region = internalContext as WorksheetRegion;
						if (region != null && region.Worksheet == this.Context.Worksheet)
						{
							int rowIndex = this.Context.OwningCellAddress.RowIndex;
							short columnIndex = this.Context.OwningCellAddress.ColumnIndex;

							if (!region.IntersectsWith(rowIndex, columnIndex, rowIndex, columnIndex))
							{
								if (region.FirstRow <= rowIndex && region.LastRow >= rowIndex)
								{
									calcRef = region.Worksheet.Rows[rowIndex].GetCellCalcReference((Int16)region.FirstColumn);
								}
								else if (region.FirstColumn <= columnIndex && region.LastColumn >= columnIndex)
								{
									calcRef = region.Worksheet.Rows[region.FirstRow].GetCellCalcReference(columnIndex);
								}
							}
						}
					}
				}

				// Deduplicates by containment against every reference stored so far, static or
				// not.
				for (int i = 0; i < this._formula._references.Count; i++)
				{
					IExcelCalcReference testReference = this._formula._references[i];

					if (testReference.ContainsReference(calcRef))
						return;
				}
				this._formula._references.Add(calcRef);
			}

			/// <summary>
			/// Reuses the thread's cached instance unless its Context is set, which means it is in
			/// use. In that case a fresh finder is made, so that nested scans do not share state.
			/// </summary>
			public static StaticReferenceFinder Initialize(FormulaContext context, SingleTargetFormula formula)
			{
				if (_instance == null)
					_instance = new StaticReferenceFinder();

				StaticReferenceFinder refFinder = _instance;

				if (refFinder.Context != null)
					refFinder = new StaticReferenceFinder();

				refFinder.Context = context;

				refFinder._formula = formula;
				refFinder._functionFactory = context.Workbook.CalcEngine.FunctionFactory;
				refFinder._postfixTokenList = context.Formula.PostfixTokenList;
				refFinder._staticTokenReferenceIndexesAndClasses.Clear();


				// Token references are verified before the walk starts.
				refFinder.Context.Formula.VerifyTokenReferences();


				return refFinder;
			}

			/// <summary>
			/// Records a token only if it will be dereferenced and is a reference token. It also
			/// skips relative references when the target is named, and add-in function names.
			/// </summary>
			private void OnOperandAccessedStatically(int tokenIndex, bool willParameterBeDereferenced, TokenClass expectedParameterClass)
			{
				if (!willParameterBeDereferenced)
					return;

				ReferenceToken token = this._postfixTokenList[tokenIndex] as ReferenceToken;

				if (token == null)
					return;

				if (this._formula.TargetReference.IsNamedReference && token.HasRelativeAddresses)
					return;

				NameToken nameToken = token as NameToken;
				if (nameToken != null && nameToken.NamedReference.Type == NameType.AddInFunctionName)
					return;

				this._staticTokenReferenceIndexesAndClasses.Add(tokenIndex, expectedParameterClass);
			}

			/// <summary>
			/// Pops one operand index per argument and pushes this function's own index as its
			/// result, so the stack depth tracks the evaluation.
			/// </summary>
			private void ProcessFunction(ExcelCalcFunction function, int argumentCount)
			{
				if (function == null)
				{
					// The function can be null when the formula has functions that are not supported.
					//
					Context.Formula.HasMissingFunctions = true;

					// For an unknown function the arguments are popped without recording anything,
					// so none of them becomes a static reference.
					for (int i = argumentCount - 1; i >= 0; i--)
					{
						this._operandIndexStack.Pop();
					}
				}
				else
				{
					// Arguments come off the stack last first, so i counts down and matches each
					// argument's position for the parameter queries.
					for (int i = argumentCount - 1; i >= 0; i--)
					{
						int tokenIndex = this._operandIndexStack.Pop();
						this.OnOperandAccessedStatically(tokenIndex, function.WillParameterBeDereferenced(i), function.GetExpectedParameterClass(i));
					}
				}

				// add the current token index so that when parameter's check works for 
				// static reference count (i.e. ExcelCell.Formula = "=A1", at the end of the visit the
				// static reference count will be 1
				this._operandIndexStack.Push((int)this.CurrentTokenIndex);
			}
		}
	}
}
