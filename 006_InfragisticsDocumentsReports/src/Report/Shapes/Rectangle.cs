/*
 * Describes a rectangle by its bounding box, corner radius, rotation angle, pen and brush, and
 * turns it into a RectangleArea while measuring. Measure moves the inherited _state from Start
 * through Create and Layout to End in a single call. It gives the area the composition's whole
 * scene bounds and adds it to the composition's content. Process gives the element to a visitor
 * and exits straight away.
 */
namespace Infragistics.Documents.Reports.Report.Shapes
{
	using System;

	internal class Rectangle: Element, IRectangle
	{
		private Reports.Graphics.Pen _pen = null;
		private Reports.Graphics.Brush _brush = null;
		private float _x = 0.0f;
		private float _y = 0.0f;
		private float _width = 0.0f;
		private float _height = 0.0f;
		/// <summary>
		/// The corner radius is zero by default; the setter refuses negatives but does not bound it
		/// by width or height.
		/// </summary>
		private float _radius = 0.0f;
		private float _angle = 0.0f;
		
		
		public Rectangle(Report report)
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
		
		public float Radius
		{
			get { return _radius; }
			set 
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

				_radius = value; 
			}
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
			// Gives the center of the unrotated box and uses neither Radius nor Angle: X=20,
			// Width=60, Y=10, Height=30 gives (50, 25).
			float x = _x + (_width / 2);
			float y = _y + (_height / 2);

			return new Reports.Graphics.Point(x, y);
		}
		
		public override MeasureResult Measure(Reports.Report.Projection.Composition composition, Reports.Graphics.IGraphics graphics, MeasureMode mode)
		{
			Reports.Report.Projection.Shapes.RectangleArea area = null;
			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						_state = MeasureState.Create;
						break;
					case MeasureState.Create:
						// The area's bounds come from the scene, not from X, Y, Width and Height,
						// and ResetScene follows once all four are set.
						area = new Reports.Report.Projection.Shapes.RectangleArea(this);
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
			get { return ElementType.ShapesRectangle; }
		}
	}
}
