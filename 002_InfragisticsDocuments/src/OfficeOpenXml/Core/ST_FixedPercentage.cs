/*
 * Wraps an ST_Percentage limited to -100 through 100, checked on its double value, and reuses the
 * wrapped type's conformance-aware parsing and formatting. The constructor holds the range check,
 * and both the implicit conversion from ST_Percentage and TryParse go through it, so every
 * instance built by these paths has passed the check.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// ST_FixedPercentage
	/// </summary>
	internal struct ST_FixedPercentage
	{
		#region Construction

		public ST_FixedPercentage (ST_Percentage value)
		{
			// The bounds are compared with the percentage's double value, so a value whose double
			// form is 150 fails this check, while 33.47 passes.
			Utilities.VerifyValueInRange<ST_FixedPercentage>( (double)value, "value", -100d, 100d );
			_value = value;
		}

		#endregion //Construction

		#region Methods

		#region Overrides

		public override bool Equals(object obj)
		{
			ST_FixedPercentage? value = obj as ST_FixedPercentage?;
			if (value == null)
				return false;
			return this == value;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			// The parameterless override writes strict-conformance text; call the overload to get
			// transitional output.
			return ToString( ST_ConformanceClass.strict );
		}	
		#endregion // Overrides

		#region Public

		public string ToString( ST_ConformanceClass conformance )
		{
			return ((ST_Percentage)_value).ToString( conformance );
		}

		public static ST_FixedPercentage Parse(string value, ST_ConformanceClass conformance)
		{
			ST_FixedPercentage? result = TryParse(value, conformance);
			if (result != null)
				return result.Value;

			throw Utilities.CreateFormatException<ST_FixedPercentage>(value);
		}

		public static ST_FixedPercentage? TryParse(string value, ST_ConformanceClass conformance)
		{
			ST_Percentage? strictST_Percentage = ST_Percentage.TryParse(value, conformance);

			// The cast converts through the constructor, so a parsed percentage outside ±100 meets
			// the range check rather than the null branch.
			return strictST_Percentage == null ? null : (ST_FixedPercentage?)strictST_Percentage;
		}
		#endregion //Public
		#endregion //Methods

		#region Operators

		public static bool operator ==(ST_FixedPercentage a, ST_FixedPercentage b)
		{
			return a._value == b._value;
		}

		public static bool operator !=(ST_FixedPercentage a, ST_FixedPercentage b)
		{
			return !(a == b);
		}

		public static implicit operator ST_FixedPercentage(ST_Percentage value)
		{
			return new ST_FixedPercentage(value);
		}

		public static implicit operator ST_Percentage(ST_FixedPercentage value)
		{
			return value._value;
		}

		public static implicit operator double(ST_FixedPercentage value)
		{
			return (double)value._value;
		}

		#endregion //Operators

		#region Fields

		private readonly ST_Percentage _value;

		#endregion //Fields
	}
}
