using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Filtering;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Shared;
using System.Drawing;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Represents a text area in a chart.
    /// </summary>
    public class ChartTextAreaBase : ChartObject, IFormattedStringOwner, ISheetProvider
	{
        #region Member Variables

        #region Public
        #endregion // Public

        #region Internal

        /// <summary>
        /// These defaults are what ShouldSerialize compares against; changing one here without
        /// changing the literal it checks lets a default value be written out or a set value be
        /// dropped.
        /// </summary>
        internal const HorizontalTitleAlignment DefaultHorizontalAlignment = HorizontalTitleAlignment.Center;
        internal const TextHorizontalOverflow DefaultHorizontalOverflow = TextHorizontalOverflow.Clip;
        internal const double DefaultBounds = 0.0;
        internal const ElementPosition DefaultPosition = ElementPosition.Automatic;
        internal const ReadingOrder DefaultReadingOrder = ReadingOrder.Context;
        internal const double DefaultRotation = 0.0;
        internal const TextDirection DefaultTextDirection = TextDirection.Horizontal;
        internal const VerticalTitleAlignment DefaultVerticalAlignment = VerticalTitleAlignment.Center;
        internal const TextVerticalOverflow DefaultVerticalOverflow = TextVerticalOverflow.Ellipsis;
        internal const bool DefaultWrapText = true;

        /// <summary>
        /// The property ids below run from 0 to 14, so derived classes start their own ids at this
        /// value; DataLabel's first id is 17, and changing this or any id must keep every id in the
        /// hierarchy unique.
        /// </summary>
        internal const int NextID = 15;

        #endregion // Internal

        #region Private

        private const int BorderID = 0;
        private const int FillID = 1;
        private const int FormulaID = 2;
        private const int HorizontalAlignmentID = 3;
        private const int HorizontalOverflowID = 4;
        private const int LeftID = 5;
        private const int PositionID = 6;
        private const int ReadingOrderID = 7;
        private const int RotationID = 8;
        private const int TextID = 9;
        private const int TextDirectionID = 10;
        private const int TopID = 11;
        private const int VerticalAlignmentID = 12;
        private const int VerticalOverflowID = 13;
        private const int WrapTextID = 14;

        private ChartBorder _border;
        private WorkbookFontProxy _defaultFont;
        private ChartFillBase _fill;
        private SingleTargetFormula _formula;
        private string _formulaValue;
        private HorizontalTitleAlignment _horizontalAlignment = DefaultHorizontalAlignment;
        /// <summary>
        /// Unlike most neighbours this field takes its enum's zero value rather than
        /// DefaultHorizontalOverflow, and ShouldSerialize tests it against 0.
        /// </summary>
        private TextHorizontalOverflow _horizontalOverflow;
        private double _left = DefaultBounds;
        private ElementPosition _position = DefaultPosition;
        private ReadingOrder _readingOrder = DefaultReadingOrder;
        private double _rotation = DefaultRotation;
        private FormattedString _text;
        /// <summary>
        /// Left at the enum's zero value rather than DefaultTextDirection; ShouldSerialize tests it
        /// against 0.
        /// </summary>
        private TextDirection _textDirection;
        private double _top = DefaultBounds;
        private VerticalTitleAlignment _verticalAlignment = DefaultVerticalAlignment;
        private TextVerticalOverflow _verticalOverflow = DefaultVerticalOverflow;
        private bool _wrapText = DefaultWrapText;

        #endregion // Private

        #endregion // Member Variables

        #region Constructor

        internal ChartTextAreaBase( IChartObject owner )
            : base( owner ) { }

        #endregion // Constructor

        #region Base class overrides

        #region Internal Methods

        /// <summary>
        /// Hands the formula over with this area's sheet so callers can walk every formula the
        /// chart holds; nothing is reported when no formula is set.
        /// </summary>
        internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
        {
            if (this._formula != null)
                callback(this.Sheet, this._formula);
        }

        /// <summary>
        /// A formula that points at a worksheet being removed is dropped rather than kept dangling;
        /// the Text already computed from it stays in place.
        /// </summary>
        internal override void VerifyFormulasImpl( Worksheet removedWorksheet )
        {
            if ( this._formula != null && this._formula.Sheet == removedWorksheet )
                this._formula = null;
        }

        internal override bool IsReferencingAnythingInRegionImpl( Worksheet ws, WorksheetRegionAddress region )
        {
            if ( this._formula != null && this._formula.IsReferencingAnythingInRegion( ws.Workbook, ws, region ) )
                return true;

            return false;
        }

        /// <summary>
        /// The formula text is captured in A1 form before shifting so the callback receives a
        /// string UndoShiftImpl can parse back; the callback fires only when the shift changed the
        /// formula, and nothing happens without a sheet.
        /// </summary>
        internal override void OnShiftRegionImpl( Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
        {
            if ( this._formula != null )
            {
                var sheet = this.Sheet;

                if ( sheet != null )
                {
                    string oldFormulaValue = this._formula.ToString( CellReferenceMode.A1, sheet.Workbook.CultureResolved );

                    if ( this._formula.OnCellsShifted( sheet, shiftOperation, ReferenceShiftType.MaintainReference ) )
                        callback( this, oldFormulaValue );
                }
            }
        }

        /// <summary>
        /// Restores the formula text saved by OnShiftRegionImpl and returns the text it replaces,
        /// so the result can be fed back in as the redo context. Any context that is not a string
        /// is ignored and yields null.
        /// </summary>
        internal override object UndoShiftImpl( object context )
        {
            var oldToken = context as string;

            if ( oldToken != null )
            {
                var wb = this.Workbook;
                // A detached area has no workbook, so the invariant culture is used to render the
                // current formula.
                var culture = wb != null ? wb.CultureResolved : System.Globalization.CultureInfo.InvariantCulture;
                var currentFormula = this._formula != null ? this._formula.ToString( CellReferenceMode.A1, culture ) : null;

                this.SetFormula( oldToken, CellReferenceMode.A1 );

                return currentFormula;
            }

            return null;
        }

        /// <summary>
        /// The font is created once and cached; later calls return the cached proxy even if a
        /// different workbook is passed. Without any workbook, null is returned and nothing is
        /// cached, so a later call can still create it.
        /// </summary>
        internal override WorkbookFontProxy CreateFont( Workbook wb )
        {
            if ( this._defaultFont != null )
                return this._defaultFont;

            Workbook workbook = this.Workbook;
            if ( workbook == null )
                workbook = wb;

            if ( workbook == null )
                return null;

            this._defaultFont = this.GetWorkbookFont( workbook, true );
            return this._defaultFont;
        }

        #endregion // Internal 
        #endregion // Base class overrides

        #region Properties

        #region Public

        /// <summary>
        /// Gets/sets an object that encapsulates the look of the border for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        public ChartBorder Border
        {
            get { return this._border; }
            set
            {
                // Reassigning the same border is a no-op, so it is neither re-initialized nor
                // detached from itself.
                if ( value == this._border )
                    return;

                if ( value != null )
                {
                    // The new border is checked and attached before the old one is detached; a
                    // border from another owner is rejected before any state changes.
                    VerifyOwner( value.Owner, this.Owner );
                    value.Initialize( this );
                }

                if ( this._border != null )
                    this._border.Initialize( null );

                this.SetProperty<ChartTextAreaBase, ChartBorder>( this, BorderID, ref this._border, value );
            }
        }

        /// <summary>
        /// Gets the attributes of the font that is used in the <see cref="ChartTextAreaBase.Text"/> if they are not specified.
        /// </summary>
        /// <value><see langword="null"/> when the object is not attached to a workbook</value>
        /// <seealso cref="ChartTextAreaBase.Text"/>
        public IWorkbookFont DefaultFont { get { this.CreateFont( this.Workbook ); return this._defaultFont; } }

        /// <summary>
        /// Returns <see cref="DefaultFont"/>'s color, or if none returns Color.Black / Dark 1 theme color if <see cref="DefaultFont"/> is <see langword="null"/>.
        /// </summary>
        internal WorkbookColorInfo DefaultFontColorResolved
        {
            // Falls back to the Dark 1 theme color when there is no default font or it has no
            // color.
            get { return Utilities.ResolveFontColor( this.DefaultFont, WorkbookThemeColorType.Dark1 ); }
        }

        /// <summary>
        /// Gets/sets an object that encapsulates the look of the fill for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        /// <remarks>
        /// If this member is not set, then the resolved fill is an empty fill.
        /// </remarks>
        public ChartFillBase Fill
        {
            get { return this._fill; }
            set
            {
                // Same ordering as Border: attach the new fill, then detach the old one, then
                // record the change.
                if ( value == this._fill )
                    return;

                if ( value != null )
                {
                    VerifyOwner( value.Owner, this.Owner );
                    value.Initialize( this );
                }

                if ( this._fill != null )
                    this._fill.Initialize( null );

                this.SetProperty<ChartTextAreaBase, ChartFillBase>( this, FillID, ref this._fill, value );
            }
        }

        /// <summary>
        /// Never returns null; an unset Fill resolves to a new empty fill on each call, so callers
        /// must not rely on reference identity.
        /// </summary>
        internal virtual ChartFillBase FillResolved
        {
            get
            {
                ChartFillBase f = this.Fill;
                return ( f != null ) ? f : new ChartEmptyFill();
            }
        }

        /// <summary>
        /// Gets <see cref="Formula"/> that is evaluated to get the <see cref="ChartTextAreaBase.Text"/> for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        public virtual Formula Formula { get { return this._formula; } }

        internal SingleTargetFormula FormulaInternal
        {
            get { return this._formula; }
            set
            {
                if (value == this._formula)
                    return;

                // A formula lacking a target reference is bound to cell A1 of this area's sheet so
                // it can be evaluated.
                if (value != null && value.TargetReference == null)
                    InitializeTargetReference(this.Sheet, value);

                this.SetProperty<ChartTextAreaBase, SingleTargetFormula>(this, FormulaID, ref this._formula, value);
            }
        }

        /// <summary>
        /// Gets/sets type of horizontal title alignment for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        /// <value>
        /// The type of horizontal title <see cref="Infragistics.Documents.Excel.Charts.HorizontalTitleAlignment"/> applied to the text contained in this
        /// object. The default value is <see cref="DefaultHorizontalAlignment"/>.
        /// </value>
        internal HorizontalTitleAlignment HorizontalAlignment
        {
            get { return this._horizontalAlignment; }
            set
            {
                if (value == this._horizontalAlignment)
                    return;

                this.SetEnumProperty<ChartTextAreaBase, HorizontalTitleAlignment>(this, HorizontalAlignmentID, ref this._horizontalAlignment, value);
            }
        }

        /// <summary>
        /// Gets/sets how the title text will be displayed if it exceeds the horizontal bounds for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        /// <value>
        /// A <see cref="TextHorizontalOverflow"/> that specifies how text appears when a <see cref="ChartTextAreaBase"/> exceeds its bounds
        /// horizontally.
        /// </value>
        public TextHorizontalOverflow HorizontalOverflow
        {
            get { return this._horizontalOverflow; }
            set
            {
                if (value == this._horizontalOverflow)
                    return;

                this.SetEnumProperty<ChartTextAreaBase, TextHorizontalOverflow>(this, HorizontalOverflowID, ref this._horizontalOverflow, value);
            }
        }

        /// <summary>
        /// Gets/sets left position of the <see cref="ChartTextAreaBase"/>.
        /// </summary>
        /// <value>
        /// The precise point value from the left edge of the source chart at which this <see cref="ChartTextAreaBase"/> is positioned. The default
        /// value is <see cref="DefaultBounds"/>.
        /// </value>
        public virtual double Left
        {
            get { return this._left; }
            set
            {
                if (value == this._left)
                    return;

                this.SetProperty<ChartTextAreaBase, double>(this, LeftID, ref this._left, value);
            }
        }

        /// <summary>
        /// Gets/sets how the title is positioned in the source chart for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        /// <value>
        /// An <see cref="Infragistics.Documents.Excel.Charts.ElementPosition"/> value that determines how the title is positioned in the source
        /// chart. The default value is <see cref="DefaultPosition"/>.
        /// </value>
        public virtual ElementPosition Position
        {
            get { return this._position; }
            set
            {
                if (value == this._position)
                    return;

                this.SetEnumProperty<ChartTextAreaBase, ElementPosition>(this, PositionID, ref this._position, value);
            }
        }

        /// <summary>
        /// Gets/sets the left-to-right or right-to-left orientation of the area.
        /// </summary>
        /// <value>
        /// A <see cref="ReadingOrder"/> that determines the direction of reading order for this textarea in the source chart. The default value is
        /// <see cref="DefaultReadingOrder"/>.
        /// </value>
        public ReadingOrder ReadingOrder
        {
            get { return this._readingOrder; }
            set
            {
                if (value == this._readingOrder)
                    return;

                this.SetEnumProperty<ChartTextAreaBase, ReadingOrder>(this, ReadingOrderID, ref this._readingOrder, value);
            }
        }

        /// <summary>
        /// Gets/sets the amount of rotation from its natural orientation for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        /// <value>
        /// The number of degrees this <see cref="ChartTextAreaBase"/> has been rotated from its natural orientation in the source chart. The
        /// claimed range is -90 degrees to 90 degrees, but it is up to the client to enforce this. The default value is <see cref="DefaultRotation"/>.
        /// </value>
        public double Rotation
        {
            get { return this._rotation; }
            set
            {
                if (value == this._rotation)
                    return;

                this.SetProperty<ChartTextAreaBase, double>(this, RotationID, ref this._rotation, value);
            }
        }

        /// <summary>
        /// Gets/sets the displayed text in <see cref="FormattedString"/> format for this <see cref="ChartTextAreaBase"/>.  If <see cref="Formula"/>
        /// is not empty, then this value is calculated automatically during each call.
        /// </summary>
        public virtual FormattedString Text
        {
            // With a formula, the text is re-evaluated on every read. A new FormattedString is
            // built only when the result string differs from the cached one, so formatting applied
            // to it survives until the value changes; on an evaluation error the previous text is
            // returned.
            get
            {
                SingleTargetFormula formula = this._formula;

                if (formula != null)
                {
                    ExcelCalcValue currentValue = formula.EvaluateHelper(this.Workbook, null, false);

                    // If there was an error evaluating the formula, just return the last string.
                    if (!currentValue.IsError)
                    {
                        string currentString = currentValue.ToString();

                        // If the value changed, create a new FormattedString based on the formula result.
                        if (currentString != this._formulaValue)
                        {
                            this._formulaValue = currentString;
                            this._text = new FormattedString(currentString);
                            // Setting the owner lets formatting changes on the generated string
                            // reach the chart through OnFormattingChanged.
                            this._text.Owner = this;
                        }
                    }
                }

                // When the object does not contain any formula, always return the _text in case the
                // client has set it directly.
                return this._text;
            }
            set
            {
                if (value == this._text)
                    return;

                // If there is a formula, it is NOT cleared. The formula takes precedence over
                // the text as long as it remains.

                if (this._text != null)
                    this._text.Owner = null;

                if (value != null)
                    value.Owner = this;

                this.SetProperty<ChartTextAreaBase, FormattedString>(this, TextID, ref this._text, value);
            }
        }

        /// <summary>
        /// Gets/sets the display direction for the title text for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        /// <value>
        /// The text <see cref="Infragistics.Documents.Excel.Charts.TextDirection"/> setting applied to the text of the title in the source chart. The
        /// default value is <see cref="DefaultTextDirection"/>.
        /// </value>
        public TextDirection TextDirection
        {
            get { return this._textDirection; }
            set
            {
                if (value == this._textDirection)
                    return;

                this.SetEnumProperty<ChartTextAreaBase, TextDirection>(this, TextDirectionID, ref this._textDirection, value);
            }
        }

        /// <summary>
        /// Gets/sets top position of the <see cref="ChartTextAreaBase"/>.
        /// </summary>
        /// <value>
        /// The precise point value from the top edge of the source chart at which this <see cref="ChartTextAreaBase"/> is positioned. The default
        /// value is <see cref="DefaultBounds"/>.
        /// </value>
        public virtual double Top
        {
            get { return this._top; }
            set
            {
                if (value == this._top)
                    return;

                this.SetProperty<ChartTextAreaBase, double>(this, TopID, ref this._top, value);
            }
        }

        /// <summary>
        /// Gets/sets the type of vertical title alignment for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        /// <value>
        /// The type of vertical title <see cref="Infragistics.Documents.Excel.Charts.VerticalTitleAlignment"/> applied to the text contained in this
        /// <see cref="ChartTextAreaBase"/>. The default value is <see cref="DefaultVerticalAlignment"/>.
        /// </value>
        public VerticalTitleAlignment VerticalAlignment
        {
            get { return this._verticalAlignment; }
            set
            {
                if (value == this._verticalAlignment)
                    return;

                this.SetEnumProperty<ChartTextAreaBase, VerticalTitleAlignment>(this, VerticalAlignmentID, ref this._verticalAlignment, value);
            }
        }

        /// <summary>
        /// Gets or sets how the title text will be displayed if it exceeds the vertical bounds for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        public TextVerticalOverflow VerticalOverflow
        {
            get { return this._verticalOverflow; }
            set
            {
                if (value == this._verticalOverflow)
                    return;

                this.SetEnumProperty<ChartTextAreaBase, TextVerticalOverflow>(this, VerticalOverflowID, ref this._verticalOverflow, value);
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether the text in the <see cref="ChartTextAreaBase"/> wraps when it reaches the edge of the
        /// <see cref="ChartTextAreaBase"/> bounds.
        /// </summary>
        /// <value>
        /// True if the text wraps when it reaches the edge of the object's bounds, otherwise False. The default value is <see cref="DefaultWrapText"/>.
        /// </value>
        public bool WrapText
        {
            get { return this._wrapText; }
            set
            {
                if (value == this._wrapText)
                    return;

                this.SetProperty<ChartTextAreaBase, bool>(this, WrapTextID, ref this._wrapText, value);
            }
        }

        #endregion // Public

        #region Internal
        #endregion // Internal

        #endregion // Properties

        #region Methods

        #region Public

        /// <summary>
        /// Parses the specified formula in context of this <see cref="ChartTextAreaBase"/>, and sets the produced formula to the <see cref="ChartTextAreaBase.Formula"/> property for this <see cref="ChartTextAreaBase"/>.
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="cellReferenceMode"></param>
        public virtual void SetFormula(string formula, CellReferenceMode? cellReferenceMode = null)
        {
            // A leading '=' is added when missing, so "A1" and "=A1" parse the same; null and
            // empty strings are passed on to the parser unchanged.
            if ( formula != null && formula.Length > 0 && formula[0] != '=' )
                formula = "=" + formula;

            this.FormulaInternal = ConditionBase.ParseSingleTargetFormula(formula, this.Workbook, cellReferenceMode);
        }

        #endregion // Public

        #region Internal

        /// <summary>
        /// Assigns directly, bypassing SetProperty, so no change notification is raised; the sheet
        /// must be non-null whenever the formula is.
        /// </summary>
        internal void SetFormula( Sheet sheet, SingleTargetFormula formula )
        {
            this._formula = formula;
            InitializeTargetReference( sheet, formula );
        }

        /// <summary>
        /// Only the first formatting run counts: its font is merged over DefaultFont. With no runs,
        /// or when runs are excluded, DefaultFont is returned as is, which may be null when
        /// detached.
        /// </summary>
        internal IWorkbookFont GetResolvedFont(bool includeFirstFormattingRun = true)
        {
            IWorkbookFont font = null;

            FormattedString text = this.Text;

            // If the FormattedString contains any formatting runs, use the font of the
            // first run merged over the default font.
            if ( text != null && includeFirstFormattingRun )
            {
                IEnumerable<FormattedStringFont> formattingRuns = text.GetFormattingRuns();
                if ( formattingRuns != null )
                {                   
                    foreach ( FormattedStringFont textformat in formattingRuns)
                    {
                        font = textformat;
                        break;
                    }                    
                }
            }

            if (font == null)
                return this.DefaultFont;

            IWorkbookFont[] fonts = { font, this.DefaultFont };
            return Utilities.MergeWorkbookFont(fonts, this.Workbook);
        }

        /// <summary>
        /// Returns true as soon as any member differs from its default, so the area is written only
        /// when it carries something. Bounds are counted only when includeBounds is set, and the
        /// position default is supplied by the caller because it differs by element.
        /// </summary>
        internal bool ShouldSerialize(bool includeBounds, ElementPosition defaultPosition = ElementPosition.Automatic)
        {
            if (this._border != null)
                return true;

            if (this._defaultFont != null && this._defaultFont.ShouldSerialize())
                return true;

            if (this._fill != null)
                return true;

            if (this._formula != null)
                return true;

            // A cached formula result counts even when the formula itself has since been removed.
            if (!string.IsNullOrEmpty(this._formulaValue))
                return true;

            if (this._horizontalAlignment != HorizontalTitleAlignment.Center)
                return true;

            if (this._horizontalOverflow != 0)
                return true;

            if (includeBounds && (this._left != 0 || this._top != 0))
                return true;

            if (this._position != defaultPosition)
                return true;

            if (this._readingOrder != ReadingOrder.Context)
                return true;

            if (this._rotation != 0)
                return true;

            if (this._text != null)
                return true;

            if (this._textDirection != 0)
                return true;

            if (this._verticalAlignment != VerticalTitleAlignment.Center)
                return true;

            if (this._verticalOverflow != TextVerticalOverflow.Ellipsis)
                return true;

            if (!this._wrapText)
                return true;

            return false;
        }

        #endregion // Internal

        #region Private

        /// <summary>
        /// The sheet is dereferenced, so a non-null formula requires a non-null sheet.
        /// </summary>
        private static SingleTargetFormula InitializeTargetReference( Sheet sheet, SingleTargetFormula f )
        {
            if ( f != null )
            {
                TempCellCalcReference target = new TempCellCalcReference( true, sheet, new WorksheetCellAddress( 0, 0 ) );
                f.SetTargetReference( target, sheet.Workbook, false );
            }

            return f;
        }

        #endregion // Private

        #endregion // Methods

        #region IFormattedStringOwner Members

        bool IFormattedStringOwner.AllowDefaultValues
        {
            get { return true; }
        }

        IWorkbookFont IFormattedStringOwner.GetDefaultFont()
        {
            return this.DefaultFont;
        }

        IWorkbookFontDefaultsResolver IFormattedStringOwner.GetFontDefaultsResolver()
        {
            return null;
        }

        void IFormattedStringOwner.OnUnformattedStringChanged(FormattedString sender)
        {
            // The chart textarea doesn't need to do anything.
        }

        /// <summary>
        /// Any run formatting change is reported to the resolved owner so the chart sees it as a
        /// property change.
        /// </summary>
        void IFormattedStringOwner.OnFormattingChanged()
        {
            IChartObject owner = this.OwnerResolved;
            if (owner != null)
                owner.OnPropertyChanged();
        }

        #endregion //IFormattedStringOwner Members
    }
}
