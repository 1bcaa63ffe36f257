using System;



namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Provides access to the properties that deal with protecting a worksheet from unwanted user modification.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// Use the methods and properties of the <see cref="WorksheetProtection"/> class to control how a user can modify the appearance and contents of a worksheet. A key feature of this class is that you can enable some formatting and modification restrictions while still allowing other types of editing. For example, you can configure a worksheet so that once protection has been enabled, only modification of specific cell ranges is allowed, but no other formatting or content changes are allowed.
	/// </p>
	/// <p class="body">
	/// To enable or disable protection for a worksheet, use the <see cref="SheetProtection.IsProtected"/> property. To enable protection with the <see cref="WorksheetProtection.Protect(Object)"/> method. Use the <see cref="SheetProtection.Unprotect(Object)"/> method to disable protection and remove the password.
	/// </p>
	/// <p class="body">
	/// By default, when you enable worksheet protection, Excel prohibits user modification of all formatting, shape, scenario, font, border, column, and hyperlink settings. To enable some types of protection while preventing others, use the properties of the <see cref="WorksheetProtection"/> to restrict the user's actions.
	/// </p>
	/// <p class="body">
	/// <table cellspacing="2">
	/// <tr>
	/// <th  style="text-align: left; vertical-align: top;">
	/// Property
	/// </th>
	/// <th  style="text-align: left; vertical-align: top;">
	/// Description
	/// </th>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowEditObjects"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow editing of shapes and charts.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowEditScenarios"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow creating and editing scenarios.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowFormattingCells"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow creating and editing formatting. Note that when this is disabled, it can only be reenabled by removing worksheet protection.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowFormattingColumns"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow changing column formatting, including hiding and unhiding columns.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowFormattingRows"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow changing row formatting, including hiding and unhiding rows.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowInsertingColumns"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow inserting columns.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowInsertingRows"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow inserting rows.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowInsertingHyperlinks"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow inserting hyperlinks.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowDeletingColumns"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow deleting columns.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowDeletingRows"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow deleting rows.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowSorting"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow sorting.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowFiltering"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow using autofilters.
	///  </td>
	/// </tr>
	/// <tr>
	///   <td  style="vertical-align: top;">
	/// <see cref="AllowUsingPivotTables"/>
	///  </td>
	///   <td  style="vertical-align: top;">
	///   Allow using PivotTable reports.
	///  </td>
	/// </tr>
	/// </table>
	/// </p>
	/// </remarks>
	/// <seealso cref="Worksheet.Protection"/>
    /// <seealso cref="SheetProtection.Protect(object)"/>
    /// <seealso cref="SheetProtection.Unprotect(object)"/>
	public class WorksheetProtection : SheetProtection 
	{
		#region Fields

		/// <summary>
		/// Holds the enum's default value until SelectionMode or InitializeSelectionMode assigns
		/// it.
		/// </summary>
		WorksheetProtectedSelectionMode _selectionMode;
		WorksheetProtectedRangeCollection _allowedEditRanges;
		/// <summary>
		/// Every Allow* switch lives in this one bitmask, one WorksheetProtectionType bit each. The
		/// mask starts at zero.
		/// </summary>
		WorksheetProtectionType _flags;

		#endregion // Fields

		#region CONSTRUCTOR
		/// <summary>
		/// The edit-range collection is created only here and is bound to the same worksheet, so
		/// AllowedEditRanges always returns this instance.
		/// </summary>
		internal WorksheetProtection(Worksheet worksheet): base(worksheet)
		{
			_allowedEditRanges = new WorksheetProtectedRangeCollection( worksheet );
		}
		#endregion

		#region AllowDeletingColumns

		/// <summary>
		/// Gets or sets whether users can delete columns in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow columns to be deleted, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowDeletingColumns
		{
			// The setters are internal, so code outside the library can read these switches but
			// cannot change them directly. Each property pair touches only its own bit of _flags.
			get { return this.GetFlag( WorksheetProtectionType.DeleteColumns ); }
			internal set { this.SetFlag( WorksheetProtectionType.DeleteColumns, value ); }
		}

		#endregion // AllowDeletingColumns

		#region AllowDeletingRows

		/// <summary>
		/// Gets or sets whether users can delete rows in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow rows to be deleted, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowDeletingRows
		{
			get { return this.GetFlag( WorksheetProtectionType.DeleteRows ); }
			internal set { this.SetFlag( WorksheetProtectionType.DeleteRows, value ); }
		}

		#endregion // AllowDeletingRows

		#region AllowedEditRanges

		/// <summary>
		/// Gets the range collection of the specified worksheet.
		/// </summary>
		/// <value>
		/// A collection of <see cref="WorksheetProtectedRange"/> objects.
		/// </value>
		public WorksheetProtectedRangeCollection AllowedEditRanges
		{
			get { return _allowedEditRanges; }
		} // AllowedEditRanges

		#endregion // AllowedEditRanges

		#region AllowEditObjects

		/// <summary>
		/// Gets or sets whether users can edit objects in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow objects to be edited, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowEditObjects
		{
			get { return this.GetFlag( WorksheetProtectionType.Objects ); }
			internal set { this.SetFlag( WorksheetProtectionType.Objects, value ); }
		}

		#endregion // AllowEditObjects

		#region AllowEditScenarios

		/// <summary>
		/// Gets or sets whether users can edit scenarios in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow scenarios to be edited, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowEditScenarios
		{
			get { return this.GetFlag( WorksheetProtectionType.Scenarios ); }
			internal set { this.SetFlag( WorksheetProtectionType.Scenarios, value ); }
		}

		#endregion // AllowEditScenarios

		#region AllowFiltering

		/// <summary>
		/// Gets or sets whether users can filter the worksheet.
		/// </summary>
		/// <value>
		/// True to allow the worksheet to be filtered, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowFiltering
		{
			get { return this.GetFlag( WorksheetProtectionType.AutoFilter ); }
			internal set { this.SetFlag( WorksheetProtectionType.AutoFilter, value ); }
		}

		#endregion // AllowFiltering

		#region AllowFormattingCells

		/// <summary>
		/// Gets or sets whether users can format the cells in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow cells to be formatted, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowFormattingCells
		{
			get { return this.GetFlag( WorksheetProtectionType.FormatCells ); }
			internal set { this.SetFlag( WorksheetProtectionType.FormatCells, value ); }
		}

		#endregion // AllowFormattingCells

		#region AllowFormattingColumns

		/// <summary>
		/// Gets or sets whether users can format columns in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow columns to be formatted, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowFormattingColumns
		{
			get { return this.GetFlag( WorksheetProtectionType.FormatColumns ); }
			internal set { this.SetFlag( WorksheetProtectionType.FormatColumns, value ); }
		}

		#endregion // AllowFormattingColumns

		#region AllowFormattingRows

		/// <summary>
		/// Gets or sets whether users can format rows in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow rows to be formatted, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowFormattingRows
		{
			get { return this.GetFlag( WorksheetProtectionType.FormatRows ); }
			internal set { this.SetFlag( WorksheetProtectionType.FormatRows, value ); }
		}

		#endregion // AllowFormattingRows

		#region AllowInsertingColumns

		/// <summary>
		/// Gets or sets whether users can insert columns in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow columns to be inserted, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowInsertingColumns
		{
			get { return this.GetFlag( WorksheetProtectionType.InsertColumns ); }
			internal set { this.SetFlag( WorksheetProtectionType.InsertColumns, value ); }
		}

		#endregion // AllowInsertingColumns

		#region AllowInsertingHyperlinks

		/// <summary>
		/// Gets or sets whether users can insert hyperlinks in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow hyperlinks to be inserted, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowInsertingHyperlinks
		{
			get { return this.GetFlag( WorksheetProtectionType.InsertHyperlinks ); }
			internal set { this.SetFlag( WorksheetProtectionType.InsertHyperlinks, value ); }
		}

		#endregion // AllowInsertingHyperlinks

		#region AllowInsertingRows

		/// <summary>
		/// Gets or sets whether users can insert rows in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow rows to be inserted, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowInsertingRows
		{
			get { return this.GetFlag( WorksheetProtectionType.InsertRows ); }
			internal set { this.SetFlag( WorksheetProtectionType.InsertRows, value ); }
		}

		#endregion // AllowInsertingRows

		#region AllowSorting

		/// <summary>
		/// Gets or sets whether users can sort the worksheet.
		/// </summary>
		/// <value>
		/// True to allow the worksheet to be sorted, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowSorting
		{
			get { return this.GetFlag( WorksheetProtectionType.Sort ); }
			internal set { this.SetFlag( WorksheetProtectionType.Sort, value ); }
		}

		#endregion // AllowSorting

		#region AllowUsingPivotTables

		/// <summary>
		/// Gets or sets whether users can use pivot tables in the worksheet.
		/// </summary>
		/// <value>
		/// True to allow the client to use pivot tables, and false to disallow said action.
		/// </value>
		/// <remarks>
		/// Default: false.
		/// </remarks>
		public bool AllowUsingPivotTables
		{
			get { return this.GetFlag( WorksheetProtectionType.PivotTables ); }
			internal set { this.SetFlag( WorksheetProtectionType.PivotTables, value ); }
		}

		#endregion // AllowUsingPivotTables

		#region SelectionMode

		/// <summary>
		/// Gets or sets which cells and ranges can be selected on the worksheet.
		/// </summary>
		/// <remarks>
		/// Default: <see cref="WorksheetProtectedSelectionMode.AllCells"/>.
		/// </remarks>
		public WorksheetProtectedSelectionMode SelectionMode
		{
			get { return _selectionMode; }
			set
			{
				// Assigns only on a change. No notification or other side effect follows either
				// way.
				if ( value != _selectionMode )
				{
					_selectionMode = value;
				}
			}
		} // SelectionMode

		#endregion // SelectionMode

		#region Internal Members

		#region AllowedFeatures
		/// <summary>
		/// Raw bitmask behind all Allow* properties. A set bit means the matching action is
		/// permitted.
		/// </summary>
		internal WorksheetProtectionType AllowedFeatures
		{ 
			get 
			{ 
				return _flags; 
			} 
		}
		#endregion // AllowedFeatures

		#region SelectLockedCells
		/// <summary>
		/// True only for AllCells. In that mode SelectUnlockedCells is also true.
		/// </summary>
		internal bool SelectLockedCells
		{
			get { return this.SelectionMode == WorksheetProtectedSelectionMode.AllCells; }
		}
		#endregion // SelectLockedCells

		#region SelectUnlockedCells
		/// <summary>
		/// True for AllCells and UnlockedCells, false only for NoCells.
		/// </summary>
		internal bool SelectUnlockedCells
		{
			get { return this.SelectionMode != WorksheetProtectedSelectionMode.NoCells; }
		}
		#endregion // SelectUnlockedCells

		#region InitializeIsProtectedOfRanges
		/// <summary>
		/// A range counts as protected only while the sheet is protected and the range has a
		/// password, so ranges without a password are never marked protected. Every range is
		/// rewritten on each call, so unprotecting the sheet clears the flag on all of them.
		/// </summary>
		internal void InitializeIsProtectedOfRanges()
		{
			foreach (WorksheetProtectedRange range in this.AllowedEditRanges)
			{				
				range.IsProtected = this.Sheet.IsProtected && range.HasPassword;
			}
		}
		#endregion

		#region InitializeSelectionMode
		/// <summary>
		/// Inverse of SelectLockedCells and SelectUnlockedCells, with the locked flag taking
		/// precedence. (true, false) still yields AllCells, which reads back as (true, true).
		/// (false, true) gives UnlockedCells and (false, false) gives NoCells.
		/// </summary>
		internal void InitializeSelectionMode( bool selectLockedCells, bool selectUnlockedCells )
		{
			this.SelectionMode = selectLockedCells ? WorksheetProtectedSelectionMode.AllCells
				: selectUnlockedCells ? WorksheetProtectedSelectionMode.UnlockedCells
				: WorksheetProtectedSelectionMode.NoCells;
		}
		#endregion // InitializeSelectionMode

		#region Protect
		/// <summary>
		/// An argument left null keeps that flag's current value, while true or false overwrites
		/// it.
		/// </summary>
		internal void Protect( object password, bool? allowDeletingColumns = null
		, bool? allowDeletingRows = null, bool? allowEditObjects = null
		, bool? allowEditScenarios = null, bool? allowFiltering = null
		, bool? allowFormattingCells = null, bool? allowFormattingColumns = null
		, bool? allowFormattingRows = null, bool? allowInsertingColumns = null
		, bool? allowInsertingHyperlinks = null, bool? allowInsertingRows = null
		, bool? allowSorting = null, bool? allowUsingPivotTables = null )
		{
			// When the sheet is already protected the whole call does nothing: neither the flags
			// nor the password change. To apply different switches, protection has to be removed
			// first.
			if ( this.PasswordInfo.IsProtected == false )
			{
				SetProperty( WorksheetProtectionType.DeleteColumns, allowDeletingColumns );
				SetProperty( WorksheetProtectionType.DeleteRows, allowDeletingRows );
				SetProperty( WorksheetProtectionType.Objects, allowEditObjects );
				SetProperty( WorksheetProtectionType.Scenarios, allowEditScenarios );
				SetProperty( WorksheetProtectionType.AutoFilter, allowFiltering );
				SetProperty( WorksheetProtectionType.FormatCells, allowFormattingCells );
				SetProperty( WorksheetProtectionType.FormatColumns, allowFormattingColumns );
				SetProperty( WorksheetProtectionType.FormatRows, allowFormattingRows );
				SetProperty( WorksheetProtectionType.InsertColumns, allowInsertingColumns );
				SetProperty( WorksheetProtectionType.InsertHyperlinks, allowInsertingHyperlinks );
				SetProperty( WorksheetProtectionType.InsertRows, allowInsertingRows );
				SetProperty( WorksheetProtectionType.Sort, allowSorting );
				SetProperty( WorksheetProtectionType.PivotTables, allowUsingPivotTables );

				// The password is applied only after all thirteen flags have been written.
				this.PasswordInfo.Protect( password );	
			}
		} // Protect
		#endregion // Protect

		#endregion Internal Members
			
		#region Private Members

		#region GetFlag

		private bool GetFlag( WorksheetProtectionType flag )
		{
			// Compares against the whole flag value, so a flag made of several bits reads true
			// only when all of them are set.
			return (_flags & flag) == flag;
		} // GetFlag

		#endregion // GetFlag

		#endregion // Private Members			
		
		#region Base Class Overrides

		#region OnIsProtectedChanged

		internal override void OnIsProtectedChanged()
		{
			// Ranges are refreshed before the base handling runs, so the base runs with each
			// range's IsProtected already updated.
			this.InitializeIsProtectedOfRanges();
			base.OnIsProtectedChanged();
		} // OnIsProtectedChanged

		#endregion // OnIsProtectedChanged

		#endregion // Base Class Overrides

		#region SetFlag

		private void SetFlag( WorksheetProtectionType flag, bool value )
		{
			// Sets or clears only this flag's bits and leaves every other bit of the mask as it
			// was.
			if ( value )
				_flags |= flag;
			else
				_flags &= ~flag;
		} // SetFlag

		#endregion // SetFlag

		#region SetProperty

		private void SetProperty( WorksheetProtectionType flag, bool? newValue )
		{
			// Null means the caller did not specify this switch, so the existing bit is kept.
			if ( newValue.HasValue == true )
			{
				SetFlag( flag, newValue.Value );
			}
		} // SetProperty

		#endregion // SetProperty
	}
}
