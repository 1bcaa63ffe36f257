namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents options to protect a <see cref="Workbook"/>.
    /// </summary>
    public class WorkbookProtection
    {
        private Workbook _workbook;
        internal readonly WorkbookPasswordInfo PasswordInfo;
        private bool _allowEditStructure = true;
        private bool _allowEditWindows = true;

        internal WorkbookProtection(Workbook workbook)
        {
            _workbook = workbook;
            PasswordInfo = new WorkbookPasswordInfo(this.OnIsProtectedChanged);
        }

        /// <summary>
        /// Gets whether structural changes can be made to the <see cref="Workbook"/>.
        /// </summary>
        public bool AllowEditStructure
        {
            get { return _allowEditStructure; }
            internal set { _allowEditStructure = value; }
        }

        /// <summary>
        /// Gets whether the position and size of the <see cref="Workbook"/> window can be changed.
        /// </summary>
        public bool AllowEditWindows
        {
            get { return _allowEditWindows; }
            internal set { _allowEditWindows = value; }
        }

        /// <summary>
        /// Does nothing while already protected, so the first password and flags stay in force
        /// until unprotected. If both flags allow editing, nothing would be restricted, so it
        /// unprotects instead of storing the password.
        /// </summary>
        internal void Protect(object password, bool allowEditStructure = false, bool allowEditWindows = true)
        {
            if (!this.PasswordInfo.IsProtected)
            {
                this.AllowEditStructure = allowEditStructure;
                this.AllowEditWindows = allowEditWindows;

                if (this.AllowEditStructure && this.AllowEditWindows)
                    this.PasswordInfo.Unprotect();
                else
                    this.PasswordInfo.Protect(password);
            }
        }

        /// <summary>
        /// Runs when the password state changes. On unprotect both flags reset to true, so an
        /// unprotected workbook never reports a restriction; the workbook is told only after the
        /// flags are set.
        /// </summary>
        private void OnIsProtectedChanged()
        {
            if (!this.PasswordInfo.IsProtected)
            {
                this.AllowEditStructure = true;
                this.AllowEditWindows = true;
            }
            _workbook.OnIsProtectedChanged();
        }
    }
}
