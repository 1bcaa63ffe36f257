/*
 * Represents one table cell: an ordered list of child elements that is laid out inside its own
 * composition area. Public style getters create their object on first read. The internal *Resolved
 * getters instead return shared static defaults, so layout never allocates for them. GetBounds
 * gives the cell's minimum and maximum width, and Measure is a resumable state machine that places
 * children from _marker onward and reports a break when they do not all fit. Whoever drives layout
 * must set ActiveWidth before Measure, because the area is sized from it. Reset rewinds the marker
 * and width for a new pass.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;


namespace Infragistics.Documents.Reports.Report.Table
{
	internal class TableCell : Element, ITableCell
	{
		/// <summary>
		/// Fallbacks returned by the *Resolved getters when the cell has no value of its own; being
		/// static they are shared by every cell, so nothing read through those getters may be
		/// modified.
		/// </summary>
		private static HorizontalMargins DefaultMargins = new HorizontalMargins();
		private static Borders DefaultBorders = new Borders();
		private static ContentAlignment DefaultAlignment = new ContentAlignment();

		// Выравнивание содержимого по ширине и высоте
		private ContentAlignment _alignment;

		// Границы области
		private Borders _borders;

		// Строка таблицы обрабатывает данную ячейку
		private TableRow _row;

		/// <summary>
		/// Width given to the cell's area in the Create step of Measure; zero until set from
		/// outside, and zero again after Reset.
		/// </summary>
		private float _activeWidth;

		// Ширина ячейки
		private Width _width;

		// Высота ячейки
		private Height _height;

		// Горизонтальные отступы
		private HorizontalMargins _margins;

		// Внутренние горизонтальные отступы
		private Paddings _paddings;

		// Фон области
		private Background _background;

		// Содержимое ячейки
		private ElementCollection _content;

		// Маркер для продолжения ячейки
		private int _marker;

		/// <summary>
		/// Row interface recorded by InitializeParent, kept apart from the _row passed to the
		/// constructor, and null until that call.
		/// </summary>
		private ITableRow parent;

		/// <summary>
		/// Starts with no content, the full available width and content-driven height; style fields
		/// stay null so layout uses the shared defaults.
		/// </summary>
		public TableCell(Report report, TableRow row)
			: base(report)
		{
			_row = row;

			_content = new ElementCollection();

			// Параметры ячейки по умолчанию
			_width = MaxWidth.Instance;
			_height = AutoHeight.Instance;
		}


		public float ActiveWidth
		{
			get
			{
				return _activeWidth;
			}
			set
			{
				_activeWidth = value;
			}
		}

		/// <summary>
		/// Reading creates and keeps an alignment, so the cell then has its own value; setting null
		/// returns it to the default for AlignmentResolved.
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
			set
			{
				_alignment = value;
			}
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

		public Background Background
		{
			get
			{
				if (_background == null)
				{
					_background = new Background();
				}
				return _background;
			}
			set
			{
				_background = value;
			}
		}

		/// <summary>
		/// Unlike Alignment, setting null throws, so once borders are assigned the cell always has
		/// its own.
		/// </summary>
		public Borders Borders
		{
			get
			{
				if (_borders == null)
				{
					_borders = new Borders();
				}
				return _borders;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_borders = value;
			}
		}

		internal Borders BordersResolved
		{
			get
			{
				if (_borders == null)
				{
					return DefaultBorders;
				}
				return _borders;
			}
		}

		/// <summary>
		/// Never null, since the constructor sets AutoHeight and the setter rejects null; Measure
		/// relies on this when reading _height.Type, as GetBounds does for Width.
		/// </summary>
		public Height Height
		{
			get
			{
				return _height;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_height = value;
			}
		}

		public Paddings Paddings
		{
			get
			{
				if (_paddings == null)
				{
					_paddings = new Paddings();
				}
				return _paddings;
			}
			set
			{
				_paddings = value;
			}
		}

		public ITableRow Parent
		{
			get
			{
				return parent;
			}
		}

		public TableRow Row
		{
			get
			{
				return _row;
			}
		}

		public HorizontalMargins Margins
		{
			get
			{
				if (_margins == null)
				{
					_margins = new HorizontalMargins();
				}
				return _margins;
			}
			set
			{
				_margins = value;
			}
		}

		internal HorizontalMargins MarginsResolved
		{
			get
			{
				if (_margins == null)
				{
					return DefaultMargins;
				}
				return _margins;
			}
		}

		public Width Width
		{
			get
			{
				return _width;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_width = value;
			}
		}


		/// <summary>
		/// Each Add method appends to the end of the content, which is the order Measure lays
		/// children out and Process visits them; most also call InitializeParent with this cell,
		/// while Condition, Dummy, Gap, Index, Metafile, PageBreak, Rule, Stretcher and TOC do not.
		/// </summary>
		public IBand AddBand()
		{
			Band.Band band = new Band.Band(_report);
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
		/// The condition goes both into the container's own condition list and into this cell's
		/// content; the cast requires the library's Container type and throws InvalidCastException
		/// otherwise.
		/// </summary>
		public ICondition AddCondition(IContainer container, bool fit)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}
			Container con = (Container)container;
			Condition condition = new Condition(_report, con, fit);
			con.Conditions.Add(condition);
			_content.Add(condition);
			return condition;
		}

		public IContainer AddContainer(String name)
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
			Image img = new Image(_report, image);
			_content.Add(img);
			img.InitializeParent(this);
			return img;
		}

		/// <summary>
		/// Only the report's first index is placed; if one exists, the new object is returned but
		/// neither added to the content nor recorded, so it never takes part in layout.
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

		public IMetafile AddMetafile( Graphics.Metafile metafile )
		{
			if (metafile == null)
			{
				throw new ArgumentNullException("metafile");
			}
			Metafile meta = new Metafile(_report, metafile);
			_content.Add(meta);
			return meta;
		}

		public void AddPageBreak()
		{
			_content.Add(new PageBreak(_report));
		}

		public IQuickImage AddQuickImage( Graphics.Image image )
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}
			QuickImage img = new QuickImage(_report, image);
			_content.Add(img);
			img.InitializeParent(this);
			return img;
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

		public IQuickText AddQuickText(String text)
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
			Table table = new Table(_report);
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
		/// Same single-instance rule as AddIndex, applied to the report's TOC.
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


		public void InitializeParent(ITableRow parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}
			this.parent = parent;
		}

		/// <summary>
		/// Min and max are computed from the width type, then the horizontal margins are added to
		/// both. Example: Relative 50 on a scene width of 400 with margins 10 and 10 gives max (400
		/// - 20) * 0.5 = 190, min 0, so the result is (20, 210).
		/// </summary>
		public override Bounds GetBounds(Projection.Composition composition, IGraphics graphics)
		{
			float min = 0;
			float max = 0;
			float hmargins = MarginsResolved.Left + MarginsResolved.Right;
			// Fixed pins min and max to the value, Max leaves min at zero, and Relative leaves min
			// at zero unless a constraint moves it; Auto takes the largest min and largest max
			// over all children.
			switch (_width.Type)
			{
				case WidthType.Fixed:
					{
						min = ((FixedWidth)_width).Value;
						max = min;
						break;
					}
				case WidthType.Relative:
					{
						RelativeWidth w = (RelativeWidth)_width;
						max = composition.Scene.Width - hmargins;
						max *= w.Value / 100;
						if (w.Constraint != null)
						{
							min = w.Constraint.Apply(min);
							max = w.Constraint.Apply(max);
						}
						break;
					}
				case WidthType.Max:
					{
						max = composition.Scene.Width - hmargins;
						break;
					}
				case WidthType.Auto:
					{
						foreach (Element e in _content)
						{
							Bounds b = e.GetBounds(composition, graphics);
							if (min < b.Min)
							{
								min = b.Min;
							}
							if (max < b.Max)
							{
								max = b.Max;
							}
						}
						// Paddings and half of each present border pen width are added only for
						// Auto, where the width comes from the content.
						if (_paddings != null)
						{
							hmargins += _paddings.Left + _paddings.Right;
						}
						if (BordersResolved.HasLeft)
						{
							if (BordersResolved.Left.Pen != null)
							{
								hmargins += BordersResolved.Left.Pen.Width / 2;
							}
						}
						if (BordersResolved.HasRight)
						{
							if (BordersResolved.Right.Pen != null)
							{
								hmargins += BordersResolved.Right.Pen.Width / 2;
							}
						}
						break;
					}
			}
			return new Bounds(min + hmargins, max + hmargins);
		}

		/// <summary>
		/// Called repeatedly for one cell, with progress kept between calls in _state, _marker
		/// (index of the first child not yet placed) and _freshBreak. First the target height is
		/// fixed: Fixed uses its value, Relative a percentage of the remaining scene height (25 of
		/// 600 gives 150) adjusted by any constraint, and Max and Auto the whole remaining height.
		/// A negative result is clamped to zero.
		/// </summary>
		public override MeasureResult Measure(Projection.Composition composition, IGraphics graphics, MeasureMode mode)
		{
			Projection.Composition area = null;
			// Предварительный расчёт высоты
			float height = 0;
			switch (_height.Type)
			{
				case HeightType.Fixed:
					{
						height = ((FixedHeight)_height).Value;
						break;
					}
				case HeightType.Relative:
					{
						RelativeHeight h = (RelativeHeight)_height;
						height = composition.Scene.Height * h.Value / 100;
						if (h.Constraint != null)
						{
							height = h.Constraint.Apply(height);
						}
						break;
					}
				case HeightType.Max:
				case HeightType.Auto:
					{
						height = composition.Scene.Height;
						break;
					}
			}
			if (height < 0)
			{
				height = 0;
			}
			// Each case sets the next state and continues; the loop is left only by a return.
			while (true)
			{
				switch (_state)
				{
					// Normal mode checks first whether the cell fits, while Flush and MasterFlush
					// go straight to building the area.
					case MeasureState.Start:
						{
							_freshBreak = false;
							switch (mode)
							{
								case MeasureMode.Normal:
									{
										_state = MeasureState.CheckOffset;
										continue;
									}
								case MeasureMode.Flush:
								case MeasureMode.MasterFlush:
									{
										_state = MeasureState.Create;
										continue;
									}
							}
							continue;
						}
					// Routes like Start, but records that this call follows a break, so a first
					// child that still will not fit is forced in rather than breaking again.
					case MeasureState.FreshBreak:
						{
							_freshBreak = true;
							switch (mode)
							{
								case MeasureMode.Normal:
									{
										_state = MeasureState.CheckOffset;
										continue;
									}
								case MeasureMode.Flush:
								case MeasureMode.MasterFlush:
									{
										_state = MeasureState.Create;
										continue;
									}
							}
							continue;
						}
					// Only non-Auto heights can break here: a Fixed 200 cell with 150 remaining
					// returns BreakBefore and resumes later as FreshBreak; Auto keeps offset at 0
					// and always passes.
					case MeasureState.CheckOffset:
						{
							float offset = 0;
							if (_height.Type != HeightType.Auto)
							{
								offset += height;
							}
							if (composition.Scene.Height < offset)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}
							_state = MeasureState.Create;
							continue;
						}
					// Builds one area at the scene's left plus the left margin, ActiveWidth wide
					// and of the computed height; Layout is used only for Normal mode with Auto
					// height, and every other case goes to Flush.
					case MeasureState.Create:
						{
							area = new Projection.Composition();
							area.Parent = composition;
							area.Left = composition.Scene.Left + MarginsResolved.Left;
							area.Top = composition.Scene.Top;
							area.Width = _activeWidth;
							area.Height = height;
							area.Borders = BordersResolved;
							if (MarginsResolved.Left > 0 || MarginsResolved.Right > 0)
							{
								area.Margins = new Margins(MarginsResolved.Left, MarginsResolved.Right, 0, 0);
							}
							area.Paddings = _paddings;
							area.Background = _background;
							area.ResetScene();

							if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
							{
								_state = MeasureState.Layout;
							}
							else
							{
								_state = MeasureState.Flush;
							}
							continue;
						}
					// Children are measured from _marker. Ok moves on and clears freshBreak, so
					// only the first child can be forced. A forced child is re-measured in Flush
					// mode and counted; if others remain, the cell breaks. If the very first child
					// of this call breaks before itself, the whole cell returns BreakBefore
					// without adding the area. PageBreak consumes the element and any other result
					// stops. Example: three children, the second returns ContentBreak, so _marker
					// becomes 1 and the cell returns ContentBreak.
					case MeasureState.Layout:
						{
							bool br = false;
							int marker = _marker;
							int count = _content.Count;
							bool freshBreak = _freshBreak;
							while (!br && marker < count)
							{
								Element element = _content[marker];
								MeasureResult r = element.Measure(area, graphics, MeasureMode.Normal);
								if (r != MeasureResult.Ok)
								{
									if (freshBreak && r == MeasureResult.BreakBefore)
									{
										element.Measure(area, graphics, MeasureMode.Flush);
										marker++;
										if (marker < count)
										{
											br = true;
										}
									}
									else
									{
										if (_marker == marker && r == MeasureResult.BreakBefore)
										{
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}

										if (r == MeasureResult.PageBreak)
										{
											marker++;
										}

										br = true;
									}
								}
								else
								{
									marker++;
									freshBreak = false;
								}
							}
							// The area is added even when only part of the content fit; its height
							// is then reduced by any positive ResidualHeight, and an area with no
							// child compositions is flagged Empty.
							composition.Content.Add(area); // cell композиции всех элементов ячейки

							if (area.ResidualHeight > 0)
							{
								area.Height -= area.ResidualHeight;
							}
							if (area.Content.Count == 0)
							{
								area.Empty = true;
							}
							_marker = marker;
							if (br)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.ContentBreak;
							}
							_state = MeasureState.End;
							continue;
						}
					// Every remaining child is measured in MasterFlush mode with its result
					// ignored, so all content goes into this one area and the cell ends Ok; height
					// is trimmed only for Auto, keeping computed heights otherwise.
					case MeasureState.Flush:
						{
							int marker = _marker;
							int count = _content.Count;
							while (marker < count)
							{
								Element element = _content[marker];
								element.Measure(area, graphics, MeasureMode.MasterFlush);
								marker++;
							}
							composition.Content.Add(area);
							if (_height.Type == HeightType.Auto && area.ResidualHeight > 0)
							{
								area.Height -= area.ResidualHeight;
							}
							if (area.Content.Count == 0)
							{
								area.Empty = true;
							}
							_marker = marker;
							_state = MeasureState.End;
							continue;
						}
					// Once End is reached, further calls return Ok without adding another area.
					case MeasureState.End:
						{
							return MeasureResult.Ok;
						}
				}
			}
		}

		/// <summary>
		/// The visitor enters the cell, then each child in content order, then exits the cell.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);

			foreach (Element element in _content)
			{
				element.Process(visitor);
			}

			visitor.Exit(this);
		}

		/// <summary>
		/// Children are reset before the marker and width, so the next Measure starts again from
		/// the first child; base.Reset runs last.
		/// </summary>
		public override void Reset()
		{
			foreach (Element element in _content)
			{
				element.Reset();
			}
			_activeWidth = 0;
			_marker = 0;

			base.Reset();
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.TableCell;
			}
		}
	}
}
