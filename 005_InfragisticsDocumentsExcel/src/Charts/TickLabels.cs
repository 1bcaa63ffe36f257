using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The tick-mark labels of an <see cref="Axis"/>: number format, font, fill, rotation,
	/// alignment, offset from the axis and whether category labels are shown on several levels.
	/// </summary>
	public class TickLabels : ChartLabelBase
	{
		private const int AlignmentID = NextChartLabelBaseID;
		private const int MultiLevelID = AlignmentID + 1;
		private const int OffsetID = MultiLevelID + 1;

		internal const int DefaultOffset = 100;
		private const int MaxOffset = 1000;

		private TickLabelAlignment _alignment = TickLabelAlignment.Center;
		private bool _multiLevel = true;
		private int _offset = DefaultOffset;

		internal TickLabels(IChartObject owner)
			: base(owner)
		{
			// Labels take the number format of the source cells until a format is set.
			this.NumberFormatLinked = true;
		}

		/// <summary>The alignment of multi-line category labels.</summary>
		public TickLabelAlignment Alignment
		{
			get { return _alignment; }
			set
			{
				if (value != _alignment)
					this.SetEnumProperty(AlignmentID, ref _alignment, value);
			}
		}

		/// <summary>The font of the labels.</summary>
		public IWorkbookFont Font
		{
			get { return this.DefaultFont; }
		}

		/// <summary>The font the labels are drawn with (the label font; unset values take the chart's defaults when drawn).</summary>
		internal IWorkbookFont FontResolved
		{
			get { return this.DefaultFont; }
		}

		/// <summary>Whether category labels of a multi-level category range are shown on several levels.</summary>
		public bool MultiLevel
		{
			get { return _multiLevel; }
			set
			{
				if (value != _multiLevel)
					this.SetProperty(MultiLevelID, ref _multiLevel, value);
			}
		}

		/// <summary>The distance of the labels from the axis, as a percentage (0-1000) of the default.</summary>
		public int Offset
		{
			get { return _offset; }
			set
			{
				if (value == _offset)
					return;

				this.SetProperty(OffsetID, ref _offset, value, v =>
				{
					if (v < 0 || v > MaxOffset)
						throw new ArgumentOutOfRangeException("value", v, Utilities.GetString("LE_ArgumentOutOfRangeException_TickLabelOffset"));
				});
			}
		}

		/// <summary>Whether a text properties element (txPr) has anything to say.</summary>
		internal bool ShouldSerializeTextProperties()
		{
			return this.Rotation != DefaultRotation ||
				this.TextDirection != DefaultTextDirection ||
				this.ReadingOrder != DefaultReadingOrder ||
				this.Fill != null ||
				this.DefaultFontHasData;
		}

		private bool DefaultFontHasData
		{
			get
			{
				WorkbookFontProxy font = this.DefaultFont as WorkbookFontProxy;
				return font != null && font.ShouldSerialize();
			}
		}
	}
}
