/*
 * Visits a report and numbers each distinct pen in order of first sighting. Pens come from the
 * report's pen list and from lines, polylines, polygons, rectangles, ellipses, arcs, pies and
 * paths.
 */
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Collectors
{
    internal class PenCollector : Visitor
    {
        private Dictionary<Pen, int> _pens;

        public PenCollector()
        {
            _pens = new Dictionary<Pen, int>( 25 );
        }

        public Dictionary<Pen, int> Pens
        {
            get { return _pens; }
        }

        /// <summary>
        /// Pens on the report's own list take the lowest numbers only if the report is processed
        /// before its shapes.
        /// </summary>
        public override void Process( Report report )
        {
            foreach( Pen pen in report.Pens )
            {
                AddPen( pen );
            }
        }

        public override void Process( Shapes.Line line )
        {
            AddPen( line.Pen );
        }

        public override void Process( Shapes.Polyline polyline )
        {
            AddPen( polyline.Pen );
        }

        public override void Process( Shapes.Polygon polygon )
        {
            AddPen( polygon.Pen );
        }

        public override void Process( Shapes.Rectangle rectangle )
        {
            AddPen( rectangle.Pen );
        }

        public override void Process( Shapes.Ellipse ellipse )
        {
            AddPen( ellipse.Pen );
        }

        public override void Process( Shapes.Arc arc )
        {
            AddPen( arc.Pen );
        }

        public override void Process( Shapes.Pie pie )
        {
            AddPen( pie.Pen );
        }

        public override void Process( Shapes.Path path )
        {
            AddPen( path.Pen );
        }

        /// <summary>
        /// Skips null pens, and a repeated pen keeps its first id. New pens get Count + 1. Example:
        /// pens A, B, A give A=1 and B=2.
        /// </summary>
        private void AddPen( Pen pen )
        {
            if( pen != null && _pens.ContainsKey( pen ) == false )
            {
                _pens.Add( pen, _pens.Count + 1 );
            }
        }
    }
}
