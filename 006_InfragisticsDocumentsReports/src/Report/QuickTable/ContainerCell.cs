using System;
using System.Collections.Generic;
using System.Collections;

using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;

using document = Infragistics.Documents.Reports.Report;
using graphics = Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	/// <summary>
	/// <c>IContainerCell</c> implementation.
	/// </summary>
	/// <remarks>
	/// Implemented as composition.
	/// </remarks>
	internal class ContainerCell: QuickTableCell, IContainerCell
	{
        #region Member variables

        /// <summary>
        /// Elements in the order they were added; Measure lays them out in this order and Process
        /// visits them in this order.
        /// </summary>
        private ElementCollection _content;

        #endregion // Member variables

        #region Construction

        /// <summary>
		/// Create a new instance from specified parameters.
		/// </summary>
		/// <param name="report">Report represented by a given generator.</param>
        public ContainerCell(Report report)
            : base( report )
        {
            // Starts empty, so a cell with no content still measures to an empty composition that
            // is marked Empty.
            _content = new ElementCollection();
        }

        #endregion // Construction

        #region IContainerCell members

        /// <summary>
        /// Gets a parent IQuickTableRow.
        /// </summary>
        public IQuickTableRow Parent
        {
            get { return this.parent; }
        }

        /// <summary>
        /// Add#Band method adds a new <b>Band</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IBand</b> element.</returns>
        public document::Band.IBand AddBand()
        {
            document::Band.Band element = new document::Band.Band( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            return element;
        }
        /// <summary>
		/// Add#Canvas method adds a new <b>Canvas</b> element to the cell.
		/// </summary>
		/// <returns>New <b>ICanvas</b> element.</returns>
        public ICanvas AddCanvas()
        {
            Canvas element = new Canvas( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            return element;
        }
        /// <summary>
		/// Add#Chain method adds a new <b>Chain</b> element to the cell.
		/// </summary>
		/// <returns>New <b>IChain</b> element.</returns>
        public IChain AddChain()
        {
            Chain element = new Chain( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            return element;
        }
        /// <summary>
        /// Add#Condition method adds a new <b>Condidion</b> element to the cell.
        /// </summary>
        /// <param name="container">Container, according to which condition is checked.</param>
        /// <param name="fit">Fit flag passed to the new condition.</param>
        /// <returns>New <b>ICondtion</b> element.</returns>
        public ICondition AddCondition( IContainer container, bool fit )
        {
            if ( container == null )
            {
                throw new ArgumentNullException( "container" );
            }
            
            // A cast rather than an "as", so an IContainer implementation that is not a Container
            // throws InvalidCastException here.
            Container concreteContainer = (Container)container;
            
            Condition element = new Condition( this._report , concreteContainer,
                                               fit );
            // The condition is registered with the container it checks and also added to this
            // cell's content. Unlike most Add methods, it never has InitializeParent called.
            concreteContainer.Conditions.Add( element );

            _content.Add( element );
            
            return element;
        }

        /// <summary>
        /// Add#Container method adds a new uncovered <b>Container</b> element to the cell.
        /// </summary>
        /// <param name="name">Name of a new container.</param>
        /// <returns>New <b>IContainer</b> element.</returns>
        public IContainer AddContainer( string name )
        {
            if ( name == null )
            {
                throw new ArgumentNullException( "name" );
            }
            
            Container element = new Container( this._report , name );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#Dummy method adds a new <b>Dummy</b> element to the cell.
        /// </summary>
        public void AddDummy()
        {
            // Dummy, Gap, Metafile, PageBreak, Rule and Stretcher are added without
            // InitializeParent, so they get no link back to this cell.
            _content.Add( new Dummy( this._report ) );
        }

        /// <summary>
        /// Add#Flow method adds a new <b>Flow</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IFlow</b> element.</returns>
        public document::Flow.IFlow AddFlow()
        {
            document::Flow.Flow element = new document::Flow.Flow( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#Gap method adds a new <b>Gap</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IGap</b> element.</returns>
        public IGap AddGap()
        {
            Gap element = new Gap( this._report );
            _content.Add( element );
            
            return element;
        }

        /// <summary>
        /// Add#Grid method adds a new <b>Grid</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IGrid</b> element.</returns>
        public document::Grid.IGrid AddGrid()
        {
            document::Grid.Grid element = new document::Grid.Grid( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#Group method adds a new <b>Group</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IGroup</b> element.</returns>
        public IGroup AddGroup()
        {
            Group element = new Group( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#Image method adds a new <b>Image</b> element to the cell.
        /// </summary>
        /// <param name="image">Image source.</param>
        /// <returns>New <b>IImage</b> element.</returns>
        public IImage AddImage( graphics::Image image )
        {
            if ( image == null )
            {
                throw new ArgumentNullException( "image" );
            }
            
            Image element = new Image( this._report , image );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#Index method adds a new <b>Index</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IIndex</b> element.</returns>
        public document::Index.IIndex AddIndex()
        {
            document::Index.Index element = new document::Index.Index( this._report );
            // The report holds only one index. A later call still returns a new Index, but it is
            // never added to the cell or the report, so whatever the caller puts in it is not laid
            // out.
            if ( this._report.Index == null )
            {
                _content.Add( element );
                this._report.Index = element;
            }
            
            return element;
        }

        /// <summary>
        /// Add#List method adds a new <b>List</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IList</b> element.</returns>
        public document::List.IList AddList()
        {
            document::List.List element = new document::List.List( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#Metafile method adds a new <b>Metafile</b> element to the cell.
        /// </summary>
        /// <param name="metafile">Metafile source.</param>
        /// <returns>New <b>IMetafile</b> element.</returns>
        public IMetafile AddMetafile( graphics::Metafile metafile )
        {
            if ( metafile == null )
            {
                throw new ArgumentNullException( "metafile" );
            }
            
            Metafile element = new Metafile( this._report , metafile );
            _content.Add( element );
            
            return element;
        }

        /// <summary>
        /// Add#PageBreak method adds a new <b>PageBreak</b> element to the cell.
        /// </summary>
        public void AddPageBreak()
        {
            _content.Add( new PageBreak( this._report ) );
        }

        /// <summary>
        /// Add#QuickList method adds a new <b>QuickList</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IQuickList</b> element.</returns>
        public document::QuickList.IQuickList AddQuickList()
        {
            document::QuickList.QuickList element = new document::QuickList.QuickList( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#QuickImage method adds a new <b>QuickImage</b> element to the cell.
        /// </summary>
        /// <param name="image">Image source.</param>
        /// <returns>New <b>IQuickImage</b> element.</returns>
        public IQuickImage AddQuickImage( graphics::Image image )
        {
            if ( image == null )
            {
                throw new ArgumentNullException( "image" );
            }
            
            QuickImage element = new QuickImage( this._report , image );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#QuickTable method adds a new <b>QuickTable</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IQuickTable</b> element.</returns>
        public IQuickTable AddQuickTable()
        {
            QuickTable element = new QuickTable( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#QuickText method adds a new <b>QuickText</b> element to the cell.
        /// </summary>
        /// <param name="text">Text of the element.</param>
        /// <returns>New <b>IQuickText</b> element.</returns>
        public document::QuickText.IQuickText AddQuickText( string text )
        {
            if ( text == null )
            {
                throw new ArgumentNullException( "text" );
            }

            document::QuickText.QuickText element = new document::QuickText.QuickText( this._report , text );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#Rotator method adds a new <b>Rotator</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IRotator</b> element.</returns>
        public IRotator AddRotator()
        {
            Rotator element = new Rotator( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#Rule method adds a new <b>Rule</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IRule</b> element.</returns>
        public IRule AddRule()
        {
            Rule element = new Rule( this._report );
            _content.Add( element );
            
            return element;
        }

        /// <summary>
        /// Add#Site method adds a new <b>Site</b> element to the cell.
        /// </summary>
        /// <returns>New <b>ISite</b> element.</returns>
        public ISite AddSite()
        {
            Site element = new Site( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#Stretcher method adds a new <b>Stretcher</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IStretcher</b> element.</returns>
        public IStretcher AddStretcher()
        {
            Stretcher element = new Stretcher( this._report );
            _content.Add( element );
            
            return element;
        }

        /// <summary>
        /// Add#Table method adds a new <b>Table</b> element to the cell.
        /// </summary>
        /// <returns>New <b>ITable</b> element.</returns>
        public document::Table.ITable AddTable()
        {
            document::Table.Table element = new document::Table.Table( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#Text method adds a new <b>Text</b> element to the cell.
        /// </summary>
        /// <returns>New <b>IText</b> element.</returns>
        public document::Text.IText AddText()
        {
            document::Text.Text element = new document::Text.Text( this._report );
            _content.Add( element );
            element.InitializeParent( this );
            
            return element;
        }

        /// <summary>
        /// Add#TOC method adds a new <b>TOC</b> element to the cell.
        /// </summary>
        /// <returns>New <b>ITOC</b> element.</returns>
        public document::TOC.ITOC AddTOC()
        {
            document::TOC.TOC element = new document::TOC.TOC( this._report );
            // Same single-instance rule as AddIndex: only the first TOC in the report is added and
            // registered, and a later one is returned detached.
            if ( this._report.TOC == null )
            {
                _content.Add( element );
                this._report.TOC = element;
            }
            
            return element;
        }

        /// <summary>
        /// Add#Tree method adds a new <b>Tree</b> element to the cell.
        /// </summary>
        /// <returns>New <b>ITree</b> element.</returns>
        public document::Tree.ITree AddTree()
        {
            document::Tree.Tree element = new document::Tree.Tree( this._report );
            _content.Add( element );
            element.InitializeParent( this );

            return element;
        }

        /// <summary>
        /// Initialize Parent method initializes the link to the parent of current instance.
        /// </summary>
        /// <param name="parent">Parent.</param>
        /// <seealso cref="Parent"/>
        public void InitializeParent( IQuickTableRow parent )
        {
            if ( parent == null )
            {
                throw new ArgumentNullException( "parent" );
            }

            this.parent = parent;
        }

        #endregion // IContainerCell members

        #region QuickTableCell members

        /// <summary>Horizontal and vertical alignment of the cell's content.</summary>
        /// <param name="area"><c>Area</c> containing the cell projection.</param>
        public override void Align( document::Projection.Area area )
        {
            // Only a Composition, which is what Measure produces, is aligned. Any other area type
            // is left where it is.
            if ( area is document::Projection.Composition )
            {
                document::Projection.Composition composition = (document::Projection.Composition)area;
                // Both calls receive the whole resolved alignment together with the layout's
                // vertical flag, so the orientation setting affects horizontal alignment as well
                // as vertical.
                document::Projection.Composition.AlignHorizontal( composition , this.AlignmentResolved , Layout.Vertical );
                document::Projection.Composition.AlignVertical( composition , this.AlignmentResolved , Layout.Vertical );
            }
        }

        /// <summary><c>ContainerCell</c> measuring method.</summary>
        /// <param name="composition">Projection container where the content should be represented.</param>
        /// <param name="graphics"><c>IGraphics</c> implementing <c>Graphics</c> object.</param>
        /// <param name="mode">Measuring mode.</param>
        /// <returns>Result of the measuring.</returns>
        public override MeasureResult Measure( document::Projection.Composition composition , graphics::IGraphics graphics , MeasureMode mode )
        {
            // Stays null until the Create state runs. Layout and Flush are only reached through
            // Create within the same call, so they always have a composition to fill.
            document::Projection.Composition result = null;
            
            // A state machine that resumes from _state. A BreakBefore or ContentBreak return
            // leaves _state at FreshBreak, so the next call continues on the new page rather than
            // starting over.
            while ( true )
            {
                switch ( _state )
                {
                    case MeasureState.Start :
                    {
                        // A first attempt on this page. Only FreshBreak sets the flag, and the
                        // flag allows content that does not fit to be forced onto the page.
                        _freshBreak = false;
                        
                        switch ( mode )
                        {
                            case MeasureMode.Normal :
                            {
                                // Only Normal mode checks for room. Flush and MasterFlush must
                                // place the content whatever space is left.
                                _state = MeasureState.CheckOffset;
                                break;
                            }
                            case MeasureMode.Flush :
                            case MeasureMode.MasterFlush :
                            {
                                _state = MeasureState.Create;
                                break;
                            }
                        }
                        break;
                    }
                    case MeasureState.FreshBreak :
                    {
                        // A break has just happened, so the cell is at the top of a fresh area.
                        // Deferring again could loop forever, which is why content is forced in
                        // the Layout state.
                        _freshBreak = true;
                        
                        switch ( mode )
                        {
                            case MeasureMode.Normal :
                            {
                                _state = MeasureState.CheckOffset;
                                break;
                            }
                            case MeasureMode.Flush :
                            case MeasureMode.MasterFlush :
                            {
                                _state = MeasureState.Create;
                                break;
                            }
                        }
                        break;
                    }
                    case MeasureState.CheckOffset :
                    {
                        // Only margins are checked, not content height. For example, with a top
                        // margin of 4 and a bottom margin of 4, a scene shorter than 8 points
                        // defers the whole cell to the next page.
                        float offset = this.MarginsResolved.Top + this.MarginsResolved.Bottom;
                        if ( composition.Scene.Height < offset )
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        
                        _state = MeasureState.Create;
                        break;
                    }
                    case MeasureState.Create :
                    {
                        result = new document::Projection.Composition();
                        result.Parent = composition;
                        result.Left = composition.Scene.Left + this.MarginsResolved.Left;
                        result.Top = composition.Scene.Top + this.MarginsResolved.Top;
                        // The content width is the column width minus the horizontal margins. For
                        // example, an ActiveWidth of 100 with 5-point margins on each side gives
                        // 90. This is not clamped, so a narrow column can give a negative width.
                        result.Width = this._activeWidth - this.MarginsResolved.Left - this.MarginsResolved.Right;
                        // Starts with all the remaining scene height. The Layout state later trims
                        // off the unused part as ResidualHeight.
                        result.Height = composition.Scene.Height - this.MarginsResolved.Top - this.MarginsResolved.Bottom;
                        result.Borders = this.BordersResolved;
                        result.Margins = this.MarginsResolved;
                        result.Paddings = this._paddings;
                        result.Background = this._background;
                        result.ResetScene();

                        switch ( mode )
                        {
                            case MeasureMode.Normal :
                            {
                                _state = MeasureState.Layout;
                                break;
                            }
                            default :
                            {
                                _state = MeasureState.Flush;
                                break;
                            }
                        }
                        break;
                    }
                    case MeasureState.Layout :
                    {
                        bool mark = false;
                        // Resumes at the first element that was not placed on an earlier page.
                        int i = _marker;
                        int count = _content.Count;
                        
                        // A local copy, so the forced-fit rule applies only until the first
                        // element succeeds. After that a BreakBefore is an ordinary break.
                        bool freshBreak = _freshBreak;
                        
                        while ( !mark && i < count )
                        {
                            Element element = _content[i];
                            
                            MeasureResult measureResult = element.Measure( result , graphics , MeasureMode.Normal );
                            switch ( measureResult )
                            {
                                case MeasureResult.Ok :
                                {
                                    ++i;
                                    freshBreak = false;
                                    break;
                                }
                                case MeasureResult.BreakBefore :
                                {
                                    // The element does not fit even at the top of a fresh area, so
                                    // it is flushed onto this page to avoid an endless break loop.
                                    // A break is then marked only if elements remain after it.
                                    if ( freshBreak )
                                    {
                                        element.Measure( result, graphics, MeasureMode.Flush );
                                        i++;
                                        if ( i < count )
                                        {
                                            mark = true;
                                        }
                                    }
                                    else
                                    {
                                        // The very first element of this pass does not fit, so the
                                        // whole cell breaks before any content. Nothing is added
                                        // to the composition and _marker stays the same.
                                        if ( _marker == i )
                                        {
                                            _state = MeasureState.FreshBreak;
                                            return MeasureResult.BreakBefore;
                                        }
                                        mark = true;
                                    }
                                    
                                    break;
                                }
                                default :
                                {
                                    // A page break element counts as consumed, so the next page
                                    // resumes after it. Any other break, such as a ContentBreak,
                                    // resumes at the same element so that element can continue its
                                    // own content.
                                    if ( measureResult == MeasureResult.PageBreak )
                                    {
                                        ++i;
                                    }
                                    mark = true;

                                    break;
                                }
                            }
                        }

                        // The composition is added even when it is partly filled, so whatever was
                        // placed before a break still appears on this page.
                        composition.Content.Add( result );
                        if ( result.ResidualHeight > 0.0f )
                        {
                            // Shrinks the area to the height actually used, so the row's height
                            // reflects the content and not all the space that was offered.
                            result.Height -= result.ResidualHeight;
                        }
                        if ( result.Content.Count == 0 )
                        {
                            result.Empty = true;
                        }

                        // Saved before returning, so the next call resumes from this point. Reset
                        // sets it back to 0.
                        _marker = i;
                        
                        if ( mark )
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.ContentBreak;
                        }
                        
                        _state = MeasureState.End;
                        break;
                    }
                    case MeasureState.Flush :
                    {
                        int i = _marker;
                        int count = _content.Count;
                        
                        while ( i < count )
                        {
                            Element element = _content[i];
                            
                            // MasterFlush makes every remaining element place all of its content
                            // here, with no page breaks, regardless of how much space is left.
                            element.Measure( result, graphics, MeasureMode.MasterFlush );
                            
                            ++i;
                        }
                        
                        composition.Content.Add( result );
                        if ( result.ResidualHeight > 0.0f )
                        {
                            result.Height -= result.ResidualHeight;
                        }
                        if ( result.Content.Count == 0 )
                        {
                            result.Empty = true;
                        }
                        
                        _marker = i;
                        _state = MeasureState.End;
                        break;
                    }
                    case MeasureState.End :
                    {
                        return MeasureResult.Ok;
                    }
                }
            }
        }

        /// <summary>Visitor support.</summary>
        public override void Process( Visitor visitor )
        {
            visitor.Process( this );

            // Children are visited between Process and Exit, so a visitor sees them nested inside
            // the cell.
            foreach ( Element element in _content )
            {
                element.Process( visitor );
            }

            visitor.Exit( this );
        }

        /// <summary>Reset method resets earlier processed state.</summary>
        public override void Reset()
        {
            // The children are reset before _marker and the base state, so a new layout pass
            // starts from the first element with clean child state.
            foreach ( Element element in _content )
            {
                element.Reset();
            }

            _marker = 0;

            base.Reset();
        }

        /// <summary>Returns element type.</summary>
        public override ElementType Type
        {
            get
            {
                return ElementType.QuickTableContainerCell;
            }
        }

        #endregion // document.QuickTable.QuickTableCell members

        #region Member variables

        private int _marker;
        private IQuickTableRow parent;

        #endregion // Member variables
    }
}
