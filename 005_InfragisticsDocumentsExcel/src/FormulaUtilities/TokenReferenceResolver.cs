/*
 * Links each IF and CHOOSE call in a postfix token list to the attribute and skip tokens that
 * belong to it. As the base evaluator walks the list, the Visit overrides push AttrIf and
 * AttrChoose tokens onto one stack and AttrSkip tokens, with their list index, onto another. When
 * an optimizable selector function is evaluated, its attribute token is popped. The skip indexes
 * for its arguments are stored on that attribute token, and each skip token gets the function's
 * index. The other Evaluate overrides just hand the token back, since only the walk matters. One
 * instance per thread is reused, so Initialize must come before a walk and Reset after it.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// Class used to walk an evaluate a formula token collection to find SELECTOR functions (IF and CHOOSE) that have pointers to function/tFunction pairs.
	/// </summary>
	internal class TokenReferenceResolver : FormulaTokenEvaluator<FormulaToken>
	{
		#region Fields

		/// <summary>
		/// Each thread keeps its own resolver, and Initialize reuses it, so the stacks carry over
		/// between formulas on that thread unless Reset clears them.
		/// </summary>
		[ThreadStatic]
		private static TokenReferenceResolver _instance;

		/// <summary>
		/// Holds AttrIf and AttrChoose tokens in visit order. In postfix order an inner IF is
		/// evaluated before an outer one, so each pop pairs a function with its own attribute
		/// token.
		/// </summary>
		private Stack<FormulaToken> _ifAndChooseTokens = new Stack<FormulaToken>();
		/// <summary>
		/// Pending skip tokens, paired with the list index at which each was visited.
		/// </summary>
		private Stack<SkipTokenInfo> _skipTokens = new Stack<SkipTokenInfo>();
		/// <summary>
		/// The list walked by the base evaluator; Initialize sets it and Reset clears it.
		/// </summary>
		private FormulaToken[] _postfixTokenList;

		#endregion // Fields

		#region Private

		/// <summary>
		/// Instances come only from Initialize.
		/// </summary>
		private TokenReferenceResolver()
		{
		}

		#endregion // Private

		#region Overrides

		#region EvaluateBinaryOperatorToken

		/// <summary>
		/// Operator, operand and paren results are just the token itself, because the resolver
		/// needs no computed values.
		/// </summary>
		protected override FormulaToken EvaluateBinaryOperatorToken( BinaryOperatorToken token, FormulaToken firstOperand, FormulaToken secondOperand )
		{
			return token;
		}

		#endregion // EvaluateBinaryOperatorToken

		#region EvaluateFunctionToken

		protected override FormulaToken EvaluateFunctionToken( IFunctionToken token, FormulaToken functionName, FormulaToken[] arguments )
		{
			FunctionVOperator funcVToken = token as FunctionVOperator;

			// Only optimizable selectors are handled. The Count check keeps Pop from throwing when
			// no attribute token is pending.
			if ( funcVToken != null && funcVToken.Function.IsOptimizableSelector && _ifAndChooseTokens.Count > 0 )
			{
				int funcId = funcVToken.Function.ID;

				if ( funcId == 1 )
				{
					// IF - 1
					AttrIfToken attrIfToken = _ifAndChooseTokens.Pop() as AttrIfToken;

					if ( attrIfToken == null )
					{
						OnError();
						return token.FormulaToken;
					}

					// The lists are cleared first, so resolving the same formula again does not
					// add the indexes twice.
					attrIfToken.SkipTokenIndexes.Clear();
					attrIfToken.IfFunctionIndex = _currentTokenIndex;

					/// Get the number of skip tokens based on the number of arguments, and add their indexes to the if token
					for ( int i = 1; i < arguments.Length; i ++ )
					{
						// IF(a,b,c) has three arguments, so the loop pops two skip tokens, newest
						// first. Inserting each at position 0 puts the indexes back in list order.
						SkipTokenInfo skipTokenInfo = _skipTokens.Pop();
						attrIfToken.SkipTokenIndexes.Insert( 0, skipTokenInfo.Index );
						skipTokenInfo.Token.OwningSelectorFunctionIndex = _currentTokenIndex;
					}
				}
				else if ( funcId == 100 )
				{
					// CHOOSE - 100
					AttrChooseToken chooseTokenWithSkipIndices = _ifAndChooseTokens.Pop() as AttrChooseToken;

					// Unlike the IF branch, a mismatched top token here returns without calling
					// OnError.
					if ( chooseTokenWithSkipIndices == null )
					{
						return token.FormulaToken;
					}

					chooseTokenWithSkipIndices.SkipTokenIndexes.Clear();
					chooseTokenWithSkipIndices.ChooseFunctionIndex = _currentTokenIndex;

					// Get the number of skip tokens based on the number of arguments - 1, and add their indexes to the choose token. Argument 1 does not have an associated skip token.
					for ( int i = 1; i < arguments.Length; i ++ )
					{
						// CHOOSE(i,x,y,z) has four arguments, so the loop pops three skip tokens.
						// The index argument has none.
						SkipTokenInfo skipTokenInfo = _skipTokens.Pop();
						chooseTokenWithSkipIndices.SkipTokenIndexes.Insert( 0, skipTokenInfo.Index );
						skipTokenInfo.Token.OwningSelectorFunctionIndex = _currentTokenIndex;
					}
				}
			}

			return token.FormulaToken;
		}

		#endregion // EvaluateFunctionToken

		#region EvaluateOperandToken

		protected override FormulaToken EvaluateOperandToken( OperandToken token )
		{
			return token;
		}

		#endregion // EvaluateOperandToken

        #region EvaluateParenToken

        protected override FormulaToken EvaluateParenToken(ParenToken token, FormulaToken contents)
        {
            return token;
        }

        #endregion // EvaluateParenToken

		#region EvaluateUnaryOperatorToken

		protected override FormulaToken EvaluateUnaryOperatorToken( UnaryOperatorToken token, FormulaToken operand )
		{
			return token;
		}

        #endregion // EvaluateUnaryOperatorToken

        #region PostfixTokenList

        /// <summary>
        /// The base evaluator walks this list, which Initialize supplied.
        /// </summary>
        protected override FormulaToken[] PostfixTokenList
        {
            get { return _postfixTokenList; }
        }

        #endregion // PostfixTokenList

        #region Reset

        /// <summary>
        /// Clears both stacks and the list, so a walk that ended early leaves nothing behind for
        /// the next formula on this thread.
        /// </summary>
        public override void Reset()
        {
            _ifAndChooseTokens.Clear();
			_postfixTokenList = null;
			_skipTokens.Clear();
            base.Reset();
        }

        #endregion // Reset

        #region VisitAttrChooseToken

        public override bool VisitAttrChooseToken( AttrChooseToken token )
		{
			// Returning true lets the walk go on past attribute tokens.
			_ifAndChooseTokens.Push( token );
			return true;
		}

        #endregion // VisitAttrChooseToken

        #region VisitAttrIfToken

        public override bool VisitAttrIfToken( AttrIfToken token )
		{
			_ifAndChooseTokens.Push( token );
			return true;
		}

        #endregion // VisitAttrIfToken

        #region VisitAttrSkipToken

        public override bool VisitAttrSkipToken( AttrSkipToken token )
		{
			// The index is taken now, at the skip token's own position, because the owning
			// function is reached later in the walk.
			_skipTokens.Push( new SkipTokenInfo( token, _currentTokenIndex ) );
			return true;
		}

        #endregion // VisitAttrSkipToken

        #endregion // Overrides

        #region Static

        #region Initialize

        /// <summary>
        /// Resolves the context formula's own postfix list.
        /// </summary>
        public static TokenReferenceResolver Initialize(FormulaContext context)
        {
			return Initialize( context, context.Formula.PostfixTokenList );
		}

		public static TokenReferenceResolver Initialize( FormulaContext context, FormulaToken[] postfixTokenList )
		{
			// Creates the thread's instance lazily. Later calls only swap the list and context.
			if ( _instance == null )
				_instance = new TokenReferenceResolver();

			_instance._postfixTokenList = postfixTokenList;
            _instance.Context = context;
            return _instance;
        }

        #endregion // Initialize

        #endregion // Static

		#region SkipTokenInfo struct

		/// <summary>
		/// Stores a skip token with the list index where it was visited, so the selector can record
		/// both.
		/// </summary>
		struct SkipTokenInfo
		{
			public readonly AttrSkipToken Token;
			public readonly ushort Index;

			public SkipTokenInfo( AttrSkipToken token, ushort index )
			{
				this.Token = token;
				this.Index = index;
			}
		}

		#endregion // SkipTokenInfo struct
    }
}
