using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// One side of a border element: its line style and the color read from its color child.
    /// </summary>
    internal class BorderStyleInfo
    {
        #region Internal Properties

        public CellBorderLineStyle BorderStyle
        {
            get { return this.borderStyle; }
            set { this.borderStyle = value; }
        }

        /// <summary>
        /// Never null, so a color element nested in the side has somewhere to go.
        /// </summary>
        public ColorInfo ColorInfo
        {
            get { return this.colorInfo; }
            set { this.colorInfo = value ?? new ColorInfo(); }
        }

        /// <summary>
        /// Neither a style nor a color is set; such a side is not written.
        /// </summary>
        public bool IsDefault
        {
            get { return this.borderStyle == CellBorderLineStyle.Default && this.colorInfo.IsDefault; }
        }

        #endregion Internal Properties

        public override bool Equals( object obj )
        {
            BorderStyleInfo other = obj as BorderStyleInfo;
            if ( other == null )
                return false;

            return this.borderStyle == other.borderStyle && this.colorInfo.Equals( other.colorInfo );
        }

        public override int GetHashCode()
        {
            return HashCode.Combine( this.borderStyle, this.colorInfo );
        }

        #region Internal Methods

        /// <summary>
        /// Sets the style and, when one was read, the color on the format.
        /// </summary>
        internal void ApplyTo( WorkbookLoadManager loadManager, WorksheetCellFormatData formatData, CellFormatValue styleValue, CellFormatValue colorValue )
        {
            if ( this.borderStyle != CellBorderLineStyle.Default )
                formatData.SetValue( styleValue, this.borderStyle );

            if ( this.colorInfo.IsDefault == false )
                formatData.SetValue( colorValue, this.colorInfo.ResolveColorInfo( loadManager ) );
        }

        /// <summary>
        /// A side with no line (None) gets no color; an unset color stays default.
        /// </summary>
        internal static BorderStyleInfo CreateBorderStyleInfo( WorkbookSaveManager saveManager, CellBorderLineStyle style, WorkbookColorInfo color )
        {
            BorderStyleInfo instance = new BorderStyleInfo();
            instance.BorderStyle = style;

            if ( style != CellBorderLineStyle.None )
                instance.ColorInfo = ColorInfo.CreateColorInfo( saveManager, color, ColorableItem.CellBorder );

            return instance;
        }

        #endregion Internal Methods

        #region Private Variables

        private CellBorderLineStyle borderStyle = CellBorderLineStyle.Default;
        private ColorInfo colorInfo = new ColorInfo();

        #endregion Private Variables
    }
}
