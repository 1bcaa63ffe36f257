/*
 * Holds a pivot edit's children in plain properties: a user edit, tuple items, a pivot area and an
 * extension list. Its element has no attributes, so the static Read and Write do no XML work. Each
 * throws NotSupportedException as soon as it is called, so code that handles this element has to
 * read and write its children some other way.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Common = Infragistics.Documents.Excel.Serialization.Common;
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using SML2009 = Infragistics.Documents.Excel.Serialization.XLSX.SML2009;

    internal class CT_PivotEdit
    {
        /// <summary>
        /// Each child field starts as null and is set only through its property, because no member
        /// here builds them.
        /// </summary>
        private CT_PivotUserEdit userEditField;
        private List<string> tupleItemsField;
        private SML.CT_PivotArea pivotAreaField;
        private CT_ExtensionList extLstField;
        public CT_PivotEdit()
        {
        }
        public CT_PivotUserEdit UserEdit
        {
            get
            {
                return this.userEditField;
            }
            set
            {
                this.userEditField = value;
            }
        }
        public List<string> TupleItems
        {
            get
            {
                return this.tupleItemsField;
            }
            set
            {
                this.tupleItemsField = value;
            }
        }
        public SML.CT_PivotArea PivotArea
        {
            get
            {
                return this.pivotAreaField;
            }
            set
            {
                this.pivotAreaField = value;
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
#region Read/Write methods
        /// <summary>
        /// Throws on every call whatever the input, so callers must not invoke it.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager)
        {
            throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        /// <summary>
        /// Also throws on every call. No start element is written first, so nothing is left half
        /// open in the output.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName)
        {
            throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
#endregion
    }
}
