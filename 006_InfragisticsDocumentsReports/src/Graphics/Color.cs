using System;

using Infragistics.Documents.Reports.Utils;

#region Namespace Aliases

using Drawing = System.Drawing;

#endregion // Namespace Aliases
namespace Infragistics.Documents.Reports.Graphics
{
	#region Color

	/// <summary>
	/// Color is a struct that represents the value of a color in the ARGB color mode
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// The color value of each component (red, green, blue) is a value between 0 and 255,
	/// where 0 is the weakest intensity and 255 is the strongest. The alpha component specifies the opacity of a color.
	/// Internally, these color components are stored as floats within a range from 0.0 to 1.0. 
	/// When the component contributes to color, values from 0.0 (weakest) to 1.0 (strongest) are used.
	/// When a component specifies opacity, an alpha value of 1.0 is completely opaque 
	/// and an alpha value of 0.0 is completely transparent (can't be seen).
	/// 
	/// All properties are the same as in the  System.Drawing.Color structure in the .NET platform.
	/// Instead of a System.Drawing.Color structure natively provided on the platform,
	/// this class - Infragistics.Documents.Reports.Graphics.Color is used.
	/// </p>
	/// </remarks>
	public class Color
	{	
		#region Member variables

		private byte	_a;		// Alpha
		private byte	_r;		// Red
		private byte	_g;		// Green
		private byte	_b;		// Blue

		#endregion // Member variables

		#region Constructors

		/// <summary>
		/// Creates a new <b>Color</b> with the specified red, green, and blue values.
		/// </summary>
		/// <param name="r">The red component value for this <see cref="Color"/>. Valid values are 0-255. </param>
		/// <param name="g">The green component value for this <see cref="Color"/>. Valid values are 0-255.</param>
		/// <param name="b">The blue component value for this <see cref="Color"/>. Valid values are 0-255. </param>
		public Color(byte r, byte g, byte b)
			: this(255, r, g, b)
		{			
		}

		/// <summary>
		/// Creates a new <b>Color</b> with the specified alpha, red, green, and blue values.
		/// </summary>
		/// <param name="a">The alpha component value for this <see cref="Color"/>. Valid values are 0-255. </param>
		/// <param name="r">The red component value for this <see cref="Color"/>. Valid values are 0-255. </param>
		/// <param name="g">The green component value for this <see cref="Color"/>. Valid values are 0-255.</param>
		/// <param name="b">The blue component value for this <see cref="Color"/>. Valid values are 0-255. </param>
		public Color(byte a, byte r, byte g, byte b)
		{
			_a = a;
			_r = r;
			_g = g;
			_b = b;
		}

		/// <summary>
		/// Creates a new <b>Color</b> with the specified integer ARGB value.
		/// </summary>
		/// <param name="value">The ARGB value for this <see cref="Color"/>.</param>
		[CLSCompliant(false)]
		public Color(uint value)
		{
			// The shifts take the top byte as alpha down to the low byte as blue, the reverse of
			// ToARGB.
			_a = (byte)(value >> 24);
			_r = (byte)(value >> 16);
			_g = (byte)(value >> 8);
			_b = (byte)value;
		}

		/// <summary>
		/// Creates a new <b>Model.Color</b> object from the specified native <b>Drawing.Color</b> object.
		/// </summary>
		/// <param name="color">The native Drawing.Color color.</param>
		public Color(Drawing.Color color)
		{
			_a = color.A;
			_r = color.R;
			_g = color.G;
			_b = color.B;
		}

		#endregion // Constructors

		#region Public Properties

		#region A

		/// <summary>
		/// Gets alpha value of this <see cref="Color"/>.
		/// </summary>
		public byte A
		{
			get
			{
				return _a;
			}
		}

		#endregion // A

		#region R

		/// <summary>
		/// Gets red value of this <see cref="Color"/>.
		/// </summary>
		public byte R
		{
			get
			{
				return _r;
			}
		}

		#endregion // R

		#region G

		/// <summary>
		/// Gets green value of this <see cref="Color"/>.
		/// </summary>
		public byte G
		{
			get
			{
				return _g;
			}
		}

		#endregion // G

		#region B

		/// <summary>
		/// Gets blue value of this <see cref="Color"/>.
		/// </summary>
		public byte B
		{
			get
			{
				return _b;
			}
		}

		#endregion // B

		#region Name

		/// <summary>
		/// Gets the name of this <see cref="Color"/>.
		/// </summary>
		public string Name
		{
			get
			{
				// Colors.GetName receives the whole instance, so the name is found from the
				// current component values.
				return Colors.GetName(this);
			}
		}

		#endregion // Name

		#endregion // Public Properties

		#region Public methods

		#region Equals

		/// <summary>
		/// Determines whether a specified Color structure is equal to the current instance.
		/// </summary>
		/// <param name="color">The Color structure to be compared.</param>
		/// <returns>True if the colors are equal; false otherwise.</returns>
		public bool Equals(Color color)
		{
			if (color == null)
				return false;

			// This is reference comparison; the class does not overload ==, so it cannot recurse
			// into Equals.
			if (color == this)
				return true;

			if (_a == color.A && _r == color.R && _g == color.G && _b == color.B)
				return true;

			return false;
		}

		#endregion // Equals

		#region ToARGB

		/// <summary>
		/// Gets an integer value of this <see cref="Color"/> structure.
		/// </summary>
		[CLSCompliant(false)]
		public uint ToARGB()
		{
			// Each shift makes room for the next byte, giving 0xAARRGGBB; for example A=255, R=16,
			// G=32, B=48 gives 0xFF102030.
			uint value = _a;
			value <<= 8;
			value |= _r;
			value <<= 8;
			value |= _g;
			value <<= 8;
			value |= _b;

			return value;
		}

		#endregion // ToARGB

		#region ToHex

		/// <summary>
		/// Converts the value of this object to its equivalent hex string.  
		/// If the color has some transparency the format is #AARRGGBB. Otherwise the format is #RRGGBB.
		/// This is the reverse of the Parse method. Always match the form of the
		/// string created by this method, with the form parsed by the Parse method.
		/// </summary>
		/// <returns>A string that represents the value of this instance.</returns>
		public string ToHex()
		{
            CharBuffer buffer = new CharBuffer();
			buffer.Add('#');

			// Alpha is written only when it is not 255, so opaque colors give "#RRGGBB" and others
			// "#AARRGGBB", both of which Parse reads back.
			if( _a != 255 )
				buffer.Add( Converter.ToHex( _a ) );

			buffer.Add( Converter.ToHex( _r ) );
			buffer.Add( Converter.ToHex( _g ) );
			buffer.Add( Converter.ToHex( _b ) );

			return buffer.ToString();
		}

		#endregion // ToHex

		#endregion // Public methods

		#region Internal methods

		internal static Color Parse(string value)
		{
            // Null and empty input both return null rather than throwing.
            if( value == null )
                return null;

            int len = value.Length;

			if( len == 0 )
				return null;

			if( '#' == value[ 0 ] )
			{
                // Alpha defaults to fully opaque for the forms that carry no alpha digits.
                byte a		= 255;
                byte red	= 0;
                byte green	= 0;
                byte blue	= 0;

                // Only lengths 4, 5, 7 and 9 are decoded; any other length after '#' returns
                // opaque black, not null. Bad hex digits throw FormatException from
                // Convert.ToByte.
                switch( len )
                {
                    case 4:
					    red = Convert.ToByte( value.Substring( 1, 1 ), 16 );
					    // A single hex digit is doubled into both nibbles, so "#F80" yields 0xFF,
					    // 0x88, 0x00.
					    red |= (byte)( red << 4 );

					    green = Convert.ToByte( value.Substring( 2, 1 ), 16 );
					    green |= (byte)( green << 4 );

					    blue = Convert.ToByte( value.Substring( 3, 1 ), 16 );
					    blue |= (byte)( blue << 4 );

                        break;
					case 5:
						a = Convert.ToByte(value.Substring( 1, 1 ), 16 );
						a |= (byte)( a << 4 );

						red = Convert.ToByte( value.Substring( 2, 1 ), 16 );
						red |= (byte)( red << 4 );

						green = Convert.ToByte( value.Substring( 3, 1 ), 16 );
						green |= (byte)( green << 4 );

						blue = Convert.ToByte( value.Substring( 4, 1 ), 16 );
						blue |= (byte)( blue << 4 );

                        break;
					case 7:
						red		= Convert.ToByte( value.Substring( 1, 2 ), 16 );
						green	= Convert.ToByte( value.Substring( 3, 2 ), 16 );
						blue	= Convert.ToByte( value.Substring( 5, 2 ), 16 );

                        break;
                    case 9:
						a		= Convert.ToByte( value.Substring( 1, 2 ), 16 );
						red		= Convert.ToByte( value.Substring( 3, 2 ), 16 );
						green	= Convert.ToByte( value.Substring( 5, 2 ), 16 );
						blue	= Convert.ToByte( value.Substring( 7, 2 ), 16 );

						break;
				}

				return new Color( a, red, green, blue ); 
			}
			else
			{				
				int colorComponentIndex = -1;

				// "ARGB" is tested first because an "RGB" test would miss it; the index picks
				// which component the first number fills.
				if( value.StartsWith( "ARGB" ) )
				{
					colorComponentIndex = 0;
				}
				else if( value.StartsWith( "RGB" ) )
				{
					colorComponentIndex = 1;
				}

				if( colorComponentIndex != -1 )
				{
                    byte a		= 255;
                    byte red	= 0;
                    byte green	= 0;
                    byte blue	= 0;

					int component				= 0;
					bool isCurrentComponentSet	= false;

					// Scanning starts just past the prefix: index 4 for "ARGB" (4 - 0) and index 3
					// for "RGB" (4 - 1).
					for( int i = 4 - colorComponentIndex; i < len; i++ )
					{
						char chaR = value[ i ];

						if( System.Char.IsNumber( chaR ) )
						{
							// Digits accumulate as decimal; a value above 255 wraps when cast to
							// byte, so 300 becomes 44.
							component = component * 10 + ( (byte)chaR - 48 );

							isCurrentComponentSet = true;
						}
						else
						{
							// Any non-digit ends the current number, so commas, spaces or brackets
							// all work as separators, and runs of them are skipped.
							if( isCurrentComponentSet )
							{
								switch( colorComponentIndex )
								{
									case 0: // ARGB
										a = (byte)component;
										break;
									case 1: // RGB
										red = (byte)component;
										break;
									case 2: // RGB
										green = (byte)component;
										break;
									case 3: // RGB
										blue = (byte)component;
										// The color is returned as soon as blue ends, which needs
										// a non-digit after it; "RGB(1,2,3" never finishes blue
										// and falls through to the name lookup.
										return new Color( a, red, green, blue ); 
								}
							
								colorComponentIndex++;

								component = 0;

								isCurrentComponentSet = false;
							}
						}
					}
				}
			}

			// Text that matched no numeric form, or an ARGB/RGB string that ended early, goes to
			// the named-color lookup.
			return Colors.GetColor( value );
		}

		#endregion // Internal methods

		#region Overrides

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer hash code.
		/// </returns>
		public override int GetHashCode()
		{
			// XOR of the four bytes keeps equal colors equal in hash but ignores position, so
			// colors with the same bytes in other channels collide.
			return _a.GetHashCode() ^ _b.GetHashCode() ^ _g.GetHashCode() ^ _r.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="obj">The object to compare with the current <see cref="T:System.Object"/>.</param>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public override bool Equals(object obj)
		{
			Color color = obj as Color;

			if( color == null )
				return false;

			return this.A == color.A && this.B == color.B && this.G == color.G && this.R == color.R;
		}

		#endregion
	}

	#endregion // Color
}
