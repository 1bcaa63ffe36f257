namespace Infragistics.Documents.Excel.FormulaUtilities
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
	using Infragistics.Documents.Excel.Serialization;

	/// <summary>
	/// Generates the string representation of a formula from the FormulaTokens returned by a FormulaParser.
	/// </summary>
	internal class FormulaStringGenerator : FormulaTokenEvaluator<string>
	{
		#region Fields

		private const string EqualsSign = "=";

		/// <summary>
		/// There is one generator per thread. Initialize hands back the same object every time, so
		/// a second Initialize on that thread reconfigures the generator while an earlier caller
		/// may still hold it.
		/// </summary>
		[ThreadStatic]
		private static FormulaStringGenerator _instance;
		private string _cachedDecimalSeparator;
		private bool _ignoreWhitespace;

		private string[] _tokenPortionsInFormula;
		private char _unionOperatorResolved;
		private List<AttrSpaceToken> _whitespaceTokens;

		#endregion //Fields

		#region Constructor

		#region FormulaStringGenerator

		/// <summary>
		/// Constructor.
		/// </summary>
		protected FormulaStringGenerator()
		{			
			// This constructor is protected we don't want to allow 
			// instatiation by the user. 
			// The initialization is made in the initialize method     
			_whitespaceTokens = new List<AttrSpaceToken>();
		}

		#endregion //FormulaStringGenerator

		#endregion //Constructor

		#region Methods

		#region Public

		/// <summary>
		/// Sets the functionNameStackItem to the functionName
		/// </summary>		
		protected override string CreateFunctionNameStackItem(IFunctionToken token, string functionName)
		{
			return functionName;
		}

		///<summary>
		///Evaluates the formula.
		///</summary>
		///<returns>The result of the evaluation contains the status (complete or not) and the result itself.</returns>
		public override EvaluationResult<string> Evaluate()
		{
			// Whitespace left over from a previous formula must not leak into this one. The
			// per-token array is cleared, not reallocated, because the caller owns it.
			this._whitespaceTokens.Clear();

			if (this._tokenPortionsInFormula != null)
				Array.Clear(this._tokenPortionsInFormula, 0, this._tokenPortionsInFormula.Length);


			EvaluationResult<string> evalResult = base.Evaluate();
			// An incomplete result is passed on as is, without an equals sign.
			if (!evalResult.Completed)
				return evalResult;

			// The equals sign is added only once, around the whole result, so it never appears in
			// the recorded per-token portions.
			if (this.ShouldIncludeEqualsSign)
				return new EvaluationResult<string>(EqualsSign + evalResult.Result);

			return evalResult;
		}

		/// <summary>
		/// Evaluates the <i>BinaryOperatorToken</i>, given the results of its <i>firstOperand</i> and <i>secondOperand </i>.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="firstOperand">Result of token's first operand.</param>
		/// <param name="secondOperand">Result of token's second operand.</param>
		/// <returns>Result of the evaluation of given <i>BinaryOperatorToken</i>.</returns>
		protected override string EvaluateBinaryOperatorToken(BinaryOperatorToken token, string firstOperand, string secondOperand)
		{
			string whitespace = this.GetWhitespace(WhitespaceType.SpacesBeforeNextToken, WhitespaceType.CarriageReturnsBeforeNextToken);
			// The whitespace is written between the first operand and the operator, because the
			// parsed whitespace token came before the operator.
			string operationExp = string.Format("{0}{1}{2}{3}", firstOperand, whitespace, this.GetTokenString(token), secondOperand);
			this.OnTokenPortionGenerated(token, operationExp);

			return operationExp;
		}

		/// <summary>
		/// Evaluates <i>FunctionToken</i> with <i>functionName</i> as the given name of the function and 
		/// <i>arguments,</i> which specifies the result of evaluating the tokens preceding given function token.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="functionName">Name supplied by the token.</param>
		/// <param name="arguments">An array of all the arguments passed to the function.</param>
		/// <returns></returns>
		protected override string EvaluateFunctionToken(IFunctionToken token, string functionName, string[] arguments)
		{
			string whitespaceBeforeClosingParens = this.GetWhitespace(WhitespaceType.SpacesBeforeClosingParens, WhitespaceType.CarriageReturnsBeforeClosingParens);
			string whitespace = this.GetWhitespace(WhitespaceType.SpacesBeforeNextToken, WhitespaceType.CarriageReturnsBeforeNextToken);

			// Whitespace before the next token is placed ahead of the function name, not inside
			// the parentheses. Whitespace before the closing parenthesis is taken first because
			// both lookups drain the same shared list.
			StringBuilder sb = new StringBuilder(String.Format("{0}{1}(", whitespace, functionName));
			for (int i = 0; i < arguments.Length; i++)
			{
				sb.Append(arguments[i]);
				if (i != arguments.Length - 1)
				{
					// The separator is resolved from the culture's decimal separator, so arguments
					// are split by the list separator that matches the number format. A culture
					// using ',' for decimals needs another separator here to keep a function like
					// SUM(1,5;2) unambiguous.
					sb.Append(this._unionOperatorResolved);
				}
			}			
			sb.Append(String.Format("{0})", whitespaceBeforeClosingParens));			

			string functionExp = sb.ToString();

			this.OnTokenPortionGenerated(token.FormulaToken, functionExp);

			return functionExp;
		}		

		/// <summary>
		/// Evaluates operand token.
		/// </summary>
		/// <param name="token">Operand token.</param>
		/// <returns>Evaluation result for operand.</returns>
		protected override string EvaluateOperandToken(OperandToken token)
		{
			string whitespace = this.GetWhitespace(WhitespaceType.SpacesBeforeNextToken, WhitespaceType.CarriageReturnsBeforeNextToken);
			string tokenOperand = whitespace + this.GetTokenString(token);
			this.OnTokenPortionGenerated(token, tokenOperand);

			return tokenOperand;
		}

		/// <summary>
		/// Evaluates the <i>ParenToken,</i> given <i>contents,</i> which specifies the result of evaluating the token it contains.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="contents">The expression in the parenthesis.</param>
		/// <returns>The evaluation of ParenToken containing <i>contents.</i></returns>
		protected override string EvaluateParenToken(ParenToken token, string contents)
		{
			// Both lookups drain the shared whitespace list. Reading the opening-paren whitespace
			// first keeps it from being mixed with the closing-paren whitespace.
			string whitespaceBeforeOpeningParens = this.GetWhitespace(WhitespaceType.SpacesBeforeOpeningParens, WhitespaceType.CarriageReturnsBeforeOpeningParens);
			string whitespaceBeforeClosingParens = this.GetWhitespace(WhitespaceType.SpacesBeforeClosingParens, WhitespaceType.CarriageReturnsBeforeClosingParens);

			string parenExp = string.Format("{0}({1}{2})", whitespaceBeforeOpeningParens, contents, whitespaceBeforeClosingParens);
			this.OnTokenPortionGenerated(token, parenExp);

			return parenExp;
		}
		
		/// <summary>
		/// Evaluates the <i>UnaryOperatorToken,</i> given the result of evaluating <i>operand.</i>
		/// </summary>
		/// <param name="token"></param>
		/// <param name="operand">The operand on which the unary operation is going to be performed on.</param>
		/// <returns>Evaluation of the token.</returns>
		protected override string EvaluateUnaryOperatorToken(UnaryOperatorToken token, string operand)
		{
			string whitespace = this.GetWhitespace(WhitespaceType.SpacesBeforeNextToken, WhitespaceType.CarriageReturnsBeforeNextToken);
			// A right-associative operator is written before its operand, for example "-" followed
			// by "A1" gives "-A1". Otherwise the operator follows the operand, as in "A1%". The
			// leading whitespace stays attached to the operator.
			string format = token.IsRightAssociative == true ? "{0}{1}{2}" : "{2}{0}{1}";
			string unaryExp = string.Format(format, whitespace, this.GetTokenString(token),  operand);
			this.OnTokenPortionGenerated(token, unaryExp);

			return unaryExp;
		}

		/// <summary>
		/// Resets the necessary fields.
		/// </summary>
		public override void Reset()
		{
			// Clearing the caller's array reference stops the shared thread-static instance from
			// writing into it after use.
			this._cachedDecimalSeparator = null;
			this._ignoreWhitespace = false;
			this._tokenPortionsInFormula = null;
			this._unionOperatorResolved = '\0';
			this._whitespaceTokens.Clear();

			base.Reset();
		}

		#region VisitAttrSpaceToken
		/// <summary>
		/// Visit method for <i>AttrSpaceToken.</i>
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public override bool VisitAttrSpaceToken(AttrSpaceToken token)
		{
			// With whitespace ignored, nothing is collected, so every GetWhitespace call returns
			// an empty string and the formula is written compactly.
			if (!this._ignoreWhitespace)
				this._whitespaceTokens.Add(token);

			// Returning true keeps the visit going. The whitespace is not pushed as an operand and
			// only shows up through GetWhitespace.
			return true;
		}
		#endregion //VisitAttrSpaceToken

		#region VisitExpToken
		/// <summary>
		/// Visit method for <i>ExpToken.</i>
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public override bool VisitExpToken(ExpToken token)
		{
			string tokenString = this.GetTokenString(token);
			this.OnTokenPortionGenerated(token, tokenString);

			// These tokens have no operands, so their text is pushed directly as a finished stack
			// value.
			_stack.Push(tokenString);
			return true;
		}
		#endregion //VisitExpToken

		#region VisitTblToken
		/// <summary>
		/// Visit method for <i>TblToken.</i>
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public override bool VisitTblToken(TblToken token)
		{
			string tokenString = this.GetTokenString(token);
			this.OnTokenPortionGenerated(token, tokenString);

			_stack.Push(tokenString);
			return true;
		}
		#endregion //VisitTblToken

		#endregion //Public

		#region Protected

		/// <summary>
		/// Retrieves the token's string.
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		protected virtual string GetTokenString(FormulaToken token)
		{
			return token.ToString(this.Context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo.Default);
		}			

		#endregion //Protected

		#region Private

		/// <summary>
		/// Retrieves whitespace based on the given parameters.
		/// </summary>
		private string GetWhitespace(params WhitespaceType[] whitespaceTypes)
		{
			// Whitespace tokens are stored in visit order, so scanning from the end finds the ones
			// nearest the token being emitted. Each match is removed so it is used only once, and
			// it is prepended so several runs keep their source order.
			string whitespace = String.Empty;

			// We need to use the for loop backwards because we want to get the whitespace in the reverse order 
			// in which it was retrieved from _whitespaceTokens.
			// E.g. _whitespaceTokens in SUM ( 2+ 3) is ' ' (before number), ' ' (after closing parenthesis) .
			// The order of retrieving will be closing perenthesis, whitespace(' ') before closing parenthesis,
			// number, whitespace(' ') before number .

			for (int i = this._whitespaceTokens.Count - 1; i >= 0; i--)
			{
				AttrSpaceToken attr = this._whitespaceTokens[i];
				
				for (int j = 0; j < whitespaceTypes.Length; j++)
				{
					WhitespaceType whitespaceType = whitespaceTypes[j];

					if (attr.WhitespaceType == whitespaceType)
					{
						this._whitespaceTokens.RemoveAt(i);
						whitespace = this.GetTokenString(attr) + whitespace;	
						break;
					}
				}
			}

			return whitespace;
		}


		/// <summary>
		/// Initializes the thread static instance and returns it.
		/// </summary>
		/// <param name="context">The formula context.</param>
		/// <returns>Initialized thread static instance.</returns>		
		public static FormulaStringGenerator Initialize(FormulaContext context)
		{
			return FormulaStringGenerator.Initialize(context, false);
		}

		/// <summary>
		/// The array is filled by token index, so it must be at least as long as the token list. It
		/// takes whitespace into account because this overload calls Initialize without
		/// ignoreWhitespace.
		/// </summary>
		public static FormulaStringGenerator Initialize(FormulaContext context, string[] tokenPortionsInFormula)
		{
			FormulaStringGenerator evaluator = FormulaStringGenerator.Initialize(context);
			evaluator._tokenPortionsInFormula = tokenPortionsInFormula;
			return evaluator;
		}		

		public static FormulaStringGenerator Initialize(FormulaContext context, bool ignoreWhitespace)
		{
			if (_instance == null)
				_instance = new FormulaStringGenerator();

			FormulaStringGenerator.InitializeHelper(_instance, context, ignoreWhitespace);
			return _instance;
		}

		/// <summary>
		/// Helper method for initialize.
		/// </summary>
		/// <param name="generator">The string generator to initialize.</param>
		/// <param name="context"></param>
		/// <param name="ignoreWhitespace">Whether to ignore the current formula's whitespace.</param>
		protected static void InitializeHelper(FormulaStringGenerator generator, FormulaContext context, bool ignoreWhitespace)
		{			
			generator._ignoreWhitespace = ignoreWhitespace;
			// The list separator depends on the culture's decimal separator, so it is worked out
			// once per Initialize rather than once per function.
			generator._cachedDecimalSeparator = context.Culture.NumberFormat.NumberDecimalSeparator;
			generator._unionOperatorResolved = FormulaParser.GetUnionOperatorResolved(generator._cachedDecimalSeparator);	

			generator.Context = context;
		}

		private void OnTokenPortionGenerated(FormulaToken currentToken, string tokenPortionInFormula)
		{
            // Recording is optional. The portion is stored at the index of the token currently
            // being evaluated, so a later write for the same index replaces an earlier one.
            if(this._tokenPortionsInFormula != null)
				this._tokenPortionsInFormula[this._currentTokenIndex] = tokenPortionInFormula;
		}

		#endregion //Private

		#endregion //Methods

		#region Properties

		#region ShouldIncludeEqualsSign

		/// <summary>
		/// Determines whether we should include an equals sign or not.
		/// </summary>
		protected virtual bool ShouldIncludeEqualsSign
		{
			get
			{
				return true;
			}
		}

		#endregion //ShouldIncludeEqualsSign

		#endregion //Properties
	}
}
