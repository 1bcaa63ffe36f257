/*
 * Holds the ordered IconCriterion objects of one IconSetConditionalFormat, one per icon in its
 * set. InitializeCriteria builds or refreshes them from IconSetConditionalFormat.GetIcons: when
 * the icon count is unchanged it reuses existing objects, and otherwise it creates new ones with
 * evenly spaced percentage thresholds. Property changes passed to OnCriterionPropertyChanged are
 * forwarded to the owner, except while _isInitializing is set during a rebuild. Formula iteration,
 * formula shifting, cross-sheet checks and cache clearing are forwarded to each criterion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents a collection of the <see cref="IconCriterion"/> objects in an <see cref="IconSetConditionalFormat"/>.
    /// </summary>
    public class IconSetCriterionCollection : IEnumerable<IconCriterion>, ISupportFormulaShifts
    {
        #region Member Variables

        private const int MAX_ITEMS = 5;

        /// <summary>
        /// Set once in the constructor, which rejects null.
        /// </summary>
        private IconSetConditionalFormat _owner;
        /// <summary>
        /// Count treats null as zero; the constructor fills it through InitializeCriteria.
        /// </summary>
        private IconCriterion[] _items = null;
		/// <summary>
		/// True while InitializeCriteria runs, so changes made to criteria during a rebuild are not
		/// forwarded to the owner.
		/// </summary>
		private bool _isInitializing = false;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Because InitializeCriteria runs here, the owner's
        /// NotifyWorkbookOnConditionalFormatChanged is already called during construction.
        /// </summary>
        internal IconSetCriterionCollection(IconSetConditionalFormat owner, FormatConditionIconSet iconSet)
        {
            if (null == owner)
                throw new ArgumentNullException("owner");

            _owner = owner;
            this.InitializeCriteria(iconSet);
        }

        #endregion //Constructor

        #region Properties

        #region Public Properties

        #region Indexer

        /// <summary>
        /// Gets a <see cref="IconCriterion"/> based on the specified index
        /// </summary>
        /// <param name="index">The index of the <see cref="IconCriterion"/> to retrieve.</param>
        /// <returns>The <see cref="IconCriterion"/> specified by the index.</returns>
        public IconCriterion this[int index] { get { return _items[index]; } }


        #endregion //Indexer

        #region Count

        /// <summary>
        /// Gets the number of icons included in the specified <see cref="IconSetConditionalFormat"/>
        /// </summary>
        public int Count { get { return _items != null ? _items.Length : 0; } }

        #endregion //Count

        #endregion //Public Properties

        #region Internal/Private Properties

        #region HasCustomIcon

        internal bool HasCustomIcon
        {
            get
            {
                foreach (IconCriterion criteria in this)
                {
                    if (criteria.IsCustom)
                        return true;
                }

                return false;
            }
        }

        #endregion //HasCustomIcon

        #region Owner

        internal IconSetConditionalFormat Owner
        {
            get
            {
                return _owner;
            }
        }

        #endregion //Owner

        #endregion //InternalPrivate Properties

        #endregion

        #region Methods

        #region Internal/Private Methods

        #region Clone

        /// <summary>
        /// The constructor has already filled the clone with default criteria for iconSet. When
        /// this collection has items, those defaults are discarded and replaced by clones of this
        /// collection's criteria, each bound to the new collection.
        /// </summary>
        internal IconSetCriterionCollection Clone(IconSetConditionalFormat targetOwner, FormatConditionIconSet iconSet)
        {
            // Initialize the target instance using the iconSet we pass in instead of cloning
            // the IconCriteria of the current instance. This is so we can initialize the
            // target CF first before needing to clone its IconCriteria. The caller will
            // set the IconCriteria.
            // 
            IconSetCriterionCollection clone = new IconSetCriterionCollection(targetOwner, iconSet);

            if (null != this._items)
            {
                clone._items = new IconCriterion[this._items.Length];

                for ( int i = 0; i < this._items.Length; i++ )
                    clone._items[i] = this._items[i].Clone( clone );
            }

            return clone;
        }

        #endregion //Clone

        #region ClearCachedValues

        internal void ClearCachedValues()
        {
            if (_items != null)
                foreach (IconCriterion criterion in _items)
                    criterion.ClearCache();
        }

        #endregion //ClearCachedValues

        #region HasCrossSheetReference
        internal bool HasCrossSheetReference
        {
            get
            {
                // Each criterion formula is checked against the owner's worksheet; null entries
                // are skipped.
                Worksheet sheet = this.Owner.Worksheet;

                foreach (var criterion in _items)
                {
                    if (criterion != null && ConditionBase.HasCrossSheetReferenceHelper(criterion.Formula, sheet))
                        return true;
                }

                return false;
            }
        }

        #endregion // HasCrossSheetReference

        #region InitializeCriteria

        internal void InitializeCriteria(FormatConditionIconSet iconSet)
        {
			this._isInitializing = true;

            FormatConditionIcon[] newCriteria = IconSetConditionalFormat.GetIcons(iconSet);

            int newLength = newCriteria.Length;
            int existingLength = this._items != null ? this._items.Length : 0;

			// Same icon count: the existing criterion objects are kept and re-pointed to the new
			// set, icon and index, and any null slot gets a new criterion with a default
			// percentage threshold.
			if (newLength == existingLength)
			{
				for (int i = 0; i < existingLength; i++)
				{
					IconCriterion criterion = this._items[i];

					if (criterion == null)
					{
						criterion = new IconCriterion(this, i, iconSet, newCriteria[i]);
						// Integer division happens before rounding: with 4 icons, 100 / 4 = 25
						// gives 0, 25, 50 and 75; with 3 icons, 100 / 3 = 33 gives 0, 33 and 66.
						// This branch runs only when existingLength is at least 1, so it never
						// divides by zero.
						criterion.InternalConditionValue.SetValue(Math.Round((double)(i * (100 /existingLength))), FormatConditionValueType.Percentage);
						this._items[i] = criterion;
					}
					else
						criterion.Initialize(iconSet, newCriteria[i], i);
				}
			}
			else
			{
				// Different count: every previous criterion is dropped along with its icon and
				// threshold. An empty icon list yields an empty array, and the loop never divides
				// by zero.
				this._items = new IconCriterion[newLength];

				for (int i = 0; i < newLength; i++)
				{
					IconCriterion criteria = new IconCriterion(this, i, iconSet, newCriteria[i]);
					criteria.InternalConditionValue.InitializeValue(Math.Round((double)(i * (100 / newLength))), FormatConditionValueType.Percentage);
					this._items[i] = criteria;
				}
			}

			this._isInitializing = false;

			// The workbook is told after the flag is cleared, on both branches.
			this._owner.NotifyWorkbookOnConditionalFormatChanged(); 
        }

        #endregion //InitializeCriteria

        #region IterateFormulas

        internal void IterateFormulas(Action<Worksheet, Formula> callback)
        {
            int count = this.Count;
            for (int i = 0; i < count; i++)
                _items[i].IterateFormulas(callback);
        }

        #endregion // IterateFormulas

        #region OnUndoIconSet

        /// <summary>
        /// Replaces the items with copies of the given criteria bound to this collection; an empty
        /// array leaves the current items untouched, and no notification is sent.
        /// </summary>
        internal void OnUndoIconSet(IconCriterion[] criteria)
        {
            int count = criteria.Length;

            if (count == 0)
                return;

            this._items = new IconCriterion[count];

            for (int i = 0; i < count; i++)
                _items[i] = criteria[i].Clone(this);
        }

        #endregion // OnUndoIconSet

        #region ReverseOrderOfIcons

        /// <summary>
        /// Only the icons move, while each criterion keeps its index, threshold and comparison:
        /// [Red, Yellow, Green] becomes [Green, Yellow, Red]. A null or empty collection returns
        /// before notifying the workbook.
        /// </summary>
        internal void ReverseOrderOfIcons()
        {
            if (_items == null)
                return;

            int index = _items.Length;

            if (index == 0)
                return;

            List<FormatConditionIcon> icons = new List<FormatConditionIcon>(index);

            for (int i = 0; i < index; i++)
                icons.Add(_items[i].Icon);

            icons.Reverse();

            for (int i = 0; i < index; i++)
                _items[i].InitializeIcon(icons[i]);

			this._owner.NotifyWorkbookOnConditionalFormatChanged();
        }

        #endregion //ReverseOrderOfIcons

        #region SetItems

        /// <summary>
        /// Stores the array reference as it is, without copying or notifying, so the caller's later
        /// changes to that array show through.
        /// </summary>
        internal void SetItems(IconCriterion[] items)
        {
            this._items = items;
        }

        #endregion // SetItems

        #endregion //Internal/Private Methods

        #region Public Methods

        #region GetEnumerator

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<IconCriterion>)this).GetEnumerator();
        }

        /// <summary>
        /// Copies the current items into a list first, so replacing _items during enumeration does
        /// not affect an enumeration already in progress.
        /// </summary>
        IEnumerator<IconCriterion> IEnumerable<IconCriterion>.GetEnumerator()
        {
            int count = this.Count;
            List<IconCriterion> list = new List<IconCriterion>(count);

            for (int i = 0; i < count; i++)
            {
                list.Add(this[i]);
            }

            return new ReadOnlyCollection<IconCriterion>(list).GetEnumerator();
        }

        #endregion //GetEnumerator

        #endregion //Public Methods

        #region OnCriterionPropertyChanged

        internal void OnCriterionPropertyChanged(IconCriterion sender, string propertyName)
		{
			// Forwarding is suppressed during a rebuild, when there is no owner or worksheet, or
			// while the worksheet is loading; the owner then applies its own workbook check.
			if (this._isInitializing ||
                this._owner == null || this._owner.Worksheet == null || this._owner.Worksheet.IsLoading)
				return;

            this._owner.OnCriterionPropertyChanged(sender, propertyName);
        }

        #endregion //OnCriterionPropertyChanged

        #region ShiftFormulas

        /// <summary>
        /// Each criterion shifts its own formulas in index order.
        /// </summary>
        void ISupportFormulaShifts.ShiftFormulas( Action<ISupportFormulaShifts, object, string> callback,
            CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
        {
            int count = this.Count;
            for ( int i = 0; i < count; i++ )
                _items[i].ShiftFormulasImpl( callback, shiftOperation, operationOverride );
        }

        #endregion // ShiftFormulas

        #endregion // Methods
    }
}
