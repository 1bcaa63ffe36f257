/*
 * Holds a single Id string as a settable property, with no logic.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_RelId
	{
		public string Id { get; set; }
	}
}
