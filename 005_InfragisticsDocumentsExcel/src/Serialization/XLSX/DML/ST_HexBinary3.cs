/*
 * Converts a six-digit hex colour string into red, green and blue bytes and formats those bytes
 * back into upper-case hex.
 */
using System.Globalization;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class ST_HexBinary3
	{
		private ST_HexBinary3(int r, int g, int b)
		{
			// Two hex digits never exceed 255, so these casts lose nothing for values that come
			// from Parse, which is the only caller of this private constructor.
			this.R = (byte)r;
			this.G = (byte)g;
			this.B = (byte)b;
		}

		public byte R { get; private set; }
		public byte G { get; private set; }
		public byte B { get; private set; }

		/// <summary>
		/// Returns null for null, for empty text, for any length other than 6, or when any pair is
		/// not hex. For example, "1a2B3c" gives R=26, G=43 and B=60.
		/// </summary>
		public static ST_HexBinary3 Parse(string attributeValue)
		{
			if (string.IsNullOrEmpty(attributeValue))
				return null;

			if (attributeValue.Length != 6)
				return null;
			int r, g, b;
			if (int.TryParse(attributeValue.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out r) &&
				 int.TryParse(attributeValue.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out g) &&
				 int.TryParse(attributeValue.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b))
				return new ST_HexBinary3(r, g, b);
			else
				return null;
		}

		/// <summary>
		/// Always produces six upper-case digits, so "1a2B3c" comes back as "1A2B3C".
		/// </summary>
		public string ToXLSX()
		{
			StringBuilder strVal = new StringBuilder(6);
			strVal.Append(this.R.ToString("X2"));
			strVal.Append(this.G.ToString("X2"));
			strVal.Append(this.B.ToString("X2"));

			return strVal.ToString();
		}

		public override string ToString()
		{
			return this.ToXLSX();
		}
	}
}
