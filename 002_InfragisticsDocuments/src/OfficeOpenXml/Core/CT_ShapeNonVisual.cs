/*
 * Adds the shape-specific CNvSpPr settings to the non-visual data inherited from CT_NonVisualBase.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_ShapeNonVisual : CT_NonVisualBase
	{
		#region Public Properties

		public CT_NonVisualDrawingShapeProps CNvSpPr { get; set; }

		#endregion // Public Properties
	}
}
