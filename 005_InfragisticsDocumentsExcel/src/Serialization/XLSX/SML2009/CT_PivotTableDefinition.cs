/*
 * Reads and writes the attributes of an XML element that carries ten optional settings: five
 * on/off flags, three strings, an allocation-method enumeration and a hide-values-row flag. Read
 * walks the current element's attributes, dispatches on each strict qualified name and returns all
 * ten values through out parameters, with null for any that are absent. Write starts an element
 * with the caller's name and writes, in alphabetical order, an attribute for every argument that
 * is non-null. The instance fields also hold lists of edits and changes and a conditional-formats
 * object, which neither static method reads or writes. The static methods share no state with an
 * instance.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_PivotTableDefinition
	{
		#region Fields


        /// <summary>
        /// List of edit entries. It is not part of the attribute handling below and starts out
        /// null, not empty.
        /// </summary>
        private List<CT_PivotEdit> pivotEditsField;

        /// <summary>
        /// List of change entries. Like PivotEdits, it is not read or written by the attribute
        /// methods here and starts out null.
        /// </summary>
        private List<CT_PivotChange> pivotChangesField;

        /// <summary>
        /// Fully qualified because it is the conditional-formats type from the SML namespace.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ConditionalFormats conditionalFormatsField;

        /// <summary>
        /// Every flag field is nullable so that "not present in the XML" stays distinct from false.
        /// </summary>
        private bool? fillDownLabelsDefaultField;

        private bool? visualTotalsForSetsField;

        private bool? calculatedMembersInFiltersField;

        private string altTextField;

        private string altTextSummaryField;

        private bool? enableEditField;

        private bool? autoApplyField;

        /// <summary>
        /// Nullable enumeration. Null means no allocationMethod attribute was present, which
        /// differs from an explicit equalAllocation.
        /// </summary>
        private ST_AllocationMethod? allocationMethodField;

        /// <summary>
        /// Plain string kept as written in the attribute. Nothing here parses or checks it.
        /// </summary>
        private string weightExpressionField;

        private bool? hideValuesRowField;
		
		#endregion Fields

		#region Constructors


        public CT_PivotTableDefinition()
        {
        }
		#endregion Constructors

		#region Properties

        
        public List<CT_PivotEdit> PivotEdits {
            get {
                return this.pivotEditsField;
            }
            set {
                this.pivotEditsField = value;
            }
        }

        public List<CT_PivotChange> PivotChanges {
            get {
                return this.pivotChangesField;
            }
            set {
                this.pivotChangesField = value;
            }
        }

        public Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ConditionalFormats ConditionalFormats {
            get {
                return this.conditionalFormatsField;
            }
            set {
                this.conditionalFormatsField = value;
            }
        }

        public bool? FillDownLabelsDefault {
            get {
                return this.fillDownLabelsDefaultField;
            }
            set {
                this.fillDownLabelsDefaultField = value;
            }
        }

        public bool? VisualTotalsForSets {
            get {
                return this.visualTotalsForSetsField;
            }
            set {
                this.visualTotalsForSetsField = value;
            }
        }

        public bool? CalculatedMembersInFilters {
            get {
                return this.calculatedMembersInFiltersField;
            }
            set {
                this.calculatedMembersInFiltersField = value;
            }
        }

        public string AltText {
            get {
                return this.altTextField;
            }
            set {
                this.altTextField = value;
            }
        }

        public string AltTextSummary {
            get {
                return this.altTextSummaryField;
            }
            set {
                this.altTextSummaryField = value;
            }
        }

        public bool? EnableEdit {
            get {
                return this.enableEditField;
            }
            set {
                this.enableEditField = value;
            }
        }

        public bool? AutoApply {
            get {
                return this.autoApplyField;
            }
            set {
                this.autoApplyField = value;
            }
        }

        public ST_AllocationMethod? AllocationMethod {
            get {
                return this.allocationMethodField;
            }
            set {
                this.allocationMethodField = value;
            }
        }

        public string WeightExpression {
            get {
                return this.weightExpressionField;
            }
            set {
                this.weightExpressionField = value;
            }
        }

        public bool? HideValuesRow {
            get {
                return this.hideValuesRowField;
            }
            set {
                this.hideValuesRowField = value;
            }
        }
		#endregion Properties

        #region Methods

        
        /// <summary>
        /// Values that absent attributes stand for. Read never applies them: each missing attribute
        /// comes back as null, and Write does not compare against them, so passing a value equal to
        /// its default still writes the attribute.
        /// </summary>
        internal const bool DefaultHideValuesRow = false;
        /// <summary>
        /// The enumeration default, equalAllocation, is also the second argument Read passes when
        /// parsing allocationMethod.
        /// </summary>
        internal const ST_AllocationMethod DefaultAllocationMethod = ST_AllocationMethod.equalAllocation;
        internal const bool DefaultAutoApply = false;
        internal const bool DefaultEnableEdit = false;
        internal const bool DefaultCalculatedMembersInFilters = false;
        internal const bool DefaultVisualTotalsForSets = false;
        internal const bool DefaultFillDownLabelsDefault = false;


        /// <summary>
        /// The out parameters follow a different order from Write's parameters, so callers should
        /// match them up by name, not by position.
        /// </summary>
        internal static void Read(
            XmlPartManagerBase partManager, 
            out bool? fillDownLabelsDefault,
            out bool? visualTotalsForSets,
            out bool? calculatedMembersInFilters,
            out string altText,
            out string altTextSummary,
            out bool? enableEdit,
            out bool? autoApply,
            out ST_AllocationMethod? allocationMethod,
            out string weightExpression,
            out bool? hideValuesRow) 
        {
            // All ten outputs start at null so that any attribute not found in the loop is
            // reported as absent. The compiler also needs every out parameter to be assigned.
            fillDownLabelsDefault = default(bool?);
            visualTotalsForSets = default(bool?);
            calculatedMembersInFilters = default(bool?);
            altText = default(string);
            altTextSummary = default(string);
            enableEdit = default(bool?);
            autoApply = default(bool?);
            allocationMethod = default(ST_AllocationMethod?);
            weightExpression = default(string);
            hideValuesRow = default(bool?);
            // One pass over the current element's attributes. Unlisted names are skipped, and a
            // name seen twice keeps its later value because each case overwrites.
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
                
                    case "fillDownLabelsDefault":
                        fillDownLabelsDefault = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "visualTotalsForSets":
                        visualTotalsForSets = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "calculatedMembersInFilters":
                        calculatedMembersInFilters = ST_OnOff.ParseBool(attr.Value);
                        break;
                    // String attributes are taken as-is, with no trimming or validation.
                    case "altText":
                        altText = attr.Value;
                        break;
                    case "altTextSummary":
                        altTextSummary = attr.Value;
                        break;
                    case "enableEdit":
                        enableEdit = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "autoApply":
                        autoApply = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "allocationMethod":
                        // The text is converted through the shared enumeration helper, with
                        // equalAllocation supplied as its second argument.
                        allocationMethod = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_AllocationMethod>(attr.Value, ST_AllocationMethod.equalAllocation);
                        break;
                    case "weightExpression":
                        weightExpression = attr.Value;
                        break;
                    case "hideValuesRow":
                        hideValuesRow = ST_OnOff.ParseBool(attr.Value);
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// Every parameter after elementName is optional and defaults to null, so callers pass only
        /// the attributes they want, by name. For example, Write(pm, name, autoApply: true) writes
        /// a start tag with only autoApply.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
            ST_AllocationMethod? allocationMethod = null,
            string altText = null,
            string altTextSummary = null,
            bool? autoApply = null,
            bool? calculatedMembersInFilters = null,
            bool? enableEdit = null,
            bool? fillDownLabelsDefault = null,
            bool? hideValuesRow = null,
            bool? visualTotalsForSets = null,
            string weightExpression = null) 
        {
            // The start tag must be written before any WriteAttribute call, since each attribute
            // attaches to this element. The method does not end the element.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string strAttrValue = null;
            string qualifiedAttribName = null;
            // Attributes are emitted in alphabetical name order, which is the order of the
            // if-blocks, not the order in which Read handles them.
            if (allocationMethod.HasValue) {
                qualifiedAttribName = "allocationMethod";
                strAttrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_AllocationMethod>(allocationMethod.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            // For strings, only null suppresses the attribute. Any non-null value, including one
            // with no characters, is written.
            if (altText != null) {
                qualifiedAttribName = "altText";
                strAttrValue = altText;
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (altTextSummary != null) {
                qualifiedAttribName = "altTextSummary";
                strAttrValue = altTextSummary;
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (autoApply.HasValue) {
                qualifiedAttribName = "autoApply";
                strAttrValue = ST_OnOff.ToString(autoApply.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (calculatedMembersInFilters.HasValue) {
                qualifiedAttribName = "calculatedMembersInFilters";
                strAttrValue = ST_OnOff.ToString(calculatedMembersInFilters.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (enableEdit.HasValue) {
                qualifiedAttribName = "enableEdit";
                strAttrValue = ST_OnOff.ToString(enableEdit.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (fillDownLabelsDefault.HasValue) {
                qualifiedAttribName = "fillDownLabelsDefault";
                strAttrValue = ST_OnOff.ToString(fillDownLabelsDefault.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (hideValuesRow.HasValue) {
                qualifiedAttribName = "hideValuesRow";
                strAttrValue = ST_OnOff.ToString(hideValuesRow.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (visualTotalsForSets.HasValue) {
                qualifiedAttribName = "visualTotalsForSets";
                strAttrValue = ST_OnOff.ToString(visualTotalsForSets.Value);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            // The weightExpression string is written verbatim, exactly as the caller supplies it.
            if (weightExpression != null) {
                qualifiedAttribName = "weightExpression";
                strAttrValue = weightExpression;
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
        }

        #endregion Methods
	}
}
