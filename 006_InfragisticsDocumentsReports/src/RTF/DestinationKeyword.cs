/*
 * Keyword subtype that adds nothing to the base symbol and target.
 */
namespace Infragistics.Documents.Reports.RTF
{
	public class DestinationKeyword : Keyword
	{
		public DestinationKeyword( byte symbol, Target target )
			: base( symbol, target )
		{ }
	}
}
