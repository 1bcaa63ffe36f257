namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the plot area of a chart
	/// </summary>
	public class PlotArea : ChartAreaBase
	{
		/// <summary>
		/// The numbers passed to SetProperty below are the property IDs of this class; IDs 2, 3, 5,
		/// 6 and 7 are used, and none may repeat.
		/// </summary>
		double _height;
		double _left;
		double _top;
		double _width;
		ElementPosition _position = ElementPosition.Automatic;

		internal PlotArea(IChartObject owner) : base(owner) { }

		/// <summary>
		/// Specifies or returns the height of the plot area. Specified in points.
		/// </summary>
		public double Height
		{
			get
			{
				return _height;
			}
			set
			{
				if (value != _height)
					this.SetProperty(2, ref _height, value);
			}
		}

		/// <summary>
		/// Gets or sets the distance from the left edge of the plot area to the left edge of the <see cref="WorksheetChart"/> object.  Specified in points.
		/// </summary>
		public double Left
		{
			get
			{
				return _left;
			}
			set
			{
				if (value != _left)
					this.SetProperty(3, ref _left, value);
			}
		}

		/// <summary>
		/// Gets or sets the distance from the top edge of the plot area to the top edge of the <see cref="WorksheetChart"/> object.  Specified in points.
		/// </summary>
		public double Top
		{
			get
			{
				return _top;
			}
			set
			{
				if (value != _top)
					this.SetProperty(6, ref _top, value);
			}
		}

		/// <summary>
		/// Gets or sets the width of the plot area.  Specified in points.
		/// </summary>
		public double Width
		{
			get
			{
				return _width;
			}
			set
			{
				if (value != _width)
					this.SetProperty(7, ref _width, value);
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="ElementPosition"/> that indicates how the position of this plot area is calculated.
		/// </summary>
		public ElementPosition Position
		{
			get
			{
				return this._position;
			}
			set
			{
				if ( value != _position )
					this.SetEnumProperty(5, ref _position, value);
			}
		}


		/// <summary>
		/// Never returns null; uses the chart's shared empty fill, or a new empty fill when
		/// detached.
		/// </summary>
		internal ChartFillBase FillResolved
		{
			get
			{
				if (this.Fill != null)
					return this.Fill;

				WorksheetChart chart = this.Chart;
				return chart != null ? chart.EmptyFill : new ChartEmptyFill();
			}



		}
	}
}
