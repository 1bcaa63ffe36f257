/*
 * A quick-table row variant that marks a divider: it adds only the Inner flag to the row and
 * reports its own element type. A traversal enters the divider, visits each of its cells, then
 * exits.
 */
using System;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    /// <summary>
    /// <c>IQuickTableDivider</c> implementation.
    /// </summary>
    internal class QuickTableDivider : QuickTableRow, IQuickTableDivider
    {
        #region Construction

        public QuickTableDivider( Report report, QuickTable table )
            : base( report, table )
        {
        }

        #endregion Construction

        #region Member variables

        /// <summary>
        /// Backs Inner; false by default, with no validation and no other use in this class.
        /// </summary>
        private bool _inner;

        #endregion // Member variables

        #region IQuickTableDivider Members

        /// <summary>
        /// Inner property gets or sets a value specifying whether the divider represents an inner divider.
        /// The default value is <b>false</b>.
        /// </summary>
        public bool Inner
        {
            get
            {
                return _inner;
            }
            set
            {
                _inner = value;
            }
        }
        #endregion // IQuickTableDivider Members

        #region document.Report.Element overrides

        public override ElementType Type
        {
            get
            {
                return ElementType.QuickTableDivider;
            }
        }

        /// <summary>Visitor support.</summary>
        public override void Process( Visitor visitor )
        {
            visitor.Process( this );

            // Cells are visited in collection order between Process and Exit, so a visitor sees
            // them nested inside the divider.
            foreach ( QuickTableCell cell in _cells )
            {
                cell.Process( visitor );
            }

            visitor.Exit( this );
        }
        #endregion // document.Report.Element overrides
    }
}
