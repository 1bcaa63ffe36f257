using System;
using System.ComponentModel;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents a legend entry in a <see cref="WorksheetChart"/> object
	/// </summary>
	public class LegendEntry : ChartObject
	{
		// NOTE: the Next index value be one greater than the greatest value of 
		// the IDs used for the various properties that are defined in this class.
		private const int FontFillID =		0;
		private const int IsDeletedID =		1;
		private const int NextID = 2;

		/// <summary>
		/// Initializes a new instance of <b>LegendEntry</b>
		/// </summary>
		internal LegendEntry(IChartObject owner) : base(owner) { }

		#region Member Vars

		private WorkbookFontProxy _font;
		private ChartFillBase _fontFill;
		private bool _isDeleted;

		#endregion Member Vars

		/// <summary>
		/// Returns a <see cref="IWorkbookFont"/> object that the <see cref="LegendEntry"/> that contains it will use.
		/// </summary>
		public IWorkbookFont Font
		{
			get
			{
				this.CreateFont(this.Workbook);
				return _font;
			}
		}

		/// <summary>
		/// Lazy and cached like Legend.CreateFont; returns null when no workbook can be found.
		/// </summary>
		internal override WorkbookFontProxy CreateFont(Workbook wb)
		{
			if (_font != null)
				return _font;

			Workbook workbook = this.Workbook ?? wb;

			if (workbook == null)
				return null;

			_font = this.GetWorkbookFont(workbook, true);
			return _font;
		}

		internal IWorkbookFont FontResolved
		{
			get
			{
				var legend = Legend;
				IWorkbookFont legendDefaultFont = legend != null ? legend.DefaultFontResolved : null;

				// The entry's own font overrides the legend default font, which in turn carries
				// the built-in fallbacks.
				IWorkbookFont[] fonts = new IWorkbookFont[2] { _font, legendDefaultFont };
				return Utilities.MergeWorkbookFont(fonts, this.Workbook);
			}
		}

		internal WorkbookColorInfo FontColorResolved
		{
			get { return Utilities.ResolveFontColor(this.FontResolved, WorkbookThemeColorType.Dark1); }
		}

		/// <summary>
		/// Gets or sets the <see cref="ChartFillBase"/> object to use for the text fonts
		/// </summary>
		public ChartFillBase FontFill
		{
			get { return _fontFill; }
			set
			{
				if (value != _fontFill)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (_fontFill != null)
						_fontFill.Initialize(null);

					this.SetProperty(FontFillID, ref _fontFill, value);
				}
			}
		}

		/// <summary>
		/// Falls back entry fill, then legend default font fill, then a Dark1 solid fill; never
		/// returns null.
		/// </summary>
		internal ChartFillBase FontFillResolved
		{
			get
			{
				ChartFillBase retval = this.FontFill;
				if (retval != null)
					return retval;

				Legend l = this.Legend;
				if (l != null && l.DefaultFontFill != null)
					return l.DefaultFontFill;

				if (retval == null)
				{
					var c = this.Chart;
					retval = c != null ? c.SolidFill_Dark1 : new ChartSolidFill(
											new WorkbookColorInfo(WorkbookThemeColorType.Dark1));
				}

				return retval;
			}
		}

		/// <summary>
		/// Gets or sets a boolean value that specifies whether to delete the legend entry for the <see cref="Series"/>
		/// </summary>
		public bool IsDeleted
		{
			get { return _isDeleted; }
			set
			{
				if (value != _isDeleted)
					this.SetProperty(IsDeletedID, ref _isDeleted, value);
			}
		}

		internal Legend Legend
		{
			get
			{
				LegendEntries legendEntries = this.Owner as LegendEntries;
				if (legendEntries == null)
					return null;

				return legendEntries.Owner as Legend;
			}
		}

		#region Methods

		#region Public Methods

		/// <summary>
		/// Marks the legend entry as deleted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public void Delete()
		{
			this.IsDeleted = true;
		}

		#endregion Public Methods

		#region Internal Method

		/// <summary>
		/// Index is the entry's position in its collection, used as the series index; it stays -1
		/// when detached, and null is returned when there are more entries than series.
		/// </summary>
		internal Series GetSeries(out int index)
		{
			index = -1;

			LegendEntries owningCollection = this.Owner as LegendEntries;

			WorksheetChart chart = this.Chart;
			if (chart == null || owningCollection == null)
				return null;

			SeriesCollection series = chart.SeriesCollection;

			index = owningCollection.IndexOf(this);

			if (index < 0 || index >= series.Count)
				return null;

			return series[index];
		}

		internal bool ShouldSerialize()
		{
			// A deleted entry must be written even if it has no formatting, otherwise the deletion
			// would be lost.
			if (_font is WorkbookFontProxy font && font.ShouldSerialize())
				return true;

			if (_fontFill != null)
				return true;

			if (_isDeleted)
				return true;

			return false;
		}

		#endregion Internal Methods

		#endregion Methods
	}
}
