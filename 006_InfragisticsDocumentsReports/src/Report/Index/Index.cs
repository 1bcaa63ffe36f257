/*
 * Lays out an index as one content list of child elements, Items and letter Markers, in the order
 * they were added. Measure is a resumable state machine. It uses the inherited _state and
 * _freshBreak, and _marker records the first child not yet placed. Each call places children into
 * a fake sub-composition until one does not fit, then returns ContentBreak or BreakBefore. The
 * next call, on a new area, continues from _marker. Reset rewinds every child and _marker, so a
 * new layout pass starts from the first child.
 */
namespace Infragistics.Documents.Reports.Report.Index
{
	using System;

	using IGraphics = Graphics.IGraphics;
	using Composition = Projection.Composition;
	using ReportTargetCollection = Targets.ReportTargetCollection;

	internal class Index : Element, IIndex
	{
		#region Data members

		Alphabet _alphabet;
		IndexLevelCollection _levels;
		ElementCollection _content;
		/// <summary>
		/// Position in _content of the first child not yet laid out; it advances at the end of
		/// Layout and Flush and returns to 0 in Reset.
		/// </summary>
		int _marker;

		#endregion

		#region Constructor

		public Index(Report report)
			: base(report)
		{
			_alphabet = new Alphabet();
			_levels = new IndexLevelCollection();
			_content = new ElementCollection();
		}

		#endregion

		#region Creation

		public IAlphabet Alphabet
		{
			get
			{
				return _alphabet;
			}
		}

		public IndexLevelCollection Levels
		{
			get
			{
				return _levels;
			}
		}

		/// <summary>
		/// Appends after all existing content. The item keeps the given targets collection itself,
		/// so later changes such as RemoveDuplicateTargets also show in the caller's collection.
		/// </summary>
		public Item AddItem(
			IndexLevel level,
			string caption,
			ReportTargetCollection targets)
		{
			Item item = new Item(
				_report,
				level,
				caption,
				targets);

			_content.Add(item);

			return item;
		}

		/// <summary>
		/// Removes all items and markers; the next layout adds them again from the targets.
		/// </summary>
		public void ClearItems()
		{
			_content.Clear();
		}

		/// <summary>
		/// Keeps the concrete IndexLevel in Levels and returns it to the caller through
		/// IIndexLevel.
		/// </summary>
		public IIndexLevel AddLevel()
		{
			IndexLevel level = new IndexLevel();
			_levels.Add(level);
			return level;
		}

		/// <summary>
		/// The marker keeps a reference to this index so its Measure can read the Alphabet style
		/// and indents.
		/// </summary>
		public Marker AddMarker(char letter)
		{
			Marker marker = new Marker(_report, this, letter);
			_content.Add(marker);
			return marker;
		}

		/// <summary>
		/// For each Item, drops later targets that repeat an earlier one by caption, name and
		/// destination page, keeping the first occurrence; markers are skipped. Walking backwards
		/// lets RemoveAt run without shifting positions still to be checked. Example: targets [p3,
		/// p5, p3] lose position 2, which matches position 0, leaving [p3, p5].
		/// </summary>
		public void RemoveDuplicateTargets()
		{
			if (_content == null || _content.Count == 0)
			{
				return;
			}

			foreach (Infragistics.Documents.Reports.Report.Element element in _content)
			{
				Item item = element as Item;
				if (item != null)
				{
					ReportTargetCollection targets = item.Targets;
					for (int i = targets.Count - 1; i >= 0; i--)
					{
						if (IsTargetDuplicate(i, targets))
						{
							targets.RemoveAt(i);
						}
					}
				}
			}
		}

		/// <summary>
		/// Only earlier positions are compared, so the first of several equal targets is never
		/// reported as a duplicate.
		/// </summary>
		private static bool IsTargetDuplicate(int index, ReportTargetCollection targets)
		{
			Infragistics.Documents.Reports.Report.Targets.ReportTarget target = targets[index];
			for (int i = 0; i < index; i++)
			{
				Infragistics.Documents.Reports.Report.Targets.ReportTarget other = targets[i];
				if (target.Caption == other.Caption
					&& target.Name == other.Name
					&& target.Destination.Page == other.Destination.Page)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Measure

		/// <summary>
		/// Returns Ok when everything left has been placed, BreakBefore when nothing can go in this
		/// area, and ContentBreak when some children were placed but the rest must continue in the
		/// next area.
		/// </summary>
		public override MeasureResult Measure(
			Composition composition,
			IGraphics graphics,
			MeasureMode mode)
		{
			Composition area = null;

			// Each case sets _state and continues the loop. A return leaves _state ready for the
			// next call, and End, which has no case here, drops to the break below.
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

								// With no height left, a flush skips straight to End and adds
								// nothing.
								case MeasureMode.Flush:
									
									if (composition.ResidualHeight > 0)
										_state = MeasureState.Create;
									else
										_state = MeasureState.End;
									
									continue;

								// MasterFlush always builds an area, even with no residual height,
								// so every remaining child is forced out.
								case MeasureMode.MasterFlush:
									
									_state = MeasureState.Create;

									continue;
							}

							continue;
						}

					// Entered on the call after a break. It marks the coming layout as starting in
					// a fresh area, so a leading child that still reports BreakBefore is forced in
					// instead of breaking again.
					case MeasureState.FreshBreak:
						{
							_freshBreak = true;

							switch (mode)
							{
								case MeasureMode.Normal:
									_state = MeasureState.CheckOffset;
									continue;

								case MeasureMode.Flush:

									if (composition.ResidualHeight > 0)
										_state = MeasureState.Create;
									else
										_state = MeasureState.End;
									
									continue;

								case MeasureMode.MasterFlush:

									_state = MeasureState.Create;

									continue;
							}

							continue;
						}

					case MeasureState.CheckOffset:
						{
							// Breaks only when the parent is already overfilled; zero or positive
							// residual height goes on to Create.
							if (composition.ResidualHeight < 0)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}

							_state = MeasureState.Create;

							continue;
						}

					case MeasureState.Create:
						{
							// The fake area covers the parent's scene width from the current
							// active height down through all residual height; it is trimmed to its
							// content after layout.
							area = new Composition();
							area.Fake = true;
							area.Parent = composition;
							area.Left = composition.Scene.Left;
							area.Top = composition.Scene.Top + composition.ActiveHeight;
							area.Width = composition.Scene.Width;
							area.Height = composition.ResidualHeight;

							area.ResetScene();

							// Normal mode places children one at a time; both flush modes go to
							// Flush, which forces every remaining child in.
							if (mode == MeasureMode.Normal)
								_state = MeasureState.Layout;
							else
								_state = MeasureState.Flush;

							continue;
						}

					case MeasureState.Layout:
						{
							bool yield = false;

							int i = _marker;
							int n = _content.Count;
							// b is true only right after a break and turns false at the first
							// child that fits, so only leading children that refuse even a fresh
							// area are forced.
							bool b = _freshBreak;

							while (!yield && i < n)
							{
								Element elem = _content[i];

								MeasureResult result = elem.Measure(
									area,
									graphics,
									MeasureMode.Normal
									);

								if (result != MeasureResult.Ok)
								{
									// A child that still breaks before in a fresh area is flushed
									// into it and passed over. If more children remain, the index
									// yields so they start in the next area.
									if (b && result == MeasureResult.BreakBefore)
									{
										elem.Measure(
											area,
											graphics,
											MeasureMode.Flush
											);

										++i;

										if (i < n)
											yield = true;

										continue;
									}

									// Nothing has been placed in this pass, so the whole index
									// breaks before and _marker stays where it was.
									if (_marker == i && result == MeasureResult.BreakBefore)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}

									// A page break counts its child as placed; any other non-Ok
									// result leaves i on that child so it is measured again on the
									// next call.
									if (result == MeasureResult.PageBreak)
										++i;

									yield = true;
								}
								else
								{
									++i;
									b = false;
								}
							}

							// An area that received nothing is not added, so the parent's height
							// is unchanged.
							bool empty = (area.Content.Count == 0);

							if (!empty)
							{
								composition.Content.Add(area);
								
								// Trims unused space. Example: residual 300 with children using
								// 120 leaves area residual 180, so Height becomes 120 and the
								// parent's ActiveHeight grows by 120.
								if (area.ResidualHeight > 0)
									area.Height -= area.ResidualHeight;
								
								composition.ActiveHeight += area.Height;
							}

							// Saved before any return so the next call resumes at the first child
							// not yet fully placed.
							_marker = i;

							if (yield)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.ContentBreak;
							}

							_state = MeasureState.End;

							continue;
						}

					// Measures every remaining child with MasterFlush and adds the area even if it
					// stayed empty; _marker ends at the content count, so nothing is left to
					// place.
					case MeasureState.Flush:
						{
							int i = _marker;
							int n = _content.Count;

							for (; i < n; ++i)
							{
								Element elem = _content[i];

								elem.Measure(
									area,
									graphics,
									MeasureMode.MasterFlush
									);
							}

							composition.Content.Add(area);
							
							if (area.ResidualHeight > 0)
								area.Height -= area.ResidualHeight;
							
							composition.ActiveHeight += area.Height;

							_marker = i;
							_state = MeasureState.End;

							continue;
						}
				}

				// Reached once _state is End or any other state without a case.
				break;
			}

			return MeasureResult.Ok;
		}
		#endregion

		#region Processing

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			// Children are visited in content order, between this index's own enter and exit
			// calls.
			foreach (Element element in _content)
			{
				element.Process(visitor);
			}
			visitor.Exit(this);
		}

		public override void Reset()
		{
			foreach (Element element in _content)
			{
				element.Reset();
			}

			// Rewound after the children are reset, so the next Measure starts at the first child.
			_marker = 0;

			base.Reset();
		}

		#endregion

		#region Overridings

		public override ElementType Type
		{
			get
			{
				return ElementType.Index;
			}
		}
		#endregion
	}
}
