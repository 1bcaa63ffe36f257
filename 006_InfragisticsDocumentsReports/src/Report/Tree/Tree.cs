using System;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Tree
{
	/// <summary>
	/// Represents a collection of patterns.
	/// </summary>
	internal class TreePatternCollection : System.Collections.Generic.List<TreePattern>
	{
	}

	/// <summary>
	/// Represents a node that embraces other elements.
	/// Structure of nodes organized in a tree undernearth.
	/// </summary>
	internal class Caption : Group, ICaption
	{
		#region Private

		Node _node;

		#endregion

		#region Public

		/// <summary>
		/// Creates Caption with specified parent report and node.
		/// </summary>
		/// <param name="report">Parent report.</param>
		/// <param name="node">Node in a tree.</param>
		public Caption( Report report, Node node )
			: base( report )
		{
			_node = node;
		}

		#endregion

		#region Internal

		/// <summary>
		/// Gets node in a tree.
		/// </summary>
		public Node Node
		{
			get
			{
				return _node;
			}
		}

		#endregion

		#region Element.Process

		/// <summary>
		/// Proccesses tree composition.
		/// </summary>
		/// <param name="visitor">Visitor processing node.</param>
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );

			foreach ( Element child in _content )
			{
				child.Process( visitor );
			}

			visitor.Exit( this );
		}

		/// <summary>
		/// Gets element type.
		/// </summary>
		public override ElementType Type
		{
			get
			{
				return ElementType.TreeCaption;
			}
		}

		#endregion

	}
	/// <summary>
	/// Represents lines that will be drawn in addition to borders.
	/// </summary>
	public class Lines
	{
		#region Private

		Infragistics.Documents.Reports.Graphics.Pen _pen;

		#endregion

		#region Public

		/// <summary>
		/// Creates lines with default parameters.
		/// </summary>
		public Lines()
		{

		}

		/// <summary>
		/// Creates lines.
		/// </summary>
		/// <param name="pen">Pen to draw lines.</param>
		public Lines( Infragistics.Documents.Reports.Graphics.Pen pen )
		{
			_pen = pen;
		}

		#endregion

		/// <summary>
		/// Gets or sets the pen that used to draw line.
		/// </summary>
		public Infragistics.Documents.Reports.Graphics.Pen Pen
		{
			get
			{
				return _pen;
			}
			set
			{
				_pen = value;
			}
		}
	}

	/// <summary>
	/// Represents a node in a tree-structure. 
	/// </summary>
	internal class Node : Element, INode
	{
		#region Private

		Tree _tree;
		Caption _caption;
		float _indent;
		float _interval;
		Lines _lines;
		bool _keepSolid;
		NodeCollection _nodes;
		ElementCollection _content;
		int _marker;
		#endregion

		#region Public

		/// <summary>
		/// Creates node within specified report and tree.
		/// </summary>
		/// <param name="report">Parent report.</param>
		/// <param name="tree">Parent tree.</param>
		public Node( Report report, Tree tree )
			: base( report )
		{
			_tree = tree;
			_caption = new Caption( _report, this );
			// Defaults of 10 for indent and 5 for interval match the TreeNodePattern defaults, so
			// an unpatterned node looks like a default-patterned one.
			_indent = 10;
			_interval = 5;
			_lines = new Lines();
			_nodes = new NodeCollection();
		}

		#endregion

		#region Internal

		/// <summary>
		/// Gets a caption of node. Caption is a container within node (just like table cell, section or a block).
		/// </summary>
		public ICaption Caption
		{
			get
			{
				return _caption;
			}
		}

		/// <summary>
		/// Gets or sets indentation for inner levels of nodes.
		/// </summary>
		public float Indent
		{
			get
			{
				return _indent;
			}
			set
			{
				_indent = value;
			}
		}

		/// <summary>
		/// Gets or sets interval between inner levels of nodes.
		/// </summary>
		public float Interval
		{
			get
			{
				return _interval;
			}
			set
			{
				_interval = value;
			}
		}

		/// <summary>
		/// Defines if node cannot be broken between pages or within a page.
		/// </summary>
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

		/// <summary>
		/// Gets or sets lines drawn in addition to node borders.
		/// Default value: does not draw lines.
		/// </summary>
		public Lines Lines
		{
			get
			{
				return _lines;
			}
			set
			{
				// Null is rejected because measuring passes _lines to Update and patterns copy it,
				// so a node always has a Lines object.
				if ( value == null )
				{
					throw new ArgumentNullException();
				}
				_lines = value;
			}
		}

		/// <summary>
		/// Gets a collection of inner nodes.
		/// </summary>
		public NodeCollection Nodes
		{
			get
			{
				return _nodes;
			}
		}

		object parent;
		/// <summary>
		/// Gets a parent element - a node or a tree.
		/// </summary>
		public object Parent
		{
			get
			{
				return parent;
			}
		}

		/// <summary>
		/// Gets a parent tree of node.
		/// </summary>
		public Tree Tree
		{
			get
			{
				return _tree;
			}
		}

		/// <summary>
		/// Adds new inner node in node.
		/// </summary>
		/// <returns>Added node.</returns>
		public INode AddNode()
		{
			// A new child takes the tree pattern's node settings before it is added, so pattern
			// styling reaches nodes added after ApplyPattern as well.
			Node node = new Node( _report, _tree );
			if ( _tree.Pattern != null )
			{
				_tree.Pattern.Node.Apply( node );
			}
			_nodes.Add( node );
			node.InitializeParent( this );
			return node;
		}

		/// <summary>
		/// Sets parent element.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		public void InitializeParent( object parent )
		{
			if ( parent == null )
			{
				throw new ArgumentNullException( "parent" );
			}

			this.parent = parent;
		}

		#endregion

		#region Element.GetBounds

		/// <summary>
		/// Measures how element is going to place in parent in horizontal direction.
		/// </summary>
		/// <param name="composition">Parent composition.</param>
		/// <param name="graphics">Graphics geometry.</param>
		/// <returns>Bounds.</returns>
		public override Bounds GetBounds( Projection.Composition composition, IGraphics graphics )
		{
			float min = 0;
			float max = 0;
			// space stays zero, so a node adds no extra width beyond its caption and the indent of
			// its children.
			float space = 0;
			Bounds bounds;
			bounds = _caption.GetBounds( composition, graphics );
			min = bounds.Min;
			max = bounds.Max;
			foreach ( Node node in _nodes )
			{
				bounds = node.GetBounds( composition, graphics );
				// Each child's bounds are shifted by this node's indent and nesting accumulates;
				// for example a grandchild 50 wide under indents of 10 and 10 needs 70.
				bounds.Min += _indent;
				bounds.Max += _indent;
				if ( min < bounds.Min )
				{
					min = bounds.Min;
				}
				if ( max < bounds.Max )
				{
					max = bounds.Max;
				}
			}

			return new Bounds( min + space, max + space );
		}

		#endregion

		#region Element.Measure

		/// <summary>
		/// Measures source elements and builds composition tree with measured elements and absolute geometry.
		/// </summary>
		/// <param name="composition">Parent composition.</param>
		/// <param name="graphics">Graphics geometry.</param>
		/// <param name="mode">Measuring mode.</param>
		/// <returns>Result of composition.</returns>
		public override MeasureResult Measure( Projection.Composition composition, IGraphics graphics, MeasureMode mode )
		{
			Projection.Tree.NodeComposition body = null;
			while ( true )
			{
				MeasureState state = _state;
				switch ( state )
				{
					case MeasureState.Start:

						_freshBreak = false;

						if ( mode == MeasureMode.Normal )
						{
							_state = MeasureState.CheckOffset;
							continue;
						}

						if ( mode == MeasureMode.Flush || mode == MeasureMode.MasterFlush )
						{
							_state = MeasureState.Create;
							continue;
						}

						break;

					case MeasureState.FreshBreak:

						_freshBreak = true;

						if ( mode == MeasureMode.Normal )
						{
							_state = MeasureState.CheckOffset;
							continue;
						}

						if ( mode == MeasureMode.Flush || mode == MeasureMode.MasterFlush )
						{
							_state = MeasureState.Create;
							continue;
						}

						break;

					case MeasureState.CheckOffset:

						if ( composition.ResidualHeight < 0 )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						_state = MeasureState.Create;
						continue;

					case MeasureState.Create:

						body = new Projection.Tree.NodeComposition( this );
						body.Parent = composition;
						body.Left = composition.Scene.Left;
						body.Top = composition.Scene.Top + composition.ActiveHeight;
						body.Width = composition.Scene.Width;
						body.Height = composition.ResidualHeight;
						body.ResetScene();

						// The content list is built lazily, caption first then children, and
						// cleared by Reset, so nodes added before measuring are included but the
						// order is fixed for one cycle.
						if ( _content == null )
						{
							_content = new ElementCollection();
							_content.Add( _caption );
							foreach ( Node node in _nodes )
							{
								_content.Add( node );
							}
						}

						// Resuming after a break with the caption already placed: the connector
						// starts at the new page's top, the scene is indented for the children,
						// and the line back toward the caption is not drawn.
						if ( _marker > 0 )
						{
							float left = body.Scene.Left + _caption.MarginsResolved.Left;
							float top = body.Scene.Top + body.ActiveHeight;
							body.PointB = new Graphics.Point( left, top );

							// The vertical connector runs half an indent in from the caption's
							// left margin; with indent 10 it sits 5 to the right of point B.
							left += _indent / 2;
							body.PointA = new Graphics.Point( left, top );

							body.SaveScene();

							body.Scene.Left += _indent + _caption.MarginsResolved.Left;
							body.Scene.Width -= _indent + _caption.MarginsResolved.Left;

							body.DrawLineB = false;
						}

						if ( mode == MeasureMode.Normal )
						{
							_state = MeasureState.Layout;
						}
						else
						{
							_state = MeasureState.Flush;
						}

						continue;

					case MeasureState.Layout:

						{
							bool stop = false;
							int marker = _marker;
							int count = _content.Count;
							Element element;
							// With KeepSolid, any break in the node first resets every element
							// measured on this page and moves the whole node to the next page,
							// unless it is already at a page top.
							if ( _keepSolid )
							{
								while ( stop == false && marker < count )
								{
									element = _content[marker];
									MeasureResult result = element.Measure( body, graphics, MeasureMode.Normal );
									if ( result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak )
									{
										// Already at a fresh page top and still not fitting, the
										// node falls back to splitting after the elements that did
										// fit.
										if ( _freshBreak == false )
										{
											for ( int i = _marker; i <= marker; i++ )
											{
												element = _content[i];
												element.Reset();
											}
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}

										// At a fresh page top the first element that refuses to
										// fit is forced with Flush, as in a node that is not solid.
										if ( _marker == marker && result == MeasureResult.BreakBefore )
										{
											element.Measure( body, graphics, MeasureMode.Flush );

											marker++;

											if ( marker == 1 )
											{
												Update( body, _lines, _indent );
											}

											if ( marker < count )
											{
												body.ActiveHeight += _interval;
												stop = true;
											}
										}
										else
										{
											stop = true;
										}
									}
									else if ( result == MeasureResult.Ok )
									{
										marker++;

										// Once the caption, always element zero, has been placed,
										// Update records the connector anchor and indents the
										// scene so following children sit right of the line.
										if ( marker == 1 )
										{
											Update( body, _lines, _indent );
										}

										// The interval is only added between elements, never after
										// the last one.
										if ( marker < count )
										{
											body.ActiveHeight += _interval;
										}
									}
								}
							}
							else
							{
								bool freshBreak = _freshBreak;
								while ( stop == false && marker < count )
								{
									element = _content[marker];
									MeasureResult result = element.Measure( body, graphics, MeasureMode.Normal );
									if ( result != MeasureResult.Ok )
									{
										if ( freshBreak && result == MeasureResult.BreakBefore )
										{
											// At a fresh page top an element that refuses to fit
											// is forced with Flush so layout always advances.
											element.Measure( body, graphics, MeasureMode.Flush );

											marker++;

											if ( marker == 1 )
											{
												Update( body, _lines, _indent );
											}

											if ( marker < count )
											{
												body.ActiveHeight += _interval;
												stop = true;
											}
										}
										else
										{
											if ( _marker == marker && result == MeasureResult.BreakBefore )
											{
												_state = MeasureState.FreshBreak;
												return MeasureResult.BreakBefore;
											}
											stop = true;
										}
									}
									else
									{
										marker++;

										if ( marker == 1 )
										{
											Update( body, _lines, _indent );
										}

										if ( marker < count )
										{
											body.ActiveHeight += _interval;
										}

										freshBreak = false;
									}
								}
							}

							bool empty = body.Content.Count == 0;

							if ( empty == false )
							{

								// Marker zero means the caption itself did not fit, so only the
								// anchor is set and the connector lines are hidden on this page.
								if ( marker == 0 )
								{
									Update( body, _lines, _indent );
									body.DrawLineA = false;
									body.DrawLineC = false;
								}
								else if ( stop )
								{
									// When the break stops on the last child, the lower line is
									// hidden if the previous child's caption was already drawn on
									// this page.
									if ( marker == count - 1 )
									{
										Node node = _nodes[marker - 1];
										if ( ( ( Element )node.Caption ).Measured )
										{
											body.DrawLineC = false;
										}
									}
								}
								else
								{
									if ( marker == count )
									{
										body.DrawLineC = false;
									}
								}

								// A node without children never draws its connector lines.
								if (_nodes.Count == 0)
								{
                                    body.DrawLineA = false;
                                    body.DrawLineC = false;
								}
								
								// The scene indented for children is restored before the body is
								// attached, so the parent sees the full node width.
								body.RestoreScene();
								composition.Content.Add( body );

								if ( body.ResidualHeight > 0 )
								{
									body.Height -= body.ResidualHeight;
								}

								// Inside a panel the node is positioned by the panel, so it does
								// not advance the parent's running height.
								if ( _panel == null )
								{
									composition.ActiveHeight += body.Height;
								}
							}

							_marker = marker;

							if ( stop )
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.ContentBreak;
							}

							_state = MeasureState.End;
							continue;
						}

					case MeasureState.Flush:

						{
							int end = _marker;
							int _count = _content.Count;
							while ( end < _count )
							{
								Element element = _content[end];
								element.Measure( body, graphics, MeasureMode.MasterFlush );
								end++;
								if ( end == 1 )
								{
									Update( body, _lines, _indent );
								}
								if ( end < _count )
								{
									body.ActiveHeight += _interval;
								}
							}

							// Flush always finishes the node on this page, so the lower line past
							// the last child is never drawn.
							body.DrawLineC = false;

							if ( _nodes.Count == 0 )
							{
								body.DrawLineA = false;
							}

							body.RestoreScene();
							composition.Content.Add( body );

							if ( body.ResidualHeight > 0 )
							{
								body.Height -= body.ResidualHeight;
							}

							if ( _panel == null )
							{
								composition.ActiveHeight += body.Height;
							}

							_marker = end;

							_state = MeasureState.End;
						}
						continue;

					// MeasureState.End
					default:

						return MeasureResult.Ok;
				}
			}
		}

		#endregion

		#region Element.Process

		/// <summary>
		/// Proccesses tree composition.
		/// </summary>
		/// <param name="visitor">Visitor processing node.</param>
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );

			_caption.Process( visitor );

			foreach ( Node node in _nodes )
			{
				node.Process( visitor );
			}

			visitor.Exit( this );
		}

		#endregion

		#region Element.Reset

		/// <summary>
		/// Prepares for new measure cycle. Restores residual element state.
		/// </summary>
		public override void Reset()
		{
			_caption.Reset();

			foreach ( Node node in _nodes )
			{
				node.Reset();
			}

			// Clearing _content makes the next measure rebuild it from the current caption and
			// children.
			_content = null;
			_marker = 0;

			base.Reset();
		}

		#endregion

		#region Element.Properties

		/// <summary>
		/// Gets element type.
		/// </summary>
		public override ElementType Type
		{
			get
			{
				return ElementType.TreeNode;
			}
		}

		#endregion

		#region Updating the caption

		private static void Update( Projection.Tree.NodeComposition body, Lines lines, float indent )
		{
			// Update uses the most recently added area as the caption anchor; for an empty body it
			// does nothing and leaves the scene unsaved.
			if ( body.Content.Count > 0 )
			{
				Projection.Area caption = body.Content[body.Content.Count - 1];
				float left = caption.Left;
				// Point B is at the caption's vertical middle and point A at its bottom, half an
				// indent in; a caption at top 100 and height 20 gives B at 110 and A at 120.
				float top = caption.Top + caption.Height / 2;
				body.PointB = new Graphics.Point( left, top );

				left = caption.Left + indent / 2;
				top = caption.Top + caption.Height;
				body.PointA = new Graphics.Point( left, top );

				body.SaveScene();

				body.Scene.Left += indent + caption.MarginsResolved.Left;
				body.Scene.Width -= indent + caption.MarginsResolved.Left;

			}
		}

		#endregion
	}
	/// <summary>
	/// Represents a list of nodes.
	/// </summary>
	internal class NodeCollection : System.Collections.Generic.List<Node>
	{
	}

	/// <summary>
	/// Represents a caption pattern that can be used elsewhere.
	/// </summary>
	public class TreeCaptionPattern
	{
		#region Private

		Layout _layout;
		ContentAlignment _alignment;
		Borders _borders;
		Margins _margins;
		Paddings _paddings;
		Background _background;
		#endregion

		#region Public

		/// <summary>
		/// Creates caption pattern in default settings.
		/// </summary>
		public TreeCaptionPattern()
		{
			_layout = Layout.Vertical;
			_alignment = new ContentAlignment();
			_borders = new Borders();
		}

		#endregion

		#region Internal

		/// <summary>
		/// Gets or sets horizontal and vertical content alignments of caption.
		/// </summary>
		public ContentAlignment Alignment
		{
			get
			{
				return _alignment;
			}
			set
			{
				if ( value == null )
				{
					throw new ArgumentNullException();
				}

				_alignment = value;
			}
		}

		/// <summary>
		/// Gets or sets background of caption.
		/// </summary>
		public Background Background
		{
			get
			{
				if ( _background == null )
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
		/// Gets or sets borders of caption.
		/// </summary>
		public Borders Borders
		{
			get
			{
				return _borders;
			}
			set
			{
				if ( value == null )
				{
					throw new ArgumentNullException();
				}

				_borders = value;
			}
		}

		/// <summary>
		/// Gets or sets layout of caption.
		/// </summary>
		public Layout Layout
		{
			get
			{
				return _layout;
			}
			set
			{
				_layout = value;
			}
		}

		/// <summary>
		/// Gets or sets paddings of caption.
		/// </summary>
		public Paddings Paddings
		{
			get
			{
				if ( _paddings == null )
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

		/// <summary>
		/// Gets or sets margins of caption.
		/// </summary>
		public Margins Margins
		{
			get
			{
				if ( _margins == null )
				{
					_margins = new Margins();
				}
				return _margins;
			}
			set
			{
				_margins = value;
			}
		}

		#endregion

		/// <summary>
		/// Applies pattern to caption.
		/// </summary>
		/// <param name="caption">Node caption that will be updated according to this pattern.</param>
		public void Apply( ICaption caption )
		{
			if ( caption == null )
			{
				throw new ArgumentNullException( "caption" );
			}
			caption.Layout = _layout;
			caption.Alignment = _alignment;
			caption.Borders = _borders;
			caption.Margins = _margins;
			caption.Paddings = _paddings;
			caption.Background = _background;
		}

	}

	/// <summary>
	/// Represents a node pattern that can be used elsewhere.
	/// </summary>
	public class TreeNodePattern
	{
		#region Private

		TreeCaptionPattern _caption;
		float _indent;
		float _interval;
		Lines _lines;

		#endregion

		#region Public

		/// <summary>
		/// Creates node pattern in default settings.
		/// </summary>
		public TreeNodePattern()
		{
			_caption = new TreeCaptionPattern();
			_indent = 10;
			_interval = 5;
			_lines = new Lines();
		}

		#endregion

		#region Internal

		/// <summary>
		/// Gets capation pattern.
		/// </summary>
		public TreeCaptionPattern Caption
		{
			get
			{
				return _caption;
			}
		}

		/// <summary>
		/// Gets or sets indentation for inner levels of nodes.
		/// </summary>
		public float Indent
		{
			get
			{
				return _indent;
			}
			set
			{
				_indent = value;
			}
		}

		/// <summary>
		/// Gets or sets interval between inner levels of nodes.
		/// </summary>
		public float Interval
		{
			get
			{
				return _interval;
			}
			set
			{
				_interval = value;
			}
		}

		/// <summary>
		/// Gets or sets lines drawn in addition to node borders.
		/// Default value: does not draw lines.
		/// </summary>
		public Lines Lines
		{
			get
			{
				return _lines;
			}
			set
			{
				if ( value == null )
				{
					throw new ArgumentNullException();
				}
				_lines = value;
			}
		}

		#endregion

		/// <summary>
		/// Applies pattern to tree node.
		/// </summary>
		/// <param name="node">Node that will be updated according to this pattern.</param>
		public void Apply( INode node )
		{
			if ( node == null )
			{
				throw new ArgumentNullException( "node" );
			}
			// Apply recurses into all existing inner nodes, so one call styles the whole subtree;
			// the cast requires the node to be a Node.
			_caption.Apply( node.Caption );
			node.Indent = _indent;
			node.Interval = _interval;
			// The same Lines instance is shared by every node the pattern is applied to, so
			// changing its pen later affects them all.
			node.Lines = _lines;
			foreach ( Node inner in ( ( Node )node ).Nodes )
			{
				Apply( inner );
			}
		}
	}

	/// <summary>
	/// Represents tree pattern that can be used elsewhere.
	/// </summary>
	public class TreePattern
	{
		#region Private

		Borders _borders;
		Margins _margins;
		Paddings _paddings;
		Background _background;
		TreeNodePattern _node;

		#endregion

		#region Public

		/// <summary>
		/// Creates tree pattern in default settings.
		/// </summary>
		public TreePattern()
		{
			_borders = new Borders();
			_node = new TreeNodePattern();
		}

		#endregion

		#region Internal

		/// <summary>
		/// Gets or sets background of caption.
		/// </summary>
		public Background Background
		{
			get
			{
				if ( _background == null )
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
		/// Gets or sets borders of tree.
		/// </summary>
		public Borders Borders
		{
			get
			{
				return _borders;
			}
			set
			{
				if ( value == null )
				{
					throw new ArgumentNullException();
				}

				_borders = value;
			}
		}

		/// <summary>
		/// Gets node pattern.
		/// </summary>
		public TreeNodePattern Node
		{
			get
			{
				return _node;
			}
		}

		/// <summary>
		/// Gets or sets paddings of caption.
		/// </summary>
		public Paddings Paddings
		{
			get
			{
				if ( _paddings == null )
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

		/// <summary>
		/// Gets or sets margins of caption.
		/// </summary>
		public Margins Margins
		{
			get
			{
				if ( _margins == null )
				{
					_margins = new Margins();
				}
				return _margins;
			}
			set
			{
				_margins = value;
			}
		}

		#endregion

		/// <summary>
		/// Applies pattern to tree.
		/// </summary>
		/// <param name="tree">Tree that will be updated according to this pattern.</param>
		public void Apply( ITree tree )
		{
			if ( tree == null )
			{
				throw new ArgumentNullException( "tree" );
			}
			tree.Borders = _borders;
			tree.Margins = _margins;
			tree.Paddings = _paddings;
			tree.Background = _background;
			// The root node is styled through the node pattern, which reaches every node already
			// in the tree.
			_node.Apply( tree.Root );
		}
	}

	/// <summary>
	/// Represents a tree of grouped elements.
	/// </summary>
	internal class Tree : DecoratedBlock, ITree
	{
		#region Private

		Node _root;
		bool _keepSolid;
		TreePattern _pattern;

		#endregion

		#region Public

		/// <summary>
		/// Creates tree with specified parent report.
		/// </summary>
		/// <param name="report">Parent report.</param>
		public Tree( Report report )
			: base( report )
		{
			_root = new Node( _report, this );
            // The root's parent is the tree itself, while nested nodes get their parent node from
            // AddNode.
            _root.InitializeParent(this);
		}

		#endregion

		#region Internal

		/// <summary>
		/// Gets or sets a value indicating if tree canot be broken between pages or within a page.
		/// </summary>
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

		object parent;
		/// <summary>
		/// Gets a parent element.
		/// </summary>
		public object Parent
		{
			get
			{
				return parent;
			}
		}

		/// <summary>
		/// Gets pattern of tree.
		/// </summary>
		public TreePattern Pattern
		{
			get
			{
				return _pattern;
			}
		}

		/// <summary>
		/// Gets root node of tree.
		/// </summary>
		public INode Root
		{
			get
			{
				return _root;
			}
		}

		/// <summary>
		/// Sets pattern to tree.
		/// </summary>
		/// <param name="pattern">Tree pattern.</param>
		public void ApplyPattern( TreePattern pattern )
		{
			// A null pattern is stored, which also stops AddNode from styling new nodes, and
			// nothing is applied.
			_pattern = pattern;
			if ( _pattern != null )
			{
				_pattern.Apply( this );
			}
		}

		/// <summary>
		/// Sets parent element.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		public void InitializeParent( object parent )
		{
			if ( parent == null )
			{
				throw new ArgumentNullException( "parent" );
			}

			this.parent = parent;
		}

		#endregion
		
		#region Element.GetBounds

		/// <summary>
		/// Measures how element is going to place in parent in horizontal direction.
		/// </summary>
		/// <param name="composition">Parent composition.</param>
		/// <param name="graphics">Graphics geometry.</param>
		/// <returns>Bounds.</returns>
		public override Bounds GetBounds( Projection.Composition composition, IGraphics graphics )
		{
			float min = 0;
			float max = 0;
			// Horizontal margins are reserved outside the relative and max widths and are added
			// back to every returned bound.
			float space = ( _margins != null ) ? ( _margins.Left + _margins.Right ) : 0;
			switch ( _width.Type )
			{
				case WidthType.Fixed:
					
					min = ( ( FixedWidth )_width ).Value;
					max = min;
					break;
				
				case WidthType.Relative:
					
					RelativeWidth widthRel = ( RelativeWidth )_width;
					max = composition.Scene.Width - space;
					max *= widthRel.Value / 100;
					if ( widthRel.Constraint != null )
					{
						min = widthRel.Constraint.Apply( min );
						max = widthRel.Constraint.Apply( max );
					}
					break;
				
				case WidthType.Max:
					
					max = composition.Scene.Width - space;
					break;
				
				case WidthType.Auto:
					
					Bounds bounds = _root.GetBounds( composition, graphics );
					min = bounds.Min;
					max = bounds.Max;
					if ( _paddings != null )
					{
						space += _paddings.Left + _paddings.Right;
					}
					// Only half of each border pen is added, since a border is stroked along its
					// edge; a pen 2 wide on both sides adds 2 in total.
					if ( BordersResolved.HasLeft && BordersResolved.Left.Pen != null )
					{
						space += BordersResolved.Left.Pen.Width / 2;
					}
					if ( BordersResolved.HasRight && BordersResolved.Right.Pen != null )
					{
						space += BordersResolved.Right.Pen.Width / 2;
					}
					break;
			}

			return new Bounds( min + space, max + space );
		}

		#endregion

		#region Element.Measure

		/// <summary>
		/// Measures source elements and builds composition tree with measured elements and absolute geometry.
		/// </summary>
		/// <param name="composition">Parent composition.</param>
		/// <param name="graphics">Graphics geometry.</param>
		/// <param name="mode">Measuring mode.</param>
		/// <returns>Returns result of composition.</returns>
		public override MeasureResult Measure( Projection.Composition composition, IGraphics graphics, MeasureMode mode )
		{
			Projection.Composition body = null;

			// measure width
			float width = 0;

			switch ( _width.Type )
			{
				case WidthType.Fixed:

					width = ( ( FixedWidth )_width ).Value;

					break;

				case WidthType.Relative:
					
					RelativeWidth widthRel = ( RelativeWidth )_width;
					
					width = composition.Scene.Width;

					if ( _margins != null )
					{
						width -= _margins.Left + _margins.Right;
					}

					width *= widthRel.Value / 100;

					if ( widthRel.Constraint != null )
					{
						width = widthRel.Constraint.Apply( width );
					}

					break;

				case WidthType.Max:
					
					width = composition.Scene.Width;
					
					if ( _margins != null )
					{
						width -= _margins.Left + _margins.Right;
					}
					
					break;
				
				case WidthType.Auto:
					
					width = GetBounds( composition, graphics ).Fit( composition.Scene.Width );

					if ( _margins != null )
					{
						width -= _margins.Left + _margins.Right;
					}

					break;
			}

			// A negative width from margins larger than the scene is clamped to zero.
			if ( width < 0 )
			{
				width = 0;
			}

			// measure height
			float height = 65535F;

			switch ( _height.Type )
			{
				case HeightType.Fixed:
					
					height = ( ( FixedHeight )_height ).Value;

					break;

				case HeightType.Relative:
					
					RelativeHeight heightRel = ( RelativeHeight )_height;
					
					height = composition.ResidualHeight;

					if ( _margins != null )
					{
						height -= _margins.Top + _margins.Bottom;
					}
					
					height *= heightRel.Value / 100;
					
					if ( heightRel.Constraint != null )
					{
						height = heightRel.Constraint.Apply( height );
					}
					
					break;
				
				case HeightType.Max:
					
					height = composition.ResidualHeight;
					
					if ( _margins != null )
					{
						height -= _margins.Top + _margins.Bottom;
					}
					
					break;
				
				// Auto here is handled by state machine -> the real 'height' value will be assigned in fluush mode 

				case HeightType.Auto:
					if ( mode != MeasureMode.MasterFlush )
					{
						height = composition.ResidualHeight;
						
						if ( _margins != null )
						{
							height -= _margins.Top + _margins.Bottom;
						}
					}
					break;
			}

			if ( height < 0 )
			{
				height = 0;
			}
			
			while ( true )
			{
				MeasureState state = _state;
				switch ( state )
				{
					case MeasureState.Start:
						
						_freshBreak = false;
						
						switch ( mode )
						{
							case MeasureMode.Normal:
								
								_state = MeasureState.CheckOffset;
								continue;
							
							case MeasureMode.Flush:
								
								if ( composition.ResidualHeight > 0 )
								{
									_state = MeasureState.Create;
									continue;
								}
								
								_state = MeasureState.End;
								continue;
							
							case MeasureMode.MasterFlush:
								
								_state = MeasureState.Create;
								continue;
						}
						
						break;
					
					case MeasureState.FreshBreak:
						
						_freshBreak = true;
						
						switch ( mode )
						{
							case MeasureMode.Normal:
								
								_state = MeasureState.CheckOffset;
								continue;
							
							case MeasureMode.Flush:
								
								if ( composition.ResidualHeight > 0 )
								{
									_state = MeasureState.Create;
									continue;
								}
								
								_state = MeasureState.End;
								continue;
							
							case MeasureMode.MasterFlush:
								
								_state = MeasureState.Create;
								continue;
						}
						
						break;
					
					case MeasureState.CheckOffset:
						
						
						{
							float minReqSpace = ( _margins != null ) ? ( _margins.Top + _margins.Bottom ) : 0;
							// For a fixed, relative or max height the whole height must fit on
							// this page; for auto height only the margins must fit.
							if ( _height.Type != HeightType.Auto )
							{
								minReqSpace += height;
							}
							
							if ( composition.ResidualHeight < minReqSpace )
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}
						}
						
						_state = MeasureState.Create;
						continue;
					
					case MeasureState.Create:
						
						body = new Projection.Composition();
						body.Parent = composition;
						body.Left = composition.Scene.Left;
						body.Top = composition.Scene.Top;
						body.Width = width;
						body.Height = height;
						body.Borders = this.BordersResolved;
						body.Margins = _margins;
						body.Paddings = _paddings;
						body.Background = _background;
						if ( _panel == null )
						{
							if ( _margins != null )
							{
								body.Left += _margins.Left;
								// Vertical margins are applied only outside a panel; inside one
								// the panel's attached Left, Top and Angle place the body instead.
								body.Top += composition.ActiveHeight + _margins.Top;
							}
							else
							{
								body.Top += composition.ActiveHeight;
							}
						}
						else
						{
							PropertyCollection attProperties = _panel.AttachedProperties[ this ];
							
							body.Left += attProperties.GetValue( "Left", 0F );
							body.Top += attProperties.GetValue( "Top", 0F );
							body.RotationAngle = attProperties.GetValue( "Angle", 0F );
						}
						body.ResetScene();
						
						// Only an auto height in Normal mode is laid out with breaks; any fixed or
						// computed height is flushed in one pass.
						if ( mode == MeasureMode.Normal && _height.Type == HeightType.Auto )
						{
							_state = MeasureState.Layout;
						}
						else
						{
							_state = MeasureState.Flush;
						}
						
						continue;
					
					case MeasureState.Layout:
						
						bool stop = false;
						
						if ( _keepSolid )
						{
							MeasureResult result = _root.Measure( body, graphics, MeasureMode.Normal );
							if ( result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak )
							{
								// A solid tree not already at a page top resets its nodes and
								// moves to the next page as a whole.
								if ( _freshBreak == false )
								{
									_root.Reset();
									_state = MeasureState.FreshBreak;
									return MeasureResult.BreakBefore;
								}
								
								if ( result == MeasureResult.BreakBefore )
								{
									_state = MeasureState.FreshBreak;
									return MeasureResult.BreakBefore;
								}
								
								stop = true;
							}
						}
						else
						{
							MeasureResult result = _root.Measure( body, graphics, MeasureMode.Normal );
							if ( result != MeasureResult.Ok )
							{
								// At a fresh page top a root that still refuses to fit is forced
								// with Flush rather than broken again.
								if ( _freshBreak && result == MeasureResult.BreakBefore )
								{
									_root.Measure( body, graphics, MeasureMode.Flush );
								}
								else
								{
									if ( result == MeasureResult.BreakBefore )
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									
									stop = true;
								}
							}
						}
						
						bool empty = body.Content.Count == 0;
						
						if ( empty == false )
						{
							composition.Content.Add( body );

							if ( body.ResidualHeight > 0 )
							{
								body.Height -= body.ResidualHeight;
							}
							
							if ( _panel == null )
							{
								composition.ActiveHeight += body.Height;
								if ( _margins != null )
								{
									composition.ActiveHeight += _margins.Top + _margins.Bottom;
								}
							}
						}
						
						if ( stop )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						
						_state = MeasureState.End;
						continue;
					
					case MeasureState.Flush:

						_root.Measure( body, graphics, MeasureMode.MasterFlush );
						
						composition.Content.Add( body );
						
						// The body is trimmed to its content only for auto height; other height
						// types keep their computed size.
						if ( _height.Type == HeightType.Auto && body.ResidualHeight > 0 )
						{
							body.Height -= body.ResidualHeight;
						}
						
						if ( _panel == null )
						{
							composition.ActiveHeight += body.Height;
							if ( _margins != null )
							{
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}
						
						_state = MeasureState.End;
						continue;
					
					// MeasureState.End
					default:
						
						return MeasureResult.Ok;
				}
			}
		}
		
		#endregion
		
		#region Element.Process
		
		/// <summary>
		/// Processes only this element.
		/// </summary>
		/// <param name="visitor">Visitor interface.</param>
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			
			_root.Process( visitor );
			
			visitor.Exit( this );
		}
		
		#endregion
		
		#region Element.Reset

		/// <summary>
		/// Prepares for new measure cycle. Restores residual element state.
		/// </summary>
		public override void Reset()
		{
			_root.Reset();

			base.Reset();
		}
		
		#endregion
		
		#region Element.Properties

		/// <summary>
		/// Gets element type.
		/// </summary>
		public override ElementType Type
		{
			get
			{
				return ElementType.Tree;
			}
		}
		
		#endregion
		
	}
}
