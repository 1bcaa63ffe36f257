using System;
using Infragistics.Documents.Excel.ConditionalFormatting;
using ExcelUtilities = Infragistics.Documents.Excel.Utilities;


namespace Infragistics.Documents.Excel.Sorting
{
	/// <summary>
	/// Specifies that sort items are compared based on the icons in the cell.
	/// </summary>
	public sealed class IconSortCondition : SortCondition
	{
		private readonly Nullable<UInt32> _iconIndex;
		private readonly Documents.OfficeOpenXml.Excel.ST_IconSetType _iconSet;

		#region Constructors

		/// <summary>
		/// Takes stored values directly with no range check, so Clone copies a condition exactly.
		/// </summary>
		internal IconSortCondition( bool ascending, Documents.OfficeOpenXml.Excel.ST_IconSetType iconSetInternal, Nullable<UInt32> iconIndex )
			: base( ascending ? SortDirection.Ascending : SortDirection.Descending )
		{
			_iconIndex = iconIndex;
			_iconSet = iconSetInternal;
		}

		/// <summary>
		/// Creates a new instance of IconSortCondition.
		/// </summary>
		/// <param name="iconSet">The icon set upon which to sort.</param>
		/// <param name="iconIndex">The index of the icon in the set to use when sorting. Pass in null to sort
		/// based on the entire icon set.</param>
		public IconSortCondition( FormatConditionIconSet iconSet, Nullable<int> iconIndex )
			: this( iconSet, iconIndex, SortDirection.Ascending ) { }

		/// <summary>
		/// Creates a new instance of IconSortCondition.
		/// </summary>
		/// <param name="iconSet">The icon set upon which to sort.</param>
		/// <param name="iconIndex">The index of the icon in the set to use when sorting. Pass in null to sort
		/// based on the entire icon set.</param>
		/// <param name="sortDirection">Indicates whether the icon sets should be 
		/// sorted in ascending or descending order.</param>
		public IconSortCondition( FormatConditionIconSet iconSet, Nullable<int> iconIndex, SortDirection sortDirection )
			: base( sortDirection )
		{
			Utilities.VerifyEnumValue( iconSet );
			_iconSet = Utilities.FromFormatConditionIconSet( iconSet );

			if ( !iconIndex.HasValue )
			{
				_iconIndex = null;
				return;
			}

			FormatConditionIcon[] icons = Documents.Excel.ConditionalFormatting.IconSetConditionalFormat.GetIcons( iconSet, false );
			// The index must fall inside the chosen set. For a set of three icons, only 0 to 2 are
			// accepted.
			if ( iconIndex.Value < 0 || iconIndex.Value >= icons.Length )
				throw new ArgumentOutOfRangeException( "iconIndex" );

			_iconIndex = (UInt32)iconIndex.Value;
		}

		#endregion Constructors

		#region Base Class Overrides

		#region Clone

		internal override SortCondition Clone( )
		{
			return new IconSortCondition( this.SortDirection == SortDirection.Ascending, _iconSet, _iconIndex );
		}

		#endregion // Clone

		#region CompareCells

		internal override int CompareCells<CellType>( SortSettings<CellType>.SortOperation operation,
			int rowIndexX, int rowIndexY, short columnIndexX, short columnIndexY )
		{
			bool fitsXCriteria = ExcelUtilities.CompareIconsForSortOrFilter( operation.GetConditionalFormat( rowIndexX, columnIndexX ), _iconSet, _iconIndex );
			bool fitsYCriteria = ExcelUtilities.CompareIconsForSortOrFilter( operation.GetConditionalFormat( rowIndexY, columnIndexY ), _iconSet, _iconIndex );

			// Cells that both match or both fail the icon test compare equal, so their relative
			// order is left to other conditions.
			if ( fitsXCriteria == fitsYCriteria )
				return 0;

			// In ascending order, matching cells sort first. Descending reverses this.
			int xOrder = fitsXCriteria ? -1 : 1;

			if ( this.SortDirection == SortDirection.Descending )
				xOrder *= -1;

			return xOrder;
		}

		#endregion CompareCells

		#region IsAllowedWith

		internal override bool IsAllowedWith( SortCondition condition )
		{
			IconSortCondition other = condition as IconSortCondition;

			// Two icon conditions on the same set conflict only when their indexes are equal,
			// including when both are null.
			if ( other != null && other._iconSet == _iconSet )
				return other._iconIndex != _iconIndex;

			return true;
		}

		#endregion IsAllowedWith

		internal override Documents.OfficeOpenXml.Excel.ST_SortBy SortByValue
		{
			get { return Documents.OfficeOpenXml.Excel.ST_SortBy.icon; }
		}

		#endregion //Base Class Overrides

		#region Public Properties

		#region IconIndex

		/// <summary>
		/// Gets the index of the icon in the set to use when sorting. Will be null to sort based on the entire icon set.
		/// </summary>
		public Nullable<int> IconIndex
		{
			get
			{
				return _iconIndex.HasValue ? (int)_iconIndex.Value : (Nullable<int>)null;
			}
		}

		#endregion IconIndex

		#region IconSet

		/// <summary>
		/// Gets the icon set upon which to sort.
		/// </summary>
		public FormatConditionIconSet IconSet
		{
			get { return ExcelUtilities.ToFormatConditionIconSet( _iconSet ); }
		}

		#endregion IconSet

		#endregion Public Properties

		#region Internal Properties

		internal Nullable<UInt32> IconIndexInternal
		{
			get { return _iconIndex; }
		}

		internal Documents.OfficeOpenXml.Excel.ST_IconSetType IconSetInternal
		{
			get { return _iconSet; }
		}

		#endregion Internal Properties
	}
}
