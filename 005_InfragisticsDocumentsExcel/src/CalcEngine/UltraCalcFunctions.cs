/*
 * Implements a set of built-in spreadsheet functions as subclasses of BuiltInFunctionBase: text
 * replacement, depreciation, interest rate, date and time construction and extraction, median,
 * variance, standard deviation and value-type inspection. Each Evaluate pops its arguments from
 * the ExcelCalcNumberStack with the last argument on top, so pops run from the last argument back
 * to the first. An optional trailing argument is popped only when argumentCount shows it was
 * supplied. Failures are returned as an ExcelCalcValue wrapping an ExcelCalcErrorValue instead of
 * being thrown. The interest-rate function reuses the 30/360 day counter of the DAYS360 class, and
 * the standard deviation class derives from the variance class.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#region Generated

	#region UltraCalcFunctionReplace Class

	/// <summary>
	/// Replaces a run of characters in the first argument's text with the fourth argument's text,
	/// starting at a 1-based position and spanning a given count.
	/// </summary>
	internal class UltraCalcFunctionReplace : BuiltInFunctionBase
	{
		/// <summary>
		/// The four values are popped fourth to first, because the first argument is deepest on the
		/// stack.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue param4 = numberStack.Pop();
			ExcelCalcValue param3 = numberStack.Pop();
			ExcelCalcValue param2 = numberStack.Pop();
			ExcelCalcValue param1 = numberStack.Pop();

			// Errors are checked in argument order, so when several arguments are errors, the
			// first argument's error is the one returned.
			if ( param1.IsError )
				return param1;
			if ( param2.IsError )
				return param2;
			if ( param3.IsError )
				return param3;
			if ( param4.IsError )
				return param4;

			// The variable names do not follow argument positions: param1Str holds the inserted
			// text from the fourth argument, and param4Str holds the source text from the first
			// argument.
			string param1Str = param4.ToString();
			int param3Int = param3.ToInt32();
			// The 1-based start becomes a 0-based index. For example, REPLACE("abcdef", 2, 3,
			// "XY") gives index 1 and count 3, which produces "a" + "XY" + "ef" = "aXYef".
			int param2Int = param2.ToInt32() - 1;
			string param4Str = param1.ToString();

			// An index equal to the source length is accepted and appends the new text at the end.
			// A start of 0 or less, or beyond length + 1, gives a Value error.
			if ( param2Int < 0 || param2Int > param4Str.Length )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

			if ( param3Int < 0 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

			// Clamping keeps the second Substring inside the string. With source "abc", start 3
			// and count 10, the index is 2 and the count shrinks to 1, giving "ab" followed by the
			// new text.
			if ( param3Int > param4Str.Length - param2Int )
				param3Int = param4Str.Length - param2Int;

			string result = param4Str.Substring( 0, param2Int ) + param1Str + param4Str.Substring( param2Int + param3Int );

			return new ExcelCalcValue( result );
		}

		public override string Name { get { return "replace"; } }
		public override int MinArgs { get { return 4; } }
		public override int MaxArgs { get { return 4; } }

		/// <summary>
		/// Every parameter of this function accepts an intermediate result array, whatever its
		/// source.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionReplace Class

	#region UltraCalcFunctionSYD Class

	/// <summary>
	/// Computes sum-of-years'-digits depreciation for one period from cost, salvage, life and
	/// period.
	/// </summary>
	internal class UltraCalcFunctionSYD : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Period is the last argument, so it is popped first. Both period and life are
			// converted to integers and must be positive, otherwise the result is a Num error.
			int period = numberStack.Pop().ToInt32();
			if ( period <= 0 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			int life = numberStack.Pop().ToInt32();
			if ( life <= 0 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			double salvage;
			double cost;

			if ( !numberStack.Pop().ToDouble( out salvage ) || !numberStack.Pop().ToDouble( out cost ) )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			// Example: cost 1000, salvage 100, life 4 and period 1 give 900 * 4 * 2 / (4 * 5) =
			// 360, while period 4 gives 900 * 1 * 2 / 20 = 90. The double on the left keeps the
			// division from truncating.
			return new ExcelCalcValue( ( cost - salvage ) * ( life - period + 1 ) * 2 / ( life * ( life + 1 ) ) );
		}

		public override string Name { get { return "syd"; } }
		public override int MinArgs { get { return 4; } }
		public override int MaxArgs { get { return 4; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionSYD Class

	#region UltraCalcFunctionSLN Class

	/// <summary>
	/// Computes straight-line depreciation as (cost - salvage) / life, so cost 1000, salvage 100
	/// and life 3 give 300.
	/// </summary>
	internal class UltraCalcFunctionSLN : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Only a life of exactly zero is rejected, and it gets a Div error rather than Num.
			int life = numberStack.Pop().ToInt32();
			if ( life == 0 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Div ) );

			double salvage;
			double cost;
			if ( !numberStack.Pop().ToDouble( out salvage ) || !numberStack.Pop().ToDouble( out cost ) )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			return new ExcelCalcValue( ( cost - salvage ) / life );
		}

		public override string Name { get { return "sln"; } }
		public override int MinArgs { get { return 3; } }
		public override int MaxArgs { get { return 3; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionSLN Class

	#region UltraCalcFunctionDB Class

	/// <summary>
	/// Computes fixed-declining-balance depreciation for one period, with an optional fifth
	/// argument giving the number of months in the first year.
	/// </summary>
	internal class UltraCalcFunctionDB : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// A full 12-month first year is assumed unless the fifth argument is present. That
			// argument is on top of the stack when given, so it must be popped before the period.
			int month = 12;

			if ( argumentCount > 4 )
				month = numberStack.Pop().ToInt32();

			int period = numberStack.Pop().ToInt32();
			if ( period <= 0 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			double life;
			if ( !numberStack.Pop().ToDouble( out life ) || life <= 0 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			double salvage;
			double cost;
			if ( !numberStack.Pop().ToDouble( out salvage ) || !numberStack.Pop().ToDouble( out cost ) )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			// The rate is rounded to three decimals before use. For example, cost 1000, salvage
			// 100 and life 5 give 1 - 0.1^(0.2) = 1 - 0.630957 = 0.369043, which rounds to 0.369.
			double dbrate = Math.Round( 1 - Math.Pow( salvage / cost, 1 / life ), 3 );

			// Periods may run from 1 to life + 1. The extra period life + 1 exists only to finish
			// a partial first year, so it is rejected when month is 12.
			if ( period > life + 1 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			if ( period == life + 1 && month == 12 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			double dbDepreciation = 0;
			double totalDepreciation = 0;
			double remainingcost = cost;
			// Each period's charge depends on the book value left by the earlier ones, so the loop
			// walks every period up to the requested one and returns only the last charge. With
			// rate 0.369, cost 1000 and month 12, period 1 is 369 and period 2 is 631 * 0.369 =
			// 232.839.
			for ( int i = 1; i <= period; i++ )
			{
				// The first period is prorated by month / 12, so month 7 charges 7/12 of a full
				// year. Period life + 1 takes the remaining (12 - month) / 12 of a year.
				if ( i == 1 )
					dbDepreciation = remainingcost * dbrate * ( month / 12d );
				else if ( i == life + 1 && month < 12 )
					dbDepreciation = remainingcost * dbrate * ( ( 12d - month ) / 12d );
				else
					dbDepreciation = remainingcost * dbrate;

				totalDepreciation += dbDepreciation;
				remainingcost -= dbDepreciation;
			}

			return new ExcelCalcValue( dbDepreciation );
		}

		public override string Name { get { return "db"; } }
		public override int MinArgs { get { return 4; } }
		public override int MaxArgs { get { return 5; } }
	}

	#endregion //UltraCalcFunctionDB Class

	#region UltraCalcFunctionDDB Class

	/// <summary>
	/// Computes declining-balance depreciation for one period with a configurable factor, which
	/// defaults to 2.
	/// </summary>
	internal class UltraCalcFunctionDDB : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// By default if the factor parameter of the DDB function is not supplied by the user, we'll 
			// use 2.0 - the default value per Excel and the function specification from Microsoft
			ExcelCalcValue factor = argumentCount > 4 ? numberStack.Pop() : new ExcelCalcValue( 2.0 );
			// After the optional factor, the values are popped as period, life, salvage, then
			// cost.
			ExcelCalcValue period = numberStack.Pop();
			ExcelCalcValue life = numberStack.Pop();
			ExcelCalcValue salvage = numberStack.Pop();
			ExcelCalcValue cost = numberStack.Pop();

			// A missing (null) argument gives a Num error, while an argument that cannot become a
			// number gives a Value error below.
			if ( factor.IsNull || period.IsNull || life.IsNull || salvage.IsNull || cost.IsNull )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			double dFactor, dPeriod, dLife, dSalvage, dCost;
			if ( !factor.ToDouble( out dFactor ) || !period.ToDouble( out dPeriod ) || !life.ToDouble( out dLife ) ||
				!salvage.ToDouble( out dSalvage ) || !cost.ToDouble( out dCost ) )
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );
			}

			// use https://support.office.com/en-us/article/DDB-function-519a7a37-9b07-468b-9bac-3f0b8e792bdb 
			// as a reference
			double epsilon = ( dCost * Math.Pow( 1.0 - ( dFactor / dLife ), dPeriod - 1.0 ) );
			// epsilon is the book value at the start of the period, cost * (1 -
			// factor/life)^(period - 1), and the charge is epsilon * factor / life. With cost
			// 2400, life 10 and factor 2, period 1 gives 480 and period 2 gives 1920 * 0.2 = 384.
			double depreciation = epsilon - ( epsilon * ( 1.0 - ( dFactor / dLife ) ) );

			// match Excel's behavior for when the salvage value is less than the total amount of depreciation
			// By adjusting the depreciation to subtract the salvage value we make the future 
			// book value
			if ( dSalvage > ( epsilon - depreciation ) )
			{
				// Example: epsilon 400 with a charge of 80 would leave 320. If salvage is 350, the
				// charge becomes 400 - 350 = 50. If epsilon is already below salvage, the charge
				// is 0.
				double projectedBookValue = epsilon - dSalvage;

				depreciation = projectedBookValue > 0 ? projectedBookValue : 0;
			}

			return new ExcelCalcValue( depreciation );
		}

		public override string Name { get { return "ddb"; } }
		public override int MinArgs { get { return 4; } }
		public override int MaxArgs { get { return 5; } }
	}

	#endregion //UltraCalcFunctionDDB Class

	#region UltraCalcFunctionIntRate Class

	/// <summary>
	/// Computes the annualized interest rate of a fully invested security from two dates, the
	/// investment, the redemption and an optional day-count basis.
	/// </summary>
	internal class UltraCalcFunctionIntRate : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{

			//optional, by default this is basis 0
			double basis = 0.0;
			// The basis is on top of the stack only when five arguments were given. A basis that
			// cannot be converted gives a Num error.
			if ( argumentCount > 4 )
			{
				if ( !numberStack.Pop().ToDouble( out basis ) )
				{
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
				}
			}

			if ( basis < 0 || basis > 4 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			double investmentVal;
			double redemptionVal;
			// Redemption is the later argument, so it is popped before the investment. Both must
			// be positive.
			if ( !numberStack.Pop().ToDouble( out redemptionVal ) || !numberStack.Pop().ToDouble( out investmentVal ) )
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			}

			if ( redemptionVal <= 0 || investmentVal <= 0 )
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			}

			// sdValue comes from the second argument and fdValue from the first. The first date
			// must be strictly earlier than the second, otherwise the result is a Num error.
			ExcelCalcValue sdValue = numberStack.Pop();
			DateTime sd = sdValue.ToDateTime();

			ExcelCalcValue fdValue = numberStack.Pop();
			DateTime fd = fdValue.ToDateTime();

			if ( fd >= sd )
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			}

			double year;
			double days;

			// Bases 0 and 4 count days with the DAYS360 helper on a 360-day year, and basis 4 sets
			// the helper's method flag. The other bases use the actual day difference, with a year
			// of 365.2422 for basis 1, 360 for basis 2 and 365 for basis 3.
			if ( basis == 0 || basis == 4 )
			{
				ExcelCalcValue Days360 = UltraCalcFunctionDays360.EvaluateHelper( fd, sd, basis == 4 );

				if ( !Days360.ToDouble( out days ) )
				{
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
				}

				year = 360;
			}
			else
			{
				if ( basis == 1 )
					year = 365.2422;
				else if ( basis == 2 )
					year = 360;
				else
					year = 365;

				TimeSpan diff = sd - fd;
				// TimeSpan.Days takes only whole days, so any time-of-day part of the difference
				// is dropped.
				days = diff.Days;
			}

			// Example: investment 1000000, redemption 1014420, basis 2 and dates 92 days apart
			// give 0.01442 * 360 / 92 ≈ 0.0564.
			return new ExcelCalcValue( ( ( redemptionVal - investmentVal ) / investmentVal ) * ( year / days ) );
		}

		public override string Name { get { return "intrate"; } }
		public override int MinArgs { get { return 4; } }
		public override int MaxArgs { get { return 5; } }
	}

	#endregion //UltraCalcFunctionIntRate Class

	#region UltraCalcFunctionDateValue Class

	/// <summary>
	/// Converts a single argument to a date using the argument's own culture. A conversion failure
	/// gives a Value error.
	/// </summary>
	internal class UltraCalcFunctionDateValue : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument = numberStack.Pop();

			DateTime dateValue;
			if ( !argument.ToDateTimeHelper( argument.Culture, out dateValue, true, false ) )
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );
			}

			return new ExcelCalcValue( dateValue );
		}

		public override string Name { get { return "datevalue"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionDateValue Class

	#region UltraCalcFunctionDate Class

	/// <summary>
	/// Builds a date from year, month and day arguments. Months and days outside their normal
	/// ranges roll into neighbouring months and years.
	/// </summary>
	internal class UltraCalcFunctionDate : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue day = numberStack.Pop();
			ExcelCalcValue month = numberStack.Pop();
			ExcelCalcValue year = numberStack.Pop();

			// Each part is checked for an error and then for numeric conversion, in the order
			// year, month, day. The first failure decides the result.
			if ( year.IsError )
				return year;

			double d;
			if (!year.ToDouble(out d))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			if (month.IsError)
				return month;

			double m;
            if (!month.ToDouble(out m))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			if (day.IsError)
				return day;

			double dd;
			if (!day.ToDouble(out dd))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Floor drops fractional parts toward negative infinity, so 2.7 becomes 2 and -1.5
			// becomes -2.
			int iy = (int)Math.Floor(d);
			int im = (int)Math.Floor(m);
			int id = (int)Math.Floor(dd);

			// Years below 1900 are treated as offsets from 1900, so 108 becomes 2008. A year of -5
			// becomes 1895, which the 1900 check after the loop rejects.
			if (iy < 1900)
				iy = iy + 1900;

            while (true)
            {
                // check for month or day overflow
				int datePart1 = im - 1;
				// Integer division truncates toward zero, so a negative remainder lowers the
				// overflow by one to act as floor division. Month 14 gives overflow 1, which moves
				// to the next year in month 2. Month 0 gives overflow -1, which moves to the
				// previous year in month 12.
				int overflow = datePart1 / 12;
				if (datePart1 % 12 < 0)
					overflow--;
				if (overflow != 0)
				{
					iy += overflow;
                    im = datePart1 - overflow * 12 + 1;
				}

				// The year must be within 1 to 9999 before DateTime.DaysInMonth is called, since
				// that method throws for years outside that range.
				if (10000 <= iy || iy < 1)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                // Each pass moves the day by at most one month, and the loop repeats until the day
                // fits. DATE(2008, 1, 35) becomes 4 February 2008, and DATE(2008, 3, 0) steps back
                // to 29 February 2008.
                int daysInMonth = DateTime.DaysInMonth(iy, im);
                if (id > daysInMonth)
                {
                    id -= daysInMonth;
                    im++;
                }
                else if (id < 1)
                {
                    im--;
                    // Stepping back from January wraps to December of the previous year.
                    if (im < 1)
                    {
                        im = 12;
                        iy--;
                    }
                    if (iy < 1)
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                    id += DateTime.DaysInMonth(iy, im);
                }
                else
                {
                    break;
                }
            }

			// Months or days of zero or less have been rolled backward into earlier months and
			// years above.
			if (iy < 1900)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// A workbook that uses the 1904 date system rejects years before 1904. When no
			// workbook is found, only the 1900 lower bound applies.
			Workbook workbook = GetWorkbook( numberStack );
			if ( workbook != null && workbook.DateSystem == DateSystem.From1904 && iy < 1904 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			if (10000 <= iy)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// At this point the month is within 1 to 12 and the day fits in that month, so the
			// constructor receives valid parts.
			DateTime dateTime = new DateTime(iy, im, id);
			return new ExcelCalcValue(dateTime);
		}

		public override string Name { get { return "date"; } }
		public override int MinArgs { get { return 3; } }
		public override int MaxArgs { get { return 3; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionDate Class

	#region UltraCalcFunctionDays360 Class

	/// <summary>
	/// Counts the days between two dates on a 360-day year of twelve 30-day months, with an
	/// optional method flag.
	/// </summary>
	internal class UltraCalcFunctionDays360 : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			//		YEARFRAC -- this may be also interested
			//		http://support.microsoft.com/kb/220296

			bool method = false;
			// The optional flag is on top of the stack. If it is an error, that error is returned
			// before either date is popped. Otherwise it is converted to a boolean.
			if (argumentCount > 2)
			{
				if (numberStack.Peek().IsError)
				{
					return new ExcelCalcValue(numberStack.Pop().ToErrorValue());
				}
				method = numberStack.Pop().ToBoolean();
			}
			// The end date is the second argument, so it is popped before the start date.
			DateTime endDate = numberStack.Pop().ToDateTime();
			DateTime startDate = numberStack.Pop().ToDateTime();

			return EvaluateHelper(startDate, endDate, method);
		}

		/// <summary>
		/// Only a day of 31 is adjusted. A start on the 31st always counts as the 30th. An end on
		/// the 31st becomes the 30th, except that with method false and a start before the 30th it
		/// moves to the 1st of the next month.
		/// </summary>
		internal static ExcelCalcValue EvaluateHelper(DateTime startDate, DateTime endDate, bool method)
		{
			if (startDate.Day == 31)
				startDate = new DateTime(startDate.Year, startDate.Month, 30);

			if (endDate.Day == 31)
			{
				if (!method) // does not apply the 31 case for method = true
				{
					if (startDate.Day < 30)
						endDate = new DateTime(endDate.Month < 12 ? endDate.Year : endDate.Year + 1, endDate.Month < 12 ? endDate.Month + 1 : 1, 1);
					else
						endDate = new DateTime(endDate.Year, endDate.Month, 30);
				}
				else
				{
					endDate = new DateTime(endDate.Year, endDate.Month, 30);
				}
			}

			// The total is negative when the end date precedes the start date.
			int total = (endDate.Year - startDate.Year) * 360 + (endDate.Month - startDate.Month) * 30 + (endDate.Day - startDate.Day);
			return new ExcelCalcValue(total);
		}

		public override string Name { get { return "days360"; } }
		public override int MinArgs { get { return 2; } }
		public override int MaxArgs { get { return 3; } }
	}

	#endregion //UltraCalcFunctionDays360 Class

	#region UltraCalcFunctionDay Class

	/// <summary>
	/// Returns the day of the month of a date value.
	/// </summary>
	internal class UltraCalcFunctionDay : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue serial = numberStack.Pop();

			if (serial.IsError)
			{
				return new ExcelCalcValue(serial.ToErrorValue());
			}

			double serialValue;
			// A null value or numeric zero returns 0 without converting it to a DateTime.
			if (serial.IsNull || (serial.ToDouble(out serialValue) && serialValue == 0))
				return new ExcelCalcValue(0);

			// Among the date-part functions here, only DAY rejects an empty string, and it does so
			// with a Value error.
			if ( serial.IsString && string.IsNullOrEmpty( serial.ToString() ) )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

			DateTime dateTime = serial.ToDateTime();
			return new ExcelCalcValue(dateTime.Day);
		}

		public override string Name { get { return "day"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionDay Class

	#region UltraCalcFunctionMonth Class

	/// <summary>
	/// Returns the month of a date value. Null or numeric zero yields 1 without a date conversion.
	/// </summary>
	internal class UltraCalcFunctionMonth : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue serial = numberStack.Pop();

			if (serial.IsError)
			{
				return new ExcelCalcValue(serial.ToErrorValue());
			}

			double serialValue;
			if (serial.IsNull || (serial.ToDouble(out serialValue) && serialValue == 0))
				return new ExcelCalcValue(1);

			DateTime dateTime = serial.ToDateTime();
			return new ExcelCalcValue(dateTime.Month);
		}

		public override string Name { get { return "month"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionMonth Class

	#region UltraCalcFunctionYear Class

	/// <summary>
	/// Returns the year of a date value. Null or numeric zero yields the date system's base year
	/// instead of a converted date.
	/// </summary>
	internal class UltraCalcFunctionYear : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue serial = numberStack.Pop();

			if (serial.IsError)
			{
				return new ExcelCalcValue(serial.ToErrorValue());
			}

			double serialValue;
			if (serial.IsNull || (serial.ToDouble(out serialValue) && serialValue == 0))
			{
				// The workbook is read straight from the stack. When it is null, the 1900 base is
				// used.
				Workbook book = numberStack.Workbook;
				if (book != null && book.DateSystem == DateSystem.From1904)
					return new ExcelCalcValue(1904);
				return new ExcelCalcValue(1900);
			}

			DateTime dateTime = serial.ToDateTime();
			return new ExcelCalcValue(dateTime.Year);
		}

		public override string Name { get { return "year"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionYear Class

	#region UltraCalcFunctionHour Class

	/// <summary>
	/// Returns the hour of a date value. Null or numeric zero yields 0.
	/// </summary>
	internal class UltraCalcFunctionHour : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue serial = numberStack.Pop();

			if (serial.IsError)
			{
				return new ExcelCalcValue(serial.ToErrorValue());
			}

			double serialValue;
			if (serial.IsNull || (serial.ToDouble(out serialValue) && serialValue == 0))
				return new ExcelCalcValue(0);

			DateTime dateTime = serial.ToDateTime();
			return new ExcelCalcValue(dateTime.Hour);
		}

		public override string Name { get { return "hour"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionHour Class

	#region UltraCalcFunctionMinute Class

	/// <summary>
	/// Returns the minute of a date value. Null or numeric zero yields 0.
	/// </summary>
	internal class UltraCalcFunctionMinute : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue serial = numberStack.Pop();

			if (serial.IsError)
			{
				return new ExcelCalcValue(serial.ToErrorValue());
			}

			double serialValue;
			if (serial.IsNull || (serial.ToDouble(out serialValue) && serialValue == 0))
				return new ExcelCalcValue(0);

			DateTime dateTime = serial.ToDateTime();
			return new ExcelCalcValue(dateTime.Minute);
		}

		public override string Name { get { return "minute"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionMinute Class

	#region UltraCalcFunctionSecond Class

	/// <summary>
	/// Returns the second of a date value. Null or numeric zero yields 0.
	/// </summary>
	internal class UltraCalcFunctionSecond : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue serial = numberStack.Pop();

			if (serial.IsError)
			{
				return new ExcelCalcValue(serial.ToErrorValue());
			}

			double serialValue;
			if (serial.IsNull || (serial.ToDouble(out serialValue) && serialValue == 0))
				return new ExcelCalcValue(0);

			DateTime dateTime = serial.ToDateTime();
			return new ExcelCalcValue(dateTime.Second);
		}

		public override string Name { get { return "second"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionSecond Class

	#region UltraCalcFunctionNow Class

	/// <summary>
	/// Returns the local clock's current date and time each time the function is evaluated.
	/// </summary>
	internal class UltraCalcFunctionNow : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue( DateTime.Now );
		}

		public override string Name { get { return "now"; } }
		public override int MinArgs { get { return 0; } }
		public override int MaxArgs { get { return 0; } }
	}

	#endregion //UltraCalcFunctionNow Class

	#region UltraCalcFunctionTimeValue Class

	/// <summary>
	/// Converts the argument to a DateTime and keeps only its time of day, so any date part is
	/// discarded.
	/// </summary>
	internal class UltraCalcFunctionTimeValue : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument = numberStack.Pop();

			if (argument.IsError)
				return argument;

			var time = argument.ToDateTime().TimeOfDay;
			// The result is the time of day as a date serial fraction produced by
			// TimeOfDayToExcelDate.
			double result = ExcelCalcValue.TimeOfDayToExcelDate(time, false);
			return new ExcelCalcValue(result);
		}

		public override string Name { get { return "timevalue"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionTimeValue Class

	#region UltraCalcFunctionTime Class

	/// <summary>
	/// Builds a time-of-day serial from hour, minute and second arguments, carrying overflow
	/// upward.
	/// </summary>
	internal class UltraCalcFunctionTime : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue second = numberStack.Pop();
			ExcelCalcValue minute = numberStack.Pop();
			ExcelCalcValue hour = numberStack.Pop();

			if (hour.IsError)
				return hour;
			if (minute.IsError)
				return minute;
			if (second.IsError)
				return second;

			int s = second.ToInt32();
			int m = minute.ToInt32();
			int h = hour.ToInt32();

			// minutes and seconds are allowed to be larger than 60;
			// they are reduced to fit in the necessary range
			int max = 32767;
			// Each part must be within 0 to 32767. Anything outside that range gives a Num error.
			if (s < 0 || m < 0 || h < 0 || max < s || max < m || max < h)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			// Seconds carry into minutes and minutes into hours, and then hours wrap at 24.
			// TIME(0, 0, 3725) gives 01:02:05, and TIME(27, 0, 0) gives 03:00:00.
			m += s / 60;
			s %= 60;
			h += m / 60;
			m %= 60;
			h %= 24;

			var ts = new TimeSpan(h, m, s);
			double dateValue = ExcelCalcValue.TimeOfDayToExcelDate(ts, false);

			return new ExcelCalcValue(dateValue);
		}

		public override string Name { get { return "time"; } }
		public override int MinArgs { get { return 3; } }
		public override int MaxArgs { get { return 3; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}

	#endregion //UltraCalcFunctionTime Class

	#region UltraCalcFunctionMedian Class

	/// <summary>
	/// Returns the median of all numbers gathered from any number of arguments.
	/// </summary>
	internal class UltraCalcFunctionMedian : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			List<double> containingList = new List<double>();

			// PopArrayList consumes the arguments into containingList. When it reports failure,
			// the result is whatever value is then on top of the stack.
			if (!ExcelCalcFunction.PopArrayList(numberStack, argumentCount, containingList, true, true))
			{
				// error occurred while processing the arguments
				return numberStack.Pop();
			}

			// The list is sorted before the middle is taken. [5, 1, 3] becomes [1, 3, 5] and gives
			// 3, while [1, 2, 3, 4] averages the values at indexes 1 and 2, giving 2.5.
			containingList.Sort();
			if (containingList.Count == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			double result;
			int middleIndex = containingList.Count / 2;
			if (containingList.Count % 2 == 1)
			{
				result = containingList[middleIndex];
			}
			else
			{
				double middleVal = ( containingList[middleIndex - 1] + containingList[middleIndex] ) / 2.0;
				result = middleVal;
			}

			return new ExcelCalcValue(result);
		}

		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		public override string Name { get { return "median"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return int.MaxValue; } }

		/// <summary>
		/// Arguments that come from a region reference do not accept intermediate result arrays;
		/// all other arguments do.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return !isCreatedFromRegionReference;
		}
	}

	#endregion //UltraCalcFunctionMedian Class

	#region UltraCalcFunctionVar Class

	/// <summary>
	/// Computes variance over all numbers gathered from any number of arguments.
	/// </summary>
	internal class UltraCalcFunctionVar : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// CalcFunctionUtilities.Calculate gathers the values and passes them to the static
			// Evaluate as a sample (isSamplePopulation true).
			return CalcFunctionUtilities.Calculate( numberStack, argumentCount, CalcArgumentFlags.Normal,
				l => Evaluate( l, true ) );
		}

		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			return true;
		}

		internal static ExcelCalcValue Evaluate( List<double> values, bool isSamplePopulation )
		{
			// Fewer than two values give a Div error, with one exception: when isSamplePopulation
			// is false and there is exactly one value, the result is 0. An empty list is a Div
			// error either way.
			if ( values.Count < 2 )
			{
				if ( !isSamplePopulation && values.Count == 1 )
					return new ExcelCalcValue( 0.0 );

				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Div ) );
			}

			return new ExcelCalcValue( CalcFunctionUtilities.Var( values, isSamplePopulation ) );
		}

		public override string Name { get { return "var"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return int.MaxValue; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return !isCreatedFromRegionReference;
		}
	}

	#endregion //UltraCalcFunctionVar Class

	#region UltraCalcFunctionStdev Class

	/// <summary>
	/// Standard deviation derives from the variance class but overrides every member shown. Its
	/// static Evaluate is declared new, so the lambda below binds to this class's version rather
	/// than the variance one.
	/// </summary>
	internal class UltraCalcFunctionStdev : UltraCalcFunctionVar
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate( numberStack, argumentCount, CalcArgumentFlags.Normal,
				l => Evaluate( l, true ) );
		}

		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			return true;
		}

		internal static new ExcelCalcValue Evaluate( List<double> values, bool isSamplePopulation )
		{
			if ( values.Count < 2 )
			{
				if ( !isSamplePopulation && values.Count == 1 )
					return new ExcelCalcValue( 0.0 );

				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Div ) );
			}

			// The sum of squared deviations is computed once and passed with the count and the
			// sample flag to CalcFunctionUtilities.StDev.
			double devsq = CalcFunctionUtilities.DevSq( values );

			return new ExcelCalcValue( CalcFunctionUtilities.StDev( devsq, values.Count, isSamplePopulation ) );
		}

		public override string Name { get { return "stdev"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return int.MaxValue; } }

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return !isCreatedFromRegionReference;
		}
	}

	#endregion //UltraCalcFunctionStdev Class

	#region UltraCalcFunctionType Class

	/// <summary>
	/// Classifies one value by type code: 16 for an error, 4 for a boolean, 2 for a string, 64 for
	/// an array and 1 for a number.
	/// </summary>
	internal class UltraCalcFunctionType : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int result;
			ExcelCalcValue value = numberStack.Pop();
			// The checks run in order, so an error is classified before anything else. A value
			// that matches none of the four kinds must convert to a double to get 1, otherwise the
			// result is a Value error.
			if(value.IsError)
				result=16;

			else if(value.IsBoolean)
				result=4;

			else if(value.IsString)
				result=2;

			else if(value.IsArray)
				result=64;

			else
			{
				double dblVal;

				if(!value.ToDouble(out dblVal))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				result=1;
			}

			return new ExcelCalcValue(result);
		}

		public override string Name { get { return "type"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }
	}

	#endregion //UltraCalcFunctionType Class

	#region UltraCalcFunctionErrorType Class

	/// <summary>
	/// Maps an error value to its code from 1 to 7, in the order Null, Div, Value, Reference, Name,
	/// Num, NA. Any non-error argument gives an NA error.
	/// </summary>
	internal class UltraCalcFunctionErrorType : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int result;
			ExcelCalcValue value = numberStack.Pop();
			if(value.IsError)
			{
				ExcelCalcErrorValue errVal=value.ToErrorValue();
				switch(errVal.Code)
				{
				case ExcelCalcErrorCode.Null:
					result=1;
					break;
				case ExcelCalcErrorCode.Div:
					result=2;
					break;
				case ExcelCalcErrorCode.Value:
					result=3;
					break;
				case ExcelCalcErrorCode.Reference:
					result=4;
					break;
				case ExcelCalcErrorCode.Name:
					result=5;
					break;
				case ExcelCalcErrorCode.Num:
					result=6;
					break;
				case ExcelCalcErrorCode.NA:
					result=7;
					break;
				default:
					// this is really unreachable code but it's better to be safe
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
				}

				return new ExcelCalcValue(result);
			}

			return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
		}

		public override string Name { get { return "errortype"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }
	}

	#endregion //UltraCalcFunctionErrorType Class

	#region UltraCalcFunctionNa Class

	/// <summary>
	/// Takes no arguments and returns the NA error on every evaluation.
	/// </summary>
	internal class UltraCalcFunctionNa : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
		}

		public override string Name { get { return "na"; } }
		public override int MinArgs { get { return 0; } }
		public override int MaxArgs { get { return 0; } }
	}

	#endregion //UltraCalcFunctionNa Class

	#endregion // Generated
}
