using System;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    /// <summary>
    /// <c>IQuickTableHeader</c> implementation.
    /// </summary>
    internal class QuickTableHeader : QuickTableRow, IQuickTableHeader
    {
        #region Construction

        public QuickTableHeader( Report report, QuickTable table )
            : base( report, table )
        {
        }

        #endregion Construction

        #region Member variables

        /// <summary>
        /// False by default. This class only stores the value; any repeating of the header happens
        /// elsewhere.
        /// </summary>
        private bool _repeat;
        #endregion // Member variables

        #region IQuickTableHeader Members

        /// <summary>
        /// Repeat property gets or sets a value that indicates that the header row should be
        /// repeated at the top of every new logical page. The default value is <c>false</c>.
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
        #endregion // IQuickTableHeader Members

        #region document.Report.Element overrides

        /// <summary>Visitor support.</summary>
        public override void Process( Visitor visitor )
        {
            visitor.Process( this );

            // Each cell is visited between Process and Exit, so a visitor sees the cells as nested
            // inside the header row.
            foreach ( QuickTableCell cell in _cells )
            {
                cell.Process( visitor );
            }

            visitor.Exit( this );
        }

        /// <summary>Returns the type of an element.</summary>
        public override ElementType Type
        {
            get
            {
                return ElementType.QuickTableHeader;
            }
        }
        #endregion // document.Report.Element overrides
    }
}
