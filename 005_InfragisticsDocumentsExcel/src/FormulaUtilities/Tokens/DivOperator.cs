/*
 * The / division operator as a binary token with precedence 5, a smaller number than Concat's 7
 * and EQ's 8. The private constructor limits it to two shared instances, one of value class and
 * one of array class.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    #region DivOperator Class

    internal class DivOperator : BinaryOperatorToken
    {
		#region Constructor

		private DivOperator(TokenClass tokenClass)
			: base(tokenClass)
        {
        }

		#endregion // Constructor

		#region Singleton Instances

		public static readonly DivOperator Instance = new DivOperator(TokenClass.Value);
		public static readonly DivOperator InstanceArrayClass = new DivOperator(TokenClass.Array);

		#endregion // Singleton Instances

		#region Base Overrides

		public override int Precedence
        {
            get { return 5; }
        }

        public override Token Token
        {
            get { return Token.Div; }
        }

		/// <summary>
		/// The empty setter ignores assignments, keeping each shared instance's class as
		/// constructed; the getter is inherited unchanged.
		/// </summary>
		public override TokenClass TokenClass
		{
			set { }
		}

		public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
		{
			return @"/";
		}

		#endregion // Base Overrides
	}

    #endregion // DivOperator Class
}
