/*
 * Carries a shape's CT_ShapeLocking settings in SpLocks and the TxBox flag, with no logic beyond
 * auto-properties.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_NonVisualDrawingShapeProps
	{
		public CT_ShapeLocking SpLocks { get; set; }

		public bool TxBox { get; set; }
	}
}
