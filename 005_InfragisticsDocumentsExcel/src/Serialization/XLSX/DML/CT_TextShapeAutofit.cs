using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// remarks
	/// <summary>
	/// This element specifies that a shape should be resized to fit exactly the text within it. This can make a shape arbitrarily large, therefore the shape can grow only to a page size limit with this setting as defined by the generating application.
	/// </summary>
	internal class CT_TextShapeAutofit
	{

		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		} 

		#endregion // ToString
	}
}
