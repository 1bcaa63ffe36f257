using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents a data point in a series.
	/// </summary>
	/// <seealso cref="Series"/>
	/// <seealso cref="WorksheetChart"/>
	public class DataPoint : ChartObject
	{
		// NOTE: the Next index value be one greater than the greatest value of 
		// the IDs used for the various properties that are defined in this class.
		private const int ApplyPicToEndID =		0;
		private const int ApplyPicToFrontID =	1;
		private const int ApplyPicToSidesID =	2;
		private const int BorderID =			3;
		private const int DataLabelID =			4;
		private const int ExplosionID =			5;
		private const int FillID =				6;
		private const int InvertIfNegativeID =	7;
		private const int MarkerBorderID =		8;
		private const int MarkerFillID =		9;
		private const int MarkerSizeID =		10;
		private const int MarkerStyleID =		11;
		private const int SetAsTotalID =		12;
		private const int NextID = 13;

		#region Member Vars

		ExcelDefaultableBoolean _applyPicToEnd;
		ExcelDefaultableBoolean _applyPicToFront;
		ExcelDefaultableBoolean _applyPicToSides;
		ChartBorder _border;
		DataLabel _dataLabel;
		int? _explosion;
		ChartFillBase _fill;
		ExcelDefaultableBoolean _invertIfNegative;
		ChartBorder _markerBorder;
		ChartFillBase _markerFill;
		int? _markerSize;
		MarkerStyle? _markerStyle;
		bool _setAsTotal;

		#endregion Member Vars

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <b>DataPoint</b>.
		/// </summary>
		internal DataPoint(IChartObject owner) : base(owner) { }

		#endregion Constructor

		#region Base Class Overrides

		#region FormulasAffectedByRegionShifted

		/// <summary>
		/// Only the data label can hold formulas, so every formula-related override delegates to it
		/// alone.
		/// </summary>
		internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
		{
			if (_dataLabel != null)
				if (_dataLabel.IsReferencingAnythingInRegionImpl(ws, region))
					return true;

			return false;
		}

		#endregion FormulasAffectedByRegionShifted

		#region IterateFormulas

		internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
		{
			if (_dataLabel != null)
				_dataLabel.IterateFormulasImpl(callback);
		}

		#endregion IterateFormulas

		#region OnRegionShifting

		internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			if (_dataLabel != null)
				_dataLabel.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
		}

		#endregion OnRegionShifting

		#region VerifyFormulas

		internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
		{
			if (_dataLabel != null)
				_dataLabel.VerifyFormulasImpl(removedWorksheet);
		}

		#endregion VerifyFormulas

		#endregion Base Class Overrides

		/// <summary>
		/// Gets or sets a boolean value that specifies whether to apply picture formatting
		/// to the last bar in a bar chart.  Only valid for bar charts.  <b>Pictures can not be
		/// preserved when serializing so it is suggested that you do not use this setting
		/// on any WorksheetChart instant.</b>
		/// </summary>
		public ExcelDefaultableBoolean ApplyPicToEnd
		{
			get { return this._applyPicToEnd; }
			set
			{
				if (value != _applyPicToEnd)
					this.SetProperty(ApplyPicToEndID, ref _applyPicToEnd, value);
			}
		}

		/// <summary>
		/// Each Resolved property follows one rule: an explicit value on the point wins, then the
		/// owning series' value, then a fixed default when the point is not in a series.
		/// </summary>
		internal bool ApplyPicToEndResolved
		{
			get
			{
				bool? result = Utilities.ToBoolean(_applyPicToEnd);
				if (result.HasValue)
					return result.Value;

				Series s = this.Series;
				if (s == null)
					return false;

				return s.ApplyPicToEnd;
			}
		}

		/// <summary>
		/// Gets or sets a boolean value that specifies whether to apply picture formatting to the
		/// entire data point. <b>Pictures can not be
		/// preserved when serializing so it is suggested that you do not use this setting
		/// on any WorksheetChart instant.</b>
		/// </summary>
		public ExcelDefaultableBoolean ApplyPicToFront
		{
			get { return this._applyPicToFront; }
			set
			{
				if (value != _applyPicToFront)
					this.SetProperty(ApplyPicToFrontID, ref _applyPicToFront, value);
			}
		}

		internal bool ApplyPicToFrontResolved
		{
			get
			{
				bool? result = Utilities.ToBoolean(_applyPicToFront);
				if (result.HasValue)
					return result.Value;

				Series s = this.Series;
				if (s == null)
					return false;

				return s.ApplyPicToFront;
			}
		}

		/// <summary>
		/// Gets or sets a boolean value that specifies whether to apply picture formatting
		/// to the forward and backward surface of the object. Only valid for bar charts.
		/// <b>Pictures can not be
		/// preserved when serializing so it is suggested that you do not use this setting
		/// on any WorksheetChart instant.</b>
		/// </summary>
		public ExcelDefaultableBoolean ApplyPicToSides
		{
			get { return this._applyPicToSides; }
			set
			{
				if (value != _applyPicToSides)
					this.SetProperty(ApplyPicToSidesID, ref _applyPicToSides, value);
			}
		}

		internal bool ApplyPicToSidesResolved
		{
			get
			{
				bool? result = Utilities.ToBoolean(_applyPicToSides);
				if (result.HasValue)
					return result.Value;

				Series s = this.Series;
				if (s == null)
					return false;

				return s.ApplyPicToSides;
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="ChartBorder"/> object that represents the border
		/// of the data point.
		/// </summary>
		public ChartBorder Border
		{
			get { return _border; }
			set
			{
				if (value != _border )
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (_border != null)
						_border.Initialize(null);

					this.SetProperty(BorderID, ref _border, value);
				}
			}
		}

		/// <summary>
		/// Unlike the legend's resolvers this can return null when neither the point nor the series
		/// has a border.
		/// </summary>
		internal ChartBorder BorderResolved
		{
			get
			{
				if (_border != null)
					return _border;

				Series s = this.Series;
				return s != null ? s.Border : null;
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="DataLabel"/> object associated with the data point.
		/// </summary>
		public DataLabel DataLabel
		{
			get { return _dataLabel; }
			set
			{
				if (value != _dataLabel)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (_dataLabel != null)
						_dataLabel.Initialize(null);

					this.SetProperty(DataLabelID, ref _dataLabel, value);
				}
			}
		}

		/// <summary>
		/// Gets or sets an <see cref="int"/> percentage of the 'explosion' of the data point from the center of a pie or doughnut
		/// chart. If set to <b>null</b>, the explosion is set to its default.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">
		/// If is not <b>null</b> and less than 0 or greater than 400.</exception>
		public int? Explosion
		{
			get { return this._explosion; }
			set
			{
				if (value != _explosion)
				{
					this.SetProperty(ExplosionID, ref _explosion, value,
						delegate(int? v)
						{
							// Limits are inclusive: 0 and 400 are accepted. Null compares false
							// here, so clearing the value to default never throws.
							if (v < 0 || v > Series.MaxPieExplosion)
								throw new ArgumentOutOfRangeException("value", Utilities.GetString("LE_Series_Explosion_OutOfRange"));
						});
				}
			}
		}

		internal int ExplosionResolved
		{
			get
			{
				if (_explosion != null)
					return _explosion.Value;

				Series s = this.Series;
				return s != null ? s.Explosion : 0;
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="ChartFillBase"/> object that represents the data-point fill.
		/// </summary>
		public ChartFillBase Fill
		{
			get { return _fill; }
			set
			{
				if (value != _fill)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (_fill != null)
						_fill.Initialize(null);

					this.SetProperty(FillID, ref _fill, value);
				}
			}
		}

		/// <summary>
		/// May return null; drawing code needing a non-null fill should use GetResolvedFill.
		/// </summary>
		internal ChartFillBase FillResolved
		{
			get
			{
				if (_fill != null)
					return _fill;

				Series s = this.Series;
				return s != null ? s.Fill : null;
			}
		}

		/// <summary>
		/// Gets or sets a boolean value that specifies whether to invert
		/// negative data points so that they are a different color.  This
		/// is only applicable for bar and bubble charts.
		/// </summary>
		/// <seealso cref="Series.InvertIfNegative"/>
		public ExcelDefaultableBoolean InvertIfNegative
		{
			get { return this._invertIfNegative; }
			set
			{
				if (value != _invertIfNegative)
				{
					this.SetProperty(InvertIfNegativeID, ref _invertIfNegative, value);
				}
			}
		}

		internal bool InvertIfNegativeResolved
		{
			get
			{
				bool? result = Utilities.ToBoolean(_invertIfNegative);
				if (result.HasValue)
					return result.Value;

				Series s = this.Series;
				return s != null ? s.InvertIfNegative : false;
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="ChartBorder"/> object that represents the marker border.
		/// </summary>
		public ChartBorder MarkerBorder
		{
			get { return _markerBorder; }
			set
			{
				if (value != _markerBorder)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (_markerBorder != null)
						_markerBorder.Initialize(null);

					this.SetProperty(MarkerBorderID, ref _markerBorder, value);
				}
			}
		}

		internal ChartBorder MarkerBorderResolved
		{
			get
			{
				if (_markerBorder != null)
					return _markerBorder;

				Series s = this.Series;
				return s != null ? s.MarkerBorder : null;
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="ChartFillBase"/> object that represents the marker fill.
		/// </summary>
		public ChartFillBase MarkerFill
		{
			get { return _markerFill; }
			set
			{
				if (value != _markerFill)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (_markerFill != null)
						_markerFill.Initialize(null);

					this.SetProperty(MarkerFillID, ref _markerFill, value);
				}
			}
		}

		internal ChartFillBase MarkerFillResolved
		{
			get
			{
				if (_markerFill != null)
					return _markerFill;

				Series s = this.Series;
				return s != null ? s.MarkerFill : null;
			}
		}

		/// <summary>
		/// Gets or sets an <see cref="int"/> value that specifies the size of the markers.
		/// </summary>
		public int? MarkerSize
		{
			get { return _markerSize; }
			set
			{
				if (value != _markerSize)
				{
					this.SetProperty(MarkerSizeID, ref _markerSize, value);
				}
			}
		}

		internal int MarkerSizeResolved
		{
			get
			{
				if (_markerSize != null)
					return _markerSize.Value;

				Series s = this.Series;
				// A point outside any series gets a marker size of 5.
				return s != null ? s.MarkerSize : 5;
			}
		}

		/// <summary>
		/// Gets or sets an <see cref="MarkerStyle"/> value that specifies what type
		/// of marker is to be displayed on the chart.
		/// </summary>
		public MarkerStyle? MarkerStyle
		{
			get { return _markerStyle; }
			set
			{
				if (value != _markerStyle)
					this.SetProperty(MarkerStyleID, ref _markerStyle, value);
			}
		}

		internal MarkerStyle MarkerStyleResolved
		{
			get
			{
				if (_markerStyle != null)
					return _markerStyle.Value;

				Series s = this.Series;
				return s != null ? s.MarkerStyle : Infragistics.Documents.Excel.Charts.MarkerStyle.Automatic;
			}
		}

		/// <summary>
		/// Gets or sets a boolean value that specifies whether this data point
		/// shows total for a subsequent combination of foregoing data points.
		/// </summary>
		public bool SetAsTotal
		{
			get { return _setAsTotal; }
			set
			{
				if (value != _setAsTotal)
					this.SetProperty(SetAsTotalID, ref _setAsTotal, value);
			}
		}

		/// <summary>
		/// Null unless the point sits in a DataPointCollection; every Resolved fallback depends on
		/// this.
		/// </summary>
		internal Series Series
		{
			get
			{
				DataPointCollection dpc = this.Owner as DataPointCollection;
				return dpc != null ? dpc.Series : null;
			}
		}

		/// <summary>
		/// Allows the caller to request 
		/// </summary>
		/// <param name="includeDataLabel">A boolean value that indicates whether to consider the <b>DataLabel</b> in the query.
		/// Generally, this should be <b>false</b> when serializing and when calculating the values for a <see cref="LegendEntryProxy"/>.</param>
		/// <returns>A boolean value that indicates whether this <see cref="DataPoint"/> would contribute anything when serialized.</returns> 
		internal bool ShouldSerialize(bool includeDataLabel)
		{
			ExcelDefaultableBoolean[] array = new ExcelDefaultableBoolean[] { _applyPicToEnd, _applyPicToFront, _applyPicToSides, _invertIfNegative };

			foreach (var val in array)
				if (val != ExcelDefaultableBoolean.Default)
					return true;

			if (_markerBorder != null || _markerFill != null || _markerSize != null || _markerStyle != null)
				return true;

			if (_border != null || _fill != null)
				return true;

			if (_explosion != null)
				return true;

			// The data label is left out on request because it is stored separately from the
			// point's own formatting.
			if (includeDataLabel && _dataLabel != null)
				return true;

			return false;
		}

		#region Methods

		/// <summary>
		/// Pie and doughnut charts without VaryColors draw every slice in the series fill;
		/// otherwise each point gets a contrasting fill chosen by its index, so two points with
		/// different indexes can differ in color.
		/// </summary>
		internal ChartFillBase GetResolvedFill(int index)
		{
			if (_fill != null)
				return _fill;

			Series s = this.Series;
			WorksheetChart c = Chart;
			if (s != null && c != null)
			{
				bool pieChart = WorksheetChart.IsPieOrDoughnutChart(s.ChartType);
				if (pieChart && !c.VaryColors)
					return s.GetResolvedFill(index);
			}

			return Utilities.GetContrastingFill(this, index);
		}

		#endregion Methods
	}
}
