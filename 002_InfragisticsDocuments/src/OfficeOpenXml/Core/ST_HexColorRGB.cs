/*
 * Stores a color as three bytes and converts to and from System.Drawing.Color, dropping alpha on
 * the way in and setting it to 255 on the way out. Parsing reads a hexadecimal integer and keeps
 * its low 24 bits. ToString and ToXLSX write six uppercase hex digits, so parsed text is written
 * back in that normalized form.
 */
using System.Drawing;
using System.Globalization;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Defines a Hex color value, RGB, where RR is the red channel, GG is the green chanel and BB is the blue color channel.
	/// </summary>
	internal struct ST_HexColorRGB
	{
		#region Statics

		internal static readonly ST_HexColorRGB Empty;

		#endregion //Statics

		#region Constructor

		public ST_HexColorRGB( Color color )
			: this( color.R, color.G, color.B )
		{
		}

		public ST_HexColorRGB( byte r, byte g, byte b )
		{
			_r = r;
			_g = g;
			_b = b;
		}

		#endregion //Constructor

		#region Methods

		#region Overrides

		public override bool Equals(object obj)
		{
			ST_HexColorRGB? value = obj as ST_HexColorRGB?;
			if (value == null)
				return false;
			return this == value;
		}

		public override int GetHashCode()
		{
			// Packs the channels into 24 bits, so distinct colors never share a hash; (255, 128,
			// 0) gives 0xFF8000.
			return( _r << 16 ) | ( _g << 8 ) | _b;
		}

		#endregion //Overrides

		#region Public

		public static ST_HexColorRGB Parse(string value)
		{
			ST_HexColorRGB? result = TryParse(value);
			if (result != null)
				return result.Value;

			throw Utilities.CreateFormatException<ST_HexColorRGB>(value);
		}

		public static ST_HexColorRGB? TryParse(string value)
		{
			int result;
			// HexNumber allows surrounding whitespace but no sign and no 0x prefix, and text with
			// more than eight significant hex digits overflows int and returns null.
			if (!int.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
				return null;

			// Only the low 24 bits are used: "FF8000" gives 255, 128, 0, "80" gives 0, 0, 128, and
			// in "12FF8000" the leading 12 is discarded.
			byte r = (byte)( ( result & 0x00FF0000 ) >> 16 );
			byte g = (byte)( ( result & 0x0000FF00 ) >> 8 );
			byte b = (byte)( ( result & 0x000000FF ) );

			return new ST_HexColorRGB( r, g, b );
		}

		public override string ToString()
		{
			return _r.ToString("X2", CultureInfo.InvariantCulture)
				 + _g.ToString("X2", CultureInfo.InvariantCulture)
				 + _b.ToString("X2", CultureInfo.InvariantCulture);
		}	
		#endregion //Public
		#endregion //Methods

		#region Operator

		public static bool operator ==(ST_HexColorRGB a, ST_HexColorRGB b)
		{
			return ( a._r == b._r ) && ( a._g == b._g ) && ( a._b == b._b );
		}

		public static bool operator !=(ST_HexColorRGB a, ST_HexColorRGB b)
		{
			return !( a == b );
		}

		public static implicit operator Color( ST_HexColorRGB value )
		{
			return value.Color;
		}

		public static implicit operator ST_HexColorRGB( Color value )
		{
			return new ST_HexColorRGB( value.R, value.G, value.B );
		}

		#endregion //Operator

		#region Properties
		public Color Color
		{
			get { return Color.FromArgb( 255, (int)_r, (int)_g, (int)_b ); }
		}
		#endregion // Properties

		#region Public
		public string ToXLSX()
		{
			return this.ToString();
		}
#endregion // Public

		#region Fields
		private readonly byte _r;
		private readonly byte _g;
		private readonly byte _b;

		#endregion //Fields
	}
}
