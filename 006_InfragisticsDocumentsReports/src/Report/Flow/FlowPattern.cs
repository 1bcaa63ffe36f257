namespace Infragistics.Documents.Reports.Report.Flow
{
    using System;

    /// <summary>
    /// Represents a flow pattern.
    /// </summary>
    public class FlowPattern
    {
        /// <summary>
        /// Like ColumnPattern, alignment and borders are set in the constructor and guarded against
        /// null. The other three styles are created lazily.
        /// </summary>
        private ContentAlignment _alignment;
        private Borders _borders;
        private Margins _margins;
        private Paddings _paddings;
        private Background _background;

        private ColumnPattern _column;

        /// <summary>
        /// Initializes a new instance of the <see cref="Infragistics.Documents.Reports.Report.Flow.FlowPattern"/> class.
        /// </summary>
        public FlowPattern()
        {
            _alignment = new ContentAlignment();
            _borders = new Borders();

            // The column pattern is created once and has no setter. Callers configure it through
            // Column, and it lives as long as this flow pattern.
            _column = new ColumnPattern();
        }

        /// <summary>
        /// Gets or sets the alignment of the contents within the flow's columns.
        /// </summary>
        public ContentAlignment Alignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _alignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the background.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The background may be a solid color or may contain a drawing or independent object.
        /// </p>
        /// </remarks>
        public Background Background
        {
            get
            {
                if (_background == null)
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
        /// Gets or sets the borders.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The borders are collection of lines of specified thickness and color at each side of the flow and also at the corners.
        /// </p>
        /// </remarks>
        public Borders Borders
        {
            get
            {
                return _borders;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _borders = value;
            }
        }

        /// <summary>
        /// Gets the column pattern.
        /// </summary>
        /// <value>The column pattern.</value>
        public ColumnPattern Column
        {
            // The column pattern is read-only, so its instance is always the one created in the
            // constructor.
            get
            {
                return _column;
            }
        }

        /// <summary>
        /// Gets or sets the insets within the flow borders.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The content of the columns and grid lines in the flow are placed within a virtual rectangle specified by the 
        /// location and size of the flow reduced by the specified <see cref="Paddings"/>.
        /// </p>
        /// </remarks>
        public Paddings Paddings
        {
            get
            {
                if (_paddings == null)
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
        /// Gets or sets the margins of the flow.
        /// </summary>
        public Margins Margins
        {
            get
            {
                if (_margins == null)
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

        /// <summary>
        /// Applies the specified pattern to the flow.
        /// </summary>
        /// <param name="flow">The flow.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void Apply(IFlow flow)
        {
            if (flow == null)
            {
                throw new ArgumentNullException("flow");
            }
            // The flow's own styles are assigned from the backing fields, so an unread margin,
            // padding or background is passed as null. The flow receives the same instances held
            // by this pattern.
            flow.Alignment = _alignment;
            flow.Borders = _borders;
            flow.Margins = _margins;
            flow.Paddings = _paddings;
            flow.Background = _background;
            // The argument must be an actual Flow. Any other IFlow implementation makes this cast
            // throw InvalidCastException after the flow-level styles above have already been
            // assigned. Every column of the flow then receives the same column pattern, and
            // therefore shared style instances.
            foreach (FlowColumn column in ((Flow)flow).Columns)
            {
                _column.Apply(column);
            }
        }
    }
}
