using System;
using System.Drawing;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// The attributes of a CT_Color element (auto, indexed, rgb, theme, tint) kept as read, so the
    /// color can be resolved once the palette and theme are known.
    /// </summary>
    internal class ColorInfo
    {
        #region Internal Properties

        public bool? Auto
        {
            get { return this.auto; }
            set { this.auto = value; }
        }

        /// <summary>
        /// The font whose color this is, for the colors of the fonts element.
        /// </summary>
        public WorkbookFontData FontDataObject
        {
            get { return this.fontDataObject; }
            set { this.fontDataObject = value; }
        }

        public uint? Indexed
        {
            get { return this.indexed; }
            set { this.indexed = value; }
        }

        /// <summary>
        /// No attribute is set and the tint is 0 (or not a number).
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return !this.Auto.HasValue &&
                    !this.Indexed.HasValue &&
                    !this.RGB.HasValue &&
                    !this.Theme.HasValue &&
                    ( this.Tint == 0 || double.IsNaN( this.Tint ) );
            }
        }

        public ST_UnsignedIntHex? RGB
        {
            get { return this.rgb; }
            set { this.rgb = value; }
        }

        public uint? Theme
        {
            get { return this.theme; }
            set { this.theme = value; }
        }

        public double Tint
        {
            get { return this.tint; }
            set { this.tint = value; }
        }

        #endregion Internal Properties

        public override bool Equals( object obj )
        {
            ColorInfo other = obj as ColorInfo;
            if ( other == null )
                return false;

            return this.auto == other.auto &&
                this.indexed == other.indexed &&
                Nullable.Equals( this.rgb, other.rgb ) &&
                this.theme == other.theme &&
                this.tint.Equals( other.tint );
        }

        public override int GetHashCode()
        {
            return HashCode.Combine( this.auto, this.indexed, this.rgb.HasValue ? (uint)this.rgb.Value : 0u, this.theme, this.tint );
        }

        #region Internal Methods

        /// <summary>
        /// The file form of a workbook color: auto for automatic, an rgb value for a fixed color
        /// (a palette index for a system color, which has no fixed value), or a theme color; the
        /// tint goes with any of them. A null color gives null.
        /// </summary>
        internal static ColorInfo CreateColorInfo( WorkbookSaveManager saveManager, WorkbookColorInfo colorInfo, ColorableItem item )
        {
            if ( colorInfo == null )
                return null;

            ColorInfo instance = new ColorInfo();

            if ( colorInfo.IsAutomatic )
                instance.Auto = true;
            else if ( colorInfo.Color != null )
            {
                Color color = colorInfo.Color.Value;
                if ( Utilities.ColorIsSystem( color ) )
                    instance.Indexed = (uint)colorInfo.GetIndex( saveManager.Workbook, item );
                else
                    instance.RGB = new ST_UnsignedIntHex( (uint)Utilities.ColorToArgb( color ) );
            }
            else if ( colorInfo.ThemeColorType != null )
                instance.Theme = (uint)colorInfo.ThemeColorType.Value;

            if ( colorInfo.Tint != null )
                instance.Tint = colorInfo.Tint.Value;

            return instance;
        }

        /// <summary>
        /// Takes the attributes of a color read from a nested color element.
        /// </summary>
        internal void InitializeFrom( ColorInfo source, Workbook workbook )
        {
            if ( source == null )
                return;

            this.Auto = source.Auto;
            this.Indexed = source.Indexed;
            this.RGB = source.RGB;
            this.Theme = source.Theme;
            this.Tint = source.Tint;
        }

        /// <summary>
        /// The workbook color these attributes stand for. Auto comes first, then rgb, then theme,
        /// then indexed; with none of them the color is automatic. A tint of 0 means no tint.
        /// </summary>
        internal WorkbookColorInfo ResolveColorInfo( WorkbookLoadManager loadManager )
        {
            double? tintValue = ( this.Tint != 0 && !double.IsNaN( this.Tint ) ) ? this.Tint : (double?)null;

            if ( true == this.Auto )
                return WorkbookColorInfo.Automatic;

            if ( this.RGB != null )
                return new WorkbookColorInfo( Utilities.ColorFromArgb( (int)(uint)this.RGB.Value ), null, tintValue, true, false );

            if ( this.Theme != null )
                return new WorkbookColorInfo( null, (WorkbookThemeColorType)this.Theme.Value, tintValue, true, false );

            if ( this.Indexed != null )
                return new WorkbookColorInfo( loadManager.Workbook, (int)this.Indexed.Value );

            return WorkbookColorInfo.Automatic;
        }

        #endregion Internal Methods

        #region Private Variables

        private bool? auto;
        private WorkbookFontData fontDataObject;
        private uint? indexed;
        private ST_UnsignedIntHex? rgb;
        private uint? theme;
        private double tint;

        #endregion Private Variables
    }
}
