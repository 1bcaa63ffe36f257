/*
 * Cell format proxy built from format data alone, passing null for the base constructor's other
 * two arguments.
 */
namespace Infragistics.Documents.Excel
{
    #region WorksheetDummyCellFormatProxy

    internal sealed class WorksheetDummyCellFormatProxy : WorksheetCellFormatProxy
    {
        #region Constructors

        public WorksheetDummyCellFormatProxy(WorksheetCellFormatData data)
            : base(data, null, null)
        {
        }

        #endregion

        #region Base class overrides

        /// <summary>
        /// Always returns null, so this proxy reports no owning worksheet.
        /// </summary>
        protected internal override Worksheet Worksheet { get { return null; } }

        #endregion
    }

    #endregion
}
