namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// A class for supplying <see cref="DataBarConditionalFormat"/> information about a specific worksheet cell.
	/// </summary>
	#region CellDataBarInfo

	public class CellDataBarInfo
	{
		private double _axisPosition;
		private double _barPositionFrom;
		private double _barPositionTo;
		private bool _isNegative;
		private bool _showValue;
		private DataBarDirection _direction;
		private DataBarFillType _barFillType;
		private WorkbookColorInfo _axisColor;
		private WorkbookColorInfo _barColor;
		private WorkbookColorInfo _barBorder;

		#region Constructor
		/// <summary>
		/// Positions are stored exactly as given, with no range checks; the caller decides their
		/// scale.
		/// </summary>
		internal CellDataBarInfo(double axisPosition, double barPositionFrom, double barPositionTo, bool isNegative, bool showValue, DataBarDirection direction, DataBarFillType barFillType, WorkbookColorInfo axisColor, WorkbookColorInfo barColor, WorkbookColorInfo barBorder)
		{
			this._axisPosition = axisPosition;
			this._barPositionFrom = barPositionFrom;
			this._barPositionTo = barPositionTo;
			this._isNegative = isNegative;
			this._showValue = showValue;
			this._direction = direction;
			this._barFillType = barFillType;
			this._axisColor = axisColor;
			this._barColor = barColor;
			this._barBorder = barBorder;
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the <see cref="WorkbookColorInfo"/> object for bar axis color.
		/// </summary>
		public WorkbookColorInfo AxisColor
		{
			get { return this._axisColor; }
		}

		/// <summary>
		/// Gets the axis Position value.
		/// </summary>
		public double AxisPosition
		{
			get { return this._axisPosition; }
		}

		/// <summary>
		/// Gets the <see cref="WorkbookColorInfo"/> for the bar border.
		/// </summary>
		public WorkbookColorInfo BarBorder
		{
			get { return this._barBorder; }
		}

		/// <summary>
		/// Gets the <see cref="WorkbookColorInfo"/> for the bar.
		/// </summary>
		public WorkbookColorInfo BarColor
		{
			get { return this._barColor; }
		}
		
		/// <summary>
		/// Gets the bar fill type.
		/// </summary>
		public DataBarFillType BarFillType
		{
			get { return this._barFillType; }
		}

		/// <summary>
		/// Gets the bar starting position to be display
		/// </summary>
		public double BarPositionFrom
		{
			get { return this._barPositionFrom; }
		}

		/// <summary>
		/// Gets the bar ending position to be display
		/// </summary>
		public double BarPositionTo
		{
			get { return this._barPositionTo; }
		}

		/// <summary>
		/// Gets the bar fill direction to be display
		/// </summary>
		public DataBarDirection Direction
		{
			get { return this._direction; }
		}
		

        /// <summary>
		/// Gets the Value for bar negativity to be display
		/// </summary>
		public bool IsNegative
		{
			get { return this._isNegative; }
		}
		

		/// <summary>
		/// Gets the Value to show or hide the cell value
		/// </summary>
		public bool ShowValue
		{
			get { return this._showValue; }
		}
		#endregion //Properties

	}
	#endregion //CellDataBarInfo
}
