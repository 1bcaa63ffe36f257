/*
 * Carries a custom geometry, a preset geometry, or both, and writes whichever are present. Values
 * arrive through SetProperty keyed by ElementPropertyIds. HasProperty accepts exactly the CustGeom
 * and PrstGeom ids and rejects all others.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_Geometry
    {
        #region Infragistics Source Cleanup (Region)




        public CT_CustomGeometry2D CustGeom { get; set; }
        public CT_PresetGeometry2D PrstGeom { get; set; }


        /// <summary>
        /// The is not null pattern tests for a null reference without calling any user-defined
        /// equality operator the CT_ types might declare. CustGeom is written before PrstGeom, and
        /// both are written if both are set.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.CustGeom is not null)
                this.CustGeom.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/custGeom");
            if (this.PrstGeom is not null)
                this.PrstGeom.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstGeom");
        }

        /// <summary>
        /// The as cast stores null for a value of the wrong type. For example, passing a
        /// CT_PresetGeometry2D with the CustGeom id clears CustGeom unless that type derives from
        /// CT_CustomGeometry2D. Unlisted ids change nothing.
        /// </summary>
        public void SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CustGeom:
                    this.CustGeom = value as CT_CustomGeometry2D;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PrstGeom:
                    this.PrstGeom = value as CT_PresetGeometry2D;
                    break;
            }
        }

        public bool HasProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CustGeom:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PrstGeom:
                    return true;
            }

            return false;
        }

        #endregion // Infragistics Source Cleanup (Region)
    }
}
