/*
 * Carries the scaling settings of a category axis, which here consist only of a gap width ratio.
 * Read collects the gapWidth attribute from the reader's current element into an out value. Write
 * starts an element under the cx prefix and emits that attribute only when a value is given.
 */
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_CategoryAxisScaling
    {
        #region Members



        /// <summary>
        /// Null means the gapWidth attribute was absent.
        /// </summary>
        private ST_GapWidthRatio gapWidthField;
        #endregion //Members

        #region Public Properties

        public ST_GapWidthRatio GapWidth
        {
            get
            {
                return this.gapWidthField;
            }
            set
            {
                this.gapWidthField = value;
            }
        }






        #endregion //Public Properties

        #region Methods

        #region Static

        #region Read_Element
        /// <summary>
        /// Starts from null and is overwritten for each gapWidth attribute seen, so an element
        /// without one stays null. Turning the text into a ratio is left to ST_GapWidthRatio.Parse,
        /// and a repeated attribute keeps the last parsed value.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager,out ST_GapWidthRatio gapWidth)
        {



            gapWidth = null; foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {

                var attrName = attr.AttributeName;
                var name = attrName.GetStrictQualifiedName(partManager.DocumentManager);





                switch (name)
                {









                    case "gapWidth":





                        gapWidth = ST_GapWidthRatio.Parse(attr.Value);





                        break;




                }
            }
        }
        #endregion //Read_Element
        #region Write
        /// <summary>
        /// The default of null lets callers omit gapWidth entirely. Writing goes through ToXLSX,
        /// the counterpart of Parse in Read. The element is started but not closed here.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_GapWidthRatio gapWidth = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");





            string value; string attrName; if (gapWidth != null)
            {
                attrName = "gapWidth"; value = gapWidth.ToXLSX(); partManager.XmlWriteManager.WriteAttribute(attrName, value);
            };

        }





        #endregion //Write


        #endregion //Static

        #region Instance

        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_CategoryAxisScaling.
        /// </summary>
        public override string ToString()
        {
            var objType = this.GetType();
            if (objType == null)
                return base.ToString();
            else
                return objType.Name;
        }
        #endregion //ToString
        #endregion //Instance
        #endregion //Methods
    }
}
