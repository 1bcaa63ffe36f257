/*
 * Holds one data-validation rule: two formula texts, optional type, operator, error style and
 * input-method mode, four on/off flags, message texts and the cell ranges in sqref. Every
 * attribute-backed member is nullable, and null means the attribute was absent. Read leaves a
 * value null unless its attribute appears, and Write emits an attribute only when its value is not
 * null. Passing Read's results to Write therefore keeps the same set of attribute names. The
 * formulas do not pass through Read or Write; they arrive as child values through SetProperty.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    internal class CT_DataValidation : ISupportSetProperty
    {
        public CT_DataValidation()
        {
        }
        // Properties
        public string Formula1 { get; set; }
        public string Formula2 { get; set; }
        public ST_DataValidationType? Type { get; set; }
        public ST_DataValidationErrorStyle? ErrorStyle { get; set; }
        public ST_DataValidationImeMode? ImeMode { get; set; }
        public ST_DataValidationOperator? Operator { get; set; }
        public bool? AllowBlank { get; set; }
        public bool? ShowDropDown { get; set; }
        public bool? ShowInputMessage { get; set; }
        public bool? ShowErrorMessage { get; set; }
        public string ErrorTitle { get; set; }
        public string Error { get; set; }
        public string PromptTitle { get; set; }
        public string Prompt { get; set; }
        /// <summary>
        /// Sqref is built by ST_Sqref.Parse on read and turned back into text by ToXLSX on write.
        /// </summary>
        public ST_Sqref Sqref { get; set; }

        #region Defaults

        /// <summary>
        /// Read does not apply these false defaults: an absent flag stays null. A caller needing a
        /// bool has to pick one itself, e.g. allowBlank ?? DefaultAllowBlank.
        /// </summary>
        internal const bool DefaultShowErrorMessage = false;
        internal const bool DefaultShowInputMessage = false;
        internal const bool DefaultShowDropDown = false;
        internal const bool DefaultAllowBlank = false;

        #endregion //Defaults

        // Methods

        internal static void Read(XmlPartManagerBase partManager, out ST_DataValidationType? type, out ST_DataValidationErrorStyle? errorStyle, out ST_DataValidationImeMode? imeMode, out ST_DataValidationOperator? @operator, out bool? allowBlank, out bool? showDropDown, out bool? showInputMessage, out bool? showErrorMessage, out string errorTitle, out string error, out string promptTitle, out string prompt, out ST_Sqref sqref)
        {
            // All thirteen outputs start as null, so an attribute missing from the element stays
            // distinguishable from one explicitly set to its default.
            type = null;
            errorStyle = null;
            imeMode = null;
            @operator = null;
            allowBlank = null;
            showDropDown = null;
            showInputMessage = null;
            showErrorMessage = null;
            errorTitle = null;
            error = null;
            promptTitle = null;
            prompt = null;
            sqref = null;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attribute.AttributeName;
                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictQualifiedName)
                {
                    case "type":
                        // Each enum case passes its own fallback to ParseAttributeEnumValue: none
                        // here, stop for errorStyle, noControl for imeMode and between for
                        // operator.
                        type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataValidationType>(attribute.Value, ST_DataValidationType.none);
                        break;
                    case "errorStyle":
                        errorStyle = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataValidationErrorStyle>(attribute.Value, ST_DataValidationErrorStyle.stop);
                        break;
                    case "imeMode":
                        imeMode = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataValidationImeMode>(attribute.Value, ST_DataValidationImeMode.noControl);
                        break;
                    case "operator":
                        @operator = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataValidationOperator>(attribute.Value, ST_DataValidationOperator.between);
                        break;
                    case "allowBlank":
                        // ParseBool's result is a plain bool, so a present flag always becomes
                        // true or false and only an absent one remains null.
                        allowBlank = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "showDropDown":
                        showDropDown = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "showInputMessage":
                        showInputMessage = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "showErrorMessage":
                        showErrorMessage = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "errorTitle":
                        // Text attributes are taken as given. An empty string is non-null, so it
                        // counts as present and Write will emit it again.
                        errorTitle = attribute.Value;
                        break;
                    case "error":
                        error = attribute.Value;
                        break;
                    case "promptTitle":
                        promptTitle = attribute.Value;
                        break;
                    case "prompt":
                        prompt = attribute.Value;
                        break;
                    case "sqref":
                        // If sqref is absent it stays null, and Write then leaves the attribute
                        // out.
                        sqref = ST_Sqref.Parse(attribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Write's parameters come in a different order from Read's out parameters, so arguments
        /// have to be matched to names with care rather than copied by position.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_DataValidationOperator? @operator, bool? allowBlank, string error, ST_DataValidationErrorStyle? errorStyle, string errorTitle, ST_DataValidationImeMode? imeMode, string prompt, string promptTitle, bool? showDropDown, bool? showErrorMessage, bool? showInputMessage, ST_DataValidationType? type, ST_Sqref sqref)
        {
            // The element is opened and left open. Attributes then follow in alphabetical name
            // order, with sqref last.
            partManager.XmlWriteManager.WriteStartElement(elementName);

            string attributeValue;
            string attributeName;

            // Each block writes its attribute only when the value is present; a null value means
            // the attribute is omitted.
            if (@operator != null)
            {
                attributeName = "operator";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(@operator.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }


            if (allowBlank != null)
            {
                attributeName = "allowBlank";
                attributeValue = ST_OnOff.ToString(allowBlank.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            // The check is against null only, so an empty error text is still written as an empty
            // attribute.
            if (error != null)
            {
                attributeName = "error";
                attributeValue = error;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (errorStyle != null)
            {
                attributeName = "errorStyle";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(errorStyle.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }


            if (errorTitle != null)
            {
                attributeName = "errorTitle";
                attributeValue = errorTitle;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (imeMode != null)
            {
                attributeName = "imeMode";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(imeMode.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (prompt != null)
            {
                attributeName = "prompt";
                attributeValue = prompt;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }


            if (promptTitle != null)
            {
                attributeName = "promptTitle";
                attributeValue = promptTitle;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (showDropDown != null)
            {
                attributeName = "showDropDown";
                attributeValue = ST_OnOff.ToString(showDropDown.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }


            if (showErrorMessage != null)
            {
                attributeName = "showErrorMessage";
                attributeValue = ST_OnOff.ToString(showErrorMessage.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (showInputMessage != null)
            {
                attributeName = "showInputMessage";
                attributeValue = ST_OnOff.ToString(showInputMessage.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (type != null)
            {
                attributeName = "type";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(type.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (sqref != null)
            {
                attributeName = "sqref";
                // ToXLSX supplies the text form of the ranges; a null sqref never reaches this
                // line.
                attributeValue = sqref.ToXLSX();
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }

        /// <summary>
        /// Sets the value of a property.
        /// </summary>
        /// <param name="propId">An <see cref="ElementPropertyIds"/> value representing the id of the property being set.</param>
        /// <param name="value">The property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // The return and the break both leave the method, so the two cases behave the same. A
            // value that is not a string becomes null through the as cast, and other ids change
            // nothing.
            switch (propId)
            {
                case (ElementPropertyIds)678:
                    Formula1 = value as string;
                    return;
                case (ElementPropertyIds)679:
                    Formula2 = value as string;
                    break;
            }
        }

        /// <summary>
        /// Returns a string representation of the object instance.
        /// </summary>
        public override string ToString()
        {
            Type t = this.GetType();
            if (t != null)
                return t.Name;
            else
                return base.ToString();
        }
    }
}
