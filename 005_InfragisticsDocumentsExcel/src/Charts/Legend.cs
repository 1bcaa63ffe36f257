using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Class that represents a chart legend.
	/// </summary>
	/// <seealso cref="WorksheetChart.Legend"/>
	public class Legend : ChartObject
	{
		// NOTE: the Next index value be one greater than the greatest value of 
		// the IDs used for the various properties that are defined in this class.
		private const int BorderID =			0;
		private const int DefaultFontFillID =	1;
		private const int FillID =				2;
		private const int HeightID =			3;
		private const int LeftID =				4;
		private const int OverlayID =			5;
		private const int PositionID =			6;
		private const int RotationID =			7;
		private const int TextDirectionID =		8;
		private const int TopID =				9;
		private const int WidthID =				10;
		private const int NextID =				11;

		#region Member Vars

		private ChartBorder _border;
		private WorkbookFontProxy _defaultFont;
		private ChartFillBase _defaultFontFill;
		private WorkbookFontProxy _defaultFontUltimateDefaults;
		private ChartFillBase _fill;
		private double _height;
		private double _left;
		private LegendEntries _legendEntries;
		private bool _overlay;
		private LegendPosition _position = LegendPosition.Default;
		private double _rotation;
		private TextDirection _textDirection;
		private double _top;
		private double _width;

		#endregion Member Vars

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <b>Legend</b>
		/// </summary>
		public Legend() : base(null) { }

		#endregion Constructor

		/// <summary>
		/// Gets or sets a <see cref="ChartBorder"/> object that represents the border
		/// </summary>
		public ChartBorder Border
		{
			get { return _border; }
			set
			{
				if (value != _border)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (_border != null)
						_border.Initialize(null);

					// The old border is detached before the new one is stored, so a border is only
					// ever owned by one chart object; VerifyOwner rejects a value that belongs to
					// a different owner.
					this.SetProperty(BorderID, ref _border, value);
				}
			}
		}

		/// <summary>
		/// Returns a <see cref="IWorkbookFont"/> object that the <see cref="Legend"/>
		/// will use unless it has specific <see cref="LegendEntry.Font"/> properties
		/// that may be different that the <see cref="DefaultFont"/>.
		/// </summary>
		public IWorkbookFont DefaultFont
		{
			get
			{
				this.CreateFont(this.Workbook);
				return _defaultFont;
			}
		}

		/// <summary>
		/// Creates the default font once and caches it; returns null while the legend is in no
		/// workbook and no workbook is passed in, so DefaultFont can be null until the chart is
		/// attached.
		/// </summary>
		internal override WorkbookFontProxy CreateFont(Workbook wb)
		{
			if (_defaultFont != null)
				return _defaultFont;

			Workbook workbook = this.Workbook ?? wb;

			if (workbook == null)
				return null;

			_defaultFont = this.GetWorkbookFont(workbook, true);
			return _defaultFont;
		}

		/// <summary>
		/// Merges the user's default font over a second, lazily built font whose height is fixed at
		/// 180, so any property not set on DefaultFont falls back to those values.
		/// </summary>
		internal IWorkbookFont DefaultFontResolved
		{
			get
			{
				Workbook w = this.Workbook;
				if (w != null && _defaultFontUltimateDefaults == null)
				{
					_defaultFontUltimateDefaults = this.GetWorkbookFont(w, false);
					_defaultFontUltimateDefaults.Height = 180;
				}

				// Order matters: the first font wins, so user settings override the built-in
				// fallback. Either element may be null when the legend has no workbook.
				IWorkbookFont[] fonts = new IWorkbookFont[2] { _defaultFont, _defaultFontUltimateDefaults };
				return Utilities.MergeWorkbookFont(fonts, w);
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="ChartFillBase"/> object that represents the fill to 
		/// use for text fonts in the <see cref="Legend"/> unless the text font has
		/// its own specific <see cref="ILegendEntry.FontFill"/> 
		/// </summary>
		public ChartFillBase DefaultFontFill
		{
			get { return _defaultFontFill; }
			set
			{
				if (value != _defaultFontFill)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (_defaultFontFill != null)
						_defaultFontFill.Initialize(null);

					// Same ownership swap as Border: the new fill is attached to this legend and
					// the previous one is detached.
					this.SetProperty(DefaultFontFillID, ref _defaultFontFill, value);
				}
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="ChartFillBase"/> object that represents the fill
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
		/// Never returns null; with no fill of its own, it uses the chart's shared empty fill, or a
		/// fresh empty fill when detached from a chart.
		/// </summary>
		internal ChartFillBase FillResolved
		{
			get
			{
				if (_fill != null)
					return _fill;

				WorksheetChart c = this.Chart;
				return c != null ? c.EmptyFill : new ChartEmptyFill();
			}
		}

		/// <summary>
		/// Gets or sets the height of the bounding rectangle of the <see cref="Legend"/>,
		/// in points.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The value is less than zero</exception>
		public double Height
		{
			get { return _height; }
			set
			{
				if (value != _height)
				{
					// Zero is allowed; only negative heights are rejected.
					this.SetProperty(HeightID, ref _height, value, 
						delegate(double v) { if (v < 0) throw new ArgumentOutOfRangeException(); });
				}
			}
		}

		/// <summary>
		/// Gets or sets the left edge of the bounding rectangle of the <see cref="Legend"/>,
		/// in points.
		/// </summary>
		public double Left
		{
			get { return _left; }
			set
			{
				if (value != _left)
					this.SetProperty(LeftID, ref _left, value);
			}
		}

		/// <summary>
		/// Gets the <see cref="LegendEntries"/> for the <see cref="Legend"/>
		/// </summary>
		public LegendEntries LegendEntries
		{
			// Created lazily on first access, so an untouched legend has no entries collection.
			get
			{
				if (_legendEntries == null)
					_legendEntries = new LegendEntries(this);

				return _legendEntries;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if the <see cref="Legend"/> 
		/// should be displayed over the <see cref="WorksheetChart"/> object.
		/// </summary>
		public bool Overlay
		{
			get { return _overlay; }
			set
			{
				if (value != _overlay)
					this.SetProperty(OverlayID, ref _overlay, value);
			}
		}

		/// <summary>
		/// Gets or sets the location for the <see cref="Legend"/>
		/// </summary>
		public LegendPosition Position
		{
			get { return _position; }
			set
			{
				if (value != _position)
					this.SetEnumProperty(PositionID, ref _position, value);
			}
		}

		/// <summary>
		/// Gets or sets the rotation angle of the text in a <see cref="Legend"/> element, 
		/// in degree
		/// </summary>
		public double Rotation
		{
			get { return this._rotation; }
			set
			{
				if (value != _rotation)
					this.SetProperty(RotationID, ref _rotation, value);
			}
		}

		/// <summary>
		/// Gets or sets the text direction of a <see cref="Legend"/> element
		/// </summary>
		public TextDirection TextDirection
		{
			get { return this._textDirection; }
			set
			{
				if (value != _textDirection)
					this.SetEnumProperty(TextDirectionID, ref _textDirection, value);
			}
		}

		/// <summary>
		/// Gets or sets the top edge of the bounding rectangle of the <see cref="Legend"/>,
		/// in points
		/// </summary>
		public double Top
		{
			get { return _top; }
			set
			{
				if (value != _top)
					this.SetProperty(TopID, ref _top, value);
			}
		}

		/// <summary>
		/// Gets or sets the width of the bounding rectangle of the <see cref="Legend"/>,
		/// in points
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The value is less than zero</exception>
		public double Width
		{
			get { return _width; }
			set
			{
				if (value != _width)
				{
					this.SetProperty(WidthID, ref _width, value,
						delegate(double v) { if (v < 0) throw new ArgumentOutOfRangeException(); });
				}
			}
		}

		#region Methods

		#region Internal Methods

		/// <summary>
		/// Returns a list of entries that is either created from
		/// user defined <see cref="LegendEntries"/> or, if the only data series
		/// has data points with their own fill or border, from the data points
		/// </summary>
		/// <returns>IList&lt;ILegendEntry&gt;</returns>
		internal IList<ILegendEntry> GetResolvedLegendEntries()
		{
			WorksheetChart chart = Chart;
			Series oneAndOnlySeries = null;
			bool useLegendEntries = true;

			// with only one data series whose data points have their own
			// fill or border, the entries are taken from the data points
			if (chart != null && chart.SeriesCollection.Count == 1)
			{
				bool multiColors = false;
				oneAndOnlySeries = chart.SeriesCollection[0];
				foreach (DataPoint dp in oneAndOnlySeries.DataPointCollection)
				{
					if (dp.Fill != null || dp.Border != null)
					{
						multiColors = true;
						break;
					}
				}

				if (multiColors)
					useLegendEntries = false;
			}

			List<ILegendEntry> entries = new List<ILegendEntry>();

			if (useLegendEntries)
			{
				LegendEntries legendEntries = this.LegendEntries;

				for (int i = 0; i < legendEntries.Count; i++)
				{
					LegendEntry legendEntry = legendEntries[i];
					if (legendEntry.IsDeleted == false)
					{
						// Create returns null when the entry's position has no matching series, so
						// the returned list may contain null items.
						ILegendEntry proxy = LegendEntryProxy.Create(legendEntry);
						entries.Add(proxy);
					}
				}
			}
			else
			{
				// Here the user's LegendEntries collection is ignored, including any IsDeleted
				// flags.
				for (int i = 0; i < oneAndOnlySeries.DataPointCollection.Count; i++)
				{
					DataPoint dataPoint = oneAndOnlySeries.DataPointCollection[i];
					ILegendEntry proxy = LegendEntryProxy.Create(dataPoint, i);
					entries.Add(proxy);
				}
			}

			return entries;
		}

		/// <summary>
		/// The font is written when a font fill exists even if the font itself holds nothing to
		/// write.
		/// </summary>
		internal bool ShouldSerializeFont()
		{
			if (_defaultFontFill != null)
				return true;

			if (_defaultFont != null && _defaultFont.ShouldSerialize())
				return true;

			return false;
		}

		#endregion Internal Methods

		#endregion Methods
	}
}
