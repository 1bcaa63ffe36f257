/*
 * Reads and writes the single hierarchy attribute of an XML element as a signed int. Unlike the
 * nullable attributes elsewhere, the value is not optional: Read returns 0 when the attribute is
 * missing, and Write always emits it. Read works on the element the read manager is positioned on,
 * and Write starts a new element with the caller's name. Neither method uses the instance field.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_SetLevel
	{
		#region Fields



        /// <summary>
        /// Non-nullable, so an absent attribute cannot be told apart from hierarchy="0".
        /// </summary>
        private int hierarchyField;
		#endregion Fields

		#region Constructors


        public CT_SetLevel()
        {
        }
		#endregion Constructors

		#region Properties


        public int Hierarchy {
            get {
                return this.hierarchyField;
            }
            set {
                this.hierarchyField = value;
            }
        }
		#endregion Properties

        #region Methods



        /// <summary>
        /// Returns the hierarchy attribute of the current element, ignoring any other attributes.
        /// If the attribute is missing, the result is 0.
        /// </summary>
        internal static void Read(
            XmlPartManagerBase partManager, 
            out int hierarchy) 
        {
            // Starting at 0 is what a missing attribute reads as, since int has no null.
            hierarchy = default(int);
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                string attrName;
                switch (attrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
                
                    case "hierarchy":
                        // Parsed with the invariant culture. Negative values such as "-3" are
                        // accepted. Text that is not an integer, or that lies outside Int32's
                        // range, makes int.Parse throw.
                        hierarchy = int.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// Takes a plain int with no default, so every call must supply a hierarchy.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
            int hierarchy) 
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string strAttrValue = null;
            string qualifiedAttribName = null;
            // Written unconditionally, with no HasValue check. A value of 0 still produces
            // hierarchy="0".
            qualifiedAttribName = "hierarchy";
            strAttrValue = hierarchy.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
        }

        #endregion Methods
	}
}
