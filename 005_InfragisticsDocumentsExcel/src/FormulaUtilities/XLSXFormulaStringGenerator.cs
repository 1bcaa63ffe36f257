using System;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// Class used to walk an evaluate a formula token collection and generate the corresponding formula string.
	/// </summary>
	internal class XLSXFormulaStringGenerator : FormulaStringGenerator
	{
		#region Constants

		public const string AddInFunctionNamePrefix = "_xll.";
		public const string FutureFunctionNamePrefix = "_xlfn.";
		/// <summary>
		/// This prefix replaces the plain future prefix when a function also needs the conflict
		/// prefix, giving "_xlfn._xlws." followed by the name.
		/// </summary>
		public const string FutureConflictFunctionNamePrefix = "_xlfn._xlws.";

		#endregion Constants

		#region Fields

		/// <summary>
		/// One generator per thread, reused by Initialize, so each use must finish before the same
		/// thread starts another.
		/// </summary>
		[ThreadStatic]
		private static XLSXFormulaStringGenerator _instance;
		private Serialization.GetFormulaStringInfo _getReferenceStringContext;

		#endregion Fields

		#region Private

		private XLSXFormulaStringGenerator()
		{
		}

		#endregion Private

		#region Methods

		#region CreateFunctionNameStackItem
		protected override string CreateFunctionNameStackItem( IFunctionToken token, string functionName )
		{
			FunctionOperator operatorToken = token as FunctionOperator;
			
			// Only add-in functions get a prefix; all other functions keep their name as given.
			if ( operatorToken != null && operatorToken.Function.IsAddIn )
			{
				// Add-in functions without this flag get "_xll.". Flagged functions get a future
				// prefix only when they need one, and otherwise get no prefix.
				if ( !operatorToken.Function.IsExcel2007OnlyFunction )
				{
					// This is necessary for addin functions that are not part of a spec function.
					//
					functionName = AddInFunctionNamePrefix + functionName;

				}
				else if( operatorToken.Function.NeedsFutureFunctionPrefix )
				{
					if( operatorToken.Function.NeedsConflictFunctionPrefix )
					{
						functionName = FutureConflictFunctionNamePrefix + functionName;
					}
					else
					{
						functionName = FutureFunctionNamePrefix + functionName;
					}
				}
			}

			return functionName;
		}
		#endregion // CreateFunctionNameStackItem

		#region EvaluateFunctionToken
		protected override string EvaluateFunctionToken( IFunctionToken token, string functionName, string[] arguments )
		{
			Function function = token.Function;
			// The incoming name is replaced by one rebuilt from function.Name, so the prefix is
			// present whatever name the base class passed in.
			if ( function != null && function.NeedsFutureFunctionPrefix )
			{
				functionName = this.CreateFunctionNameStackItem( token, function.Name );
			}

			return base.EvaluateFunctionToken( token, functionName, arguments );
		}
		#endregion // EvaluateFunctionToken

		#region GetTokenString

		protected override string GetTokenString( FormulaToken token )
		{
			// change the nametoken to render the _xlnm prefix on built-in names
			NameToken nameToken = token as NameToken;

			if ( nameToken != null )
			{
				NamedReferenceBase name = nameToken.NamedReference;
				if ( name != null && name.IsBuiltIn )
				{
					// Built-in names must be preceded by the name of their sheet, even if the reference
					// was created from the context of that sheet, so only the scope is checked here.
					Worksheet sheet = name.Scope as Worksheet;
					// Built-in names that are not scoped to a worksheet fall through to the
					// token's own text, without "_xlnm.".
					if ( sheet != null )
					{
						// The output is the sheet reference text, then "_xlnm.", then the built-in
						// name.
						return Utilities.CreateReferenceString( null, sheet.Name ) + "_xlnm." + name.Name;
					}
				}
			}

			return token.ToString( this.Context, _getReferenceStringContext );
		}

		#endregion // GetTokenString

		#region Initialize
		/// <summary>
		/// Initializes a new instance of the XLSXFormulaStringGenerator.
		/// </summary>
		/// <param name="formula">The formula to generate a string representation.</param>
		/// <param name="getReferenceStringContext">The xl reference context that is needed to produce xlsx formula strings.</param>
		/// <returns>The thread specific XLSXFormulaStringGenerator instance configured to produce string representations for the formula with the help of the given <paramref name="getReferenceStringContext"/>.</returns>
		public static XLSXFormulaStringGenerator Initialize(Formula formula, Serialization.GetFormulaStringInfo getReferenceStringContext)
		{
			if( null == _instance )
				_instance = new XLSXFormulaStringGenerator();

			_instance._getReferenceStringContext = getReferenceStringContext;
			
			// The X1 reference mode is irrelevant here since this context does not effect the formula string, merely
			// serves as a container for local relative references (e.g., not used for xl file format I/O).
			//
			FormulaContext context = new FormulaContext(formula, CellReferenceMode.A1, CultureInfo.InvariantCulture);

			InitializeHelper( _instance, context, false );

			return _instance;
		}

		#endregion Initialize

		#region Reset

		public override void Reset()
		{
			// This drops the string info so the thread-static instance does not hold on to it
			// between uses.
			_getReferenceStringContext = null;
			base.Reset();
		}

		#endregion Reset
		
		#endregion Methods

		#region Properties

		#region ShouldIncludeEqualsSign
		protected override bool ShouldIncludeEqualsSign
		{
			// Formula text written to the file omits the leading equals sign.
			get { return false; }
		}
		#endregion ShouldIncludeEqualsSign

		#endregion Properties
	}
}
