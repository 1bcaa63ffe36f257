/*
 * Lays out a vertical container of report elements that can be split into several pieces across
 * the available space, with an optional header, footer and divider. The Add methods append new
 * elements to _content, and most of them link the new element back to this band as its parent.
 * GetBounds works out the band's minimum and maximum width from its width mode. Measure is a
 * resumable state machine that keeps its position in _state and _marker. It returns BreakBefore or
 * ContentBreak when space runs out, and the next call continues from the first element that was
 * not placed. Reset rewinds this position and the children so that layout can start over.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report;

namespace Infragistics.Documents.Reports.Report.Band
{
	internal class Band : DecoratedBlock, IBand
	{
		/// <summary>
		/// Shared default that AlignmentResolved returns when no alignment has been set, so a plain
		/// read does not create a new instance for each band.
		/// </summary>
		private static ContentAlignment DefaultAlignment = new ContentAlignment();

		private ContentAlignment _alignment;
		private ElementCollection _content;
		private BandHeader _header;
		private BandFooter _footer;
		private BandDivider _divider;
		/// <summary>
		/// When true, Layout moves all the content measured in this call to fresh space as a block,
		/// rather than leaving part of it in the current piece.
		/// </summary>
		private bool _keepSolid;

		/// <summary>
		/// When false, Layout trims the body to the height it actually used. When true, the body
		/// keeps the full height it was given.
		/// </summary>
		private bool _stretch;
		/// <summary>
		/// Number of pieces this band has added to the output. While it is zero the next piece
		/// counts as the first, and a non-repeating header is placed only on that piece.
		/// </summary>
		private int _bodyCounter;
		/// <summary>
		/// Index in _content of the first element that is not yet fully placed. Layout and Flush
		/// start from here and store their end position back into it.
		/// </summary>
		private int _marker;
		private object parent;

		public Band(Infragistics.Documents.Reports.Report.Report report) : base(report)
		{
			_content = new ElementCollection();
			_header = new BandHeader(_report);
			_footer = new BandFooter(_report);
			_divider = new BandDivider(_report);
		}

		/// <summary>
		/// Creates an alignment the first time it is read, so callers can set its members directly.
		/// AlignmentResolved reads the alignment without creating one.
		/// </summary>
		public ContentAlignment Alignment
		{
			get
			{
				if (_alignment == null)
				{
					_alignment = new ContentAlignment();
				}
				return _alignment;
			}
			set { _alignment = value; }
		}

		internal ContentAlignment AlignmentResolved
		{
			get
			{
				if (_alignment == null)
				{
					return DefaultAlignment;
				}
				return _alignment;
			}
		}

		public IBandDivider Divider
		{
			get { return _divider; }
		}

		public IBandFooter Footer
		{
			get { return _footer; }
		}

		public IBandHeader Header
		{
			get { return _header; }
		}

		public bool KeepSolid
		{
			get { return _keepSolid; }
			set { _keepSolid = value; }
		}

		/// <summary>
		/// Hides the base Parent. It returns the object passed to InitializeParent, or null if that
		/// was never called.
		/// </summary>
		public new object Parent
		{
			get { return parent; }
		}

		public bool Stretch
		{
			get { return _stretch; }
			set { _stretch = value; }
		}

		/// <summary>
		/// Every Add method appends to _content, and Measure lays the elements out in that same
		/// order.
		/// </summary>
		public IBand AddBand()
		{
			Band band = new Band(_report);
			_content.Add(band);
			band.InitializeParent(this);
			return band;
		}

		public ICanvas AddCanvas()
		{
			Canvas canvas = new Canvas(_report);
			_content.Add(canvas);
			canvas.InitializeParent(this);
			return canvas;
		}

		public IChain AddChain()
		{
			Chain chain = new Chain(_report);
			_content.Add(chain);
			chain.InitializeParent(this);
			return chain;
		}

		/// <summary>
		/// Adds the condition to the container's Conditions and also to this band's content. The
		/// container must be the library's Container class, otherwise the cast throws
		/// InvalidCastException.
		/// </summary>
		public ICondition AddCondition(IContainer container, bool fit)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}
			Container containerImpl = (Container)container;
			Condition condition = new Condition(_report, containerImpl, fit);
			containerImpl.Conditions.Add(condition);
			_content.Add(condition);
			return condition;
		}

		public IContainer AddContainer(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			Container container = new Container(_report, name);
			_content.Add(container);
			container.InitializeParent(this);
			return container;
		}

		public void AddDummy()
		{
			_content.Add(new Dummy(_report));
		}

		public IFlow AddFlow()
		{
			Flow.Flow flow = new Flow.Flow(_report);
			_content.Add(flow);
			flow.InitializeParent(this);
			return flow;
		}

		public IGap AddGap()
		{
			Gap gap = new Gap(_report);
			_content.Add(gap);
			return gap;
		}

		public IGrid AddGrid()
		{
			Grid.Grid grid = new Grid.Grid(_report);
			_content.Add(grid);
			grid.InitializeParent(this);
			return grid;
		}

		public IGroup AddGroup()
		{
			Group group = new Group(_report);
			_content.Add(group);
			group.InitializeParent(this);
			return group;
		}

		public IImage AddImage(Graphics.Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}
			Image imageElement = new Image(_report, image);
			_content.Add(imageElement);
			imageElement.InitializeParent(this);
			return imageElement;
		}

		/// <summary>
		/// Only the first index in a report is added to this band and stored on the report. Any
		/// later call returns a new Index that is neither added here nor stored.
		/// </summary>
		public IIndex AddIndex()
		{
			Index.Index index = new Index.Index(_report);
			if (_report.Index == null)
			{
				_content.Add(index);
				_report.Index = index;
			}
			return index;
		}

		public IList AddList()
		{
			List.List list = new List.List(_report);
			_content.Add(list);
			list.InitializeParent(this);
			return list;
		}

		public IMetafile AddMetafile(Graphics.Metafile metafile)
		{
			if (metafile == null)
			{
				throw new ArgumentNullException("metafile");
			}
			Metafile metafileElement = new Metafile(_report, metafile);
			_content.Add(metafileElement);
			return metafileElement;
		}

		public IQuickImage AddQuickImage(Graphics.Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}
			QuickImage quickImage = new QuickImage(_report, image);
			_content.Add(quickImage);
			quickImage.InitializeParent(this);
			return quickImage;
		}

		public IQuickList AddQuickList()
		{
			QuickList.QuickList list = new QuickList.QuickList(_report);
			_content.Add(list);
			list.InitializeParent(this);
			return list;
		}

		public IQuickTable AddQuickTable()
		{
			QuickTable.QuickTable table = new QuickTable.QuickTable(_report);
			_content.Add(table);
			table.InitializeParent(this);
			return table;
		}

		public IQuickText AddQuickText(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}
			QuickText.QuickText quickText = new QuickText.QuickText(_report, text);
			_content.Add(quickText);
			quickText.InitializeParent(this);
			return quickText;
		}

		public void AddPageBreak()
		{
			_content.Add(new PageBreak(_report));
		}

		public IRotator AddRotator()
		{
			Rotator rotator = new Rotator(_report);
			_content.Add(rotator);
			rotator.InitializeParent(this);
			return rotator;
		}

		public IRule AddRule()
		{
			Rule rule = new Rule(_report);
			_content.Add(rule);
			return rule;
		}

		public ISite AddSite()
		{
			Site site = new Site(_report);
			_content.Add(site);
			site.InitializeParent(this);
			return site;
		}

		public IStretcher AddStretcher()
		{
			Stretcher stretcher = new Stretcher(_report);
			_content.Add(stretcher);
			return stretcher;
		}

		public ITable AddTable()
		{
			Table.Table table = new Table.Table(_report);
			_content.Add(table);
			table.InitializeParent(this);
			return table;
		}

		public IText AddText()
		{
			Text.Text text = new Text.Text(_report);
			_content.Add(text);
			text.InitializeParent(this);
			return text;
		}

		/// <summary>
		/// Only the first TOC in a report is added to this band and stored on the report. Any later
		/// call returns a new TOC that is neither added here nor stored.
		/// </summary>
		public ITOC AddTOC()
		{
			TOC.TOC toc = new TOC.TOC(_report);
			if (_report.TOC == null)
			{
				_content.Add(toc);
				_report.TOC = toc;
			}
			return toc;
		}

		public ITree AddTree()
		{
			Tree.Tree tree = new Tree.Tree(_report);
			_content.Add(tree);
			tree.InitializeParent(this);
			return tree;
		}

		/// <summary>
		/// The Add methods call this right after they append the new element. A null parent throws
		/// ArgumentNullException.
		/// </summary>
		public void InitializeParent(object parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}
			this.parent = parent;
		}

		/// <summary>
		/// Returns the band's width range, with the left and right margins included. Fixed gives
		/// the same min and max. Relative and Max work from the scene width less the margins. Auto
		/// takes the widest min and max over the header, footer, divider and content, then adds
		/// paddings and half of each side border's pen width.
		/// </summary>
		public override Bounds GetBounds(Composition composition, Graphics.IGraphics graphics)
		{
			float min = 0.0f;
			float max = 0.0f;
			float offset = (_margins != null ? _margins.Left + _margins.Right : 0.0f);
			switch (_width.Type)
			{
				case WidthType.Fixed:
					min = ((FixedWidth)_width).Value;
					max = min;
					break;
				// Example: scene width 600, margins 10 and 10, value 50%: max = (600 - 20) × 0.5 =
				// 290 and min = 0, so the result is (20, 310) once the margins are added back.
				case WidthType.Relative:
					RelativeWidth relativeWidth = (RelativeWidth)_width;
					max = composition.Scene.Width - offset;
					max *= relativeWidth.Value / 100.0f;
					if (relativeWidth.Constraint != null)
					{
						min = relativeWidth.Constraint.Apply(min);
						max = relativeWidth.Constraint.Apply(max);
					}
					break;
				// min stays 0, so with scene width 600 and margins of 20 in total the result is
				// (20, 600).
				case WidthType.Max:
					max = composition.Scene.Width - offset;
					break;
				case WidthType.Auto:
					// The header, footer and divider are measured with their width switched to
					// auto and then restored, so their bounds come from their content and not from
					// their own width setting.
					Bounds bounds = null;
					Width saveWidth = null;
					Width autoWidth = AutoWidth.Instance;
					if (_header.Content.Count > 0)
					{
						saveWidth = _header.Width;
						_header.Width = autoWidth;
						bounds = _header.GetBounds(composition, graphics);
						if (min < bounds.Min)
						{
							min = bounds.Min;
						}
						if (max < bounds.Max)
						{
							max = bounds.Max;
						}
						_header.Width = saveWidth;
					}
					if (_footer.Content.Count > 0)
					{
						saveWidth = _footer.Width;
						_footer.Width = autoWidth;
						bounds = _footer.GetBounds(composition, graphics);
						if (min < bounds.Min)
						{
							min = bounds.Min;
						}
						if (max < bounds.Max)
						{
							max = bounds.Max;
						}
						_footer.Width = saveWidth;
					}
					if (_divider.Content.Count > 0)
					{
						saveWidth = _divider.Width;
						_divider.Width = autoWidth;
						bounds = _divider.GetBounds(composition, graphics);
						if (min < bounds.Min)
						{
							min = bounds.Min;
						}
						if (max < bounds.Max)
						{
							max = bounds.Max;
						}
						_divider.Width = saveWidth;
					}
					foreach (Element element in _content)
					{
						bounds = element.GetBounds(composition, graphics);
						if (min < bounds.Min)
						{
							min = bounds.Min;
						}
						if (max < bounds.Max)
						{
							max = bounds.Max;
						}
					}
					// Only the Auto case adds paddings and half-border widths. The other width
					// modes add the margins alone.
					if (_paddings != null)
					{
						offset += _paddings.Left + _paddings.Right;
					}
					if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null)
					{
						offset += BordersResolved.Left.Pen.Width / 2.0f;
					}
					if (BordersResolved.HasRight && BordersResolved.Right.Pen != null)
					{
						offset += BordersResolved.Right.Pen.Width / 2.0f;
					}
					break;
			}
			return new Bounds(min + offset, max + offset);
		}

		/// <summary>
		/// First resolves the width and height, then runs the states until it returns a break or
		/// reaches End. Start and FreshBreak choose the next step by mode. CheckOffset checks that
		/// the space fits. Create builds the band, body, header, footer and divider compositions.
		/// Layout measures content in Normal mode and may stop partway. Flush puts in all remaining
		/// content.
		/// </summary>
		public override MeasureResult Measure(Composition composition, Graphics.IGraphics graphics, MeasureMode mode)
		{
			Composition band = null;
			Composition body = null;
			Composition header = null;
			Composition footer = null;
			Composition divider = null;

			float width = 0.0f;
			switch (_width.Type)
			{
				case WidthType.Fixed:
					width = ((FixedWidth)_width).Value;
					break;
				// Example: scene width 600, margins 10 and 10, value 50%: (600 - 20) × 0.5 = 290,
				// and then the constraint is applied if there is one.
				case WidthType.Relative:
					RelativeWidth relativeWidth = (RelativeWidth)_width;
					width = composition.Scene.Width;
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}
					width *= relativeWidth.Value / 100.0f;
					if (relativeWidth.Constraint != null)
					{
						width = relativeWidth.Constraint.Apply(width);
					}
					break;
				case WidthType.Max:
					width = composition.Scene.Width;
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}
					break;
				// Auto fits the bounds from GetBounds to the scene width, then takes off the
				// margins, because those bounds include them.
				case WidthType.Auto:
					width = GetBounds(composition, graphics).Fit(composition.Scene.Width);
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}
					break;
			}
			// Margins wider than the scene would give a negative width, so the width is clamped to
			// zero.
			if (width < 0.0f)
			{
				width = 0.0f;
			}

			// This starting value is used as the height only for Auto height in MasterFlush mode,
			// so a master-flushed band is not limited by the residual height.
			float height = 65535.0f;
			switch (_height.Type)
			{
				case HeightType.Fixed:
					height = ((FixedHeight)_height).Value;
					break;
				// Example: residual height 500, margins 10 and 10, value 50%: (500 - 20) × 0.5 =
				// 240.
				case HeightType.Relative:
					RelativeHeight relativeHeight = (RelativeHeight)_height;
					height = composition.ResidualHeight;
					if (_margins != null)
					{
						height -= _margins.Top + _margins.Bottom;
					}
					height *= relativeHeight.Value / 100.0f;
					if (relativeHeight.Constraint != null)
					{
						height = relativeHeight.Constraint.Apply(height);
					}
					break;
				case HeightType.Max:
					height = composition.ResidualHeight;
					if (_margins != null)
					{
						height -= _margins.Top + _margins.Bottom;
					}
					break;
				case HeightType.Auto:
					if (mode != MeasureMode.MasterFlush)
					{
						height = composition.ResidualHeight;
						if (_margins != null)
						{
							height -= _margins.Top + _margins.Bottom;
						}
					}
					break;
			}
			if (height < 0.0f)
			{
				height = 0.0f;
			}

			// Starts from the stored state, so a call made after a break picks up where the
			// previous call stopped.
			MeasureState state = _state;
			do
			{
				switch (state)
				{
					// In Flush mode with no residual height the state goes straight to End, so the
					// call returns Ok and adds nothing.
					case MeasureState.Start:
						_freshBreak = false;
						switch (mode)
						{
							case MeasureMode.Normal:
								state = _state = MeasureState.CheckOffset;
								break;
							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0.0f)
								{
									state = _state = MeasureState.Create;
								}
								else
								{
									state = _state = MeasureState.End;
								}
								break;
							case MeasureMode.MasterFlush:
								state = _state = MeasureState.Create;
								break;
						}
						break;

					// Reached on the call after a break was returned. Setting _freshBreak lets
					// Layout force in a first element that still reports BreakBefore, so the band
					// does not break again with nothing placed.
					case MeasureState.FreshBreak:
						_freshBreak = true;
						switch (mode)
						{
							case MeasureMode.Normal:
								state = _state = MeasureState.CheckOffset;
								break;
							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0.0f)
								{
									state = _state = MeasureState.Create;
								}
								else
								{
									state = _state = MeasureState.End;
								}
								break;
							case MeasureMode.MasterFlush:
								state = _state = MeasureState.Create;
								break;
						}
						break;

					// Breaks before placing anything when the vertical margins plus a non-auto
					// height exceed the residual height. Example: margins 5 and 5, fixed height
					// 100, residual 80: 110 > 80, so the call returns BreakBefore and the next
					// call starts at FreshBreak.
					case MeasureState.CheckOffset:
						float offset = (_margins != null ? _margins.Top + _margins.Bottom : 0.0f);
						if (_height.Type != HeightType.Auto)
						{
							offset += height;
						}
						if (composition.ResidualHeight < offset)
						{
							state = _state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						else
						{
							state = _state = MeasureState.Create;
						}
						break;

					// Places the band at the parent's current active height plus its margins, or
					// at the panel's attached Left, Top and Angle (which default to 0) when it is
					// inside a panel. The body is then cut out of the band by taking off the
					// header, footer and divider heights.
					case MeasureState.Create:
						//Band area
						band = new Composition();
						band.Parent = composition;
						band.Left = composition.Scene.Left;
						band.Top = composition.Scene.Top;
						band.Width = width;
						band.Height = height;
						band.Borders = BordersResolved;
						band.Margins = _margins;
						band.Paddings = _paddings;
						band.Background = _background;
						if (_panel == null)
						{
							if (_margins != null)
							{
								band.Left += _margins.Left;
								band.Top += composition.ActiveHeight + _margins.Top;
							}
							else
							{
								band.Top += composition.ActiveHeight;
							}
						}
						else
						{
							PropertyCollection attachedProperties = _panel.AttachedProperties[this];
							band.Left += attachedProperties.GetValue("Left", 0.0f);
							band.Top += attachedProperties.GetValue("Top", 0.0f);
							band.RotationAngle = attachedProperties.GetValue("Angle", 0.0f);
						}
						band.ResetScene();
						// Only Normal-mode bands with Auto height go through Layout and can split.
						// Every other case goes to Flush, which places all remaining content in a
						// single piece.
						if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
						{
							state = _state = MeasureState.Layout;
						}
						else
						{
							state = _state = MeasureState.Flush;
						}
						//Body area
						body = new Composition();
						body.Parent = band;
						body.Left = band.Scene.Left;
						body.Top = band.Scene.Top;
						body.Width = band.Scene.Width;
						body.Height = band.Scene.Height;
						//Header area
						if (_header.Content.Count > 0)
						{
							if (_header.Repeat || _bodyCounter == 0)
							{
								header = new Composition();
								header.Parent = band;
								header.Fake = true;
								header.Left = band.Scene.Left;
								header.Top = band.Scene.Top;
								header.Width = band.Scene.Width;
								header.Height = band.Scene.Height;
								header.ResetScene();
								_header.Reset();
								_header.Measure(header, graphics, MeasureMode.MasterFlush);
								if (header.ResidualHeight > 0.0f)
								{
									header.Height -= header.ResidualHeight;
								}
								body.Height -= header.Height;
							}
						}
						//Footer area
						if (_footer.Content.Count > 0)
						{
							// A repeating footer is reserved on every piece. A non-repeating
							// footer is reserved here only on the Flush path, because Layout
							// reserves it when it reaches the last element.
							if (_footer.Repeat || state == MeasureState.Flush)
							{
								footer = new Composition();
								footer.Parent = band;
								footer.Fake = true;
								footer.Left = band.Scene.Left;
								footer.Top = band.Scene.Top;
								footer.Width = band.Scene.Width;
								footer.Height = band.Scene.Height;
								footer.ResetScene();
								_footer.Reset();
								_footer.Measure(footer, graphics, MeasureMode.MasterFlush);
								if (footer.ResidualHeight > 0.0f)
								{
									footer.Height -= footer.ResidualHeight;
								}
								body.Height -= footer.Height;
							}
						}
						//Divider area
						if (_divider.Content.Count > 0 && state == MeasureState.Layout)
						{
							divider = new Composition();
							divider.Parent = band;
							divider.Fake = true;
							divider.Left = band.Scene.Left;
							divider.Top = band.Scene.Top;
							divider.Width = band.Scene.Width;
							divider.Height = band.Scene.Height;
							divider.ResetScene();
							_divider.Reset();
							_divider.Measure(divider, graphics, MeasureMode.MasterFlush);
							if (divider.ResidualHeight > 0.0f)
							{
								divider.Height -= divider.ResidualHeight;
							}
							body.Height -= divider.Height;
						}
						body.ResetScene();
						break;

					// Measures elements starting at _marker, and marker moves past each element
					// that is placed. all is set when the rest of the content has to continue in a
					// later call.
					case MeasureState.Layout:
						bool all = false;
						int marker = _marker;
						int count = _content.Count;
						bool isLastElementFooter = false;
						// KeepSolid path: on the first break in a call that did not start fresh,
						// every element measured in this call is reset and the whole band breaks
						// before. After a fresh break, a first element that reports BreakBefore is
						// forced in, and any other break ends this piece with ContentBreak.
						if (_keepSolid)
						{
							while (!all && marker < count)
							{
								Element element = _content[marker];
								// A non-repeating footer is reserved only while the last element
								// is measured. Both the body and its scene shrink by the footer's
								// height, clamped at zero, so that element leaves room for the
								// footer.
								if (marker == count - 1 && _footer.Content.Count > 0 && !_footer.Repeat)
								{
									footer = new Composition();
									footer.Parent = band;
									footer.Fake = true;
									footer.Left = band.Scene.Left;
									footer.Top = band.Scene.Top;
									footer.Width = band.Scene.Width;
									footer.Height = band.Scene.Height;
									footer.ResetScene();
									_footer.Reset();
									_footer.Measure(footer, graphics, MeasureMode.MasterFlush);
									if (footer.ResidualHeight > 0.0f)
									{
										footer.Height -= footer.ResidualHeight;
									}
									body.Height -= footer.Height;
									body.Scene.Height -= footer.Height;
									if (body.Height < 0.0f)
									{
										body.Height = 0.0f;
									}
									if (body.Scene.Height < 0.0f)
									{
										body.Scene.Height = 0.0f;
									}
								}
								MeasureResult result = element.Measure(body, graphics, MeasureMode.Normal);
								if (result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak)
								{
									if (!_freshBreak)
									{
										// Resets every element from _marker through the current
										// one, so they measure again from the start in the fresh
										// space.
										for (int i = _marker; i <= marker; i++)
										{
											element = _content[i];
											element.Reset();
										}
										state = _state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									else
									{
										// The first element did not fit even on a fresh page;
										// it is forced in with a flush so layout cannot loop
										// forever.
										if (_marker == marker && result == MeasureResult.BreakBefore)
										{
											// Forces the element in with Flush. If elements
											// remain, all becomes true and the piece ends.
											// Example: count 3, marker 0 becomes 1, and 1 < 3, so
											// the call returns ContentBreak.
											element.Measure(body, graphics, MeasureMode.Flush);
											marker++;
											all = marker < count;
											continue;
										}
									}
									all = true;
								}
								else if (result == MeasureResult.Ok || result == MeasureResult.PageBreak)
								{
									marker++;
								}
							}
						}
						else
						{
							// Local copy that is cleared after the first Ok, so only an element at
							// the start of fresh space can be forced in with Flush.
							bool freshBreak = _freshBreak;
							while (!all && marker < count)
							{
								Element element = _content[marker];
								// Saved so that the footer reservation can be undone if the last
								// element does not fit with it.
								float save_body_height = body.Height;
								float save_body_scene_height = body.Scene.Height;
								bool footerReserved = false;
								if (marker == count - 1 && _footer.Content.Count > 0 && !_footer.Repeat)
								{
									footerReserved = true;
									isLastElementFooter = true;
									footer = new Composition();
									footer.Parent = band;
									footer.Fake = true;
									footer.Left = band.Scene.Left;
									footer.Top = band.Scene.Top;
									footer.Width = band.Scene.Width;
									footer.Height = band.Scene.Height;
									footer.ResetScene();
									_footer.Reset();
									_footer.Measure(footer, graphics, MeasureMode.MasterFlush);
									if (footer.ResidualHeight > 0.0f)
									{
										footer.Height -= footer.ResidualHeight;
									}
									body.Height -= footer.Height;
									body.Scene.Height -= footer.Height;
									if (body.Height < 0.0f)
									{
										body.Height = 0.0f;
									}
									if (body.Scene.Height < 0.0f)
									{
										body.Scene.Height = 0.0f;
									}
								}
								MeasureResult result = element.Measure(body, graphics, MeasureMode.Normal);
								if (result != MeasureResult.Ok)
								{
									if (freshBreak && result == MeasureResult.BreakBefore)
									{
										// Forced in after a fresh break. If this was the last
										// element, all stays false and the band finishes in this
										// piece.
										element.Measure(body, graphics, MeasureMode.Flush);
										marker++;
										if (marker < count)
										{
											all = true;
										}
									}
									else
									{
										// A BreakBefore on the first element of this call moves
										// the whole band to fresh space and emits no piece.
										if (_marker == marker && result == MeasureResult.BreakBefore)
										{
											state = _state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}
										// A PageBreak element counts as placed, so marker moves
										// past it before the piece ends.
										if (result == MeasureResult.PageBreak)
										{
											marker++;
										}
										// The last element did not fit with the footer reserved,
										// so the full body height is restored and the element is
										// measured again without it. The footer is then left out
										// of this piece, because all is true and Repeat is off.
										if (footerReserved)
										{
											body.Height = save_body_height;
											body.Scene.Height = save_body_scene_height;
											element.Measure(body, graphics, MeasureMode.Normal);
											isLastElementFooter = false;
										}
										all = true;
									}
								}
								else
								{
									marker++;
									freshBreak = false;
								}
							}
						}
						// A piece is emitted when the body received content, or when the footer
						// stayed reserved for the last element.
						bool empty = body.Content.Count == 0;
						if (isLastElementFooter)
						{
							empty = false;
						}
						if (!empty)
						{
							composition.Content.Add(band);
							_bodyCounter++;
							if (header != null)
							{
								band.Content.Add(header);
								header.Parent = band;
								header.Top = band.Scene.Top + band.ActiveHeight;
								band.ActiveHeight += header.Height;
							}
							band.Content.Add(body);
							body.Parent = band;
							// Without Stretch the body shrinks to the height it used. With
							// Stretch, on the final piece (all false) no divider is drawn, so the
							// height reserved for the divider goes back to the body.
							if (!_stretch)
							{
								if (body.ResidualHeight > 0.0f)
								{
									body.Height -= body.ResidualHeight;
								}
							}
							else
							{
								if (divider != null)
								{
									if (!all)
									{
										body.Height += divider.Height;
									}
								}
							}
							// Parts are stacked one below another by adding each height to
							// band.ActiveHeight, in this order: header, body, inner divider,
							// footer, outer divider.
							body.Top = band.Scene.Top + band.ActiveHeight;
							band.ActiveHeight += body.Height;
							body.ResetScene();
							Composition.AlignHorizontal(body, AlignmentResolved, Layout.Vertical);
							Composition.AlignVertical(body, AlignmentResolved, Layout.Vertical);
							if (_divider.Inner && divider != null && all)
							{
								band.Content.Add(divider);
								divider.Parent = band;
								divider.Top = band.Scene.Top + band.ActiveHeight;
								band.ActiveHeight += divider.Height;
							}
							// Repeat shows the footer on every piece. Otherwise it appears only on
							// the final piece, where all is false.
							if (footer != null)
							{
								if (_footer.Repeat || !all)
								{
									band.Content.Add(footer);
									footer.Parent = band;
									footer.Top = band.Scene.Top + band.ActiveHeight;
									band.ActiveHeight += footer.Height;
								}
							}
							if (!_divider.Inner && divider != null && all)
							{
								band.Content.Add(divider);
								divider.Parent = band;
								divider.Top = band.Scene.Top + band.ActiveHeight;
								band.ActiveHeight += divider.Height;
							}
							// Trims the band to its stacked height. Outside a panel, the parent
							// then moves down by the band height plus the vertical margins.
							// Example: a band 200 high with margins 10 and 10 moves the parent
							// down by 220.
							if (band.ResidualHeight > 0.0f)
							{
								band.Height -= band.ResidualHeight;
							}
							if (_panel == null)
							{
								composition.ActiveHeight += band.Height;
								if (_margins != null)
								{
									composition.ActiveHeight += _margins.Top + _margins.Bottom;
								}
							}
						}
						// The stored marker lets the next call resume at the first element not yet
						// placed. ContentBreak together with the FreshBreak state lets that call
						// force in an element that still does not fit.
						_marker = marker;
						if (all)
						{
							state = _state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						else
						{
							state = _state = MeasureState.End;
						}
						break;

					// Measures every remaining element in MasterFlush mode without checking the
					// results, then emits a single piece. With Auto height the body is trimmed to
					// the space it used. Otherwise the body takes the band's residual height after
					// the header, less the footer's height.
					case MeasureState.Flush:
						int markers = _marker;
						int counts = _content.Count;
						while (markers < counts)
						{
							Element element = _content[markers];
							element.Measure(body, graphics, MeasureMode.MasterFlush);
							markers++;
						}
						composition.Content.Add(band);
						_bodyCounter++;
						if (header != null)
						{
							band.Content.Add(header);
							header.Parent = band;
							header.Top = band.Scene.Top + band.ActiveHeight;
							band.ActiveHeight += header.Height;
						}
						if (_height.Type == HeightType.Auto)
						{
							if (body.ResidualHeight > 0.0f)
							{
								body.Height -= body.ResidualHeight;
							}
						}
						else
						{
							if (footer != null)
							{
								body.Height = (band.ResidualHeight - footer.Height);
							}
							else
							{
								body.Height = band.ResidualHeight;
							}
						}
						// A body with no height, for example when the footer uses up all the
						// remaining space, is not added to the band.
						if (body.Height > 0.0f)
						{
							band.Content.Add(body);
							body.Parent = band;
							body.Top = band.Scene.Top + band.ActiveHeight;
							band.ActiveHeight += body.Height;
							body.ResetScene();
							Composition.AlignHorizontal(body, AlignmentResolved, Layout.Vertical);
							Composition.AlignVertical(body, AlignmentResolved, Layout.Vertical);
						}
						if (footer != null)
						{
							band.Content.Add(footer);
							footer.Parent = band;
							footer.Top = band.Scene.Top + band.ActiveHeight;
							band.ActiveHeight += footer.Height;
						}
						if (_height.Type == HeightType.Auto)
						{
							if (band.ResidualHeight > 0.0f)
							{
								band.Height -= band.ResidualHeight;
							}
						}
						if (_panel == null)
						{
							composition.ActiveHeight += band.Height;
							if (_margins != null)
							{
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}
						_marker = markers;
						state = _state = MeasureState.End;
						break;
				}
			}
			while (state == MeasureState.Start || state == MeasureState.FreshBreak || state == MeasureState.CheckOffset || state == MeasureState.Create || state == MeasureState.Layout || state == MeasureState.Flush);
			// Reached only through End: either all content is placed, or Flush mode had no space
			// left.
			return MeasureResult.Ok;
		}

		/// <summary>
		/// Visits the band first, then the header, footer, divider and content in that order, and
		/// then calls Exit. Visitors reach the footer and divider before the body content, whatever
		/// their position in the layout.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			_header.Process(visitor);
			_footer.Process(visitor);
			_divider.Process(visitor);
			foreach (Element element in _content)
			{
				element.Process(visitor);
			}
			visitor.Exit(this);
		}

		/// <summary>
		/// Resets the content elements and rewinds _bodyCounter and _marker, so the next Measure
		/// starts at element zero and treats its first piece as the first one. The header, footer
		/// and divider are reset in Create each time they are measured.
		/// </summary>
		public override void Reset()
		{
			foreach (Element element in _content)
			{
				element.Reset();
			}
			_bodyCounter = 0;
			_marker = 0;
			base.Reset();
		}

		public override ElementType Type
		{
			get { return ElementType.Band; }
		}
	}
}
