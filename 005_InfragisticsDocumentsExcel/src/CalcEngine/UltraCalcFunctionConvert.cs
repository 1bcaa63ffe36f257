/*
 * Implements the spreadsheet CONVERT function. Evaluate pops the target unit, the source unit and
 * the number, and UnitInfo.FromString parses each unit string into an unprefixed unit name, a
 * decimal prefix multiplier and a category. If either unit fails to parse, or the two units are in
 * different categories, the result is #N/A. Otherwise the number is scaled by the source prefix
 * and passed to that category's converter, which maps it to one common unit and then out to the
 * target unit. The result is then divided by the target prefix. GetUnitCategory, IsMetricUnit and
 * the converters must list the same unit strings, because IsMetricUnit and the converters throw on
 * any unit they do not list.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	// CONVERT(number, from_unit, to_unit)
    
    internal class UltraCalcFunctionConvert : BuiltInFunctionBase
    {
		/// <summary>
		/// Arguments come off the stack in reverse order, so the target unit is popped first and
		/// the number last. Only the number is checked for an error value; both unit arguments are
		/// read through ToString. Worked example: CONVERT(1,"km","m") parses "km" as "m" with
		/// multiplier 1000, so number becomes 1000, ConvertDistance maps it to inches and back to
		/// 1000 m, and dividing by the target multiplier 1 leaves 1000.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			string toUnit = numberStack.Pop().ToString();
			string fromUnit = numberStack.Pop().ToString();
			ExcelCalcValue value = numberStack.Pop();
			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());
			double number = value.ToDouble();

            // Since excel accepts the string for the units though, we have to pre-process it
            UnitInfo fromUnitInfo = UnitInfo.FromString(fromUnit);
            UnitInfo toUnitInfo = UnitInfo.FromString(toUnit);
            // A null UnitInfo means the string was null or empty, was not a listed unit, had a
            // first character that is not a supported prefix, or put a prefix on a unit that takes
            // none. Each of these gives #N/A instead of an exception.
            if (fromUnitInfo == null || toUnitInfo == null)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

            MeasurementUnitCategory fromCategory = toUnitInfo.MeasurementUnitCategory;
            MeasurementUnitCategory toCategory = fromUnitInfo.MeasurementUnitCategory;

            // Both units must belong to the same known category, so CONVERT(1,"m","sec") gives
            // #N/A. Once this check passes, the two locals hold the same category, so the switch
            // below can branch on either one.
            if (fromCategory == MeasurementUnitCategory.Unknown || toCategory == MeasurementUnitCategory.Unknown || fromCategory != toCategory)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

            // The converters receive only the unprefixed names. Prefixes are applied separately,
            // as plain multipliers, before and after the conversion.
            fromUnit = fromUnitInfo.Unit;
            toUnit = toUnitInfo.Unit;

            // The source prefix is applied first because each converter expects a quantity in the
            // unprefixed unit. For example, 5 "mm" becomes 0.005 before it reaches the distance
            // conversion.
            number = number * fromUnitInfo.PrefixMultiplier;
            double ret;
            switch (fromCategory)
            {
                case MeasurementUnitCategory.WeightAndMass:
                    ret = ConvertWeight(number, fromUnit, toUnit);
                    break;
                case MeasurementUnitCategory.Distance:
                    ret = ConvertDistance(number, fromUnit, toUnit);
                    break;
                case MeasurementUnitCategory.Time:
                    ret = ConvertTime(number, fromUnit, toUnit);
                    break;
                case MeasurementUnitCategory.Pressure:
                    ret = ConvertPressure(number, fromUnit, toUnit);
                    break;
                case MeasurementUnitCategory.Force:
                    ret = ConvertForce(number, fromUnit, toUnit);
                    break;
                case MeasurementUnitCategory.Energy:
                    ret = ConvertEnergy(number, fromUnit, toUnit);
                    break;
                case MeasurementUnitCategory.Power:
                    ret = ConvertPower(number, fromUnit, toUnit);
                    break;
                case MeasurementUnitCategory.Magnetism:
                    ret = ConvertMagnetism(number, fromUnit, toUnit);
                    break;
                case MeasurementUnitCategory.Temperature:
                    ret = ConvertTemperature(number, fromUnit, toUnit);
                    break;
                case MeasurementUnitCategory.LiquidMeasure:
                    ret = ConvertLiquidMeasure(number, fromUnit, toUnit);
                    break;
                // Every category other than Unknown has a case above, and Unknown is already
                // rejected, so this branch returns #N/A only if a category is added without a
                // converter.
                default:
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
            }

            // Dividing by the target prefix expresses the result in prefixed units. For example,
            // 1500 m converted to "km" gives 1500 / 1000 = 1.5.
            ret = ret / toUnitInfo.PrefixMultiplier;
            // Rounding is done once, on the final value, after both prefix adjustments.
            ret = MathUtilities.RoundToExcelDisplayValue(ret);
            return new ExcelCalcValue(ret);
        }

		public override string Name
		{
			get { return "convert"; }
		}
		/// <summary>
		/// MinArgs and MaxArgs are both 3, so all three arguments are required and Evaluate pops
		/// three values without checking argumentCount.
		/// </summary>
		public override int MinArgs
		{
			get { return 3; }
		}
		public override int MaxArgs
		{
			get { return 3; }
		}

		#region private impl methods

        /// <summary>
        /// Converts through a TimeSpan. The source unit is turned into seconds, counting a year as
        /// 365.25 days to match the divisor used for "yr" below. The seconds are stored as whole
        /// seconds plus whole milliseconds, and the target unit is read from the span's Total
        /// properties. Worked example: 1.5 day gives 129600 seconds, a span whose TotalHours is 36.
        /// Fractions finer than a millisecond are lost, so 0.0004 sec becomes 0 ms and converts to
        /// 0.
        /// </summary>
        private static double ConvertTime(double number, string fromUnit, string toUnit)
        {
            // PASS 1: CONVERT TAKEN UNIT TO SECONDS AND CALCULATE TIMESPAN      
            double seconds = 0.0;
            switch (fromUnit)
            {
                case "yr":
                    seconds = number * 365.25 * 24.0 * 60.0 * 60.0;
                    break;
                case "day":
                    seconds = number * 24.0 * 60.0 * 60.0;
                    break;
                case "hr":
                    seconds = number * 60.0 * 60.0;
                    break;
                case "mn":
                    seconds = number * 60.0;
                    break;
                case "sec":
                    seconds = number;
                    break;
                default:
                    // The unit names in both switches must match those GetUnitCategory lists as
                    // Time. Evaluate never reaches this throw while the lists agree.
                    throw new ArgumentException("fromUnit");
            }

            // Rounding to whole seconds makes seconds - iSec fall between -0.5 and 0.5, so the
            // millisecond part can be negative and adds back the fraction with millisecond
            // precision. The whole seconds are held in a long, as an int would overflow for spans
            // beyond about 68 years.
            long iSec = (long)Math.Round(seconds, 0);
            // The cast truncates toward zero. For example, 2.7499 seconds gives iSec 3 and
            // iMilliSec (int)(-250.1) = -250, which makes a span of 2.750 seconds.
            int iMilliSec = (int)((seconds - iSec) * 1000);
            // The tick count is computed in long arithmetic because iMilliSec is promoted to long
            // when it is multiplied by TicksPerMillisecond.
            TimeSpan span = new TimeSpan(iSec * TimeSpan.TicksPerSecond + iMilliSec * TimeSpan.TicksPerMillisecond);

            // PASS 2: CONVERT TIMESPAN TO TAKEN UNIT            
            switch (toUnit)
            {
                case "yr":
                    return span.TotalDays / 365.25;
                case "day":
                    return span.TotalDays;
                case "hr":
                    return span.TotalHours;
                case "mn":
                    return span.TotalMinutes;
                case "sec":
                    return span.TotalSeconds;
                default:
                    throw new ArgumentException("toUnit");
            }
        }

        /// <summary>
        /// Converts through grams: the first switch multiplies by the grams in one source unit, and
        /// the second divides by the grams in one target unit. Each factor therefore appears once
        /// in each switch, and the two copies must stay equal. For example, 1 lbm gives 453.59237
        /// g, and dividing by 28.349523125 gives 16 ozm.
        /// </summary>
        private static double ConvertWeight(double number, string fromUnit, string toUnit)
        {
            // Number of grams in one "u". The same constant multiplies in and divides out, so
            // converting "u" to "u" returns the input.
            const double kPerAMU = 1.66053100460465e-24;

            // PASS 1: CONVERT TAKEN UNIT TO GRAMS          
            double kg = 0.0;
            switch (fromUnit)
            {
                case "sg":
                    kg = number * 14593.9029372064;
                    break;
                case "lbm":
                    kg = number * 453.59237;
                    break;
                case "ozm":
                    kg = number * 28.349523125;
                    break;
                case "g":
                    kg = number;
                    break;
                case "u":
                    kg = number * kPerAMU;
                    break;
                default:
                    throw new ArgumentException("fromUnit");
            }

            // PASS 2: CONVERT GRAMS TO TAKEN UNIT          
            switch (toUnit)
            {
                case "u":
                    return kg / kPerAMU;
                case "g":
                    return kg;
                case "ozm":
                    return kg / 28.349523125;
                case "lbm":
                    return kg / 453.59237;
                case "sg":
                    return kg / 14593.9029372064;
                default:
                    throw new ArgumentException("toUnit");
            }
        }

        /// <summary>
        /// Uses the same two-pass pattern, with inches as the common unit. For example, 3 ft gives
        /// 36 inches, and 36 / 36 is 1 yd. Because string matching is case-sensitive, "pica" and
        /// "Pica" are separate units: by the constants below, one is a sixth of an inch and the
        /// other a seventy-second of an inch.
        /// </summary>
        private static double ConvertDistance(double number, string fromUnit, string toUnit)
        {
            const double InchesPerNauticalMile = 72913.3858267717;
            const double InchesPerAngStrong = 3.93700787401575e-9;
            const double InchesPerPica = 0.166666666666667;
            const double InchesPerPiCa = 0.0138888888888889;
            const double InchesPerMeter = 39.3700787401575;
            const double kInchesPerStatuteMile = 63360.0;

            // PASS 1: CONVERT TAKEN UNIT TO INCHES        
            double inches = 0.0;
            switch (fromUnit)
            {
                // The case order differs between the two switches, but only the name-to-factor
                // pairs matter, and each pair must match its counterpart in the second switch.
                case "Nmi":
                    inches = number * InchesPerNauticalMile;
                    break;
                case "mi":
                    inches = number * kInchesPerStatuteMile;
                    break;
                case "m":
                    inches = number * InchesPerMeter;
                    break;
                case "yd":
                    inches = number * 36.0;
                    break;
                case "ft":
                    inches = number * 12.0;
                    break;
                case "in":
                    inches = number;
                    break;
                case "pica":
                    inches = number * InchesPerPica;
                    break;
                case "Pica":
                    inches = number * InchesPerPiCa;
                    break;
                case "ang":
                    inches = number * InchesPerAngStrong;
                    break;
                default:
                    throw new ArgumentException("fromUnit");
            }

            // PASS 2: CONVERT INCHES TO TAKEN UNIT          
            switch (toUnit)
            {
                case "ang":
                    return inches / InchesPerAngStrong;
                case "pica":
                    return inches / InchesPerPica;
                case "Pica":
                    return inches / InchesPerPiCa;
                case "in":
                    return inches;
                case "ft":
                    return inches / 12.0;
                case "yd":
                    return inches / 36.0;
                case "m":
                    return inches / InchesPerMeter;
                case "mi":
                    return inches / kInchesPerStatuteMile;
                case "Nmi":
                    return inches / InchesPerNauticalMile;
                default:
                    throw new ArgumentException("toUnit");
            }
        }

        /// <summary>
        /// Pressure goes through "mmHg". "p" is an alias of "Pa" and "at" an alias of "atm", and
        /// each alias uses the same factor in both passes. For example, 2 atm gives 1520 mmHg.
        /// </summary>
        private static double ConvertPressure(double number, string fromUnit, string toUnit)
        {
            // PASS 1: CONVERT TAKEN UNIT TO MMHG        
            double mmhg = 0.0;
            switch (fromUnit)
            {
                case "Pa":
                case "p":
                    mmhg = number * 0.0075006168270417;
                    break;
                case "atm":
                case "at":
                    mmhg = number * 760.0;
                    break;
                case "mmHg":
                    mmhg = number;
                    break;
                default:
                    throw new ArgumentException("fromUnit");
            }

            // PASS 2: CONVERT MMHG TO TAKEN UNIT            
            switch (toUnit)
            {
                case "mmHg":
                    return mmhg;
                case "Pa":
                case "p":
                    return mmhg / 0.0075006168270417;
                case "atm":
                case "at":
                    return mmhg / 760.0;
                default:
                    throw new ArgumentException("toUnit");
            }
        }

        /// <summary>
        /// Force goes through "N", and "dy" is an alias of "dyn". For example, 1 N divided by
        /// 0.00001 gives 100000 dyn.
        /// </summary>
        private static double ConvertForce(double number, string fromUnit, string toUnit)
        {
            // PASS 1: CONVERT TAKEN UNIT TO NEWTONS       
            double N = 0.0;
            switch (fromUnit)
            {
                case "lbf":
                    N = number * 4.4482216152605;
                    break;
                case "N":
                    N = number;
                    break;
                case "dyn":
                case "dy":
                    N = number * 0.00001;
                    break;
                default:
                    throw new ArgumentException("fromUnit");
            }

            // PASS 2: CONVERT NEWTONS TO TAKEN UNIT         
            switch (toUnit)
            {
                case "dyn":
                case "dy":
                    return N / 0.00001;
                case "N":
                    return N;
                case "lbf":
                    return N / 4.4482216152605;
                default:
                    throw new ArgumentException("toUnit");
            }
        }

        /// <summary>
        /// Energy goes through "e", whose factor is 1. Case variants such as "BTU"/"btu", "Wh"/"wh"
        /// and "eV"/"ev" share a factor. For example, 1 Wh gives 3.6e10 e, and dividing by 10000000
        /// gives 3600 J.
        /// </summary>
        private static double ConvertEnergy(double number, string fromUnit, string toUnit)
        {
            // PASS 1: CONVERT TAKEN UNIT TO ERGS            
            double erg = 0.0;
            switch (fromUnit)
            {
                case "HPh":
                case "hh":
                    erg = number * 2.68451953769617e+13;
                    break;
                case "Wh":
                case "wh":
                    erg = number * 3.6e10;
                    break;
                case "BTU":
                case "btu":
                    erg = number * 1.05505585262e+10;
                    break;
                case "cal":
                    erg = number * 41868000;
                    break;
                // "c" and "cal" have different factors, 41840000 and 41868000 per unit, so they
                // are distinct units rather than aliases.
                case "c":
                    erg = number * 41840000;
                    break;
                case "J":
                    erg = number * 10000000;
                    break;
                case "flb":
                    erg = number * 13558179.483314;
                    break;
                case "e":
                    erg = number;
                    break;
                case "eV":
                case "ev":
                    erg = number * 1.60219000146921e-12;
                    break;
                default:
                    throw new ArgumentException("fromUnit");
            }

            // PASS 2: CONVERT ERGS TO TAKEN UNIT            
            switch (toUnit)
            {
                case "eV":
                case "ev":
                    return erg / 1.60219000146921e-12;
                case "e":
                    return erg;
                case "flb":
                    return erg / 13558179.483314;
                case "J":
                    return erg / 10000000;
                case "c":
                    return erg / 41840000;
                case "cal":
                    return erg / 41868000;
                case "BTU":
                case "btu":
                    return erg / 1.05505585262e+10;
                case "Wh":
                case "wh":
                    return erg / 3.6e10;
                case "hh":
                case "HPh":
                    return erg / 2.68451953769617e+13;
                default:
                    throw new ArgumentException("toUnit");
            }
        }

        /// <summary>
        /// Power goes through "W"; "h" is an alias of "HP" and "w" of "W". Because FromString first
        /// tries the whole string, a lone "h" is read as this unit and never as a prefix.
        /// </summary>
        private static double ConvertPower(double number, string fromUnit, string toUnit)
        {
            // Number of watts in one "HP". It is used in both passes, so converting "HP" to "HP"
            // returns the input apart from floating-point rounding.
            const double kWattsPerHorsepower = 745.69987158227;

            // PASS 1: CONVERT TAKEN UNIT TO WATTS            
            double watts = 0.0;
            switch (fromUnit)
            {
                case "HP":
                case "h":
                    watts = number * kWattsPerHorsepower;
                    break;
                case "W":
                case "w":
                    watts = number;
                    break;
                default:
                    throw new ArgumentException("fromUnit");
            }

            // PASS 2: CONVERT WATTS TO TAKEN UNIT            
            switch (toUnit)
            {
                case "W":
                case "w":
                    return watts;
                case "HP":
                case "h":
                    return watts / kWattsPerHorsepower;
                default:
                    throw new ArgumentException("toUnit");
            }
        }

        /// <summary>
        /// Magnetism goes through "ga". By the constant below, one "T" is 10000 "ga", so 0.5 T
        /// gives 5000 ga.
        /// </summary>
        private static double ConvertMagnetism(double number, string fromUnit, string toUnit)
        {
            const double kGaussPerWeber = 10000.0;

            // PASS 1: CONVERT TAKEN UNIT TO GAUSS          
            double gauss = 0.0;
            switch (fromUnit)
            {
                case "T":
                    gauss = number * kGaussPerWeber;
                    break;
                case "ga":
                    gauss = number;
                    break;
                default:
                    throw new ArgumentException("fromUnit");
            }
            // PASS 2: CONVERT GAUSS TO TAKEN UNIT          
            switch (toUnit)
            {
                case "ga":
                    return gauss;
                case "T":
                    return gauss / kGaussPerWeber;
                default:
                    throw new ArgumentException("toUnit");
            }
        }

        /// <summary>
        /// Liquid volume goes through "tsp". The US units have whole factors: 768 tsp per "gal" and
        /// 192 per "qt", so 1 gal becomes 4 qt. "l"/"lt" and "uk_pt" have fractional factors, and
        /// "pt" is an alias of "us_pt".
        /// </summary>
        private static double ConvertLiquidMeasure(double number, string fromUnit, string toUnit)
        {
            const double kTeaspoonsPerGallon = 768.0;
            const double kTeaspoonsPerLiter = 202.884136211058;
            const double kTeaspoonsPerQuart = 192.0;
            const double kTeaspoonsPerUkPint = 115.291192848466;
            const double kTeaspoonsPerPint = 96.0;
            const double kTeaspoonsPerCup = 48.0;
            const double kTeaspoonsPerOunce = 6.0;
            const double kTeaspoonsPerTbs = 3.0;

            // PASS 1: CONVERT TAKEN UNIT TO TSP            
            double tsp = 0.0;
            switch (fromUnit)
            {
                case "gal":
                    tsp = number * kTeaspoonsPerGallon;
                    break;
                case "l":
                case "lt":
                    tsp = number * kTeaspoonsPerLiter;
                    break;
                case "qt":
                    tsp = number * kTeaspoonsPerQuart;
                    break;
                case "uk_pt":
                    tsp = number * kTeaspoonsPerUkPint;
                    break;
                case "pt":
                case "us_pt":
                    tsp = number * kTeaspoonsPerPint;
                    break;
                case "cup":
                    tsp = number * kTeaspoonsPerCup;
                    break;
                case "oz":
                    tsp = number * kTeaspoonsPerOunce;
                    break;
                case "tbs":
                    tsp = number * kTeaspoonsPerTbs;
                    break;
                case "tsp":
                    tsp = number;
                    break;
                default:
                    throw new ArgumentException("fromUnit");
            }

            // PASS 2: CONVERT TSP TO TAKEN UNIT            
            switch (toUnit)
            {
                case "tsp":
                    return tsp;
                case "tbs":
                    return tsp / kTeaspoonsPerTbs;
                case "oz":
                    return tsp / kTeaspoonsPerOunce;
                case "cup":
                    return tsp / kTeaspoonsPerCup;
                case "pt":
                case "us_pt":
                    return tsp / kTeaspoonsPerPint;
                case "uk_pt":
                    return tsp / kTeaspoonsPerUkPint;
                case "qt":
                    return tsp / kTeaspoonsPerQuart;
                case "lt":
                case "l":
                    return tsp / kTeaspoonsPerLiter;
                case "gal":
                    return tsp / kTeaspoonsPerGallon;
                default:
                    throw new ArgumentException("toUnit");
            }
        }

        private static double ConvertTemperature(double number, string fromUnit, string toUnit)
        {
            // temperature barfs a bit for 2 reasons:
            // 1) there can be synonyms for celcius/fahrenheit/kelvin and we need to resolve them to the real unit
            // 2) there needs to be an intermediate value for the conversion

            // resolve the from and to strings into real units
            fromUnit = GetTemperatureUnitResolved(fromUnit);
            // Both strings are resolved before the comparison, so "cel" and "C" compare equal
            // below.
            toUnit = GetTemperatureUnitResolved(toUnit);

            // if they're the same thing then everything is already done
            if (string.Compare(fromUnit, toUnit) == 0)
            {
                // The input is returned unchanged. Any source prefix scaling was already applied
                // by Evaluate.
                return number;
            }

            // Conversions from F and from K go through a Celsius value, while conversions from C
            // apply their formula directly. For example, 212 F gives ((212 - 32) / 9) * 5 = 100 C,
            // and 373.15 K gives 100 C and then 212 F.
            double valueInCentigrade;
            switch (fromUnit)
            {
                case "C":
                    switch (toUnit)
                    {
                        case "F":
                            return ((number * 9.0) / 5.0) + 32.0;
                        case "K":
                            return number + 273.15;
                        // A C-to-C conversion has already returned above, so only "F" and "K" can
                        // arrive here.
                        default:
                            throw new ArgumentException("toUnit");
                    }
                case "F":
                    valueInCentigrade = ((number - 32.0) / 9.0) * 5.0;
                    switch (toUnit)
                    {
                        case "C":
                            return valueInCentigrade;
                        case "K":
                            return valueInCentigrade + 273.15;
                        default:
                            throw new ArgumentException("toUnit");
                    }
                case "K":
                    valueInCentigrade = number - 273.15;
                    switch (toUnit)
                    {
                        case "C":
                            return valueInCentigrade;
                        case "F":
                            return ((valueInCentigrade * 9.0) / 5.0) + 32.0;
                        default:
                            throw new ArgumentException("toUnit");
                    }
                default:
                    throw new ArgumentException("fromUnit");
            }
        }

        /// <summary>
        /// Maps each alias to its one-letter form and throws on anything else. Evaluate cannot
        /// trigger the throw, because only strings that GetUnitCategory labels Temperature reach
        /// this method.
        /// </summary>
        private static string GetTemperatureUnitResolved(string unit)
        {
            switch (unit)
            {
                case "C":
                case "cel":
                    return "C";
                case "F":
                case "fah":
                    return "F";
                case "K":
                case "kel":
                    return "K";
                default:
                    throw new ArgumentException("unit");
            }
        }

        #endregion private impl methods

        /// <summary>
        /// Returns true unless the argument comes from a region reference. parameterIndex is not
        /// consulted.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }

        /// <summary>
        /// Unknown marks a string that GetUnitCategory does not list; Evaluate turns it into #N/A.
        /// </summary>
        internal enum MeasurementUnitCategory
        {
            Unknown,
            WeightAndMass,
            Distance,
            Time,
            Pressure,
            Force,
            Energy,
            Power,
            Magnetism,
            Temperature,
            LiquidMeasure
        }

        /// <summary>
        /// Holds the result of parsing one unit argument: the unprefixed unit name, whether it
        /// takes prefixes, the prefix multiplier (1 when there is no prefix) and the category. The
        /// fields are set only by the private constructor, so instances come only from FromString.
        /// </summary>
        internal class UnitInfo
        {
            private string unit;
            private bool isMetric;
            private double prefixMultiplier;
            private MeasurementUnitCategory measurementUnitCategory;

            /// <summary>
            /// Looks up the whole string first, so a string that exactly matches a listed unit is
            /// never split into prefix plus unit; "Pa" is pressure, not prefix "P" plus "a". Only
            /// when that lookup fails is the first character treated as a prefix and the rest
            /// looked up. For example, "msec" gives "sec" with multiplier 0.001. "kft" splits into
            /// "k" and "ft", but "ft" takes no prefix, so the result is null.
            /// </summary>
            public static UnitInfo FromString(string unit)
            {
                string unitString = unit;
                double multiplier = 1;
                MeasurementUnitCategory category = GetUnitCategory(unitString);
                if (category == MeasurementUnitCategory.Unknown)
                {
                    // A null string matches no case in GetUnitCategory, so both null and empty
                    // strings arrive here and return null before Substring is called.
                    if (string.IsNullOrEmpty(unitString))
                        return null;

                    // perhaps it is a unit with a prefix... so split the unit
                    unitString = unitString.Substring(1);
                    // For a one-character string the remainder is empty, matches nothing, and
                    // causes a null return.
                    category = GetUnitCategory(unitString);
                    if (category == MeasurementUnitCategory.Unknown)
                    {
                        // sigh.. it's just a unit we don't understand
                        return null;
                    }

                    // it's a supported unit with a prefix, but is the prefix Excel supports
                    bool foundPrefix = TryGetPrefixMultiplier(unit.Substring(0, 1), out multiplier);
                    // If the first character is not in TryGetPrefixMultiplier's list, as with "x"
                    // in "xm", the whole unit is rejected.
                    if (!foundPrefix)
                        return null;
                }

                // determine if the units support prefixes and if not, make sure the prefix we have is 1
                bool metric = IsMetricUnit(unitString);
                // A prefix is accepted only on a unit that IsMetricUnit marks true. With no prefix
                // the multiplier stays 1, so any listed unit passes.
                if (!metric && multiplier != 1)
                {
                    // the prefix we were given isn't valid for the unit given... so we can't do anything here
                    return null;
                }

                return new UnitInfo(unitString, metric, multiplier, category);
            }

            private UnitInfo(string unit, bool isMetric, double prefixMultiplier, MeasurementUnitCategory measurementUnitCategory)
            {
                this.unit = unit;
                this.isMetric = isMetric;
                this.prefixMultiplier = prefixMultiplier;
                this.measurementUnitCategory = measurementUnitCategory;
            }

            public string Unit
            {
                get
                {
                    return this.unit;
                }
            }

            public bool IsMetric
            {
                get
                {
                    return this.isMetric;
                }
            }

            public double PrefixMultiplier
            {
                get
                {
                    return this.prefixMultiplier;
                }
            }

            public MeasurementUnitCategory MeasurementUnitCategory
            {
                get
                {
                    return this.measurementUnitCategory;
                }
            }

            /// <summary>
            /// Performs an exact, case-sensitive lookup of an unprefixed unit name, with one switch
            /// per category. A string that is in no list, including null, gives Unknown. No name
            /// appears in more than one list, so the order of the switches does not change the
            /// result.
            /// </summary>
            private static MeasurementUnitCategory GetUnitCategory(string unit)
            {
                // weight
                switch (unit)
                {
                    case "sg":
                    case "lbm":
                    case "ozm":
                    case "g":
                    case "u":
                        return MeasurementUnitCategory.WeightAndMass;
                }

                // distance
                switch (unit)
                {
                    case "mi":
                    case "in":
                    case "ft":
                    case "yd":
                    case "Nmi":
                    case "ang":
                    case "pica":
                    case "Pica":
                    case "m":
                        return MeasurementUnitCategory.Distance;
                }

                // time
                switch (unit)
                {
                    case "mn":
                    case "yr":
                    case "hr":
                    case "day":
                    case "sec":
                        return MeasurementUnitCategory.Time;
                }

                // pressure
                switch (unit)
                {
                    case "Pa":
                    case "p":
                    case "at":
                    case "atm":
                    case "mmHg":
                        return MeasurementUnitCategory.Pressure;
                }

                // force
                switch (unit)
                {
                    case "dyn":
                    case "dy":
                    case "N":
                    case "lbf":
                        return MeasurementUnitCategory.Force;
                }

                // energy
                switch (unit)
                {
                    case "ev":
                    case "eV":
                    case "wh":
                    case "Wh":
                    case "c":
                    case "cal":
                    case "J":
                    case "e":
                    case "flb":
                    case "btu":
                    case "BTU":
                    case "HPh":
                    case "hh":
                        return MeasurementUnitCategory.Energy;
                }

                // power
                switch (unit)
                {
                    case "HP":
                    case "h":
                    case "W":
                    case "w":
                        return MeasurementUnitCategory.Power;
                }

                // magnetism
                switch (unit)
                {
                    case "T":
                    case "ga":
                        return MeasurementUnitCategory.Magnetism;
                }

                // temperature
                switch (unit)
                {
                    case "C":
                    case "cel":
                    case "F":
                    case "fah":
                    case "K":
                    case "kel":
                        return MeasurementUnitCategory.Temperature;
                }

                // liquid measure
                switch (unit)
                {
                    case "cup":
                    case "lt":
                    case "l":
                    case "tbs":
                    case "uk_pt":
                    case "qt":
                    case "gal":
                    case "oz":
                    case "pt":
                    case "tsp":
                    case "us_pt":
                        return MeasurementUnitCategory.LiquidMeasure;
                }

                // unit not handled
                return MeasurementUnitCategory.Unknown;
            }

            /// <summary>
            /// Maps a single-character prefix to a power of ten, from "E" at 1E+18 down to "a" at
            /// 1E-18. Matching is case-sensitive, so "m" is 1E-3 while "M" is 1E+6. For an unlisted
            /// character, the out value is set to 1 and the method returns false.
            /// </summary>
            private static bool TryGetPrefixMultiplier(string prefix, out double multiplier)
            {
                switch (prefix)
                {
                    case "E": multiplier = 1E+18; return true;
                    case "P": multiplier = 1E+15; return true;
                    case "T": multiplier = 1E+12; return true;
                    case "G": multiplier = 1E+9; return true;
                    case "M": multiplier = 1E+6; return true;
                    case "k": multiplier = 1E+3; return true;
                    case "h": multiplier = 1E+2; return true;
                    case "e": multiplier = 1E+1; return true;
                    case "d": multiplier = 1E-1; return true;
                    case "c": multiplier = 1E-2; return true;
                    case "m": multiplier = 1E-3; return true;
                    case "u": multiplier = 1E-6; return true;
                    case "n": multiplier = 1E-9; return true;
                    case "p": multiplier = 1E-12; return true;
                    case "f": multiplier = 1E-15; return true;
                    case "a": multiplier = 1E-18; return true;
                }
                multiplier = 1;
                return false;
            }

            /// <summary>
            /// Tells whether a prefix may be put on an unprefixed unit name. Every name that
            /// GetUnitCategory lists appears here, so the default branch throws only if the two
            /// lists drift apart.
            /// </summary>
            private static bool IsMetricUnit(string baseUnit)
            {
                switch (baseUnit)
                {
                    case "g":
                    case "u":
                        return true;
                    case "sg":
                    case "lbm":
                    case "ozm":
                        return false;

                    case "ang":
                    case "m":
                        return true;
                    case "mi":
                    case "in":
                    case "ft":
                    case "yd":
                    case "Nmi":
                    case "pica":
                    case "Pica":
                        return false;

                    case "sec":
                        return true;
                    case "mn":
                    case "yr":
                    case "hr":
                    case "day":
                        return false;

                    case "Pa":
                    case "at":
                    case "atm":
                    case "mmHg":
                    case "p":
                        return true;

                    case "dy":
                    case "dyn":
                    case "N":
                        return true;
                    case "lbf":
                        return false;

                    case "eV":
                    case "ev":
                    case "Wh":
                    case "wh":
                    case "cal":
                    case "J":
                    case "c":
                    case "e":
                        return true;
                    case "hh":
                    case "HPh":
                    case "flb":
                    case "BTU":
                    case "btu":
                        return false;

                    case "HP":
                    case "h":
                        return false;
                    case "W":
                    case "w":
                        return true;

                    case "ga":
                    case "T":
                        return true;

                    case "cel":
                    case "fah":
                    case "C":
                    case "F":
                        return false;
                    case "kel":
                    case "K":
                        return true;

                    case "oz":
                    case "pt":
                    case "qt":
                    case "gal":
                    case "tsp":
                    case "cup":
                    case "tbs":
                    case "us_pt":
                    case "uk_pt":
                        return false;
                    case "lt":
                    case "l":
                        return true;
                    default:
                        throw new ArgumentException("baseUnit must be a unit with no metric prefix", "baseUnit");
                }
            }
        }
    }
}
