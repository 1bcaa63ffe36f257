namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Index of a value with some context.
    /// </summary>
    internal struct ArrayValueContext
    {
        /// <summary>
        /// Containing row used to get a value from a <see cref="FormulaArrayProxy"/>.
        /// </summary>
        public readonly WorksheetRow OwnerRow;

        /// <summary>
        /// The zero-based index of the column (range / array).
        /// </summary>
        public readonly int X;

        /// <summary>
        /// The zero-based index of the row (range / array).
        /// </summary>
        public readonly int Y;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ArrayValueContext(int x, int y)
        {
            // Contexts built from coordinates alone carry no owner row; code reading OwnerRow must
            // handle null.
            this.OwnerRow = null;
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ArrayValueContext(WorksheetRow ownerRow, int x, int y)
        {
            this.OwnerRow = ownerRow;
            this.X = x;
            this.Y = y;
        }
    }
}
