namespace Infragistics.Documents.Reports.Utils
{
	public static class Defs
	{
		public const byte Null				= 0;
		public const byte Tabulation		= 9;
		public const byte LineFeed			= 10;
		public const byte FormFeed			= 12;
		public const byte CarriageReturn	= 13;

		public const double RadianFactor	= (System.Math.PI / 180);
		public const float BoldFactor		= 1.15f;
		public const float ItalicFactor		= 0.35f;

		/// <summary>
		/// Lookup tables index these digit arrays directly, so the entries must stay in ascending
		/// order.
		/// </summary>
		public static char[] Digits =
			new char[]
			{
				'0', '1', '2', '3', '4',
				'5', '6', '7', '8', '9'
			};

		public static char[] OctalDigits =
			new char[]
			{
				'0', '1', '2', '3', '4',
				'5', '6', '7'
			};

		public static char[] HexDigits =
			new char[]
			{
				'0', '1', '2', '3', '4',
				'5', '6', '7', '8', '9',
				'A', 'B', 'C', 'D', 'E', 'F'
			};

		public static string[] RomanUnits = new string[]
			{
				"", "i", "ii", "iii", "iv",
				"v", "vi", "vii", "viii", "ix"
			};

		public static string[] RomanTens = new string[]
			{
				"", "x", "xx", "xxx", "xl",
				"l", "lx", "lxx", "lxxx", "xc"
			};

		public static string[] RomanHundreds = new string[]
			{
				"", "c", "cc", "ccc", "cd",
				"d", "dc", "dcc", "dccc", "cm"
			};

		/// <summary>
		/// Index is the thousands digit; the top entry matches the 5999 cap in ToRomanNumber.
		/// </summary>
		public static string[] RomanThousands = new string[]
			{
				"", "m", "mm", "mmm", "mmmm",
				"mmmmm"
			};
	}
}
