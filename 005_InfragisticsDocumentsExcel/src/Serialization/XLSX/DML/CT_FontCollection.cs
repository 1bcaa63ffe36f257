/*
 * Holds the Latin, Ea and Cs text fonts, a list of supplemental fonts and an extension list,
 * filled by the reader through SetProperty. Each call replaces one of the three single fonts,
 * while supplemental fonts build up in arrival order in a list created when the first one arrives.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_FontCollection
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_TextFont latinField;
        private CT_TextFont eaField;
        private CT_TextFont csField;
        /// <summary>
        /// Null until the first Font child arrives, so a collection with no supplemental fonts
        /// keeps null here rather than an empty list.
        /// </summary>
        private List<CT_SupplementalFont> fontField;
        private CT_OfficeArtExtensionList extLstField;
        public CT_FontCollection()
        {
        }
        public CT_TextFont Latin { get { return latinField; } set { latinField = value; } }
        public CT_TextFont Ea { get { return eaField; } set { eaField = value; } }
        public CT_TextFont Cs { get { return csField; } set { csField = value; } }
        public List<CT_SupplementalFont> Font { get { return fontField; } set { fontField = value; } }
        public CT_OfficeArtExtensionList ExtLst { get { return extLstField; } set { extLstField = value; } }
        /// <summary>
        /// Ids not listed are ignored. The as casts store null for values of the wrong type, and a
        /// repeated Latin, Ea or Cs replaces the earlier font.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Cs:
                    this.Cs = value as CT_TextFont;
                break;
                
                case ElementPropertyIds.Ea:
                    this.Ea = value as CT_TextFont;
                break;
                                    
                case ElementPropertyIds.Font:
                    // The list is created on the first supplemental font; a value of the
                    // wrong type is added as null.
                    if (this.Font == null)
                        this.Font = new List<CT_SupplementalFont>();
                    this.Font.Add(value as CT_SupplementalFont);
                break;
                
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                break;
                
                case ElementPropertyIds.Latin:
                    this.Latin = value as CT_TextFont;
                break;
                
            }
        }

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
