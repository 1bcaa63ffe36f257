/*
 * Models the single keyword auto as a field-less struct: every instance equals every other, hashes
 * to 0 and formats as auto.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The 'auto' portion of ST_HexColor
	/// </summary>
	internal struct ST_HexColorAuto
	{
		/// <summary>
		/// This is the default value, and it is identical to any other instance.
		/// </summary>
		internal static readonly ST_HexColorAuto Auto;

		#region Methods

		#region Overrides

		public override bool Equals( object obj )
		{
			ST_HexColorAuto? value = obj as ST_HexColorAuto?;
			if ( value == null )
				return false;
			return this == value;
		}

		public override int GetHashCode()
		{
			return 0;
		}
		#endregion // Overrides

		#region Public

		public static ST_HexColorAuto Parse(string value)
		{
			ST_HexColorAuto? result = TryParse(value);
			if (result != null)
				return result.Value;

			throw Utilities.CreateFormatException<ST_HexColorAuto>(value);
		}

		public static ST_HexColorAuto? TryParse(string value)
		{
			// This is an ordinal, case-sensitive match, so "Auto" or " auto" gives null.
			if ( value == "auto" )
				return Auto;
			else
				return null;
		}

		public override string ToString()
		{
			return "auto";
		}
		#endregion //Public
		#endregion //Methods

		#region Operators

		public static bool operator ==(ST_HexColorAuto a, ST_HexColorAuto b)
		{
			// With no fields there is nothing to compare, which keeps this consistent with the
			// constant hash code.
			return true;
		}

		public static bool operator !=(ST_HexColorAuto a, ST_HexColorAuto b)
		{
			return false;
		}

		#endregion //Operators
	}
}
