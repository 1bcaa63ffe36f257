/*
 * Turns a double into display text. Values can be scaled to thousands, millions, billions or
 * trillions with a suffix letter, negatives can be shown with a minus or in parentheses, and
 * results can be marked as percent, currency or a duration. FormatValue drives the path: it asks
 * AutoDetectMKSuffixForValue for a suffix, which resolves Auto through AutoDetectMKFormatting and
 * localizes through the registered localizer, then divides with MkValue and decorates the native
 * formatter's text. Two pieces of static state are shared by all callers: the localizer set by
 * RegisterMKFormattingLocalizer, and the hour and minute labels set by RegisterValidTimeStrings,
 * which ResolveDisplayStringForDuration caches on first use.
 */
using System;

namespace Infragistics
{
   /// <summary>
   /// Holds one set of number formatting choices. The constructor defaults to no scaling, a minus
   /// sign for negatives, a plain number with zero fraction digits, grouping separators on, an
   /// empty currency symbol and no locale.
   /// </summary>
   public class CPFormattingSpecs
   {
		public CPFormattingSpecs()
		{
			MKFormattingType = CPMKFormattingType.None;
            NegativeFormatting = FormatSettingsNegativeNumberMode.Minus;
            ValueFormatType = FormatSettingsNumberType.Number;
            FractionDigits = 0;
            CurrencySymbol = "";
            ShowGroupingSeparator = true;
            Locale = null;
         }
		public CPMKFormattingType MKFormattingType {get;set;}
        public FormatSettingsNegativeNumberMode NegativeFormatting {get;set;}
        public FormatSettingsNumberType ValueFormatType {get;set;}
        public int FractionDigits {get;set;}
        public bool ShowGroupingSeparator {get;set;}
        public string CurrencySymbol {get;set;}
        public string Locale {get; set; }
    }
    
    public class CPMKFormattingUtils
    {
        /// <summary>
        /// Picks the largest scale whose threshold the magnitude reaches; each bound is inclusive
        /// and the sign is ignored. So 1000 and -1000 give K, 999.99 gives None, and 2500000 gives
        /// M.
        /// </summary>
        public static CPMKFormattingType AutoDetectMKFormatting(double value)
        {
            double absValue = Math.Abs(value);
            if (absValue >= 1000000000000)
            {
                return CPMKFormattingType.T;
            }
            else if (absValue >= 1000000000)
            {
                return CPMKFormattingType.B;
            }
            else if (absValue >= 1000000)
            {
                return CPMKFormattingType.M;
            }
            else if (absValue >= 1000)
            {
                return CPMKFormattingType.K;
            }
            return CPMKFormattingType.None;
        }

        /// <summary>
        /// Returns null when no suffix applies, so callers treat null as leaving the value
        /// unscaled. An explicit T, B, M or K is used as given, even when the value is small.
        /// </summary>
        public static string AutoDetectMKSuffixForValue(double value, CPMKFormattingType mKFormattingTypeOriginal, string locale)
        {
            CPMKFormattingType mKFormattingType = (mKFormattingTypeOriginal == CPMKFormattingType.Auto) ? AutoDetectMKFormatting(value) : mKFormattingTypeOriginal;
            if (mKFormattingType == CPMKFormattingType.None || mKFormattingType == CPMKFormattingType.Auto)
            {
                return null;
            }

            return LocalizeCPMKFormattingType(mKFormattingType, locale);
        }
        
        /// <summary>
        /// Maps the scale to a key. Only when both a locale and a localizer are present does it ask
        /// the localizer for the key with the CPMKFormattingType_ prefix, for example
        /// CPMKFormattingType_M; otherwise the bare key such as M is returned. Enum values outside
        /// the listed cases give null.
        /// </summary>
        public static string LocalizeCPMKFormattingType(CPMKFormattingType formattingType, string locale)
        {
            string RM_KEY = null;
            switch (formattingType)
            {
                case CPMKFormattingType.T:
                    RM_KEY = "T";
                    break;
                case CPMKFormattingType.B:
                    RM_KEY = "B";
                    break;
                case CPMKFormattingType.M:
                    RM_KEY = "M";
                    break;
                case CPMKFormattingType.K:
                    RM_KEY = "K";
                    break;
                case CPMKFormattingType.Auto:
                    RM_KEY = "Auto";
                    break;
                case CPMKFormattingType.None:
                    RM_KEY = "None";
                    break;
                default:
                    return null;
            }

            string result = RM_KEY;
            if (locale != null && _localizerToLocale != null)
            {
                result = _localizerToLocale("CPMKFormattingType_" + RM_KEY, locale);
            }
            return result;
        }

        /// <summary>
        /// Divides by the power of ten that matches the scale, re-detecting the scale when Auto is
        /// given: 2500000 with Auto becomes M and returns 2.5. None, or any other value, returns
        /// the input unchanged.
        /// </summary>
        public static double MkValue(double value, CPMKFormattingType mKFormattingTypeOriginal)
        {
            CPMKFormattingType mKFormattingType = (mKFormattingTypeOriginal == CPMKFormattingType.Auto) ? AutoDetectMKFormatting(value) : mKFormattingTypeOriginal;
            if (mKFormattingType == CPMKFormattingType.T)
            {
                return value / Math.Pow(10, 12);
            }
            else if (mKFormattingType == CPMKFormattingType.B)
            {
                return value / Math.Pow(10, 9);
            }
            else if (mKFormattingType == CPMKFormattingType.M)
            {
                return value / Math.Pow(10, 6);
            }
            else if (mKFormattingType == CPMKFormattingType.K)
            {
                return value / Math.Pow(10, 3);
            }
            return value;
        }

        public static string FormatValue(double value, CPMKFormattingType mKFormattingType, FormatSettingsNegativeNumberMode negativeFormatting, 
            FormatSettingsPositiveNumberMode positiveFormatting, FormatSettingsNumberType valueFormatType, int fractionDigits, bool showGroupingSeparator, 
            string currencySymbol, string locale)
		{
			return FormatValue(value, mKFormattingType, negativeFormatting, positiveFormatting, valueFormatType, fractionDigits, showGroupingSeparator, currencySymbol, true, locale);
		}
        
        /// <summary>
        /// The order of steps matters. The sign is captured from the original value before scaling,
        /// the suffix is attached before parentheses are added, and the percent sign or currency
        /// symbol goes on last, outside the parentheses and the plus sign. Tracing -1500000 with
        /// Auto and Parens: isNegative is true, the suffix is M, the value becomes -1.5 and then
        /// 1.5, and the formatted text gets M appended and parentheses wrapped around it.
        /// </summary>
        public static string FormatValue(double value, CPMKFormattingType mKFormattingType, FormatSettingsNegativeNumberMode negativeFormatting, 
            FormatSettingsPositiveNumberMode positiveFormatting, FormatSettingsNumberType valueFormatType, int fractionDigits, bool showGroupingSeparator, 
            string currencySymbol, bool currencySymbolLeft, string locale)
        {
            // Durations bypass every other setting: the value is truncated to whole seconds and
            // rendered in the non-running style with zero allowed.
            if (valueFormatType == FormatSettingsNumberType.Seconds)
            {
                return ResolveDisplayStringForDuration((long)value, false, true);    
            }

            bool isNegative = value < 0;

            string mKString = AutoDetectMKSuffixForValue(value, mKFormattingType, locale);
            if (mKString != null)
            {
                value = MkValue(value, mKFormattingType);
            }
            
            // With Parens the magnitude is formatted, so the sign is expressed only by the
            // parentheses. In other modes the value keeps its sign when formatted.
            if (negativeFormatting == FormatSettingsNegativeNumberMode.Parens && isNegative)
            {
                value = Math.Abs(value);
            }

            // Percent input is a fraction: 0.25 is formatted as 25 and later gets a trailing
            // percent sign.
            if (valueFormatType == FormatSettingsNumberType.Percent)
            {
                value = value * 100;
            }

            string resultString = NativeStringUtility.ConvertNumberToStringWithFormatEx(value, fractionDigits, showGroupingSeparator);
            
            // A NaN result is returned bare, without suffix, sign or symbol.
            if (resultString.Equals("NaN"))
            {
                return resultString;
            }

            if (mKString != null)
            {
                resultString = resultString + mKString;
            }

            if (negativeFormatting == FormatSettingsNegativeNumberMode.Parens && isNegative)
            {
                resultString = "(" + resultString;
                resultString = resultString + ")";
            }
            
            // Zero counts as non-negative, so Plus mode renders it with a leading plus.
            if ((positiveFormatting == FormatSettingsPositiveNumberMode.Plus) && !isNegative)
            {
                resultString = "+" + resultString;
            }

            if (valueFormatType == FormatSettingsNumberType.Percent)
            {
                resultString = resultString + "%";
            }
            else if (valueFormatType == FormatSettingsNumberType.Currency && currencySymbol != null)
            {
                // currencySymbolLeft chooses between prefix and suffix, and the overload without
                // that flag passes true. A null symbol skips this branch and leaves the plain
                // number.
                if (currencySymbolLeft)
                {
                    resultString = currencySymbol + resultString;
                }
                else
                {
                    resultString = resultString + currencySymbol;
                }
            }

            return resultString;
        }

        /// <summary>
        /// Comma-separated label lists set by RegisterValidTimeStrings; only the first entry of
        /// each is read.
        /// </summary>
        private static string _validHourValuesString = null;
        private static string _validMinuteValuesString = null;
        /// <summary>
        /// Cached hour and minute labels. Once _hrVal is set, later registrations no longer change
        /// the output, so RegisterValidTimeStrings must run before the first duration is formatted.
        /// </summary>
        private static string _hrVal = null;
        private static string _minVal = null;
        public static void RegisterValidTimeStrings(string validHours, string validMinutes)
        {
            _validHourValuesString = validHours;
            _validMinuteValuesString = validMinutes;
        }

        /// <summary>
        /// Optional callback that takes a resource key and a locale and returns the localized text.
        /// While it is unset, suffixes stay as their bare keys.
        /// </summary>
        private static Func<string, string, string> _localizerToLocale { get; set; }
        public static void RegisterMKFormattingLocalizer(Func<string, string, string> localizerToLocale)
        {
            _localizerToLocale = localizerToLocale;
        }
        
        /// <summary>
        /// Splits whole seconds into hours, minutes and seconds. For 3725, minutes is 62 and hours
        /// is 1; seconds becomes 3725 minus 3600, which is 125; then minutes drops to 2 and seconds
        /// to 5. Running mode pads each part to two digits, giving 01:02:05. Otherwise the result
        /// is 1h 2m with the default labels, and seconds are dropped.
        /// </summary>
        public static string ResolveDisplayStringForDuration(long duration, bool isRunning, bool allowZero)
		{
			string str = null;
			// extract hours and minutes, and leave the remaining seconds in seconds.

			long minutes = (long) Math.Floor((double) duration / 60.0);
			long hours = (long) Math.Floor((double) minutes / 60.0);

			long seconds = duration - hours * 3600;
			minutes -= (hours * 60);
			seconds -= minutes * 60;

			if ( _hrVal == null)
			{
				// Falls back to h and m when nothing was registered or the split yields no
				// entries.
				string[] hrValues = _validHourValuesString == null ? null : NativeStringUtility.Split(_validHourValuesString, ",");
                if (hrValues != null && hrValues.Length > 0)
                {
                    _hrVal = hrValues[0];
                }
                else
                {
                    _hrVal = "h";
                }

				string[] minValues = _validMinuteValuesString == null ? null : NativeStringUtility.Split(_validMinuteValuesString, ",");
                if (minValues != null && minValues.Length > 0)
                {
                    _minVal = minValues[0];
                }
                else
                {
                    _minVal = "m";
                }
			}
        
			if ( isRunning )
			{
				// same as: string.Format("{0}:{1}:{2}", hours < 10 ? "0" + hours : "" + hours, minutes < 10 ? "0" + minutes : "" + minutes, seconds < 10 ? "0" + seconds : "" + seconds);
				if ( hours <= 9 )
				{
					str = "0" + hours.ToString();
				}
				else
				{
					str = hours.ToString();
				}

				str = str + ":";

				if ( minutes <= 9 )
				{
					str = str + "0" + minutes.ToString();
				}
				else
				{
					str = str + minutes.ToString();
				}

				str = str + ":";

				if ( seconds <= 9 )
				{
					str = str + "0" + seconds.ToString();
				}
				else
				{
					str = str + seconds.ToString();
				}
			}
			else if  ( duration > 0 ) 
			{
				// Only nonzero parts are shown, joined by one space: 7200 gives 2h and 300 gives
				// 5m.
				if ( hours > 0 || minutes > 0 )
				{
					str = "";
					if ( hours > 0 )
					{
						str = str + hours.ToString() + _hrVal;
					}
					if ( minutes > 0)
					{
						if ( hours > 0)
						{
							str = str + " ";
						}
						str = str + minutes.ToString() + _minVal;
					}
				}
				else
				{
					// Positive durations under a minute, such as 45, show as less than one minute
					// rather than as seconds.
					str = "< 1" + _minVal;
				}
			}

			// With allowZero, a null or empty result, as for a zero duration outside running mode,
			// becomes 0. Without allowZero the caller gets null.
			if ( allowZero && CPStringUtility.IsNullOrEmpty(str))
			{
				str = "0";
			}

			return str;
		}

    }
}
