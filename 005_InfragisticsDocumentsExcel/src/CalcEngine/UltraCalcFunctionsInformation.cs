using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#region UltraCalcInformationFunctionBase

	/// <summary>
	/// Base for the functions that test what kind of value their one argument is (ISTEXT,
	/// ISBLANK and the like); they never give an error themselves.
	/// </summary>
	internal abstract class UltraCalcInformationFunctionBase : BuiltInFunctionBase
	{
		/// <summary>Whether the value passes the test.</summary>
		protected abstract bool Test(ExcelCalcValue value);

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(this.Test(numberStack.Pop()));
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 1; }
		}
	}

	#endregion // UltraCalcInformationFunctionBase

	/// <summary>ISTEXT: whether the value is text.</summary>
	internal class UltraCalcFunctionIsText : UltraCalcInformationFunctionBase
	{
		protected override bool Test(ExcelCalcValue value) { return value.IsString; }
		public override string Name { get { return "istext"; } }
	}

	/// <summary>ISNONTEXT: whether the value is not text (empty cells included).</summary>
	internal class UltraCalcFunctionIsNonText : UltraCalcInformationFunctionBase
	{
		protected override bool Test(ExcelCalcValue value) { return !value.IsString; }
		public override string Name { get { return "isnontext"; } }
	}

	/// <summary>ISBLANK: whether the value is an empty cell.</summary>
	internal class UltraCalcFunctionIsBlank : UltraCalcInformationFunctionBase
	{
		protected override bool Test(ExcelCalcValue value) { return value.IsNull; }
		public override string Name { get { return "isblank"; } }
	}

	/// <summary>ISERROR: whether the value is any error.</summary>
	internal class UltraCalcFunctionIsError : UltraCalcInformationFunctionBase
	{
		protected override bool Test(ExcelCalcValue value) { return value.IsError; }
		public override string Name { get { return "iserror"; } }
	}

	/// <summary>ISERR: whether the value is an error other than #N/A.</summary>
	internal class UltraCalcFunctionIsErr : UltraCalcInformationFunctionBase
	{
		protected override bool Test(ExcelCalcValue value) { return value.IsError && value.ToErrorValue().Code != ExcelCalcErrorCode.NA; }
		public override string Name { get { return "iserr"; } }
	}

	/// <summary>ISNA: whether the value is the #N/A error.</summary>
	internal class UltraCalcFunctionIsNa : UltraCalcInformationFunctionBase
	{
		protected override bool Test(ExcelCalcValue value) { return value.IsError && value.ToErrorValue().Code == ExcelCalcErrorCode.NA; }
		public override string Name { get { return "isna"; } }
	}

	/// <summary>ISLOGICAL: whether the value is a boolean.</summary>
	internal class UltraCalcFunctionIsLogical : UltraCalcInformationFunctionBase
	{
		protected override bool Test(ExcelCalcValue value) { return value.IsBoolean; }
		public override string Name { get { return "islogical"; } }
	}

	/// <summary>ISREF: whether the argument is a reference.</summary>
	internal class UltraCalcFunctionIsRef : UltraCalcInformationFunctionBase
	{
		protected override bool Test(ExcelCalcValue value) { return value.IsReference && !(value.ToReference() is FormulaUtilities.CalcEngine.ExcelReferenceError); }
		public override string Name { get { return "isref"; } }

		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		}
	}

	/// <summary>ISNULL: whether the value is empty.</summary>
	internal class UltraCalcFunctionIsNull : UltraCalcInformationFunctionBase
	{
		protected override bool Test(ExcelCalcValue value) { return value.IsNull; }
		public override string Name { get { return "isnull"; } }
	}

	/// <summary>ISDBNULL: whether the value is empty (a database null).</summary>
	internal class UltraCalcFunctionIsDBNull : UltraCalcInformationFunctionBase
	{
		protected override bool Test(ExcelCalcValue value) { return value.IsNull; }
		public override string Name { get { return "isdbnull"; } }
	}

	/// <summary>NULL(): the empty value.</summary>
	internal class UltraCalcFunctionNull : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(null);
		}

		public override string Name { get { return "null"; } }
		public override int MinArgs { get { return 0; } }
		public override int MaxArgs { get { return 0; } }
	}

	/// <summary>DBNULL(): the empty value of a database.</summary>
	internal class UltraCalcFunctionDBNull : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(DBNull.Value);
		}

		public override string Name { get { return "dbnull"; } }
		public override int MinArgs { get { return 0; } }
		public override int MaxArgs { get { return 0; } }
	}

	/// <summary>IFERROR(value, value_if_error): the value, or the second argument when it is an error.</summary>
	internal class UltraCalcFunctionIfError : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue valueIfError = numberStack.Pop();
			ExcelCalcValue value = numberStack.Pop();

			ExcelCalcValue result = value.IsError ? valueIfError : value;

			// An empty result is 0, as for any formula that refers to an empty cell.
			if (result.IsNull)
				return new ExcelCalcValue(0d);

			return new ExcelCalcValue(result.GetResolvedValue());
		}

		public override string Name { get { return "iferror"; } }
		public override int MinArgs { get { return 2; } }
		public override int MaxArgs { get { return 2; } }
	}
}
