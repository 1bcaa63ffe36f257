/*
 * Wraps a single ST_PositivePercentage in a settable Value property.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_PositivePercentage
	{
		public ST_PositivePercentage Value { get; set; }
	}
}
