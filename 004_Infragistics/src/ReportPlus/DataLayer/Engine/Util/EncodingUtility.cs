/*
 * Lists the text-encoding names offered as choices and reports how many byte-order-mark bytes the
 * Unicode variants use. Each name string serves as both the value and the label of its
 * ValueDescriptor. GetBOMBytesLength compares against the same strings, so editing a constant's
 * text changes the offered value and the BOM lookup together.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine.Util
{
    public class EncodingUtility
    {
        /// <summary>
        /// These are const, so the strings are compiled into any code that uses them.
        /// GetBOMBytesLength compares the string values, not the member names.
        /// </summary>
        public const string ASCII = "ASCII";
        public const string JapaneseEUC = "Japanese EUC";
        public const string UTF8 = "UTF-8";
        public const string ISOLatin1 = "ISO Latin 1";
        public const string ISOLatin2 = "ISO Latin 2";
        public const string UTF16 = "UTF-16";
        public const string CP1251 = "CP-1251";
        public const string CP1252 = "CP-1252";
        public const string CP1253 = "CP-1253";
        public const string CP1254 = "CP-1254";
        public const string CP1250 = "CP-1250";
        public const string ISO2022JP = "ISO 2022 Japanese";
        public const string MacOSRoman = "Mac OS Roman";
        public const string UTF16LE = "UTF-16 LE";
        public const string UTF16BE = "UTF-16 BE";
        public const string UTF32LE = "UTF-32 LE";
        public const string UTF32BE = "UTF-32 BE";

        /// <summary>
        /// Returns a new list on every call, so callers can change it without affecting other
        /// callers. The order of the list differs from the order of the declarations above.
        /// </summary>
        public static List<ValueDescriptor> GetValueDescriptorsEncodingTypes()
        {
            return new List<ValueDescriptor>() {
                new ValueDescriptor(ASCII, ASCII),
                new ValueDescriptor(ISOLatin1, ISOLatin1),
                new ValueDescriptor(ISOLatin2, ISOLatin2),
                new ValueDescriptor(UTF8, UTF8),
                new ValueDescriptor(UTF16, UTF16),
                new ValueDescriptor(UTF16LE, UTF16LE),
                new ValueDescriptor(UTF16BE, UTF16BE),
                new ValueDescriptor(UTF32LE, UTF32LE),
                new ValueDescriptor(UTF32BE, UTF32BE),
                new ValueDescriptor(MacOSRoman, MacOSRoman),
                new ValueDescriptor(CP1250, CP1250),
                new ValueDescriptor(CP1251, CP1251),
                new ValueDescriptor(CP1252, CP1252),
                new ValueDescriptor(CP1253, CP1253),
                new ValueDescriptor(CP1254, CP1254),
                new ValueDescriptor(JapaneseEUC, JapaneseEUC),
                new ValueDescriptor(ISO2022JP, ISO2022JP)
            };
        }

        /// <summary>
        /// The match is an exact, case-sensitive string.Equals against the constants. For example,
        /// "UTF-8" gives 3, "utf-8" gives 0 and null gives 0.
        /// </summary>
        public static int GetBOMBytesLength(String encoding)
        {
            if (UTF16LE.Equals(encoding) || UTF16BE.Equals(encoding))
            {
                // Both UTF-16 variants with an explicit byte order count a two-byte mark.
                return 2;
            }
            else if (UTF32LE.Equals(encoding) || UTF32BE.Equals(encoding))
            {
                // Both UTF-32 variants with an explicit byte order count a four-byte mark.
                return 4;
            } else if (UTF8.Equals(encoding))
            {
                return 3;
            }
            // Every other name falls through to here, including plain "UTF-16", ASCII, the code
            // pages and the Japanese encodings.
            return 0;
        }
    }
}
