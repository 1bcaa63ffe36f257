/*
 * Holds byte charset identifiers grouped by script; Default is 1, and every other value lies
 * between 161 and 254, so each fits in one unsigned byte.
 */
namespace Infragistics.Documents.Reports.Utils
{
	public static class Charsets
	{

		public const byte Default = 1;
		public const byte Greek = 161;
		public const byte Turkish = 162;
		public const byte Hebrew = 177;
		public const byte Arabic = 178;
		public const byte Baltic = 186;
		public const byte Russian = 204;
		public const byte EasternEuropean = 238;
		public const byte EasternPC437 = 254;
	}
}
