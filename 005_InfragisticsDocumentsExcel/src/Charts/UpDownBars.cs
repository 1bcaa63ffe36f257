using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The up and down bars of a stock chart with open and close values: bars between the open and
	/// close values of each category, drawn with the up bar format when the close is higher.
	/// </summary>
	public class UpDownBars : ChartObject
	{
		private const int GapWidthID = 0;

		/// <summary>Excel's default gap width.</summary>
		internal const int DefaultGapWidth = 150;

		private const int MaxGapWidth = 500;

		private readonly UpDownBar _upBar;
		private readonly UpDownBar _downBar;
		private int _gapWidth = DefaultGapWidth;

		/// <summary>Creates up/down bars; assign them to <see cref="WorksheetChart.UpDownBars"/>.</summary>
		public UpDownBars()
			: base(null)
		{
			_upBar = new UpDownBar(this, UpDownBarType.Up);
			_downBar = new UpDownBar(this, UpDownBarType.Down);
		}

		/// <summary>The format of the bars of rising categories.</summary>
		public UpDownBar UpBar
		{
			get { return _upBar; }
		}

		/// <summary>The format of the bars of falling categories.</summary>
		public UpDownBar DownBar
		{
			get { return _downBar; }
		}

		/// <summary>The space between the bars as a percentage (0-500) of the bar width.</summary>
		public int GapWidth
		{
			get { return _gapWidth; }
			set
			{
				if (value == _gapWidth)
					return;

				if (value < 0 || value > MaxGapWidth)
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_GapWidth"));

				this.SetProperty(GapWidthID, ref _gapWidth, value);
			}
		}
	}

	/// <summary>The fill and border of the up bars or of the down bars of a stock chart.</summary>
	public class UpDownBar : ChartAreaBase
	{
		private readonly UpDownBarType _type;

		internal UpDownBar(IChartObject owner, UpDownBarType type)
			: base(owner)
		{
			_type = type;
		}

		/// <summary>Whether these are the up bars or the down bars.</summary>
		public UpDownBarType Type
		{
			get { return _type; }
		}
	}
}
