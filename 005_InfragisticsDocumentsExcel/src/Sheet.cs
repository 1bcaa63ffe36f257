using System;
using System.Globalization;
using System.Text;
using System.Security;
using System.Diagnostics;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents a <see cref="SheetType.Chartsheet"/> or <see cref="SheetType.Worksheet"/>.
    /// </summary>
    [DebuggerDisplay("Sheet: {name}")]
    public abstract class Sheet : IWorkbookProvider
    {
        /// <summary>
        /// Upper bound on sheet name length, enforced by VerifyNameIsValid; a 32-character name is
        /// rejected.
        /// </summary>
        internal const int MaxWorksheetNameLength = 31;
        #region Member Variables

        #region Private/Internal Members

        private Workbook workbook;

        private string name;
        private bool isTabSelected;
        private bool hasLoadedSheetView;
        private WorkbookColorInfo tabColorInfo;

        private readonly ushort _sheetId;
        
        private string vbaObjectName;

        #endregion  // Private/Internal Members

        #endregion  // Member Variables

        #region Base Class Overrides Fixed

        #region Type

        internal abstract DisplayOptionsBase DisplayOptionsInternal { get; }

        internal abstract PrintOptionsBase PrintOptionsBase { get; }

        /// <summary>
        /// The internal shape collection for this sheet.
        /// </summary>
        internal abstract WorksheetShapeCollection ShapesInternal { get; }

        internal abstract SheetProtection SheetProtection { get; }
        #endregion  // Type

        #endregion  // Base Class Overrides Fixed

        #region Constructor

        /// <summary>
        /// The name is stored without calling VerifyNameIsValid or checking for duplicates. Only
        /// the Name setter validates, so callers of this constructor must pass a name that is
        /// already valid.
        /// </summary>
        internal Sheet(string name, Workbook workbook, ushort sheetId)
        {
            this.workbook = workbook;
            this.name = name;
            
            _sheetId = sheetId;
        }
        #endregion Constructor

        #region Public Properties

        #region CellReferenceMode

        /// <summary>
        /// A sheet with no workbook falls back to A1 references.
        /// </summary>
        internal CellReferenceMode CellReferenceMode
        {
            get
            {
                if (this.Workbook == null)
                    return CellReferenceMode.A1;

                return this.Workbook.CellReferenceMode;
            }
        }
        #endregion //CellReferenceMode

        #region SheetIndex

        /// <summary>
        /// Gets the index of the WorkSheet in the Workbook's Sheets collection.
        /// </summary>
        /// <value>The index of the WorkSheet in the Workbook's Sheets collection or -1, if the Worksheet doesn't has Workbook instance.</value>
        public int SheetIndex
        {
            get
            {
                // A detached sheet reports -1 instead of throwing.
                if (this.Workbook == null)
                    return -1;

                // The position is computed on every call with an IndexOf lookup, so it stays
                // correct after moves but costs a linear search each time.
                return this.Workbook.Sheets.IndexOf(this);
            }
        }
        #endregion SheetIndex

        #region Unprotect

        /// <summary>
        /// Unprotects this <see cref="Infragistics.Documents.Excel.Sheet"/>.
        /// </summary>
        /// <param name="password">The password used to protect the Worksheet.</param>
        /// <exception cref="Infragistics.Documents.Excel.InvalidPasswordException">
        /// <i>password</i> does not match the password hash.
        /// </exception>
        public void Unprotect(string password)
        {
            this.SheetProtection.PasswordInfo.Unprotect(password);
        }

        /// <summary>
        /// Unprotects this <see cref="Infragistics.Documents.Excel.Sheet"/>.
        /// </summary>
        /// <param name="password">The password used to protect the Worksheet.</param>
        /// <exception cref="Infragistics.Documents.Excel.InvalidPasswordException">
        /// <i>password</i> does not match the password hash.
        /// </exception>
        public void Unprotect(SecureString password)
        {
            SheetProtection.PasswordInfo.Unprotect(password);
        }
        #endregion  // Unprotect
        
        #region SheetId
        internal ushort SheetId
        {
            get { return _sheetId; }
        }
        #endregion //SheetId

        #region IsProtected

        public bool IsProtected
        {
            get { return this.SheetProtection.PasswordInfo.IsProtected; }
        }
        #endregion //IsProtected

        #region HasProtectionPassword

        public bool HasProtectionPassword
        {
            get { return this.SheetProtection.PasswordInfo.HasPassword; }
        }
        #endregion //HasProtectionPassword

        #region Name

        /// <summary>
        /// Gets or sets the name of the <see cref="Infragistics.Documents.Excel.Sheet"/>.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Initially, the Name will be set to "Sheet" with a space and a number that represents the 
        /// one-based index of where it is located in the Sheets collection. This process will also 
        /// be repeated for the name of every other blank worksheet created.
        /// </para>
        /// <para class="body">
        /// Both the creation and the saving process for a Workbook have limitations on what
        /// characters can actually be used in the worksheet name.
        /// <ul>
        /// <li>Worksheet names cannot be &lt;&gt;, &lt;, &gt;, "", /, \, :, ?, *, or [].</li>
        /// <li>Worksheet names cannot start or end with an apostrophe.</li>
        /// <li>Worksheet name lengths cannot exceed 31 or <see cref="Infragistics.Documents.Excel.Sheet.MaxWorksheetNameLength"/> characters.</li>
        /// </ul>
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentNullException">Value is null or empty.</exception>
        /// <exception cref="ArgumentException">Value contains invalid character(s).</exception>
        /// <exception cref="SheetExistsException">There is already another Worksheet in the Sheets collection with the specified name.</exception>
        public string Name
        {
            get { return this.name; }
            set
            {
                // Assigning the same name again, compared ordinally, does nothing: no validation,
                // no recalculation and no rename notification.
                if (this.name != value)
                {
                    // The name's own rules are checked first; the check for a clash with other
                    // sheets needs a workbook and is skipped for a detached sheet.
                    Sheet.VerifyNameIsValid(value, "value");

                    if (this.workbook != null)
                    {
                        this.workbook.VerifySheetName(this, value, "value");
                    }

                    // The old name is captured before the field is overwritten, so the rename
                    // notification can report both names.
                    string oldName = this.name;
                    this.name = value;

                    // Volatile formulas are marked dirty after a rename because their results can
                    // depend on sheet names. This uses the delayed form, so they are not
                    // recalculated on the spot.
                    if (this.workbook != null)
                        this.workbook.CalcEngine.DirtyVolatileFormulasDelayed(true);

                    if (this.workbook != null)
                    {
                        // Runs last, after the new name is stored, so handlers that read Name see
                        // the new value.
                        this.workbook.OnSheetRenamed(this, oldName);
                    }
                }
            }
        }
        #endregion Name

        #region Selected

        /// <summary>
        /// Gets a value that indicates whether this <see cref="Infragistics.Documents.Excel.Sheet"/> is selected.
        /// </summary>
        public bool Selected
        {
            get
            {
                if (this.workbook == null)
                    return false;

                // Compares by reference against the window's selected sheet, which is separate
                // from IsTabSelected. Several tabs can be flagged while only one sheet is the
                // selected one.
                return object.ReferenceEquals(this, this.workbook.WindowOptions.SelectedSheet);
            }
        }
        #endregion Selected

        #region TabColorInfo

        /// <summary>
        /// Gets or sets the tab color of the <see cref="Infragistics.Documents.Excel.Sheet"/>.
        /// </summary>
        public WorkbookColorInfo TabColorInfo
        {
            get { return this.tabColorInfo; }
            set { this.tabColorInfo = value; }
        }
        #endregion TabColorInfo

        #region Type

        /// <summary>
        /// Gets the type of the Sheet.
        /// </summary>
        /// <value>One of the <see cref="Infragistics.Documents.Excel.SheetType"/> values which represents the descending Sheet type.</value>
        public abstract SheetType Type
        {
            get;
        }
        #endregion Type

        #region Workbook

        /// <summary>
        /// Gets the <see cref="Infragistics.Documents.Excel.Sheet"/>'s <see cref="Infragistics.Documents.Excel.Workbook"/> instance.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The Workbook instance will be packaged
        /// around the Sheets collection of the Workbook that the Sheet resides in. If the sheet was just created 
        /// through the Sheet's constructor and it wasn't added to any Sheets collection of any Workbook, then
        /// this property will return <b>null</b>.
        /// </p>
        /// </remarks>
        public Workbook Workbook
        {
            get { return this.workbook; }
        }
        #endregion Workbook

        #endregion Public Properties

        #region Internal Properties

        #region Culture

        internal System.Globalization.CultureInfo Culture
        {
            get
            {
                // If we are not bound to a workbook, return CurrentCulture.
                if (this.workbook == null)
                    return Utilities.CurrentCulture;

                return this.workbook.CultureResolved;
            }
        }
        #endregion //Culture

        #region CurrentFormat

        internal WorkbookFormat CurrentFormat
        {
            get
            {
                // Default to Excel 2007.
                if (this.workbook == null)
                    return WorkbookFormat.Excel2007;

                return this.workbook.CurrentFormat;
            }
        }
        #endregion // CurrentFormat

        #region HasLoadedSheetView

        internal bool HasLoadedSheetView
        {
            get { return this.hasLoadedSheetView; }
            set { this.hasLoadedSheetView = value; }
        }
        #endregion HasLoadedSheetView

        #region IsLoading

        internal bool IsLoading
        {
            get
            {
                if (this.workbook == null)
                    return false;

                return this.workbook.IsLoading;
            }
        }
        #endregion //IsLoading

        #region IsTabSelected
        internal bool IsTabSelected
        {
            get { return this.isTabSelected; }
            set { this.isTabSelected = value; }
        }
		#endregion IsTabSelected

        #region VBAObjectName
        internal string VBAObjectName
        {
            get { return this.vbaObjectName; }
            set { this.vbaObjectName = value; }
        }
        #endregion //VBAObjectName

        #region WorksheetIndex
        /// <summary>
        /// Returns -1 by default, for sheets that are not worksheets.
        /// </summary>
        internal virtual int WorksheetIndex
        {
            get { return -1; }
        }
        #endregion WorksheetIndex

        #endregion Internal Properties

        #region Public Methods

        #region MoveToSheetIndex

        /// <summary>
        /// If the Worksheet resides in a valid Workbook, this method will change its collection order so it is positioned at the specified index. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This method will expect either a valid and in-range index value. Otherwise, ArgumentOutOfRangeException will be thrown.
        /// </p>
        /// <p class="body">
        /// If the Worksheet does not reside in a valid Workbook, then InvalidOperationException will 
        /// be thrown. However, a blank Worksheet just created through the Worksheet constructor is not
        /// added to the Sheets collection of a Workbook and the user can check for the WorkSheet's
        /// Workbook value for null and thus avoid this kind of Exception.
        /// </p>
        /// </remarks>
        /// <param name="index">The position at which the Worksheet will be moved to in the Sheets collection.</param>
        public void MoveToSheetIndex(int index)
        {
            // The workbook check comes first because the range check below reads Workbook.Sheets.
            if (this.Workbook == null)
                throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_CannotMoveDisconnectedWorksheet"));

            // The index must already be in range, 0 to Count - 1; it cannot point one past the
            // end. For example, with 3 sheets, index 3 throws.
            if (index < 0 || this.Workbook.Sheets.Count <= index)
                throw new ArgumentOutOfRangeException("index");

            this.Workbook.Sheets.MoveSheet(this.SheetIndex, index);
        }
        #endregion MoveToSheetIndex

        #endregion Public Methods

        #region Internal Methods

        #region OnCurrentFormatChanged

        internal virtual void OnCurrentFormatChanged(WorkbookFormat oldFormat)
        {
        }
        #endregion //OnCurrentFormatChanged

        #region OnIsProtectedChanged

        internal void OnIsProtectedChanged()
        {
        }
        #endregion //OnIsProtectedChanged

        #region OnRemovedFromCollection

        /// <summary>
        /// Detaches the sheet. After this, Workbook-dependent members use their defaults:
        /// SheetIndex returns -1, Selected returns false, and the culture falls back to the current
        /// culture.
        /// </summary>
        internal virtual void OnRemovedFromCollection()
        {
            this.workbook = null;
        }
        #endregion //OnRemovedFromCollection

        #region OnSelectedChanged

        internal void OnSelectedChanged()
        {
        }
        #endregion //OnSelectedChanged

        #region OnVisibilityChanged

        internal virtual void OnVisibilityChanged(WorksheetVisibility oldValue, WorksheetVisibility newValue)
        {
            // Hiding a sheet drops its tab selection, except while the workbook is loading. During
            // load the flag must keep recording whether the sheet was visible when loading
            // started.
            if (newValue != WorksheetVisibility.Visible && this.IsTabSelected &&
                (!this.IsLoading)) // this can occur while we are loading. do not modify the flag though as this tells us whether or not it was visible at start of load
            {
                this.IsTabSelected = false;
            }
        }
        #endregion //OnVisibilityChanged

        #region Base Class Overrides

        #region Unprotect

        /// <summary>
        /// Unprotects this <see cref="Infragistics.Documents.Excel.Sheet"/> for the current Application user.
        /// </summary>
        /// <exception cref="Infragistics.Documents.Excel.IncorrectPasswordException">
        /// Trying to unprotect a hashed Worksheet, but the hashed password didn't match the hash.
        /// </exception>
        public void Unprotect()
        {
            this.SheetProtection.PasswordInfo.Unprotect();
        }
        #endregion  // Unprotect

        #endregion Base Class Overrides

        #endregion  // Internal Methods

        #region Private/Internal Methods

        #region CreateCustomViewDisplayOptions

        internal abstract DisplayOptionsBase CreateCustomViewDisplayOptions(CustomView owner);
        #endregion  // CreateCustomViewDisplayOptions

        #region CreateCustomViewPrintOptions

        internal abstract PrintOptionsBase CreateCustomViewPrintOptions();
        #endregion CreateCustomViewPrintOptions

        #region VerifyFormatLimits

        internal virtual void VerifyFormatLimits(FormatLimitErrors limitErrors, WorkbookFormat testFormat)
        {
        }
        #endregion VerifyFormatLimits

        #region VerifyNameIsValid

        internal static void VerifyNameIsValid(string name, string paramName)
        {
            // Null and empty are both reported as ArgumentNullException.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(paramName, Utilities.GetString("LE_ArgumentNullException_WorksheetName"));

            // Rejects colon, both slashes, question mark, asterisk and square brackets wherever
            // they appear in the name.
            if ((name.IndexOfAny(new char[] { ':', '\\', '/', '?', '*', '[', ']' })) >= 0)
                throw new System.ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidWorksheetName"), paramName);

            // Only a leading or trailing apostrophe is rejected; an apostrophe in the middle of a
            // name is allowed.
            if (name.StartsWith("'") || name.EndsWith("'"))
                throw new System.ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidWorksheetNameStartingQuote"), paramName);

            if (name.Length > MaxWorksheetNameLength)
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_WorksheetNameTooLong"), paramName);
        }

        #endregion //VerifyNameIsValid

        #endregion  // Private/Internal Methods

        #region IWorkbookProvider Members

        Workbook IWorkbookProvider.Workbook
        {
            get { return this.Workbook; }
        }

        #endregion
    }
}
