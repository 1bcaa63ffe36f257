using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// A cellStyle element: a named style and the index of its style xf.
    /// </summary>
    internal class StyleInfo
    {
        #region Constructors

        /// <summary>
        /// The Normal style on style xf 0, used when a file names no styles.
        /// </summary>
        public StyleInfo()
        {
            this.Name = "Normal";
            this.BuiltinId = 0;
        }

        /// <summary>
        /// The cellStyle element of a workbook style. The style's format must already have been
        /// added, so its style xf index is known.
        /// </summary>
        public StyleInfo( WorkbookSaveManager saveManager, WorkbookStyle style )
        {
            this.CellStyleXfId = saveManager.GetStyleFormatIndex( style );
            this.Name = style.Name;
            this.Hidden = style.IsHidden;

            WorkbookBuiltInStyle builtInStyle = style as WorkbookBuiltInStyle;
            if ( builtInStyle != null )
            {
                this.BuiltinId = (uint)builtInStyle.Type;
                // The level is only meaningful for the outline styles; a missing level reads as 0.
                if ( builtInStyle.OutlineLevel != 0 )
                    this.OutlineStyle = builtInStyle.OutlineLevel;
                this.CustomBuiltin = builtInStyle.IsCustomized;
            }
        }

        #endregion Constructors

        #region Internal Properties

        public uint? BuiltinId { get; set; }

        public int CellStyleXfId { get; set; }

        public bool CustomBuiltin { get; set; }

        public bool Hidden { get; set; }

        public string Name { get; set; }

        public uint? OutlineStyle { get; set; }

        #endregion Internal Properties
    }
}
