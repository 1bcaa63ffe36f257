/*
 * Gathers the colour scheme, font scheme, format scheme and extension list that make up a set of
 * base styles. These are filled one child at a time as the reader hands parsed objects to
 * SetProperty. Each child is its own object that does its own attribute work, so this class only
 * holds references and parses nothing itself.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_BaseStyles
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_ColorScheme clrSchemeField;
        private CT_FontScheme fontSchemeField;
        private CT_StyleMatrix fmtSchemeField;
        private CT_OfficeArtExtensionList extLstField;
        public CT_BaseStyles()
        {
        }
        public CT_ColorScheme ClrScheme { get { return clrSchemeField; } set { clrSchemeField = value; } }
        public CT_FontScheme FontScheme { get { return fontSchemeField; } set { fontSchemeField = value; } }
        public CT_StyleMatrix FmtScheme { get { return fmtSchemeField; } set { fmtSchemeField = value; } }
        public CT_OfficeArtExtensionList ExtLst { get { return extLstField; } set { extLstField = value; } }
        /// <summary>
        /// Routes each child by id to its field. The as casts store null for a value of the wrong
        /// type, a repeated id replaces the earlier child, and ids not listed here are ignored.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.ClrScheme:
                    this.ClrScheme = value as CT_ColorScheme;
                break;
                                    
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                break;
                                    
                // The FmtScheme id carries a CT_StyleMatrix, the same type the FmtScheme property
                // holds.
                case ElementPropertyIds.FmtScheme:
                    this.FmtScheme = value as CT_StyleMatrix;
                break;
                                    
                case ElementPropertyIds.FontScheme:
                    this.FontScheme = value as CT_FontScheme;
                break;
                
            }
        }

        /// <summary>
        /// Returns the class name, "CT_BaseStyles", whatever schemes are set.
        /// </summary>
        public override string ToString()
        {
            System.Type type = this.GetType();
            if (type == null)
            {
                return base.ToString();
            }
            else
            {
                return type.Name;
            }
        }
    }
}
