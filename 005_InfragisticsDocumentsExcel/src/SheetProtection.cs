/*
 * Base for a sheet's protection settings, tied to one Sheet for its lifetime; it hands its
 * OnIsProtectedChanged handler to a password record, and that handler passes the change on to the
 * owning sheet.
 */
namespace Infragistics.Documents.Excel
{
    public abstract class SheetProtection
    {
        private Sheet _sheet;
        internal readonly WorkbookPasswordInfo PasswordInfo;
        internal SheetProtection(Sheet sheet)
        {
            _sheet = sheet;
            PasswordInfo = new WorkbookPasswordInfo(this.OnIsProtectedChanged);
        }

        #region Properties

        /// <summary>
        /// Gets a reference to this <see cref="SheetProtection"/>'s <see cref="Sheet"/>
        /// </summary>
        internal Sheet Sheet { get { return _sheet; } }

        #endregion // Properties

        #region Methods

        #region Internal

        /// <summary>
        /// An override that skips the base call stops the sheet from being told of the change.
        /// </summary>
        internal virtual void OnIsProtectedChanged()
        {
            _sheet.OnIsProtectedChanged();
        }

        #endregion // Internal

        #endregion // Methdods
    }
}
