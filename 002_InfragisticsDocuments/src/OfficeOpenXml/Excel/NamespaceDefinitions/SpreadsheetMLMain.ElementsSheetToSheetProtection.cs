using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
    /// <summary>
    /// Represents the SpreadsheetMLMain namespace.
    /// </summary>
    internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
    {
        #region Methods

        #region WriteSheetElement

        /// <summary>
        /// Writes the 'sheet' element in the <see cref="SpreadsheetMLMain.sheet"/> namespace.
        /// </summary>
        /// <param name="partManager">An <see cref="XmlPartManagerBase"/> used for writing.</param>
        /// <param name="nameValue">The value of the 'name' attribute.</param>
        /// <param name="sheetIdValue">The value of the 'sheetId' attribute.</param>
        /// <param name="stateValue">The value of the 'state' attribute. If it is the default value then it is not written.</param>
        /// <param name="idValue">The value of the 'r:id' attribute.</param>
        /// <remarks>
        /// <para class="body">
        /// This element specifies a single sheet present within this workbook. Each sheet consists of not only the name, but the relationship id associated with it, the local sheet id, and the visibility status of the sheet. An instance of this element is written for each sheet present on the workbook. This is an active element in that the state defines for the generating application how it should treat the data within the document.
        /// </para>
        /// </remarks>
        public static void WriteSheetElement(XmlPartManagerBase partManager,
            string nameValue, uint sheetIdValue, ST_SheetState stateValue, string idValue)
        {            
            // Only the start tag is opened here. Closing the element is left to the caller.
            partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sheet, null);

            partManager.XmlWriteManager.WriteAttribute(
                SpreadsheetMLMain.name_Attribute,
                nameValue);

            // The invariant culture keeps the id as plain digits, so 1234 is written as "1234"
            // with no group separators.
            partManager.XmlWriteManager.WriteAttribute(
                SpreadsheetMLMain.sheetId_Attribute,
                sheetIdValue.ToString(CultureInfo.InvariantCulture));
            
            // 'visible' is the only state that is left out. Hidden and other states are always
            // written, so the default must stay in step with what readers assume when 'state' is
            // missing.
            if (ST_SheetState.visible != stateValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.state_Attribute,
                    XmlNamespaceDefinitionBase.GetEnumAttributeString(stateValue));

            // The relationship id is named by its full namespace URI rather than a
            // SpreadsheetMLMain constant. It is written on every call, after the optional 'state',
            // so the attribute order is name, sheetId, state, id.
            partManager.XmlWriteManager.WriteAttribute(@"http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue); 
        }

        #endregion WriteSheetElement

        #region ReadSheetFormatPrElement

        /// <summary>
        /// Reads the properties and inner XML of the current 'sheetFormatPr' element in the <see cref="SpreadsheetMLMain.sheetFormatPr"/> namespace.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used for reading.</param>
        /// <param name="defaultRowHeightValue">Return value for the 'defaultRowHeight' attribute.</param>
        /// <param name="baseColWidthValue">Return value for the 'baseColWidth' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="defaultColWidthValue">Return value for the 'defaultColWidth' attribute. If the corresponding attribute wasn't found, then null is returned.</param>
        /// <param name="customHeightValue">Return value for the 'customHeight' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="zeroHeightValue">Return value for the 'zeroHeight' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="thickTopValue">Return value for the 'thickTop' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="thickBottomValue">Return value for the 'thickBottom' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="outlineLevelRowValue">Return value for the 'outlineLevelRow' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="outlineLevelColValue">Return value for the 'outlineLevelCol' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <remarks>
        /// <para class="body">
        /// The an element expresses information about Sheet formatting, such as the for changing height and column width. All formatting defined in this element is a default formatting setting that does not have to be edited/modified by the user.
        /// </para>
        /// </remarks>
        public static void ReadSheetFormatPrElement(XmlPartManagerBase partManager,
            out double defaultRowHeightValue, 
            out uint baseColWidthValue, 
            out double? defaultColWidthValue, 
            out bool customHeightValue, 
            out bool zeroHeightValue, 
            out bool thickTopValue, 
            out bool thickBottomValue, 
            out byte outlineLevelRowValue, 
            out byte outlineLevelColValue)
        {
            // These starting values must match the defaults in WriteSheetFormatPrElement. The
            // writer leaves out any attribute equal to its default, and this reader restores it on
            // the way back in.
            baseColWidthValue = (uint)8; // The default value.
            defaultColWidthValue = null;
            // defaultRowHeight has no default, so the writer always emits it. A document without
            // it reads back as 0.
            defaultRowHeightValue = 0; // The value has no default so 0 has no particular meaning.
            customHeightValue = false; // The default value.
            zeroHeightValue = false; // The default value.
            thickTopValue = false; // The default value.
            thickBottomValue = false; // The default value.
            outlineLevelRowValue = (byte)0; // The default value.
            outlineLevelColValue = (byte)0; // The default value.

            // Attribute names are compared in their strict qualified form. This lets one set of
            // constants match both transitional and strict documents. Unknown attributes fall
            // through the switch and are ignored.
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case baseColWidth_Attribute:
                        // A value that does not parse as an invariant-culture uint throws, and the
                        // remaining outputs keep whatever was assigned before the throw. A
                        // negative width, for example, fails here.
                        baseColWidthValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;                        
                    case defaultColWidth_Attribute:
                        defaultColWidthValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case defaultRowHeight_Attribute:
                        defaultRowHeightValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case customHeight_Attribute:
                        customHeightValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case zeroHeight_Attribute:
                        zeroHeightValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case thickTop_Attribute:
                        thickTopValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case thickBottom_Attribute:
                        thickBottomValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case outlineLevelRow_Attribute:
                        // The outline level must fit in a byte. A value of 256 or more, or a
                        // negative one, makes byte.Parse throw.
                        outlineLevelRowValue = byte.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case outlineLevelCol_Attribute:
                        outlineLevelColValue = byte.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                }
        }

        #endregion ReadSheetFormatPrElement

        #region WriteSheetFormatPrElement

        /// <summary>
        /// Writes the 'sheetFormatPr' element in the <see cref="SpreadsheetMLMain.sheetFormatPr"/> namespace.
        /// </summary>
        /// <param name="partManager">An <see cref="XmlPartManagerBase"/> used for writing.</param>
        /// <param name="defaultRowHeightValue">The value of the 'defaultRowHeight' attribute.</param>
        /// <param name="baseColWidthValue">The value of the 'baseColWidth' attribute. If it is the default value then it is not written.</param>
        /// <param name="defaultColWidthValue">The value of the 'defaultColWidth' attribute. If it is null then it is not written.</param>
        /// <param name="customHeightValue">The value of the 'customHeight' attribute. If it is the default value then it is not written.</param>
        /// <param name="zeroHeightValue">The value of the 'zeroHeight' attribute. If it is the default value then it is not written.</param>
        /// <param name="thickTopValue">The value of the 'thickTop' attribute. If it is the default value then it is not written.</param>
        /// <param name="thickBottomValue">The value of the 'thickBottom' attribute. If it is the default value then it is not written.</param>
        /// <param name="outlineLevelRowValue">The value of the 'outlineLevelRow' attribute. If it is the default value then it is not written.</param>
        /// <param name="outlineLevelColValue">The value of the 'outlineLevelCol' attribute. If it is the default value then it is not written.</param>
        /// <remarks>
        /// <para class="body">
        /// The an element expresses information about Sheet formatting, such as the for changing height and column width. All formatting defined in this element is a default formatting setting that does not have to be edited/modified by the user.
        /// </para>
        /// </remarks>
        public static void WriteSheetFormatPrElement(XmlPartManagerBase partManager,
            double defaultRowHeightValue, 
            uint baseColWidthValue = (uint)8, 
            double? defaultColWidthValue = null, 
            bool customHeightValue = false, 
            bool zeroHeightValue = false, 
            bool thickTopValue = false, 
            bool thickBottomValue = false, 
            byte outlineLevelRowValue = (byte)0, 
            byte outlineLevelColValue = (byte)0)
        {            
            // The element is opened but not closed, so the caller must end it after any child
            // content.
            partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sheetFormatPr, null);

            // 8 is the baseColWidth default. It matches the parameter default here and the
            // starting value in ReadSheetFormatPrElement.
            if ((uint)8 != baseColWidthValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.baseColWidth_Attribute,
                    baseColWidthValue.ToString(CultureInfo.InvariantCulture));

            // A null width means "not set" and writes nothing. A reader then returns null, not 0.
            if (null != defaultColWidthValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.defaultColWidth_Attribute,
                    defaultColWidthValue.Value.ToString("R", CultureInfo.InvariantCulture));

            // Unlike the other attributes, defaultRowHeight is written unconditionally because it
            // has no default to compare against.
            partManager.XmlWriteManager.WriteAttribute(
                SpreadsheetMLMain.defaultRowHeight_Attribute,
                defaultRowHeightValue.ToString("R", CultureInfo.InvariantCulture));

            if (false != customHeightValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.customHeight_Attribute,
                    ST_OnOff.ToString(customHeightValue));

            if (false != zeroHeightValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.zeroHeight_Attribute,
                    ST_OnOff.ToString(zeroHeightValue));

            if (false != thickTopValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.thickTop_Attribute,
                    ST_OnOff.ToString(thickTopValue));

            if (false != thickBottomValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.thickBottom_Attribute,
                    ST_OnOff.ToString(thickBottomValue));

            if ((byte)0 != outlineLevelRowValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.outlineLevelRow_Attribute,
                    outlineLevelRowValue.ToString(CultureInfo.InvariantCulture));

            if ((byte)0 != outlineLevelColValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.outlineLevelCol_Attribute,
                    outlineLevelColValue.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteSheetFormatPrElement

        #region ReadSheetNameElement

        /// <summary>
        /// Reads the properties and inner XML of the current 'sheetName' element in the <see cref="SpreadsheetMLMain.sheetName"/> namespace.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used for reading.</param>
        /// <param name="valValue">Return value for the 'val' attribute.</param>
        /// <remarks>
        /// <para class="body">
        /// This element specifies the name of the worksheet. The worksheet name cannot contain any of the following characters: [  ]  :  *  ?  / \ The maximum size of the 'name' attribute is 31 characters as limited by the UI The 'sheetName' element has an 'val' attribute which includes the name of the sheet.
        /// </para>
        /// </remarks>
        public static void ReadSheetNameElement(XmlPartManagerBase partManager,
            out string valValue)
        {
            // The attribute is read with GetOnlyAttributeValue, which suggests 'val' is expected
            // to be the element's only attribute.
            valValue = partManager.GetOnlyAttributeValue(SpreadsheetMLMain.val_Attribute);            
        }

        #endregion ReadSheetNameElement

        #region WriteSheetNameElement

        /// <summary>
        /// Writes the 'sheetName' element in the <see cref="SpreadsheetMLMain.sheetName"/> namespace.
        /// </summary>
        /// <param name="partManager">An <see cref="XmlPartManagerBase"/> used for writing.</param>
        /// <param name="valValue">The value of the 'val' attribute.</param>
        /// <remarks>
        /// <para class="body">
        /// This element specifies the name of the worksheet. The worksheet name cannot contain any of the following characters: [  ]  :  *  ?  / \ The maximum size of the 'name' attribute is 31 characters as limited by the UI The 'sheetName' element has an 'val' attribute which includes the name of the sheet.
        /// </para>
        /// </remarks>
        public static void WriteSheetNameElement(XmlPartManagerBase partManager,
            string valValue)
        {            
            partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sheetName, null);

            partManager.XmlWriteManager.WriteAttribute(
                SpreadsheetMLMain.val_Attribute,
                valValue);
        }

        #endregion WriteSheetNameElement

        #region ReadSheetNamesElement

        /// <summary>
        /// Reads the properties and inner XML of the current 'sheetNames' element in the <see cref="SpreadsheetMLMain.sheetNames"/> namespace.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used for reading.</param>
        /// <remarks>
        /// <para class="body">
        /// This element defines the collection of sheet names present within this document.
        /// </para>
        /// </remarks>
        [Conditional("DEBUG")]
        public static void ReadSheetNamesElement(XmlPartManagerBase partManager)
        {
        }

        #endregion ReadSheetNamesElement

        #region WriteSheetNamesElement

        /// <summary>
        /// Writes the 'sheetNames' element in the <see cref="SpreadsheetMLMain.sheetNames"/> namespace.
        /// </summary>
        /// <param name="partManager">An <see cref="XmlPartManagerBase"/> used for writing.</param>
        /// <remarks>
        /// <para class="body">
        /// This element defines the collection of sheet names present within this document.
        /// </para>
        /// </remarks>
        public static void WriteSheetNamesElement(XmlPartManagerBase partManager)
        {            
            // Only the start tag is written here. The sheetName children and the end of the
            // element are left to the caller.
            partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sheetNames, null);
        }

        #endregion WriteSheetNamesElement

        #region ReadSheetPrElement

        /// <summary>
        /// Reads the properties and inner XML of the current 'sheetPr' element in the <see cref="SpreadsheetMLMain.sheetPr"/> namespace.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used for reading.</param>
        /// <param name="syncHorizontalValue">Return value for the 'syncHorizontal' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="syncVerticalValue">Return value for the 'syncVertical' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="syncRefValue">Return value for the 'syncRef' attribute. If the corresponding attribute wasn't found, then null is returned.</param>
        /// <param name="transitionEvaluationValue">Return value for the 'transitionEvaluation' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="transitionEntryValue">Return value for the 'transitionEntry' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="publishedValue">Return value for the 'published' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="codeNameValue">Return value for the 'codeName' attribute. If the corresponding attribute wasn't found, then null is returned.</param>
        /// <param name="filterModeValue">Return value for the 'filterMode' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="enableFormatConditionsCalculationValue">Return value for the 'enableFormatConditionsCalculation' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <remarks>
        /// <para class="body">
        /// This element contains properties for the worksheet. These properties include the worksheet tab color, summary row position and column position. An instance of this element is written for every worksheet and specifies the su Sheets within the workbook that and the position of the summary row relative to the detail rows during outlining. The state defines for the generating application how it should treat the data within the document. The sheet type must be specified by inserting a relationship pointing to a spreadsheet sheet type within the package.  The sheet Pr element is also used to specify worksheets for collapse or expansion states.  A sheet can expand a certain level of rows and the drawing can be stored in a drawing part.  This is a definition of a spreadsheet formatted sheet.  The default sheet element for the description of a spreadsheet with cells, columns, rows, formulas and/or values.
        /// </para>
        /// </remarks>
        public static void ReadSheetPrElement(XmlPartManagerBase partManager,
            out bool syncHorizontalValue, 
            out bool syncVerticalValue, 
            out string syncRefValue, 
            out bool transitionEvaluationValue, 
            out bool transitionEntryValue, 
            out bool publishedValue, 
            out string codeNameValue, 
            out bool filterModeValue, 
            out bool enableFormatConditionsCalculationValue)
        {
            syncHorizontalValue = false; // The default value.
            syncVerticalValue = false; // The default value.
            syncRefValue = null;
            transitionEvaluationValue = false; // The default value.
            transitionEntryValue = false; // The default value.
            // 'published' and 'enableFormatConditionsCalculation' default to true, unlike the
            // other flags here. The writer therefore emits them only when they are false.
            publishedValue = true; // The default value.
            codeNameValue = null;
            filterModeValue = false; // The default value.
            enableFormatConditionsCalculationValue = true; // The default value.

            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case syncHorizontal_Attribute:
                        syncHorizontalValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;                        
                    case syncVertical_Attribute:
                        syncVerticalValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case syncRef_Attribute:
                        syncRefValue = attributeValue.Value;
                        break;
                    case transitionEvaluation_Attribute:
                        transitionEvaluationValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case transitionEntry_Attribute:
                        transitionEntryValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case published_Attribute:
                        publishedValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case codeName_Attribute:
                        codeNameValue = attributeValue.Value;
                        break;
                    case filterMode_Attribute:
                        filterModeValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case enableFormatConditionsCalculation_Attribute:
                        enableFormatConditionsCalculationValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
        }

        #endregion ReadSheetPrElement

        #region WriteSheetPrElement

        /// <summary>
        /// Writes the 'sheetPr' element in the <see cref="SpreadsheetMLMain.sheetPr"/> namespace.
        /// </summary>
        /// <param name="partManager">An <see cref="XmlPartManagerBase"/> used for writing.</param>
        /// <param name="syncHorizontalValue">The value of the 'syncHorizontal' attribute. If it is the default value then it is not written.</param>
        /// <param name="syncVerticalValue">The value of the 'syncVertical' attribute. If it is the default value then it is not written.</param>
        /// <param name="syncRefValue">The value of the 'syncRef' attribute. If it is null then it is not written.</param>
        /// <param name="transitionEvaluationValue">The value of the 'transitionEvaluation' attribute. If it is the default value then it is not written.</param>
        /// <param name="transitionEntryValue">The value of the 'transitionEntry' attribute. If it is the default value then it is not written.</param>
        /// <param name="publishedValue">The value of the 'published' attribute. If it is the default value then it is not written.</param>
        /// <param name="codeNameValue">The value of the 'codeName' attribute. If it is null then it is not written.</param>
        /// <param name="filterModeValue">The value of the 'filterMode' attribute. If it is the default value then it is not written.</param>
        /// <param name="enableFormatConditionsCalculationValue">The value of the 'enableFormatConditionsCalculation' attribute. If it is the default value then it is not written.</param>
        /// <remarks>
        /// <para class="body">
        /// This element contains properties for the worksheet. These properties include the worksheet tab color, summary row position and column position. An instance of this element is written for every worksheet and specifies the su Sheets within the workbook that and the position of the summary row relative to the detail rows during outlining. The state defines for the generating application how it should treat the data within the document. The sheet type must be specified by inserting a relationship pointing to a spreadsheet sheet type within the package.  The sheet Pr element is also used to specify worksheets for collapse or expansion states.  A sheet can expand a certain level of rows and the drawing can be stored in a drawing part.  This is a definition of a spreadsheet formatted sheet.  The default sheet element for the description of a spreadsheet with cells, columns, rows, formulas and/or values.
        /// </para>
        /// </remarks>
        public static void WriteSheetPrElement(XmlPartManagerBase partManager,
            bool syncHorizontalValue = false, 
            bool syncVerticalValue = false, 
            string syncRefValue = null, 
            bool transitionEvaluationValue = false, 
            bool transitionEntryValue = false, 
            bool publishedValue = true, 
            string codeNameValue = null, 
            bool filterModeValue = false, 
            bool enableFormatConditionsCalculationValue = true)
        {            
            // The caller closes this element after writing any children.
            partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sheetPr, null);

            if (false != syncHorizontalValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.syncHorizontal_Attribute,
                    ST_OnOff.ToString(syncHorizontalValue));

            if (false != syncVerticalValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.syncVertical_Attribute,
                    ST_OnOff.ToString(syncVerticalValue));

            // syncRef is passed through as given, including null.
            partManager.XmlWriteManager.WriteAttribute(
                SpreadsheetMLMain.syncRef_Attribute,
                syncRefValue);

            if (false != transitionEvaluationValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.transitionEvaluation_Attribute,
                    ST_OnOff.ToString(transitionEvaluationValue));

            if (false != transitionEntryValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.transitionEntry_Attribute,
                    ST_OnOff.ToString(transitionEntryValue));

            // Only a false value is written, since true is the default restored by the reader.
            if (true != publishedValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.published_Attribute,
                    ST_OnOff.ToString(publishedValue));

            // codeName is passed through as given, including null.
            partManager.XmlWriteManager.WriteAttribute(
                SpreadsheetMLMain.codeName_Attribute,
                codeNameValue);

            if (false != filterModeValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.filterMode_Attribute,
                    ST_OnOff.ToString(filterModeValue));

            // Only a false value is written, matching the reader's default of true.
            if (true != enableFormatConditionsCalculationValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.enableFormatConditionsCalculation_Attribute,
                    ST_OnOff.ToString(enableFormatConditionsCalculationValue));
        }

        #endregion WriteSheetPrElement

        #region ReadSheetProtectionElement

        /// <summary>
        /// Reads the properties and inner XML of the current 'sheetProtection' element in the <see cref="SpreadsheetMLMain.sheetProtection"/> namespace.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used for reading.</param>
        /// <param name="passwordValue">Return value for the 'password' attribute.</param>
        /// <param name="sheetValue">Return value for the 'sheet' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="objectsValue">Return value for the 'objects' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="scenariosValue">Return value for the 'scenarios' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="formatCellsValue">Return value for the 'formatCells' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="formatColumnsValue">Return value for the 'formatColumns' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="formatRowsValue">Return value for the 'formatRows' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="insertColumnsValue">Return value for the 'insertColumns' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="insertRowsValue">Return value for the 'insertRows' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="insertHyperlinksValue">Return value for the 'insertHyperlinks' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="deleteColumnsValue">Return value for the 'deleteColumns' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="deleteRowsValue">Return value for the 'deleteRows' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="selectLockedCellsValue">Return value for the 'selectLockedCells' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="sortValue">Return value for the 'sort' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="autoFilterValue">Return value for the 'autoFilter' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="pivotTablesValue">Return value for the 'pivotTables' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="selectUnlockedCellsValue">Return value for the 'selectUnlockedCells' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <remarks>
        /// <para class="body">
        /// This element specifies the protection options that are utilized when the worksheet's contents are protected. A mechanism for the encryption of data is provided for worksheet level protection as well as for all cells with a -given protected value. If a worksheet is not protected, then all of the cells are treated as though they are protected within the worksheet.  If a sheet is protected, then all cells are protected. Additional features can be specified through this element to lock the sheet from being manipulated by the end user.
        /// </para>
        /// </remarks>
        public static void ReadSheetProtectionElement(XmlPartManagerBase partManager,
            out ST_UnsignedShortHex? passwordValue, 
            out bool sheetValue, 
            out bool objectsValue, 
            out bool scenariosValue, 
            out bool formatCellsValue, 
            out bool formatColumnsValue, 
            out bool formatRowsValue, 
            out bool insertColumnsValue, 
            out bool insertRowsValue, 
            out bool insertHyperlinksValue, 
            out bool deleteColumnsValue, 
            out bool deleteRowsValue, 
            out bool selectLockedCellsValue, 
            out bool sortValue, 
            out bool autoFilterValue, 
            out bool pivotTablesValue, 
            out bool selectUnlockedCellsValue)
        {
            // The defaults split into two groups. 'sheet', 'objects', 'scenarios',
            // 'selectLockedCells' and 'selectUnlockedCells' start false; the format, insert,
            // delete, sort, autoFilter and pivotTables flags start true. Each must equal the
            // matching parameter default of WriteSheetProtectionElement, or round-tripping changes
            // the value.
            passwordValue = null;
            sheetValue = false; // The default value.
            objectsValue = false; // The default value.
            scenariosValue = false; // The default value.
            formatCellsValue = true; // The default value.
            formatColumnsValue = true; // The default value.
            formatRowsValue = true; // The default value.
            insertColumnsValue = true; // The default value.
            insertRowsValue = true; // The default value.
            insertHyperlinksValue = true; // The default value.
            deleteColumnsValue = true; // The default value.
            deleteRowsValue = true; // The default value.
            selectLockedCellsValue = false; // The default value.
            sortValue = true; // The default value.
            autoFilterValue = true; // The default value.
            pivotTablesValue = true; // The default value.
            selectUnlockedCellsValue = false; // The default value.

            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case password_Attribute:
                        // The legacy password is kept in its ST_UnsignedShortHex form, not as
                        // text. A missing attribute leaves it null, which the writer also treats
                        // as "omit".
                        passwordValue = ST_UnsignedShortHex.Parse(attributeValue.Value);
                        break;                        
                    case sheet_Attribute:
                        sheetValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case objects_Attribute:
                        objectsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case scenarios_Attribute:
                        scenariosValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case formatCells_Attribute:
                        formatCellsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case formatColumns_Attribute:
                        formatColumnsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case formatRows_Attribute:
                        formatRowsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case insertColumns_Attribute:
                        insertColumnsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case insertRows_Attribute:
                        insertRowsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case insertHyperlinks_Attribute:
                        insertHyperlinksValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case deleteColumns_Attribute:
                        deleteColumnsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case deleteRows_Attribute:
                        deleteRowsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case selectLockedCells_Attribute:
                        selectLockedCellsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case sort_Attribute:
                        sortValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case autoFilter_Attribute:
                        autoFilterValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case pivotTables_Attribute:
                        pivotTablesValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case selectUnlockedCells_Attribute:
                        selectUnlockedCellsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
        }

        #endregion ReadSheetProtectionElement

        #region WriteSheetProtectionElement

        /// <summary>
        /// Writes the 'sheetProtection' element in the <see cref="SpreadsheetMLMain.sheetProtection"/> namespace.
        /// </summary>
        /// <param name="partManager">An <see cref="XmlPartManagerBase"/> used for writing.</param>
        /// <param name="passwordValue">The value of the 'password' attribute. If it is null then it is not written.</param>
        /// <param name="sheetValue">The value of the 'sheet' attribute. If it is the default value then it is not written.</param>
        /// <param name="objectsValue">The value of the 'objects' attribute. If it is the default value then it is not written.</param>
        /// <param name="scenariosValue">The value of the 'scenarios' attribute. If it is the default value then it is not written.</param>
        /// <param name="formatCellsValue">The value of the 'formatCells' attribute. If it is the default value then it is not written.</param>
        /// <param name="formatColumnsValue">The value of the 'formatColumns' attribute. If it is the default value then it is not written.</param>
        /// <param name="formatRowsValue">The value of the 'formatRows' attribute. If it is the default value then it is not written.</param>
        /// <param name="insertColumnsValue">The value of the 'insertColumns' attribute. If it is the default value then it is not written.</param>
        /// <param name="insertRowsValue">The value of the 'insertRows' attribute. If it is the default value then it is not written.</param>
        /// <param name="insertHyperlinksValue">The value of the 'insertHyperlinks' attribute. If it is the default value then it is not written.</param>
        /// <param name="deleteColumnsValue">The value of the 'deleteColumns' attribute. If it is the default value then it is not written.</param>
        /// <param name="deleteRowsValue">The value of the 'deleteRows' attribute. If it is the default value then it is not written.</param>
        /// <param name="selectLockedCellsValue">The value of the 'selectLockedCells' attribute. If it is the default value then it is not written.</param>
        /// <param name="sortValue">The value of the 'sort' attribute. If it is the default value then it is not written.</param>
        /// <param name="autoFilterValue">The value of the 'autoFilter' attribute. If it is the default value then it is not written.</param>
        /// <param name="pivotTablesValue">The value of the 'pivotTables' attribute. If it is the default value then it is not written.</param>
        /// <param name="selectUnlockedCellsValue">The value of the 'selectUnlockedCells' attribute. If it is the default value then it is not written.</param>
        /// <remarks>
        /// <para class="body">
        /// This element specifies the protection options that are utilized when the worksheet's contents are protected. A mechanism for the encryption of data is provided for worksheet level protection as well as for all cells with a -given protected value. If a worksheet is not protected, then all of the cells are treated as though they are protected within the worksheet.  If a sheet is protected, then all cells are protected. Additional features can be specified through this element to lock the sheet from being manipulated by the end user.
        /// </para>
        /// </remarks>
        public static void WriteSheetProtectionElement(XmlPartManagerBase partManager,
            ST_UnsignedShortHex? passwordValue = null, 
            bool sheetValue = false, 
            bool objectsValue = false, 
            bool scenariosValue = false, 
            bool formatCellsValue = true, 
            bool formatColumnsValue = true, 
            bool formatRowsValue = true, 
            bool insertColumnsValue = true, 
            bool insertRowsValue = true, 
            bool insertHyperlinksValue = true, 
            bool deleteColumnsValue = true, 
            bool deleteRowsValue = true, 
            bool selectLockedCellsValue = false, 
            bool sortValue = true, 
            bool autoFilterValue = true, 
            bool pivotTablesValue = true, 
            bool selectUnlockedCellsValue = false)
        {            
            // The caller closes this element. The attribute order below is password, then sheet
            // with its nested flags, then the permission flags.
            partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sheetProtection, null);

            // The password is written through the value's own ToString, so its textual form is
            // decided by ST_UnsignedShortHex.
            if (null != passwordValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.password_Attribute,
                    passwordValue.Value.ToString());

            // 'objects' and 'scenarios' are written only inside this branch. When 'sheet' is false
            // they are left out even if they are true, so a reader gets back false for both.
            if (false != sheetValue)
            {
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.sheet_Attribute,
                    ST_OnOff.ToString(sheetValue));

                // This is nested under 'sheet', so a true value here reaches the output only when
                // 'sheet' is also true.
                if (false != objectsValue)
                    partManager.XmlWriteManager.WriteAttribute(
                        SpreadsheetMLMain.objects_Attribute,
                        ST_OnOff.ToString(objectsValue));

                if (false != scenariosValue)
                    partManager.XmlWriteManager.WriteAttribute(
                        SpreadsheetMLMain.scenarios_Attribute,
                        ST_OnOff.ToString(scenariosValue));
            }

            // The format, insert, delete, sort, autoFilter and pivotTables flags default to true.
            // They are written only when false.
            if (true != formatCellsValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.formatCells_Attribute,
                    ST_OnOff.ToString(formatCellsValue));

            if (true != formatColumnsValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.formatColumns_Attribute,
                    ST_OnOff.ToString(formatColumnsValue));

            if (true != formatRowsValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.formatRows_Attribute,
                    ST_OnOff.ToString(formatRowsValue));

            if (true != insertColumnsValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.insertColumns_Attribute,
                    ST_OnOff.ToString(insertColumnsValue));

            if (true != insertRowsValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.insertRows_Attribute,
                    ST_OnOff.ToString(insertRowsValue));

            if (true != insertHyperlinksValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.insertHyperlinks_Attribute,
                    ST_OnOff.ToString(insertHyperlinksValue));

            if (true != deleteColumnsValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.deleteColumns_Attribute,
                    ST_OnOff.ToString(deleteColumnsValue));

            if (true != deleteRowsValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.deleteRows_Attribute,
                    ST_OnOff.ToString(deleteRowsValue));

            // The two selection flags default to false, so only a true value is written.
            if (false != selectLockedCellsValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.selectLockedCells_Attribute,
                    ST_OnOff.ToString(selectLockedCellsValue));

            if (true != sortValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.sort_Attribute,
                    ST_OnOff.ToString(sortValue));

            if (true != autoFilterValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.autoFilter_Attribute,
                    ST_OnOff.ToString(autoFilterValue));

            if (true != pivotTablesValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.pivotTables_Attribute,
                    ST_OnOff.ToString(pivotTablesValue));

            if (false != selectUnlockedCellsValue)
                partManager.XmlWriteManager.WriteAttribute(
                    SpreadsheetMLMain.selectUnlockedCells_Attribute,
                    ST_OnOff.ToString(selectUnlockedCellsValue));
        }

        #endregion WriteSheetProtectionElement

        #region ShouldReadStrictSheetProtectionElement

        /// <summary>
        /// Decides if the properties of the current 'sheetProtection' element needs to be read form the Strict file format.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This element specifies the protection options that are utilized when the worksheet's contents are protected. A mechanism for the encryption of data is provided for worksheet level protection as well as for all cells with a -given protected value. If a worksheet is not protected, then all of the cells are treated as though they are protected within the worksheet.  If a sheet is protected, then all cells are protected. Additional features can be specified through this element to lock the sheet from being manipulated by the end user.
        /// </para>
        /// </remarks>
        public static bool ShouldReadStrictSheetProtectionElement(XmlPartManagerBase partManager)
        {
            // A document declared as strict is always read through the strict overload, whatever
            // attributes the element carries, so this check comes before any attribute is looked
            // at.
            if (ST_ConformanceClass.strict == partManager.DocumentManager.Conformance)
                return true;

            // The first attribute in document order that belongs to either scheme decides the
            // result. A hash-based attribute selects the strict reader; a 'password' attribute met
            // first selects the older reader.
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case algorithmName_Attribute:
                    case hashValue_Attribute:
                    case saltValue_Attribute:
                    case spinCount_Attribute:
                        return true;
                    case password_Attribute:
                        return false;
                }

            // An element with neither hash-based attributes nor a 'password' attribute, such as
            // one holding only flags, is read through the older overload.
            return false;
        }

        /// <summary>
        /// Reads the properties and inner XML of the current 'sheetProtection' element in the <see cref="SpreadsheetMLMain.sheetProtection"/> namespace.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> used for reading.</param>
        /// <param name="algorithmNameValue">Return value for the 'algorithmName' attribute. If the corresponding attribute wasn't found, then null is returned.</param>
        /// <param name="hashValueValue">Return value for the 'hashValue' attribute. If the corresponding attribute wasn't found, then null is returned.</param>
        /// <param name="saltValueValue">Return value for the 'saltValue' attribute. If the corresponding attribute wasn't found, then null is returned.</param>
        /// <param name="spinCountValue">Return value for the 'spinCount' attribute.</param>
        /// <param name="sheetValue">Return value for the 'sheet' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="objectsValue">Return value for the 'objects' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="scenariosValue">Return value for the 'scenarios' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="formatCellsValue">Return value for the 'formatCells' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="formatColumnsValue">Return value for the 'formatColumns' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="formatRowsValue">Return value for the 'formatRows' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="insertColumnsValue">Return value for the 'insertColumns' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="insertRowsValue">Return value for the 'insertRows' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="insertHyperlinksValue">Return value for the 'insertHyperlinks' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="deleteColumnsValue">Return value for the 'deleteColumns' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="deleteRowsValue">Return value for the 'deleteRows' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="selectLockedCellsValue">Return value for the 'selectLockedCells' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="sortValue">Return value for the 'sort' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="autoFilterValue">Return value for the 'autoFilter' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="pivotTablesValue">Return value for the 'pivotTables' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <param name="selectUnlockedCellsValue">Return value for the 'selectUnlockedCells' attribute. If the corresponding attribute wasn't found, then the default value is returned.</param>
        /// <remarks>
        /// <para class="body">
        /// This element specifies the protection options that are utilized when the worksheet's contents are protected. A mechanism for the encryption of data is provided for worksheet level protection as well as for all cells with a -given protected value. If a worksheet is not protected, then all of the cells are treated as though they are protected within the worksheet.  If a sheet is protected, then all cells are protected. Additional features can be specified through this element to lock the sheet from being manipulated by the end user.
        /// </para>
        /// </remarks>
        public static void ReadSheetProtectionElement(XmlPartManagerBase partManager,
            out string algorithmNameValue, 
            out string hashValueValue, 
            out string saltValueValue, 
            out uint? spinCountValue, 
            out bool sheetValue, 
            out bool objectsValue, 
            out bool scenariosValue, 
            out bool formatCellsValue, 
            out bool formatColumnsValue, 
            out bool formatRowsValue, 
            out bool insertColumnsValue, 
            out bool insertRowsValue, 
            out bool insertHyperlinksValue, 
            out bool deleteColumnsValue, 
            out bool deleteRowsValue, 
            out bool selectLockedCellsValue, 
            out bool sortValue, 
            out bool autoFilterValue, 
            out bool pivotTablesValue, 
            out bool selectUnlockedCellsValue)
        {
            // The hash-based fields have no defaults and stay null when absent, so a caller can
            // tell a missing hash from an empty one. The flag defaults match the older overload.
            algorithmNameValue = null;
            hashValueValue = null;
            saltValueValue = null;
            spinCountValue = null;
            sheetValue = false; // The default value.
            objectsValue = false; // The default value.
            scenariosValue = false; // The default value.
            formatCellsValue = true; // The default value.
            formatColumnsValue = true; // The default value.
            formatRowsValue = true; // The default value.
            insertColumnsValue = true; // The default value.
            insertRowsValue = true; // The default value.
            insertHyperlinksValue = true; // The default value.
            deleteColumnsValue = true; // The default value.
            deleteRowsValue = true; // The default value.
            selectLockedCellsValue = false; // The default value.
            sortValue = true; // The default value.
            autoFilterValue = true; // The default value.
            pivotTablesValue = true; // The default value.
            selectUnlockedCellsValue = false; // The default value.

            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case algorithmName_Attribute:
                        // algorithmName, hashValue and saltValue are returned as raw strings; no
                        // decoding is done here.
                        algorithmNameValue = attributeValue.Value;
                        break;                        
                    case hashValue_Attribute:
                        hashValueValue = attributeValue.Value;
                        break;
                    case saltValue_Attribute:
                        saltValueValue = attributeValue.Value;
                        break;
                    case spinCount_Attribute:
                        // spinCount is parsed as an invariant uint. A negative value, or one
                        // larger than 4294967295, throws.
                        spinCountValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case sheet_Attribute:
                        sheetValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case objects_Attribute:
                        objectsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case scenarios_Attribute:
                        scenariosValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case formatCells_Attribute:
                        formatCellsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case formatColumns_Attribute:
                        formatColumnsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case formatRows_Attribute:
                        formatRowsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case insertColumns_Attribute:
                        insertColumnsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case insertRows_Attribute:
                        insertRowsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case insertHyperlinks_Attribute:
                        insertHyperlinksValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case deleteColumns_Attribute:
                        deleteColumnsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case deleteRows_Attribute:
                        deleteRowsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case selectLockedCells_Attribute:
                        selectLockedCellsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case sort_Attribute:
                        sortValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case autoFilter_Attribute:
                        autoFilterValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case pivotTables_Attribute:
                        pivotTablesValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case selectUnlockedCells_Attribute:
                        selectUnlockedCellsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
        }

        #endregion ShouldReadStrictSheetProtectionElement

        #endregion Methods
    }
}
