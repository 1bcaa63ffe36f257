using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.6 CT_StringLevel
    /// This complex type represents a string slice of an n-dimensional string cache.
    /// </summary>
    internal class CT_StringLevel : ISupportSetProperty
    {
        private List<CT_StringValue> ptField;

        private uint ptCountField;

        private string nameField;
        public CT_StringLevel()
        {
        }
        /// <summary>
        ///Maps to the pt element. Specifies a string point (i.e. actual cache data as opposed to mere cached structure).
        /// </summary>
        public List<CT_StringValue> Pt
        {
            get
            {
                return this.ptField;
            }
            set
            {
                this.ptField = value;
            }
        }

        /// <summary>
        /// Maps to the ptCount attribute. Specifies the number of points (i.e. cached data size) contained by this string level.
        /// </summary>
        public uint PtCount
        {
            get
            {
                return this.ptCountField;
            }
            set
            {
                this.ptCountField = value;
            }
        }

        /// <summary>
        /// Maps to the name attribute. Specifies the name or title that is associated with this string level.
        /// </summary>
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <summary>
        /// ptCount defaults to 0 and name to null when the attribute is missing. uint.Parse throws
        /// on text that is negative, non-numeric or larger than uint.MaxValue.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint ptCount, out string name)
        {
            ptCount = 0;
            name = null;
            foreach (var a in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo aname = a.AttributeName;
                switch (aname.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "ptCount":
                        ptCount = uint.Parse(a.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "name":
                        name = a.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// The name attribute is written only when it is not null. ptCount is always written, even
        /// when it is 0. The element is left open for the pt children.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string name, uint ptCount)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            string attrName = null;
            string strValue = null;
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
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Pt:
                    if (this.ptField == null)
                        this.ptField = new List<CT_StringValue>();
                    this.Pt.Add(value as CT_StringValue);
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
