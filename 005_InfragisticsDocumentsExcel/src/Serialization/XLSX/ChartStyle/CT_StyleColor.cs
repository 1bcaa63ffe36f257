/*
 * Represents a style color whose val attribute may hold a number, a known name or other text,
 * together with an optional group of color modifiers. Read builds an instance from the current
 * element's attributes only. Save first writes the styleClr element through ChartStyleUtils, then
 * the group, and finally ends an element using the given writer.
 */
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class CT_StyleColor : CT_DMLColorBase, ISupportSetProperty
    {
        #region Constructors
        public CT_StyleColor() : base()
        {
        }
        #endregion
        #region Properties
        /// <summary>
        /// Null when the element had no val attribute.
        /// </summary>
        public ST_StyleColorVal Val
        {
            get;
            set;
        }
        #endregion

        #region Methods
        #region Internal Methods
        /// <summary>
        /// Only the val attribute is read and all others are skipped; if val is missing, the
        /// returned object's Val is null.
        /// </summary>
        internal static CT_StyleColor Read(XmlPartManagerBase partManager)
        {
            ST_StyleColorVal val = null;

            foreach (AttributeValue attribVal in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attribName = attribVal.AttributeName.GetStrictQualifiedName(((PartManagerBase)partManager).DocumentManager);
                if (attribName == ChartStyleAttributes.val)
                {
                    // Does not throw on unexpected text; ST_StyleColorVal falls back to storing
                    // the raw text.
                    val = ST_StyleColorVal.Parse(attribVal.Value);
                }
            }

            return new CT_StyleColor() { Val = val };
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The steps must run in this order. The group is written after whatever
        /// Write_CT_StyleColor emits, and WriteEndElement then closes the innermost open element.
        /// </summary>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            ChartStyleUtils.Write_CT_StyleColor(partManager, ChartStyleElements.styleClr, this.Val);
            if (this.Group != null)
            {
                this.Group.Save(partManager, saveManager, writer, null);
            }

            writer.WriteEndElement();
        }
        #endregion

        #region Overrides
        #region ToString
        public override string ToString()
        {
            Type t = GetType();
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

        #region ISupportSetProperty Members
        /// <summary>
        /// Forwards the value to Group in the same way as CT_ColorStyleVariation, and ignores it
        /// when Group is null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value) // ISupportSetProperty
        {
            if (this.Group != null)
            {
                this.Group.SetProperty(propId, value);
            }
        }
        #endregion
        #endregion
    }
}
