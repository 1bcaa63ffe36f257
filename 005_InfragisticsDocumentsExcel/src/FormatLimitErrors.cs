/*
 * Collects error messages for one workbook. AddError appends a message and raises the flag, and
 * Reset clears both while keeping the list instance. Errors creates its list on first access.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    internal class FormatLimitErrors
    {
        bool hasErrors;
        List<string> errors;
        readonly Workbook _workbook;

        public FormatLimitErrors(Workbook workbook)
        {
            _workbook = workbook;
        }

        public void AddError(string message)
        {
            this.hasErrors = true;
            this.Errors.Add(message);
        }

        public void Reset()
        {
            this.hasErrors = false;
            // The list is created only on first access, so Reset skips the clear when no error was
            // ever read or added.
            if (this.errors != null)
                this.errors.Clear();
        }

        public List<string> Errors
        {
            get
            {
                if (this.errors == null)
                    this.errors = new List<string>();

                return this.errors;
            }
        }

        public bool HasErrors { get { return this.hasErrors; } }
        public Workbook Workbook { get { return this._workbook; } }
    }
}
