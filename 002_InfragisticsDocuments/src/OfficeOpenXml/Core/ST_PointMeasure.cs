/*
 * Wraps an ST_UnsignedDecimalNumber as a point measure. Text output, hashing and equality all pass
 * straight through to that inner value. TryParse accepts exactly what
 * ST_UnsignedDecimalNumber.TryParse accepts, and Parse turns its null result into a format
 * exception. Implicit conversions run in both directions between this type and the inner number,
 * and a further one produces a ulong.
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
	internal struct ST_PointMeasure
	{
		/// <summary>
		/// The only state this type holds; every member reads it.
		/// </summary>
		readonly ST_UnsignedDecimalNumber _value;

		public ST_PointMeasure(ST_UnsignedDecimalNumber value)
		{
			_value = value;
		}

		public override bool Equals(object obj)
		{
			// Null, or a boxed object of any other type, gives false instead of throwing.
			ST_PointMeasure? value = obj as ST_PointMeasure?;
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
			return _value.ToString();
		}

		public static ST_PointMeasure Parse(string value)
		{
			ST_PointMeasure? result = TryParse(value);
			if (result != null)
				return result.Value;
			throw Utilities.CreateFormatException<ST_PointMeasure>(value);
		}

		public static ST_PointMeasure? TryParse(string value)
		{
			// A null result comes only from a failed inner parse; this type applies no range check
			// of its own.
			ST_UnsignedDecimalNumber? result = ST_UnsignedDecimalNumber.TryParse(value);
			if (result != null)
				return (ST_PointMeasure)result.Value;
			return null;
		}

		public static bool operator==(ST_PointMeasure a, ST_PointMeasure b)
		{
			// Equality is delegated to the inner type's == operator.
			return a._value == b._value;
		}

		public static bool operator!=(ST_PointMeasure a, ST_PointMeasure b)
		{
			return !(a == b);
		}

		public static implicit operator ST_PointMeasure(ST_UnsignedDecimalNumber value)
		{
			return new ST_PointMeasure(value);
		}

		public static implicit operator ST_UnsignedDecimalNumber(ST_PointMeasure value)
		{
			return value._value;
		}

		public static implicit operator ulong(ST_PointMeasure value)
		{
			// Relies on the inner value's own conversion to ulong.
			return value._value;
		}
	}
}
