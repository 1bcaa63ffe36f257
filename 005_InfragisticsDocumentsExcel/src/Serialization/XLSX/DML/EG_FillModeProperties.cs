/*
 * Keeps an optional Stretch object and an optional Tile object and writes whichever are set.
 * SetProperty fills the two slots by ElementPropertyIds value, and HasProperty reports the same
 * two ids.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_FillModeProperties
    {
        #region Infragistics Source Cleanup (Region)





        #region Properties


        public CT_StretchInfoProperties Stretch { get; set; }


        public CT_TileInfoProperties Tile { get; set; }

        #endregion // Properties


        /// <summary>
        /// Stretch is written before Tile, each under its own fixed qualified element name. If both
        /// are set, both are written. If both are null, nothing is written.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.Stretch != null)
                this.Stretch.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/stretch");
            if (this.Tile != null)
                this.Tile.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tile");
        }

        /// <summary>
        /// The as cast turns a value of another type into null, which clears the slot. For example,
        /// a CT_TileInfoProperties passed with the Stretch id leaves Stretch null unless it derives
        /// from CT_StretchInfoProperties. Other ids are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Stretch:
                    this.Stretch = value as CT_StretchInfoProperties;
                    break;

                case ElementPropertyIds.Tile:
                    this.Tile = value as CT_TileInfoProperties;
                    break;

            }
        }

        /// <summary>
        /// The two case labels match the two SetProperty cases. Every other id returns false.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            switch (propId)
            {

                case ElementPropertyIds.Stretch:
                case ElementPropertyIds.Tile:
                    return true;
            }

            return false;
        }

        #endregion // Infragistics Source Cleanup (Region)
    }
}
