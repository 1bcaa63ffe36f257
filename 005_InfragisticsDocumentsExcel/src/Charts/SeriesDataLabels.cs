/*
 * Holds the label settings for a whole series and a second formula, the data labels range, which
 * is kept apart from the text formula inherited from the base class. A DataLabel looks up this
 * object through its owner chain (data point, data point collection, series) and falls back to its
 * values when its own settings are Default or null. Each formula override here handles the range
 * formula first and then calls the base, so both formulas are iterated, checked, shifted and
 * undone together. Undo context for the range is tagged with DataLabelClassID so it can be told
 * apart from the plain string the base passes for its own formula.
 */
using System;
using Infragistics.Documents;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Charts;

using Infragistics.Shared;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Represents the data label associated with a series on a chart.
    /// </summary>
	public class SeriesDataLabels : DataLabel
    {
        #region Member Variables

        #region Internal

        /// <summary>
        /// Marks the first ID after the ones this class uses (29 to 31), so a derived type can keep
        /// numbering without clashing.
        /// </summary>
        internal const int NextSeriesDataLabelsID = 32;

        #endregion // Internal

        #region Private

        /// <summary>
        /// These IDs continue from DataLabel's last ID of 28, so SetProperty change notifications
        /// for these properties never share an ID with a base property.
        /// </summary>
        private const int DataLabelsRangeID = 29;
        private const int ParentLabelLayoutID = 30;
        private const int ShowLeaderLinesID = 31;
        /// <summary>
        /// This is not a property ID; it only tags the undo context tuple so UndoShiftImpl can
        /// recognise context created by this class.
        /// </summary>
        private const int DataLabelClassID = 200;

        private ParentLabelLayout _parentLabelLayout = ParentLabelLayout.Overlapping;
        private bool _showLeaderLines = true;
        /// <summary>
        /// A null value means no range formula is set; this formula is stored separately from the
        /// base text formula.
        /// </summary>
        private SingleTargetFormula _dataLabelsRange;

        #endregion //Private

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// The series is passed as the owner, which puts the series at the root of the owner chain
        /// used by SetProperty and by Sheet and Workbook lookups.
        /// </summary>
        internal SeriesDataLabels(Series series)
            : base(series)
        { }

        #endregion // Constructor

        #region Base class overrides

        #region Public

        /// <summary>
        /// Gets/sets left position of the text area.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override double Left
        {
            get
            {
                // Reads and writes pass straight to the base; the override only adds the
                // attributes that hide the member from designers and IntelliSense.
                return base.Left;
            }
            set
            {
                base.Left = value;
            }
        }

        /// <summary>
        /// Gets/sets top position of the text area.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override double Top
        {
            get
            {
                return base.Top;
            }
            set
            {
                base.Top = value;
            }
        }

        /// <summary>
        /// Gets/sets the displayed text as a <see cref="FormattedString"/>.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override FormattedString Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether the object has been deleted from the source chart.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override bool IsDeleted
        {
            get
            {
                return base.IsDeleted;
            }
            set
            {
                base.IsDeleted = value;
            }
        }
        #endregion // Public

        #region Internal

        internal override bool IsReferencingAnythingInRegionImpl( Worksheet ws, WorksheetRegionAddress region )
        {
            // Returns early when the range formula matches; otherwise the base checks the text
            // formula, so a match in either formula returns true.
            if ( this._dataLabelsRange != null && this._dataLabelsRange.IsReferencingAnythingInRegion( ws.Workbook, ws, region ) )
                return true;

            return base.IsReferencingAnythingInRegionImpl( ws, region );
        }

        internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
        {
            // The range formula is reported before the base reports the text formula, so a
            // callback sees at most two formulas from this object.
            if (this._dataLabelsRange != null)
                callback(this.Sheet, this._dataLabelsRange);

            base.IterateFormulasImpl(callback);
        }

        /// <summary>
        /// Gets/sets the height for this <see cref="DataLabel"/> in points.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override double Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        internal override void OnShiftRegionImpl( Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
        {
            if ( this._dataLabelsRange != null )
            {
                var sheet = this.Sheet;

                if ( sheet != null )
                {
                    // The text is captured before OnCellsShifted runs, so the callback receives
                    // the formula as it was before the shift.
                    string oldFormulaValue = this._dataLabelsRange.ToString( CellReferenceMode.A1, sheet.Workbook.CultureResolved );

                    // The old text is wrapped in a tuple with DataLabelClassID rather than passed
                    // as a bare string, which is the form the base uses for its own formula.
                    if ( this._dataLabelsRange.OnCellsShifted( sheet, shiftOperation, ReferenceShiftType.MaintainReference ) )
                        callback( this, new Tuple<int, string>( DataLabelClassID, oldFormulaValue ) );
                }
            }

            // The base is always called, so the callback may run twice for this object, once for
            // each formula that changed.
            base.OnShiftRegionImpl( callback, shiftOperation, operationOverride );
        }

        internal override object UndoShiftImpl( object context )
        {
            // For example, a context of (DataLabelClassID, "=A1:A3") restores the range to
            // "=A1:A3" and returns a tuple holding the range's current text, so a later call with
            // that tuple swaps it back. A plain string fails this cast and goes to the base.
            var contextTuple = context as Tuple<int, string>;

            if ( contextTuple != null && contextTuple.Item1 == DataLabelClassID )
            {
                var oldToken = contextTuple.Item2;
                var wb = this.Workbook;
                // When the label is not attached to a workbook, the invariant culture formats the
                // current formula.
                var culture = wb != null ? wb.CultureResolved : System.Globalization.CultureInfo.InvariantCulture;
                var currentFormula = this._dataLabelsRange != null ? this._dataLabelsRange.ToString( CellReferenceMode.A1, culture ) : null;

                // A1 mode matches the mode that OnShiftRegionImpl used when it produced the saved
                // text.
                this.SetDataLabelsRange( oldToken, CellReferenceMode.A1 );

                return new Tuple<int, string>( DataLabelClassID, currentFormula );
            }

            return base.UndoShiftImpl( context );
        }

        internal override void VerifyFormulasImpl( Worksheet removedWorksheet )
        {
            // The field is cleared directly, so no property change notification is raised when the
            // range's worksheet is removed.
            if ( this._dataLabelsRange != null && this._dataLabelsRange.Sheet == removedWorksheet )
                this._dataLabelsRange = null;

            base.VerifyFormulasImpl( removedWorksheet );
        }

        /// <summary>
        /// Gets/sets the width for this <see cref="DataLabel"/> in points.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override double Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }
        #endregion // Internal
        #endregion // Base class overrides

        #region Properties

        #region Public

        /// <summary>
        /// Gets <see cref="Formula"/> that is evaluated to get the text for the data label. If this Formula specifies a reference to
        /// another range, values in this range are also substituted when the series is evaluated.
        /// </summary>
        public Formula DataLabelsRange { get { return this._dataLabelsRange; } }

        internal SingleTargetFormula DataLabelsRangeInternal
        {
            get { return this._dataLabelsRange; }
            set
            {
                // Assigning the same instance does nothing and raises no notification.
                if (value == this._dataLabelsRange)
                    return;

                // A target reference is added only when the formula has none, so a formula that
                // already has a target keeps it.
                if (value != null && value.TargetReference == null)
                    InitializeTargetReference(this.Sheet, value);

                this.SetProperty<SeriesDataLabels, SingleTargetFormula>(this, DataLabelsRangeID, ref this._dataLabelsRange, value);
            }
        }

        internal String DataLabelsRangeString
        {
            // Returns null when no range is set; otherwise the formula's default ToString text.
            get { return (null != this._dataLabelsRange) ? this._dataLabelsRange.ToString() : null; }
        }

        /// <summary>
        /// Gets/sets a value specifying how data labels should be allocated in the available space when the series element has an inner and outer ring.
        /// This only applies to <see cref="SunburstSeries"/> and <see cref="TreemapSeries"/>.
        /// </summary>
        public ParentLabelLayout ParentLabelLayout
        {
            get { return this._parentLabelLayout; }
            set
            {
                if (value == this._parentLabelLayout)
                    return;

                this.SetEnumProperty<SeriesDataLabels, ParentLabelLayout>(this, ParentLabelLayoutID, ref this._parentLabelLayout, value);
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether leader lines occur in the chart series.
        /// </summary>
        public bool ShowLeaderLines
        {
            get { return this._showLeaderLines; }
            set
            {
                if (value == this._showLeaderLines)
                    return;

                this.SetProperty<SeriesDataLabels, bool>(this, ShowLeaderLinesID, ref this._showLeaderLines, value);
            }
        }

        #endregion // Public

        #region Internal

        /// <summary>
        /// Returning null makes the inherited Resolved properties use this object's own values
        /// instead of a parent's. For example, with ShowValue Default, ShowValueResolved is true
        /// because the null check passes, while ShowBubbleSizeResolved is false.
        /// </summary>
        internal override SeriesDataLabels DataLabels { get { return null; } }

        #endregion // Internal

        #endregion // Properties

        #region Methods

        #region Public

        /// <summary>
        /// Parses the specified formula in context of this <see cref="SeriesDataLabels"/>, and sets the produced formula to the
        /// <see cref="DataLabelsRange"/> property for this <see cref="SeriesDataLabels"/>.
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="cellReferenceMode"></param>
        public void SetDataLabelsRange(String formula, CellReferenceMode? cellReferenceMode = null)
        {
            // "A1:A3" becomes "=A1:A3", and text that already starts with '=' is unchanged. Null
            // and empty strings skip the prefix and go to the parser as they are.
            if ( formula != null && formula.Length > 0 && formula[0] != '=' )
                formula = "=" + formula;

            // Assigning through DataLabelsRangeInternal applies its same-instance check, target
            // reference setup and change notification.
            this.DataLabelsRangeInternal = ConditionBase.ParseSingleTargetFormula( formula, this.Workbook, cellReferenceMode );
        }

        #endregion // Public

        #region Internal

        /// <summary>
        /// Unlike the public overload, this assigns the field without a change notification. The
        /// sheet must be non-null whenever the formula is non-null, because
        /// InitializeTargetReference reads sheet.Workbook.
        /// </summary>
        internal void SetDataLabelsRange( Sheet sheet, SingleTargetFormula formula )
        {
            this._dataLabelsRange = formula;
            InitializeTargetReference( sheet, formula );
        }

        private static SingleTargetFormula InitializeTargetReference( Sheet sheet, SingleTargetFormula f )
        {
            if ( f != null )
            {
                // The formula is anchored to a temporary reference at cell address (0, 0) on the
                // given sheet.
                TempCellCalcReference target = new TempCellCalcReference( true, sheet, new WorksheetCellAddress( 0, 0 ) );
                f.SetTargetReference( target, sheet.Workbook, false );
            }

            return f;
        }

        #endregion // Internal

        #endregion // Methods
    }
}
