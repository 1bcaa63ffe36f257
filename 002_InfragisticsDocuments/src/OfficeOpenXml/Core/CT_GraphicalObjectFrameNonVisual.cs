using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Non-Visual Properties for the Graphic Frame
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Shapes
	/// </remarks>
	internal class CT_GraphicalObjectFrameNonVisual : CT_NonVisualBase
	{
		#region Public Properties
		/// <summary>
		/// Non-Visual Graphic Frame Properties
		/// </summary>
		public CT_NonVisualGraphicFrameProperties CNvGraphicFramePr { get; set; }

		#endregion // Public Properties
	}
}
