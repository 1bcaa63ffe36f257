/*
 * Represents the binary addition operator as two shared instances, one for the value token class
 * and one for the array class. Precedence 6 and a fixed "+" string are used when formulas are
 * written out. The class can't be changed after creation, because the TokenClass setter does
 * nothing.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    #region AddOperator

    internal class AddOperator : BinaryOperatorToken
	{
		#region Static
		
        /// <summary>
        /// The constructor is private, so these two are the only instances. Callers pick one by the
        /// token class they need.
        /// </summary>
        public static readonly AddOperator Instance = new AddOperator(TokenClass.Value);
        public static readonly AddOperator InstanceArrayClass = new AddOperator(TokenClass.Array);


        #endregion Static

        #region Constructor
        private AddOperator(TokenClass tokenClass) : base(tokenClass)
        {
        } 
        #endregion Constructor

        #region Precedence
        public override int Precedence
        {
            get { return 6; }
        } 
        #endregion Precedence

        #region Token
        public override FormulaUtilities.Tokens.Token Token
        {
            get { return Token.Add; }
        } 
        #endregion Token

        #region TokenClass

        /// <summary>
        /// The setter is a no-op, so shared instances never change class. Use the other static
        /// instance to get a different class.
        /// </summary>
        public override TokenClass TokenClass
		{
			// attempting to set the token class on this operator doesnt do anything
			set{}
		} 

        #endregion TokenClass

        #region ToString
        public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
        {
			return "+";
        } 
        #endregion ToString
    } 
    #endregion AddOperator
}
