/*
 * Describes an ellipse by its bounding box, rotation angle, pen and brush, and turns it into a
 * projection area during measuring. Measure moves the inherited _state through Start, Create,
 * Layout and End in one call. Along the way it builds an EllipseArea that spans the composition's
 * whole scene and adds it to the composition's content. Process hands the element to a visitor and
 * exits at once, since there are no children to visit.
 */
namespace Infragistics.Documents.Reports.Report.Shapes
{
	using System;

	internal class Ellipse: Element, IEllipse
	{
		private Reports.Graphics.Pen _pen = null;
		private Reports.Graphics.Brush _brush = null;
		private float _x = 0.0f;
		private float _y = 0.0f;
		private float _width = 0.0f;
		private float _height = 0.0f;
		private float _angle = 0.0f;

		public Ellipse(Report report)
			: base(report)
		{
		}
		
		public float Angle
		{
			get { return _angle; }
			set { _angle = value; }
		}
		
		public Reports.Graphics.Brush Brush
		{
			get { return _brush; }
			set { _brush = value; }
		}
		
		public float Height
		{
			get { return _height; }
			set 
			{ 
				// Zero is allowed; only negative heights are refused, and the exception carries a
				// null parameter name.
				if (value < 0)
					throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

				_height = value; 
			}
		}
		
		public Reports.Graphics.Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}
		
		public float Width
		{
			get { return _width; }
			set 
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

				_width = value; 
			}
		}
		
		public float X
		{
			get { return _x; }
			set { _x = value; }
		}
		
		public float Y
		{
			get { return _y; }
			set { _y = value; }
		}
		
		public Reports.Graphics.Point GetCenter()
		{
			// Gives the center of the unrotated bounding box, so Angle plays no part: X=10,
			// Width=40, Y=5, Height=20 gives (30, 15).
			float x = _x + (_width / 2);
			float y = _y + (_height / 2);

			return new Reports.Graphics.Point(x, y);
		}
		
		public override MeasureResult Measure(Reports.Report.Projection.Composition composition, Reports.Graphics.IGraphics graphics, MeasureMode mode)
		{
			Reports.Report.Projection.Shapes.EllipseArea area = null;
			// Each case sets the next state and breaks out of the switch, so the loop runs every
			// step in a single call. If _state is already End on entry, Ok comes back at once and
			// no area is added.
			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						_state = MeasureState.Create;
						break;
					case MeasureState.Create:
						area = new Reports.Report.Projection.Shapes.EllipseArea(this);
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
			get { return ElementType.ShapesEllipse; }
		}
	}
}
