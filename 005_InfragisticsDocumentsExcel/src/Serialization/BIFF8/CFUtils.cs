/*
 * Looks up the Worksheet held on the Excel 2003 load manager's context stack, for BIFF8
 * conditional-format reading, and gives null when there is none.
 */
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    internal static class CFUtils
    {
        #region GetWorksheet

        public static Worksheet GetWorksheet(WorkbookLoadManagerExcel2003 loadManager, bool assert = true)
        {
            var sheet = loadManager.ContextStack.Get<Worksheet>();
            // Callers must handle null when no worksheet is on the stack.
            if (null == sheet)
            {
                return null;
            }
            return sheet;
        }

        #endregion GetWorksheet
    } 
}
