/*
 * Holds only a Name string as a settable property, with no logic.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Slicer
	{
		#region Public Properties

		public string Name { get; set; }

		#endregion //Public Properties
	}
}
