/*
 * Holds a number together with its unit and leaves text output, parsing and twip conversion to the
 * static helpers on ST_UniversalMeasure. TryParse lets TryParseHelper split the text into a number
 * and a unit, then builds a value from the two. Parse throws a format exception wherever TryParse
 * returns null. This type defines no equality members, so Equals uses the default ValueType
 * comparison of its fields.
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
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "This is generated code")]
	internal struct ST_PositiveUniversalMeasure
	{
		// The unit that _value is expressed in. Both fields are needed whenever the value is
		// written or converted.
		readonly ST_UniversalMeasure_UnitType _unitType;
		readonly double _value;

		// Stores both parts exactly as given; this constructor runs no range check.
		public ST_PositiveUniversalMeasure(double value, ST_UniversalMeasure_UnitType unitType)
		{
			_value = value;
			_unitType = unitType;
		}

		public override string ToString()
		{
			return ST_UniversalMeasure.ToStringHelper(_value, _unitType);
		}

		// The conversion depends on the stored unit, so the same number gives different twip
		// counts under different units.
		public double GetTwips()
		{
			return ST_UniversalMeasure.GetTwipsHelper(_value, _unitType);
		}

		public static ST_PositiveUniversalMeasure Parse(string value)
		{
			ST_PositiveUniversalMeasure? result = TryParse(value);
			if (result != null)
				return result.Value;
			throw Utilities.CreateFormatException<ST_PositiveUniversalMeasure>(value);
		}

		public static ST_PositiveUniversalMeasure? TryParse(string value)
		{
			double numericValue;
			ST_UniversalMeasure_UnitType unitType;
			// A failed split of the text into number and unit is the only way this returns null.
			if (!ST_UniversalMeasure.TryParseHelper(value, out numericValue, out unitType))
				return null;
			return new ST_PositiveUniversalMeasure(numericValue, unitType);
		}
	}
}
