/*
 * Pairs a clickable rectangle with the Action it runs. TryMerge grows the rectangle to absorb
 * adjacent pieces of the same link on one line.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.XPS
{
	internal class Hyperlink
	{
		private Rectangle _rectangle;
		private Action _action;

		public Hyperlink(Rectangle rectangle, Action action)
		{
			if (rectangle == null)
				throw new ArgumentNullException("rectangle");
			if (action == null)
				throw new ArgumentNullException("action");

			_rectangle = rectangle;
			_action = action;
		}

		public Action Action
		{
			get { return _action; }
		}

		public Rectangle Rectangle
		{
			get { return _rectangle; }
		}

		public bool TryMerge(Rectangle rectangle, Action action)
		{
			if (rectangle == null)
				throw new ArgumentNullException("rectangle");
			if (action == null)
				throw new ArgumentNullException("action");

			// A merge needs the same Action instance and exactly equal Y and Height. Edges are
			// compared in thousandths with one unit of slack: X=10, W=5 spans 10000 to 15001, so
			// X=15, W=3 (15000 to 18001) overlaps and is merged into the union.
			if (_action == action && _rectangle.Y == rectangle.Y && _rectangle.Height == rectangle.Height)
			{
				int newRight = (int)((rectangle.X + rectangle.Width) * 1000) + 1;
				int left = (int)(_rectangle.X * 1000);
				int newLeft = (int)(rectangle.X * 1000);
				int right = (int)((_rectangle.X + _rectangle.Width) * 1000) + 1;

				if (newRight >= left && newLeft <= right)
				{
					_rectangle = _rectangle.Union(rectangle);
					return true;
				}
			}

			return false;
		}
	}
}
