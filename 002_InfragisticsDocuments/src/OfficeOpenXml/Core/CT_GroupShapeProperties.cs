namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Group Shape Visual Shape Properties
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Shapes
	/// </remarks>
	internal class CT_GroupShapeProperties : CT_ShapePropertiesBase
	{
		#region Public Properties
		/// <summary>
		/// 2D Transform for Individual Objects
		/// </summary>
		public CT_GroupTransform2D Xfrm { get; set; }
		#endregion // Public Properties
	}
}
