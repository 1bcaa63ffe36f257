/*
 * Reads and writes the optional count attribute of an XML element and holds a list of set-level
 * entries beside it. Read returns count through an out parameter, or null when the element has no
 * count attribute. Write starts an element with the caller's name and adds count only when one is
 * given. The list of entries is not read or written by these methods.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_SetLevels
	{
		#region Fields



        /// <summary>
        /// List of child set levels. It starts out null and is not touched by Read or Write here.
        /// </summary>
        private List<CT_SetLevel> setLevelField;

        /// <summary>
        /// Stored independently of SetLevel. Nothing here keeps it equal to the list's size, and
        /// Write does not derive it from the list.
        /// </summary>
        private uint? countField;
		#endregion Fields

		#region Constructors


        public CT_SetLevels()
        {
        }
		#endregion Constructors

		#region Properties


        public List<CT_SetLevel> SetLevel {
            get {
                return this.setLevelField;
            }
            set {
                this.setLevelField = value;
            }
        }

        public uint? Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
		#endregion Properties

        #region Methods



        /// <summary>
        /// Scans the current element's attributes for count, ignoring all others. A repeated count
        /// keeps its last value.
        /// </summary>
        internal static void Read(
            XmlPartManagerBase partManager, 
            out uint? count) 
        {
            count = default(uint?);
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                string attrName;
                switch (attrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
                
                    case "count":
                        // Parsed with the invariant culture. A negative or non-numeric value, such
                        // as "-1" or "abc", makes uint.Parse throw.
                        count = uint.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// When count is null, the start tag is written with no attributes. This method does not
        /// end the element.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
            uint? count = null) 
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string strAttrValue = null;
            string qualifiedAttribName = null;
            if (count.HasValue) {
                qualifiedAttribName = "count";
                strAttrValue = count.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
        }

        #endregion Methods
	}
}
