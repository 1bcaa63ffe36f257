/*
 * Shared constants and lookup tables: control byte codes, TrueType table tags, glyph names, digit
 * and Roman numeral tables, and a few numeric factors. Converter formats numbers through the digit
 * and Roman tables, and the two readonly tables are built once by static helper methods while the
 * type initializes.
 */
namespace Infragistics.Documents.Reports.Utils
{
	public static class Defs
	{
		/// <summary>
		/// ASCII codes of control characters, kept as bytes so they compare directly with raw data.
		/// </summary>
		public const byte Null				= 0;
		public const byte Tabulation		= 9;
		public const byte LineFeed			= 10;
		public const byte FormFeed			= 12;
		public const byte CarriageReturn	= 13;

		/// <summary>
		/// TrueType table tags (and the collection header tag) as the big-endian numbers a font file
		/// stores them as.
		/// </summary>
		public const uint TagCMap = 0x636D6170; // "cmap"
		public const uint TagCVT = 0x63767420; // "cvt "
		public const uint TagFPGM = 0x6670676D; // "fpgm"
		public const uint TagGlyf = 0x676C7966; // "glyf"
		public const uint TagHHea = 0x68686561; // "hhea"
		public const uint TagHMtx = 0x686D7478; // "hmtx"
		public const uint TagHead = 0x68656164; // "head"
		public const uint TagLoca = 0x6C6F6361; // "loca"
		public const uint TagMaxP = 0x6D617870; // "maxp"
		public const uint TagName = 0x6E616D65; // "name"
		public const uint TagOS2 = 0x4F532F32; // "OS/2"
		public const uint TagPost = 0x706F7374; // "post"
		public const uint TagPrep = 0x70726570; // "prep"
		public const uint TagTTC = 0x74746366; // "ttcf"

		/// <summary>
		/// Adobe Glyph List names of the characters 0x20-0x7E and 0xA0-0xFF; other characters are
		/// named from their code.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<char, string> AGLNames = CreateAGLNames(
			new string[] {
			"space", "exclam", "quotedbl", "numbersign", "dollar", "percent", "ampersand", "quotesingle",
			"parenleft", "parenright", "asterisk", "plus", "comma", "hyphen", "period", "slash", "zero",
			"one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "colon", "semicolon",
			"less", "equal", "greater", "question", "at", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J",
			"K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "bracketleft",
			"backslash", "bracketright", "asciicircum", "underscore", "grave", "a", "b", "c", "d", "e", "f",
			"g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y",
			"z", "braceleft", "bar", "braceright", "asciitilde" },
			new string[] {
			"nbspace", "exclamdown", "cent", "sterling", "currency", "yen", "brokenbar", "section",
			"dieresis", "copyright", "ordfeminine", "guillemotleft", "logicalnot", "sfthyphen",
			"registered", "macron", "degree", "plusminus", "twosuperior", "threesuperior", "acute", "mu",
			"paragraph", "periodcentered", "cedilla", "onesuperior", "ordmasculine", "guillemotright",
			"onequarter", "onehalf", "threequarters", "questiondown", "Agrave", "Aacute", "Acircumflex",
			"Atilde", "Adieresis", "Aring", "AE", "Ccedilla", "Egrave", "Eacute", "Ecircumflex",
			"Edieresis", "Igrave", "Iacute", "Icircumflex", "Idieresis", "Eth", "Ntilde", "Ograve",
			"Oacute", "Ocircumflex", "Otilde", "Odieresis", "multiply", "Oslash", "Ugrave", "Uacute",
			"Ucircumflex", "Udieresis", "Yacute", "Thorn", "germandbls", "agrave", "aacute", "acircumflex",
			"atilde", "adieresis", "aring", "ae", "ccedilla", "egrave", "eacute", "ecircumflex",
			"edieresis", "igrave", "iacute", "icircumflex", "idieresis", "eth", "ntilde", "ograve",
			"oacute", "ocircumflex", "otilde", "odieresis", "divide", "oslash", "ugrave", "uacute",
			"ucircumflex", "udieresis", "yacute", "thorn", "ydieresis" });

		/// <summary>
		/// Keys are assigned by position: ascii[i] maps to 0x20 + i and latin1[i] to 0xA0 + i, so
		/// "A" at index 33 lands on 0x41. The lists must stay in code order, because inserting or
		/// removing one name shifts every later key, and Add throws if two keys ever collide.
		/// </summary>
		private static System.Collections.Generic.Dictionary<char, string> CreateAGLNames(string[] ascii, string[] latin1)
		{
			System.Collections.Generic.Dictionary<char, string> names = new System.Collections.Generic.Dictionary<char, string>(ascii.Length + latin1.Length);
			for (int i = 0; i < ascii.Length; i++)
				names.Add((char)(0x20 + i), ascii[i]);
			for (int i = 0; i < latin1.Length; i++)
				names.Add((char)(0xA0 + i), latin1[i]);
			return names;
		}

		/// <summary>
		/// The entrySelector of a TrueType table directory for a table count: the largest power of
		/// two not above the count, as an exponent (index 0 is unused).
		/// </summary>
		public static readonly byte[] EntrySelector = CreateEntrySelector();

		/// <summary>
		/// Each entry is one more than the entry for half the count, which gives floor(log2 count).
		/// For 12 the chain is 6, 3, 1, so the entry is 3, matching 8 as the largest power of two
		/// not above 12. Index 1 stays 0, and the table covers counts up to 255.
		/// </summary>
		private static byte[] CreateEntrySelector()
		{
			byte[] selector = new byte[256];
			for (int count = 2; count < selector.Length; count++)
				selector[count] = (byte)(selector[count >> 1] + 1);
			return selector;
		}

		/// <summary>
		/// Multiply degrees by this to get radians; 180 times it gives pi.
		/// </summary>
		public const double RadianFactor	= (System.Math.PI / 180);
		public const float BoldFactor		= 1.15f;
		public const float ItalicFactor		= 0.35f;

		/// <summary>
		/// Indexed by digit value in Converter.ToString(int).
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

		/// <summary>
		/// Uppercase and indexed by digit value; Converter's ToHex, ToBin and ToOctal all draw from
		/// it.
		/// </summary>
		public static char[] HexDigits =
			new char[]
			{
				'0', '1', '2', '3', '4',
				'5', '6', '7', '8', '9',
				'A', 'B', 'C', 'D', 'E', 'F'
			};

		/// <summary>
		/// Each Roman table is indexed by one decimal digit and holds lowercase numerals. Index 0
		/// is empty, so zero digits add nothing.
		/// </summary>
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
		/// Holds six entries, indexes 0-5, which is why Converter.ToRomanNumber caps numbers at
		/// 5999.
		/// </summary>
		public static string[] RomanThousands = new string[]
			{
				"", "m", "mm", "mmm", "mmmm",
				"mmmmm"
			};
	}
}
