using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Non-Visual Drawing Shape Properties
	/// </summary>
	/// <remarks>
	/// This is a base class.  The replacement values in the tags represent the subclass properties which are overridden in the final objects.
	/// </remarks>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Shapes
	/// </remarks>
	internal abstract class CT_NonVisualBase
	{
		#region Public Properties

		/// <summary>
		/// Non-Visual Drawing Properties
		/// </summary>
		/// <value>
		/// CT_NonVisualDrawingProps
		/// </value>
		public CT_NonVisualDrawingProps CNvPr { get; set; } 
		#endregion //Public Properties
	}
}
