using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An error value of a cell, such as #REF! or #N/A. There is one instance of each error, so
	/// errors can be compared by reference.
	/// </summary>
	public sealed class ErrorValue
	{
		#region Static Instances

		/// <summary>#NULL!: ranges that do not intersect.</summary>
		public static readonly ErrorValue EmptyCellRangeIntersection = new ErrorValue(0x00, "#NULL!", ExcelCalcErrorCode.Null);

		/// <summary>#DIV/0!: division by zero.</summary>
		public static readonly ErrorValue DivisionByZero = new ErrorValue(0x07, "#DIV/0!", ExcelCalcErrorCode.Div);

		/// <summary>#VALUE!: an argument or operand of the wrong type.</summary>
		public static readonly ErrorValue WrongOperandType = new ErrorValue(0x0F, "#VALUE!", ExcelCalcErrorCode.Value);

		/// <summary>#REF!: a reference that is not valid.</summary>
		public static readonly ErrorValue InvalidCellReference = new ErrorValue(0x17, "#REF!", ExcelCalcErrorCode.Reference);

		/// <summary>#NAME?: a name that is not recognized.</summary>
		public static readonly ErrorValue WrongFunctionName = new ErrorValue(0x1D, "#NAME?", ExcelCalcErrorCode.Name);

		/// <summary>#NUM!: a number out of range.</summary>
		public static readonly ErrorValue ValueRangeOverflow = new ErrorValue(0x24, "#NUM!", ExcelCalcErrorCode.Num);

		/// <summary>#N/A: no value is available.</summary>
		public static readonly ErrorValue ArgumentOrFunctionNotAvailable = new ErrorValue(0x2A, "#N/A", ExcelCalcErrorCode.NA);

		/// <summary>
		/// A formula that refers to itself. It is shown as 0 and is not a code of the file formats.
		/// </summary>
		public static readonly ErrorValue Circularity = new ErrorValue(0xFF, "0", ExcelCalcErrorCode.Circularity);

		private static readonly ErrorValue[] AllValues = new ErrorValue[]
		{
			EmptyCellRangeIntersection, DivisionByZero, WrongOperandType, InvalidCellReference,
			WrongFunctionName, ValueRangeOverflow, ArgumentOrFunctionNotAvailable,
		};

		#endregion // Static Instances

		#region Member Variables

		private readonly byte _value;
		private readonly string _text;
		private readonly ExcelCalcErrorCode _code;

		#endregion // Member Variables

		#region Constructor

		private ErrorValue(byte value, string text, ExcelCalcErrorCode code)
		{
			this._value = value;
			this._text = text;
			this._code = code;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// The error stored in the binary format as <paramref name="value"/>; an unknown code gives #N/A.
		/// </summary>
		internal static ErrorValue FromValue(byte value)
		{
			foreach (ErrorValue errorValue in AllValues)
			{
				if (errorValue._value == value)
					return errorValue;
			}

			return ArgumentOrFunctionNotAvailable;
		}

		/// <summary>
		/// The error whose text is <paramref name="text"/> (such as #REF!), or null.
		/// </summary>
		internal static ErrorValue FromString(string text)
		{
			foreach (ErrorValue errorValue in AllValues)
			{
				if (string.Equals(errorValue._text, text, StringComparison.OrdinalIgnoreCase))
					return errorValue;
			}

			return null;
		}

		/// <summary>
		/// The error with the calculation error code <paramref name="code"/>.
		/// </summary>
		internal static ErrorValue FromCalcErrorCode(ExcelCalcErrorCode code)
		{
			if (code == ExcelCalcErrorCode.Circularity)
				return Circularity;

			foreach (ErrorValue errorValue in AllValues)
			{
				if (errorValue._code == code)
					return errorValue;
			}

			return ArgumentOrFunctionNotAvailable;
		}

		/// <summary>
		/// The error as the calculation engine's error value.
		/// </summary>
		internal ExcelCalcErrorValue ToCalcErrorValue()
		{
			return new ExcelCalcErrorValue(this._code);
		}

		/// <summary>
		/// The text of the error, such as #DIV/0!.
		/// </summary>
		public override string ToString()
		{
			return this._text;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// The code of the error in the binary format.
		/// </summary>
		internal byte Value
		{
			get { return this._value; }
		}

		#endregion // Properties
	}
}
