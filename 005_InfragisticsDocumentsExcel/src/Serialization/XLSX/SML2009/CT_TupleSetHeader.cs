/*
 * Reads and writes two optional string attributes, uniqueName and hierarchyName, of an XML
 * element. Read takes them from the current element and returns null for either one that is
 * missing. Write starts an element with the caller's name and writes each string that is non-null,
 * hierarchyName first. The values pass through unchanged in both directions, and the static
 * methods do not use the instance fields.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_TupleSetHeader
	{
		#region Fields



        /// <summary>
        /// Null means the attribute was not present. No other value is treated specially.
        /// </summary>
        private string uniqueNameField;

        private string hierarchyNameField;
		#endregion Fields

		#region Constructors


        public CT_TupleSetHeader()
        {
        }
		#endregion Constructors

		#region Properties



        public string UniqueName {
            get {
                return this.uniqueNameField;
            }
            set {
                this.uniqueNameField = value;
            }
        }

        public string HierarchyName {
            get {
                return this.hierarchyNameField;
            }
            set {
                this.hierarchyNameField = value;
            }
        }
		#endregion Properties

        #region Methods



        /// <summary>
        /// Copies the two recognised attribute values verbatim and ignores any other attribute. If
        /// a name repeats, the later value replaces the earlier one.
        /// </summary>
        internal static void Read(
            XmlPartManagerBase partManager, 
            out string uniqueName,
            out string hierarchyName) 
        {
            uniqueName = default(string);
            hierarchyName = default(string);
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
                
                    case "uniqueName":
                        uniqueName = attr.Value;
                        break;
                    case "hierarchyName":
                        hierarchyName = attr.Value;
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// The parameter order (hierarchyName, uniqueName) is the reverse of Read's out parameters.
        /// Because both are strings, a positional swap would compile unnoticed, so pass them by
        /// name.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
            string hierarchyName = null,
            string uniqueName = null) 
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string strAttrValue = null;
            string qualifiedAttribName = null;
            // Only a null argument suppresses an attribute. Any other string is written exactly as
            // given. This method does not end the element.
            if (hierarchyName != null) {
                qualifiedAttribName = "hierarchyName";
                strAttrValue = hierarchyName;
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (uniqueName != null) {
                qualifiedAttribName = "uniqueName";
                strAttrValue = uniqueName;
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
        }

        #endregion Methods
	}
}
