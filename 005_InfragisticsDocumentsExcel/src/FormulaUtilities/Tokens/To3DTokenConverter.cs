using System;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region To3DTokenConverter

	/// <summary>
	/// Converts tokens to 3 dimensional versions of themselves. If a token has no 3 dimensional version, the original token is returned.
	/// </summary>
	internal class To3DTokenConverter : FormulaTokenVisitor<FormulaToken>
	{
		/// <summary>
		/// There is one instance per thread, and Initialize reconfigures it. A caller holding an
		/// earlier result sees the new worksheet and context.
		/// </summary>
		[ThreadStatic]
		private static To3DTokenConverter _instance;

		#region _worksheet

		/// <summary>
		/// Every converted token is tied to this worksheet, which is set once per Initialize call.
		/// </summary>
		private WorksheetReference _worksheet;

		#endregion // _worksheet

		#region     Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="To3DTokenConverter"/>.
		/// </summary>
		private To3DTokenConverter()
		{
		}

		#endregion  // Constructor

		#region     Methods

		#region         Public

		#region             Initialize

		/// <summary>
		/// context.Worksheet must be non-null, because its Index selects the worksheet reference
		/// added to converted tokens.
		/// </summary>
		public static To3DTokenConverter Initialize(FormulaContext context)
		{
			if (_instance == null)
				_instance = new To3DTokenConverter();

			_instance.Context = context;
			// Resolved through the workbook's own reference, so converted tokens name a sheet in
			// the same workbook that holds the formula.
			_instance._worksheet = context.Workbook.CurrentWorkbookReference.GetWorksheetReference(context.Worksheet.Index);

			return _instance;
		}

		#endregion  // Initialize

		#region             OnDefaultVisit

		/// <summary>
		/// This is the <see cref="FormulaTokenVisitor&lt;TReturnType&gt;" /> default visit overload. Since most tokens cannot be converted to 3D, the DefaultVisit returns the token without 
		/// including the 3D worksheet reference.
		/// </summary>
		/// <param name="token">The token to return.</param>
		/// <returns>The token without 3D conversion.</returns>
		public override FormulaToken DefaultVisit(FormulaToken token)
		{
			// Non-reference tokens and tokens already in 3D form take this path, and conversion
			// never adds a second sheet to them. The Ref/Area visitors keep the address or range
			// as given, so N tokens stay in offset form after they gain a worksheet.
			return token;
		} 

		#endregion  // OnDefaultVisit

		#region             [Visitor Overloads]

		#region                 VisitAreaNToken

		/// <summary>
		/// Visit an AreaNToken. It is converted to an Area3DNToken which refers to the worksheet containing the formula.
		/// </summary>
		/// <param name="token">The token to visit</param>
		/// <returns>The 3D version of the token.</returns>
		public override FormulaToken VisitAreaNToken(AreaNToken token)
		{
			// We assume the sheet member variable to be the one containing the formula and create an
			// Area3DN from it
			return new Area3DNToken(_worksheet, token.CellAddressRange, token.TokenClass);
		}
		#endregion  // VisitAreaNToken

		#region                 VisitAreaToken

		/// <summary>
		/// Visit an AreaToken. It is converted to an Area3DToken which refers to the worksheet containing the formula.
		/// </summary>
		/// <param name="token">The token to visit</param>
		/// <returns>The 3D version of the token.</returns>
		public override FormulaToken VisitAreaToken(AreaToken token)
		{
			// We assume the sheet member variable to be the one containing the formula and create an
			// Area3D from it
			return new Area3DToken(_worksheet, token.CellAddressRange, token.TokenClass);
		}
		#endregion  // VisitAreaToken

		#region                 VisitRefNToken

		/// <summary>
		/// Visit a RefN token. It is converted to a Ref3DN token which refers to the worksheet containing the formula.
		/// </summary>
		/// <param name="token">The token to visit</param>
		/// <returns>The 3D version of the token.</returns>
		public override FormulaToken VisitRefNToken(RefNToken token)
		{
			// convert it
			// We assume the sheet member variable to be the one containing the formula and create a
			// Ref3DN from it
			return new Ref3DNToken(_worksheet, token.CellAddress, token.TokenClass);
		}
		#endregion  // VisitRefNToken

		#region                 VisitRefToken

		/// <summary>
		/// Visit a Ref token. It is converted to a Ref3D token which refers to the worksheet containing the formula.
		/// </summary>
		/// <param name="token">The token to visit</param>
		/// <returns>The 3D version of the token.</returns>
		public override FormulaToken VisitRefToken(RefToken token)
		{
			// We assume the sheet member variable to be the one containing the formula and create a
			// Ref3D from it
			return new Ref3DToken(_worksheet, token.CellAddress, token.TokenClass);
		}

		#endregion  // VisitRefToken

		#endregion  // Visitor Overloads

		#endregion  // Public

		#endregion  // Methods
	}

	#endregion  // To3DTokenConverter
}
