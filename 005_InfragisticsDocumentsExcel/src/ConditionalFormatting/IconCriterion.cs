/*
 * Holds one threshold entry of an icon set condition: the comparison used for its value and the
 * icon shown when it applies. The icon is kept as an IconCriterionInfo of icon, source icon set
 * and position in that set. Each criterion belongs to a collection and has an index in it. Setters
 * store a new value and report the change to that collection by property name, but only when the
 * value differs. Icons may come from a set other than the owner's, and IsCustom detects that.
 */
using System;
using System.Text;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// Defines an icon criterion within a <see cref="IconSetConditionalFormat"/>.
	/// </summary>
	public sealed class IconCriterion : CriterionBase
	{
		internal const string ThresholdComparisonPropertyName = "ThresholdComparison";
		internal const string IconPropertyName = "Icon";

		internal ThresholdComparison DefaultThresholdComparison;

		/// <summary>
		/// Collection that owns this criterion; its Owner is the icon set condition, and it
		/// receives every change notification.
		/// </summary>
		private IconSetCriterionCollection _owner;
		private int _index;
		private IconCriterionInfo _iconInfo;
		private ThresholdComparison _comparison;

		internal IconCriterion( IconSetCriterionCollection owner, int index )
		{
			if ( owner == null )
				throw new ArgumentNullException( "owner" );

			_owner = owner;
			_index = index;
			// Starts with no icon and an index in set of -1 until an icon is assigned.
			_iconInfo = new IconCriterionInfo( FormatConditionIcon.NoCellIcon, FormatConditionIconSet.IconSet3Arrows, -1 );
		}

		internal IconCriterion( IconSetCriterionCollection owner, int index, FormatConditionIconSet iconset, FormatConditionIcon icon )
			: this( owner, index )
		{
			this.Initialize( iconset, icon, index );
		}

		#region Owner

		internal override ThresholdConditionBase Owner { get { return _owner.Owner; } }

		internal IconSetCriterionCollection OwnerCollection { get { return _owner; } }

		#endregion //Owner

		#region Properties

		#region Comparison

		/// <summary>
		/// Gets or sets whether the <see cref="CriterionBase.Value"/> will be tested inclusively.
		/// </summary>
		public ThresholdComparison Comparison
		{
			get
			{
				return _comparison;
			}
			set
			{
				if ( value != _comparison )
				{
					_comparison = value;					
					_owner.OnCriterionPropertyChanged( this, ThresholdComparisonPropertyName );
				}
			}
		}
		#endregion //Comparison	
	
		#region Icon

		/// <summary>
		/// Gets or sets the icon for the criterion.
		/// </summary>
		/// <seealso cref="IconSet"/>
		public FormatConditionIcon Icon
		{
			get
			{
				return _iconInfo._icon;
			}
			set
			{
				if ( value != _iconInfo._icon )
				{
					// GetIndexOfIcon receives the owner's icon set by ref and can replace it with
					// the set the icon belongs to, so IconSet follows the chosen icon.
					var iconSet = _owner.Owner.IconSet;
					var index = IconSetConditionalFormat.GetIndexOfIcon( value, ref iconSet );
					this.IconInternal = new IconCriterionInfo( value, iconSet, index );
				}
			}
		}

		/// <summary>
		/// Does the same lookup as the Icon setter but stores the result without notifying the
		/// collection.
		/// </summary>
		internal void InitializeIcon( FormatConditionIcon icon )
		{
			var iconSet = _owner.Owner.IconSet;
			var index = IconSetConditionalFormat.GetIndexOfIcon( icon, ref iconSet );
			_iconInfo = new IconCriterionInfo( icon, iconSet, index );
		}

		internal IconCriterionInfo IconInternal
		{
			get
			{
				return _iconInfo;
			}
			set
			{
				// The inequality ignores the index in set, so a new value that differs only there
				// is neither stored nor reported.
				if ( value != _iconInfo )
				{
					_iconInfo = value;
					_owner.OnCriterionPropertyChanged( this, IconPropertyName );
				}
			}
		}
		#endregion //Icon	
	
		#region IconSet

		/// <summary>
		/// Returns the <see cref="FormatConditionIconSet"/> that the <see cref="Icon"/> came from. Setting the <see cref="Icon"/> will result 
		/// in this value being adjusted accordingly.
		/// </summary>
		/// <seealso cref="Icon"/>
		public FormatConditionIconSet IconSet
		{
			get
			{
				return _iconInfo._iconSet;
			}
		}

		#endregion //IconSet

		#region Index

		internal int Index { get { return _index; } }

		#endregion //Index

		#region IsCustom

		internal Boolean IsCustom
		{
			get
			{
				// True when the icon is not the one at this criterion's position in the owner's
				// current set, for example when the second criterion shows the icon at position 0,
				// or when the icon comes from another set.
				return _iconInfo._indexInIconSet != this.Index || 
					_iconInfo._iconSet != this._owner.Owner.IconSet;
			}
		}

		#endregion //IsCustom	
    
		#region IndexInIconSet

		internal int IndexInIconSet { get { return _iconInfo._indexInIconSet; } }

		#endregion //IndexInIconSet	

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Creates a criterion at the same index in targetOwner and copies the comparison and icon
		/// info from this one through InitializeFrom.
		/// </summary>
		internal IconCriterion Clone( IconSetCriterionCollection targetOwner )
		{
			var copy = new IconCriterion( targetOwner, _index );
			copy.InitializeFrom( this, false );
			return copy;
		}

		/// <summary>
		/// The threshold count equals the number of icons GetIcons returns for the set.
		/// </summary>
		internal static int GetThresholdCount( FormatConditionIconSet iconSet )
		{
			var icons = IconSetConditionalFormat.GetIcons( iconSet, false );
			return icons.Length;
		}

		internal void Initialize( FormatConditionIconSet iconSet, FormatConditionIcon icon, int index )
		{
			_index = this.Index;
			var iconIndex = IconSetConditionalFormat.GetIndexOfIcon( icon, ref iconSet );
			_iconInfo = new IconCriterionInfo( icon, iconSet, iconIndex );
		}

		internal override void InitializeFrom( CriterionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );

			var i = source as IconCriterion;
			_comparison = i._comparison;
			_iconInfo = i._iconInfo;
		}

		internal override void OnConditionValuePropertyChanged( ConditionValue sender, string propertyName )
		{
			// Forwards a change inside the criterion's value under the property name prefixed with
			// "Value.".
			_owner.OnCriterionPropertyChanged( this, string.Format( "Value.{0}", propertyName ) );
		}

		internal override void ValidateValueType( ConditionValue sender, double value, FormatConditionValueType valueType )
		{
			switch ( valueType )
			{
				case FormatConditionValueType.AutomaticMaximum:
				case FormatConditionValueType.AutomaticMinimum:
				case FormatConditionValueType.LowestValue:
					// Automatic maximum, automatic minimum and lowest-value types are rejected for
					// icon criteria with an ArgumentException.
					throw new ArgumentException( Utilities.GetString( "LE_InvalidValueType", valueType ) );
			}

			Int32 count = _owner.Count;
			Int32 index = this.Index;

			var prev = index > 0 ? _owner[ index - 1 ] : null;
			var next = ( index < count - 1 ) ? _owner[ index + 1 ] : null;
		}

		internal override Boolean ShouldSerialize()
		{
			// Icon criteria are always written out.
			return true;
		}

		#endregion //Methods
	}

	internal struct IconCriterionInfo : IEquatable<IconCriterionInfo>
	{
		internal readonly FormatConditionIcon _icon;
		internal readonly FormatConditionIconSet _iconSet;
		internal readonly int _indexInIconSet;

		internal IconCriterionInfo( FormatConditionIcon icon, FormatConditionIconSet iconSet, int indexInIconSet )
		{
			_icon = icon;
			_iconSet = iconSet;
			_indexInIconSet = indexInIconSet;
		}

		/// <summary>
		/// Only icon and icon set take part in equality, so two infos that differ just in index in
		/// set are equal.
		/// </summary>
		public override bool Equals( object obj )
		{
			if ( !( obj is IconCriterionInfo ) )
				return false;

			return ( (IconCriterionInfo)obj )._icon == _icon &&
				( (IconCriterionInfo)obj )._iconSet == _iconSet;
		}

		public override int GetHashCode()
		{
			// The XOR of the same two fields keeps the hash consistent with Equals.
			return _icon.GetHashCode() ^ _iconSet.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format( "Icon: {0}, Set: {1}", _icon, _iconSet );
		}

		public static bool operator ==( IconCriterionInfo d1, IconCriterionInfo d2 )
		{
			return d1.Equals( d2 );
		}

		public static bool operator !=( IconCriterionInfo d1, IconCriterionInfo d2 )
		{
			return !( d1 == d2 );
		}			

		#region IEquatable Implementation

		bool IEquatable<IconCriterionInfo>.Equals( IconCriterionInfo other )
		{
			return _icon == other._icon && _iconSet == other._iconSet;
		}

		#endregion
	}
}
