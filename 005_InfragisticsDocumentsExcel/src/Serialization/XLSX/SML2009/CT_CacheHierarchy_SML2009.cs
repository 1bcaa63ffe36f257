/*
 * Reads and writes four optional on/off attributes of an XML element: flattenHierarchies,
 * measuresSet, hierarchizeDistinct and ignore. Read takes them from the element the read manager
 * is positioned on and returns them through out parameters. Write starts an element with the given
 * name and writes only the flags that have a value. Neither static method reads or sets the
 * instance fields; they work on their arguments alone. A missing attribute reads back as null, and
 * a null argument to Write leaves the attribute out, so absence and an explicit false are kept
 * apart in both directions.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_CacheHierarchy_SML2009
	{
		#region Fields




        /// <summary>
        /// Child set-levels object. Read and Write below neither fill nor emit it, because they
        /// deal in attributes only.
        /// </summary>
        private CT_SetLevels setLevelsField;

        /// <summary>
        /// Each flag is nullable so that an absent attribute (null) stays distinct from an explicit
        /// false.
        /// </summary>
        private bool? flattenHierarchiesField;

        private bool? measuresSetField;

        private bool? hierarchizeDistinctField;

        private bool? ignoreField;
		#endregion Fields

		#region Constructors


        public CT_CacheHierarchy_SML2009()
        {
        }
		#endregion Constructors

		#region Properties




        public CT_SetLevels SetLevels {
            get {
                return this.setLevelsField;
            }
            set {
                this.setLevelsField = value;
            }
        }

        public bool? FlattenHierarchies {
            get {
                return this.flattenHierarchiesField;
            }
            set {
                this.flattenHierarchiesField = value;
            }
        }

        public bool? MeasuresSet {
            get {
                return this.measuresSetField;
            }
            set {
                this.measuresSetField = value;
            }
        }

        public bool? HierarchizeDistinct {
            get {
                return this.hierarchizeDistinctField;
            }
            set {
                this.hierarchizeDistinctField = value;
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
        /// These are the values an absent attribute stands for. Read does not apply them: a missing
        /// attribute stays null rather than becoming, say, DefaultHierarchizeDistinct = true.
        /// </summary>
        internal const bool DefaultIgnore = false;
        internal const bool DefaultHierarchizeDistinct = true;
        internal const bool DefaultMeasuresSet = false;
        internal const bool DefaultFlattenHierarchies = true;


        /// <summary>
        /// Visits every attribute of the current element and matches it by strict qualified name.
        /// Names not listed are skipped without error. If a name appears more than once, the last
        /// value wins because each match overwrites the out parameter.
        /// </summary>
        internal static void Read(
            XmlPartManagerBase partManager, 
            out bool? flattenHierarchies,
            out bool? measuresSet,
            out bool? hierarchizeDistinct,
            out bool? ignore) 
        {
            // Out parameters must be assigned before return. Starting each at null is what makes
            // an attribute that never appears come back as null.
            flattenHierarchies = default(bool?);
            measuresSet = default(bool?);
            hierarchizeDistinct = default(bool?);
            ignore = default(bool?);
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
                
                    case "flattenHierarchies":
                        flattenHierarchies = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "measuresSet":
                        measuresSet = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "hierarchizeDistinct":
                        hierarchizeDistinct = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "ignore":
                        ignore = ST_OnOff.ParseBool(attr.Value);
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// Parameters here are in alphabetical order, unlike Read's out parameters, so callers
        /// should pass them by name. A swapped positional bool? would still compile and silently
        /// write the wrong attribute.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
            bool? flattenHierarchies = null,
            bool? hierarchizeDistinct = null,
            bool? ignore = null,
            bool? measuresSet = null
) 
        {
            // This only starts the element and adds attributes. The method does not end the
            // element.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string strAttrValue = null;
            string qualifiedAttribName = null;
            // Each attribute is written only when its argument has a value, so a null is omitted
            // from the output entirely. The two locals are scratch storage reused for every
            // attribute.
            if (flattenHierarchies.HasValue) {
                qualifiedAttribName = "flattenHierarchies";
                strAttrValue = ST_OnOff.ToString(flattenHierarchies.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (hierarchizeDistinct.HasValue) {
                qualifiedAttribName = "hierarchizeDistinct";
                strAttrValue = ST_OnOff.ToString(hierarchizeDistinct.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (ignore.HasValue) {
                qualifiedAttribName = "ignore";
                strAttrValue = ST_OnOff.ToString(ignore.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (measuresSet.HasValue) {
                qualifiedAttribName = "measuresSet";
                strAttrValue = ST_OnOff.ToString(measuresSet.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
        }

        #endregion Methods
	}
}
