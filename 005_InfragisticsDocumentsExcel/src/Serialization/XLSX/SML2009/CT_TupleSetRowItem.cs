/*
 * Reads and writes two optional string attributes named u and d on an XML element. Read copies
 * their values from the current element into out parameters, leaving null for any that is absent.
 * Write starts an element with the caller's name and writes d, then u, skipping whichever is null.
 * The properties U and D hold the same strings but are not used by the static methods.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_TupleSetRowItem
	{
		#region Fields



        /// <summary>
        /// Holds the value of the u attribute, with null meaning the attribute is absent.
        /// </summary>
        private string uField;

        /// <summary>
        /// Holds the value of the d attribute, with null meaning the attribute is absent.
        /// </summary>
        private string dField;
		#endregion Fields

		#region Constructors


        public CT_TupleSetRowItem()
        {
        }
		#endregion Constructors

		#region Properties



        public string U {
            get {
                return this.uField;
            }
            set {
                this.uField = value;
            }
        }

        public string D {
            get {
                return this.dField;
            }
            set {
                this.dField = value;
            }
        }
		#endregion Properties

        #region Methods



        /// <summary>
        /// Only the attributes u and d are recognised, and their values are copied without
        /// conversion. Any other attribute is ignored, and a repeated name keeps its last value.
        /// </summary>
        internal static void Read(
            XmlPartManagerBase partManager, 
            out string u,
            out string d) 
        {
            u = default(string);
            d = default(string);
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
                
                    case "u":
                        u = attr.Value;
                        break;
                    case "d":
                        d = attr.Value;
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// Parameters run d then u, opposite to Read's u then d. Since both are strings, callers
        /// should name them to avoid swapping the values.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
            string d = null,
            string u = null) 
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string strAttrValue = null;
            string qualifiedAttribName = null;
            // A null argument leaves its attribute out, and any other string is written verbatim.
            // This method does not end the element.
            if (d != null) {
                qualifiedAttribName = "d";
                strAttrValue = d;
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (u != null) {
                qualifiedAttribName = "u";
                strAttrValue = u;
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
        }

        #endregion Methods
	}
}
