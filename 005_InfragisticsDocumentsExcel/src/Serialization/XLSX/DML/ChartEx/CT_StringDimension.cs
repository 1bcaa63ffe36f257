using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.7 CT_StringDimension
    /// This complex type represents the highest level this dimensional (multiple series) string cache.
    /// </summary>
    internal class CT_StringDimension : ISupportSetProperty
    {
        private ST_StringDimensionType typeField;
        /// <summary>
        /// Lvl is created here so that level elements can be appended in document order. F and Nf
        /// stay null until they are read.
        /// </summary>
        public CT_StringDimension()
        {
            Lvl = new List<CT_StringLevel>();
        }
        /// <summary>
        /// Maps to the f element. Specifies the range of worksheet cells to which this string dimension's cache references. A dimension may reference multiple cells.
        /// </summary>
        public CT_Formula F { get; set; }

        /// <summary>
        /// Maps to the nf element. Specifies the number format code to apply to this string dimension.
        /// </summary>
        public CT_Formula Nf { get; set; }

        /// <summary>
        /// Maps to the lvl element. Specifies a single string level slice; there shall be no less than one lvl element.
        /// </summary>
        public List<CT_StringLevel> Lvl { get; private set; }

		/// <summary>
		/// Maps to the type attribute.
		/// </summary>
		public ST_StringDimensionType Type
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
		/// The type defaults to cat when the attribute is missing or its value is not recognised.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_StringDimensionType type)
        {
            type = ST_StringDimensionType.cat;
            foreach (var a in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo aname = a.AttributeName;
                switch (aname.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "type":
                        type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(a.Value, ST_StringDimensionType.cat);
                        break;
                }
            }
        }

        /// <summary>
        /// The type attribute is always written, because the schema requires it. The element is
        /// left open so that the f, nf and lvl children can be written inside it.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_StringDimensionType type)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            string attrName = null;
            string strValue = null;
            attrName = "type";
            strValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(type);
            partManager.XmlWriteManager.WriteAttribute(attrName, strValue);
        }
        /// <summary>
        /// Each level is appended, so the level order matches the document. A later F or Nf element
        /// replaces an earlier one.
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
                    this.Lvl.Add(value as CT_StringLevel);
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
