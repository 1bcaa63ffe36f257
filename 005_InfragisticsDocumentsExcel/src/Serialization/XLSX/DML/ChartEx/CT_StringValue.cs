using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.2 CT_String
    /// This complex type specifies a single point in a string series/dimension.
    /// </summary>
    internal class CT_StringValue
    {
        private uint idxField;

        private string valueField;
        /// <summary>
        /// Maps to the idx attribute. Specifies the index of the data point.
        /// </summary>
        public uint Idx
        {
            get
            {
                return this.idxField;
            }
            set
            {
                this.idxField = value;
            }
        }

        /// <summary>
        /// Maps to the t element. Specifies the actual string textual content.
        /// </summary>
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        /// <summary>
        /// Returns the raw point text, which may be null.
        /// </summary>
        public override string ToString()
        {
            return this.Value;
        }

        /// <summary>
        /// Opens the element in the cx namespace and writes idx with the invariant culture, so the
        /// digits never depend on the locale. For example, idx 1234 is written as "1234" with no
        /// group separator. The element is left open for the text child.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, uint idx, string elementName)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            partManager.XmlWriteManager.WriteAttribute("idx",
                idx.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
    }
}
