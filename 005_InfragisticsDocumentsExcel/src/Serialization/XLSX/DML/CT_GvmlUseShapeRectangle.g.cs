using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlUseShapeRectangle

    /// <summary>
    /// Represents the CT_GvmlUseShapeRectangle schema type.
    /// </summary>
    internal class CT_GvmlUseShapeRectangle
    {

        /// <summary>
        /// Returns this object's type name.
        /// </summary>
        public override string ToString()
        {
            Type t = this.GetType();
            return t != null ? t.Name : base.ToString();
        }

        /// <summary>
        /// Initializes a new instance of CT_GvmlUseShapeRectangle.
        /// </summary>
        public CT_GvmlUseShapeRectangle()
        {
        }
    }
#endregion // CT_GvmlUseShapeRectangle
    
}
