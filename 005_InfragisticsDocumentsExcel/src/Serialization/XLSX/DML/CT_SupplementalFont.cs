/*
 * Pairs a script name with a typeface for one supplemental font and moves both to and from
 * attributes. Read returns the two values through out parameters, null when absent. Write opens an
 * "a"-prefixed element and writes script and then typeface, each only when it is not null, and
 * leaves the element open for the caller to close.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_SupplementalFont
    {
        private string scriptField;
        private string typefaceField;
        public string Script { get { return scriptField; } set { scriptField = value; } }
        public string Typeface { get { return typefaceField; } set { typefaceField = value; } }
        /// <summary>
        /// Both values start as null. Values are taken verbatim with no parsing, a repeated
        /// attribute keeps its last value, and unrelated attributes are skipped.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out String script, out String typeface)
        {
            script = null;
            typeface = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attName;
                QualifiedNameInfo attQualName = attribute.AttributeName;
                attName = attQualName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case ATTR_script:
                        script = attribute.Value;
                    break;
                                        
                    case ATTR_typeface:
                        typeface = attribute.Value;
                    break;
                                        
                }
            }
            
        }

        /// <summary>
        /// The order is fixed: script, then typeface. With script null and typeface set, only
        /// typeface is written; with both null, the element has no attributes at all.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, String elementName, String script, String typeface)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string attValue = null;
            string attName = null;
            if (script != null)
            {   attName = ATTR_script;
                attValue = script; 
                partManager.XmlWriteManager.WriteAttribute(attName, attValue);
            }
            if (typeface != null)
            {   attName = ATTR_typeface;
                attValue = typeface; 
                partManager.XmlWriteManager.WriteAttribute(attName, attValue);
            }
        }

        /// <summary>
        /// Returns the class name, "CT_SupplementalFont", not the script or typeface.
        /// </summary>
        public override string ToString()
        {
            System.Type type = this.GetType();
            if (type == null)
            {
                return base.ToString();
            }
            else
            {
                return type.Name;
            }
        }
        #region Constants

        #region Attributes

        internal const String ATTR_script = "script";
        internal const String ATTR_typeface = "typeface";

        #endregion// Attributes

        #endregion //Constants

    }
}
