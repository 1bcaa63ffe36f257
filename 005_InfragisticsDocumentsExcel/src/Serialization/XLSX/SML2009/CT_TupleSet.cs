/*
 * Reads and writes the optional rowCount and columnCount attributes of an XML element and holds
 * lists of header and row entries beside them. Read takes the two counts from the current element
 * and returns null for either one that is absent. Write starts an element with the caller's name
 * and adds each count that has a value, columnCount first. The header and row lists are not
 * touched by these methods. Nothing here checks that the counts match the list sizes.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_TupleSet
	{
		#region Fields


        /// <summary>
        /// Values an absent count stands for. Read returns null instead of applying them, so a
        /// missing rowCount reads as null, not 1.
        /// </summary>
        internal const uint DefaultColumnCount = 1u;

        internal const uint DefaultRowCount = 1u;


        /// <summary>
        /// Header entries. The list starts out null and is not read or written by the attribute
        /// methods below.
        /// </summary>
        private List<CT_TupleSetHeader> headersField;

        private List<CT_TupleSetRow> rowsField;

        /// <summary>
        /// Nullable so that a missing attribute is kept apart from an explicit count, including an
        /// explicit 1.
        /// </summary>
        private uint? rowCountField;

        private uint? columnCountField;
		#endregion Fields

		#region Constructors


        public CT_TupleSet()
        {
        }
		#endregion Constructors

		#region Properties


        public List<CT_TupleSetHeader> Headers {
            get {
                return this.headersField;
            }
            set {
                this.headersField = value;
            }
        }

        public List<CT_TupleSetRow> Rows {
            get {
                return this.rowsField;
            }
            set {
                this.rowsField = value;
            }
        }

        public uint? RowCount {
            get {
                return this.rowCountField;
            }
            set {
                this.rowCountField = value;
            }
        }

        public uint? ColumnCount {
            get {
                return this.columnCountField;
            }
            set {
                this.columnCountField = value;
            }
        }
		#endregion Properties

        #region Methods


        /// <summary>
        /// Handles only rowCount and columnCount. Any other attribute is skipped, and a repeated
        /// name keeps its last value.
        /// </summary>
        internal static void Read(
            XmlPartManagerBase partManager, 
            out uint? rowCount,
            out uint? columnCount) 
        {
            rowCount = default(uint?);
            columnCount = default(uint?);
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
                
                    case "rowCount":
                        // Invariant-culture parse into uint. Text such as "-1", or a value above
                        // 4294967295, throws and ends the read.
                        rowCount = uint.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "columnCount":
                        columnCount = uint.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// Parameter order here is columnCount then rowCount, the reverse of Read's out parameters.
        /// Passing them by name avoids swapping rows and columns.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
            uint? columnCount = null,
            uint? rowCount = null) 
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string strAttrValue = null;
            string qualifiedAttribName = null;
            // Each count is written only when it has a value, with the invariant culture. For
            // example, columnCount 3 becomes "3", and a null rowCount is omitted.
            if (columnCount.HasValue) {
                qualifiedAttribName = "columnCount";
                strAttrValue = columnCount.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
            if (rowCount.HasValue) {
                qualifiedAttribName = "rowCount";
                strAttrValue = rowCount.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(qualifiedAttribName, strAttrValue);
            }
        }

        #endregion Methods
	}
}
