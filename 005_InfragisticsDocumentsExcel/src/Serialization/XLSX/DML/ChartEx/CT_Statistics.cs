/*
 * Holds the statistics settings of a chart series, which here consist only of an optional quartile
 * method. Read extracts the quartileMethod attribute from the reader's current element into a
 * nullable out value. Write starts an element under the cx prefix and adds the attribute only when
 * a value is given, so absence survives a read and write cycle.
 */
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_Statistics
    {
        #region Members



        /// <summary>
        /// Null stands for an absent quartileMethod attribute.
        /// </summary>
        private ST_QuartileMethod? quartileMethodField;
        #endregion //Members

        #region Public Properties

        public ST_QuartileMethod? QuartileMethod
        {
            get
            {
                return this.quartileMethodField;
            }
            set
            {
                this.quartileMethodField = value;
            }
        }






        #endregion //Public Properties

        #region Methods

        #region Static

        #region Read_Element
        internal static void Read(XmlPartManagerBase partManager,out ST_QuartileMethod? quartileMethod)
        {



            // Starts as null, so an element without the attribute reports no method rather than a
            // default one.
            quartileMethod = default(ST_QuartileMethod?); foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {

                var attrName = attr.AttributeName;
                var name = attrName.GetStrictQualifiedName(partManager.DocumentManager);





                switch (name)
                {









                    case "quartileMethod":





                        // The enum parser receives inclusive as its second argument. This applies
                        // only when the attribute is present; an absent attribute keeps null.
                        quartileMethod = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_QuartileMethod>(attr.Value, ST_QuartileMethod.inclusive);





                        break;




                }
            }
        }
        #endregion //Read_Element
        #region Write
        /// <summary>
        /// The default of null lets callers write the element with no attributes. The element is
        /// not closed here.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_QuartileMethod? quartileMethod = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");





            string value; string attrName; if (quartileMethod.HasValue)
            {
                attrName = "quartileMethod"; value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_QuartileMethod>(quartileMethod.Value); partManager.XmlWriteManager.WriteAttribute(attrName, value);
            };

        }





        #endregion //Write


        #endregion //Static

        #region Instance

        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_Statistics.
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
