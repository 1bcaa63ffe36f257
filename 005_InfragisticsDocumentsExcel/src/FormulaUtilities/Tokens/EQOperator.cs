/*
 * The = comparison operator as a binary token with precedence 8. With a private constructor, only
 * the value-class and array-class singletons exist.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    #region EQOperator Class

    internal class EQOperator : BinaryOperatorToken
    {
		#region Constructor

		private EQOperator(TokenClass tokenClass)
			: base(tokenClass)
        {
        }
		#endregion // Constructor

		#region Singleton Instances

		public static readonly EQOperator Instance = new EQOperator(TokenClass.Value);
		public static readonly EQOperator InstanceArrayClass = new EQOperator(TokenClass.Array);

		#endregion // Singleton Instances

		#region Base Overrides

		public override int Precedence
        {
            get { return 8; }
        }

        public override Token Token
        {
            get { return Token.EQ; }
        }

		/// <summary>
		/// Assignments to TokenClass are dropped, so callers cannot alter either singleton's class;
		/// reads fall through to the base.
		/// </summary>
		public override TokenClass TokenClass
		{
			set { }
		}

		public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
		{
			return "=";
		}
		#endregion // Base Overrides
	}

    #endregion // EQOperator Class
}
