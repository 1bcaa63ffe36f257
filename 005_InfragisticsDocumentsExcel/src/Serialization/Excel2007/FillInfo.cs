using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// A fill element of the styles part, holding a pattern fill or a gradient fill. Equal fills
    /// are written once and shared by index.
    /// </summary>
    internal class FillInfo
    {
        #region Internal Properties

        public GradientFillInfo GradientFill { get; set; }

        public PatternFillInfo PatternFill { get; set; }

        #endregion Internal Properties

        public override bool Equals( object obj )
        {
            FillInfo other = obj as FillInfo;
            if ( other == null )
                return false;

            return object.Equals( this.PatternFill, other.PatternFill ) &&
                object.Equals( this.GradientFill, other.GradientFill );
        }

        public override int GetHashCode()
        {
            return HashCode.Combine( this.PatternFill, this.GradientFill );
        }

        #region Internal Methods

        /// <summary>
        /// Sets the fill on the format; a fill element with neither child leaves it unset.
        /// </summary>
        internal void ApplyTo( WorkbookLoadManager loadManager, WorksheetCellFormatData formatData )
        {
            CellFill fill = null;

            if ( this.GradientFill != null )
                fill = this.GradientFill.ToCellFill( loadManager );
            else if ( this.PatternFill != null )
                fill = this.PatternFill.ToCellFill( loadManager, formatData );

            if ( fill != null )
                formatData.Fill = fill;
        }

        /// <summary>
        /// The fill a format shows: resolved against its style for a cell or style format, and its
        /// own fill for a differential format (null when it has none).
        /// </summary>
        internal static FillInfo CreateFillInfo( WorkbookSaveManager saveManager, WorksheetCellFormatData formatData )
        {
            CellFill fill = formatData.Type == WorksheetCellFormatType.DifferentialFormat
                ? formatData.Fill
                : formatData.FillResolved;

            if ( fill == null )
                return null;

            FillInfo instance = new FillInfo();

            CellFillGradient gradient = fill as CellFillGradient;
            if ( gradient != null )
                instance.GradientFill = GradientFillInfo.CreateGradientFillInfo( saveManager, gradient );
            else
                instance.PatternFill = PatternFillInfo.CreatePatternFillInfo( saveManager, (CellFillPattern)fill, formatData );

            return instance;
        }

        #endregion Internal Methods
    }
}
