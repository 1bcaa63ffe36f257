using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// A patternFill element: the pattern and the fgColor and bgColor as the file stores them.
    /// </summary>
    internal class PatternFillInfo
    {
        #region Internal Properties

        public ColorInfo BackgroundColor { get; set; }

        public ColorInfo ForegroundColor { get; set; }

        /// <summary>
        /// Null when the patternType attribute is missing.
        /// </summary>
        public FillPatternStyle? PatternStyle { get; set; }

        #endregion Internal Properties

        public override bool Equals( object obj )
        {
            PatternFillInfo other = obj as PatternFillInfo;
            if ( other == null )
                return false;

            return this.PatternStyle == other.PatternStyle &&
                object.Equals( this.ForegroundColor, other.ForegroundColor ) &&
                object.Equals( this.BackgroundColor, other.BackgroundColor );
        }

        public override int GetHashCode()
        {
            return HashCode.Combine( this.PatternStyle, this.ForegroundColor, this.BackgroundColor );
        }

        #region Internal Methods

        /// <summary>
        /// A missing pattern means none in a cell or style format. In a differential format it
        /// means solid when a color is given, which is how a dxf writes a plain cell color.
        /// </summary>
        internal CellFill ToCellFill( WorkbookLoadManager loadManager, WorksheetCellFormatData formatData )
        {
            FillPatternStyle patternStyle;
            if ( this.PatternStyle.HasValue )
                patternStyle = this.PatternStyle.Value;
            else if ( formatData.Type == WorksheetCellFormatType.DifferentialFormat && ( this.BackgroundColor != null || this.ForegroundColor != null ) )
                patternStyle = FillPatternStyle.Solid;
            else
                patternStyle = FillPatternStyle.None;

            WorkbookColorInfo background = this.BackgroundColor != null ? this.BackgroundColor.ResolveColorInfo( loadManager ) : null;
            WorkbookColorInfo foreground = this.ForegroundColor != null ? this.ForegroundColor.ResolveColorInfo( loadManager ) : null;

            return new CellFillPattern( background, foreground, patternStyle, formatData, true );
        }

        /// <summary>
        /// Colors that are automatic are left out, which is what a missing color means on load. A
        /// solid differential fill is written as a bgColor with no patternType, as ToCellFill reads
        /// it back.
        /// </summary>
        internal static PatternFillInfo CreatePatternFillInfo( WorkbookSaveManager saveManager, CellFillPattern fill, WorksheetCellFormatData formatData )
        {
            PatternFillInfo instance = new PatternFillInfo();
            if ( fill.PatternStyle != FillPatternStyle.Solid || formatData.Type != WorksheetCellFormatType.DifferentialFormat )
                instance.PatternStyle = fill.PatternStyle;

            if ( fill.PatternStyle != FillPatternStyle.None )
            {
                instance.ForegroundColor = CreateFillColor( saveManager, fill.GetFileFormatForegroundColorInfo( formatData ) );
                instance.BackgroundColor = CreateFillColor( saveManager, fill.GetFileFormatBackgroundColorInfo( formatData ) );
            }

            return instance;
        }

        private static ColorInfo CreateFillColor( WorkbookSaveManager saveManager, WorkbookColorInfo color )
        {
            if ( color == null || color.IsAutomatic )
                return null;

            return ColorInfo.CreateColorInfo( saveManager, color, ColorableItem.CellFill );
        }

        #endregion Internal Methods
    }
}
