/*
 * Wraps an unsigned axis identifier that is read from and written to the val attribute of an axis
 * id element. Read scans the attributes of the current element through the part manager. Write,
 * which Save also uses, opens the element, writes val in invariant form and by default closes the
 * element again. Implicit conversions in both directions let the struct and a plain UInt32 stand
 * in for each other.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    ///  GENERATED - Structure is regenerated -- NO NOT MODIFY METHODS AND PROPERTIES
    /// </summary>
    internal struct ST_AxisId
    {
        #region Properties

        public UInt32 Value { get; set; }

        #endregion Properties

        #region Methods

        internal static ST_AxisId Read(XmlPartManagerBase partManager)
        {
            UInt32 val;
            // Delegates to the private overload, which always assigns val, so a missing attribute
            // yields an id of 0.
            ST_AxisId.Read(partManager, out val);

            return new ST_AxisId()
            {
                Value = val
            };
        }

        private static void Read(XmlPartManagerBase partManager, out UInt32 val)
        {

            // This default means a missing val attribute cannot be told apart from an explicit val
            // of 0.
            val = 0;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attrId = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrId)
                {
                    case "val":
                        // Throws FormatException or OverflowException unless the text is a whole
                        // number from 0 to 4294967295. A repeated val keeps the last value.
                        val = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, UInt32 value, bool closeElement = true)
        {
            partManager.XmlWriteManager.WriteStartElement("http://schemas.microsoft.com/office/drawing/2014/chartex/axisId", "cx");
            string val = null;

            string localName = null;
            localName = "val";
            val = value.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(localName, val);
            // Passing false leaves the element open so the caller can write child content, and the
            // caller must then call WriteEndElement itself.
            if (closeElement)
            {
                partManager.XmlWriteManager.WriteEndElement();
            }
        }

        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Relies on the default closeElement of true, so the element is written and closed in
            // one step.
            ST_AxisId.Write(partManager, this.Value);
        }

        /// <summary>
        /// Performs ToString operation on underlying value.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }

        /// <summary>
        /// Reading the wrapped number needs no call, e.g. uint n = id; gives the stored value.
        /// </summary>
        public static implicit operator UInt32(ST_AxisId instance)
        {
            return instance.Value;
        }

        /// <summary>
        /// Converting back is just as lossless: ST_AxisId id = 5u; stores Value 5.
        /// </summary>
        public static implicit operator ST_AxisId(UInt32 value)
        {
            return new ST_AxisId() { Value = value };
        }

        #endregion Methods
    }
}
