using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// A dxf element: a differential format, holding only the font, number format, fill,
    /// alignment, border and protection values it sets.
    /// </summary>
    internal class DxfInfo
    {
        #region Constructors

        /// <summary>
        /// An empty dxf that the child elements fill while loading.
        /// </summary>
        public DxfInfo()
        {
        }

        /// <summary>
        /// The dxf element of a differential format, for saving.
        /// </summary>
        public DxfInfo( WorkbookSaveManagerExcel2007 saveManager, WorksheetCellFormatData dxf )
        {
            WorkbookFontData font = dxf.FontInternal.Element;
            if ( font.IsEmpty == false )
                this.Font = font;

            if ( dxf.IsValueSet( CellFormatValue.FormatString ) )
            {
                this.NumberFormat = new SerializationNumberFormatInfo();
                this.NumberFormat.FormatId = (uint)dxf.FormatStringIndex;
                this.NumberFormat.FormatCode = dxf.FormatString;
            }

            this.Fill = FillInfo.CreateFillInfo( saveManager, dxf );
            this.Alignment = AlignmentInfo.CreateAlignmentInfo( dxf );

            if ( dxf.IsAnyBorderPropertySet() )
                this.Border = BorderInfo.CreateBorderInfo( saveManager, dxf );

            if ( dxf.Locked != ExcelDefaultableBoolean.Default || dxf.Hidden != ExcelDefaultableBoolean.Default )
            {
                this.Protection = new ProtectionInfo();
                if ( dxf.Locked != ExcelDefaultableBoolean.Default )
                    this.Protection.Locked = dxf.Locked == ExcelDefaultableBoolean.True;
                if ( dxf.Hidden != ExcelDefaultableBoolean.Default )
                    this.Protection.Hidden = dxf.Hidden == ExcelDefaultableBoolean.True;
            }
        }

        #endregion Constructors

        #region Internal Properties

        public AlignmentInfo Alignment { get; set; }

        public BorderInfo Border { get; set; }

        public FillInfo Fill { get; set; }

        public WorkbookFontData Font { get; set; }

        /// <summary>
        /// The color of the dxf's font, resolved when the format is built.
        /// </summary>
        public ColorInfo FontColorInfo { get; set; }

        public SerializationNumberFormatInfo NumberFormat { get; set; }

        public ProtectionInfo Protection { get; set; }

        #endregion Internal Properties

        #region Internal Methods

        /// <summary>
        /// Builds the differential format; values the dxf does not hold stay unset.
        /// </summary>
        internal WorksheetCellFormatData ToCellFormat( WorkbookLoadManager loadManager )
        {
            WorksheetCellFormatData formatData = loadManager.Workbook.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.DifferentialFormat );

            if ( this.Font != null )
                formatData.FontInternal.SetFontFormatting( this.Font );

            if ( this.FontColorInfo != null && this.FontColorInfo.IsDefault == false )
                formatData.Font.ColorInfo = this.FontColorInfo.ResolveColorInfo( loadManager );

            if ( this.NumberFormat != null )
                formatData.FormatStringIndex = (int)this.NumberFormat.FormatId;

            if ( this.Fill != null )
                this.Fill.ApplyTo( loadManager, formatData );

            if ( this.Alignment != null )
                this.Alignment.ApplyTo( formatData );

            if ( this.Border != null )
                this.Border.ApplyTo( loadManager, formatData );

            if ( this.Protection != null )
                this.Protection.ApplyTo( formatData );

            return formatData;
        }

        #endregion Internal Methods
    }
}
