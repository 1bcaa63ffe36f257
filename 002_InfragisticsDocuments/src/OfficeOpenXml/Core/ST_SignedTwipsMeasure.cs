/*
 * Holds a signed length either as a whole number of twips or as a universal measure with its own
 * unit, never both. Parse tries an integer reading first and falls back to ST_UniversalMeasure for
 * text that is not an integer. GetTwips returns the stored integer directly or asks the measure to
 * convert itself. A default instance holds neither form, writes an empty string and measures 0.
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
	internal struct ST_SignedTwipsMeasure
	{
		// Twips, stored exactly as written in the text.
		readonly int? _value1;
		readonly ST_UniversalMeasure? _value2;

		// The cast truncates toward zero: 12.9 becomes 12 and -12.9 becomes -12.
		public ST_SignedTwipsMeasure(double twips)
			: this((int)twips)
		{
		}

		public ST_SignedTwipsMeasure(int value)
		{
			_value1 = value;
			_value2 = null;
		}

		// A measure stays in its own unit until GetTwips converts it.
		public ST_SignedTwipsMeasure(ST_UniversalMeasure value)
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
			// No scaling here, because the integer form already counts twips.
			if (_value1 != null)
				return _value1.Value;
			if (_value2 != null)
				return _value2.Value.GetTwips();
			return 0;
		}

		public static ST_SignedTwipsMeasure Parse(string value)
		{
			int parsedValue;
			// Integer text such as "-720" is stored unchanged. Only text int cannot read reaches
			// the measure parser.
			if (int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out parsedValue))
				return new ST_SignedTwipsMeasure(parsedValue);
			
			ST_UniversalMeasure? value2 = ST_UniversalMeasure.TryParse(value);
			if (value2 != null)
				return new ST_SignedTwipsMeasure(value2.Value);

			throw Utilities.CreateFormatException<ST_SignedTwipsMeasure>(value);
		}
	}
}
