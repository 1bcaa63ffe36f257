/*
 * Holds the start and end positions and the extension list of an audio CD element as the reader
 * builds it. The reader passes each parsed child to SetProperty along with an ElementPropertyIds
 * value, and SetProperty stores the child in the matching field.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_AudioCD
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_AudioCDTime stField;
        private CT_AudioCDTime endField;
        private CT_OfficeArtExtensionList extLstField;
        public CT_AudioCD()
        {
        }
        public CT_AudioCDTime St { get { return stField; } set { stField = value; } }
        public CT_AudioCDTime End { get { return endField; } set { endField = value; } }
        public CT_OfficeArtExtensionList ExtLst { get { return extLstField; } set { extLstField = value; } }
        /// <summary>
        /// Each case casts with as, so a value of the wrong type is stored as null instead of
        /// throwing. An id that is not listed leaves every field unchanged, and a repeated id
        /// replaces the earlier value.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // The end position comes in under the _end id, while the start position uses St.
                // Both hold a CT_AudioCDTime.
                case ElementPropertyIds._end:
                    this.End = value as CT_AudioCDTime;
                break;
                                    
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                break;
                                    
                case ElementPropertyIds.St:
                    this.St = value as CT_AudioCDTime;
                break;
                
            }
        }

        /// <summary>
        /// Returns only the class name, "CT_AudioCD", not the positions it holds.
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
