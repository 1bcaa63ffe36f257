/*
 * Declares an internal attribute with no fields, so code can only test whether it is present, not
 * read any value from it.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX
{
	using System;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Excel = Infragistics.Documents.OfficeOpenXml.Excel;

    internal class LosesFidelityAttribute: Attribute
    {
        /// <summary>
        /// With only this parameterless constructor, the attribute is applied without arguments.
        /// </summary>
        public LosesFidelityAttribute(): base()
        {
        }
    }
}
