/*
 * Wraps a single ST_Percentage in a settable Value property.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Percentage
	{
		public ST_Percentage Value { get; set; }
	}
}
