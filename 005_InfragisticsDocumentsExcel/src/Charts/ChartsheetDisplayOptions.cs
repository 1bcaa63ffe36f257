using System;

namespace Infragistics.Documents.Excel.Charts
{
	#region ChartsheetDisplayOptionsBase
	/// <summary>
	/// Provides members to control how a chartsheet is displayed.
	/// </summary>
	public abstract class ChartsheetDisplayOptionsBase : DisplayOptionsBase
	{
		#region Constructor
		internal ChartsheetDisplayOptionsBase( Chartsheet chartsheet )
			: base( chartsheet )
		{
		}
		#endregion  // Constructor

		#region Base class overrides

		#region InitializeFrom
		internal override void InitializeFrom(DisplayOptionsBase displayOptionsInternal)
		{
			ChartsheetDisplayOptionsBase other = displayOptionsInternal as ChartsheetDisplayOptionsBase;

			if ( other != null )
			{
				// Copies the fields directly, so no range check or change handling runs during the
				// copy.
				this._sizeWithWindow = other.SizeWithWindow;
				this._magnification = other.Magnification;
			}

			base.InitializeFrom(displayOptionsInternal);
		}
		#endregion // InitializeFrom

		#region ResetCore
		/// <summary>
		/// Resets the properties.
		/// </summary>
		protected override void ResetCore()
		{
			// Restores the same defaults as the field initializers: 100 and true.
			this._magnification = 100;
			this._sizeWithWindow = true;

			base.ResetCore();
		}
		#endregion // ResetCore

		#endregion  // Base class overrides

		#region Properties

		#region Public Properties

		#region Magnification

		private int _magnification = 100;
		
		/// <summary>
		/// Returns/sets the scale that should be used to display the sheet in the application.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException"><i>value</i> is not within the valid range (10-400).</exception>
		public int Magnification
		{
			get { return this._magnification; }
			set
			{
				// An unchanged value returns early, so an existing out-of-range value is never
				// rechecked.
				if ( this._magnification != value )
				{
					// Accepts 10 to 400 inclusive; 9 and 401 throw.
					if ( value < 10 || 400 < value )
						throw Utilities.CreateArgumentOutOfRangeException( "value", value, Utilities.GetString( "LE_ArgumentOutOfRangeException_MagnificationLevel" ) );
					
					this._magnification = value;
				}
			}
		} 
		#endregion // Magnification

		#region SizeWithWindow

		private bool _sizeWithWindow = true;

		/// <summary>
		/// Returns/sets whether the sheet's scale will be changed to match the size of the window.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value for this property is <b>true</b>.</p>
		/// </remarks>
		public bool SizeWithWindow
		{
			get { return this._sizeWithWindow; }
			set
			{
				if ( this._sizeWithWindow != value )
				{
					this._sizeWithWindow = value;
				}
			}
		}
		#endregion // SizeWithWindow

		#endregion // Public Properties

		#endregion // Properties
	}
	#endregion // ChartsheetDisplayOptionsBase

	#region ChartsheetDisplayOptions
	/// <summary>
	/// Contains settings that affect how a chartsheet is displayed.
	/// </summary>
	public class ChartsheetDisplayOptions : ChartsheetDisplayOptionsBase
	{
		#region Constructor
		internal ChartsheetDisplayOptions( Chartsheet chartsheet )
			: base( chartsheet )
		{
		}
		#endregion  // Constructor

		#region Base class overrides

		// When it's for sheet, then return true. Otherwise if
		// it's for a custom view then return false.
		//
		#region IsSheetOptions
		internal override bool IsSheetOptions
		{
			// Distinguishes sheet-level options from a custom view's copy, which returns false.
			get { return true; }
		}
		#endregion // IsSheetOptions

		#endregion  // Base class overrides
	}
	#endregion // ChartsheetDisplayOptions

	#region CustomViewChartDisplayOptions
	/// <summary>
	/// Contains settings that affect how a chartsheet is displayed.
	/// </summary>
	public class CustomViewChartDisplayOptions : ChartsheetDisplayOptionsBase
	{
		#region Member Variables

		/// <summary>
		/// The custom view that holds this copy of the chartsheet's display options.
		/// </summary>
		internal readonly CustomView Owner;

		#endregion // Member Variables

		#region Constructor
		internal CustomViewChartDisplayOptions( Chartsheet sheet, CustomView owner )
			: base( sheet )
		{
			this.Owner = owner;
		}
		#endregion  // Constructor

		#region IsSheetOptions
		internal override bool IsSheetOptions
		{
			get { return false; }
		}
		#endregion // IsSheetOptions
	}
	#endregion // CustomViewChartDisplayOptions
}
