/*
 * Lays out one letter heading of an index as a single MarkerArea, using the owning index's
 * Alphabet style and indents. Its height is one font line plus the alphabet's top and bottom
 * indents. Measure follows the same state machine as an index item: Normal mode breaks before when
 * the height does not fit, and both flush modes place it whenever any height is left. Placement
 * adds the area to the parent and grows the parent's active height, so the marker goes in whole or
 * not at all.
 */
namespace Infragistics.Documents.Reports.Report.Index
{
	using Composition = Projection.Composition;
	using IGraphics = Graphics.IGraphics;
	using MarkerArea = Projection.Index.MarkerArea;

	internal class Marker : Element
	{
		#region Data members

		/// <summary>
		/// Read during measuring to reach the owning index's Alphabet settings.
		/// </summary>
		Index _index;
		char _letter;

		#endregion

		#region Constructor

		public Marker(Report report, Index index, char letter)
			: base(report)
		{
			_index = index;
			_letter = letter;
		}

		#endregion

		#region Properties

		public Index Index
		{
			get
			{
				return _index;
			}
		}

		public char Letter
		{
			get
			{
				return _letter;
			}
		}

		#endregion

		#region Measuring

		public override MeasureResult Measure(
			Composition composition,
			IGraphics graphics,
			MeasureMode mode)
		{
			MarkerArea area = null;

			// The font must be set first because FontMetrics reflects the current font.
			graphics.Font = _index.Alphabet.Style.Font;

			// For example, a font height of 14 with indents 4 and 2 gives 20.
			float areaHeight = graphics.FontMetrics.Height
				+ _index.Alphabet.Indents.Top
				+ _index.Alphabet.Indents.Bottom;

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
								case MeasureMode.MasterFlush:
									// A flush skips the fit check and places the marker whenever
									// the residual height is positive.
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
							// The whole heading must fit; residual 15 against a height of 20 moves
							// the marker on with BreakBefore.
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
							area = new MarkerArea(this);
							area.Parent = composition;
							area.Left = composition.Scene.Left;
							area.Top = composition.Scene.Top + composition.ActiveHeight;
							area.Width = composition.Scene.Width;
							area.Height = areaHeight;
							// Alphabet indents become paddings, matching the top and bottom
							// indents already counted in areaHeight.
							area.Paddings = new Paddings(
								_index.Alphabet.Indents.Left,
								_index.Alphabet.Indents.Right,
								_index.Alphabet.Indents.Top,
								_index.Alphabet.Indents.Bottom
								);

							area.ResetScene();

							_state = MeasureState.Layout;

							continue;
						}

					case MeasureState.Layout:
						{
							// Adds the area at its full height and advances the parent's active
							// height by the same amount.
							composition.Content.Add(area);
							composition.ActiveHeight += areaHeight;
							_state = MeasureState.End;

							continue;
						}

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
				return ElementType.IndexMarker;
			}
		}

		#endregion
	}
}
