/*
 * Holds a chart formula's text together with its direction, which is col unless the element says
 * row. Read(partManager) hands the "dir" attribute to the out-parameter Read overload, then takes
 * the current element's text content as Value. Write opens a "cx" element and adds "dir" only for
 * row; it writes neither the formula text nor an end tag, so the caller adds both.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Formula
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_Formula"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_Formula"/>
    internal class CT_Formula
    {
        #region Constructor

        public CT_Formula()
        {
            // Starting at col means a new instance matches what Read yields when "dir" is absent,
            // and Write leaves that value out.
            this.Dir = ST_FormulaDirection.col;
        }

        #endregion Constructor

        #region Properties

        #region Dir

        /// <summary>
        /// Gets or sets the Dir
        /// </summary>
        public ST_FormulaDirection Dir
        {
            get;
            set;
        }

        #endregion Dir

        #region Value

        /// <summary>
        /// Gets or sets the Value
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        #endregion Value

        #endregion Properties

        #region Methods

        #region ToString

        /// <summary>
        /// Gets the string representation of the current object.
        /// </summary>
        /// <returns>String representing the current object.</returns>
        public override string ToString()
        {
            string dirText = null;
            // Only row adds a suffix. For example, Value "A1" with row gives "Value='A1'; (row)",
            // and with col gives "Value='A1'".
            if (this.Dir == ST_FormulaDirection.row)
            {
                dirText = "; (row)";
            }
            return string.Format("Value='{0}'{1}", this.Value, dirText);
        }

        #endregion // ToString

        #region Read

        #region Read(XmlPartManagerBase partManager)

        internal static CT_Formula Read(XmlPartManagerBase partManager)
        {
            ST_FormulaDirection dir;
            dir = default(ST_FormulaDirection);

            // This call replaces the value set just above. Attributes are parsed first, then the
            // element's text content becomes Value.
            CT_Formula.Read(partManager, out dir);
            string value = partManager.XmlReadManager.CurrentElementValue;
            return new CT_Formula()
            {
                Dir = dir,
                Value = value,
            };
        }

        #endregion // Read(XmlPartManagerBase partManager)

        #region Read(XmlPartManagerBase partManager, out ST_FormulaDirection dir)

        internal static void Read(XmlPartManagerBase partManager, out ST_FormulaDirection dir)
        {
            // An element without a "dir" attribute reads as col.
            dir = ST_FormulaDirection.col;

            foreach (AttributeValue attrInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attrQualifiedNameInfo = attrInfo.AttributeName;
                string attributeName;

                // Any attribute other than "dir" is ignored. If "dir" appears more than once, the
                // last one wins.
                attributeName = attrQualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeName)
                {
                    case "dir":
                        {
                            // col is passed as the default argument to the enum parse.
                            dir = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_FormulaDirection>(attrInfo.Value, ST_FormulaDirection.col);
                            break;
                        }
                }
            }
            return;
        }

        #endregion // Read(XmlPartManagerBase partManager, out ST_FormulaDirection dir)

        #endregion // Read

        #region Write

        #region Write(XmlPartManagerBase partManager, ST_FormulaDirection dir, string elementName)

        internal static void Write(XmlPartManagerBase partManager, ST_FormulaDirection dir, string elementName)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attrValue = null;

            string attrName = null;

            // col is never written, because Read already assumes it when the attribute is absent,
            // so col round-trips as no attribute. The attribute text is the enum member name,
            // "row".
            if (dir == ST_FormulaDirection.row)
            {
                attrName = "dir";

                attrValue = dir.ToString();

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            return;
        }

        #endregion // Write(XmlPartManagerBase partManager, ST_FormulaDirection dir, string elementName)

        #endregion // Write

        #endregion Methods
    }
}
