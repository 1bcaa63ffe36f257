/*
 * Holds one unsigned integer taken from an element's val attribute and converts implicitly to and
 * from uint. Read parses leniently: an empty or unparsable val yields 0 rather than an exception,
 * and an optional mode accepts a negative number as its magnitude. Write starts the element and
 * writes val, leaving Save to close it.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX
{
    // http://purl.oclc.org/ooxml/drawingml/main/CT_UnsignedInt

    internal class CT_UnsignedInt
    {
        #region Properties

        public uint Val { get; set; }

        #endregion // Properties

        #region Methods

        #region Static

        #region Read
        /// <summary>
        /// allowSignNegation lets a negative number in the file be read as its magnitude instead of
        /// 0.
        /// </summary>
        internal static CT_UnsignedInt Read(XmlPartManagerBase partManager, bool allowSignNegation = false)
        {
            uint tempVal;
            CT_UnsignedInt.Read(partManager, out tempVal, allowSignNegation);

            CT_UnsignedInt res = new CT_UnsignedInt();
            res.Val = tempVal;

            return res;
        }

        private static void Read(XmlPartManagerBase partManager, out uint val, bool allowSignNegation = false)
        {
            // Stays 0 when val is absent, empty or unparsable; other attribute names are ignored.
            val = 0;
            System.Collections.Generic.List<AttributeValue> attrs = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attr in attrs)
            {
                QualifiedNameInfo nameInfo = attr.AttributeName;
                string name, rawVal;

                name = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (name)
                {
                    case CommonAttributes.val:
                        rawVal = attr.Value;

                        // An empty val ends the scan with the value still 0.
                        if (string.IsNullOrEmpty(rawVal))
                            return;

                        // NumberStyles.Any accepts surrounding whitespace and thousands
                        // separators, so " 1,000 " gives 1000; "-5" fails here because it is out
                        // of uint range.
                        if (uint.TryParse(rawVal, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val))
                            return;

                        // Example: with the flag, "-5" has its minus stripped and "5" parses to 5.
                        // Without the flag, or if the stripped text also fails, the failed
                        // TryParse has left val at 0 and the loop moves on.
                        if (allowSignNegation)
                        {
                            if (rawVal[0] == '-')
                            {
                                rawVal = rawVal.Substring(1);

                                if (uint.TryParse(rawVal, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val))
                                    return;
                            }
                        }

                        break;
                }
            }
        }
        #endregion // Read

        #region Write
        internal static void Write(XmlPartManagerBase partManager, string elementName, string nsPrefix, uint val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, nsPrefix);

            string name, value;

            name = CommonAttributes.val;
            // Invariant culture keeps the digits plain whatever the machine locale.
            value = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(name, value);

        }
        #endregion // Write

        #endregion // Static

        #region Instance

        #region Public

        #region Save
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName, string nsPrefix)
        {
            CT_UnsignedInt.Write(partManager, elementName, nsPrefix, this.Val);
            // Closes the element that Write left open, so the two calls must stay paired.
            writer.WriteEndElement();
        }
        #endregion // Save

        #endregion // Public

        #region Operators

        public static implicit operator uint(CT_UnsignedInt instance)
        {
            // A null reference converts to 0, the same value Read gives when val is absent.
            return instance == null ? 0 : instance.Val;
        }

        public static implicit operator CT_UnsignedInt(uint value)
        {
            return new CT_UnsignedInt() { Val = value };
        }
        #endregion // Operators

        #region Base class overrides

        #region ToString

        public override string ToString()
        {
            System.Type type = this.GetType();

            // Shows the type name and value, for example "CT_UnsignedInt (3)".
            return type == null
                       ? base.ToString()
                       : string.Format("{0} ({1})", type.Name, this.Val);
        }

        #endregion // ToString

        #endregion // Base class overrides

        #endregion // Instance

        #endregion // Methods
    }
}
