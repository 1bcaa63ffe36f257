/*
 * Tracks which edits a protected chartsheet still allows, as bits in one ChartsheetProtectionType
 * field. The public properties read single bits, while the internal setters and Protect write
 * them. Protect applies the requested permissions only while the sheet is not yet protected, and
 * then hands the password to PasswordInfo.
 */
namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Provides members to control the protection of a <see cref="Chartsheet"/>.
	/// </summary>
	public class ChartsheetProtection : SheetProtection
	{
		#region Member Variables

		/// <summary>
		/// Holds its default value until a setter or Protect writes it.
		/// </summary>
		private ChartsheetProtectionType _flags;

		#endregion // Member Variables

		#region Constructor
		internal ChartsheetProtection( Chartsheet sheet )
			: base( sheet )
		{
		}
		#endregion  // Constructor

		#region Properties

		#region Public Properties

		#region AllowEditObjects		

		/// <summary>
		/// Indicates if objects may be edited in the protected chartsheet.
		/// </summary>
		public bool AllowEditObjects
		{
			get { return this.GetFlag( ChartsheetProtectionType.Objects ); }
			internal set { this.SetFlag( ChartsheetProtectionType.Objects, value ); }
		}
		#endregion // AllowEditObjects

		#region AllowEditContents
		
		/// <summary>
		/// Indicates if locked cells may be edited.
		/// </summary>
		public bool AllowEditContents
		{
			get { return this.GetFlag( ChartsheetProtectionType.Contents ); }
			internal set 
			{ 
				this.SetFlag( ChartsheetProtectionType.Contents, value ); 
			}
		}
		#endregion // AllowEditContents
		#endregion // Public Properties

		#region Private/Internal Properties

		#region AllowedFeatures
		internal ChartsheetProtectionType AllowedFeatures { get { return this._flags; } }
		#endregion // AllowedFeatures

		#endregion  // Private/Internal Properties

		#endregion  // Properties

		#region Methods
		
		#region Protect

		internal void Protect( object password, bool? allowEditObjects = null, bool? allowEditContents = null )
		{
			// When the sheet is already protected, the call changes nothing: neither the flags nor
			// the password.
			if ( !this.PasswordInfo.IsProtected )
			{
				// A null argument leaves that permission bit as it was.
				this.SetProperty( ChartsheetProtectionType.Objects, allowEditObjects );
				this.SetProperty( ChartsheetProtectionType.Contents, allowEditContents );

				this.PasswordInfo.Protect( password );
			}
		} 
		#endregion // Protect
		#endregion  // Methods

		#region Misc

		#region GetFlag
		private bool GetFlag(ChartsheetProtectionType flag)
		{
			// True only when every bit of the given flag is set.
			return (this._flags & flag) == flag;
		}
		#endregion // GetFlag

		#region SetFlag
		private void SetFlag( ChartsheetProtectionType flag, bool value )
		{
			// Sets or clears only the given bits and leaves the others untouched.
			if ( value )
				this._flags |= flag;
			else
				this._flags &= ~flag;
		}
		#endregion // SetFlag

		#region SetProperty
		private void SetProperty(ChartsheetProtectionType flag, bool? newValue)
        {
            if (newValue != null)
                this.SetFlag(flag, newValue.Value);
        }	
		#endregion // SetProperty
		#endregion  // Misc
	}
}
