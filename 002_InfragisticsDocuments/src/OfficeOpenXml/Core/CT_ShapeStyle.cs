/*
 * A shape style made of the FillRef, EffectRef and LnRef style matrix references plus the FontRef
 * font reference; each may be null.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_ShapeStyle
	{
		#region Public Properties

		public CT_StyleMatrixReference FillRef { get; set; }

		public CT_StyleMatrixReference EffectRef { get; set; }

		public CT_StyleMatrixReference LnRef { get; set; }

		public CT_FontReference FontRef { get; set; }

		#endregion // Public Properties
	}
}
