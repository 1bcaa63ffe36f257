using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// The alignment element of an xf or dxf. A new instance holds the values the file format
    /// uses when the element is missing (General, Bottom, no rotation, no indent).
    /// </summary>
    internal class AlignmentInfo
    {
        #region Internal Properties

        public HorizontalCellAlignment Horizontal { get; set; } = HorizontalCellAlignment.General;

        public uint? Indent { get; set; }

        /// <summary>
        /// Every value equals the one used when no alignment element is written.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return ( this.Horizontal == HorizontalCellAlignment.General || this.Horizontal == HorizontalCellAlignment.Default ) &&
                    ( this.Vertical == VerticalCellAlignment.Bottom || this.Vertical == VerticalCellAlignment.Default ) &&
                    this.TextRotation.GetValueOrDefault() == 0 &&
                    this.WrapText == false &&
                    this.Indent.GetValueOrDefault() == 0 &&
                    this.RelativeIndent.GetValueOrDefault() == 0 &&
                    this.JustifyLastLine == false &&
                    this.ShrinkToFit == false &&
                    this.ReadingOrder.GetValueOrDefault() == 0;
            }
        }

        public bool JustifyLastLine { get; set; }

        public uint? ReadingOrder { get; set; }

        public int? RelativeIndent { get; set; }

        public bool ShrinkToFit { get; set; }

        public uint? TextRotation { get; set; }

        public VerticalCellAlignment Vertical { get; set; } = VerticalCellAlignment.Bottom;

        public bool WrapText { get; set; }

        #endregion Internal Properties

        #region Internal Methods

        /// <summary>
        /// Sets the alignment values on the format. A differential format takes only the values
        /// that differ from the file defaults, since the reader fills in General and Bottom.
        /// </summary>
        internal void ApplyTo( WorksheetCellFormatData formatData )
        {
            bool all = formatData.Type != WorksheetCellFormatType.DifferentialFormat;

            if ( all || ( this.Horizontal != HorizontalCellAlignment.General && this.Horizontal != HorizontalCellAlignment.Default ) )
                formatData.Alignment = this.Horizontal;

            if ( all || ( this.Vertical != VerticalCellAlignment.Bottom && this.Vertical != VerticalCellAlignment.Default ) )
                formatData.VerticalAlignment = this.Vertical;

            if ( all || this.TextRotation.HasValue )
                formatData.Rotation = (int)this.TextRotation.GetValueOrDefault();

            if ( all || this.Indent.HasValue )
                formatData.Indent = Math.Min( (int)this.Indent.GetValueOrDefault(), WorksheetCellFormatData.MaxIndent );

            if ( all || this.WrapText )
                formatData.WrapText = XlsxUtilities.ToExcelDefaultableBoolean( this.WrapText );

            if ( all || this.ShrinkToFit )
                formatData.ShrinkToFit = XlsxUtilities.ToExcelDefaultableBoolean( this.ShrinkToFit );
        }

        /// <summary>
        /// The alignment a format shows: resolved against the style for a cell or style format, and
        /// only the values it sets for a differential format (null when it sets none).
        /// </summary>
        public static AlignmentInfo CreateAlignmentInfo( WorksheetCellFormatData formatData )
        {
            AlignmentInfo instance = new AlignmentInfo();

            if ( formatData.Type != WorksheetCellFormatType.DifferentialFormat )
            {
                instance.Horizontal = formatData.AlignmentResolved;
                instance.Vertical = formatData.VerticalAlignmentResolved;
                instance.TextRotation = (uint)Math.Max( 0, formatData.RotationResolved );
                instance.Indent = (uint)Math.Max( 0, formatData.IndentResolved );
                instance.WrapText = formatData.WrapTextResolved == ExcelDefaultableBoolean.True;
                instance.ShrinkToFit = formatData.ShrinkToFitResolved == ExcelDefaultableBoolean.True;
            }
            else
            {
                instance.Horizontal = formatData.Alignment;
                instance.Vertical = formatData.VerticalAlignment;
                if ( formatData.Rotation >= 0 )
                    instance.TextRotation = (uint)formatData.Rotation;
                if ( formatData.Indent >= 0 )
                    instance.Indent = (uint)formatData.Indent;
                instance.WrapText = formatData.WrapText == ExcelDefaultableBoolean.True;
                instance.ShrinkToFit = formatData.ShrinkToFit == ExcelDefaultableBoolean.True;

                if ( instance.IsDefault )
                    return null;
            }

            // Values at their defaults are left out of the element.
            if ( instance.TextRotation == 0 )
                instance.TextRotation = null;
            if ( instance.Indent == 0 )
                instance.Indent = null;

            return instance;
        }

        #endregion Internal Methods
    }
}
