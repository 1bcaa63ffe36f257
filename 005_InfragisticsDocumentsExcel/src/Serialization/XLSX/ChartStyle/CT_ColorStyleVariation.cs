/*
 * Represents one variation of a color style as a color object whose only content is its modifier
 * group. Save writes a variation element with the cs prefix, writes the group inside it when one
 * exists, and then closes the element. SetProperty passes property values on to that same group.
 */
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class CT_ColorStyleVariation : CT_DMLColorBase, ISupportSetProperty
    {
        #region Constructors
        public CT_ColorStyleVariation() : base()
        {
        }
        #endregion

        #region Methods
        #region Public Methods
        #region Overrides
        /// <summary>
        /// No attributes are written, so a variation with a null group produces an empty variation
        /// element.
        /// </summary>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            writer.WriteStartElement(ChartStyleElements.variation, "cs");
            if (this.Group != null)
            {
                this.Group.Save(partManager, saveManager, writer, null);
            }

            writer.WriteEndElement();
        }
        #endregion

        #region Interface Implementation
        // ISupportSetProperty
        public void SetProperty(ElementPropertyIds propId, object value) // ISupportSetProperty
        {
            // When there is no group the value is dropped silently, because this class declares no
            // property of its own to hold it.
            if (this.Group != null)
            {
                this.Group.SetProperty(propId, value);
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Uses the runtime type, so a subclass instance reports the subclass's name.
        /// </summary>
        public override string ToString()
        {
            Type t = this.GetType();
            if (t != null)
            {
                return t.Name;
            }
            else
            {
                return base.ToString();
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
