/*
 * Holds a signed size either as a whole number of half-points or as a universal measure with its
 * own unit, never both. Parse tries an integer reading first and falls back to ST_UniversalMeasure
 * only when the text is not an integer. ToString writes whichever form is held. GetTwips converts
 * either form to twips. A default instance holds neither form, writes an empty string and measures
 * 0.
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
	internal struct ST_SignedHpsMeasure
	{
		/// <summary>
		/// Counted in half-points, so 21 stands for 10.5 points.
		/// </summary>
		readonly int? _value1;
		readonly ST_UniversalMeasure? _value2;

		public ST_SignedHpsMeasure(double points)
		{
			// Points are doubled and then truncated toward zero: 10.5 gives 21, 10.3 gives 20, and
			// -10.3 gives -20.
			_value1 = (int)(points * 2);
			_value2 = null;
		}

		public ST_SignedHpsMeasure(ST_UniversalMeasure value)
		{
			_value1 = null;
			_value2 = value;
		}

		public override string ToString()
		{
			if (_value1 != null)
				return _value1.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			if (_value2 != null)
				return _value2.Value.ToString();
			return string.Empty;
		}

		public double GetTwips()
		{
			if (_value1 != null)
				return _value1.Value * 10;
			if (_value2 != null)
				return _value2.Value.GetTwips();
			return 0;
		}

		public static ST_SignedHpsMeasure Parse(string value)
		{
			int parsedValue;
			// The integer is halved back to points here and doubled again by the constructor, so
			// "21" is stored as 21. Halving an int is exact, so every integer comes through
			// unchanged.
			if (int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out parsedValue))
				return new ST_SignedHpsMeasure(parsedValue / 2.0);
			
			ST_UniversalMeasure? value2 = ST_UniversalMeasure.TryParse(value);
			if (value2 != null)
				return new ST_SignedHpsMeasure(value2.Value);

			throw Utilities.CreateFormatException<ST_SignedHpsMeasure>(value);
		}
	}
}
