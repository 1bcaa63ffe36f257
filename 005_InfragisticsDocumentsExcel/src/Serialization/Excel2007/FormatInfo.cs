using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// An xf element of cellStyleXfs or cellXfs: indexes into the fonts, fills, borders and number
    /// formats, the apply flags, and its own alignment and protection.
    /// </summary>
    internal class FormatInfo
    {
        #region Internal Properties

        public AlignmentInfo Alignment { get; set; }

        public uint? BorderId { get; set; }

        /// <summary>
        /// The index of the style xf a cell xf is based on.
        /// </summary>
        public uint? CellStyleXfId { get; set; }

        public uint? FillId { get; set; }

        public uint? FontId { get; set; }

        /// <summary>
        /// The format built from this xf once the styles part is loaded.
        /// </summary>
        public WorksheetCellFormatData FormatDataObject { get; set; }

        public WorksheetCellFormatOptions FormatOptions { get; set; }

        public uint? NumFmtId { get; set; }

        public bool PivotButton { get; set; }

        public ProtectionInfo Protection { get; set; }

        public bool QuotePrefix { get; set; }

        #endregion Internal Properties

        #region Internal Methods

        /// <summary>
        /// Builds the format of this xf. A style xf takes every value it holds. A cell xf takes the
        /// values of the groups its apply flags name (the others come from its style) and is based
        /// on the style of its style xf, else the Normal style. The default style xf (index 0)
        /// holds every value, so a missing alignment or protection element gives the defaults.
        /// Fonts, fills, borders and, for cell xfs, the named styles must already be loaded.
        /// </summary>
        internal WorksheetCellFormatData CreateWorksheetCellFormatData( WorkbookLoadManagerExcel2007 loadManager, bool isStyleXf, bool isDefaultXf )
        {
            Workbook workbook = loadManager.Workbook;
            WorksheetCellFormatData formatData = workbook.CreateNewWorksheetCellFormatInternal(
                isStyleXf ? WorksheetCellFormatType.StyleFormat : WorksheetCellFormatType.CellFormat );

            if ( this.IsApplied( isStyleXf, WorksheetCellFormatOptions.ApplyFontFormatting ) &&
                this.FontId.HasValue && this.FontId.Value < loadManager.Fonts.Count )
                formatData.FontInternal.SetFontFormatting( loadManager.Fonts[ (int)this.FontId.Value ] );

            if ( this.IsApplied( isStyleXf, WorksheetCellFormatOptions.ApplyFillFormatting ) &&
                this.FillId.HasValue && this.FillId.Value < loadManager.Fills.Count )
                loadManager.Fills[ (int)this.FillId.Value ].ApplyTo( loadManager, formatData );

            if ( this.IsApplied( isStyleXf, WorksheetCellFormatOptions.ApplyBorderFormatting ) &&
                this.BorderId.HasValue && this.BorderId.Value < loadManager.Borders.Count )
                loadManager.Borders[ (int)this.BorderId.Value ].ApplyTo( loadManager, formatData );

            if ( this.IsApplied( isStyleXf, WorksheetCellFormatOptions.ApplyNumberFormatting ) &&
                this.NumFmtId.HasValue )
                formatData.FormatStringIndex = (int)this.NumFmtId.Value;

            AlignmentInfo alignment = this.Alignment;
            if ( alignment == null && isDefaultXf )
                alignment = new AlignmentInfo();
            if ( alignment != null && this.IsApplied( isStyleXf, WorksheetCellFormatOptions.ApplyAlignmentFormatting ) )
                alignment.ApplyTo( formatData );

            ProtectionInfo protection = this.Protection;
            if ( protection == null && isDefaultXf )
                protection = new ProtectionInfo() { Locked = true, Hidden = false };
            if ( protection != null && this.IsApplied( isStyleXf, WorksheetCellFormatOptions.ApplyProtectionFormatting ) )
                protection.ApplyTo( formatData );

            if ( isStyleXf == false )
            {
                WorkbookStyle style = null;
                if ( this.CellStyleXfId.HasValue )
                    loadManager.StylesByCellStyleXfId.TryGetValue( (int)this.CellStyleXfId.Value, out style );

                formatData.Style = style ?? workbook.Styles.NormalStyle;
            }

            formatData.SetFormatOptionsInternal( this.FormatOptions );

            return formatData;
        }

        private bool IsApplied( bool isStyleXf, WorksheetCellFormatOptions option )
        {
            return isStyleXf || ( this.FormatOptions & option ) == option;
        }

        #endregion Internal Methods
    }
}
