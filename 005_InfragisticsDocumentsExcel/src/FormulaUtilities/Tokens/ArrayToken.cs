using System;
using System.Text;
using Infragistics.Documents.Excel.FormulaUtilities.Constants;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;


namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    #region ArrayToken
    /// <summary>
    /// A constant array literal stored as values[a][b]. For values {{x,y},{z,w}}, GetCalcValue
    /// gives [0,0]=x, [0,1]=y, [1,0]=z, [1,1]=w. ToString writes "{x&lt;sep&gt;z;y&lt;sep&gt;w}".
    /// </summary>
    internal class ArrayToken : OperandToken
    {
		#region Member Variables

		// We will cache the calcmanager values since they are essentially constants and can
		// be shared rather than creating a new set of values each time.
		//
		private ExcelCalcValue[,] arrayForCalcManager;


        private Constant[][] values;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// This constructor leaves values null. GetCalcValue, IsEquivalentTo and ToString all index
		/// values[0], so a non-empty array must be set first.
		/// </summary>
		public ArrayToken(TokenClass tokenClass) : base(tokenClass)
		{
		}
		public ArrayToken(Constant[][] values) : this(TokenClass.Array)
		{
			this.values = values;
		}


		#endregion Constructor

		#region Accept

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitArrayToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitArrayToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitArrayToken( this, argument );
		}

		#endregion // Accept

		#region GetCalcValue

		public override object GetCalcValue(FormulaContext context)
		{
            if (arrayForCalcManager == null)
            {
                int rows = this.values.Length;
                // Every inner array is taken to be as long as values[0]. A shorter one throws
                // IndexOutOfRangeException here, and extra items in a longer one are ignored.
                int columns = this.values[0].Length;

                this.arrayForCalcManager = new ExcelCalcValue[rows, columns];
                for (int j = 0; j < columns; j++)
                {
                    for (int i = 0; i < rows; i++)
                    {
                        this.arrayForCalcManager[i, j] = new ExcelCalcValue(this.values[i][j].CalcValue);
                    }
                }
            }

			// The same array instance is returned on every call, so a caller that writes into it
			// changes the value for all later calls.
			return arrayForCalcManager;
		}

		#endregion GetCalcValue

		#region IsEquivalentTo

		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			if ( !base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) )
				return false;

			// The cast throws InvalidCastException if comparisonToken is not an ArrayToken.
			ArrayToken otherToken = (ArrayToken)comparisonToken;

			// Arrays must have the same number of dimensions and also the same number of elements in each dimension.
			if ( this.values.Length != otherToken.values.Length )
				return false;

			// Only the first inner array's length is compared; the others are assumed to match it.
			if ( this.values[0].Length != otherToken.values[0].Length )
				return false;

			// All constant values in the array must match as well.
			int rows = this.values.Length;
			int columns = this.values[0].Length;
			for ( int i = 0; i < columns; ++i )
			{
				for ( int j = 0; j < rows; ++j )
				{
					// Element equality is whatever Constant.Equals decides.
					if ( !this.values[j][i].Equals( otherToken.values[j][i] ) )
						return false;
				}
			}

			// If all criteria are met, we have a relative match.
			return true;
		}

		#endregion // IsEquivalentTo

		#region Token

		public override Token Token
		{
			get
			{
				// set the token based on the tokenclass
				switch (this.TokenClass)
				{
					case TokenClass.Reference: return Token.ArrayR;
					case TokenClass.Value: return Token.ArrayV;
					case TokenClass.Array: return Token.ArrayA;
						// no tArrayB token

					default: 
						// array tokens cant be blanks
						return Token.ArrayV;
				}
			}
		}
		#endregion // Token

		#region GetStringRepresentation

		public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
		{
			// The semi-colon value separator char is a hard-coded token in the formula string itself so it
			// should not translate it but it should check the culture's number group separator to see if it 
			// is also using the semi-colon in which case it must use a different value separator character.
			// Note, the xls format does not allow the consumer to use this character as a decimal separator
			// so this would only apply to xlsx files but since xlsx file still render out these separators 
			// with the single non-localized character, we will use a generic value as per this method's comment.
			string numberDecimalSeparator = context.Culture.NumberFormat.NumberDecimalSeparator;

			char separator = FormulaParser.GetMatrixValueSeparatorResolved(numberDecimalSeparator);

			// element order is rows->columns->rows->columns
			// a,b;c,d
			// a,b = ROW 1
			// c,d = ROW 2
			int columnCount = this.values.Length;
			int rowCount = this.values[0].Length;

			System.Text.StringBuilder builder = new StringBuilder( "{" );
			
			// Each ';'-separated group holds values[j][i] for every j at a fixed i. For example, 2
			// outer arrays of 3 items each give 3 groups of 2 values.
			for ( int i = 0; i < rowCount; i++ )
			{
				for ( int j = 0; j < columnCount; j++ )
				{
					// create the formula string for the constant and add the <separator>
					builder.Append( this.values[j][i].ToString( context.Culture ) );

					// if this is not the last column, then append a separtor
					if ( j != columnCount - 1 )
						builder.Append( separator );
				}
				
				// if this is not the last row, then append a separtor
				if ( i != rowCount - 1 )
					builder.Append( ';' );
			}

			builder.Append( '}' );
			return builder.ToString();
		}
		#endregion GetStringRepresentation

		#region Values
		
		public Constant[][] Values
		{
			get{ return this.values; }
			set
			{
				// The cache is cleared so the next GetCalcValue rebuilds it from the new values.
				this.values = value;
				
				// Reset the cached value.
				//
				this.arrayForCalcManager = null;
			}
		} 
		#endregion // Values
	} 
	#endregion // ArrayToken
}
