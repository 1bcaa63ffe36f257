/*
 * Reads and writes three optional attributes of an XML element: a show-as enumeration value, an
 * unsigned source field number and a unique-name string. Read walks the current element's
 * attributes, returns what it finds through out parameters and leaves anything missing as null.
 * Write starts an element with the given name and writes one attribute for each argument that is
 * non-null. The instance properties hold the same three values but are not touched by either
 * static method.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_DataField_SML2009
	{
		#region Fields




        /// <summary>
        /// Nullable, so "not present" is distinct from any actual enumeration member.
        /// </summary>
        private ST_PivotShowAs? pivotShowAsField;

        private uint? sourceFieldField;

        private string uniqueNameField;
		#endregion Fields

		#region Constructors


        public CT_DataField_SML2009()
        {
        }
		#endregion Constructors

		#region Properties




        public ST_PivotShowAs? PivotShowAs {
            get {
                return this.pivotShowAsField;
            }
            set {
                this.pivotShowAsField = value;
            }
        }

        public uint? SourceField {
            get {
                return this.sourceFieldField;
            }
            set {
                this.sourceFieldField = value;
            }
        }

        public string UniqueName {
            get {
                return this.uniqueNameField;
            }
            set {
                this.uniqueNameField = value;
            }
        }
		#endregion Properties

        #region Methods



        /// <summary>
        /// Unknown attribute names fall through the switch and are ignored. Each recognised name
        /// overwrites its out parameter, so a repeated name keeps its last value.
        /// </summary>
        internal static void Read(
            XmlPartManagerBase partManager, 
            out ST_PivotShowAs? pivotShowAs,
            out uint? sourceField,
            out string uniqueName) 
        {
            pivotShowAs = default(ST_PivotShowAs?);
            sourceField = default(uint?);
            uniqueName = default(string);
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {

                    case "pivotShowAs":
                        // A shared helper converts the attribute text to the enumeration, with
                        // percentOfParent passed as its second argument.
                        pivotShowAs = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PivotShowAs>(attr.Value, ST_PivotShowAs.percentOfParent);
                        break;
                    case "sourceField":
                        // Parsed with the invariant culture, so the result does not depend on the
                        // machine's locale. Text outside the uint range 0 to 4294967295, such as
                        // "-1" or "5000000000", makes uint.Parse throw and ends the read.
                        sourceField = uint.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "uniqueName":
                        uniqueName = attr.Value;
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// Pass the optional values by name. Any argument left at null produces no attribute.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
            ST_PivotShowAs? pivotShowAs = null,
            uint? sourceField = null,
            string uniqueName = null) 
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string strAttrValue = null;
            string qualifiedAttribName = null;
            if (pivotShowAs.HasValue) {
                qualifiedAttribName = "pivotShowAs";
                strAttrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PivotShowAs>(pivotShowAs.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (sourceField.HasValue) {
                qualifiedAttribName = "sourceField";
                // Written with the invariant culture to match how Read parses it, so for example
                // 12 is written as "12" and reads back as 12.
                strAttrValue = sourceField.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            // Strings count as present whenever they are non-null. Only null leaves the attribute
            // out.
            if (uniqueName != null) {
                qualifiedAttribName = "uniqueName";
                strAttrValue = uniqueName;
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
        }

        #endregion Methods
	}
}
