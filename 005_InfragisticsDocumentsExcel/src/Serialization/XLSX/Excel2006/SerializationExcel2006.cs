namespace Infragistics.Documents.Excel.Serialization.XLSX.Excel2006 {
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Possible elements that may be in the Excel2006 schema.
    /// </summary>
    internal class Excel2006Elements {
        /// <summary>
        /// This is the namespace URI itself; the other constants in this class are that URI
        /// followed by "/" and a local name.
        /// </summary>
        internal const string Namespace = "http://schemas.microsoft.com/office/excel/2006/main";
        internal const string f = "http://schemas.microsoft.com/office/excel/2006/main/f";
        /// <summary>
        /// The @ prefix lets the keyword "ref" be used as an identifier.
        /// </summary>
        internal const string @ref = "http://schemas.microsoft.com/office/excel/2006/main/ref";
        internal const string sqref = "http://schemas.microsoft.com/office/excel/2006/main/sqref";
    }
    /// <summary>
    /// This class is used to deserialize/serialize a CT_Ref object.
    /// </summary>
    internal class CT_Ref {
        #region Public Properties.


        /// <summary>
        /// Gets or sets the edited attribute value.
        /// </summary>
        public bool Edited { get; set; }


        /// <summary>
        /// Gets or sets the adjusted attribute value.
        /// </summary>
        public bool Adjusted { get; set; }


        /// <summary>
        /// Gets or sets the adjust attribute value.
        /// </summary>
        public bool Adjust { get; set; }


        /// <summary>
        /// Gets or sets the Value value.
        /// </summary>
        public string Value { get; set; }
        #endregion // Public Properties.
    }
    /// <summary>
    /// This class is used to deserialize/serialize a CT_Sqref object.
    /// </summary>
    internal class CT_Sqref {
        #region Public Properties.


        /// <summary>
        /// Gets or sets the edited attribute value.
        /// </summary>
        public bool Edited { get; set; }


        /// <summary>
        /// Gets or sets the Split attribute value.
        /// </summary>
        public bool Split { get; set; }


        /// <summary>
        /// Gets or sets the adjusted attribute value.
        /// </summary>
        public bool Adjusted { get; set; }


        /// <summary>
        /// Gets or sets the adjust attribute value.
        /// </summary>
        public bool Adjust { get; set; }


        /// <summary>
        /// Gets or sets the Text value.
        /// </summary>
        public List<string> Text { get; set; }
        #endregion // Public Properties.
    }
}
