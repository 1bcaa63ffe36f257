/*
 * Holds the three members NoAutofit, NormAutofit and SpAutoFit. SetProperty fills them by
 * ElementPropertyIds, Save writes the non-null ones, and HasProperty names the same three ids. No
 * setter clears the other two, so the three slots are independent, and each keeps its value until
 * its own id is set again.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_TextAutofit
    {
        #region Infragistics Source Cleanup (Region)




        public CT_TextNoAutofit NoAutofit { get; set; }

        public CT_TextNormalAutofit NormAutofit { get; set; }

        public CT_TextShapeAutofit SpAutoFit { get; set; }


        /// <summary>
        /// Writes in the fixed order NoAutofit, NormAutofit, SpAutoFit. For example, with
        /// NormAutofit and SpAutoFit both set, two elements are written, normAutofit first and
        /// spAutoFit second. With all three null, nothing is written.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.NoAutofit != null)
                this.NoAutofit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/noAutofit");
            if (this.NormAutofit != null)
                this.NormAutofit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/normAutofit");
            if (this.SpAutoFit != null)
                this.SpAutoFit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spAutoFit");
        }

        /// <summary>
        /// Each id maps to the property with the same name. The as cast turns a wrongly typed value
        /// into null, and unknown ids change nothing. Setting one member never resets the others.
        /// </summary>
        public void SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.NoAutofit:
                    this.NoAutofit = value as CT_TextNoAutofit;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.NormAutofit:
                    this.NormAutofit = value as CT_TextNormalAutofit;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SpAutoFit:
                    this.SpAutoFit = value as CT_TextShapeAutofit;
                    break;
            }
        }

        /// <summary>
        /// Returns true only for the three ids handled by SetProperty, and false for every other
        /// id.
        /// </summary>
        public bool HasProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.NoAutofit:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.NormAutofit:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SpAutoFit:
                    return true;
            }

            return false;
        }

        #endregion // Infragistics Source Cleanup (Region)
    }
}
