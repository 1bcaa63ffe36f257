/*
 * Holds a value that is one of two kinds, a decimal-number-or-percent or a universal measure, and
 * converts it to and from attribute text. Each constructor sets exactly one of the two nullable
 * fields, and every member branches on which one is set. Parse tries the decimal-or-percent
 * reading first and the universal measure second, so text that both could read becomes the first
 * kind. A default instance has neither field set: it writes an empty string, reports no double
 * value and hashes to 0.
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
	internal struct ST_MeasurementOrPercent
	{
		// Non-null only when the first constructor was used, and then the measure field is null.
		readonly ST_DecimalNumberOrPercent? _value1;
		// Non-null only when the second constructor was used; IsUniversalMeasure reports exactly
		// this field's state.
		readonly ST_UniversalMeasure? _value2;

		public ST_MeasurementOrPercent(ST_DecimalNumberOrPercent value)
		{
			_value1 = value;
			_value2 = null;
		}

		public ST_MeasurementOrPercent(ST_UniversalMeasure value)
		{
			_value1 = null;
			_value2 = value;
		}

		public override bool Equals(object obj)
		{
			// The nullable 'as' gives null both for a null argument and for a boxed object of any
			// other type, so both compare unequal instead of throwing.
			ST_MeasurementOrPercent? value = obj as ST_MeasurementOrPercent?;
			if (value == null)
				return false;
			return this == value.Value;
		}

		public override int GetHashCode()
		{
			// A decimal value hashes as itself. A measure's hash is shifted left one bit, so a
			// measure and a decimal whose inner hashes are both 5 give 10 and 5 rather than
			// colliding.
			if (this._value1 != null)
				return this._value1.Value.GetHashCode();
			if (this._value2 != null)
				return this._value2.Value.GetHashCode() << 1;
			return 0;
		}

		public override string ToString()
		{
			return ToString(ST_ConformanceClass.transitional);
		}

		// The conformance class only affects the decimal-or-percent form; a universal measure
		// writes the same text under either class.
		public string ToString(ST_ConformanceClass conformance)
		{
			if (_value1 != null)
				return _value1.Value.ToString(conformance);
			if (_value2 != null)
				return _value2.Value.ToString();
			return string.Empty;
		}

		// When the first field is set, isDecimal comes from the inner value. For a measure, and
		// for an empty instance, it is forced to true before the branch, and the empty case
		// returns null.
		public double? GetDoubleValue(out bool isDecimal)
		{
			if (_value1 != null)
				return _value1.Value.GetDoubleValue(out isDecimal);
			isDecimal = true;
			if (_value2 != null)
				return _value2.Value.GetDoubleValue();
			return null;
		}

		public static ST_MeasurementOrPercent Parse(string value, ST_ConformanceClass conformance)
		{
			ST_DecimalNumberOrPercent? value1 = ST_DecimalNumberOrPercent.TryParse(value, conformance);
			if (value1 != null)
				return value1.Value;
			
			ST_UniversalMeasure? value2 = ST_UniversalMeasure.TryParse(value);
			if (value2 != null)
				return value2.Value;

			// Reached only when both parsers reject the text.
			throw Utilities.CreateFormatException<ST_MeasurementOrPercent>(value);
		}

		public static bool operator==(ST_MeasurementOrPercent a, ST_MeasurementOrPercent b)
		{
			// The first fields are compared with the nullable != operator, so a decimal value
			// never equals a measure. Two values that both lack the first field go on to the
			// measure comparison.
			if (a._value1 != b._value1)
				return false;
			if (a._value2 == null && b._value2 == null)
				return true;
			if (a._value2 == null || b._value2 == null)
				return false;
			// Two measures are compared with ST_UniversalMeasure.AreEqual, not field by field.
			return ST_UniversalMeasure.AreEqual(a._value2.Value, b._value2.Value);
		}

		public static bool operator!=(ST_MeasurementOrPercent a, ST_MeasurementOrPercent b)
		{
			return !(a == b);
		}

		public static implicit operator ST_MeasurementOrPercent(ST_DecimalNumberOrPercent value)
		{
			return new ST_MeasurementOrPercent(value);
		}

		public static implicit operator ST_MeasurementOrPercent(ST_UniversalMeasure value)
		{
			return new ST_MeasurementOrPercent(value);
		}

		public bool IsUniversalMeasure
		{
			get { return _value2 != null; }
		}
	}
}
