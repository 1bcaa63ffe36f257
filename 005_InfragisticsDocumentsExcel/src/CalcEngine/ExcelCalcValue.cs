using System;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// A value handled by the calculation engine: a number, text, boolean, date, error, reference or array.
	/// </summary>
	/// <remarks>
	/// The Is... and To... members look through references: a value holding a single-cell reference
	/// answers for the value of that cell. <see cref="IsReference"/> looks at
	/// the held value itself.
	/// </remarks>
	public class ExcelCalcValue
	{
		#region Member Variables

		private readonly object _value;

		/// <summary>
		/// The evaluation this value takes part in; a field so the engine can pass it on by reference.
		/// </summary>
		internal CalculationContext CalculationContext;

		private bool _isDynamicReference;

		// The 1900 date system counts 1900-02-29 (serial 60), a day that does not exist.
		private static readonly DateTime Base1900 = new DateTime(1899, 12, 31);
		private static readonly DateTime Base1900AfterLeapBug = new DateTime(1899, 12, 30);
		private static readonly DateTime Base1904 = new DateTime(1904, 1, 1);
		private static readonly DateTime FirstDayAfterLeapBug = new DateTime(1900, 3, 1);
		private const double MaxExcelDate = 2958466; // 10000-01-01 in the 1900 system

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates an empty value.
		/// </summary>
		public ExcelCalcValue()
		{
		}

		/// <summary>
		/// Creates a value holding <paramref name="value"/>.
		/// </summary>
		public ExcelCalcValue(object value)
		{
			// A value given as another ExcelCalcValue is unwrapped, so values never nest.
			ExcelCalcValue calcValue = value as ExcelCalcValue;
			if (calcValue != null)
			{
				value = calcValue._value;
				this.CalculationContext = calcValue.CalculationContext;
				this._isDynamicReference = calcValue._isDynamicReference;
			}
			else if (value is DBNull)
			{
				value = null;
			}
			else if (value is ExcelCalcValue[,])
			{
				// A constant array (ArrayToken.GetCalcValue) is held through its array proxy.
				value = new CLRArrayProxy((ExcelCalcValue[,])value);
			}

			this._value = value;
		}

		#endregion // Constructors

		#region Static Members

		/// <summary>
		/// A new empty value; a new instance each time, since values carry per-use state.
		/// </summary>
		internal static ExcelCalcValue Empty
		{
			get { return new ExcelCalcValue(); }
		}

		/// <summary>
		/// The serial number of a date in the workbook's date system, or null when the date cannot be
		/// expressed in it (before its first day).
		/// </summary>
		public static double? DateTimeToExcelDate(Workbook workbook, DateTime dateTime)
		{
			bool is1904 = workbook != null && workbook.DateSystem == DateSystem.From1904;

			if (is1904)
			{
				if (dateTime < Base1904)
					return null;

				return (dateTime - Base1904).TotalDays;
			}

			if (dateTime < Base1900)
				return null;

			if (dateTime < FirstDayAfterLeapBug)
				return (dateTime - Base1900).TotalDays;

			return (dateTime - Base1900AfterLeapBug).TotalDays;
		}

		/// <summary>
		/// The date of a serial number in the workbook's date system, to the millisecond, or null when
		/// it is out of range.
		/// </summary>
		public static DateTime? ExcelDateToDateTime(Workbook workbook, double excelDate)
		{
			if (excelDate < 0 || excelDate >= MaxExcelDate || double.IsNaN(excelDate))
				return null;

			bool is1904 = workbook != null && workbook.DateSystem == DateSystem.From1904;

			try
			{
				if (is1904)
					return Base1904.AddMilliseconds(Math.Round(excelDate * 86400000.0, MidpointRounding.AwayFromZero));

				// Serial 60 is the non-existent 1900-02-29; it is shown as the day before March 1st.
				if (excelDate < 61)
					return Base1900.AddMilliseconds(Math.Round((excelDate < 60 ? excelDate : excelDate - 1) * 86400000.0, MidpointRounding.AwayFromZero));

				return Base1900AfterLeapBug.AddMilliseconds(Math.Round(excelDate * 86400000.0, MidpointRounding.AwayFromZero));
			}
			catch (ArgumentOutOfRangeException)
			{
				return null;
			}
		}

		/// <summary>
		/// The time that an Excel date stands for (to the millisecond); unless
		/// <paramref name="allowMultipleDays"/> is true, whole days are dropped. Null for a
		/// negative or non-number date.
		/// </summary>
		public static TimeSpan? ExcelDateToTimeOfDay(double excelDate, bool allowMultipleDays)
		{
			if (double.IsNaN(excelDate) || double.IsInfinity(excelDate) || excelDate < 0)
				return null;

			double days = allowMultipleDays ? excelDate : excelDate - Math.Floor(excelDate);
			return TimeSpan.FromMilliseconds(Math.Round(days * 86400000.0, MidpointRounding.AwayFromZero));
		}

		/// <summary>
		/// The fraction of a day that a time of day stands for. Unless <paramref name="allowMultipleDays"/>
		/// is true, whole days are dropped.
		/// </summary>
		internal static double TimeOfDayToExcelDate(TimeSpan timeOfDay, bool allowMultipleDays)
		{
			double days = timeOfDay.TotalDays;

			if (!allowMultipleDays)
				days -= Math.Floor(days);

			return days;
		}

		/// <summary>
		/// Compares two values as the comparison operators do: numbers sort before text, text before
		/// booleans, and text compares without regard to case. An empty value compares as 0, "" or FALSE,
		/// matching the type of the other value.
		/// </summary>
		public static int CompareTo(ExcelCalcValue x, ExcelCalcValue y)
		{
			object left = x.GetScalarValue();
			object right = y.GetScalarValue();

			if (IsNullValue(left) && IsNullValue(right))
				return 0;

			if (IsNullValue(left))
				left = GetEmptyEquivalent(right);
			else if (IsNullValue(right))
				right = GetEmptyEquivalent(left);

			int leftRank = GetTypeRank(left);
			int rightRank = GetTypeRank(right);

			if (leftRank != rightRank)
				return leftRank.CompareTo(rightRank);

			switch (leftRank)
			{
				case 0:
					{
						double l = x.ToDoubleResolved(left);
						double r = y.ToDoubleResolved(right);
						return l.CompareTo(r);
					}
				case 1:
					{
						CultureInfo culture = x.Culture;
						return string.Compare(ToStringValue(left, culture), ToStringValue(right, culture), culture, CompareOptions.IgnoreCase);
					}
				case 2:
					return ((bool)left).CompareTo((bool)right);
				default:
					{
						ExcelCalcErrorValue leftError = ToErrorValueHelper(left);
						ExcelCalcErrorValue rightError = ToErrorValueHelper(right);
						return ((int)leftError.Code).CompareTo((int)rightError.Code);
					}
			}
		}

		/// <summary>
		/// Whether two values are equal under the rules of <see cref="CompareTo(ExcelCalcValue, ExcelCalcValue)"/>.
		/// </summary>
		public static bool AreValuesEqual(ExcelCalcValue x, ExcelCalcValue y)
		{
			return CompareTo(x, y) == 0;
		}

		/// <summary>
		/// Whether a resolved value is text.
		/// </summary>
		internal static bool IsStringHelper(object resolvedValue)
		{
			return resolvedValue is string
				|| resolvedValue is char
				|| resolvedValue is FormattedString
				|| resolvedValue is StringElement
				|| resolvedValue is HyperlinkResult;
		}

		#endregion // Static Members

		#region Properties

		/// <summary>
		/// The value held, which may be a reference or an array.
		/// </summary>
		public object Value
		{
			get { return this._value; }
		}

		/// <summary>
		/// The culture that text conversions use: that of the workbook being calculated, else the current culture.
		/// </summary>
		public CultureInfo Culture
		{
			get
			{
				ExcelCalcNumberStack numberStack = this.CalculationContext.NumberStack;

				if (numberStack != null)
					return numberStack.Culture;

				Workbook workbook = this.Workbook;

				if (workbook != null)
					return workbook.CultureResolved;

				return CultureInfo.CurrentCulture;
			}
		}

		/// <summary>
		/// The workbook being calculated, if known.
		/// </summary>
		internal Workbook Workbook
		{
			get
			{
				ExcelCalcNumberStack numberStack = this.CalculationContext.NumberStack;

				if (numberStack != null && numberStack.Workbook != null)
					return numberStack.Workbook;

				RefBase reference = this._value as RefBase;

				if (reference != null)
					return reference.Workbook;

				return null;
			}
		}

		/// <summary>
		/// Whether a held reference was produced during the calculation (by OFFSET, INDEX and the
		/// like), so reading it must register it with the formula as a dynamic reference.
		/// </summary>
		internal bool IsDynamicReference
		{
			get { return this._isDynamicReference; }
			set { this._isDynamicReference = value; }
		}

		/// <summary>
		/// Whether the value is an array, or a reference to a region.
		/// </summary>
		public bool IsArray
		{
			get { return this.GetResolvedValue() is ArrayProxy; }
		}

		/// <summary>
		/// Whether the value is a group of arrays, such as a reference to several regions.
		/// </summary>
		public bool IsArrayGroup
		{
			get { return this.GetResolvedValue() is ArrayProxy[]; }
		}

		/// <summary>
		/// Whether the value is a boolean.
		/// </summary>
		public bool IsBoolean
		{
			get { return this.GetScalarValue() is bool; }
		}

		/// <summary>
		/// Whether the value is a date and time.
		/// </summary>
		public bool IsDateTime
		{
			get { return this.GetScalarValue() is DateTime; }
		}

		/// <summary>
		/// Whether the value is an error.
		/// </summary>
		public bool IsError
		{
			get { return IsErrorHelper(this.GetScalarValue()); }
		}

		/// <summary>
		/// Whether the value is empty.
		/// </summary>
		public bool IsNull
		{
			get { return IsNullValue(this.GetScalarValue()); }
		}

		/// <summary>
		/// Whether the value held is a reference.
		/// </summary>
		public bool IsReference
		{
			get { return this._value is IExcelCalcReference; }
		}

		/// <summary>
		/// Whether the value is text.
		/// </summary>
		public bool IsString
		{
			get { return IsStringHelper(this.GetScalarValue()); }
		}

		#endregion // Properties

		#region Methods

		#region GetResolvedValue

		/// <summary>
		/// The value with references replaced by the values they refer to. A region reference
		/// resolves to its array.
		/// </summary>
		/// <param name="addDynamicReferences">False to read a dynamic reference without registering it with the formula.</param>
		/// <param name="willUseValueInCalculations">False when the value is only inspected, not used in the result.</param>
		public object GetResolvedValue(bool addDynamicReferences = true, bool willUseValueInCalculations = true)
		{
			IExcelCalcReference reference = this._value as IExcelCalcReference;

			if (reference == null)
				return this._value;

			reference = this.ToReference(addDynamicReferences, willUseValueInCalculations);

			ExcelCalcValue referencedValue = reference.Value;

			if (referencedValue == null)
				return null;

			// A reference that refers to itself would loop forever.
			if (referencedValue._value == reference)
				return null;

			return referencedValue.GetResolvedValue(addDynamicReferences, willUseValueInCalculations);
		}

		/// <summary>
		/// The resolved value, with an array reduced to its first element, as a scalar context reads it.
		/// </summary>
		private object GetScalarValue()
		{
			object resolved = this.GetResolvedValue();
			return GetScalarValue(resolved);
		}

		private static object GetScalarValue(object resolved)
		{
			ArrayProxy[] group = resolved as ArrayProxy[];
			if (group != null)
			{
				if (group.Length != 1)
					return new ExcelCalcErrorValue(ExcelCalcErrorCode.Value);

				resolved = group[0];
			}

			ArrayProxy array = resolved as ArrayProxy;
			if (array != null)
			{
				if (array.GetLength(0) == 0 || array.GetLength(1) == 0)
					return null;

				ExcelCalcValue first = array[0, 0];
				return first == null ? null : first.GetResolvedValue();
			}

			return resolved;
		}

		#endregion // GetResolvedValue

		#region IsSameValue

		/// <summary>
		/// Whether two values are the same: numbers by value, text exactly, other values by equality.
		/// </summary>
		internal bool IsSameValue(ExcelCalcValue other)
		{
			object left = this.GetScalarValue();
			object right = other.GetScalarValue();

			if (IsNullValue(left) || IsNullValue(right))
				return IsNullValue(left) && IsNullValue(right);

			if (IsNumeric(left) && IsNumeric(right))
				return this.ToDoubleResolved(left) == other.ToDoubleResolved(right);

			if (IsStringHelper(left) && IsStringHelper(right))
				return string.Equals(ToStringValue(left, this.Culture), ToStringValue(right, other.Culture), StringComparison.Ordinal);

			if (IsErrorHelper(left) && IsErrorHelper(right))
				return ToErrorValueHelper(left).Code == ToErrorValueHelper(right).Code;

			return object.Equals(left, right);
		}

		#endregion // IsSameValue

		#region IsTrue

		/// <summary>
		/// Whether the value counts as true where a condition is expected: TRUE, a number other than
		/// 0, or text that reads as either. Errors and empty values are not true.
		/// </summary>
		internal bool IsTrue(CultureInfo culture)
		{
			object value = this.GetScalarValue();

			if (IsNullValue(value) || IsErrorHelper(value))
				return false;

			if (value is bool)
				return (bool)value;

			if (IsStringHelper(value))
			{
				string text = ToStringValue(value, culture);
				bool result;

				if (bool.TryParse(text, out result))
					return result;

				double number;
				Exception exception;
				if (this.ToDoubleHelper(value, out number, culture, out exception))
					return number != 0;

				return false;
			}

			double d;
			Exception ex;
			if (this.ToDoubleHelper(value, out d, culture, out ex))
				return d != 0;

			return false;
		}

		#endregion // IsTrue

		#region ToArrayProxy

		/// <summary>
		/// The value as an array; a single value becomes a one-by-one array.
		/// </summary>
		public ArrayProxy ToArrayProxy()
		{
			return this.ToArrayProxy(true, true);
		}

		internal ArrayProxy ToArrayProxy(bool addDynamicReferences, bool willUseValueInCalculations)
		{
			object resolved = this.GetResolvedValue(addDynamicReferences, willUseValueInCalculations);

			ArrayProxy array = resolved as ArrayProxy;
			if (array != null)
				return array;

			ArrayProxy[] group = resolved as ArrayProxy[];
			if (group != null && group.Length > 0)
				return group[0];

			return new CLRArrayProxy(new ExcelCalcValue(resolved));
		}

		#endregion // ToArrayProxy

		#region ToArrayProxyGroup

		/// <summary>
		/// The value as a group of arrays; a single array or value becomes a group of one.
		/// </summary>
		public ArrayProxy[] ToArrayProxyGroup()
		{
			return this.ToArrayProxyGroup(true);
		}

		internal ArrayProxy[] ToArrayProxyGroup(bool addDynamicReferences)
		{
			object resolved = this.GetResolvedValue(addDynamicReferences, true);

			ArrayProxy[] group = resolved as ArrayProxy[];
			if (group != null)
				return group;

			return new ArrayProxy[] { this.ToArrayProxy(addDynamicReferences, true) };
		}

		#endregion // ToArrayProxyGroup

		#region ToBoolean

		/// <summary>
		/// The value as a boolean: numbers other than 0 are true, and text must read TRUE or FALSE.
		/// </summary>
		public bool ToBoolean()
		{
			bool result;
			if (!this.ToBoolean(out result))
				this.ThrowConversionError();

			return result;
		}

		/// <summary>
		/// Converts the value to a boolean, returning false when it cannot be converted.
		/// </summary>
		public bool ToBoolean(out bool result)
		{
			object value = this.GetScalarValue();
			result = false;

			if (IsErrorHelper(value))
				return false;

			if (IsNullValue(value))
				return true;

			if (value is bool)
			{
				result = (bool)value;
				return true;
			}

			if (IsStringHelper(value))
			{
				string text = ToStringValue(value, this.Culture).Trim();
				return bool.TryParse(text, out result);
			}

			double number;
			Exception exception;
			if (this.ToDoubleHelper(value, out number, this.Culture, out exception))
			{
				result = number != 0;
				return true;
			}

			return false;
		}

		#endregion // ToBoolean

		#region ToDateTime

		/// <summary>
		/// The value as a date: numbers are serial dates of the workbook's date system, and text is parsed.
		/// </summary>
		public DateTime ToDateTime()
		{
			DateTime result;
			if (!this.ToDateTimeHelper(this.Culture, out result, true, true))
				this.ThrowConversionError();

			return result;
		}

		/// <summary>
		/// Converts the value to a date.
		/// </summary>
		/// <param name="culture">The culture text is parsed with.</param>
		/// <param name="result">The date.</param>
		/// <param name="allowStrings">Whether text is parsed as a date.</param>
		/// <param name="allowNumbers">Whether a number is taken as a serial date.</param>
		internal bool ToDateTimeHelper(CultureInfo culture, out DateTime result, bool allowStrings, bool allowNumbers)
		{
			object value = this.GetScalarValue();
			result = DateTime.MinValue;

			if (IsErrorHelper(value))
				return false;

			if (value is DateTime)
			{
				result = (DateTime)value;
				return true;
			}

			if (IsStringHelper(value))
			{
				if (!allowStrings)
					return false;

				string text = ToStringValue(value, culture);

				if (DateTime.TryParse(text, culture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out result))
					return true;

				double serial;
				if (!double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, culture, out serial))
					return false;

				return this.SerialToDateTime(serial, out result);
			}

			if (!allowNumbers)
				return false;

			double number;
			Exception exception;
			if (!this.ToDoubleHelper(value, out number, culture, out exception))
				return false;

			return this.SerialToDateTime(number, out result);
		}

		private bool SerialToDateTime(double serial, out DateTime result)
		{
			DateTime? date = ExcelDateToDateTime(this.Workbook, serial);
			result = date ?? DateTime.MinValue;
			return date.HasValue;
		}

		#endregion // ToDateTime

		#region ToDecimal

		/// <summary>
		/// The value as a decimal.
		/// </summary>
		public decimal ToDecimal()
		{
			double number = this.ToDouble();

			if (double.IsNaN(number) || double.IsInfinity(number) || Math.Abs(number) > (double)decimal.MaxValue)
				this.ThrowError(ExcelCalcErrorCode.Num);

			return (decimal)number;
		}

		#endregion // ToDecimal

		#region ToDouble

		/// <summary>
		/// The value as a number. An empty value is 0, a boolean 1 or 0, a date its serial number, and
		/// text is parsed; anything else raises the #VALUE! error.
		/// </summary>
		public double ToDouble()
		{
			double result;
			Exception exception;
			object value = this.GetScalarValue();

			if (!this.ToDoubleHelper(value, out result, this.Culture, out exception))
			{
				if (exception != null)
					throw exception;

				this.ThrowConversionError();
			}

			return result;
		}

		/// <summary>
		/// Converts the value to a number, returning false when it cannot be converted.
		/// </summary>
		public bool ToDouble(out double result)
		{
			Exception exception;
			return this.ToDoubleHelper(this.GetScalarValue(), out result, this.Culture, out exception);
		}

		/// <summary>
		/// Converts a value already resolved from this one to a number.
		/// </summary>
		/// <param name="resolvedValue">The resolved value.</param>
		/// <param name="result">The number.</param>
		/// <param name="culture">The culture text is parsed with.</param>
		/// <param name="storedException">The error to raise when the value is an error; otherwise null.</param>
		internal bool ToDoubleHelper(object resolvedValue, out double result, CultureInfo culture, out Exception storedException)
		{
			storedException = null;
			result = 0;

			resolvedValue = GetScalarValue(resolvedValue);

			if (IsNullValue(resolvedValue))
				return true;

			if (IsErrorHelper(resolvedValue))
			{
				storedException = new UltraCalcErrorException(ToErrorValueHelper(resolvedValue));
				return false;
			}

			if (resolvedValue is double)
			{
				result = (double)resolvedValue;
				return true;
			}

			if (resolvedValue is bool)
			{
				result = (bool)resolvedValue ? 1 : 0;
				return true;
			}

			if (resolvedValue is DateTime)
			{
				double? serial = DateTimeToExcelDate(this.Workbook, (DateTime)resolvedValue);

				if (serial == null)
					return false;

				result = serial.Value;
				return true;
			}

			if (resolvedValue is TimeSpan)
			{
				result = ((TimeSpan)resolvedValue).TotalDays;
				return true;
			}

			if (IsStringHelper(resolvedValue))
				return this.ParseNumber(ToStringValue(resolvedValue, culture), culture, out result);

			if (resolvedValue is IConvertible && IsNumeric(resolvedValue))
			{
				result = Convert.ToDouble(resolvedValue, CultureInfo.InvariantCulture);
				return true;
			}

			return false;
		}

		private double ToDoubleResolved(object resolvedValue)
		{
			double result;
			Exception exception;
			this.ToDoubleHelper(resolvedValue, out result, this.Culture, out exception);
			return result;
		}

		/// <summary>
		/// Reads text as a number the way Excel does: with group separators, a currency symbol, a
		/// trailing percent sign, or as a date or time.
		/// </summary>
		private bool ParseNumber(string text, CultureInfo culture, out double result)
		{
			result = 0;

			if (text == null)
				return false;

			text = text.Trim();

			if (text.Length == 0)
				return false;

			if (double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, culture, out result))
				return true;

			if (text.EndsWith("%", StringComparison.Ordinal))
			{
				double percent;
				if (double.TryParse(text.Substring(0, text.Length - 1), NumberStyles.Float | NumberStyles.AllowThousands, culture, out percent))
				{
					result = percent / 100;
					return true;
				}
			}

			if (double.TryParse(text, NumberStyles.Currency, culture, out result))
				return true;

			DateTime dateTime;
			if (DateTime.TryParse(text, culture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out dateTime))
			{
				// A time without a date is a fraction of a day.
				if (dateTime.Date == DateTime.MinValue.Date)
				{
					result = TimeOfDayToExcelDate(dateTime.TimeOfDay, false);
					return true;
				}

				double? serial = DateTimeToExcelDate(this.Workbook, dateTime);
				if (serial != null)
				{
					result = serial.Value;
					return true;
				}
			}

			result = 0;
			return false;
		}

		#endregion // ToDouble

		#region ToErrorValue

		/// <summary>
		/// The error the value stands for, or null when it is not an error.
		/// </summary>
		public ExcelCalcErrorValue ToErrorValue()
		{
			return ToErrorValueHelper(this.GetScalarValue());
		}

		private static ExcelCalcErrorValue ToErrorValueHelper(object value)
		{
			ExcelCalcErrorValue calcError = value as ExcelCalcErrorValue;
			if (calcError != null)
				return calcError;

			ErrorValue errorValue = value as ErrorValue;
			if (errorValue != null)
				return errorValue.ToCalcErrorValue();

			UltraCalcErrorException errorException = value as UltraCalcErrorException;
			if (errorException != null)
				return errorException.Value;

			Exception exception = value as Exception;
			if (exception != null)
				return new ExcelCalcErrorValue(ExcelCalcErrorCode.Value, exception.Message, exception);

			return null;
		}

		private static bool IsErrorHelper(object value)
		{
			return value is ExcelCalcErrorValue || value is ErrorValue || value is Exception;
		}

		#endregion // ToErrorValue

		#region ToInt32

		/// <summary>
		/// The value as an integer; a fraction is cut off.
		/// </summary>
		public int ToInt32()
		{
			double number = Math.Truncate(this.ToDouble());

			if (number > int.MaxValue || number < int.MinValue || double.IsNaN(number))
				this.ThrowError(ExcelCalcErrorCode.Num);

			return (int)number;
		}

		/// <summary>
		/// The same as <see cref="ToInt32()"/>.
		/// </summary>
		internal int ToInt()
		{
			return this.ToInt32();
		}

		/// <summary>
		/// The value as a long integer; a fraction is cut off.
		/// </summary>
		public long ToInt64()
		{
			double number = Math.Truncate(this.ToDouble());

			if (number > long.MaxValue || number < long.MinValue || double.IsNaN(number))
				this.ThrowError(ExcelCalcErrorCode.Num);

			return (long)number;
		}

		#endregion // ToInt32

		#region ToReference

		/// <summary>
		/// The reference held; a dynamic reference is wrapped so that reading it registers it.
		/// </summary>
		public IExcelCalcReference ToReference()
		{
			return this.ToReference(true, true);
		}

		private IExcelCalcReference ToReference(bool addDynamicReferences, bool willUseValueInCalculations)
		{
			IExcelCalcReference reference = this._value as IExcelCalcReference;

			if (reference == null)
				this.ThrowConversionError();

			RefBase refBase = reference as RefBase;

			if (addDynamicReferences && this._isDynamicReference && refBase != null)
			{
				RefBase dynamicReference = refBase.ToDynamic();

				if (dynamicReference != refBase && this.CalculationContext.NumberStack != null)
				{
					dynamicReference.CalculationContext = this.CalculationContext;
					dynamicReference.CalculationContext.WillUseValueInCalculations = willUseValueInCalculations;
				}

				return dynamicReference;
			}

			return reference;
		}

		#endregion // ToReference

		#region ToString

		/// <summary>
		/// The value as text: numbers with up to 15 significant digits, booleans as TRUE or FALSE,
		/// errors as their error text and empty values as "".
		/// </summary>
		public override string ToString()
		{
			return ToStringValue(this.GetScalarValue(), this.Culture);
		}

		/// <summary>
		/// Converts a value already resolved from this one to text.
		/// </summary>
		internal string ToStringHelper(object resolvedValue, CultureInfo culture)
		{
			return ToStringValue(GetScalarValue(resolvedValue), culture);
		}

		private static string ToStringValue(object value, CultureInfo culture)
		{
			if (IsNullValue(value))
				return string.Empty;

			string text = value as string;
			if (text != null)
				return text;

			FormattedString formattedString = value as FormattedString;
			if (formattedString != null)
				return formattedString.UnformattedString;

			StringElement stringElement = value as StringElement;
			if (stringElement != null)
				return stringElement.UnformattedString;

			if (value is bool)
				return (bool)value ? "TRUE" : "FALSE";

			if (value is double)
				return NumberToString((double)value, culture);

			if (IsErrorHelper(value))
				return ToErrorValueHelper(value).ToString();

			if (IsNumeric(value))
				return NumberToString(Convert.ToDouble(value, CultureInfo.InvariantCulture), culture);

			IFormattable formattable = value as IFormattable;
			if (formattable != null)
				return formattable.ToString(null, culture);

			return value.ToString();
		}

		private static string NumberToString(double value, CultureInfo culture)
		{
			return value.ToString("G15", culture);
		}

		#endregion // ToString

		#region Helpers

		private static bool IsNullValue(object value)
		{
			return value == null || value is DBNull;
		}

		private static bool IsNumeric(object value)
		{
			return value is double || value is int || value is float || value is decimal || value is long
				|| value is short || value is byte || value is uint || value is ulong || value is ushort || value is sbyte;
		}

		/// <summary>
		/// What an empty value compares as next to a value of the given type.
		/// </summary>
		private static object GetEmptyEquivalent(object other)
		{
			if (other is bool)
				return false;

			if (IsStringHelper(other))
				return string.Empty;

			return 0d;
		}

		/// <summary>
		/// The order of types in comparisons: numbers, text, booleans, errors.
		/// </summary>
		private static int GetTypeRank(object value)
		{
			if (IsStringHelper(value))
				return 1;

			if (value is bool)
				return 2;

			if (IsErrorHelper(value))
				return 3;

			return 0;
		}

		private void ThrowConversionError()
		{
			ExcelCalcErrorValue error = this.ToErrorValue();

			if (error == null)
				error = new ExcelCalcErrorValue(ExcelCalcErrorCode.Value);

			error.RaiseException();
		}

		private void ThrowError(ExcelCalcErrorCode code)
		{
			new ExcelCalcErrorValue(code).RaiseException();
		}

		#endregion // Helpers

		#endregion // Methods
	}
}
