using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Writes integers as East Asian numerals for DBNum number formats.
    /// </summary>
    internal class DBNumHelper
    {
        private static string[] kr1 = new[] { "０", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        private static string[] ch1 = new[] { "○", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        private static string[] tc1 = new[] { "○", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        private static string[] ja1 = new[] { "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

        private static string[] kr2 = new[] { "零", "壹", "貳", "參", "四", "伍", "六", "七", "八", "九" };
        private static string[] ch2 = new[] { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖" };
        private static string[] tc2 = new[] { "零", "壹", "貳", "參", "肆", "伍", "陸", "柒", "捌", "玖" };
        private static string[] ja2 = new[] { "〇", "壱", "弐", "参", "四", "伍", "六", "七", "八", "九" };

        private static string[] wide = new[] { "０", "１", "２", "３", "４", "５", "６", "７", "８", "９" };

        // Constant stack array values
        const string kr1Num = "一十百千万億兆";
        const string ch1Num = "一十百千万亿兆";
        const string tc1Num = "一十百千萬億兆";
        const string ja1Num = "一十百千万億兆";
        const string kr2Num = "壹拾百阡萬億兆";
        const string ch2Num = "壹拾佰仟万亿兆";
        const string tc2Num = "壹拾佰仟萬億兆";
        const string ja2Num = "壱拾百阡萬億兆";

        /// <summary>
        /// Check if the DBNum value is valid.
        /// Valid DBNum values are between 1 and 4.
        /// </summary>
        /// <param name="dbNum"></param>
        /// <returns><code>true</code> if DBNum is valid.</returns>
        internal static bool IsValidDBNum(int dbNum)
        {
            // DBNum is 1-based index; 0 is reserved for normal digits
            return 1 <= dbNum && dbNum <= 4;
        }

        /// <summary>
        /// Check if the localeId is supported.
        /// A locale is supported if the native digit string is available.
        /// </summary>
        /// <param name="lcid"></param>
        /// <returns><code>true</code> value if locale is supported</returns>
        internal static bool IsValidDBNumLocale(int lcid)
        {
            // just need some dbNum to determine support
            // (once you know it's available, check DBNums later)
            return GetNativeDigits(lcid, 1) != null;
        }

        /// <summary>
        /// Get the native digits representing 0-9 in a locale.
        /// </summary>
        /// <param name="lcid">LCID specifying the writing system</param>
        /// <param name="dbNum">A DBNum value between 1 and 4</param>
        /// <returns>An array of 10 strings for each native digit in ascending order from 0..9</returns>
        internal static string[] GetNativeDigits(int lcid, int dbNum)
        {
            // DBNum3 uses full-width Arabic digits, whatever the locale.
            if (dbNum == 3)
                return wide;
            if (dbNum == 1 || dbNum == 2)
            {
                switch (lcid)
                {
                    case 0x0004: // zh-Hans
                    case 0x0804: // zh-CN
                    case 0x1004: // zh-SG
                    case 0x7804: // zh
                        return dbNum == 1 ? ch1 : ch2;
                    case 0x0404: // zh-TW
                    case 0x0C04: // zh-HK
                    case 0x1404: // zh-MO
                    case 0x7C04: // zh-Hant
                        return dbNum == 1 ? tc1 : tc2;
                    case 0x0012: // ko
                    case 0x0412: // ko-KR
                        return dbNum == 1 ? kr1 : kr2;
                    case 0x0011: // ja
                    case 0x0411: // ja-JP
                        return dbNum == 1 ? ja1 : ja2;
                }
            }
            return null;
        }

        /// <summary>
        /// Get the native factor characters available in given locale.
        /// </summary>
        /// <param name="lcid"></param>
        /// <param name="dbNum"></param>
        /// <returns>A string of the factor characters in ascending order. Examples: "一十百千万億兆" "壹拾佰仟万亿兆"</returns>
        internal static string GetNativeFactors(int lcid, int dbNum)
        {
            // DBNum3 shares the DBNum1 factor characters, since every branch picks the 2-set only
            // when dbNum is 2.
            if (1 <= dbNum && dbNum <= 3)
            {
                switch (lcid)
                {
                    case 0x0004: // zh-Hans
                    case 0x0804: // zh-CN
                    case 0x1004: // zh-SG
                    case 0x7804: // zh
                        return dbNum == 2 ? ch2Num : ch1Num;
                    case 0x0404: // zh-TW
                    case 0x0C04: // zh-HK
                    case 0x1404: // zh-MO
                    case 0x7C04: // zh-Hant
                        return dbNum == 2 ? tc2Num : tc1Num;
                    case 0x0012: // ko
                    case 0x0412: // ko-KR
                        return dbNum == 2 ? kr2Num : kr1Num;
                    case 0x0011: // ja
                    case 0x0411: // ja-JP
                        return dbNum == 2 ? ja2Num : ja1Num;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the localised representation of a decimal number.
        /// </summary>
        /// <param name="lcid">A number representation specifier</param>
        /// <param name="dbNum">A DBNum value between 1 and 3</param>
        /// <param name="number">Base 10 number</param>
        /// <param name="requiredNumberOfDigits">Minimum number of digits required</param>
        /// <returns>Transformed equivalent of the integer specified by number using the locale and DBNum markings</returns>
        internal static string TranslateNumber(int lcid, int dbNum, ulong number, int requiredNumberOfDigits = 0)
        {
            string[] nativeDigits = GetNativeDigits(lcid, dbNum);
            string nativeFactors = GetNativeFactors(lcid, dbNum);

            if (nativeFactors == null || nativeDigits == null)
                return null;

            // With these digit sets a leading one is left out before a factor, so 10 is written as
            // the factor alone.
            bool useZeroBasedIndex = (nativeDigits == wide || nativeDigits == ja1);
            // In DBNum2 a 1 before the myriad factors is not written out on its own.
            bool isMyriad = dbNum == 2;

            StringBuilder digits = new StringBuilder();
            int placementNumber = 1;
            int factorIndex = 0;

            // Zero has no factors, so it is written as the single zero digit.
            if (number == 0)
                return nativeDigits[0] ?? "";

            bool inMultiChar = false;
            while (number != 0)
            {
                uint digit = (uint)(number % 10);

                // From the 17th digit on, or from the 13th when further digits remain, the
                // remaining digits are written plainly, with no factors, after one trailing top
                // factor.
                if (placementNumber >= 17 || (placementNumber == 13 && number >= 10000ul))
                    inMultiChar = true;

                if (inMultiChar)
                {
                    if (factorIndex != 6)
                    {
                        factorIndex = 6;
                        digits.Insert(0, nativeFactors[6]);
                    }
                    digits.Insert(0, nativeDigits[(int)digit]);

                }
                else if (digit > 0)
                {
                    if (placementNumber >= 5)
                    {
                        // Places 5 to 8 use factor 4, places 9 to 12 factor 5, and so on; each
                        // factor is inserted once per group of four. For example, place 9 gives
                        // (9-5)/4+4 = 5.
                        int factor = (placementNumber - 5) / 4 + 4;
                        if (factor != factorIndex)
                        {
                            digits.Insert(0, nativeFactors[factor]);
                            factorIndex = factor;
                        }

                        // This is the position inside the group of four, which picks ten, hundred
                        // or thousand; 0 is the units of the group.
                        int subOffset = (placementNumber - 5) % 4;
                        if (subOffset > 0 || (!isMyriad && digit == 1 && useZeroBasedIndex))
                        {
                            digits.Insert(0, nativeFactors[subOffset]);
                        }
                    }
                    else if (placementNumber == 2)
                    {
                        digits.Insert(0, nativeFactors[1]);
                    }
                    else if (placementNumber == 3)
                    {
                        digits.Insert(0, nativeFactors[2]);
                    }
                    else if (placementNumber == 4)
                    {
                        digits.Insert(0, nativeFactors[3]);
                    }

                    // In 0-based locales a '1' is written only in the units place
                    if (placementNumber == 1 || !useZeroBasedIndex || digit > 1)
                        digits.Insert(0, nativeDigits[(int)digit]);
                }

                placementNumber += 1;
                // Subtracting the digit first keeps the division exact; it then moves on to the
                // next decimal place.
                number = (number - digit) / 10;
            }

            // Leading zero digits are added until the requested width is met.
            for (; placementNumber <= requiredNumberOfDigits; placementNumber += 1)
                digits.Insert(0, nativeDigits[0]);

            return digits.ToString();
        }
    }
}
