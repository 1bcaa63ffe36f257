/*
 * Lays out one index entry as a single ItemArea: the caption followed by the formatted page
 * numbers of its targets, wrapping when they overrun the width. Measure first counts lines with
 * GetLinesCount using the level's style and turns the count into a fixed height. It then runs the
 * element state machine. In Normal mode it breaks before when that height does not fit; otherwise
 * it creates the area, adds it to the parent and grows the parent's active height. The item is
 * placed whole or not at all.
 */
namespace Infragistics.Documents.Reports.Report.Index
{
	using System;

	using Composition = Projection.Composition;
	using IGraphics = Graphics.IGraphics;
	using ItemArea = Projection.Index.ItemArea;
	using ReportTargetCollection = Targets.ReportTargetCollection;

	internal class Item : Element
	{
		#region Data members

		IndexLevel _level;
		string _caption;
		ReportTargetCollection _targets;

		#endregion

		#region Constructor

		public Item(
			Report report,
			IndexLevel level,
			string caption,
			ReportTargetCollection targets)
			: base(report)
		{
			_level = level;
			_caption = caption;
			_targets = targets;
		}

		#endregion

		#region Properties

		public string Caption
		{
			get
			{
				return _caption;
			}
		}

		public IndexLevel Level
		{
			get
			{
				return _level;
			}
		}

		public ReportTargetCollection Targets
		{
			get
			{
				return _targets;
			}
		}

		#endregion

		#region Measuring

		/// <summary>
		/// The width of this run of spaces is where a wrapped continuation line starts.
		/// </summary>
		internal const string INDEX_INDENTATION_STRING = "     ";

		private int GetLinesCount(
			Composition composition,
			IGraphics graphics)
		{
			int nLines = 1;

			Text.Style style = Level.Style;
			// String widths depend on the font, brush and spacing, so these are set on graphics
			// before any measuring.
			graphics.Font = style.Font;
			graphics.Brush = style.Brush;
			graphics.CharSpacing = style.CharSpacing;
			float sceneWidth = composition.Scene.Width;

			float currentWidth = graphics.GetStringWidth((this.Caption)) + graphics.GetStringWidth(" ");

			int count = this.Targets.Count - 1;
			foreach (Infragistics.Documents.Reports.Report.Targets.ReportTarget item in this.Targets)
			{
				Projection.Destination destination = item.Destination;
				string pageNumber = destination.Page.FormattedNumber();
				if (count > 0)
				{
					pageNumber = string.Format("{0}, ", pageNumber);
					count--;
				}

				float itemWidth = graphics.GetStringWidth(pageNumber);

				// Only page numbers cause wraps, so a caption wider than the scene adds no line of
				// its own.
				if ((currentWidth + itemWidth) > sceneWidth)
				{
					nLines++;
					currentWidth = graphics.GetStringWidth(INDEX_INDENTATION_STRING) + itemWidth;
				}
				else
				{
					currentWidth += itemWidth;
				}
			}

			return nLines;
		}

		public override MeasureResult Measure(
			Composition composition,
			IGraphics graphics,
			MeasureMode mode)
		{
			ItemArea area = null;

			graphics.Font = _level.Style.Font;

			int nLines = this.GetLinesCount(composition, graphics);
			// Lines times the font's line height plus the level's top and bottom indents; for
			// example, 2 lines at 12 with indents 3 and 3 give 30.
			float areaHeight = nLines * graphics.FontMetrics.Height + _level.Indents.Top + _level.Indents.Bottom;

			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						{
							_freshBreak = false;

							switch (mode)
							{
								case MeasureMode.Normal:
									_state = MeasureState.CheckOffset;
									continue;

								case MeasureMode.Flush:
								// Both flush modes place the item whenever any height is left,
								// without comparing that height to areaHeight.
								case MeasureMode.MasterFlush:
									if (composition.ResidualHeight > 0)
										_state = MeasureState.Create;
									else
										_state = MeasureState.End;

									continue;
							}

							continue;
						}

					case MeasureState.FreshBreak:
						{
							_freshBreak = true;

							switch (mode)
							{
								case MeasureMode.Normal:
									_state = MeasureState.CheckOffset;
									continue;

								case MeasureMode.Flush:
								case MeasureMode.MasterFlush:
									if (composition.ResidualHeight > 0)
										_state = MeasureState.Create;
									else
										_state = MeasureState.End;

									continue;
							}

							continue;
						}

					case MeasureState.CheckOffset:
						{
							// Unlike Index, which breaks only on negative residual height, an item
							// needs its whole computed height free; residual 25 against a height
							// of 30 breaks before.
							if (composition.ResidualHeight < areaHeight)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}

							_state = MeasureState.Create;

							continue;
						}

					case MeasureState.Create:
						{
							area = new ItemArea(this);
							area.Parent = composition;
							area.Left = composition.Scene.Left;
							area.Top = composition.Scene.Top + composition.ActiveHeight;
							area.Width = composition.Scene.Width;
							area.Height = areaHeight;
							// Level indents become the area's paddings, matching the top and
							// bottom indents already counted in areaHeight.
							area.Paddings = new Paddings(
								_level.Indents.Left,
								_level.Indents.Right,
								_level.Indents.Top,
								_level.Indents.Bottom
								);

							area.ResetScene();

							_state = MeasureState.Layout;

							continue;
						}

					case MeasureState.Layout:
						{
							// The area keeps its full computed height; nothing is trimmed
							// afterwards.
							composition.Content.Add(area);
							composition.ActiveHeight += areaHeight;
							_state = MeasureState.End;

							continue;
						}

					// End leaves the loop with Ok, whether the item was placed or a flush found no
					// room.
					case MeasureState.End:
						break;
				}

				break;
			}

			return MeasureResult.Ok;
		}

		#endregion

		#region Processing

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		#endregion

		#region Overridings

		public override ElementType Type
		{
			get
			{
				return ElementType.IndexItem;
			}
		}

		#endregion
	}
}
