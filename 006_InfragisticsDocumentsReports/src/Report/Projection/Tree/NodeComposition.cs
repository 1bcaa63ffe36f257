/*
 * Draws a tree node's content plus the connector lines to its child nodes. Child areas are drawn
 * in order. After each child that is a NodeComposition and allows it, a horizontal line runs from
 * this node's vertical line to that child's PointB. A vertical line then runs down from PointA,
 * either to the last such branch or, with DrawLineC set, to the area's bottom less the bottom
 * padding. No line is drawn when Lines.Pen is null.
 */
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Tree
{
	internal class NodeComposition : Composition
	{
		Node _node;
		Point _pointA;
		Point _pointB;
		/// <summary>
		/// All three flags start true. DrawLineB is read on each child, while DrawLineA and
		/// DrawLineC control this node's own vertical line.
		/// </summary>
		bool _drawLineA;
		bool _drawLineB;
		bool _drawLineC;

		public NodeComposition( Node node )
		{
			_node = node;
			_pointA = new Point();
			_pointB = new Point();
			_drawLineA = true;
			_drawLineB = true;
			_drawLineC = true;
		}

        #region Properties
        public Point PointA
		{
			get
			{
				return _pointA;
			}
			set
			{
				_pointA = value;
			}
		}
		public Point PointB
		{
			get
			{
				return _pointB;
			}
			set
			{
				_pointB = value;
			}
		}
		public bool DrawLineA
		{
			get
			{
				return _drawLineA;
			}
			set
			{
				_drawLineA = value;
			}
		}
		public bool DrawLineB
		{
			get
			{
				return _drawLineB;
			}
			set
			{
				_drawLineB = value;
			}
		}
		public bool DrawLineC
		{
			get
			{
				return _drawLineC;
			}
			set
			{
				_drawLineC = value;
			}
		}
        #endregion

        public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Point pt = this.ClientToView( 0, 0 );
			float o_Left = pt.X;
			float o_Top  = pt.Y;
			float x  = o_Left + this.PointA.X;
			float y  = o_Top  + this.PointA.Y;
			float x1 = x;
			float y1 = y;
			float y2 = y;
			foreach ( Area area in _content )
			{
				area.Draw( graphics );

				if ( area is NodeComposition )
				{
					NodeComposition nodeArea = (NodeComposition)area;

					x1 = o_Left + nodeArea.Left + nodeArea.PointB.X;
					y1 = o_Top  + nodeArea.Top  + nodeArea.PointB.Y;

					if ( nodeArea.DrawLineB )
					{
                        if ( _node.Lines.Pen != null )
                        {
                            graphics.Pen = _node.Lines.Pen;
                            // Starting half a pen width left of the vertical line makes the branch
                            // cover that line's full thickness.
                            graphics.DrawLine( x - _node.Lines.Pen.Width / 2, y1, x1, y1 );
                        }
                        // y2 follows the last child whose DrawLineB is set, so without DrawLineC
                        // the vertical line stops at that branch.
                        y2 = y1;
					}
				}
			}

			if ( _drawLineC )
			{
				y2 = o_Top + _height;
				if ( _paddings != null )
                    y2 -= _paddings.Bottom;
			}

			if ( _drawLineA && _node.Lines.Pen != null )
			{
				graphics.Pen = _node.Lines.Pen;
				graphics.DrawLine( x, y, x, y2 );
			}
		}
	}
}
