/*
 * A quick-table cell that holds plain text and lays it out through QuickText, splitting it across
 * areas when the height runs out. Measure splits the text into units once with the cell's font,
 * then drives a state machine kept in _state over several calls. Each call creates a
 * QuickTextComposition that fills the remaining scene and composes units from _marker onward. It
 * then either finishes or returns a break, so the next call continues where the last one stopped.
 * First and Last flags on each composition tell Align whether it holds the start or the end of the
 * text.
 */
using System;

using graphics = Infragistics.Documents.Reports.Graphics;
using document = Infragistics.Documents.Reports.Report;
using projection = Infragistics.Documents.Reports.Report.Projection.QuickText;
using utils = Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    /// <summary>
    /// <c>ITextCell</c> implementation.
    /// </summary>
    internal class TextCell : QuickTableCell, ITextCell
    {
        #region Member variables

        private string _content;
        private graphics::Font _font;
        private graphics::Brush _brush;

        /// <summary>
        /// Gets or sets the width used to indent bars in the QuickText element. Specified in points.
        /// </summary>
        private float _indent;

        /// <summary>
        /// Gets or sets the height needed to separate bars in the QuickText element. Specified in points.
        /// </summary>
        private float _interval;
        /// <summary>
        /// Text units built by ComposeUnits with the cell's font in the Start state. They are kept
        /// across breaks so that continuation can resume by index, and are cleared at End and by
        /// Reset.
        /// </summary>
        private document::QuickText.UnitCollection _units;
        /// <summary>
        /// Index of the first unit not yet placed. ComposeBody advances it through its ref
        /// argument, and it is saved after each composition.
        /// </summary>
        private int _marker;
        private IQuickTableRow parent;
        #endregion // Member variables

        #region Construction

        /// <summary>
        /// Font and brush default to Arial and black; the content is stored as given and only split
        /// into units when measured.
        /// </summary>
        public TextCell ( Report report, string content )
            : base( report )
		{
            _font = graphics::Fonts.Arial;
            _brush = graphics::Brushes.Black;
            _content = content;
		}

        #endregion Construction

		#region ITextCell Members

		/// <summary>
		/// Brush property gets or sets a brush used for the text.
		/// </summary>
		public graphics::Brush Brush
		{
			get
			{
                return _brush;
			}
            set
			{
				// Brush and Font both reject null, so Measure can always assign the font and build
				// the composition with them.
				if ( value == null )
				{
                    throw new ArgumentNullException();
				}

                _brush = value;
			}
		}

		/// <summary>
		/// Content property gets the text that should be formatted.
		/// </summary>
		public string Content
        {
            get
            {
                return _content;
            }
        }

		/// <summary>
		/// Font property gets or sets a font that is used to format the text.
		/// </summary>
		public graphics::Font Font
		{
			get
			{
                return _font;
			}
			set
			{
				if ( value == null )
				{
                    throw new ArgumentNullException();
				}
                
                _font = value;
			}
		}

		/// <summary>
		/// Indent property gets the width used to indent bars in the QuickText element. Specified in points.
		/// </summary>
		public float Indent
        {
            get
            {
                return _indent;
            }
            // No range check: the value goes straight to ComposeBody and QuickText.Align.
            set
            {
                _indent = value;
            }
        }

		/// <summary>
		/// Interval property gets the height needed to separate bars in the QuickText element. Specified in points.
		/// </summary>
		public float Interval
		{
			get
			{
                return _interval;
			}
			set
			{
                _interval = value;
			}
		}
        
        /// <summary>
        /// Gets a parent IQuickTableRow.
		/// </summary>
		public IQuickTableRow Parent
		{
			get
			{
                return this.parent;
			}
		}
		/// <summary>
		/// InitializeParent method initializes the link to the parent of current instance.
		/// </summary>
		/// <param name="parent">Parent</param>
		/// <seealso cref="Parent"/>
		public void InitializeParent( IQuickTableRow parent )
		{
			if ( parent == null )
			{
				throw new ArgumentNullException( "parent" );
			}

			this.parent = parent;
		}
		#endregion

        #region QuickTableCell members

        /// <summary>
		/// Align#Area method aligns (only by the vertical direction) the contents of a cell's projection.
		/// </summary>
		/// <param name="area"><c>Area</c> containing the projection of a inner element.</param>
		public override void Align( document::Projection.Area area )
        {
            // Aligns each composition that Measure produced on its own, using the First and Last
            // flags set when that piece was composed.
            if ( area is projection::QuickTextComposition )
            {
                projection::QuickTextComposition quickText = (projection::QuickTextComposition)area;
                document::QuickText.QuickText.Align( quickText , _indent , _interval , AlignmentResolved.Horizontal , AlignmentResolved.Vertical , quickText.First , quickText.Last );
                // When the report has a file buffer, the composition is attached to it after
                // alignment.
                if ( this._report.FileBuffer != null )
                {
                    quickText.Attach( this._report.FileBuffer );
                }
            }
        }

        /// <summary>
        /// TextCell measuring method.
        /// </summary>
        /// <param name="composition">Compostion for content representation.</param>
        /// <param name="graphics">Graphics object.</param>
        /// <param name="mode">Measuring mode.</param>
        /// <returns>Measuring method.</returns>
        public override MeasureResult Measure( document::Projection.Composition composition , Infragistics.Documents.Reports.Graphics.IGraphics  graphics , MeasureMode mode )
        {
            projection::QuickTextComposition result = null;

            // Set on every call before any state runs, so composing units and laying out the body
            // both measure with this cell's font.
            graphics.Font = _font;
            graphics.CharSpacing = 0.0f;
            
            while ( true )
            {
                switch ( _state )
                {
                    case MeasureState.Start :
                    {
                        _freshBreak = false;
                        
                        switch ( mode )
                        {
                            case MeasureMode.Normal :
                            {
                                _state = MeasureState.CheckOffset;
                                break;
                            }
                            case MeasureMode.Flush :
                            case MeasureMode.MasterFlush :
                            {
                                _state = MeasureState.Create;
                                break;
                            }
                        }

                        // Units are composed only here, not in FreshBreak, so text that spans
                        // several areas is split once and later calls reuse the list.
                        if ( _units == null )
                        {
                            _units = document::QuickText.QuickText.ComposeUnits( _content , graphics );
                        }
                            
                        break;
                    }
                    case MeasureState.FreshBreak :
                    {
                        _freshBreak = true;
                        
                        switch ( mode )
                        {
                            case MeasureMode.Normal :
                            {
                                _state = MeasureState.CheckOffset;
                                break;
                            }
                            case MeasureMode.Flush :
                            case MeasureMode.MasterFlush :
                            {
                                _state = MeasureState.Create;
                                break;
                            }
                        }
                        break;
                    }
                    case MeasureState.CheckOffset :
                    {
                        // Only the vertical margins are checked here, not the text height; whether
                        // any line fits is left to ComposeBody.
                        float offset = this.MarginsResolved.Top + this.MarginsResolved.Bottom;
                        if ( composition.Scene.Height < offset )
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        _state = MeasureState.Create;
                        break;
                    }
                    case MeasureState.Create :
                    {
                        result = new projection::QuickTextComposition( _font , _brush );
                        result.Parent = composition;
                        result.Left = composition.Scene.Left + MarginsResolved.Left;
                        result.Top = composition.Scene.Top + MarginsResolved.Top;
                        // Takes the column width less margins and all of the remaining scene
                        // height; the height is trimmed after layout by ResidualHeight.
                        result.Width = this._activeWidth - MarginsResolved.Left - MarginsResolved.Right;
                        result.Height = composition.Scene.Height - MarginsResolved.Top  - MarginsResolved.Bottom;
                        result.Borders = _borders;
                        result.Margins = this.MarginsResolved;
                        result.Paddings = this._paddings;
                        result.Background = this._background;
                        result.ResetScene();

                        switch ( mode )
                        {
                            case MeasureMode.Normal :
                            {
                                _state = MeasureState.Layout;
                                break;
                            }
                            default :
                            {
                                _state = MeasureState.Flush;
                                break;
                            }
                        }
                        break;
                    }
                    case MeasureState.Layout :
                    {
                        bool mark = false;
                        int i = _marker;
                        
                        // Lays out units from _marker, and i comes back advanced past every unit
                        // placed. This pass uses false, while the fresh-break retry and Flush pass
                        // true.
                        MeasureResult res = document::QuickText.QuickText.ComposeBody( result , graphics , _units , _indent , _interval , ref i , false );
                        
                        switch ( res )
                        {
                            case MeasureResult.Ok :
                            {
                                break;
                            }
                            case MeasureResult.BreakBefore :
                            {
                                // The cell has already broken once here, so it clears any lines
                                // and recomposes with true instead of asking to break again.
                                if ( _freshBreak )
                                {
                                    result.Lines.Clear();
                                    document::QuickText.QuickText.ComposeBody( result , graphics , _units , _indent , _interval , ref i , true );
                                }
                                else
                                {
                                    // On the first refusal the cell reports BreakBefore, and the
                                    // next call starts at FreshBreak to try again in a new area.
                                    _state = MeasureState.FreshBreak;
                                    return MeasureResult.BreakBefore;
                                }
                                break;
                            }
                            default :
                            {
                                // Any other result ends this area: the lines placed so far are
                                // kept, and the call returns ContentBreak after saving i.
                                mark = true;
                                break;
                            }
                        }

                        composition.Content.Add( result );
                        if ( result.ResidualHeight > 0.0f )
                        {
                            // Shrinks the area to the height its lines used; ResetScene then
                            // brings the scene into step with the new height.
                            result.Height -= result.ResidualHeight;
                        }
                        result.ResetScene();

                        // Example: with 10 units, a first area that places 6 gets First true and
                        // Last false, and _marker becomes 6. The next area starts at 6, places 4,
                        // and gets First false and Last true.
                        result.First = _marker == 0;
                        result.Last = i == _units.Count;

                        _marker = i;
                        
                        if ( mark )
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.ContentBreak;
                        }
                        
                        _state = MeasureState.End;
                        break;
                    }
                    case MeasureState.Flush :
                    {
                        int i = _marker;

                        // Composes every remaining unit from _marker with true, with no break
                        // handling, then finishes.
                        document::QuickText.QuickText.ComposeBody( result , graphics , _units , _indent , _interval , ref i , true );
                        
                        composition.Content.Add( result );
                        if ( result.ResidualHeight > 0.0f )
                        {
                            result.Height -= result.ResidualHeight;
                        }
                        result.ResetScene();

                        result.First = _marker == 0;
                        result.Last = i == _units.Count;

                        _marker = i;
                        _state = MeasureState.End;
                        break;
                    }
                    case MeasureState.End :
                    {
                        // Drops the units so that a later measuring pass composes them again from
                        // the content.
                        _units = null;
                        return MeasureResult.Ok;
                    }
                }
            }   
        }

        /// <summary>Visitor support.</summary>
        public override void Process( Visitor visitor )
        {
            visitor.Process( this );
            visitor.Exit( this );
        }

        /// <summary>Reset method resets earlier processed state.</summary>
        public override void Reset()
        {
            // Clears the cached units and the progress index so that the next Measure starts at
            // the first unit; base.Reset then zeroes ActiveWidth.
            _units = null;
            _marker = 0;

            base.Reset();
        }

        /// <summary>
        /// Returns element type.
        /// </summary>
        public override ElementType Type
        {
            get
            {
                return ElementType.QuickTableTextCell;
            }
        }
        #endregion // document.Report.QuickTable.QuickTableCell members
    }
}
