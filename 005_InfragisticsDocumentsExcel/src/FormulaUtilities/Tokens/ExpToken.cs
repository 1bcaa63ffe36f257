using System;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region ExpToken Class

	/// <summary>
	/// Represents a reference that is used to reference the result of an array or stored a result of a shared formula.
	/// </summary>
	/// <remarks>This reference token will need to be converted before serializing so that the parent worksheet, start row, and start column are specifically indicated.
	/// </remarks>
	internal class ExpToken : SpecialFormulaToken
    {
        #region Member Variables

        /// <summary>
        /// Left at the struct default when the parameterless constructor is used.
        /// </summary>
        private CellAddress cellAddress;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Uses the Control class, not a value or reference class, even though IsCellReference is
        /// true.
        /// </summary>
        public ExpToken() : base(TokenClass.Control)
        {
        }

        /// <summary>
        /// The column comes first here, but the row comes first in CellAddress. For example,
        /// ExpToken(2, 5) points at row 5, column 2, and both parts are stored as relative.
        /// </summary>
        public ExpToken(short firstColumn, int firstRow) : this(new CellAddress(firstRow, false, firstColumn, false))
        {
        }

        public ExpToken(CellAddress cellAddress)
            : this()
        {
			this.cellAddress = cellAddress;
        }

        #endregion // Constructor

        #region IToken Members

        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitExpToken(this);
        }

        /// <summary>
        /// Visitor Accept that has a result value.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitExpToken(this);
        }

        /// <summary>
        /// Accept the visitor which has a result value and an argument.
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitExpToken(this, argument);
        }
        #endregion // IToken Members

        #region Base Overrides

		// This class has the potential of referencing more than one row or cell, but it refers to the
		// upper-left anchor cell of the range whose formula this represents (e.g. A1 of A1:B2).
		public override bool IsCellReference
		{
			get { return true; }
		}

		public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
        {
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

			// The address carries no sheet of its own. The same address on different worksheets
			// names different cells, so both contexts must share one worksheet.
			if (sourceContext.Worksheet != comparisonContext.Worksheet)
				return false;

			ExpToken comparisonExpToken = (ExpToken)comparisonToken;

            // Compared by value, using CellAddress.Equals.
            return this.cellAddress.Equals(comparisonExpToken.cellAddress);
        }

        public override Token Token
        {
            get { return Token.Exp; }
        }

        public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
        {
            // Produces diagnostic text, not formula syntax that can be parsed back. The address is
            // printed with the false option.
            return "<Array Interior Or Shared Formula, Source: " + this.cellAddress.ToString(context, false) + ">";
        }

        #endregion // Base Overrides

        #region Public Properties

		/// <summary>
		/// Gets or sets a <see cref="CellAddress"/> structure that indicates the first cell in the associated range.
		/// This is typically the anchor cell of the range (top/left cell).
		/// </summary>
		public CellAddress CellAddress
		{
			get { return this.cellAddress; }
			set { this.cellAddress = value; }
		}

		#endregion // Public Properties
	}

	#endregion // ExpToken Class
}
