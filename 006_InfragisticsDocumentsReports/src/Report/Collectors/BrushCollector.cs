/*
 * Visits a report and gathers each distinct brush it meets, numbering them in order of first
 * sighting. Brushes come from the report's own brush list and from quick texts, quick lists, text
 * cells, labels, polygons, rectangles, ellipses, pies and paths.
 */
using SystemGen = System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	internal class BrushCollector : Visitor
	{
		private System.Collections.Generic.Dictionary<Brush, int>	_brushes;

		public BrushCollector()
		{
			_brushes	= new System.Collections.Generic.Dictionary<Brush, int>( 25 );
		}

		public System.Collections.Generic.Dictionary<Brush, int> Brushes
		{
			get { return _brushes; }
		}

		/// <summary>
		/// Skips null brushes, and a repeat keeps its first number. New brushes get Count + 1, so
		/// ids run 1, 2, 3 from the first brush found. Which brushes count as repeats follows
		/// Brush's Equals and GetHashCode, as the dictionary uses them.
		/// </summary>
		private void AddBrush( Brush brush )
		{
			if( brush != null && _brushes.ContainsKey( brush ) == false )
			{
				_brushes.Add( brush, _brushes.Count + 1 );
			}
		}

		public override void Process( Report report )
		{
			foreach( Brush brush in report.Brushes )
			{
				AddBrush( brush );
			}
		}

		public override void Process( QuickText.QuickText text )
		{
			AddBrush( text.Brush );
		}

		public override void Process( QuickList.QuickList list )
		{
			AddBrush( list.Brush );
		}

		public override void Process( QuickTable.TextCell cell )
		{
			AddBrush( cell.Brush );
		}

		public override void Process( Shapes.Label label )
		{
			AddBrush( label.Brush );
		}

		public override void Process( Shapes.Polygon polygon )
		{
			AddBrush( polygon.Brush );
		}

		public override void Process( Shapes.Rectangle rectangle )
		{
			AddBrush( rectangle.Brush );
		}

		public override void Process( Shapes.Ellipse ellipse )
		{
			AddBrush( ellipse.Brush );
		}

		public override void Process( Shapes.Pie pie )
		{
			AddBrush( pie.Brush );
		}

		public override void Process( Shapes.Path path )
		{
			AddBrush( path.Brush );
		}
	}
}
