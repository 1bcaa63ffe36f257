/*
 * Holds a CT_EffectProperties object and a CT_StyleMatrixReference_DML object and writes whichever
 * are set. Both arrive through SetProperty by ElementPropertyIds value. HasProperty reports the
 * same two ids.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_ThemeableEffectStyle
    {
        #region Infragistics Source Cleanup (Region)




        public CT_EffectProperties Effect { get; set; }
        public CT_StyleMatrixReference_DML EffectRef { get; set; }


        /// <summary>
        /// Effect is written before EffectRef. The is not null tests check only the references,
        /// without calling any user-defined equality operator. Both elements are written if both
        /// are set.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.Effect is not null)
                this.Effect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effect");
            if (this.EffectRef is not null)
                this.EffectRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effectRef");
        }

        public void SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // ElementPropertyIds.Effect is the same id that EG_Effect uses to store a
                // CT_EffectReference. Here it stores a CT_EffectProperties, so the group that
                // receives the call decides the type.
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Effect:
                    this.Effect = value as CT_EffectProperties;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.EffectRef:
                    this.EffectRef = value as CT_StyleMatrixReference_DML;
                    break;
            }
        }

        /// <summary>
        /// Returns true for exactly the two ids that SetProperty assigns.
        /// </summary>
        public bool HasProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Effect:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.EffectRef:
                    return true;
            }

            return false;
        }

        #endregion // Infragistics Source Cleanup (Region)
    }
}
