/*
 * Describes an open chain of line segments through a point array, drawn with a pen, and turns it
 * into a PolylineArea during measuring. Measure steps the inherited _state through Start, Create,
 * Layout and End in one call. It sizes the area to the composition's scene and adds it to the
 * composition's content. Process passes the element to a visitor.
 */
namespace Infragistics.Documents.Reports.Report.Shapes
{
	using System;

	internal class Polyline: Element, IPolyline
	{
		private Reports.Graphics.Pen _pen = null;
		private Reports.Graphics.Point[] _points = null;
		
		public Polyline(Report report)
			: base(report)
		{
		}
		
		public Reports.Graphics.Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}
		
		public Reports.Graphics.Point[] Points
		{
			get { return _points; }
			set 
			{
				if (value == null)
					throw new ArgumentNullException();
				// Two points, making one segment, is the minimum. A shorter array throws, as does
				// null, and the old points stay in place.
				if (value.Length < 2)
					throw new ArgumentOutOfRangeException(null, "[2, ...]");

				_points = value; 
			}
		}
		
		public override MeasureResult Measure(Reports.Report.Projection.Composition composition, Reports.Graphics.IGraphics graphics, MeasureMode mode)
		{
			Reports.Report.Projection.Shapes.PolylineArea area = null;
			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						_state = MeasureState.Create;
						break;
					case MeasureState.Create:
						area = new Reports.Report.Projection.Shapes.PolylineArea(this);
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
			get { return ElementType.ShapesPolyline; }
		}
	}
}
