/*
 * Holds the six alternative color members of a DrawingML color choice and writes out the ones that
 * are set. A reader passes each parsed child to SetProperty with its ElementPropertyIds value, and
 * the switch stores it in the matching typed property. Save later emits whatever was stored.
 * HasProperty returns true for exactly the six ids that SetProperty assigns, and false for every
 * other id, so the two switches must stay in step.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_ColorChoice_DML
    {
        #region Infragistics Source Cleanup (Region)













        #region Properties

        /// <summary>
        /// Each of these six properties stays null until SetProperty or a direct assignment fills
        /// it. A null property is skipped by Save, so it leaves no element in the output.
        /// </summary>
        public CT_HslColor HslClr { get; set; }
        
        public CT_PresetColor PrstClr { get; set; }
        
        public CT_SchemeColor_DML SchemeClr { get; set; }
        
        public CT_ScRgbColor ScrgbClr { get; set; }
        
        public CT_SRgbColor_DML SrgbClr { get; set; }
        
        public CT_SystemColor SysClr { get; set; }

        #endregion // Properties


        /// <summary>
        /// Writes every non-null member in a fixed order: HSL, preset, scheme, scRGB, sRGB, then
        /// system. Nothing here limits the choice to one member, so two set members produce two
        /// child elements. Unlike the other groups in this folder, each child's Save is called with
        /// three arguments and no name string. If all six are null, nothing is written.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
        {
            if (this.HslClr != null)
                this.HslClr.Save(partManager, saveManager, writer);
            if (this.PrstClr != null)
                this.PrstClr.Save(partManager, saveManager, writer);
            if (this.SchemeClr != null)
                this.SchemeClr.Save(partManager, saveManager, writer);
            if (this.ScrgbClr != null)
                this.ScrgbClr.Save(partManager, saveManager, writer);
            if (this.SrgbClr != null)
                this.SrgbClr.Save(partManager, saveManager, writer);
            if (this.SysClr != null)
                this.SysClr.Save(partManager, saveManager, writer);
        }

        /// <summary>
        /// The value is converted with as, so a value of any other type stores null. For example,
        /// passing a CT_PresetColor with the SchemeClr id clears SchemeClr unless that object
        /// derives from CT_SchemeColor_DML. An id that is not listed falls through the switch and
        /// changes nothing.
        /// </summary>
        public void SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.HslClr:
                    this.HslClr = value as CT_HslColor;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PrstClr:
                    this.PrstClr = value as CT_PresetColor;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SchemeClr:
                    this.SchemeClr = value as CT_SchemeColor_DML;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ScrgbClr:
                    this.ScrgbClr = value as CT_ScRgbColor;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SrgbClr:
                    this.SrgbClr = value as CT_SRgbColor_DML;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SysClr:
                    this.SysClr = value as CT_SystemColor;
                    break;


            }
        }

        /// <summary>
        /// The six case labels must match the six SetProperty cases. An id listed here but not
        /// there would be reported as handled while its value was dropped.
        /// </summary>
        public bool HasProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.HslClr:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PrstClr:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SchemeClr:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ScrgbClr:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SrgbClr:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SysClr:
                    return true;
            }

            return false;
        }

        #endregion // Infragistics Source Cleanup (Region)
    }
}
