using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.10 CT_NumVal
    /// This complex type specifies a numeric value point in a numeric series/dimension.
    /// </summary>
    internal class CT_NumericValue
    {
        /// <summary>
        /// Maps to the idx attribute. Specifies the index of the numeric value data point.
        /// □ uint
        /// </summary>
        public uint Idx { get; set; }

        /// <summary>
        /// Maps to the v element. Specifies the double precision boxed number to be displayed.
        /// □ double
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Uses the invariant culture, so 1.5 is shown as "1.5" and not "1,5".
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

		/// <summary>
		/// Reads only the index. Value keeps its default of 0 until the v child is applied.
		/// </summary>
		internal static CT_NumericValue Read(XmlPartManagerBase partManager)
        {
            uint idx = default;
            CT_NumericValue.Read(partManager, out idx);
            return new CT_NumericValue() { Idx = idx };
        }

        internal static void Read(XmlPartManagerBase partManager, out uint idx)
        {
            idx = default;
            foreach (var a in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo aname = a.AttributeName;
                switch (aname.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "idx":
                        idx = uint.Parse(a.Value);
                        break;
                }
            }
        }


        /// <summary>
        /// Opens the element in the cx namespace with an invariant-culture idx. The element is left
        /// open for the v child.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, uint idx, string elementName)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            partManager.XmlWriteManager.WriteAttribute("idx",
                idx.ToString(System.Globalization.CultureInfo.InvariantCulture));

        }
    }
}
