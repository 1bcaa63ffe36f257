namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_GraphicalObject
	/// </summary>
	internal class CT_GraphicalObject
	{
		#region Public Properties

		/// <summary>
		/// Graphic Object Data
		/// </summary>
		public CT_GraphicalObjectData GraphicData { get; set; }

		#endregion // Public Properties
	}
}
