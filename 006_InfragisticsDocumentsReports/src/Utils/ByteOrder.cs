/*
 * Names four byte orderings: high only, low only, high first and low first.
 */
namespace Infragistics.Documents.Reports.Utils
{
	public enum ByteOrder
	{
		HighOnly,
		LowOnly,
		HighFirst,
		LowFirst
	}
}
