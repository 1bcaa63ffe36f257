/*
 * Groups report elements into one block that takes part in layout only while Active is set. When
 * active, it lays its elements out one after another inside a fake sub-composition sized to the
 * space left in the parent composition. Each Add method creates an element bound to the shared
 * report and appends it to the content in call order, and most kinds also get this condition as
 * their parent. Measure is a resumable state machine: _state and _marker persist between calls, so
 * after a break the next call continues with the child it stopped at. Reset clears that progress
 * and deactivates the condition again.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Image;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report
{
	internal class Condition : Element, ICondition
	{
		/// <summary>
		/// Container given at construction; it is exposed read-only and is not used by Measure,
		/// Process or Reset.
		/// </summary>
		private Container _container;
		private bool _fit;

		/// <summary>
		/// Gates layout. While false, Measure jumps straight to End and returns Ok without adding
		/// anything, and Reset sets it back to false.
		/// </summary>
		private bool _active;
		private ElementCollection _content;

		/// <summary>
		/// Index into _content of the next child to measure. It is saved after each Layout or Flush
		/// pass so that a later call resumes there, and Reset returns it to 0.
		/// </summary>
		private int _marker;

		public Condition(Report report, Container container, bool fit)
			: base(report)
		{
			_container = container;
			_fit = fit;

			_content = new ElementCollection();
		}

		#region Properties

		public bool Active
		{
			get
			{
				return _active;
			}
			set
			{
				_active = value;
			}
		}

		public Container Container
		{
			get
			{
				return _container;
			}
		}

		public bool Fit
		{
			get
			{
				return _fit;
			}
		}

		#endregion

		#region Add Methods

		public IBand AddBand()
		{
			Band.Band band;

			band = new Band.Band(_report);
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
		/// Creates a nested condition on the same report, registers it with the given container's
		/// Conditions and appends it to this content; unlike most Add methods it sets no parent. An
		/// argument that is not a Container makes the cast throw.
		/// </summary>
		public ICondition AddCondition(IContainer container, bool fit)
		{
			if (container == null)
				throw new ArgumentNullException("container");

			// This local shadows the _container field, so registration goes to the passed
			// container and not to the one this condition was built with.
			Container _container = (Container)container;
			Condition condition = new Condition(_report, _container, fit);
			_container.Conditions.Add(condition);
			_content.Add(condition);

			return condition;
		}

		public IContainer AddContainer(string name)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			Container container = new Container(_report, name);
			_content.Add(container);

			container.InitializeParent(this);

			return container;
		}

		public IFlow AddFlow()
		{
			Flow.Flow flow;

			flow = new Flow.Flow(_report);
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
			Grid.Grid grid;

			grid = new Grid.Grid(_report);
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

		public IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			Image _image = new Image(_report, image);
			_content.Add(_image);

			_image.InitializeParent(this);

			return _image;
		}

		/// <summary>
		/// Only the first index in a report is placed: when _report.Index is already set, the new
		/// element is returned but is neither added to the content nor recorded on the report.
		/// </summary>
		public IIndex AddIndex()
		{
			Index.Index index;

			index = new Index.Index(_report);
			if (_report.Index == null)
			{
				_content.Add(index);
				_report.Index = index;
			}

			return index;
		}

		public IList AddList()
		{
			List.List list;

			list = new List.List(_report);
			_content.Add(list);

			list.InitializeParent(this);

			return list;
		}

		public IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile)
		{
			if (metafile == null)
				throw new ArgumentNullException("metafile");

			Metafile _metafile = new Metafile(_report, metafile);
			_content.Add(_metafile);

			return _metafile;
		}

		public IQuickImage AddQuickImage(Infragistics.Documents.Reports.Graphics.Image image)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			QuickImage quickImage = new QuickImage(_report, image);
			_content.Add(quickImage);

			quickImage.InitializeParent(this);

			return quickImage;
		}

		public IQuickList AddQuickList()
		{
			QuickList.QuickList quickList;

			quickList = new QuickList.QuickList(_report);
			_content.Add(quickList);

			quickList.InitializeParent(this);

			return quickList;
		}

		public IQuickTable AddQuickTable()
		{
			QuickTable.QuickTable quickTable;

			quickTable = new QuickTable.QuickTable(_report);
			_content.Add(quickTable);

			quickTable.InitializeParent(this);

			return quickTable;
		}

		public IQuickText AddQuickText(string text)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			QuickText.QuickText quickText;

			quickText = new QuickText.QuickText(_report, text);
			_content.Add(quickText);

			quickText.InitializeParent(this);

			return quickText;
		}

		/// <summary>
		/// No handle is returned; during Layout the element's PageBreak result ends the pass, and
		/// the marker moves past it.
		/// </summary>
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
			Table.Table table;

			table = new Table.Table(_report);
			_content.Add(table);

			table.InitializeParent(this);

			return table;
		}

		public IText AddText()
		{
			Text.Text text;

			text = new Text.Text(_report);
			_content.Add(text);

			text.InitializeParent(this);

			return text;
		}

		/// <summary>
		/// Same rule as AddIndex: the table of contents is added and recorded only while the report
		/// has none.
		/// </summary>
		public ITOC AddTOC()
		{
			TOC.TOC toc;

			toc = new Infragistics.Documents.Reports.Report.TOC.TOC(_report);
			if (_report.TOC == null)
			{
				_content.Add(toc);
				_report.TOC = toc;
			}

			return toc;
		}

		public ITree AddTree()
		{
			Tree.Tree tree;

			tree = new Infragistics.Documents.Reports.Report.Tree.Tree(_report);
			_content.Add(tree);

			tree.InitializeParent(this);

			return tree;
		}

		#endregion

		#region Measure

		/// <summary>
		/// Normal mode first checks for negative residual height and then measures children from
		/// _marker. Flush creates the sub-composition only when height remains, MasterFlush always
		/// creates it, and both then push every remaining child through with MasterFlush.
		/// </summary>
		public override MeasureResult Measure(Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics, MeasureMode mode)
		{
			Composition sub = null;

			// An inactive condition ends at once, whatever state an earlier call left.
			if (!_active)
				_state = MeasureState.End;

			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						_freshBreak = false;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0.0F)
									_state = MeasureState.Create;
								else
									_state = MeasureState.End;
								break;

							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						break;

					// Entered on the call after a break; _freshBreak records that the children now
					// start at the top of fresh space.
					case MeasureState.FreshBreak:
						_freshBreak = true;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0.0F)
									_state = MeasureState.Create;
								else
									_state = MeasureState.End;
								break;

							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						break;

					case MeasureState.CheckOffset:
						// Only a negative residual height counts as no room; zero still proceeds
						// to Create.
						if (composition.ResidualHeight < 0.0F)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						_state = MeasureState.Create;
						break;

					case MeasureState.Create:
						// The sub-composition spans the parent's scene width and starts just below
						// the height already used, with all residual height available; it is
						// trimmed after layout.
						sub = new Composition();
						sub.Fake = true;
						sub.Parent = composition;
						sub.Left = composition.Scene.Left;
						sub.Top = composition.Scene.Top + composition.ActiveHeight;
						sub.Width = composition.Scene.Width;
						sub.Height = composition.ResidualHeight;
						sub.ResetScene();

						if (mode == MeasureMode.Normal)
							_state = MeasureState.Layout;
						else
							_state = MeasureState.Flush;
						break;

					case MeasureState.Layout:
						{
							bool condition = false;
							// This local copy is cleared after the first child that fits, so only
							// the first child measured after a break gets the fresh-break
							// handling.
							bool freshBreak = _freshBreak;
							int index = _marker;
							int count = _content.Count;

							while (!condition && index < count)
							{
								Element element = _content[index];

								MeasureResult result = element.Measure(sub, graphics, MeasureMode.Normal);

								if (result != MeasureResult.Ok)
								{
									// A child that breaks before even at the top of fresh space
									// cannot fit, so it is flushed into whatever space there is
									// and skipped. If children remain, the pass ends with a
									// content break.
									if (freshBreak && result == MeasureResult.BreakBefore)
									{
										element.Measure(sub, graphics, MeasureMode.Flush);

										++index;
										if (index < count)
											condition = true;
									}
									else
									{
										// When the first child measured on this pass breaks
										// before, nothing was placed, so the whole condition
										// breaks before and later retries from that same child.
										if (_marker == index && result == MeasureResult.BreakBefore)
										{
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}

										// A page break element is consumed; any other result
										// leaves index on the child so that the next call resumes
										// with it.
										if (result == MeasureResult.PageBreak)
											++index;

										condition = true;
									}
								}
								else
								{
									++index;
									freshBreak = false;
								}
							}

							// An empty sub-composition is dropped so that it takes no height in
							// the parent.
							bool position = sub.Content.Count == 0;
							if (!position)
							{
								composition.Content.Add(sub);

								// The sub-composition shrinks to the height actually used: a sub
								// of height 500 with 120 residual keeps 380, and the parent's
								// ActiveHeight grows by that 380.
								if (sub.ResidualHeight > 0.0F)
									sub.Height -= sub.ResidualHeight;
								composition.ActiveHeight += sub.Height;
							}

							_marker = index;

							// Example: three children from marker 0, where the first is Ok and the
							// second breaks before with no fresh break. The index stops at 1, the
							// sub holding the first child is added, _marker becomes 1 and
							// ContentBreak is returned, so the next call starts from FreshBreak
							// with the second child.
							if (condition)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.ContentBreak;
							}

							_state = MeasureState.End;
						}
						break;

					case MeasureState.Flush:
						{
							// Places every remaining child regardless of space and always adds the
							// sub-composition, even when it is empty.
							int index = _marker;
							int count = _content.Count;

							while (index < count)
							{
								Element element = _content[index];

								element.Measure(sub, graphics, MeasureMode.MasterFlush);

								++index;
							}

							composition.Content.Add(sub);

							if (sub.ResidualHeight > 0.0F)
								sub.Height -= sub.ResidualHeight;
							composition.ActiveHeight += sub.Height;

							_marker = index;

							_state = MeasureState.End;
						}
						break;

					case MeasureState.End:
						return MeasureResult.Ok;
				}
			}
		}

		#endregion

		/// <summary>
		/// Visits this condition, then every child in content order, then exits, so visitors see
		/// the nesting.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);

			foreach (Element item in _content)
			{
				item.Process(visitor);
			}

			visitor.Exit(this);
		}

		/// <summary>
		/// Children are reset first, so the whole subtree can be measured again from the start.
		/// </summary>
		public override void Reset()
		{
			foreach (Element item in _content)
			{
				item.Reset();
			}

			_active = false;

			_marker = 0;

			base.Reset();
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.Condition;
			}
		}
	}

	/// <summary>
	/// Holds the Conditions of a container; it adds nothing to List&lt;Condition&gt;.
	/// </summary>
	internal class ConditionCollection : List<Condition>
	{
		public ConditionCollection()
		{ }
	}
}
