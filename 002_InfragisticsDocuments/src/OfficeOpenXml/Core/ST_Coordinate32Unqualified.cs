/*
 * Wraps a plain int that is parsed and written with the invariant culture, with implicit
 * conversions both ways so it can stand in for an int.
 */
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Defines a signed int that is less than 32 bits.
	/// </summary>
	internal struct ST_Coordinate32Unqualified
	{
		#region Constructors

		public ST_Coordinate32Unqualified(int value)
		{
			_value = value;
		}

		#endregion //Constructors

		#region Methods

		public static ST_Coordinate32Unqualified Parse(string value)
		{
			// int.Parse throws on bad or out-of-range text, and its int result becomes the return
			// type through the implicit conversion below.
			return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public static ST_Coordinate32Unqualified? TryParse(string value)
		{
			int result;
			// NumberStyles.Integer allows surrounding whitespace and a leading sign, so " -42 "
			// gives -42, while "4.5" or text beyond the int range gives null.
			if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
				return result;
			return null;
		}

		public override string ToString()
		{
			return _value.ToString( CultureInfo.InvariantCulture );
		}
		#endregion // Methods

		#region Properties

		public int Value
		{
			get
			{
				return _value;
			}
		}
		#endregion // Properties

		#region Operators

		public static implicit operator int(ST_Coordinate32Unqualified value)
		{
			return value._value;
		}

		public static implicit operator ST_Coordinate32Unqualified(int	value)
		{
			return new ST_Coordinate32Unqualified(value);
		}
		#endregion // Operators
		#region Fields

		private readonly int _value;

		#endregion //Fields
	}
}
