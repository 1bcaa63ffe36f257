/*
 * Holds optional FlatTx and Sp3d objects and writes the non-null ones. SetProperty stores each
 * parsed child by its id, Save emits them, and HasProperty lists exactly the two ids that
 * SetProperty handles.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_Text3D
    {
        #region Infragistics Source Cleanup (Region)




        public CT_FlatText FlatTx { get; set; }

        public CT_Shape3D Sp3d { get; set; }


        /// <summary>
        /// FlatTx precedes Sp3d in the output, each under its own fixed qualified element name. If
        /// both slots are null, nothing is written.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.FlatTx != null)
                this.FlatTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/flatTx");
            if (this.Sp3d != null)
                this.Sp3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/sp3d");
        }

        /// <summary>
        /// The as cast makes a wrongly typed value clear the slot instead of throwing. Ids other
        /// than FlatTx and Sp3d leave both properties unchanged.
        /// </summary>
        public void SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FlatTx:
                    this.FlatTx = value as CT_FlatText;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Sp3d:
                    this.Sp3d = value as CT_Shape3D;
                    break;
            }
        }

        public bool HasProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId)
        {
            switch (propId)
            {

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FlatTx:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Sp3d:
                    return true;
            }

            return false;
        }

        #endregion // Infragistics Source Cleanup (Region)
    }
}
