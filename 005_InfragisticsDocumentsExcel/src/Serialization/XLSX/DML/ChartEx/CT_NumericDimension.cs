using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.13 CT_NumericDimension
    /// This complex type represents an n-Dimensional Numeric Cache For file format versions 14.x the dimension must be hierarchical.  The complex type, attributes and element names are from x chart's CT_NumericDimension are reused, but according to the MS-ODRAWXML spec, the cache must be hierarchical.
    /// </summary>
    internal class CT_NumericDimension : ISupportSetProperty
    {
        private ST_NumericDimensionType typeField;
        /// <summary>
        /// Lvl is created here so that levels can be appended. F and Nf stay null until they are
        /// read.
        /// </summary>
        public CT_NumericDimension()
        {
            Lvl = new List<CT_NumericLevel>();
        }
        /// <summary>
        /// Maps to the f element. Specifies the range of worksheet cells to which this numeric dimension's cache references. A dimension may reference multiple cells.
        /// </summary>
        public CT_Formula F { get; set; }

        /// <summary>
        /// Maps to the nf element. Specifies the number format code to apply to this numeric dimension.
        /// </summary>
        public CT_Formula Nf { get; set; }

        /// <summary>
        /// Maps to the lvl element. Specifies a single numeric level slice; there shall be no less than one lvl element.
        /// </summary>
        public List<CT_NumericLevel> Lvl { get; private set; }

		/// <summary>
		/// required attribute
		/// </summary>
		public ST_NumericDimensionType Type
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


		/// <summary>
		/// The type falls back to val when the attribute is missing or not recognised.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_NumericDimensionType type)
        {
            type = ST_NumericDimensionType.val;
            foreach (var a in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo aname = a.AttributeName;
                switch (aname.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "type":
                        type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(a.Value, ST_NumericDimensionType.val);
                        break;
                }
            }
        }

        /// <summary>
        /// The required type attribute is always written. The element is left open for the
        /// children.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_NumericDimensionType type)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            string attrName = null;
            string strValue = null;
            attrName = "type";
            strValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(type);
            partManager.XmlWriteManager.WriteAttribute(attrName, strValue);
        }
        /// <summary>
        /// Each level is appended in document order. A later F or Nf element replaces an earlier
        /// one.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.F:
                    this.F = value as CT_Formula;
                    break;
                case ElementPropertyIds.Nf:
                    this.Nf = value as CT_Formula;
                    break;
                case ElementPropertyIds.Lvl:
                    this.Lvl.Add(value as CT_NumericLevel);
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
