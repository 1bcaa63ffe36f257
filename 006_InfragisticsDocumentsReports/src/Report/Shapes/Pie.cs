/*
 * Describes a pie slice by its bounding box, start and end angles, rotation angle, pen and brush,
 * and turns it into a PieArea while measuring. Measure advances the inherited _state through
 * Start, Create, Layout and End within one call. It sizes the area to the composition's scene and
 * adds it to the composition's content. Process gives the element to the visitor and exits with
 * nothing visited in between.
 */
namespace Infragistics.Documents.Reports.Report.Shapes
{
	using System;

	internal class Pie: Element, IPie
	{
		private Reports.Graphics.Pen _pen = null;
		private Reports.Graphics.Brush _brush = null;
		private float _x = 0.0f;
		private float _y = 0.0f;
		private float _width = 0.0f;
		private float _height = 0.0f;
		/// <summary>
		/// Start and end angles have no initializer and no check, so any values are stored as
		/// given, including a start past the end.
		/// </summary>
		private float _startAngle;
		private float _endAngle;
		private float _angle = 0.0f;

		
		public Pie(Report report)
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
		
		public float EndAngle
		{
			get { return _endAngle; }
			set { _endAngle = value; }
		}
		
		public float Height
		{
			get { return _height; }
			set 
			{ 
				// Negative heights throw; zero is accepted.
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
		
		public float StartAngle
		{
			get { return _startAngle; }
			set { _startAngle = value; }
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
			// Gives the middle of the bounding box and ignores all three angles: X=0, Width=100,
			// Y=0, Height=50 gives (50, 25).
			float x = _x + (_width / 2);
			float y = _y + (_height / 2);

			return new Reports.Graphics.Point(x, y);
		}
		
		public override MeasureResult Measure(Reports.Report.Projection.Composition composition, Reports.Graphics.IGraphics graphics, MeasureMode mode)
		{
			Reports.Report.Projection.Shapes.PieArea area = null;
			// A call that finds _state already at End returns Ok without creating a second area.
			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						_state = MeasureState.Create;
						break;
					case MeasureState.Create:
						area = new Reports.Report.Projection.Shapes.PieArea(this);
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
			get { return ElementType.ShapesPie; }
		}
	}
}
