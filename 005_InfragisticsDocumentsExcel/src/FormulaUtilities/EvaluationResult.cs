using System;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// The outcome of evaluating a formula's tokens with a <see cref="Tokens.FormulaTokenEvaluator{TStackItem}"/>:
	/// the result, or the index of the token the evaluation stopped at.
	/// </summary>
	internal class EvaluationResult<T>
	{
		private readonly bool _completed;
		private readonly T _result;
		private readonly ushort? _tokenWithErrorIndex;

		/// <summary>
		/// A completed evaluation with its result.
		/// </summary>
		public EvaluationResult(T result)
		{
			this._completed = true;
			this._result = result;
		}

		/// <summary>
		/// An evaluation that did not complete; <paramref name="tokenWithErrorIndex"/> is the token
		/// it stopped at, or null when the tokens did not leave exactly one result.
		/// </summary>
		public EvaluationResult(ushort? tokenWithErrorIndex)
		{
			this._completed = false;
			this._tokenWithErrorIndex = tokenWithErrorIndex;
		}

		/// <summary>Whether the evaluation completed.</summary>
		public bool Completed
		{
			get { return this._completed; }
		}

		/// <summary>The result; the default value when the evaluation did not complete.</summary>
		public T Result
		{
			get { return this._result; }
		}

		/// <summary>The index of the token the evaluation stopped at, or null.</summary>
		public ushort? TokenWithErrorIndex
		{
			get { return this._tokenWithErrorIndex; }
		}
	}
}
