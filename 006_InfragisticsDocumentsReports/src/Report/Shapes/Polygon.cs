/*
 * Describes a polygon given as an array of points, with a pen and a brush, and turns it into a
 * PolygonArea during measuring. Measure runs the inherited _state from Start to End in one call.
 * It gives the area the composition's full scene bounds and adds it to the composition's content.
 * Process hands the element to a visitor and then exits.
 */
namespace Infragistics.Documents.Reports.Report.Shapes
{
	using System;
	
	internal class Polygon: Element, IPolygon
	{
		private Reports.Graphics.Pen _pen = null;
		private Reports.Graphics.Brush _brush = null;
		private Reports.Graphics.Point[] _points = null;
		
		public Polygon(Report report)
			: base(report)
		{
		}
		
		public Reports.Graphics.Brush Brush
		{
			get { return _brush; }
			set { _brush = value; }
		}
		
		public Reports.Graphics.Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}
		
		public Reports.Graphics.Point[] Points
		{
			// Returns null until a valid array has been set.
			get { return _points; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				if (value.Length < 3)
					throw new ArgumentOutOfRangeException(null, "[3, ...]");

				// At least three points are needed; a null or shorter array throws and leaves the
				// old points in place. The caller's array itself is kept, so later edits to its
				// elements reach this polygon.
				_points = value;
			}
		}
		
		public override MeasureResult Measure(Reports.Report.Projection.Composition composition, Reports.Graphics.IGraphics graphics, MeasureMode mode)
		{
			Reports.Report.Projection.Shapes.PolygonArea area = null;
			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						_state = MeasureState.Create;
						break;
					case MeasureState.Create:
						area = new Reports.Report.Projection.Shapes.PolygonArea(this);
						area.Parent = composition;
						area.Left = composition.Scene.Left;
						area.Top = composition.Scene.Top;
						area.Width = composition.Scene.Width;
						area.Height = composition.Scene.Height;
						area.ResetScene();
						_state = MeasureState.Layout;
						break;
					case MeasureState.Layout:
						composition.Content.Add(area);
						_state = MeasureState.End;
						break;
					case MeasureState.End:
						return MeasureResult.Ok;
				}
			}
		}
		
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}
		
		public override ElementType Type
		{
			get { return ElementType.ShapesPolygon; }
		}
	}
}
