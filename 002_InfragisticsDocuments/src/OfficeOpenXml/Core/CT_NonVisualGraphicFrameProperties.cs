/*
 * Wraps one CT_GraphicalObjectFrameLocking reference as a settable property, with no logic.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_NonVisualGraphicFrameProperties
	{
		public CT_GraphicalObjectFrameLocking GraphicFrameLocks { get; set; }
	}
}
