using System;

using document = Infragistics.Documents.Reports.Report;
using projection = Infragistics.Documents.Reports.Report.Projection;
using graphics = Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	/// <summary>
	/// The shared base for quick-table cells. Style properties are created lazily, and the
	/// *Resolved getters fall back to shared static defaults so measuring never allocates and never
	/// mutates a cell.
	/// </summary>
	internal abstract class QuickTableCell: Element
	{
        #region Construction

        /// <summary>
		/// Create a new instance from specified parameters.
		/// </summary>
		/// <param name="report">Report represented by a given generator.</param>
        public QuickTableCell( Report report )
            : base( report )
        {
            // A cell always spans at least one column. The ColSpan setter enforces the same
            // minimum.
            _colSpan = 1;
        }

        #endregion // Construction

		#region QuickTableCell members

		/// <summary>
		/// ActiveWidth property gets or sets the width of the cell in points.
		/// </summary>
		public float ActiveWidth
		{
			get
			{
                return _activeWidth;
			}
			set
			{
                _activeWidth = value;
			}
		}

		/// <summary>
		/// Alignment property gets or sets a value containing content vertical and horizontal alignment.
		/// </summary>
		public ContentAlignment Alignment
		{
			get
			{
                // The public getter creates a private instance on first access, so a caller can
                // change it safely. Reading it also makes the cell stop using the shared default.
                if ( _alignment == null )
                {
                    _alignment = new ContentAlignment();
                }
                
                return _alignment;
			}
			set
			{
                _alignment = value;
			}
		}
        internal ContentAlignment AlignmentResolved
        {
            get
            {
                if ( _alignment == null )
                {
                    // Returns the shared static instance. Callers must not modify it, because
                    // every cell without its own alignment would see the change.
                    return DefaultAlignment;
                }
                
                return _alignment;
            }
        }

        /// <summary>
        /// <b>Background</b> property gets or sets an object that defines background of the cell element.
        /// </summary>
        public Background Background
        {
            get
            {
                if ( _background == null )
                {
                    _background = new Background();
                }
                
                return _background;
            }
            set
            {
                _background = value;
            }
        }

        /// <summary>
		/// Border property gets or sets an object that defines the border of the cell.
		/// </summary>
        public Borders Borders
		{
			get
			{
                if ( _borders == null )
                {
                    _borders = new Borders();
                }

                return _borders;
			}
			set
			{
                _borders = value;
			}
		}
        internal Borders BordersResolved
        {
            get
            {
                if ( _borders == null )
                {
                    return DefaultBorders;
                }
                
                return _borders;
            }
        }

		/// <summary>
		/// ColSpan specifies the number of columns spanned by the current cell.
		/// </summary>
		public int ColSpan
		{
			get
			{
                return _colSpan;
			}
			set
			{
				if ( value < 1 )
				{
					// Rejects 0 and negative values. The value is left unchanged when this throws.
					throw new ArgumentOutOfRangeException( null , "[1, ...]" );
				}
                _colSpan = value;
			}
		}

		/// <summary>
		/// Padding property gets or sets the padding of a cell element.
		/// </summary>
		public Paddings Paddings
        {
            get
            {
                if ( _paddings == null )
                {
                    _paddings = new Paddings();
                }
                
                return _paddings;
            }
            set
            {
                _paddings = value;
            }
        }

        /// <summary>
        /// Margin property gets or sets the margin of a cell element.
        /// </summary>
        public Margins Margins
        {
            get
            {
                if ( _margins == null )
                {
                    _margins = new Margins();
                }
                
                return _margins;
            }
            set
            {
                _margins = value;
            }
        }
        internal Margins MarginsResolved
        {
            get
            {
                if ( _margins == null )
                {
                    return DefaultMargins;
                }
                
                return _margins;
            }
        }

		/// <summary>
		/// Align#Area method aligns (only by the vertical direction) the contents of a cell's projection.
		/// </summary>
		/// <param name="area"><c>Area</c> containing the projection of a inner element.</param>
		public virtual void Align( projection::Area area )
		{
            // empty
		}

        #endregion // QuickTableCell members

        #region document.Report.Element overrides

        /// <summary>
        /// Clears the measured width. The owning table has to assign ActiveWidth again before the
        /// next Measure.
        /// </summary>
        public override void Reset()
        {
            _activeWidth = 0f;
            base.Reset();
        }
        #endregion // document.Report.Element overrides

        #region Member variables

        protected ContentAlignment _alignment;
        /// <summary>
        /// These defaults are shared by every cell that has not set its own value, and are exposed
        /// through the *Resolved getters.
        /// </summary>
        private static Margins DefaultMargins = new Margins();
        private static ContentAlignment DefaultAlignment = new ContentAlignment();
        protected Borders _borders;
        private static Borders DefaultBorders = new Borders();
        private Margins _margins;
        protected Paddings _paddings;
        protected Background _background;
        protected int _colSpan;
        protected float _activeWidth;
        #endregion // Member variables
    }
}
