/*
 * Base for the calculation references that the engine links into its dependency network. Each
 * instance packs its network state into one byte: a sort state plus six boolean flags. It also
 * keeps previous and next links into the network's ordered list and a successor list created on
 * first use. Most location and formula members default to none, so subclasses override only what
 * they hold. GetValue may let the engine substitute a data-table input cell, may register the
 * reference as dynamic with the formula owner, and stamps the result with the context. SetFormula
 * unlinks the old formula, links the new one and, in automatic mode, evaluates it at once.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
    /// <summary>
    /// Abstract base class for calculation references
    /// </summary>
    internal abstract class RefBase : IExcelCalcReference
    {
        /// <summary>
        /// Bits 0–1 hold the NodeState used while sorting the network. Each other bit is one
        /// boolean flag, so all eight bits of the byte are in use.
        /// </summary>
        [Flags]
        private enum InternalFlags : byte
        {
            NodeStateMask                           = 0x03,
            HasNewFormulaToBeCalculated             = 0x04,
            IsDirty                                 = 0x08,
            IsInCalcNetwork                         = 0x10,
            IsInCircularity                         = 0x20,
            IsInNamedReferenceOnlyCircularity       = 0x40,
            IgnoreNextCalculatedValue               = 0x80,
        }

        #region Constants

        /// <summary>
        /// Shared empty result that GetSuccessors returns when no successor list was ever created.
        /// </summary>
        public static readonly RefBase[] EmptyArray = new RefBase[0];

        #endregion Constants

        #region Member Variables

        /// <summary>
        /// Plain storage for the network's finish time. ResetCalcNetworkInfo leaves it unchanged.
        /// </summary>
        private int _calcNetworkFinishTime;
        private RefBase.InternalFlags _flags;
        /// <summary>
        /// These two fields form a doubly linked list of network references, and
        /// ResetCalcNetworkInfo clears both.
        /// </summary>
        private RefBase _nextReferenceInCalcNetwork;
        private RefBase                 _previousReferenceInCalcNetwork;
        /// <summary>
        /// Created on the first AddSuccessor call, so both null and empty mean there are no
        /// successors.
        /// </summary>
        private List<RefBase>                _successors;
        /// <summary>
        /// A public struct field, so callers can pass it by ref to
        /// CalculationContext.GetFormulaOwner. DynamicReference copies it when it wraps a
        /// reference.
        /// </summary>
        public CalculationContext CalculationContext;

        #endregion Member Variables

        #region Constructor

        protected RefBase()
			: base()
		{
        }

		#endregion // Constructor

		#region Base Class Overrides

		#region AbsoluteName

		public string AbsoluteName
        {
            // Puts two slashes in front of the subclass's ElementName. NormalizedAbsoluteName and
            // ToString both build on this string.
            get { return "//" + this.ElementName; }
        }

        #endregion // AbsoluteName

        #region Formula

        /// <summary>
        /// Null here. Only subclasses that store a formula return one. SetFormula compares against
        /// this value to skip reassigning the same instance.
        /// </summary>
        public virtual SingleTargetFormula Formula
        {
            get { return null; }
        }

        #endregion Formula

        #region CalcNetworkFinishTime

        public int CalcNetworkFinishTime { get { return _calcNetworkFinishTime; } set { _calcNetworkFinishTime = value; } }

        #endregion CalcNetworkFinishTime

        #region CalcNetworkSortState

        public NodeState CalcNetworkSortState
        {
            get
            {
                // Masks off the six flag bits, leaving only the two sort-state bits.
                return (NodeState)(_flags & InternalFlags.NodeStateMask);
            }
            set
            {
                // Clears bits 0–1 and then ORs in the new state, so the value must fit in those
                // two bits, or it would also set flag bits. Example: flags 0x0D (IsDirty,
                // HasNewFormulaToBeCalculated, state 1) set to state 2 gives 0x0D & ~0x03 = 0x0C,
                // then 0x0C | 0x02 = 0x0E.
                _flags &= ~InternalFlags.NodeStateMask;
                _flags |= (InternalFlags)value;
            }
        }

        #endregion CalcNetworkSortState

        #region CanOwnFormula

        /// <summary>
        /// False by default, which makes SetFormula return without doing anything for this
        /// reference.
        /// </summary>
        public virtual bool CanOwnFormula
        {
            get
            {
                return false;
            }
        }

        #endregion CanOwnFormula

        #region Context

        public virtual object Context
        {
            get { return null; }
        }

        #endregion Context

        #region HasNewFormulaToBeCalculated

        public bool HasNewFormulaToBeCalculated
        {
            get { return this.GetFlag(InternalFlags.HasNewFormulaToBeCalculated); }
            set { this.SetFlag(InternalFlags.HasNewFormulaToBeCalculated, value); }
        }

        #endregion HasNewFormulaToBeCalculated

        #region HasSuccessors

        /// <summary>
        /// False both when the list was never created and after RemoveSuccessor or
        /// ResetCalcNetworkInfo has emptied it.
        /// </summary>
        public bool HasSuccessors { get { return _successors != null && _successors.Count != 0; } }

        #endregion HasSuccessors

        #region IgnoreNextCalculatedValue

        public bool IgnoreNextCalculatedValue
        {
            get { return this.GetFlag(InternalFlags.IgnoreNextCalculatedValue); }
            set { this.SetFlag(InternalFlags.IgnoreNextCalculatedValue, value); }
        }

        #endregion IgnoreNextCalculatedValue

        #region IsDirty

        public bool IsDirty
        {
            get { return this.GetFlag(InternalFlags.IsDirty); }
            set { this.SetFlag(InternalFlags.IsDirty, value); }
        }

        #endregion IsDirty

        #region IsEnumerable

        /// <summary>
        /// False by default; DynamicReference forwards its base's answer.
        /// </summary>
        public virtual bool IsEnumerable { get { return false; } }

        #endregion IsEnumerable

        #region IsInCalcNetwork

        public bool IsInCalcNetwork
        {
            get { return this.GetFlag(InternalFlags.IsInCalcNetwork); }
            set { this.SetFlag(InternalFlags.IsInCalcNetwork, value); }
        }

        #endregion IsInCalcNetwork

        #region IsInCircularity

        public bool IsInCircularity
        {
            get { return this.GetFlag(InternalFlags.IsInCircularity); }
            set { this.SetFlag(InternalFlags.IsInCircularity, value); }
        }

        #endregion IsInCircularity

        #region IsNamedReference

        public virtual bool IsNamedReference { get { return false; } }

        #endregion IsNamedReference

        #region IsInNamedReferenceOnlyCircularity

        public bool IsInNamedReferenceOnlyCircularity
        {
            get { return this.GetFlag(InternalFlags.IsInNamedReferenceOnlyCircularity); }
            set { this.SetFlag(InternalFlags.IsInNamedReferenceOnlyCircularity, value); }
        }

        #endregion IsInNamedReferenceOnlyCircularity

        #region NextReferenceInCalcNetwork

        public RefBase NextReferenceInCalcNetwork { get { return _nextReferenceInCalcNetwork; } set { _nextReferenceInCalcNetwork = value; } }

        #endregion NextReferenceInCalcNetwork

        #region NormalizedAbsoluteName

        public string NormalizedAbsoluteName
        {
            // ToLower uses the current culture's rules, so names that differ only in letter case
            // give the same value.
            get { return this.AbsoluteName.ToLower(); }
        }

        #endregion // NormalizedAbsoluteName

        #region Predecessors

        /// <summary>
        /// Never returns null. A null References becomes the shared empty collection, so the engine
        /// can enumerate predecessors directly.
        /// </summary>
        public virtual IExcelCalcReferenceCollectionEx Predecessors
        {
            get
            {
                IExcelCalcReferenceCollectionEx references = this.References;

                return references ?? EmptyReferencesCollection.Instance;
            }
        }

        #endregion // Predecessors

        #region PreviousReferenceInCalcNetwork

        public RefBase PreviousReferenceInCalcNetwork { get { return _previousReferenceInCalcNetwork; } set { _previousReferenceInCalcNetwork = value; } }

        #endregion PreviousReferenceInCalcNetwork

        #region References

        /// <summary>
        /// Null by default. Predecessors turns null into the empty collection, but the explicit
        /// interface member passes it on unchanged.
        /// </summary>
        public virtual IExcelCalcReferenceCollectionEx References
        {
            get { return null; }
        }

        #endregion References

        #region ResolvedReference

        /// <summary>
        /// A plain reference resolves to itself. DynamicReference returns the reference it wraps.
        /// </summary>
        public virtual RefBase ResolvedReference
        {
            get { return this; }
        }

        #endregion ResolvedReference

        #region RowIndex

        public virtual int RowIndex
        {
            get
            {
                // -1 stands for "no row". Subclasses may override this with their own index.
                WorksheetRow row = this.Row;

                return row == null ? -1 : row.Index;
            }
        }

        #endregion // RowIndex

        #region Sheet

        public virtual Sheet Sheet
        {
            // Defaults to the worksheet found through Row. A reference with no row therefore has
            // no sheet and, through Workbook, no workbook.
            get { return this.Worksheet; }
        }

        #endregion Sheet

        #region ShouldAddFormulaToCalcNetwork

        /// <summary>
        /// TempCellCalcReference returns false, so SetFormula links its formula but never adds it
        /// to the workbook's network.
        /// </summary>
        protected virtual bool ShouldAddFormulaToCalcNetwork
        {
            get { return true; }
        }

        #endregion ShouldAddFormulaToCalcNetwork

        #region Value

        public virtual ExcelCalcValue Value
        {
            get
            {
                // Reading passes false, so it never registers dynamic references; DynamicReference
                // overrides this to pass true.
                return this.GetValue(false);
            }
            set
            {
                // Writes go to SetValue, which does nothing unless a subclass stores values.
                this.SetValue(value);
            }
        }

        #endregion Value

        #region Workbook

        public virtual Workbook Workbook
        {
            get
            {
                Sheet sheet = this.Sheet;

                return sheet == null ? null : sheet.Workbook;
            }
        }

		#endregion // Workbook

        #region Worksheet

        public virtual Worksheet Worksheet
        {
            get
            {
                // A missing row yields a null worksheet, which then makes Sheet and Workbook null
                // by default.
                WorksheetRow row = this.Row;

                return row == null ? null : row.Worksheet;
            }
        }

        #endregion Worksheet

        #region WorksheetReference

        public virtual WorksheetReference WorksheetReference
        {
            get
            {
                Workbook workbook = this.Workbook;
                Sheet    sheet    = this.Sheet;

                // A missing workbook, a missing sheet, or any sheet type other than Worksheet
                // gives null.
                if (workbook == null || sheet == null || sheet.Type != SheetType.Worksheet)
                    return null;

                // Looks up the reference by the worksheet's index within the workbook's own
                // workbook reference.
                return workbook.CurrentWorkbookReference.GetWorksheetReference(((Worksheet)sheet).Index);
            }
        }

		#endregion // WorksheetReference

		#region ColumnIndex

		public abstract short ColumnIndex { get; }

		#endregion // ColumnIndex

		#region ContainsReference

		public abstract bool ContainsReference( IExcelCalcReference inReference );

		#endregion // ContainsReference

		#region ElementName

		public abstract string ElementName { get; }

		#endregion // ElementName

		#region Equals

        /// <summary>
        /// Sealed, so every subclass compares the same way. Objects that are not references are
        /// never equal. Otherwise the other side is first resolved through the engine and then
        /// passed to the subclass helper.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            IExcelCalcReference testRef = obj as IExcelCalcReference;

            if (testRef == null)
                return false;

            return this.EqualsReferenceHelper(ExcelCalcEngine.GetResolvedReference(testRef));
        }

		/// <summary>
		/// Must be implemented by non-abstract derived classes to do the comparison of 
		/// two references in the Equals() method that implements <see cref="IExcelCalcReference"/>
		/// </summary>
		protected abstract bool EqualsReferenceHelper( IExcelCalcReference resolvedReference );

		#endregion // Equals

		#region GetHashCode

		/// <summary>
		/// Abstract, so each subclass supplies a hash that matches its own EqualsReferenceHelper
		/// rules.
		/// </summary>
		public abstract override int GetHashCode();

		#endregion // GetHashCode

        #region IsSubsetReference

        public abstract bool IsSubsetReference(IExcelCalcReference inReference);

        #endregion // IsSubsetReference

        #region Row

        public abstract WorksheetRow Row { get; }

		#endregion // Row

        #region ToString

        public override string ToString()
        {
            // The runtime type name, a dash, then AbsoluteName. For example, a wrapper gives
            // "DynamicReference-//" followed by the wrapped element's name.
            return this.GetType().Name + "-" + this.AbsoluteName;
        }

        #endregion // ToString

		#region ValueInternal

		/// <summary>
		/// The raw stored value. GetValue adds the context and turns null into Empty, so callers
		/// should read Value instead.
		/// </summary>
		protected abstract ExcelCalcValue ValueInternal { get; }

		#endregion // ValueInternal

		#endregion // Base Class Overrides

		#region Methods

		#region AddSuccessor

		public virtual void AddSuccessor(RefBase successor)
        {
            // The list is created on first use with room for one entry. Duplicates are not
            // checked, so adding the same successor twice stores it twice.
            if (_successors == null)
                _successors = new List<RefBase>(1);

            _successors.Add(successor);
        }

        #endregion // AddSuccessor

		#region CreateReference
        /// <summary>
        /// Creates a workbook formula reference to the specified formula, relative to the
        /// current formula owner.
        /// </summary>
        /// <param name="inReference"></param>
        /// <returns></returns>
		public IExcelCalcReference CreateReference(string inReference)
		{
			// Parses the text relative to this reference's row, column, worksheet and workbook, so
			// relative addresses resolve against this position.
			return CalcUtilities.GetReference(inReference, this.Row, this.ColumnIndex, this.Worksheet, this.Workbook);
        }

		#endregion // CreateReference

        #region GetLastRegionGroup

        /// <summary>
        /// Gets the last item in the specified range group (i.e. the corner of the range).
        /// </summary>
        public virtual WorksheetRegion GetLastRegionGroup()
        {
            IList<WorksheetRegion> regions = this.GetRegionGroup();

            // A null or empty group gives null. Otherwise the last region is taken as the corner.
            if (regions == null || regions.Count == 0)
                return null;

            return regions[regions.Count - 1];
        }

        #endregion GetLastRegionGroup

        #region GetRegionGroup

        public virtual IList<WorksheetRegion> GetRegionGroup()
        {
            return null;
        }

        #endregion GetRegionGroup

        #region GetSuccessors

        public IEnumerable<RefBase> GetSuccessors()
        {
            // Returns the live list, not a copy, so adding or removing successors while
            // enumerating it will throw. The ?? operator swaps null for the shared empty array.
            return (IEnumerable<RefBase>)_successors ?? EmptyArray;
        }

        #endregion GetSuccessors

        #region IntersectsWith

        /// <summary>
        /// True as soon as any region on the same worksheet object overlaps the address. Regions on
        /// other sheets, and a null group, never count as overlap.
        /// </summary>
        public virtual bool IntersectsWith(Worksheet targetWorksheet, WorksheetRegionAddress targetRegionAddress)
        {
            IList<WorksheetRegion> regions = this.GetRegionGroup();

            if (regions != null)
            {
                for (int i = 0, count = regions.Count; i < count; i++)
                {
                    WorksheetRegion region = regions[i];

                    if (region.Worksheet == targetWorksheet)
                    {
                        if (region.Address.IntersectsWith(targetRegionAddress))
                            return true;
                    }
                }
            }

            return false;
        }

        #endregion IntersectsWith

        #region RemoveSuccessor

        public void RemoveSuccessor(RefBase successor)
        {
            if (_successors != null)
            {
                // List.Remove takes out only the first match, so a successor that was added twice
                // needs two calls.
                _successors.Remove(successor);
            }
        }

        #endregion // RemoveSuccessor

        #region ResetCalcNetworkInfo

        /// <summary>
        /// Puts the reference back into an unvisited, unlinked state before the network is rebuilt.
        /// CalcNetworkFinishTime and IgnoreNextCalculatedValue keep their values. The successor
        /// list is emptied but kept for reuse.
        /// </summary>
        public void ResetCalcNetworkInfo()
        {
            this.NextReferenceInCalcNetwork     = null;
            this.PreviousReferenceInCalcNetwork = null;

            this.HasNewFormulaToBeCalculated    = false;
            this.IsDirty                        = false;
            this.IsInCircularity                = false;
            this.IsInCalcNetwork                = false;
            this.IsInNamedReferenceOnlyCircularity = false;
            this.CalcNetworkSortState           = NodeState.NotVisited;

            if (_successors != null)
                _successors.Clear();
        }

        #endregion ResetCalcNetworkInfo

        #region ResolveReference

        /// <summary>
        /// Override to add special behavior for references such as IntersectedRef.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="splitArraysForValueParameters"></param>
        /// <param name="errorValue"></param>
        /// <returns></returns>
        public virtual RefBase ResolveReference(ref CalculationContext context, bool splitArraysForValueParameters, out ExcelCalcErrorValue errorValue)
        {
            // errorValue is assigned before any return. Array splitting applies only when
            // requested, when a value parameter is expected, and when the owner is a
            // CellCalcReference: with an array formula its cell, else the cell in line.
            errorValue = null;

            if (!splitArraysForValueParameters)
                return this;

            if (context.ExpectedTokenClass != TokenClass.Value)
                return this;

            // The owner comes from the caller's context, not from this reference's own
            // CalculationContext field.
            CellCalcReference formulaOwner = CalculationContext.GetFormulaOwner(ref context) as CellCalcReference;

            if (formulaOwner == null)
                return this;

            if (!formulaOwner.HasArrayFormula)
                return GetCellInLine(formulaOwner, out errorValue);

            return ResolveReferenceForArrayFormula(formulaOwner, out errorValue);
        }

        /// <summary>
        /// The cell of a one-column or one-row range in line with the formula's row or column;
        /// #VALUE! when none is.
        /// </summary>
        private RefBase GetCellInLine(CellCalcReference formulaOwner, out ExcelCalcErrorValue errorValue)
        {
            errorValue = null;
            IList<WorksheetRegion> regions = this.GetRegionGroup();

            // Nothing to split: there are no regions, or this reference is already a single cell.
            if (regions == null || regions.Count == 0 || this is CellCalcReference)
                return this;

            WorksheetRegion region = regions[0];
            // A lone one-cell region maps straight to that cell, wherever the formula sits.
            if (regions.Count == 1 && region.IsSingleCell)
                return region.Worksheet.Rows[region.FirstRow].GetCellCalcReference((short)region.FirstColumn);

            // The formula owner's row and column define the line where a one-dimensional range is
            // cut.
            int rowIndex = formulaOwner.RowIndex;
            short columnIndex = formulaOwner.ColumnIndex;

            // For a single column, take the cell in the formula's row. Example: for C2:C10 (row
            // indexes 1–9) with the formula on row index 4, this returns C5. With the formula on
            // row index 11, it falls through.
            if (regions.Count == 1 && region.FirstColumn == region.LastColumn && region.FirstRow <= rowIndex && rowIndex <= region.LastRow)
                return region.Worksheet.Rows[rowIndex].GetCellCalcReference((short)region.FirstColumn);

            // For a single row, take the cell in the formula's column. Example: for B3:F3 with the
            // formula in column D, this returns D3.
            if (regions.Count == 1 && region.FirstRow == region.LastRow && region.FirstColumn <= columnIndex && columnIndex <= region.LastColumn)
                return region.Worksheet.Rows[region.FirstRow].GetCellCalcReference(columnIndex);

            // Several regions, a two-dimensional range, or a line that misses the formula's row or
            // column all give #VALUE!. The unsplit reference is still returned alongside the
            // error.
            errorValue = new ExcelCalcErrorValue(ExcelCalcErrorCode.Value);
            return this;
        }

        #endregion // ResolveReference

        #region SetFormula

        public void SetFormula(SingleTargetFormula newFormula, bool canClearPreviouslyCalculatedValue, bool forceSet = false, bool isShiftingCells = false)
        {
            // The cast to object compares instances, so an equal but distinct formula is still
            // set. forceSet skips this check.
            if (!forceSet && (object)newFormula == (object)this.Formula)
                return;

            // A reference that cannot own a formula ignores the call entirely, including the
            // removal step below.
            if (!this.CanOwnFormula)
                return;

            // unlink the existing formula if any
            this.RemoveFormula(isShiftingCells);

            // Read after the old formula is removed. A null newFormula therefore just clears the
            // formula. Without a workbook, the old formula is gone and the new one is not stored.
            Workbook workbook = this.Workbook;

            // return w/o setting if the newFormula is null or the workbook is null
            if (newFormula == null || workbook == null)
                return;

            // set the formula's owner (target) reference
            newFormula.SetTargetReference(this, workbook, isShiftingCells);

            // set this reference's formula
            this.SetFormula(newFormula);

            // if it has contents set (even empty strings if for a formula)
            if (this.ShouldAddFormulaToCalcNetwork)
                workbook.AddFormula(newFormula);

            // if we are in auto recalc mode and not suspended we will
            // evaluate the formula, resolve the reference, and set its value
            if (canClearPreviouslyCalculatedValue &&
                false == workbook.AreCalculationsSuspended &&
                workbook.CalculationMode == CalculationMode.Automatic)
            {
                workbook.CalcEngine.VerifyCalcNetwork();
                // Runs only in auto mode, when calculations are not suspended and the caller
                // allows the earlier value to be replaced. Otherwise the value stays as it was
                // until the next calculation. The assignment goes through SetValue. In a circular
                // chain this evaluation is the first iteration.
                if (this.IsInCircularity)
                    workbook.CalcEngine.IncrementCircularIterationCount(this);
                this.Value = newFormula.Evaluate(workbook);
            }
        }

        #endregion // SetFormula

        #region ToDynamic

        /// <summary>
        /// Wraps this reference so that reads through the wrapper register it as a dynamic
        /// reference with the formula owner.
        /// </summary>
        public virtual RefBase ToDynamic()
        {
            return new DynamicReference(this);
        }

        #endregion // ToDynamic

        #region Helper Methods

        protected ExcelCalcValue GetValue(bool addDynamicReferences)
        {
            // Everything from here on works on resolvedReference, so a substituted data-table
            // input cell supplies both the value and the context.
            RefBase  resolvedReference = this;
            Workbook workbook          = this.Workbook;

            if (workbook != null)
                resolvedReference = workbook.CalcEngine.TryReplaceDataTableInputCell(resolvedReference);

            // we add the dynamic refbase to the calc engine
            if (addDynamicReferences && this.CalculationContext.WillUseValueInCalculations)
            {
                // The check above reads this reference's context flag, while the owner comes from
                // the resolved reference's context.
                IExcelCalcReference formulaOwner = CalculationContext.GetFormulaOwner(ref resolvedReference.CalculationContext);

                if (formulaOwner != null)
                {
                    // An owner whose formula is a SingleTargetFormula registers through the calc
                    // engine when a workbook exists. Any other non-null formula uses its own
                    // AddDynamicReference.
                    SingleTargetFormula formula = formulaOwner.Formula as SingleTargetFormula;
                    if (formula != null && workbook != null)
                        formula.AddDynamicReference(resolvedReference, workbook.CalcEngine, false);
                    else if (formulaOwner.Formula != null)
                        formulaOwner.Formula.AddDynamicReference(resolvedReference);
                }
            }

            ExcelCalcValue value = resolvedReference.ValueInternal;

            // A non-null value takes on the resolved reference's context. Null becomes
            // ExcelCalcValue.Empty, so callers never receive null.
            if (value != null)
                value.CalculationContext = resolvedReference.CalculationContext;
            else
                value = ExcelCalcValue.Empty;

            return value;
        }

        /// <summary>
        /// Default for array-formula owners: no splitting and no error.
        /// </summary>
        protected virtual RefBase ResolveReferenceForArrayFormula(CellCalcReference formulaOwner, out ExcelCalcErrorValue errorValue)
        {
            errorValue = null;
            return this;
        }

        /// <summary>
        /// This and SetValue are storage hooks for the public SetFormula and the Value setter. Both
        /// are empty here, so a base reference stores nothing.
        /// </summary>
        protected virtual void SetFormula(SingleTargetFormula formula)
        {
        }

        protected virtual void SetValue(ExcelCalcValue value)
        {
        }

        #endregion // Helper Methods

        #region Explicit Interface Members

        /// <summary>
        /// These explicit members forward to the typed virtual properties, so overrides also apply
        /// when the reference is used through the interface.
        /// </summary>
        Infragistics.Documents.Excel.CalcEngine.IExcelCalcFormula Infragistics.Documents.Excel.CalcEngine.IExcelCalcReference.Formula
        {
            get { return this.Formula; }
        }

        Infragistics.Documents.Excel.CalcEngine.IExcelCalcReferenceCollection Infragistics.Documents.Excel.CalcEngine.IExcelCalcReference.References
        {
            get { return this.References; }
        }


        #endregion Explicit Interface Members

        #region Private Instance Methods

        private bool GetFlag(InternalFlags flag)
        {
            // True only if every bit of flag is set. That only matters for multi-bit masks.
            return (_flags & flag) == flag;
        }

        /// <summary>
        /// Steps run in this order: unregister from the workbook, detach the formula from its
        /// target, then clear the stored formula. The detach step runs even when there is no
        /// workbook.
        /// </summary>
        private void RemoveFormula(bool isShiftingCells = false)
        {
            SingleTargetFormula formula = this.Formula;

            // return if no current value set
            if (formula == null)
                return;

            Workbook workbook = this.Workbook;

            // unregister the formula from the calc network
            if (workbook != null)
                workbook.RemoveFormula(formula);

            // clear out any auxilary references, this will cause a rebuild from the formula's parse tree
            // should they be recalculated.
            formula.SetTargetReference(null, workbook, isShiftingCells);

            // clear this reference's formula
            this.SetFormula((SingleTargetFormula)null);
        }

        private void SetFlag(InternalFlags flag, bool value)
        {
			if (value)
                _flags |= flag;
            else
                _flags = (InternalFlags)((byte)_flags & ~(byte)flag);
        }

        #endregion // Private Instance Methods

        #endregion // Methods

        #region Sealed Class DynamicReference

        /// <summary>
        /// Wrapper returned by ToDynamic. Location, formula and value members forward to the base
        /// reference. Flags, network links and successors belong to the wrapper itself. Sheet and
        /// Worksheet are not overridden; they are derived from the forwarded Row.
        /// </summary>
        private sealed class DynamicReference : RefBase
        {
            #region Member Variables

            private readonly RefBase _baseReference;

            #endregion Member Variables

            #region Constructor

            public DynamicReference(RefBase baseReference) : base()
            {
                _baseReference = baseReference;
                // CalculationContext is a struct, so this copies the base's context at
                // construction. Later changes to either copy are not shared.
                this.CalculationContext = _baseReference.CalculationContext;
            }

            #endregion Constructor

            #region Base Class Overrides

            #region Formula

            public override SingleTargetFormula Formula
            {
                get { return _baseReference.Formula; }
            }

            #endregion Formula

            #region CanOwnFormula

            public override bool CanOwnFormula
            {
                get
                {
                    return _baseReference.CanOwnFormula;
                }
            }

            #endregion CanOwnFormula

            #region ColumnIndex

            public override short ColumnIndex { get { return _baseReference.ColumnIndex; } }

            #endregion ColumnIndex

            #region ContainsReference

            public override bool ContainsReference(IExcelCalcReference inReference)
            {
                return _baseReference.ContainsReference(inReference);
            }

            #endregion ContainsReference

            #region Context

            public override object Context
            {
                get
                {
                    return _baseReference.Context;
                }
            }

            #endregion Context

            #region ElementName

            public override string ElementName
            {
                get { return _baseReference.ElementName; }
            }

            #endregion ElementName

            #region EqualsReferenceHelper

            protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
            {
                // Forwarding means the wrapper compares exactly as its base does.
                return _baseReference.EqualsReferenceHelper(resolvedReference);
            }

            #endregion EqualsReferenceHelper


            #region These methods just wrap the calls to the internal _baseReference

            public override int GetHashCode()
            {
                // Gives the same hash as the base, which keeps it consistent with the forwarded
                // equality.
                return _baseReference.GetHashCode();
            }

            public override WorksheetRegion GetLastRegionGroup()
            {
                return _baseReference.GetLastRegionGroup();
            }

            public override IList<WorksheetRegion> GetRegionGroup()
            {
                return _baseReference.GetRegionGroup();
            }

            public override bool IsEnumerable { get { return _baseReference.IsEnumerable; } }

            public override bool IsNamedReference
            {
                get
                {
                    return _baseReference.IsNamedReference;
                }
            }

            public override bool IsSubsetReference(IExcelCalcReference inReference)
            {
                return _baseReference.IsSubsetReference(inReference);
            }

            public override IExcelCalcReferenceCollectionEx References
            {
                get { return _baseReference.References; }
            }

            public override RefBase ResolvedReference
            {
                get
                {
                    return _baseReference;
                }
            }

            public override RefBase ResolveReference(ref CalculationContext context, bool splitArraysForValueParameters, out ExcelCalcErrorValue errorValue)
            {
                // Resolution forwards too, so the result is whatever the base resolves to, not a
                // wrapper.
                return _baseReference.ResolveReference(ref context, splitArraysForValueParameters, out errorValue);
            }

            protected override RefBase ResolveReferenceForArrayFormula(CellCalcReference formulaOwner, out ExcelCalcErrorValue errorValue)
            {
                return _baseReference.ResolveReferenceForArrayFormula(formulaOwner, out errorValue);
            }

            public sealed override WorksheetRow Row
            {
                get { return _baseReference.Row; }
            }

            public sealed override int RowIndex
            {
                get { return _baseReference.RowIndex; }
            }

            protected override void SetFormula(SingleTargetFormula formula)
            {
                _baseReference.SetFormula(formula);
            }

            public override RefBase ToDynamic()
            {
                // Already dynamic, so a second wrapper is never created.
                return this;
            }

            public override ExcelCalcValue Value
            {
                get
                {
                    // Passes true so each read can register the base as a dynamic reference.
                    // Writes to the setter below are ignored.
                    return this.GetValue(true);
                }
                set
                {
                    /*do nothing*/
                }
            }

            protected override ExcelCalcValue ValueInternal
            {
                get
                {
                    // Delegating here lets GetValue, running on the wrapper, read the base's
                    // stored value.
                    return _baseReference.ValueInternal;
                }
            }

            public override WorksheetReference WorksheetReference
            {
                get { return _baseReference.WorksheetReference; }
            }

            public override Workbook Workbook
            {
                get { return _baseReference.Workbook; }
            }

            #endregion // These methods just wrap the calls to the internal _baseReference

            #endregion // Base Class Overrides
        }

        #endregion // Sealed Class DynamicReference
    }
}
