/*
 * Describes a straight line from (X1, Y1) to (X2, Y2) drawn with a pen. During measuring it
 * becomes a LineArea that covers the composition's whole scene and is added to the composition's
 * content. Measure steps the inherited _state from Start through Create and Layout to End in one
 * call. Process passes the element to a visitor and exits straight away.
 */
namespace Infragistics.Documents.Reports.Report.Shapes
{
	internal class Line: Element, ILine
	{
		private Reports.Graphics.Pen _pen = null;
		private float _x1 = 0.0f;
		private float _y1 = 0.0f;
		private float _x2 = 0.0f;
		private float _y2 = 0.0f;
		
		
		public Line(Report report)
			: base(report)
		{
		}
		
		public Reports.Graphics.Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}
		
		public float X1
		{
			get { return _x1; }
			set { _x1 = value; }
		}
		
		public float X2
		{
			get { return _x2; }
			set { _x2 = value; }
		}
		
		public float Y1
		{
			get { return _y1; }
			set { _y1 = value; }
		}
		
		public float Y2
		{
			get { return _y2; }
			set { _y2 = value; }
		}
		
		public override MeasureResult Measure(Reports.Report.Projection.Composition composition, Reports.Graphics.IGraphics graphics, MeasureMode mode)
		{
			Reports.Report.Projection.Shapes.LineArea area = null;
			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						_state = MeasureState.Create;
						break;
					case MeasureState.Create:
						// The area takes the scene's bounds, not the line's endpoints, and
						// ResetScene runs only after all four bounds are set.
						area = new Reports.Report.Projection.Shapes.LineArea(this);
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
			get { return ElementType.ShapesLine; }
		}
	}
}
