/*
 * Represents one entry of a list. It collects child elements of many kinds through its Add methods
 * and measures them into a Projection.List.ItemComposition that it places in the list's
 * composition. Measure is a resumable state machine like the list's: _marker holds the first child
 * not yet placed, and a break returns BreakBefore or ContentBreak with _state left at FreshBreak
 * so the next call continues on a new composition. The bullet is drawn only on the first non-empty
 * fragment of the item, tracked by _showBullet until Reset. ItemCollection is the plain collection
 * type in which a List keeps its items.
 */
namespace Infragistics
{
    namespace Documents
    {
        namespace Reports
        {
            namespace Report
            {
                namespace List
                {


                    /// <summary>
                    /// Created by List.AddItem, which passes in the owning list. That list writes
                    /// Index before each measure, reads KeepWithNext to form rollback runs, and
                    /// combines this item's GetBounds into its own.
                    /// </summary>
                    internal class ListItem
                        : Element,
                          IListItem
                    {

                        #region Private Members

                        /// <summary>
                        /// The owning list, fixed at construction. Both List and Parent return it.
                        /// </summary>
                        private List _list;
                        /// <summary>
                        /// Children in layout order. _marker indexes into this collection.
                        /// </summary>
                        private ElementCollection _content;
                        /// <summary>
                        /// When true, a break in any child sends the pending children back to the
                        /// list with BreakBefore instead of splitting the item, unless the item is
                        /// being re-measured after a break.
                        /// </summary>
                        private bool _keepSolid;
                        /// <summary>
                        /// Read by List.Measure: a run of items with this flag set is rolled back
                        /// together when a later item in the run cannot be placed.
                        /// </summary>
                        private bool _keepWithNext;
                        /// <summary>
                        /// Position of this item in the list's items, written by List.Measure
                        /// before each measure of this item.
                        /// </summary>
                        private int _index;
                        /// <summary>
                        /// True until the first non-empty fragment of the item has received its
                        /// bullet; Reset sets it back to true.
                        /// </summary>
                        private bool _showBullet;
                        /// <summary>
                        /// Index of the first child not yet fully placed. It is saved after each
                        /// Layout or Flush pass and set to 0 by Reset.
                        /// </summary>
                        private int _marker;

                        #endregion // Private Members


                        #region Constructor

                        /// <summary>
                        /// Initializes an instance of ListItem.
                        /// </summary>
                        public ListItem ( Report report, List list )
                            : base ( report )
                        {
                            // Stores the owning list as given. Keep-solid and keep-with-next start
                            // false, and the bullet is pending.
                            _list = list;
                            _content = new ElementCollection ();
                            _showBullet = true;
                        }

                        #endregion // Constructor


                        #region KeepSolid

                        public bool KeepSolid
                        {
                            get
                            {
                                return _keepSolid;
                            }
                            set
                            {
                                _keepSolid = value;
                            }
                        }

                        #endregion // KeepSolid


                        #region KeepWithNext

                        public bool KeepWithNext
                        {
                            get
                            {
                                return _keepWithNext;
                            }
                            set
                            {
                                _keepWithNext = value;
                            }
                        }

                        #endregion // KeepWithNext


                        #region Index

                        public int Index
                        {
                            get
                            {
                                return _index;
                            }
                            set
                            {
                                // Any value is stored; List.Measure overwrites it with the item's
                                // current position on every pass.
                                _index = value;
                            }
                        }

                        #endregion // Index


                        #region List

                        /// <summary>
                        /// Gets the list.
                        /// </summary>
                        public List List
                        {
                            get
                            {
                                return _list;
                            }
                        }

                        #endregion // List


                        #region Parent

                        /// <summary>
                        /// Gets the parent list.
                        /// </summary>
                        public IList Parent
                        {
                            get
                            {
                                // The owning list exposed through its IList interface.
                                return List;
                            }
                        }

                        #endregion // Parent


                        #region AddBand

                        /// <summary>
                        /// Adds a band.
                        /// </summary>
                        public Band.IBand AddBand ()
                        {
                            // Most Add methods follow this pattern: create the element for this
                            // item's report, append it to _content so it is laid out after the
                            // existing children, give it this item as parent, and return it to the
                            // caller for setup.
                            Band.Band element = new Band.Band ( _report );

                            _content.Add ( element );

                            // The parent link is set after the element joins _content, so it
                            // refers to an item that already holds the element.
                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddBand


                        #region AddCanvas

                        /// <summary>
                        /// Adds a canvas.
                        /// </summary>
                        public ICanvas AddCanvas ()
                        {
                            Canvas element = new Canvas ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddCanvas


                        #region AddChain

                        /// <summary>
                        /// Adds a chain.
                        /// </summary>
                        public IChain AddChain ()
                        {
                            Chain element = new Chain ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddChain


                        #region AddCondition

                        /// <summary>
                        /// Adds a condition.
                        /// </summary>
                        /// <param name="container">Parent container.</param>
                        /// <param name="fit">Fit flag.</param>
                        public ICondition AddCondition ( IContainer container,
                                                         bool fit )
                        {
                            // The container is checked for null first. It must then be the
                            // Container class, because the explicit cast throws
                            // InvalidCastException for any other IContainer.
                            if ( container == null )
                            {
                                throw new System.ArgumentNullException ( "container" );
                            }

                            Container _container = (Container) container;

                            Condition element = new Condition ( _report,
                                                                _container,
                                                                fit );

                            // The condition is registered with the container's Conditions and also
                            // appended to this item's content. Unlike most children, it gets no
                            // InitializeParent call.
                            _container.Conditions.Add ( element );

                            _content.Add ( element );

                            return element;
                        }

                        #endregion // AddCondition


                        #region AddContainer

                        /// <summary>
                        /// Adds a container.
                        /// </summary>
                        /// <param name="name">Name.</param>
                        public IContainer AddContainer ( string name )
                        {
                            // A null name throws before anything is created or added.
                            if ( name == null )
                            {
                                throw new System.ArgumentNullException ( "name" );
                            }

                            Container element = new Container ( _report,
                                                                         name );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddContainer


                        #region AddDummy

                        /// <summary>
                        /// Adds a dummy.
                        /// </summary>
                        public void AddDummy ()
                        {
                            // Appended without a parent link and not returned, so the caller has
                            // no handle to it. Gap, Metafile, Rule, Stretcher and PageBreak
                            // children are likewise added without InitializeParent.
                            _content.Add ( new Dummy ( _report ) );
                        }

                        #endregion // AddDummy


                        #region AddFLow

                        /// <summary>
                        /// Adds a flow.
                        /// </summary>
                        public Flow.IFlow AddFlow ()
                        {
                            Flow.Flow element = new Flow.Flow ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddFLow


                        #region AddGap

                        /// <summary>
                        /// Adds a gap.
                        /// </summary>
                        public IGap AddGap ()
                        {
                            Gap element = new Gap ( _report );

                            _content.Add ( element );

                            return element;
                        }

                        #endregion // AddGap


                        #region AddGrid

                        /// <summary>
                        /// Adds a grid.
                        /// </summary>
                        public Grid.IGrid AddGrid ()
                        {
                            Grid.Grid element = new Grid.Grid ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddGrid


                        #region AddGroup

                        /// <summary>
                        /// Adds a group.
                        /// </summary>
                        public IGroup AddGroup ()
                        {
                            Group element = new Group ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddGroup


                        #region AddImage

                        /// <summary>
                        /// Adds an image.
                        /// </summary>
                        public IImage AddImage ( Graphics.Image image )
                        {
                            if ( image == null )
                            {
                                // A null image throws before any element is created.
                                throw new System.ArgumentNullException ( "image" );
                            }

                            Image element = new Image ( _report, image );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddImage


                        #region AddIndex


                        public Index.IIndex AddIndex ()
                        {
                            Index.Index element = new Index.Index ( _report );

                            // Only one index per report. The first call appends the element and
                            // records it on the report. Later calls return a new element that is
                            // neither added to this item nor recorded, so this item never measures
                            // it.
                            if ( _report.Index == null )
                            {
                                _content.Add ( element );

                                _report.Index = element;
                            }

                            return element;
                        }


                        #endregion // AddIndex


                        #region AddList

                        /// <summary>
                        /// Adds a list.
                        /// </summary>
                        public IList AddList ()
                        {
                            // Nested list: its parent is this item, which is what the nested
                            // list's Parent later returns.
                            List element = new List ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddList


                        #region AddMetafile

                        /// <summary>
                        /// Adds a metafile.
                        /// </summary>
                        public IMetafile AddMetafile ( Graphics.Metafile metafile )
                        {
                            if ( metafile == null )
                            {
                                // A null metafile throws. The element is appended without a parent
                                // link.
                                throw new System.ArgumentNullException ( "metafile" );
                            }

                            Metafile element = new Metafile ( _report, metafile );

                            _content.Add ( element );

                            return element;
                        }

                        #endregion // AddMetafile


                        #region AddQuickImage

                        /// <summary>
                        /// Adds a quick image.
                        /// </summary>
                        public IQuickImage AddQuickImage ( Graphics.Image image )
                        {
                            if ( image == null )
                            {
                                throw new System.ArgumentNullException ( "image" );
                            }

                            QuickImage element = new QuickImage ( _report, image );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddQuickImage


                        #region AddQuickList

                        /// <summary>
                        /// Adds a quick list.
                        /// </summary>
                        public QuickList.IQuickList AddQuickList ()
                        {
                            QuickList.QuickList element = new QuickList.QuickList ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddQuickList


                        #region AddQuickTable

                        /// <summary>
                        /// Adds a quick table.
                        /// </summary>
                        public QuickTable.IQuickTable AddQuickTable ()
                        {
                            QuickTable.QuickTable element = new QuickTable.QuickTable ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddQuickTable


                        #region AddQuickText

                        /// <summary>
                        /// Adds a quick text.
                        /// </summary>
                        public QuickText.IQuickText AddQuickText ( string text )
                        {
                            if ( text == null )
                            {
                                // A null text throws; an empty string is accepted and passed on.
                                throw new System.ArgumentNullException ( "text" );
                            }

                            QuickText.QuickText element = new QuickText.QuickText ( _report,
                                                                                    text );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddQuickText


                        #region AddPageBreak

                        /// <summary>
                        /// Adds a page break.
                        /// </summary>
                        public void AddPageBreak ()
                        {
                            // Appended like any other child. When a child's measure returns
                            // PageBreak, Layout steps past it and stops the pass in a non-solid
                            // item, but keeps going in a solid one.
                            _content.Add ( new PageBreak ( _report ) );
                        }

                        #endregion // AddPageBreak


                        #region AddRotator

                        /// <summary>
                        /// Adds a rotator.
                        /// </summary>
                        public IRotator AddRotator ()
                        {
                            Rotator element = new Rotator ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddRotator


                        #region AddRule

                        /// <summary>
                        /// Adds a rule.
                        /// </summary>
                        public IRule AddRule ()
                        {
                            Rule element = new Rule ( _report );

                            _content.Add ( element );

                            return element;
                        }

                        #endregion // AddRule


                        #region AddSite

                        /// <summary>
                        /// Adds a site.
                        /// </summary>
                        public ISite AddSite ()
                        {
                            Site element = new Site ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddSite


                        #region AddStretcher

                        /// <summary>
                        /// Adds a stretcher.
                        /// </summary>
                        public IStretcher AddStretcher ()
                        {
                            Stretcher element = new Stretcher ( _report );

                            _content.Add ( element );

                            return element;
                        }

                        #endregion // AddStretcher


                        #region AddTable

                        /// <summary>
                        /// Adds a table.
                        /// </summary>
                        public Table.ITable AddTable ()
                        {
                            Table.Table element = new Table.Table ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddTable


                        #region AddText

                        /// <summary>
                        /// Adds a text.
                        /// </summary>
                        public Text.IText AddText ()
                        {
                            Text.Text element = new Text.Text ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddText


                        #region AddTOC

                        /// <summary>
                        /// Adds a TOC.
                        /// </summary>
                        public TOC.ITOC AddTOC ()
                        {
                            TOC.TOC element = new TOC.TOC ( _report );

                            // Only one table of contents per report, with the same rule as
                            // AddIndex: later calls return an element that is never added to this
                            // item's content or recorded.
                            if ( _report.TOC == null )
                            {
                                _content.Add ( element );

                                _report.TOC = element;
                            }

                            return element;
                        }

                        #endregion // AddTOC


                        #region AddTree

                        /// <summary>
                        /// Adds a tree.
                        /// </summary>
                        public Tree.ITree AddTree ()
                        {
                            Tree.Tree element = new Tree.Tree ( _report );

                            _content.Add ( element );

                            element.InitializeParent ( this );

                            return element;
                        }

                        #endregion // AddTree


                        #region GetBounds

                        /// <summary>
                        /// Returns the bounds.
                        /// </summary>
                        /// <param name="composition">Composition.</param>
                        /// <param name="graphics">Graphics.</param>
                        public override Bounds GetBounds ( Projection.Composition composition,
                                                           Graphics.IGraphics graphics )
                        {
                            // The item's bounds are the largest min and the largest max over its
                            // children, taken separately; with no children the result is Bounds(0,
                            // 0). For example, children spanning (50, 200) and (80, 120) give (80,
                            // 200). The bullet indent and the list's decoration are added by
                            // List.GetBounds, not here.
                            float min = 0.0f;
                            float max = 0.0f;

                            foreach ( Element element in _content )
                            {
                                Bounds b = element.GetBounds ( composition,
                                                              graphics );

                                if ( min < b.Min )
                                {
                                    min = b.Min;
                                }

                                if ( max < b.Max )
                                {
                                    max = b.Max;
                                }
                            }

                            return new Bounds ( min, max );
                        }

                        #endregion // GetBounds


                        #region Measure

                        /// <summary>
                        /// Performs measurement.
                        /// </summary>
                        /// <param name="composition">Composition.</param>
                        /// <param name="graphics">Graphics.</param>
                        /// <param name="mode">Measure mode.</param>
                        public override MeasureResult Measure ( Projection.Composition composition,
                                                                Graphics.IGraphics graphics,
                                                                MeasureMode mode )
                        {
                            // item is built in Create in the same call before Layout or Flush use
                            // it, because every return leaves _state at FreshBreak or End.
                            Projection.List.ItemComposition item = null;

                            while ( true )
                            {
                                switch ( _state )
                                {
                                    case MeasureState.Start :
                                    {
                                        // Reset the fresh break flag.
                                        _freshBreak = false;

                                        // Start clears _freshBreak. Unlike List, Flush here does
                                        // not check the residual height: both forced modes go
                                        // straight to Create.
                                        switch ( mode )
                                        {
                                            case MeasureMode.Normal :
                                            {
                                                _state = MeasureState.CheckOffset;
                                            }
                                            break;
                                            case MeasureMode.Flush :
                                            case MeasureMode.MasterFlush :
                                            {
                                                _state = MeasureState.Create;
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                    case MeasureState.FreshBreak :
                                    {
                                        // Set the fresh break flag.
                                        _freshBreak = true;

                                        // A call resumes here after this item returned a break.
                                        // Setting _freshBreak lets Layout force in a child that
                                        // still refuses to start instead of breaking again.
                                        switch ( mode )
                                        {
                                            case MeasureMode.Normal :
                                            {
                                                _state = MeasureState.CheckOffset;
                                            }
                                            break;
                                            case MeasureMode.Flush :
                                            case MeasureMode.MasterFlush :
                                            {
                                                _state = MeasureState.Create;
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                    case MeasureState.CheckOffset :
                                    {
                                        // Only a negative residual height counts as no room. With
                                        // exactly 0 free, the item still goes on to Create and
                                        // lets its first child decide.
                                        if ( composition.ResidualHeight < 0.0f )
                                        {
                                            _state = MeasureState.FreshBreak;

                                            return MeasureResult.BreakBefore;
                                        }

                                        _state = MeasureState.Create;
                                    }
                                    break;
                                    case MeasureState.Create :
                                    {
                                        // A new ItemComposition is placed below what the parent
                                        // already holds, spans the parent's scene width and gets
                                        // all the free height, which is shrunk after layout. For
                                        // example, ActiveHeight 120 and residual 500 put it 120
                                        // below the scene top with height 500.
                                        item = new Projection.List.ItemComposition ( this );

                                        item.Parent = composition;
                                        item.Left = composition.Scene.Left;
                                        item.Top = composition.Scene.Top + composition.ActiveHeight;
                                        item.Width = composition.Scene.Width;
                                        item.Height = composition.ResidualHeight;

                                        item.ResetScene ();

                                        // Normal mode lays the children out with break checks.
                                        // Flush and MasterFlush both force in every remaining
                                        // child.
                                        switch ( mode )
                                        {
                                            case MeasureMode.Normal :
                                            {
                                                _state = MeasureState.Layout;
                                            }
                                            break;
                                            case MeasureMode.Flush :
                                            case MeasureMode.MasterFlush :
                                            {
                                                _state = MeasureState.Flush;
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                    case MeasureState.Layout :
                                    {
                                        bool stop = false;

                                        // Layout resumes at _marker. Unlike List, there is no gap
                                        // between children; m simply advances over each placed
                                        // child.
                                        int m = _marker;
                                        int ct = _content.Count;

                                        if ( _keepSolid )
                                        {
                                            // Solid block.
                                            while ( ( false == stop ) &&
                                                    ( m < ct ) )
                                            {
                                                // Solid item: children are measured in order, and a
                                                // break in any of them is handled for the item as a
                                                // whole.
                                                var current = _content[m];

                                                var result = current.Measure ( item,
                                                                               graphics,
                                                                               MeasureMode.Normal );

                                                if ( ( result == MeasureResult.BreakBefore ) ||
                                                     ( result == MeasureResult.ContentBreak ) )
                                                {
                                                    // When the item is not yet re-measuring after a
                                                    // break, children _marker through m are reset and
                                                    // the item returns BreakBefore, leaving the list to
                                                    // move it, or a keep-with-next run that ends with
                                                    // it, onward. The ItemComposition is dropped without
                                                    // being added.
                                                    if ( false == _freshBreak )
                                                    {
                                                        for ( var i = _marker; i <= m; i++ )
                                                        {
                                                            current = _content[i];

                                                            current.Reset ();
                                                        }

                                                        _state = MeasureState.FreshBreak;

                                                        return MeasureResult.BreakBefore;
                                                    }
                                                    else
                                                    {
                                                        // On a fresh page, a refusal by the very first
                                                        // pending child is forced in with Flush, as in a
                                                        // non-solid item. Any other break splits the item
                                                        // here.
                                                        if ( ( _marker == m ) && ( result == MeasureResult.BreakBefore ) )
                                                        {
                                                            current.Measure ( item,
                                                                              graphics,
                                                                              MeasureMode.Flush );

                                                            // The forced child counts as placed. If children
                                                            // remain, the pass stops so they continue in the
                                                            // next composition.
                                                            ++m;

                                                            if ( m < ct )
                                                            {
                                                                stop = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Any other break on the fresh area stops with m on
                                                            // the child that broke, so that child resumes from
                                                            // its own saved position.
                                                            stop = true;
                                                        }
                                                    }
                                                }
                                                else if ( ( result == MeasureResult.Ok ) ||
                                                          ( result == MeasureResult.PageBreak ) )
                                                {
                                                    // Ok and PageBreak both advance a solid item without
                                                    // stopping, so a page break child does not end a
                                                    // solid item's pass.
                                                    ++m;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Non-solid block.
                                            bool freshBreak = _freshBreak;

                                            // Non-solid item: there are no keep-with-next runs at
                                            // this level. The local freshBreak copy is cleared
                                            // once a child fits, so only a refusal before that
                                            // point is forced in.
                                            while ( ( false == stop ) &&
                                                    ( m < ct ) )
                                            {
                                                var current = _content[m];

                                                var result = current.Measure ( item,
                                                                               graphics,
                                                                               MeasureMode.Normal );

                                                if ( result != MeasureResult.Ok )
                                                {
                                                    if ( ( freshBreak ) && ( result == MeasureResult.BreakBefore ) )
                                                    {
                                                        // Stubborn break.
                                                        current.Measure ( item,
                                                                          graphics,
                                                                          MeasureMode.Flush );

                                                        // The forced child counts as placed. If more
                                                        // children remain, the pass stops so they continue
                                                        // in the next composition.
                                                        ++m;

                                                        if ( m < ct )
                                                        {
                                                            stop = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The first pending child cannot start, so the whole
                                                        // item returns BreakBefore and the list decides what
                                                        // to do, for example rolling back a keep-with-next
                                                        // run.
                                                        if ( ( _marker == m ) && ( result == MeasureResult.BreakBefore ) )
                                                        {
                                                            _state = MeasureState.FreshBreak;

                                                            return MeasureResult.BreakBefore;
                                                        }

                                                        // A PageBreak result consumes that child: m moves
                                                        // past it so the next call resumes after it, and the
                                                        // pass stops. For example, with children text, break
                                                        // and text and _marker 0, if the first text fits and
                                                        // the second child returns PageBreak, _marker
                                                        // becomes 2 and the item returns ContentBreak.
                                                        if ( result == MeasureResult.PageBreak )
                                                        {
                                                            ++m;
                                                        }

                                                        // ContentBreak leaves m on the child that broke, so
                                                        // it continues from its own saved position next
                                                        // time.
                                                        stop = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // Next content.
                                                    ++m;

                                                    // After one child fits, a later refusal in this pass
                                                    // ends the pass instead of being forced in.
                                                    freshBreak = false;
                                                }
                                            }
                                        }

                                        // An ItemComposition with nothing in it is not added. The
                                        // bullet is not used up and the parent's height stays
                                        // unchanged.
                                        bool empty = ( item.Content.Count == 0 );

                                        if ( false == empty )
                                        {
                                            composition.Content.Add ( item );

                                            // Show the bullet.
                                            if ( ( _showBullet ) && ( false == item.Empty ) )
                                            {
                                                // The bullet goes on the first fragment that
                                                // item.Empty reports as non-empty. _showBullet is
                                                // then cleared, so continuation fragments on later
                                                // areas show none. Reset restores the flag, so an
                                                // item re-measured after a rollback gets its bullet
                                                // again.
                                                item.ShowBullet = true;

                                                _showBullet = false;
                                            }

                                            // Shrink.
                                            if ( item.ResidualHeight > 0.0f )
                                            {
                                                // The fragment was given all the free height in
                                                // Create and is cut down to what it used. For
                                                // example, 500 offered with 320 reported residual
                                                // leaves 180.
                                                item.Height -= item.ResidualHeight;
                                            }

                                            // Only the fragment's height is added to the parent.
                                            // The gap between items is added by List, and no
                                            // margins are counted here.
                                            composition.ActiveHeight += item.Height;
                                        }

                                        // Saving m lets the next call start from the first child
                                        // not yet placed.
                                        _marker = m;

                                        if ( true == stop )
                                        {
                                            // Children remain, so the item returns ContentBreak.
                                            // Its next call resumes at FreshBreak and builds a new
                                            // ItemComposition for the rest.
                                            _state = MeasureState.FreshBreak;

                                            return MeasureResult.ContentBreak;
                                        }

                                        _state = MeasureState.End;
                                    }
                                    break;
                                    case MeasureState.Flush :
                                    {
                                        // Solid element.
                                        int m = _marker;
                                        int ct = _content.Count;

                                        // Flush measures every remaining child with MasterFlush
                                        // and does not look at the results, so the item always
                                        // completes in this call.
                                        while ( m < ct )
                                        {
                                            var current = _content[m];

                                            current.Measure ( item,
                                                             graphics, MeasureMode.MasterFlush );

                                            ++m;
                                        }

                                        // The fragment is added even when empty, unlike in Layout.
                                        // The bullet rule and the shrink step are the same.
                                        composition.Content.Add ( item );

                                        // Show the bullet.
                                        if ( ( _showBullet ) && ( false == item.Empty ) )
                                        {
                                            item.ShowBullet = true;

                                            _showBullet = false;
                                        }

                                        // Shrink.
                                        if ( item.ResidualHeight > 0.0f )
                                        {
                                            item.Height -= item.ResidualHeight;
                                        }

                                        composition.ActiveHeight += item.Height;

                                        _marker = m;

                                        _state = MeasureState.End;
                                    }
                                    break;
                                    case MeasureState.End :
                                    {
                                        return MeasureResult.Ok;
                                    }
                                }
                            }
                        }

                        #endregion // Measure


                        #region Process

                        public override void Process ( Visitor visitor )
                        {
                            // Visits the item, then each child in order, then calls Exit for the
                            // item, so children are nested between Process and Exit.
                            visitor.Process ( this );

                            foreach ( var element in _content )
                            {
                                element.Process ( visitor );
                            }

                            visitor.Exit ( this );
                        }

                        #endregion // Process


                        #region Reset

                        /// <summary>
                        /// Resets the measurement state.
                        /// </summary>
                        public override void Reset ()
                        {
                            // Children are reset first. Then the bullet is made pending again and
                            // _marker returns to 0, so the next Measure starts the item over.
                            // List.Measure calls this when it sends a solid block or a
                            // keep-with-next run onward.
                            foreach ( var element in _content )
                            {
                                element.Reset ();
                            }

                            _showBullet = true;

                            _marker = 0;

                            base.Reset ();
                        }

                        #endregion // Reset


                        #region Type

                        /// <summary>
                        /// Gets the type.
                        /// </summary>
                        public override ElementType Type
                        {
                            get
                            {
                                return ElementType.ListItem;
                            }
                        }

                        #endregion // Type

                    }


                    /// <summary>
                    /// Represents a collection of list items.
                    /// </summary>
                    internal class ItemCollection
                        : System.Collections.Generic.List<ListItem>
                    {

                        #region Constructor

                        /// <summary>
                        /// Adds no members. Indexing, Count, Add and enumeration come from
                        /// System.Collections.Generic.List&lt;ListItem&gt;, which List uses
                        /// directly.
                        /// </summary>
                        public ItemCollection ()
                        {

                        }

                        #endregion // Constructor

                    }
                }
            }
        }
    }
}
