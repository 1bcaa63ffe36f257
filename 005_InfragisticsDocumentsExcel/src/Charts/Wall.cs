using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// A wall or the floor of a 3-D chart: its fill, border and thickness.
	/// </summary>
	public class Wall : ChartAreaBase
	{
		private const int ThicknessID = 100;

		private readonly WallType _type;
		private int _thickness;

		internal Wall(IChartObject owner, WallType type)
			: base(owner)
		{
			_type = type;
		}

		/// <summary>Which wall this is (back, side, floor, or all walls).</summary>
		public WallType Type
		{
			get { return _type; }
		}

		/// <summary>The thickness of the wall or floor, as a percentage (0-100) of the plot area depth.</summary>
		public int Thickness
		{
			get { return _thickness; }
			set
			{
				if (value == _thickness)
					return;

				if (value < 0 || value > 100)
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_WallThickness"));

				this.SetProperty(ThicknessID, ref _thickness, value);
			}
		}
	}
}
