/*
 * Holds the attributes of a conditional-format element and moves them between XML and typed
 * values. Read walks the current element's attributes and returns scope, type, priority and id
 * through out parameters. Write opens an element under a name the caller gives and writes those
 * four as attributes, skipping any that are null. The instance properties, including PivotAreas
 * and ExtLst, which Read and Write never touch, keep the values between the two steps. Read and
 * Write are static and share no state with an instance.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Common = Infragistics.Documents.Excel.Serialization.Common;
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using SML2009 = Infragistics.Documents.Excel.Serialization.XLSX.SML2009;

    internal class CT_ConditionalFormat_SML2009
    {
        /// <summary>
        /// Read passes this same value as the fallback when it parses a type attribute. Read does
        /// not apply it to an absent attribute, which stays null.
        /// </summary>
        internal const SML.ST_Type DefaultType = SML.ST_Type.none;
        internal const SML.ST_Scope DefaultScope = SML.ST_Scope.selection;
        /// <summary>
        /// Read and Write never fill or write this, because they handle only attributes.
        /// </summary>
        private SML.CT_PivotAreas pivotAreasField;
        private CT_ExtensionList extLstField;
        /// <summary>
        /// It is nullable so that an attribute missing from the XML can be told apart from one that
        /// is present with its default value.
        /// </summary>
        private Nullable<SML.ST_Scope> scopeField;
        private Nullable<SML.ST_Type> typeField;
        private Nullable<uint> priorityField;
        private string idField;
        public CT_ConditionalFormat_SML2009()
        {
        }
        public SML.CT_PivotAreas PivotAreas
        {
            get
            {
                return this.pivotAreasField;
            }
            set
            {
                this.pivotAreasField = value;
            }
        }
        public CT_ExtensionList ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }
        public Nullable<SML.ST_Scope> Scope
        {
            get
            {
                return this.scopeField;
            }
            set
            {
                this.scopeField = value;
            }
        }
        public Nullable<SML.ST_Type> Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
        public Nullable<uint> Priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
            }
        }
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }   
#region Read/Write methods
        /// <summary>
        /// Outputs come back in the order scope, type, priority, id. Write takes its parameters as
        /// priority, scope, type, id, so callers must match them by name. Attributes with other
        /// names are skipped. If a name repeats, the last value wins because the loop overwrites.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out Nullable<SML.ST_Scope> scope, out Nullable<SML.ST_Type> type, out Nullable<uint> priority, out string id)
        {
            scope = default(Nullable<SML.ST_Scope>);
            type = default(Nullable<SML.ST_Type>);
            priority = default(Nullable<uint>);
            id = default(string);
            foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = item.AttributeName;
                // A C# string switch compares ordinally, so only exact names with matching case,
                // such as "priority", reach a case.
                switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "scope":
                        scope = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<SML.ST_Scope>(item.Value, SML.ST_Scope.selection);
                        break;
                    case "type":
                        type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<SML.ST_Type>(item.Value, SML.ST_Type.none);
                        break;
                    case "priority":
                        // The value is parsed with invariant culture. "3" gives 3. "-1" or
                        // "4294967296" makes uint.Parse throw OverflowException, and text such as
                        // "high" throws FormatException, which ends the read.
                        priority = uint.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "id":
                        id = item.Value;
                        break;
                }
            }
        }
        /// <summary>
        /// Opens the element but never writes its end tag, so the caller adds any children and
        /// closes it. Attributes are written in the fixed order priority, scope, type, id.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<uint> priority, Nullable<SML.ST_Scope> scope, Nullable<SML.ST_Type> type, string id)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string attrValue = null;
            string attrName = null;
            if (priority.HasValue)
            {
                attrName = "priority";
                attrValue = priority.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if (scope.HasValue)
            {
                attrName = "scope";
                attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<SML.ST_Scope>(scope.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if (type.HasValue)
            {
                attrName = "type";
                attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<SML.ST_Type>(type.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            // Only null is skipped, so an empty id is still written as id="".
            if (id != null)
            {
                attrName = "id";
                attrValue = id;
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
        }
#endregion
    }
}
