/*
 * Writes a DrawingML format scheme for a saved workbook: the static Save has the style matrix
 * serialize itself through the part manager's XML write manager, together with the save manager.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal class FormatSchemeSerializer
    {
        public FormatSchemeSerializer(Worksheet ws)
        {
            Worksheet = ws;
        }
        /// <summary>
        /// The worksheet is only stored here; Save is static and does not read it.
        /// </summary>
        public Worksheet Worksheet { get; private set; }

        public static void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager,
            CT_StyleMatrix fmtScheme )
        {
            var xmlWrite = partManager.XmlWriteManager;

            fmtScheme.Save(partManager, saveManager, xmlWrite, "http://purl.oclc.org/ooxml/drawingml/main/fmtScheme");
        }
    }
}
