namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// A class for supplying <see cref="IconSetConditionalFormat"/> information about a specific worksheet cell.
	/// </summary>
	#region CellIconInfo

	public class CellIconInfo
	{
		private bool _showValue;
		private int _iconIndex;
		private FormatConditionIcon _icon;
		private FormatConditionIconSet _iconSet;

		#region Constructor
		internal CellIconInfo(FormatConditionIconSet iconSet, FormatConditionIcon icon, int iconIndex, bool showValue)
		{
			this._iconSet = iconSet;
			this._icon = icon;
			this._iconIndex = iconIndex;
			this._showValue = showValue;
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the type of icon to display.
		/// </summary>
		public FormatConditionIcon Icon
		{
			get { return this._icon; }
		}

		/// <summary>
		/// Gets the index of the icon from the specified <see cref="FormatConditionIconSet"/> that should be displayed.
		/// </summary>
		public int IconIndex
		{
			get { return this._iconIndex; }
		}

		/// <summary>
		/// Gets the <see cref="FormatConditionIconSet"/> that the icon is part of.
		/// </summary>
		public FormatConditionIconSet IconSet
		{
			get { return this._iconSet; }
		}

		/// <summary>
		/// Gets the value indicating whether the cell value should be displayed when the cell icon is displayed.
		/// </summary>
		public bool ShowValue
		{
			get { return this._showValue; }
		}
		#endregion //Properties
	}
	#endregion //CellIconInfo
}
