/*
 * Stores a visibility setting for a sheet's display options and passes changes on to the owning
 * sheet. Changes made through the Visibility setter or InitializeFrom go through
 * OnVisibilityChanged, which forwards them only when IsSheetOptions is true and a sheet is
 * present. Reset delegates to the virtual ResetCore so that subclasses can add their own defaults.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A base class for capturing all of the display options for a worksheet or workbook.
	/// </summary>
	public abstract class DisplayOptionsBase
	{
		#region Member Variables

		/// <summary>
		/// Owning sheet; it may be null, which OnVisibilityChanged checks for.
		/// </summary>
		private Sheet sheet;
		private WorksheetVisibility visibility;
		
		#endregion //Member Variables

		#region Constructor

		internal DisplayOptionsBase( Sheet sheet )
		{
			this.sheet = sheet;
		}

		#endregion //Constructor

		#region Methods

		#region Public Methods 

		#region Reset

		/// <summary>
		/// Resets <see cref="DisplayOptionsBase"/> object to its default state. 
		/// </summary>
		/// <seealso cref="Workbook.DisplayOptions"/>
		/// <seealso cref="Worksheet.DisplayOptions"/>
		public void Reset()
		{
			this.ResetCore();
		} 

		#endregion //Reset

		#endregion //Public Methods

		#region Internal Methods


		#region ResetCore
		/// <summary>
		/// Called when <see cref="Reset"/> is called.
		/// </summary>
		protected virtual void ResetCore()
		{
			// Assigns the field directly rather than using the setter, so resetting raises no
			// visibility notification.
			this.visibility = WorksheetVisibility.Visible;

			// Only sheet options own a tab color, so the color is cleared only in that case.
			if (this.IsSheetOptions)
			{
				this.Sheet.TabColorInfo = null;
			}
		}
		#endregion //ResetCore

		#region InitializeFrom
		/// <summary>
		/// Copies only visibility here, and notifies only if the copied value differs from the
		/// current one.
		/// </summary>
		internal virtual void InitializeFrom(DisplayOptionsBase displayOptionsInternal)
		{
			WorksheetVisibility oldvis = this.visibility;
			this.visibility = displayOptionsInternal.Visibility;

			if (oldvis != this.Visibility)
			{
				this.OnVisibilityChanged( oldvis, this.Visibility );
			}
		}

		#endregion //InitializeFrom

		#region OnCurrentFormatChanged
		internal virtual void OnCurrentFormatChanged()
		{
		}
		#endregion //OnCurrentFormatChanged
		
		#region OnVisibilityChanged
		internal virtual void OnVisibilityChanged(WorksheetVisibility oldValue, WorksheetVisibility newValue)
		{
			// Both a sheet and sheet-level options are required before the change reaches the
			// sheet.
			if (this.sheet != null && this.IsSheetOptions)
				this.sheet.OnVisibilityChanged(oldValue, newValue);
		}

		#endregion //OnVisibilityChanged

		#region VerifyFormatLimits

		internal virtual void VerifyFormatLimits( FormatLimitErrors limitErrors, WorkbookFormat testFormat )
		{
		} 

		#endregion //VerifyFormatLimits
		#endregion //Internal Methods

		#endregion //Methods

		#region Properties


		#region Public Properties

		#region Visibility
		/// <summary>
		/// Gets/sets the visibility of the worksheet.
		/// </summary>
		/// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
		/// Thrown if the value is set to an invalid value.
		/// </exception>
		public WorksheetVisibility Visibility
		{
			get { return this.visibility; }
			set
			{
				// Setting the current value returns at once, with no validation and no
				// notification.
				if ( this.visibility != value )
				{
					// Validation runs before the field changes, so a value such as
					// (WorksheetVisibility)99 throws and leaves the state untouched.
					if ( false == Enum.IsDefined( typeof( WorksheetVisibility ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( WorksheetVisibility ) );
					WorksheetVisibility oldvis = this.visibility;
					// The field is updated before notifying, so handlers that read Visibility see
					// the new value.
					this.visibility = value;
					this.OnVisibilityChanged( oldvis, value );
				}
			}
		}
		#endregion //Visibility

		#endregion //Public Properties

		#region Internal Properties

		#region Sheet
		internal Sheet Sheet { get { return this.sheet; } }
		#endregion //Sheet

		#region IsSheetOptions
		/// <summary>
		/// Subclasses decide this value, which controls whether the tab color is reset and whether
		/// changes are forwarded.
		/// </summary>
		internal abstract bool IsSheetOptions { get; }

		#endregion //IsSheetOptions

		#endregion //Internal Properties

		#endregion //Properties
	}
}
