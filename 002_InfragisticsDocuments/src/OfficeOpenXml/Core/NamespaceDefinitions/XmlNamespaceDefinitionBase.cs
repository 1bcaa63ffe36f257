/*
 * Shared helpers that namespace definitions use to convert between typed values and the text of
 * XML elements and attributes. Subclasses supply a prefix and a namespace URI for a conformance
 * class. The static helpers read the current element's text from a part manager's XmlReadManager,
 * or write a start element and then its value through its XmlWriteManager. Enum helpers map member
 * names to attribute text by adding or stripping a leading underscore. The string helpers pair
 * trimming on read with an xml:space="preserve" attribute on write, so edge whitespace survives a
 * round trip.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    /// <summary>
    /// Base class for namespace definitions, which defines the logic for reading and writing Xml -based documents for that namespace.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// For the most part, creating namespace definitions should be limited to the most derived base "Definitions", defined in the
    /// <see cref="Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions"/> namespace.
    /// </para>
    /// </remarks>
    internal abstract class XmlNamespaceDefinitionBase
    {
        #region XmlNamespaceDefinitionBase Constructor (Protected)

        protected XmlNamespaceDefinitionBase()
        {
        }

        #endregion XmlNamespaceDefinitionBase Constructor (Protected)

        /// <summary>
        /// The r:id attribute that refers to a relationship of the part.
        /// </summary>
        public const string r_id_Attribute = OfficeDocumentRelationships.id;

        /// <summary>
        /// The unqualified val attribute that many elements carry their value in.
        /// </summary>
        public const string Val = "val";
        
        #region Methods

        #region Public Abstract

        #region GetNamespaceUri

        /// <summary>
        /// Gets a fully qualified namespace uri which can be used by writer.
        /// </summary>
        public abstract string GetNamespaceUri(ST_ConformanceClass conformance);

        #endregion GetNamespaceUri

        #region NamespacePrefix

        /// <summary>
        /// Gets the default prefix used for the namespace.
        /// </summary>
        public abstract string NamespacePrefix
        {
            get;
        }

        #endregion NamespacePrefix

        #endregion Public Abstract

        #region Non-Public

        #region AssertUnknownAttributeAllowed

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only into DEBUG
        /// builds.
        /// </summary>
        [Conditional("DEBUG")]
        protected internal static void AssertUnknownAttributeAllowed(XmlPartManagerBase partManager, AttributeValue attribute)
        {
        }

        #endregion AssertUnknownAttributeAllowed

        #region AssertNoAttributes

        [Conditional("DEBUG")]
        protected internal static void AssertNoAttributes(XmlPartManagerBase partManager)
        {
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string ns = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
            }
        }

        #endregion AssertNoAttributes

        #region GetEnumAttributeString

        /// <summary>
        /// Returns null when the value is optional and equals its default, so the caller can leave
        /// the attribute out; otherwise it formats the value like the one-argument overload. A
        /// non-required value equal to defaultValue gives null, while the same value with
        /// valueIsRequired true gives its text.
        /// </summary>
        public static string GetEnumAttributeString<T>(T value, T defaultValue, bool valueIsRequired)
        {
            if (!valueIsRequired && EqualityComparer<T>.Default.Equals(value, defaultValue))
                return null;

            return GetEnumAttributeString(value);
        }

        /// <summary>
        /// Reverses the naming that ParseAttributeEnumValue accepts: ST_FillMethod.linearsigma
        /// becomes "linear sigma", and a member name starting with an underscore loses it, so _3D
        /// is written as 3D. Other values are written as their ToString text.
        /// </summary>
        public static string GetEnumAttributeString<T>(T value_)
        {
            if (typeof(T) == typeof(ST_FillMethod) && object.Equals(value_, ST_FillMethod.linearsigma))
                return "linear sigma";

            string value = value_.ToString();
            if (value[0] == '_')
                return value.Substring(1);

            return value;
        }

        #endregion GetEnumAttributeString

        #region GetLocalName

        /// <summary>
        /// Returns the text after the last slash, or the whole string when there is none;
        /// "a/b/W3CDTF" gives "W3CDTF". This recovers local names from namespace-plus-name
        /// constants such as DcTerms.W3CDTF.
        /// </summary>
        protected static string GetLocalName(string fullyQualifiedName)
        {
            int lastCharIndex = fullyQualifiedName.LastIndexOf('/');
            if (lastCharIndex < 0)
                return fullyQualifiedName;

            return fullyQualifiedName.Substring(lastCharIndex + 1);
        }

        #endregion GetLocalName

        #region ParseEnum

        /// <summary>
        /// Null or empty text yields defaultValue, and matching is case-sensitive. For the listed
        /// words and for text starting with a digit, only the underscore-prefixed name is tried, so
        /// "3D" maps to a member _3D. Skipping the plain parse for digits also stops Enum.TryParse
        /// from accepting a bare number as an undefined member value. Text that matches no member
        /// falls back to defaultValue instead of throwing.
        /// </summary>
        public static T ParseAttributeEnumValue<T>(string value, T defaultValue = default(T))
            where T : struct
        {
            if (string.IsNullOrEmpty(value))
                return defaultValue;

            bool maybeNumber = false;
            switch (value)
            {
                case "continue": maybeNumber = true; break;
                case "decimal": maybeNumber = true; break;
                case "default": maybeNumber = true; break;
                case "double": maybeNumber = true; break;
                case "fixed": maybeNumber = true; break;
                case "short": maybeNumber = true; break;
                case "long": maybeNumber = true; break;
                case "base": maybeNumber = true; break;
                // Maps the spaced attribute text onto the member name, so the plain parse below
                // can find it.
                case "linear sigma": value = ST_FillMethod.linearsigma.ToString(); break;
                default:
                    if ('0' <= value[0] && value[0] <= '9')
                        maybeNumber = true;
                    break;
            }

            T enumValue;

            if (!maybeNumber)
            {
                // First see if it's a valid value for the enum
                if (Enum.TryParse(value, false, out enumValue))
                    return enumValue;
            }

            // For enumerations starting with numbers (ex '3D'), we have to prefix
            // the enumeration or else there would be no way to parse it
            if (Enum.TryParse("_" + value, false, out enumValue))
                return enumValue;

            return defaultValue;
        }

        #endregion //ParseEnum

        #region ParseAttributeValue

        /// <summary>
        /// A missing or empty attribute value gives defaultValue; any other text goes to
        /// parseMethod, whose exceptions pass through unchanged.
        /// </summary>
        public static T ParseAttributeValue<T>(AttributeValue value, T defaultValue, Func<string, T> parseMethod)
            where T : struct
        {
            if (string.IsNullOrEmpty(value.Value))
                return defaultValue;

            return parseMethod(value.Value);
        }

        #endregion //ParseAttributeValue

        #region ParseList

        /// <summary>
        /// Splits on tab, line feed, carriage return and space, treating a run of these as one
        /// separator, so no token is ever empty. For example, "1  2\t3 " calls parseItem with "1",
        /// "2" and "3". Empty or all-whitespace text gives an empty list.
        /// </summary>
        public static List<T> ParseList<T>(string value, Func<string, T> parseItem)
        {
            var parsedItems = new List<T>();

            // -1 means no token is open; otherwise it holds the index of the open token's first
            // character.
            int tokenStart = -1;
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];

                switch (c)
                {
                    case '\t':
                    case '\n':
                    case '\r':
                    case ' ':
                        {
                            if (tokenStart != -1)
                            {
                                parsedItems.Add(parseItem(value.Substring(tokenStart, i - tokenStart)));
                                tokenStart = -1;
                            }

                            break;
                        }
                    default:
                        {
                            if (tokenStart == -1)
                                tokenStart = i;

                            break;
                        }
                }
            }

            // Flushes the last token when the text does not end with whitespace.
            if (tokenStart != -1)
                parsedItems.Add(parseItem(value.Substring(tokenStart)));

            return parsedItems;
        }

        #endregion //ParseList

        #region ReadXmlBooleanElement

        /// <summary>
        /// bool.TryParse handles "true" and "false" in any letter case; any other text is handed to
        /// ST_OnOff.ParseBool.
        /// </summary>
        protected static bool ReadXmlBooleanElement(XmlPartManagerBase partManager, string elementName)
        {
            bool value;

            if (!bool.TryParse(partManager.XmlReadManager.CurrentElementValue, out value))
            {
                value = ST_OnOff.ParseBool(partManager.XmlReadManager.CurrentElementValue);
            }

            return value;
        }

        #endregion ReadXmlBooleanElement

        #region WriteXmlBooleanElement

        /// <summary>
        /// bool.ToString gives "True" or "False", so it is lowercased to the "true"/"false" form
        /// that XML Schema booleans use.
        /// </summary>
        protected static void WriteXmlBooleanElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, bool value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString().ToLowerInvariant());
        }

        #endregion WriteXmlBooleanElement

        #region ReadXmlByteElement

        /// <summary>
        /// Parses with the invariant culture; text that is not a number, or lies outside the sbyte
        /// range of -128 to 127, throws.
        /// </summary>
        protected static sbyte ReadXmlByteElement(XmlPartManagerBase partManager, string elementName)
        {
            return sbyte.Parse(partManager.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture);
        }

        #endregion ReadXmlByteElement

        #region WriteXmlByteElement

        protected static void WriteXmlByteElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, sbyte value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlByteElement

        #region ReadXmlDateTimeElement

        /// <summary>
        /// The value is parsed as W3CDTF whether or not an xsi:type attribute is present; the
        /// attribute, when found, is only passed to ResolveRawEntityName.
        /// </summary>
        protected static DateTime ReadXmlDateTimeElement(XmlPartManagerBase partManager, string elementName)
        {
            string type = partManager.GetOnlyAttributeValue(XmlSchemaInstance.type);

            if (type != null)
            {
                partManager.XmlReadManager.ResolveRawEntityName(type);
            }

            // handle the "W3CDTF" type.
            return PackageUtilities.ParseW3CDTFValue(partManager.XmlReadManager.CurrentElementValue);
        }

        #endregion ReadXmlDateTimeElement

        #region WriteXmlDateTimeElement

        /// <summary>
        /// Writes the element, then an xsi:type attribute naming the W3CDTF type, then the
        /// formatted value. The attribute is built from the DcTerms prefix, its URI for the
        /// document's conformance and the local name cut from DcTerms.W3CDTF. It must come before
        /// the value.
        /// </summary>
        protected static void WriteXmlDateTimeElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, DateTime value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);

            // set the xsi:type attribute
            QualifiedNameInfo qni = new QualifiedNameInfo(DcTerms.Instance.NamespacePrefix, DcTerms.Instance.GetNamespaceUri(partManager.DocumentManager.Conformance), GetLocalName(DcTerms.W3CDTF));
            partManager.XmlWriteManager.WriteAttribute(XmlSchemaInstance.type, qni.ToString());

            // write the W3CDTF-formatted value
            partManager.XmlWriteManager.WriteValue(PackageUtilities.DateTimeToW3CDTFValue(value));
        }

        #endregion WriteXmlDateTimeElement

        #region ReadXmlDecimalElement

        protected static decimal ReadXmlDecimalElement(XmlPartManagerBase partManager, string elementName)
        {
            return decimal.Parse(partManager.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture);
        }

        #endregion ReadXmlDecimalElement

        #region WriteXmlDecimalElement

        /// <summary>
        /// The invariant culture keeps the decimal separator a period whatever the thread culture,
        /// so 1.5 is written as "1.5" and ReadXmlDecimalElement can read it back.
        /// </summary>
        protected static void WriteXmlDecimalElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, decimal value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlDecimalElement

        #region ReadXmlDoubleElement

        /// <summary>
        /// double.Parse with the invariant culture needs a period as the decimal point and also
        /// accepts exponent forms such as "1E-3".
        /// </summary>
        protected static double ReadXmlDoubleElement(XmlPartManagerBase partManager, string elementName)
        {
            return double.Parse(partManager.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture);
        }

        #endregion ReadXmlDoubleElement

        #region WriteXmlDoubleElement

        protected static void WriteXmlDoubleElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, double value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlDoubleElement

        #region ReadXmlFloatElement

        protected static float ReadXmlFloatElement(XmlPartManagerBase partManager, string elementName)
        {
            return float.Parse(partManager.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture);
        }

        #endregion ReadXmlFloatElement

        #region WriteXmlFloatElement

        protected static void WriteXmlFloatElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, float value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlFloatElement

        #region ReadXmlIntElement

        /// <summary>
        /// With shouldThrow true, invalid or out-of-range text throws. With false, the same text
        /// yields 0, because int.TryParse sets its output to 0 on failure. "12" gives 12 either
        /// way, while "abc" or "3000000000" either throws or returns 0.
        /// </summary>
        protected static int ReadXmlIntElement(XmlPartManagerBase partManager, string elementName, bool shouldThrow = true)
        {
            string value = partManager.XmlReadManager.CurrentElementValue;

            if (shouldThrow)
                return int.Parse(value, CultureInfo.InvariantCulture);

            int parsedValue;
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedValue);
            return parsedValue;
        }

        #endregion ReadXmlIntElement

        #region WriteXmlIntElement

        protected static void WriteXmlIntElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, int value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlIntElement

        #region ReadXmlLongElement

        protected static long ReadXmlLongElement(XmlPartManagerBase partManager, string elementName)
        {
            return long.Parse(partManager.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture);
        }

        #endregion ReadXmlLongElement

        #region WriteXmlLongElement

        protected static void WriteXmlLongElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, long value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlLongElement

        #region ReadXmlShortElement

        /// <summary>
        /// Accepts -32768 to 32767; text outside that range throws.
        /// </summary>
        protected static short ReadXmlShortElement(XmlPartManagerBase partManager, string elementName)
        {
            return short.Parse(partManager.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture);
        }

        #endregion ReadXmlShortElement

        #region WriteXmlShortElement

        protected static void WriteXmlShortElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, short value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlShortElement

        #region ReadXmlStringElement

        /// <summary>
        /// These are the four XML whitespace characters. IsWhiteSpace tests the same set, so
        /// reading and writing agree on what counts as edge whitespace.
        /// </summary>
        private static readonly char[] WhiteSpaceCharacters = new char[] { ' ', '\r', '\n', '\t' };

        /// <summary>
        /// Flag bits 2 and 4 say which end of a string keeps its whitespace. HonorBoth (6) keeps
        /// both ends and None trims both. Each test masks one bit and compares the result with
        /// None.
        /// </summary>
        [Flags]
        protected enum PreserveSpaceMode: byte
        {
            None = 0,
            HonorLeadingWhitespace = 1 << 1,
            HonorTrailingWhitespace = 1 << 2,
            HonorBoth = HonorLeadingWhitespace | HonorTrailingWhitespace,
        }

        private static bool IsWhiteSpace(char c)
        {
            switch (c)
            {
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                    return true;
            }
            return false;
        }

        /// <summary>
        /// An xml:space="preserve" attribute on the element replaces the caller's mode with
        /// HonorBoth. Otherwise leading whitespace is trimmed unless honored, and trailing
        /// whitespace is trimmed unless honored or the text is blank after that step. With None, "
        /// a b \n" becomes "a b" and "   " becomes empty. With only HonorLeadingWhitespace, "  " is
        /// kept as is. A null value is returned unchanged.
        /// </summary>
        protected static string ReadXmlStringElement(XmlPartManagerBase partManager, string elementName, PreserveSpaceMode defaultPreserveSpaceMode = PreserveSpaceMode.None)
        {
            if (partManager.GetOnlyAttributeValue(XmlNamespace.space) == "preserve")
                defaultPreserveSpaceMode = PreserveSpaceMode.HonorBoth;

            string value = partManager.XmlReadManager.CurrentElementValue;
            if (value != null)
            {
                if ((defaultPreserveSpaceMode & PreserveSpaceMode.HonorLeadingWhitespace) == PreserveSpaceMode.None)
                    value = value.TrimStart(WhiteSpaceCharacters);

                if ((defaultPreserveSpaceMode & PreserveSpaceMode.HonorTrailingWhitespace) == PreserveSpaceMode.None && string.IsNullOrWhiteSpace(value) == false)
                    value = value.TrimEnd(WhiteSpaceCharacters);
            }

            return value;
        }

        #endregion ReadXmlStringElement

        #region WriteXmlStringElement

        /// <summary>
        /// Writes xml:space="preserve" only when a first or last whitespace character would
        /// otherwise be trimmed by ReadXmlStringElement under the same mode. So " x" with mode None
        /// gets the attribute and reads back unchanged, while "x", or any value under HonorBoth,
        /// does not. Null and empty values never get it.
        /// </summary>
        protected static void WriteXmlStringElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, string value, Action beforeWriteValueCallback = null, PreserveSpaceMode defaultPreserveSpaceMode = PreserveSpaceMode.None)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);

            if (defaultPreserveSpaceMode != PreserveSpaceMode.HonorBoth && !string.IsNullOrEmpty(value))
            {
                if (IsWhiteSpace(value[0]) && (defaultPreserveSpaceMode & PreserveSpaceMode.HonorLeadingWhitespace) == PreserveSpaceMode.None ||
                    IsWhiteSpace(value[value.Length - 1]) && (defaultPreserveSpaceMode & PreserveSpaceMode.HonorTrailingWhitespace) == PreserveSpaceMode.None)
                {
                    XmlNamespace.WriteSpacePreserveAttribute(partManager.XmlWriteManager);
                }
            }

            // Runs after the start element and any xml:space attribute but before the value, which
            // is the last point where the caller can add attributes to this element.
            if (beforeWriteValueCallback != null)
                beforeWriteValueCallback();

            partManager.XmlWriteManager.WriteValue(value);
        }

        #endregion WriteXmlStringElement

        #region ReadXmlUnsignedByteElement

        /// <summary>
        /// Accepts 0 to 255; anything else throws.
        /// </summary>
        protected static byte ReadXmlUnsignedByteElement(XmlPartManagerBase partManager, string elementName)
        {
            return byte.Parse(partManager.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture);
        }

        #endregion ReadXmlUnsignedByteElement

        #region WriteXmlUnsignedByteElement

        protected static void WriteXmlUnsignedByteElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, byte value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlUnsignedByteElement

        #region ReadXmlUnsignedIntElement

        /// <summary>
        /// An unsigned parse rejects negative text such as "-1" with an exception.
        /// </summary>
        protected static uint ReadXmlUnsignedIntElement(XmlPartManagerBase partManager, string elementName)
        {
            return uint.Parse(partManager.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture);
        }

        #endregion ReadXmlUnsignedIntElement

        #region WriteXmlUnsignedIntElement

        protected static void WriteXmlUnsignedIntElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, uint value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlUnsignedIntElement

        #region ReadXmlUnsignedLongElement

        /// <summary>
        /// Any text that is negative or above ulong.MaxValue throws.
        /// </summary>
        protected static ulong ReadXmlUnsignedLongElement(XmlPartManagerBase partManager, string elementName)
        {
            return ulong.Parse(partManager.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture);
        }

        #endregion ReadXmlUnsignedLongElement

        #region WriteXmlUnsignedLongElement

        protected static void WriteXmlUnsignedLongElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, ulong value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlUnsignedLongElement

        #region ReadXmlUnsignedShortElement

        protected static ushort ReadXmlUnsignedShortElement(XmlPartManagerBase partManager, string elementName)
        {
            return ushort.Parse(partManager.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture);
        }

        #endregion ReadXmlUnsignedShortElement

        #region WriteXmlUnsignedShortElement

        protected static void WriteXmlUnsignedShortElement(XmlPartManagerBase partManager, string elementName, string defaultPrefix, ushort value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, defaultPrefix);
            partManager.XmlWriteManager.WriteValue(value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion WriteXmlUnsignedShortElement

        #endregion Non-Public

        #endregion Methods
    }
}
