/*
 * Reads and writes two optional on/off attributes, fillDownLabels and ignore, on an XML element.
 * Read returns them through out parameters, with null for any attribute that is not present. Write
 * starts an element with the caller's name and writes each flag only when it has a value. The
 * static methods do not use the instance fields, which simply hold the same two nullable flags.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_PivotField_SML2009
	{
		#region Fields



        /// <summary>
        /// Nullable so that a missing attribute is not confused with an explicit false.
        /// </summary>
        private bool? fillDownLabelsField;

        private bool? ignoreField;
		#endregion Fields

		#region Constructors


        public CT_PivotField_SML2009()
        {
        }
		#endregion Constructors

		#region Properties

        public bool? FillDownLabels {
            get {
                return this.fillDownLabelsField;
            }
            set {
                this.fillDownLabelsField = value;
            }
        }

        public bool? Ignore {
            get {
                return this.ignoreField;
            }
            set {
                this.ignoreField = value;
            }
        }
		#endregion Properties

        #region Methods


        /// <summary>
        /// Both defaults are false, but Read does not substitute them. A missing attribute stays
        /// null, so a caller that wants the effective value must fall back to these constants
        /// itself.
        /// </summary>
        internal const bool DefaultIgnore = false;
        internal const bool DefaultFillDownLabels = false;


        /// <summary>
        /// Visits each attribute of the current element once. Only the two listed names are
        /// recognised, others pass through untouched, and a repeated name keeps its last value.
        /// </summary>
        internal static void Read(
            XmlPartManagerBase partManager, 
            out bool? fillDownLabels,
            out bool? ignore) 
        {
            fillDownLabels = default(bool?);
            ignore = default(bool?);
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
                
                    case "fillDownLabels":
                        fillDownLabels = ST_OnOff.ParseBool(attr.Value);
                        break;

                    case "ignore":
                        ignore = ST_OnOff.ParseBool(attr.Value);
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// Both flags default to null, so a call with only the element name writes a bare start tag
        /// with no attributes. This method does not end the element.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
            bool? fillDownLabels = null,
            bool? ignore = null) 
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string strAttrValue = null;
            string qualifiedAttribName = null;
            if (fillDownLabels.HasValue) {
                qualifiedAttribName = "fillDownLabels";
                strAttrValue = ST_OnOff.ToString(fillDownLabels.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (ignore.HasValue) {
                qualifiedAttribName = "ignore";
                strAttrValue = ST_OnOff.ToString(ignore.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
        }

        #endregion Methods
	}
}
