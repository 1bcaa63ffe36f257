/*
 * Holds six page margins for a chart as plain doubles: left, right, top, bottom, header and
 * footer. Read parses them from the current element's attributes with the invariant culture and
 * returns them through out parameters, not as an instance. Each attribute that is absent is
 * reported as 0. Write opens a "cx" element and always writes all six attributes in round-trip
 * format, so an absent margin reads as 0 and is written back as "0". The class has no SetProperty,
 * so instances are filled only through the properties.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Globalization;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Page margins of a chart.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_PageMargins"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_PageMargins"/>
    internal class CT_PageMargins
    {
        #region Member Variables

        /// <summary>
        /// These are not nullable, so an unset margin is 0 and cannot be told apart from an
        /// explicit 0.
        /// </summary>
        private double lField;

        private double rField;

        private double tField;

        private double bField;

        private double headerField;

        private double footerField;

        #endregion // Member Variables    

        #region Properties

        #region L

        /// <summary>
        /// Gets or sets the L
        /// </summary>
        public double L
        {
            get
            {
                return this.lField;
            }
            set
            {
                this.lField = value;
            }
        }

        #endregion L

        #region R

        /// <summary>
        /// Gets or sets the R
        /// </summary>
        public double R
        {
            get
            {
                return this.rField;
            }
            set
            {
                this.rField = value;
            }
        }

        #endregion R

        #region T

        /// <summary>
        /// Gets or sets the T
        /// </summary>
        public double T
        {
            get
            {
                return this.tField;
            }
            set
            {
                this.tField = value;
            }
        }

        #endregion T

        #region B

        /// <summary>
        /// Gets or sets the B
        /// </summary>
        public double B
        {
            get
            {
                return this.bField;
            }
            set
            {
                this.bField = value;
            }
        }

        #endregion B

        #region Header

        /// <summary>
        /// Gets or sets the Header
        /// </summary>
        public double Header
        {
            get
            {
                return this.headerField;
            }
            set
            {
                this.headerField = value;
            }
        }

        #endregion Header

        #region Footer

        /// <summary>
        /// Gets or sets the Footer
        /// </summary>
        public double Footer
        {
            get
            {
                return this.footerField;
            }
            set
            {
                this.footerField = value;
            }
        }

        #endregion Footer

        #endregion Properties

        #region Methods

        #region Read

        #region Read(XmlPartManagerBase partManager, out double l, out double r, out double t, out double b, out double header, out double footer)

        internal static void Read(XmlPartManagerBase partManager, out double l, out double r, out double t, out double b, out double header, out double footer)
        {
            // Each out value starts at 0 so that a margin missing from the element comes back as
            // 0.
            l = 0;

            r = 0;

            t = 0;

            b = 0;

            header = 0;

            footer = 0;

            foreach (AttributeValue attrInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attrQualifiedNameInfo = attrInfo.AttributeName;
                string attributeName;

                // Unrecognised attribute names are skipped. If a name repeats, the last value
                // wins.
                attributeName = attrQualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeName)
                {
                    case "l":
                        {
                            // Parsing with the invariant culture reads "0.75" as 0.75 whatever the
                            // thread's locale. Text that is not a number makes Double.Parse throw
                            // a FormatException, which ends the read.
                            l = Double.Parse(attrInfo.Value, CultureInfo.InvariantCulture);
                            break;
                        }

                    case "r":
                        {
                            r = Double.Parse(attrInfo.Value, CultureInfo.InvariantCulture);
                            break;
                        }

                    case "t":
                        {
                            t = Double.Parse(attrInfo.Value, CultureInfo.InvariantCulture);
                            break;
                        }

                    case "b":
                        {
                            b = Double.Parse(attrInfo.Value, CultureInfo.InvariantCulture);
                            break;
                        }

                    case "header":
                        {
                            header = Double.Parse(attrInfo.Value, CultureInfo.InvariantCulture);
                            break;
                        }

                    case "footer":
                        {
                            footer = Double.Parse(attrInfo.Value, CultureInfo.InvariantCulture);
                            break;
                        }
                }
            }
            return;
        }

        #endregion // Read(XmlPartManagerBase partManager, out double l, out double r, out double t, out double b, out double header, out double footer)

        #endregion // Read

        #region Write

        #region Write(XmlPartManagerBase partManager, string elementName, double b, double footer, double header, double l, double r, double t)

        /// <summary>
        /// The parameters are in alphabetical order (b, footer, header, l, r, t), not Read's order
        /// (l, r, t, b, header, footer). Callers passing arguments by position must follow this
        /// order.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, double b, double footer, double header, double l, double r, double t)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attrValue = null;

            string attrName = null;

            attrName = "b";

            // The "R" round-trip format with the invariant culture writes a value that parses back
            // to the same double. For example, 0.7 is written as "0.7" with a period even under a
            // comma-decimal locale.
            attrValue = b.ToString("R", CultureInfo.InvariantCulture);

            // All six attributes are written unconditionally, including zeros.
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);

            attrName = "footer";

            attrValue = footer.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);

            attrName = "header";

            attrValue = header.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);

            attrName = "l";

            attrValue = l.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);

            attrName = "r";

            attrValue = r.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);

            attrName = "t";

            attrValue = t.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            // The start element is left open for the caller to close.
            return;
        }

        #endregion // Write(XmlPartManagerBase partManager, string elementName, double b, double footer, double header, double l, double r, double t)

        #endregion // Write

        #region ToString

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The result is the runtime type name, for example "CT_PageMargins".
            Type thisType = this.GetType();
            if (thisType != null)
            {
                return thisType.Name;
            }

            return base.ToString();
        }

        #endregion ToString

        #endregion Methods
    }
}
