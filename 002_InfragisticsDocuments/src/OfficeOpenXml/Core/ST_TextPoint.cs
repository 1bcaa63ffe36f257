/*
 * Holds a text point either as an unqualified integer, kept in ST_TextPointUnqualified with its
 * own range check, or as a universal measure with a unit. Parse tries the integer form first, so
 * plain integer text is never read as a measure; text with a unit falls through to
 * ST_UniversalMeasure. ToString writes whichever form is held, and a default instance with neither
 * writes an empty string. No equality or unit conversion is defined here.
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
	internal struct ST_TextPoint
	{
		/// <summary>
		/// Set only by the integer-form constructor, and the measure field is then null.
		/// </summary>
		readonly ST_TextPointUnqualified? _value1;
		readonly ST_UniversalMeasure? _value2;

		public ST_TextPoint(ST_TextPointUnqualified value)
		{
			_value1 = value;
			_value2 = null;
		}

		public ST_TextPoint(ST_UniversalMeasure value)
		{
			_value1 = null;
			_value2 = value;
		}

		public override string ToString()
		{
			// ToString on the nullable forwards to the held value, which gives its
			// invariant-culture integer text.
			if (_value1 != null)
				return _value1.ToString();
			if (_value2 != null)
				return _value2.ToString();
			return string.Empty;
		}

		public static ST_TextPoint Parse(string value)
		{
			// An integer outside the unqualified range is not passed on to the measure parser. It
			// reaches the range check in ST_TextPointUnqualified's cast, inside its TryParse.
			ST_TextPointUnqualified? value1 = ST_TextPointUnqualified.TryParse(value);
			if (value1 != null)
				return new ST_TextPoint(value1.Value);
			
			// Reached only for text that int cannot read, such as a number carrying a unit.
			ST_UniversalMeasure? value2 = ST_UniversalMeasure.TryParse(value);
			if (value2 != null)
				return new ST_TextPoint(value2.Value);

			throw Utilities.CreateFormatException<ST_TextPoint>(value);
		}
	}
}
