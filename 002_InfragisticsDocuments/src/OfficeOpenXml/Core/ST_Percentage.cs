/*
 * Wraps a percentage stored as a double in percent units, and converts it to and from attribute
 * text in two forms. Strict conformance writes the number followed by a percent sign. Transitional
 * conformance writes an integer count of thousandths of a percent, so 50.5 becomes "50.5%" or
 * "50500". TryParse accepts either form under either class. ToFraction and FromFraction move to
 * and from a 0-to-1 scale, and the implicit conversions let a double stand in for this type and
 * back.
 */
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1003:UsePropertiesWhereAppropriate", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods", Justification = "This is generated code")]
	internal struct ST_Percentage
	{
		/// <summary>
		/// Percent units, not a fraction: 25 means a quarter.
		/// </summary>
		readonly double _value;

		public ST_Percentage(double value)
		{
			_value = value;
		}

		public override bool Equals(object obj)
		{
			ST_Percentage? value = obj as ST_Percentage?;
			if (value == null)
				return false;
			return this == value.Value;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			return ToString(ST_ConformanceClass.transitional);
		}

		/// <summary>
		/// The strict form appends '%' to the invariant-culture number. Every other class is
		/// multiplied by 1000 and rounded half away from zero before the int cast, so a product of
		/// 2.5 is written as 3 and -2.5 as -3.
		/// </summary>
		public string ToString(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.strict:
					return string.Concat(_value.ToString(System.Globalization.CultureInfo.InvariantCulture), "%");
				default:
					return ((int)Utilities.MidpointRoundingAwayFromZero(_value * 1000)).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		public static ST_Percentage Parse(string value, ST_ConformanceClass conformance)
		{
			ST_Percentage? result = TryParse(value, conformance);
			if (result != null)
				return result.Value;
			throw Utilities.CreateFormatException<ST_Percentage>(value);
		}

		public static ST_Percentage? TryParse(string value, ST_ConformanceClass conformance)
		{
			// Null or empty text gives null before any character is indexed.
			if (string.IsNullOrEmpty(value))
				return null;
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					// The transitional case only handles text without a trailing '%' and passes
					// text that has one to the strict case. The strict case only handles text with
					// a trailing '%' and passes the rest back. So each jump lands on a branch that
					// returns, and the chain ends after a single hop.
					if (value[value.Length - 1] != '%')
					{
						int parsedValue;
						if (!int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out parsedValue))
							return null;
						// Thousandths become percent units: "25000" gives 25.
						return new ST_Percentage(parsedValue / 1000.0);
					}
					goto case ST_ConformanceClass.strict;
				case ST_ConformanceClass.strict:
					if (value[value.Length - 1] == '%')
					{
						double parsedValue;
						// The text before the '%' may carry a sign, a decimal point, thousands
						// separators, an exponent and surrounding spaces, read in the invariant
						// culture; "1e1%" gives 10.
						if (!double.TryParse(value.Substring(0, value.Length - 1), System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.InvariantCulture, out parsedValue))
							return null;
						return (ST_Percentage)parsedValue;
					}
					goto case ST_ConformanceClass.transitional;
				// Any conformance value other than the two handled above gives null.
				default:
					return null;
			}
		}

		public static bool operator==(ST_Percentage a, ST_Percentage b)
		{
			// Compares the two doubles exactly. Values that differ only by rounding noise compare
			// unequal.
			return a._value == b._value;
		}

		public static bool operator!=(ST_Percentage a, ST_Percentage b)
		{
			return !(a == b);
		}

		public static implicit operator ST_Percentage(double value)
		{
			return new ST_Percentage(value);
		}

		public static implicit operator double(ST_Percentage value)
		{
			return value._value;
		}

		public static double ToFraction(ST_Percentage value)
		{
			// 25 becomes 0.25, and FromFraction turns 0.25 back into 25.
			return value._value / 100.0;
		}

		public static ST_Percentage FromFraction(double fraction)
		{
			return new ST_Percentage(fraction * 100.0);
		}
	}
}
