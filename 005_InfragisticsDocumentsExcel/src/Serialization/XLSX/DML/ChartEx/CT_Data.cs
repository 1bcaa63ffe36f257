/*
 * Holds one cached data block for an extended chart: a uint id plus numeric or string dimensions
 * and extension entries. The static Read pulls the id from the attributes of the element the
 * reader is on, and the static Write starts a "cx"-prefixed element carrying that id. SetProperty
 * takes the child objects already parsed for this element and stores them by property id.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.8 CT_Data
    /// This complex type represents a DataModel cache.
    /// </summary>
    internal class CT_Data : ISupportSetProperty
    {		
		/// <summary>
		/// Stays 0 until Id is set.
		/// </summary>
		private uint idField;
		public CT_Data()
		{
			ExtLst = new List<CT_Extension>();
		}

		/// <summary>
		///List of extensions
		///Description: Future Schema Extension List
		/// </summary>
        public List<CT_Extension> ExtLst{ get; private set; }

		/// <summary>
		/// required
		/// attribute
		/// </summary>
		public uint Id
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

        /// <summary>
        /// Numeric Dimension
        /// </summary>
        public CT_NumericDimension NumDim { get; set; }

        /// <summary>
        /// String Dimension
        /// </summary>
        public CT_StringDimension StrDim { get; set; }

        /// <summary>
        /// String Dimension Color
        /// </summary>
        public CT_StringDimension StrDimColor { get; set; }

        internal static void Read(XmlPartManagerBase partManager, out uint id)
        {
            // With no id attribute on the element, the out value stays 0.
            id = default;
            foreach (var a in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo aname = a.AttributeName;
                // Only an attribute whose strict qualified name is exactly "id" is used; every
                // other attribute is skipped.
                switch (aname.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "id":
                        // Parsed with the invariant culture, so "12" gives 12; a negative,
                        // non-numeric or too-large value makes uint.Parse throw instead of falling
                        // back to 0.
                        id = uint.Parse(a.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, uint id)
        {
            // Only opens the element and writes its id attribute; the element is not ended here.
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            string attrName = null;
            string strValue = null;
            attrName = "id";
            // The invariant culture keeps digits plain, so 12 is written as "12".
            strValue = id.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, strValue);
        }
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Dimension cases assign, so a later dimension of the same kind replaces an
                // earlier one; ExtLst appends to the list made in the constructor, and unmatched
                // ids are ignored.
                case ElementPropertyIds.NumDim:
                    this.NumDim = value as CT_NumericDimension;
                    break;
                case ElementPropertyIds.StrDim:
                    this.StrDim = value as CT_StringDimension;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst.Add(value as CT_Extension);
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
