/*
 * Collects the custom colours of a list element in document order. The constructor creates an
 * empty list, and each CustClr child passed to SetProperty is appended to it.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_CustomColorList
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private List<CT_CustomColor> custClrField;
        public CT_CustomColorList()
        {
            custClrField = new List<CT_CustomColor>();
        }
        public List<CT_CustomColor> CustClr { get { return custClrField; } set { custClrField = value; } }
        /// <summary>
        /// Ids other than CustClr are ignored. Two CustClr children give two entries, even when
        /// they are identical.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.CustClr:
                    // Adds to the existing list, which the constructor creates. An item of the wrong
                    // type is added as null.
                    this.CustClr.Add(value as CT_CustomColor);
                break;
                                    
            }
        }

        /// <summary>
        /// Returns the class name, "CT_CustomColorList", not the number of colours.
        /// </summary>
        public override string ToString()
        {
            System.Type type = this.GetType();
            if (type == null)
            {
                return base.ToString();
            }
            else
            {
                return type.Name;
            }
        }
    }
}
