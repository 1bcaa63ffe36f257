using System;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    /// <summary>
    /// <c>IQuickTableFooter</c> implementation
    /// </summary>
    internal class QuickTableFooter : QuickTableRow, IQuickTableFooter
    {
        #region Construction

        public QuickTableFooter( Report report, QuickTable table )
            : base( report, table )
        {
        }

        #endregion Construction

        #region Member variables

        /// <summary>
        /// False by default. This class only stores the value; any repeating of the footer happens
        /// elsewhere.
        /// </summary>
        private bool _repeat;
        #endregion // Member variables

        #region IQuickTableFooter Members

        /// <summary>
        /// Repeat property gets or sets a value that indicates that the footer row should be
        /// repeated on every new logical page. The default value is <c>false</c>.
        /// </summary>
        public bool Repeat
        {
            get
            {
                return _repeat;
            }
            set
            {
                _repeat = value;
            }
        }
        #endregion // IQuickTableFooter Members

        #region document.Report.Element overrides

        /// <summary>Visitor support.</summary>
        public override void Process( Visitor visitor )
        {
            visitor.Process( this );

            // Each cell is visited between Process and Exit, so a visitor sees the cells as nested
            // inside the footer row.
            foreach ( QuickTableCell cell in _cells )
            {
                cell.Process( visitor );
            }

            visitor.Exit( this );
        }

        /// <summary>
        /// Returns Element type.
        /// </summary>
        public override ElementType Type
        {
            get
            {
                return ElementType.QuickTableFooter;
            }
        }
        #endregion // document.Report.Element overrides
    }
}
