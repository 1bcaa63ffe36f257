using Infragistics.Documents.OfficeOpenXml.Excel;
using System;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Encapsulates a parsed Cfvo element with its attributes. See section 18.3.1.11.
    /// </summary>
    internal class CfvoWrapper
    {
        /// <summary>
        /// Gets or sets the type of the rule.
        /// </summary>
        /// <value>The type.</value>
        public ST_CfvoType Type { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public String Value { get; set; }

        /// <summary>
        /// Gets or sets the value of the greater-or-equal attribute from the x14 namespace (always with an accompanying gte attribute).
        /// </summary>
        /// <value><c>true</c> if current value is greater or equal.</value>
        public Boolean GreaterOrEqual { get; set; }
    }
}
