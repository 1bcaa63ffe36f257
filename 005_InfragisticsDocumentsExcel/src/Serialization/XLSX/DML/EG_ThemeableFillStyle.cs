/*
 * Holds a CT_FillProperties object and a CT_StyleMatrixReference_DML object and writes whichever
 * are set. Values arrive through SetProperty by ElementPropertyIds value. HasProperty reports the
 * same two ids.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_ThemeableFillStyle
    {
        #region Infragistics Source Cleanup (Region)




        public CT_FillProperties Fill { get; set; }
        public CT_StyleMatrixReference_DML FillRef { get; set; }


        /// <summary>
        /// Fill is written before FillRef, each under its own fixed qualified element name. If both
        /// are null, nothing is written.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.Fill is not null)
                this.Fill.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fill");
            if (this.FillRef is not null)
                this.FillRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillRef");
        }

        public void SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // ElementPropertyIds.Fill is also handled by EG_Effect, where it stores a
                // CT_FillEffect. Here it stores a CT_FillProperties, and any other type becomes
                // null through the as cast.
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Fill:
                    this.Fill = value as CT_FillProperties;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FillRef:
                    this.FillRef = value as CT_StyleMatrixReference_DML;
                    break;
            }
        }

        /// <summary>
        /// Returns true only for Fill and FillRef, matching SetProperty.
        /// </summary>
        public bool HasProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Fill:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FillRef:
                    return true;
            }

            return false;
        }

        #endregion // Infragistics Source Cleanup (Region)
    }
}
