/*
 * Wraps one CT_GroupLocking reference, GrpSpLocks, as a settable property, with no logic.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_NonVisualGroupDrawingShapeProps
	{
		public CT_GroupLocking GrpSpLocks { get; set; }
	}
}
