using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.12 CT_NumericLevel 
    /// This complex type represents a numeric slice of an n-dimensional numeric cache.
    /// </summary>
    internal class CT_NumericLevel : ISupportSetProperty
    {
		/// <summary>
		/// Pt is created here so that points can be appended in document order.
		/// </summary>
		public CT_NumericLevel()
		{
			Pt = new List<CT_NumericValue>();
		}
        /// <summary>
        /// Maps to the pt element. Specifies a numeric point, i.e. an actual unit of cached data rather than mere cache structure.
        /// </summary>
        public List<CT_NumericValue> Pt { get; private set; }

        /// <summary>
        /// Maps to the ptCount attribute. Indicates the number of unique numeric points within the cache.
        /// □ uint
        /// </summary>
        public uint PtCount { get; set; }

        /// <summary>
        /// Maps to the formatCode attribute. Specifies the number format code in use for this particular cache as a string.
        /// </summary>
        public string FormatCode { get; set; }

        /// <summary>
        /// Maps to the name attribute. Specifies the name or title that is to be associated with this cache. That title may be static text, a formula that resolves to a range, etc.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Missing attributes leave ptCount at 0 and formatCode and name at null. uint.Parse throws
        /// on a value that is negative or out of range.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint ptCount, out string formatCode, out string name)
        {
            ptCount = 0;
            formatCode = null;
            name = null;
            foreach (var a in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo aname = a.AttributeName;
                switch (aname.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "ptCount":
                        ptCount = uint.Parse(a.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "formatCode":
                        formatCode = a.Value;
                        break;
                    case "name":
                        name = a.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Optional attributes are skipped when they are null. ptCount is always written with the
        /// invariant culture. The element is left open for the pt children.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string formatCode, string name, uint ptCount)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            string attrName = null;
            string strValue = null;
            if (formatCode != null)
            {
                attrName = "formatCode";
                strValue = formatCode;
                partManager.XmlWriteManager.WriteAttribute(attrName, strValue);
            }
            if (name != null)
            {
                attrName = "name";
                strValue = name;
                partManager.XmlWriteManager.WriteAttribute(attrName, strValue);
            }
            attrName = "ptCount";
            strValue = ptCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, strValue);
        }

        /// <summary>
        /// Points are appended as they are read, and idx is what ties each point to its position.
        /// The list order alone does not give that position.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Pt:
                    this.Pt.Add(value as CT_NumericValue);
                    break;
            }
        }

        public override string ToString()
        {
            var type = this.GetType();
            if (type != null)
            {
                return type.Name;
            }
            return base.ToString();
        }
    }
}
