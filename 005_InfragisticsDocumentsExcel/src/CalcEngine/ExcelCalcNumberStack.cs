using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The stack of values that a formula evaluates on. Operands are pushed in formula order, and a
	/// function pops its arguments (the last argument first) and pushes its result.
	/// </summary>
	public class ExcelCalcNumberStack
	{
		#region Member Variables

		private readonly List<ExcelCalcValue> _values = new List<ExcelCalcValue>();
		private readonly IExcelCalcReference _formulaOwner;
		private readonly SingleTargetFormula _currentFormula;
		private readonly List<ExcelCalcFunction> _evaluatingFunctions = new List<ExcelCalcFunction>();

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the stack for evaluating <paramref name="formula"/> for the reference <paramref name="formulaOwner"/>.
		/// </summary>
		internal ExcelCalcNumberStack(IExcelCalcReference formulaOwner, SingleTargetFormula formula)
		{
			this._formulaOwner = formulaOwner;
			this._currentFormula = formula;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// The number of values on the stack.
		/// </summary>
		public int Count()
		{
			return this._values.Count;
		}

		/// <summary>
		/// Removes the value on top of the stack and returns it.
		/// </summary>
		public ExcelCalcValue Pop()
		{
			int index = this._values.Count - 1;

			if (index < 0)
				throw new InvalidOperationException();

			ExcelCalcValue value = this._values[index];
			this._values.RemoveAt(index);
			return value;
		}

		/// <summary>
		/// Returns the value on top of the stack without removing it.
		/// </summary>
		public ExcelCalcValue Peek()
		{
			int index = this._values.Count - 1;

			if (index < 0)
				throw new InvalidOperationException();

			return this._values[index];
		}

		/// <summary>
		/// Puts a value on top of the stack.
		/// </summary>
		public void Push(ExcelCalcValue value)
		{
			this._values.Add(value);
		}

		/// <summary>
		/// Removes values from the top until only <paramref name="count"/> are left.
		/// </summary>
		public void Reset(int count)
		{
			if (count < 0)
				count = 0;

			if (count < this._values.Count)
				this._values.RemoveRange(count, this._values.Count - count);
		}

		/// <summary>
		/// Called before a function is evaluated on this stack.
		/// </summary>
		internal void OnBeforeFunctionEvaluation(ExcelCalcFunction function, int argumentCount)
		{
			this._evaluatingFunctions.Add(function);
		}

		/// <summary>
		/// Called after the function last passed to <see cref="OnBeforeFunctionEvaluation"/> is evaluated.
		/// </summary>
		internal void OnAfterFunctionEvaluation()
		{
			if (this._evaluatingFunctions.Count > 0)
				this._evaluatingFunctions.RemoveAt(this._evaluatingFunctions.Count - 1);
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// The culture of the workbook being calculated, else the current culture.
		/// </summary>
		public CultureInfo Culture
		{
			get
			{
				Workbook workbook = this.Workbook;

				if (workbook != null)
					return workbook.CultureResolved;

				return CultureInfo.CurrentCulture;
			}
		}

		/// <summary>
		/// The formula being evaluated.
		/// </summary>
		internal SingleTargetFormula CurrentFormula
		{
			get { return this._currentFormula; }
		}

		/// <summary>
		/// The function being evaluated, or null between functions.
		/// </summary>
		internal ExcelCalcFunction CurrentFunction
		{
			get { return this._evaluatingFunctions.Count == 0 ? null : this._evaluatingFunctions[this._evaluatingFunctions.Count - 1]; }
		}

		/// <summary>
		/// The reference whose formula is being evaluated.
		/// </summary>
		public IExcelCalcReference FormulaOwner
		{
			get { return this._formulaOwner; }
		}

		/// <summary>
		/// Whether the formula is evaluated inside a selector function (IF or CHOOSE) whose unused
		/// branches are skipped.
		/// </summary>
		internal bool IsInOptimizableSelector { get; set; }

		/// <summary>
		/// The cell whose formula is being evaluated, or null when the owner is not a cell.
		/// </summary>
		internal CellCalcReference OwningCell
		{
			get { return ExcelCalcEngine.GetResolvedReference(this._formulaOwner) as CellCalcReference; }
		}

		/// <summary>
		/// The workbook being calculated, or null when the owner is not in a workbook.
		/// </summary>
		public Workbook Workbook
		{
			get
			{
				RefBase reference = ExcelCalcEngine.GetResolvedReference(this._formulaOwner) as RefBase;
				return reference == null ? null : reference.Workbook;
			}
		}

		#endregion // Properties
	}
}
