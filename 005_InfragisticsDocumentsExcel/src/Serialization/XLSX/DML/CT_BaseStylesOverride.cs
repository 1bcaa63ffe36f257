/*
 * Holds DrawingML theme data read from or written to XLSX parts: a base-styles override, an empty
 * marker element, a color-mapping override, a list of extra color schemes and a clipboard style
 * sheet. The SetProperty methods shown receive a child value tagged with an ElementPropertyIds
 * value and store it in the matching property. They use an "as" cast, so a value of the wrong type
 * is stored as null, and they ignore any id they do not handle. Every ToString returns the runtime
 * type name.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;

    /// <summary>
    /// Groups three optional theme parts: a color scheme, a font scheme and a format scheme held as
    /// CT_StyleMatrix. Each is null until it is assigned.
    /// </summary>
    internal class CT_BaseStylesOverride : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_ColorScheme clrSchemeField;
        private CT_FontScheme fontSchemeField;
        private CT_StyleMatrix fmtSchemeField;

        public CT_ColorScheme ClrScheme
        {
            get
            {
                return this.clrSchemeField;
            }
            set
            {
                this.clrSchemeField = value;
            }
        }

        public CT_FontScheme FontScheme
        {
            get
            {
                return this.fontSchemeField;
            }
            set
            {
                this.fontSchemeField = value;
            }
        }

        public CT_StyleMatrix FmtScheme
        {
            get
            {
                return this.fmtSchemeField;
            }
            set
            {
                this.fmtSchemeField = value;
            }
        }

        /// <summary>
        /// Each handled id overwrites its property, so if the same id arrives twice, the second
        /// value replaces the first. The calls can come in any order, because each id writes only
        /// its own field.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DrawingCustomColorPalette: this.ClrScheme = value as CT_ColorScheme; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DrawingFontScheme: this.FontScheme = value as CT_FontScheme; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DrawingFormatScheme: this.FmtScheme = value as CT_StyleMatrix; break;
            }
        }
        #region ToString
        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            // GetType gives the most-derived type, so a subclass reports its own name rather than
            // this one.
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
        #endregion // ToString
    }

    /// <summary>
    /// Has no fields, so an instance carries no data beyond its type, and ToString reports only
    /// that type's name.
    /// </summary>
    internal class CT_EmptyElement
    {
        #region ToString
        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
        #endregion // ToString
    }

    internal partial class CT_ColorMappingOverride : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Typed as object, so any value can be stored here, and a reader must check its runtime
        /// type before casting.
        /// </summary>
        private object itemField;
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
        #region ToString
        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
        #endregion // ToString
    }

    /// <summary>
    /// Unlike the other holders here, its SetProperty appends rather than replaces, so repeated
    /// entries accumulate in the order they arrive.
    /// </summary>
    internal class CT_ColorSchemeList : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {

        /// <summary>
        /// The constructor creates this list, so it starts empty.
        /// </summary>
        private System.Collections.Generic.List<CT_ColorSchemeAndMapping> extraClrSchemeField;

        public CT_ColorSchemeList()
        {
            this.extraClrSchemeField = new System.Collections.Generic.List<CT_ColorSchemeAndMapping>();
        }

        public System.Collections.Generic.List<CT_ColorSchemeAndMapping> ExtraClrScheme
        {
            get
            {
                return this.extraClrSchemeField;
            }
            // Replacing the list discards all entries added so far. Assigning null makes the next
            // SetProperty call throw a NullReferenceException when it calls Add.
            set
            {
                this.extraClrSchemeField = value;
            }
        }

        #region ISupportSetProperty

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case OfficeOpenXml.Core.ElementPropertyIds.DrawingColorSchemeAndMapping:
                    // Adds to the list the constructor creates. A value of the wrong type is added
                    // as a null entry.
                    this.ExtraClrScheme.Add(value as CT_ColorSchemeAndMapping);
                    break;
            }
        } // SetProperty
        #endregion // ISupportSetProperty

        #region ToString
        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
        #endregion // ToString
    }

    /// <summary>
    /// Pairs a set of theme elements (CT_BaseStyles) with a color mapping. Both start null and are
    /// filled through SetProperty or the property setters.
    /// </summary>
    internal class CT_ClipboardStyleSheet : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_BaseStyles themeElementsField;
        private CT_ColorMapping clrMapField;

        public CT_BaseStyles ThemeElements
        {
            get
            {
                return this.themeElementsField;
            }
            set
            {
                this.themeElementsField = value;
            }
        }

        public CT_ColorMapping ClrMap
        {
            get
            {
                return this.clrMapField;
            }
            set
            {
                this.clrMapField = value;
            }
        }

        #region ISupportSetProperty

        /// <summary>
        /// The two ids set separate fields, so either may arrive first. A repeated id keeps only
        /// the last value it received.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case OfficeOpenXml.Core.ElementPropertyIds.DrawingColorMap: this.ClrMap = value as CT_ColorMapping; break;
                case OfficeOpenXml.Core.ElementPropertyIds.DrawingThemeElements: this.ThemeElements = value as CT_BaseStyles; break;
            }
        }
        #endregion // ISupportSetProperty

        #region ToString
        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
        #endregion // ToString
    }
}
