/*
 * Holds a CT_FontCollection in Font and a CT_FontReference in FontRef. Both are set by
 * ElementPropertyIds value through SetProperty. HasProperty reports the same two ids.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_ThemeableFontStyles
    {
        #region Infragistics Source Cleanup (Region)




        public CT_FontCollection Font { get; set; }
        public CT_FontReference FontRef { get; set; }


        /// <summary>
        /// The as cast stores null for a value of the wrong type. Ids other than Font and FontRef
        /// change nothing.
        /// </summary>
        public void SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Font:
                    this.Font = value as CT_FontCollection;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FontRef:
                    this.FontRef = value as CT_FontReference;
                    break;
            }
        }

        /// <summary>
        /// Returns true only for Font and FontRef, and false for every other id.
        /// </summary>
        public bool HasProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Font:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FontRef:
                    return true;
            }

            return false;
        }

        #endregion // Infragistics Source Cleanup (Region)
    }
}
