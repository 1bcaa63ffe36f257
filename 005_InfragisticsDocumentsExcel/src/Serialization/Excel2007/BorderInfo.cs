/*
 * Carries a border element between the styles part and cell formats in both directions. Loading
 * fills the sides and flags, then ApplyTo copies them onto a format, with each side handing its
 * style and color to BorderStyleInfo.ApplyTo. Saving goes the other way: CreateBorderInfo reads a
 * format's values into a fresh instance. Equals and GetHashCode let equal borders be found and
 * shared.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// A border element of the styles part: the diagonal flags and one line style and color per
    /// side. Equal borders are written once and shared by index.
    /// </summary>
    internal class BorderInfo
    {
        #region Internal Properties

        public BorderStyleInfo Bottom
        {
            get { return this.bottom; }
        }

        public BorderStyleInfo Diagonal
        {
            get { return this.diagonal; }
        }

        public bool DiagonalDown
        {
            get { return this.diagonalDown; }
            set { this.diagonalDown = value; }
        }

        public bool DiagonalUp
        {
            get { return this.diagonalUp; }
            set { this.diagonalUp = value; }
        }

        public BorderStyleInfo Horizontal
        {
            get { return this.horizontal; }
        }

        public BorderStyleInfo Left
        {
            get { return this.left; }
        }

        public bool Outline
        {
            get { return this.outline; }
            set { this.outline = value; }
        }

        public BorderStyleInfo Right
        {
            get { return this.right; }
        }

        public BorderStyleInfo Top
        {
            get { return this.top; }
        }

        public BorderStyleInfo Vertical
        {
            get { return this.vertical; }
        }

        #endregion Internal Properties

        public override bool Equals( object obj )
        {
            BorderInfo other = obj as BorderInfo;
            if ( other == null )
                return false;

            // Each side is compared through BorderStyleInfo.Equals, which checks the line style
            // and every color attribute, so two borders match only when all ten values agree.
            return this.diagonalUp == other.diagonalUp &&
                this.diagonalDown == other.diagonalDown &&
                this.outline == other.outline &&
                this.left.Equals( other.left ) &&
                this.right.Equals( other.right ) &&
                this.top.Equals( other.top ) &&
                this.bottom.Equals( other.bottom ) &&
                this.diagonal.Equals( other.diagonal ) &&
                this.horizontal.Equals( other.horizontal ) &&
                this.vertical.Equals( other.vertical );
        }

        public override int GetHashCode()
        {
            // The hash covers only some of the fields that Equals compares. Equal borders still
            // hash alike; borders that differ only in outline, horizontal or vertical merely
            // collide.
            return HashCode.Combine( this.diagonalUp, this.diagonalDown, this.left, this.right, this.top, this.bottom, this.diagonal );
        }

        #region Internal Methods

        /// <summary>
        /// Sets the sides and diagonal flags on the format. A differential format takes only the
        /// diagonal flags that are on.
        /// </summary>
        internal void ApplyTo( WorkbookLoadManager loadManager, WorksheetCellFormatData formatData )
        {
            // Each side sets its style only when it is not Default, and its color only when one
            // was read. A side left untouched by the file leaves the format's value unset.
            this.left.ApplyTo( loadManager, formatData, CellFormatValue.LeftBorderStyle, CellFormatValue.LeftBorderColorInfo );
            this.right.ApplyTo( loadManager, formatData, CellFormatValue.RightBorderStyle, CellFormatValue.RightBorderColorInfo );
            this.top.ApplyTo( loadManager, formatData, CellFormatValue.TopBorderStyle, CellFormatValue.TopBorderColorInfo );
            this.bottom.ApplyTo( loadManager, formatData, CellFormatValue.BottomBorderStyle, CellFormatValue.BottomBorderColorInfo );
            this.diagonal.ApplyTo( loadManager, formatData, CellFormatValue.DiagonalBorderStyle, CellFormatValue.DiagonalBorderColorInfo );

            DiagonalBorders diagonalBorders = DiagonalBorders.None;
            if ( this.diagonalUp )
                diagonalBorders |= DiagonalBorders.DiagonalUp;
            if ( this.diagonalDown )
                diagonalBorders |= DiagonalBorders.DiagonalDown;

            // A differential format only gains the flags that are on; with both off it stays
            // unset, so the format it overlays keeps its own diagonals. A cell or style format
            // always gets a value, so both flags off sets None.
            if ( diagonalBorders != DiagonalBorders.None || formatData.Type != WorksheetCellFormatType.DifferentialFormat )
                formatData.DiagonalBorders = diagonalBorders;
        }

        /// <summary>
        /// The border a format shows. A cell or style format gives every side, resolved against its
        /// style; a differential format gives only the values it sets.
        /// </summary>
        internal static BorderInfo CreateBorderInfo( WorkbookSaveManager saveManager, WorksheetCellFormatData formatData )
        {
            bool resolve = formatData.Type != WorksheetCellFormatType.DifferentialFormat;
            // Picks the value source once, so every side below follows the same rule. A cell
            // format gives the values it inherits from its style, and a differential format gives
            // only what it holds itself.
            Func<CellFormatValue, object> getValue = v => resolve ? formatData.GetResolvedValue( v ) : formatData.GetValue( v );

            BorderInfo instance = new BorderInfo();
            // A null color reaches CreateColorInfo, which returns null. The ColorInfo setter then
            // puts an empty ColorInfo in its place, so the side counts as having no color.
            instance.left = BorderStyleInfo.CreateBorderStyleInfo( saveManager, (CellBorderLineStyle)getValue( CellFormatValue.LeftBorderStyle ), (WorkbookColorInfo)getValue( CellFormatValue.LeftBorderColorInfo ) );
            instance.right = BorderStyleInfo.CreateBorderStyleInfo( saveManager, (CellBorderLineStyle)getValue( CellFormatValue.RightBorderStyle ), (WorkbookColorInfo)getValue( CellFormatValue.RightBorderColorInfo ) );
            instance.top = BorderStyleInfo.CreateBorderStyleInfo( saveManager, (CellBorderLineStyle)getValue( CellFormatValue.TopBorderStyle ), (WorkbookColorInfo)getValue( CellFormatValue.TopBorderColorInfo ) );
            instance.bottom = BorderStyleInfo.CreateBorderStyleInfo( saveManager, (CellBorderLineStyle)getValue( CellFormatValue.BottomBorderStyle ), (WorkbookColorInfo)getValue( CellFormatValue.BottomBorderColorInfo ) );
            instance.diagonal = BorderStyleInfo.CreateBorderStyleInfo( saveManager, (CellBorderLineStyle)getValue( CellFormatValue.DiagonalBorderStyle ), (WorkbookColorInfo)getValue( CellFormatValue.DiagonalBorderColorInfo ) );

            // Default is tested first so that it never counts as a set flag. For example,
            // DiagonalUp | DiagonalDown makes both booleans true, and None makes both false.
            DiagonalBorders diagonalBorders = (DiagonalBorders)getValue( CellFormatValue.DiagonalBorders );
            instance.diagonalUp = diagonalBorders != DiagonalBorders.Default && ( diagonalBorders & DiagonalBorders.DiagonalUp ) == DiagonalBorders.DiagonalUp;
            instance.diagonalDown = diagonalBorders != DiagonalBorders.Default && ( diagonalBorders & DiagonalBorders.DiagonalDown ) == DiagonalBorders.DiagonalDown;

            return instance;
        }

        #endregion Internal Methods

        #region Private Variables

        /// <summary>
        /// Every side starts as an empty BorderStyleInfo and is never null. Equals and ApplyTo call
        /// into the sides without a null check.
        /// </summary>
        private BorderStyleInfo bottom = new BorderStyleInfo();
        private BorderStyleInfo diagonal = new BorderStyleInfo();
        private bool diagonalDown;
        private bool diagonalUp;
        private BorderStyleInfo horizontal = new BorderStyleInfo();
        private BorderStyleInfo left = new BorderStyleInfo();
        /// <summary>
        /// Starts true, so a new border is outlined unless the file turns the flag off.
        /// </summary>
        private bool outline = true;
        private BorderStyleInfo right = new BorderStyleInfo();
        private BorderStyleInfo top = new BorderStyleInfo();
        private BorderStyleInfo vertical = new BorderStyleInfo();

        #endregion Private Variables
    }
}
