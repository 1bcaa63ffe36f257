/*
 * Stores a byte array and converts it to and from a string with two hex digits per byte. ToString
 * writes each byte as two upper-case hex digits in the invariant culture, so bytes 0x0A and 0x1B
 * give "0A1B". Parse reads that string back pair by pair. The class keeps the array it was given
 * rather than a copy, so later changes to that array show up here.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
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
	[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This is generated code")]
	internal class ST_Panose
	{
		// Set once by the constructor. ToString reads every byte of it, so the array must not be
		// null by then.
		readonly byte[] _value;

		public ST_Panose(byte[] value)
		{
			_value = value;
		}

		public override string ToString()
		{
			return string.Concat(_value.Select(v => v.ToString("X2", System.Globalization.CultureInfo.InvariantCulture)).ToArray());
		}

		public static ST_Panose Parse(string value)
		{
			// Integer division sets the array length, so an odd-length string loses its last
			// character: "ABC" yields a single byte, read from "AB".
			byte[] result = new byte[value.Length / 2];
			for (int i = 0; i < result.Length; i++)
			{
				char c1 = value[i * 2];
				char c2 = value[i * 2 + 1];
				// The first character of each pair supplies the high four bits and the second
				// supplies the low four: '1' and 'B' combine to 0x1B.
				result[i] = (byte)((Utilities.GetHexValue(c1) << 4) | Utilities.GetHexValue(c2));
			}
			return new ST_Panose(result);
		}
	}
}
