using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Non Visual Group Shape Drawing Properties
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Shapes
	/// </remarks>
	internal class CT_GroupShapeNonVisual : CT_NonVisualBase
	{
		#region Public Properties
		/// <summary>
		/// Non-Visual Group Drawing Shape Properties
		/// </summary>
		public CT_NonVisualGroupDrawingShapeProps CNvGrpSpPr { get; set; }
		#endregion // Public Properties
	}
}
