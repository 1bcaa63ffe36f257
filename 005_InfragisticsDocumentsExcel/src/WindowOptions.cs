using System;
using Infragistics.Documents.Excel.Serialization;
using System.ComponentModel;
namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Represents the parameters of a <see cref="Workbook"/> instance if it is being displayed within an application’s window, instead of a Web browser.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// These parameters are not only the settings applied to a normal <b>Workbook</b>. There are also settings to determine various attributes of the window it appears in if it appears within an actual DOS, Windows, X Windows, or Macintosh window (as opposed to a Web page).
	/// </para>
	/// </remarks>
	public abstract class WindowOptions
	{
		#region Member Variables

        /// <summary>
        /// The owning workbook. It is fixed at construction and used to check that a sheet being
        /// selected belongs to it.
        /// </summary>
        private Workbook workbook;
		private ObjectDisplayStyle objectDisplayStyle;
		/// <summary>
		/// Field initializers match the values Reset assigns, except objectDisplayStyle, which
		/// starts at the enum's zero value.
		/// </summary>
		private ScrollBars scrollBars = ScrollBars.Both;
		private Sheet selectedSheet;

        /// <summary>
        /// Default relative tab bar width. The TabBarWidth setter works against a 0 to 1000 range.
        /// </summary>
        internal const int defaultTabBarWidth = 600;
		private bool tabBarVisible = true;
		private int tabBarWidth = defaultTabBarWidth;

		#endregion //Member Variables

        #region Constructor

        /// <summary>
        /// No field besides workbook is set here; every other field relies on its initializer.
        /// </summary>
        internal WindowOptions(Workbook workbook)
        {
            this.workbook = workbook;
        }
        #endregion Constructor

        #region Methods

        #region Public Methods
        /// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public virtual void Reset()
		{
			// Values assigned here restore the defaults. The selected sheet is handled separately
			// below because subclasses differ on whether null is allowed.
			this.objectDisplayStyle = ObjectDisplayStyle.ShowAll;
			this.scrollBars = ScrollBars.Both;
			this.tabBarVisible = true;
			this.tabBarWidth = defaultTabBarWidth;

            if (this.AllowNullSelectedSheet)
            {
                this.selectedSheet = null;
            }
            else
            {
                // When a null selection is not allowed, the first sheet is chosen. This requires
                // the workbook to hold at least one sheet.
                this.selectedSheet = this.workbook.Sheets[0]; 
            }

        } 
        #endregion //Public Methods
        #region Internal Methods
        /// <summary>
        /// Copies display settings from another instance. The selected sheet is copied only when
        /// allowed and non-null, so a null source selection never clears this one.
        /// </summary>
        internal void InitializeFrom(WindowOptions windowOptions, bool canCopySelectedWorksheet)
		{
			this.objectDisplayStyle = windowOptions.objectDisplayStyle;
			this.scrollBars = windowOptions.scrollBars;
			this.tabBarVisible = windowOptions.tabBarVisible;
			this.tabBarWidth = windowOptions.tabBarWidth;

			if (canCopySelectedWorksheet && windowOptions.selectedSheet != null)
			{
                // Assigned directly, bypassing SetSelectedSheet, so no ownership or visibility
                // checks run and no OnSelectedChanged notifications are raised.
                this.selectedSheet = windowOptions.selectedSheet;
                // Gives subclasses a chance to clear per-selection state after the sheet is taken
                // over.
                this.ResetSelection();
			}
		}

		/// <summary>
		/// Hook for subclasses to clear selection state. It does nothing here.
		/// </summary>
		internal virtual void ResetSelection()
		{
        }

        /// <summary>
        /// Central path for changing the selected sheet. It does nothing when the value is already
        /// selected, so assigning the same sheet raises no notifications and never resets the
        /// selection.
        /// </summary>
        internal void SetSelectedSheet(Sheet value, bool clearExistingSelection)
        {
            if (this.selectedSheet != value)
            {
                // Null is accepted only when the subclass permits it through
                // AllowNullSelectedSheet.
                if (value == null && !this.AllowNullSelectedSheet)
                {
                    throw new ArgumentNullException("value", Utilities.GetString("LE_ArgumentNullException_SelectedWorksheet"));
                }

                if (value != null)
                {
                    // The sheet must belong to this workbook; a sheet from another workbook is
                    // rejected.
                    if (value.Workbook != this.workbook)
                    {
                        throw new ArgumentException(Utilities.GetString("LE_ArgumentException_SelectedWorksheetFromOtherWorkbook"), "value");
                    }

                    DisplayOptionsBase displayOptions = this.GetDisplayOptionsForSheet(value);

                    // A sheet without display options passes this check; only an explicitly
                    // non-visible sheet is refused.
                    if (displayOptions != null
                        && displayOptions.Visibility != WorksheetVisibility.Visible)
                    {
                        throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_HiddenWorksheetCannotBeSelected"));
                    }
                }

                // The field is updated before either notification fires, so both the old and new
                // sheets see the new selection when they query it.
                Sheet oldSelectedSheet = this.selectedSheet;
                this.selectedSheet = value;

                if (oldSelectedSheet != null)
                {
                    oldSelectedSheet.OnSelectedChanged();
                }

                if (this.selectedSheet != null)
                {
                    this.selectedSheet.OnSelectedChanged();
                }
                
                // Resetting happens last, after both sheets have been notified.
                if (clearExistingSelection)
                {
                    this.ResetSelection();
                } 
            }
        } 
        #endregion Internal Methods

        #region Private Methods
        /// <summary>
        /// Called from the SelectedSheet getter. If the selected sheet is not visible, it moves the
        /// selection to the nearest visible sheet, looking forward first and then backward.
        /// </summary>
        private void VerifySelectedSheet()
		{
            if (this.selectedSheet == null)
            {
                return;
            }

			DisplayOptionsBase displayOptions = this.GetDisplayOptionsForSheet(this.selectedSheet);

			if (displayOptions != null && displayOptions.Visibility != WorksheetVisibility.Visible)
			{
				// A negative index means the sheet is no longer in the collection. The selection
				// is cleared only if the workbook is also empty.
				int i = this.selectedSheet.SheetIndex;

                if (i < 0 && this.workbook.Sheets.Count == 0)
                {
                    this.selectedSheet = null;
                    return;
                }

				// Searches forward first. For example, with the hidden sheet at index 2 of 5, it
				// checks 3 and 4, then 1 and 0.
				for (int k = i + 1; k < this.workbook.Sheets.Count; k++)
				{
					Sheet newSelection = this.workbook.Sheets[k];

					// Unlike the checks above, this result is not tested for null, so every other
					// sheet is expected to have display options.
					displayOptions = this.GetDisplayOptionsForSheet(newSelection);

					if (displayOptions.Visibility == WorksheetVisibility.Visible)
					{
						this.selectedSheet = newSelection;
						return;
					}
				}

				// Runs only if no visible sheet follows. If none precedes it either, the hidden
				// sheet stays selected.
				for (int j = i - 1; j >= 0; j--)
				{
					Sheet newSelection = this.workbook.Sheets[j];

					displayOptions = this.GetDisplayOptionsForSheet(newSelection);

					if (displayOptions.Visibility == WorksheetVisibility.Visible)
					{
						this.selectedSheet = newSelection;
						return;
					}
				}
			}
        } 
        #endregion //Private Methods

        #region Abstract Methods
        /// <summary>
        /// Each subclass supplies the per-sheet display options used for the visibility checks. It
        /// may return null, which counts as visible in SetSelectedSheet.
        /// </summary>
        internal abstract DisplayOptionsBase GetDisplayOptionsForSheet(Sheet sheet);
        #endregion //Abstract Methods

        #endregion //Methods

        #region Properties
        #region Public Properties

        #region ObjectDisplayStyle

        /// <summary>
		/// Gets/sets a value indicating how objects (e.g. <see cref="ImageShapeGroup"/>s) should be displayed when this object is displayed in an application that can display text, graphics and objects, such as an application that reads and writes XLS97 binary format.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Supported in all versions of MS Excel
		/// </para>
		/// <para class="body">
		/// You would use the <b>Windows Options</b> dialog box or its equivalent to display this property in Excel.
		/// </para>
		/// </remarks>
		public ObjectDisplayStyle ObjectDisplayStyle
		{
			get
			{
				return this.objectDisplayStyle;
			}
			set
			{
				if (this.objectDisplayStyle != value)
				{
					// Rejects integers cast to the enum that are not declared members. Assigning
					// the current value skips this check.
					if (!Enum.IsDefined(typeof(ObjectDisplayStyle), value))
						throw new InvalidEnumArgumentException("value", (int)value, typeof(ObjectDisplayStyle));

					this.objectDisplayStyle = value;
				}
			}
		} 
        #endregion

        #region ScrollBars

        /// <summary>
		/// Gets/sets a value indicating which scroll bars (if any) should be displayed when this object is displayed in an application that can display text, graphics and objects, such as an application that reads and writes XLS97 binary format.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Supported in all versions of MS Excel
		/// </para>
		/// <para class="body">
		/// You would use the <b>Windows Options</b> dialog box or its equivalent to display this property in Excel.
		/// </para>
		/// </remarks>
		public ScrollBars ScrollBars
		{
			get
			{
				return this.scrollBars;
			}
			set
			{
				if (this.scrollBars != value)
				{
					if (!Enum.IsDefined(typeof(ScrollBars), value))
						throw new InvalidEnumArgumentException("value", (int)value, typeof(ScrollBars));

					this.scrollBars = value;
				}
			}
		} 
        #endregion

		#region SelectedSheet
		/// <summary>
		/// Gets/sets the sheet that is currently selected in the <see cref="Workbook"/>.
		/// </summary>
        public Sheet SelectedSheet
		{
			get
			{
				// Reading the value can change it, because a hidden selected sheet is replaced
				// here. Use SelectedSheetInternal to read it without that side effect.
				this.VerifySelectedSheet();
                return this.selectedSheet;
			}
			set
			{
                // Public assignment always clears the existing selection state through
                // ResetSelection.
                this.SetSelectedSheet(value, true);
			}
		}

        /// <summary>
        /// Raw field access that skips the visibility adjustment done by the public getter.
        /// </summary>
        internal Sheet SelectedSheetInternal
        {
            get { return this.selectedSheet; }

        } 
		#endregion //SelectedSheet

        #region SelectedWorksheet
        
        /// <summary>
        /// Gets/sets the worksheet that is currently selected in the <see cref="Workbook"/>.
        /// </summary>
        public Worksheet SelectedWorksheet
        {
            // Returns null when the selected sheet is not a Worksheet.
            get { return this.SelectedSheet as Worksheet; }
            // Setting null goes through the same checks as SelectedSheet and is accepted only when
            // AllowNullSelectedSheet is true.
            set { this.SelectedSheet = value; }
        } 
        #endregion //SelectedWorksheet

        #region TabBarVisible

        /// <summary>
        /// Gets/sets (<b><see langword="true"/></b>) whether the tab bar should be visible in the Spreadsheet Application when a spreadsheet file that contains this window options is opened.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property indicates whether the tab bar should be visible in the Spreadsheet Application when a spreadsheet file that contains this window options instance is opened. Also, by setting this property with explicit value, you are hiding the special horizontal scrollbar that allows the user to resize the tab bar 
        /// </para>
        /// <para class="body">
        /// Excel98 - Excel 2007 support this property - they ignore the setting though. The tab bar is always visible in these versions of Excel.
        /// </para>
        /// </remarks>
        public bool TabBarVisible
        {
            get { return this.tabBarVisible; }
            set
            {
                if (value != this.tabBarVisible)
                {
                    this.tabBarVisible = value;
                }
            }
        } 
        #endregion //TabBarVisible

		#region TabBarWidth

		/// <summary>
		/// Gets/sets the relative tab bar width within a spreadsheet application.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property indicates the relative width of the tab bar when a spreadsheet file that contains this window options instance is opened. The value provided is used to calculate the total width of the tab bar and the horizontal scrollbar. As long as the total tab bar width is less than a spreadsheet application’s window width, the horizontal scrollbar is visible, otherwise it is not.
		/// </para>
		/// <para class="body">
		/// Excel98 - Excel 2007 support this property - they ignore the setting though. The tab bar is always set to the 54% of the total width.
		/// </para>
		/// </remarks>
		public int TabBarWidth
		{
			get
			{
				return this.tabBarWidth;
			}
			set
			{
				if (this.tabBarWidth != value)
				{
					if (value < 0 || 1000 < value)
						throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_TabBarWidth"));

					this.tabBarWidth = value;
				}
			}
		} 
		#endregion //TabBarWidth
        #endregion //Public Properties

        #region Internal Properties

        internal Workbook Workbook
        {
            get { return this.workbook; }
        }

        /// <summary>
        /// Subclasses decide whether having no sheet selected is valid. This controls both Reset
        /// and SetSelectedSheet.
        /// </summary>
        internal abstract bool AllowNullSelectedSheet
        {
            get;
        }

        #endregion Internal Properties

        #endregion //Properties
    }
}
