namespace Infragistics.Documents.Reports.Report.Flow
{
    using System;

    /// <summary>
    /// Represents the flow column pattern.
    /// </summary>
    public class ColumnPattern
    {
        /// <summary>
        /// The constructor always assigns the alignment and borders, and their setters reject null,
        /// so those two fields are never null. Margins, paddings and background are created lazily
        /// by their getters.
        /// </summary>
        private ContentAlignment _alignment;
        private Borders _borders;
        private Margins _margins;
        private Paddings _paddings;
        private Background _background;

        /// <summary>
        /// Initializes a new instance of the <see cref="Infragistics.Documents.Reports.Report.Flow.ColumnPattern"/> class.
        /// </summary>
        public ColumnPattern()
        {
            // Alignment and borders get defaults here because their getters return the field
            // directly and do not create one on demand.
            _alignment = new ContentAlignment();
            _borders = new Borders();
        }

        /// <summary>
        /// Gets or sets the alignment.
        /// </summary>
        /// <value>The alignment of contents.</value>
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
        /// <value>The column background.</value>
        /// <remarks>
        /// <p class="body">The background may be a solid color or may contain a drawing or independent object.</p>
        /// </remarks>
        public Background Background
        {
            // The background is created on first read. Until then the field stays null, and Apply
            // copies that null as it is.
            get
            {
                if (_background == null)
                {
                    _background = new Background();
                }
                return _background;
            }
            // Null is accepted here. The next read of the getter then creates a new default
            // background.
            set
            {
                _background = value;
            }
        }

        /// <summary>
        /// Gets or sets the borders.
        /// </summary>
        /// <value>The column borders.</value>
        /// <remarks>
        /// <p class="body">The borders are collection of lines of specified thickness and color at each side of the column content area and also at the corners.</p>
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
        /// Gets or sets the insets within the column borders.
        /// </summary>
        /// <value>Inside insets of the column background or borders and the column content.</value>
        /// <remarks>
        /// <p class="body">The column content is placed within a virtual rectangle specified by the location and size of the column reduced by the specified <see cref="Paddings"/>.</p>
        /// </remarks>
        public Paddings Paddings
        {
            // Paddings are created on first read, so a pattern whose paddings were never read or
            // set still holds null in the field.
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
        /// Gets or sets the gap between the flow columns.
        /// </summary>
        public Margins Margins
        {
            // Margins are created lazily, like paddings and background. Apply reads the field, not
            // this getter.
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
        /// Applies the specified pattern.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void Apply(IFlowColumn column)
        {
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }
            // Apply assigns the backing fields directly, not the lazy getters. Margins, paddings
            // and background therefore reach the column as null unless they were read or set on
            // this pattern first. The same object instances are handed to every column the pattern
            // is applied to.
            column.Alignment = _alignment;
            column.Borders = _borders;
            column.Margins = _margins;
            column.Paddings = _paddings;
            column.Background = _background;
        }
    }
}
