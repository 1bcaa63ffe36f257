/*
 * Represents one PDF link annotation: a rectangle tied to an action, written as an indirect object
 * whose dictionary refers to that action. TryMerge lets a caller grow an existing annotation
 * instead of adding another when a further rectangle for the same action lies on the same row and
 * touches or overlaps it.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF;

namespace Infragistics.Documents.Reports.PDF
{
	internal class Annot : Object
	{
		private Rectangle _rectangle;
		private Action _action;
		
		public Annot(Rectangle rectangle, Action action)
		{
			if (rectangle == null)
				throw new ArgumentNullException("rectangle");
			if (action == null)
				throw new ArgumentNullException("action");
			_rectangle = rectangle;
			_action = action;
		}
		
		public bool TryMerge(Rectangle rectangle, Action action)
		{
			if (rectangle == null)
				throw new ArgumentNullException("rectangle");
			if (action == null)
				throw new ArgumentNullException("action");
			// Only rectangles with the same action, Y and Height can merge, so a merged annotation
			// stays one row high.
			if (_action == action 
				&& _rectangle.Y == rectangle.Y 
				&& _rectangle.Height == rectangle.Height)
			{
				// Edges are scaled by 1000 and truncated to int, with one unit of slack on each
				// right edge, so near-touching rectangles still count as adjacent; e.g. existing
				// X=10, Width=5 gives 15001, and a new rectangle at X=15.0005 gives 15000, so they
				// merge.
				int right = (int)((rectangle.X + rectangle.Width) * 1000) + 1;
				int x = (int)(_rectangle.X * 1000);
				int leftx = (int)(rectangle.X * 1000);
				int width = (int)((_rectangle.X + _rectangle.Width) * 1000) + 1;
					
				if (right >= x && leftx <= width)
				{
					_rectangle = _rectangle.Union(rectangle);
					return true;			
				}
			}
			return false;
		}
		
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)0x0A);
			
			Atoms.Dictionary dict = new Atoms.Dictionary();
			dict.WrapBound = 1;
			dict.Add(new Atoms.Name("Type"), new Atoms.Name("Annot"));
			dict.Add(new Atoms.Name("Subtype"), new Atoms.Name("Link"));
			dict.Add(new Atoms.Name("Rect"), new Atoms.Rectangle(_rectangle));
			
			Atoms.Array border = new Atoms.Array();
			border.Add(new Atoms.Real(0));
			border.Add(new Atoms.Real(0));
			border.Add(new Atoms.Real(0));
			
			dict.Add(new Atoms.Name("Border"), border);
			// A Border of [0 0 0] draws no border, and H /N gives no highlight when the link is
			// clicked.
			dict.Add(new Atoms.Name("H"), new Atoms.Name("N"));
			dict.Add(new Atoms.Name("A"), new Atoms.Reference(_action));

			dict.Write(writer);
			
			writer.Write((byte)0x0A);
			writer.Write("endobj");
			writer.Write((byte)0x0A);
		}
		
	}
}
