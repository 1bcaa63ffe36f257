/*
 * Holds a number format for a chart element: a format code string and an optional sourceLinked
 * flag. Read gathers both from the reader's current element into out values. Write starts an
 * element under the cx prefix and emits each attribute only when it is present. Read and Write
 * list the two values in opposite orders.
 */
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_NumberFormat
    {
        #region Members



        private string formatCodeField;

        /// <summary>
        /// Null means the sourceLinked attribute was absent; Write then omits it.
        /// </summary>
        private System.Nullable<bool> sourceLinkedField;
        #endregion //Members

        #region Public Properties

        public string FormatCode
        {
            get
            {
                return this.formatCodeField;
            }
            set
            {
                this.formatCodeField = value;
            }
        }



        public System.Nullable<bool> SourceLinked
        {
            get
            {
                return this.sourceLinkedField;
            }
            set
            {
                this.sourceLinkedField = value;
            }
        }






        #endregion //Public Properties

        #region Methods

        #region Static

        #region Read_Element
        internal static void Read(XmlPartManagerBase partManager,out string formatCode, out System.Nullable<bool> sourceLinked)
        {



            // Both outputs start as null and are overwritten by the last matching attribute, so an
            // element without them returns null for each.
            formatCode = default(string); sourceLinked = default(System.Nullable<bool>); foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {

                var attrName = attr.AttributeName;
                var name = attrName.GetStrictQualifiedName(partManager.DocumentManager);





                switch (name)
                {









                    case "formatCode":





                        formatCode = attr.Value;





                        break;




                    case "sourceLinked":





                        // Conversion is delegated to ST_OnOff.ParseBool, the counterpart of the
                        // ST_OnOff.ToString call used in Write.
                        sourceLinked = ST_OnOff.ParseBool(attr.Value);





                        break;




                }
            }
        }
        #endregion //Read_Element
        #region Write
        /// <summary>
        /// Writes sourceLinked before formatCode, each only when present, so an element with
        /// neither gets no attributes. The parameter order is the reverse of Read's outputs, but
        /// bool? and string are different types, so a swapped call does not compile.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, System.Nullable<bool> sourceLinked, string formatCode)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");





            string value; string attrName; if (sourceLinked.HasValue)
            {
                attrName = "sourceLinked"; value = ST_OnOff.ToString(sourceLinked.Value); partManager.XmlWriteManager.WriteAttribute(attrName, value);
            }; if (formatCode != null)
            {
                attrName = "formatCode"; value = formatCode; partManager.XmlWriteManager.WriteAttribute(attrName, value);
            };

        }





        #endregion //Write


        #endregion //Static

        #region Instance

        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_NumberFormat.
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
