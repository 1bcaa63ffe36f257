/*
 * Holds an ordered list of child elements and lays them out one after another into a parent
 * composition, moving a run of children to fresh space together when one of them breaks. Each Add
 * method creates a child bound to the same report and appends it to the list, and for most kinds
 * also records this chain as the child's parent. Measure is a resumable state machine: the
 * inherited _state and _freshBreak and the private _marker (index of the next child to place)
 * carry progress between calls, so a later call continues where a break stopped. Reset rewinds the
 * children and the marker so layout can start over, and Process walks the tree for a visitor.
 */
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.IO.XML;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;
using System;

namespace Infragistics.Documents.Reports.Report
{
    internal class Chain : Element, IChain
    {
        /// <summary>
        /// Children in insertion order; Measure, Process and Reset all walk it from front to back,
        /// so layout order is the order of the Add calls.
        /// </summary>
        private ElementCollection _content;
        /// <summary>
        /// Index of the first child not yet fully placed; Layout and Flush start from it and store
        /// where they stopped, and Reset sets it back to 0.
        /// </summary>
        private int _marker;
        /// <summary>
        /// Set only through InitializeParent and stays null until something calls it.
        /// </summary>
        private Object parent;

        public Chain(Report report) : base(report)
        {
            _content = new ElementCollection();
        }

        public Object Parent
        {
            get 
            { 
                return parent;
            }
        }

        #region IChain Members

        /// <summary>
        /// The band goes after any existing children and gets this chain as its parent, the pattern
        /// most Add methods here follow.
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

        /// <summary>
        /// The condition is registered in the given container's Conditions, whose Measure later
        /// switches its Active flag, but it is laid out as a child of this chain. The argument must
        /// be a Container instance; any other IContainer makes the cast throw InvalidCastException.
        /// No parent is set on the condition.
        /// </summary>
        public ICondition AddCondition(IContainer container, bool fit)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            Container parent = (Container)container;
            Condition condition = new Condition(_report, parent, fit);
            parent.Conditions.Add(condition);
            _content.Add(condition);
            return condition;
        }

        /// <summary>
        /// A null name is rejected here, before the container is created.
        /// </summary>
        public IContainer AddContainer( string name )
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

        public IFlow AddFlow()
        {
            Flow.Flow flow = new Flow.Flow(_report);
            _content.Add(flow);
            flow.InitializeParent(this);
            return flow;
        }

        /// <summary>
        /// Gaps, metafiles, rules and stretchers are appended without InitializeParent, so they are
        /// not told their parent by this chain.
        /// </summary>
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

        public IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image)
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
        /// Only the first index of the report is appended and stored on the report; once one
        /// exists, a new Index is still returned but it is neither laid out nor stored.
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
    
        public IMetafile AddMetafile(
            Infragistics.Documents.Reports.Graphics.Metafile metafile 
            )
        {
            if (metafile == null)
            {
                throw new ArgumentNullException("metafile");
            }
            Metafile meta = new Metafile(_report, metafile);
            _content.Add(meta);
            return meta;
        }

        public IRule AddRule()
        {
            Rule rule = new Rule(_report);
            _content.Add(rule);
            return rule;
        }

        public IQuickText AddQuickText( string text )
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            QuickText.QuickText quickText = 
                new QuickText.QuickText(_report, text);
            _content.Add(quickText);
            quickText.InitializeParent(this);
            return quickText;
        }

        public IQuickImage AddQuickImage(
            Infragistics.Documents.Reports.Graphics.Image image 
            )
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            QuickImage quickImg = new QuickImage(_report, image);
            _content.Add(quickImg);
            quickImg.InitializeParent(this);
            return quickImg;
        }

        public IQuickList AddQuickList()
        {
            QuickList.QuickList quickList = new QuickList.QuickList(_report);
            _content.Add(quickList);
            quickList.InitializeParent(this);
            return quickList;
        }

        public IQuickTable AddQuickTable()
        {
            QuickTable.QuickTable quickTable = new QuickTable.QuickTable(_report);
            _content.Add(quickTable);
            quickTable.InitializeParent(this);
            return quickTable;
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
        /// Same rule as AddIndex, applied to the report's single TOC.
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

        #endregion

        #region IChildElement Members

        /// <summary>
        /// Accepts any non-null object; a second call replaces the parent stored by the first.
        /// </summary>
        public void InitializeParent(Object parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            this.parent = parent;
        }

        #endregion

        #region Element Members

        /// <summary>
        /// Returns Ok once all remaining children are placed, ContentBreak when the chain stopped
        /// part way and must continue in fresh space, or BreakBefore when not even its next child
        /// fit here. The loop runs states until one returns or End is reached; every early return
        /// leaves _state at FreshBreak, so the next call knows it starts on fresh space. Once
        /// _state is End, calls return Ok at once until Reset.
        /// </summary>
        public override MeasureResult Measure(
            Projection.Composition composition, 
            Graphics.IGraphics graphics, 
            MeasureMode mode
            )
        {
            bool done = false;
            while (!done)
            {
                MeasureState state = _state;
                switch (state)
                {
                    // A first call: Normal mode lays out with break checks, Flush places the rest
                    // only while the parent still has height left, and MasterFlush places the rest
                    // regardless.
                    case MeasureState.Start:
                        _freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.Layout;
                                break;
                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0)
                                {
                                    _state = MeasureState.Flush;
                                }
                                else
                                {
                                    _state = MeasureState.End;
                                }
                                break;
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Flush;
                                break;
                        }
                        break;
                    // Same routing as Start, but _freshBreak records that this call follows a
                    // break, which lets Layout force out a child that would otherwise never fit.
                    case MeasureState.FreshBreak:
                        _freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.Layout;
                                break;
                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0)
                                {
                                    _state = MeasureState.Flush;
                                }
                                else
                                {
                                    _state = MeasureState.End;
                                }
                                break;
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Flush;
                                break;
                        }
                        break;
                    case MeasureState.Layout:
                        bool contentBreak = false;
                        bool freshBreak = _freshBreak;
                        // Index of the child at which composition.Mark() took a checkpoint; -1
                        // means no checkpoint is open.
                        int mark = -1;
                        int offset = _marker;
                        int count = _content.Count;
                        while (!contentBreak && (offset < count))
                        {
                            Element element = _content[offset];
                            // On fresh space the first child is measured without a checkpoint, so
                            // it may split across areas; after any child succeeds, the next child
                            // opens a checkpoint and everything from it on is kept together.
                            // Example: not fresh, _marker 0: mark becomes 0 before child 0; child
                            // 0 returns Ok, child 1 returns BreakBefore, so both are rolled back
                            // and _marker stays 0.
                            if ((!freshBreak) && (mark == -1))
                            {
                                mark = offset;
                                composition.Mark();
                            }
                            MeasureResult result = element.Measure(
                                composition, 
                                graphics, 
                                MeasureMode.Normal
                                );
                            switch (result)
                            {
                                // The child is fully placed; clearing freshBreak means the next
                                // child opens a checkpoint.
                                case MeasureResult.Ok:
                                    offset++;
                                    freshBreak = false;
                                    break;
                                default:
                                    // A child that breaks even right after a break would break on
                                    // every retry, so it is measured once in Flush mode to force
                                    // it out and then skipped. If it was the last child the loop
                                    // ends and the chain finishes with Ok; otherwise the chain
                                    // breaks so the rest start in new space.
                                    if ((freshBreak) && 
                                        (result == MeasureResult.BreakBefore))
                                    {
                                        element.Measure(
                                            composition, 
                                            graphics, 
                                            MeasureMode.Flush
                                            );
                                        mark = -1;
                                        offset++;
                                        if (offset < count)
                                        {
                                            contentBreak = true;
                                        }
                                    }
                                    else
                                    {
                                        // The first child of this pass did not fit on non-fresh
                                        // space, so nothing of the chain was placed here: the
                                        // whole chain reports BreakBefore and _marker is left
                                        // unchanged.
                                        if ((_marker == offset) && 
                                            (result == MeasureResult.BreakBefore))
                                        {
                                            _state = MeasureState.FreshBreak;
                                            return MeasureResult.BreakBefore;
                                        }
                                        // The composition returns to the checkpoint, each child
                                        // from mark through the breaking one is Reset, and offset
                                        // goes back to mark so those children are measured again
                                        // on the next call. Example: mark 2, child 4 returns
                                        // ContentBreak: children 2, 3 and 4 are reset and _marker
                                        // becomes 2. Without a checkpoint (first child on fresh
                                        // space) the partly placed child stays.
                                        if ((result == MeasureResult.BreakBefore) || 
                                            (result == MeasureResult.ContentBreak))
                                        {
                                            if (mark >= 0)
                                            {
                                                composition.Rollback();
                                                for (int i = mark; i <= offset; ++i)
                                                {
                                                    element = _content[i];
                                                    element.Reset();
                                                }
                                                offset = mark;
                                                mark = -1;
                                            }
                                        }
                                        else
                                        {
                                            // Other results, such as PageBreak, keep what was
                                            // placed and drop the checkpoint.
                                            mark = -1;
                                        }
                                        // The child that asked for a page break counts as done, so
                                        // the next call starts after it.
                                        if (result == MeasureResult.PageBreak)
                                        {
                                            offset++;
                                        }
                                        contentBreak = true;
                                    }
                                    break;
                            }
                        }
                        // Stored before any return so the next call resumes at the first child not
                        // yet placed.
                        _marker = offset;
                        if (contentBreak)
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.ContentBreak;
                        }
                        _state = MeasureState.End;
                        break;
                    // Places every remaining child in MasterFlush mode without looking at their
                    // results, then finishes, so Flush and MasterFlush calls always end with Ok.
                    case MeasureState.Flush:
                        int offset2 = _marker;
                        int count2 = _content.Count;
                        while (offset2 < count2)
                        {
                            Element element = _content[offset2];
                            element.Measure(
                                composition, 
                                graphics, 
                                MeasureMode.MasterFlush
                                );
                            offset2++;
                        }
                        _marker = offset2;
                        _state = MeasureState.End;
                        break;

                    case MeasureState.End:
                        done = true;
                        break;
                }
            }
            return MeasureResult.Ok;
        }

        /// <summary>
        /// Visits depth first: this chain, then each child's whole subtree in list order, then Exit
        /// for this chain.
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
        /// Children are reset before _marker returns to 0 and the base state is reset, so the next
        /// Measure starts again from child 0.
        /// </summary>
        public override void Reset()
        {
            foreach (Element element in _content)
            {
                element.Reset();
            }
            _marker = 0;
            base.Reset();
        }

        public override ElementType Type
        {
            get { return ElementType.Chain; }
        }

        #endregion

    }
}
