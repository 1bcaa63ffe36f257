/*
 * Holds one double taken from an element's val attribute and converts implicitly to and from
 * double. Read parses the current element's attributes into a new instance. Write starts an
 * element and writes val but leaves the element open, and Save closes it.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX
{
    // http://purl.oclc.org/ooxml/drawingml/main/CT_Double
    internal class CT_Double
    {
        #region Properties

        public double Val { get; set; }

        #endregion // Properties

        #region Methods

        #region Static

        #region Operators

        public static implicit operator double(CT_Double instance)
        {
            // A null reference converts to 0, the same value Read gives when val is absent.
            return instance == null ? 0 : instance.Val;
        }

        public static implicit operator CT_Double(double value)
        {
            return new CT_Double() { Val = value };
        }

        #endregion // Operators

        #region Read
        /// <summary>
        /// Builds a new instance from the attributes of the element the read manager is currently
        /// on.
        /// </summary>
        internal static CT_Double Read(XmlPartManagerBase partManager)
        {
            double tempVal;
            CT_Double.Read(partManager, out tempVal);

            CT_Double res = new CT_Double();
            res.Val = tempVal;

            return res;
        }

        private static void Read(XmlPartManagerBase partManager, out double val)
        {
            // Stays 0 when no val attribute is found; other attribute names are ignored.
            val = 0;
            System.Collections.Generic.List<AttributeValue> attrs = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attr in attrs)
            {
                QualifiedNameInfo nameInfo = attr.AttributeName;
                string name;

                name = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (name)
                {
                    case CommonAttributes.val:
                        // Invariant culture makes "1.5" parse the same under every machine locale;
                        // malformed text throws rather than leaving 0.
                        val = double.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
        #endregion // Read

        #region Write
        internal static void Write(XmlPartManagerBase partManager, string elementName, string nsPrefix, double val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, nsPrefix);

            string name, value;

            name = CommonAttributes.val;
            // The "R" round-trip format writes enough digits that parsing the text gives back the
            // same double, so a value like 0.1 comes back as 0.1 on reading.
            value = val.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(name, value);

        }
        #endregion // Write

        #endregion // Static

        #region Instance

        #region Public

        #region Save
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName, string nsPrefix = null)
        {
            // Callers that pass no prefix get "c".
            if (nsPrefix == null)
                nsPrefix = "c";

            CT_Double.Write(partManager, elementName, nsPrefix, this.Val);
            // Closes the element that Write left open, so the two calls must stay paired.
            writer.WriteEndElement();
        }

        #endregion // Save
        #endregion // Public

        #region Base class overrides

        #region ToString

        /// <summary>
        /// Shows only the type name, not the value.
        /// </summary>
        public override string ToString()
        {
            System.Type type = this.GetType();

            return type == null
                       ? base.ToString()
                       : type.Name;
        }

        #endregion // ToString

        #endregion // Base class overrides

        #endregion // Instance

        #endregion // Methods
    }
}
