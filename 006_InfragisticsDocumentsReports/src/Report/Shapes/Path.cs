/*
 * Wraps a Graphics.Path with a pen and brush as a report shape. Drawing commands are forwarded to
 * that path, and measuring emits one PathArea that covers the parent composition's scene.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Shapes;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Shapes
{
    class Path : Element, IPath
    {
        Pen _pen;
        Brush _brush;
        Graphics.Path _data;

        public Path(Report report) : base(report)
        {
            // The path is created here and never reassigned, so Data is never null and the
            // forwarding methods need no check. Callers reading Data get this same instance the
            // commands build up.
            _data = new Graphics.Path();
        }

        public Brush Brush
        {
            get { return _brush; }
            set { _brush = value; }
        }

        public Graphics.Path Data
        {
            get { return _data; }
        }

        public Pen Pen
        {
            get { return _pen; }
            set { _pen = value; }
        }

        /// <summary>
        /// These four methods pass straight through to _data, so commands accumulate in call order.
        /// For example, MoveTo(0,0), LineTo(10,0), LineTo(10,10), ClosePath() records those four
        /// commands in that sequence.
        /// </summary>
        public void ClosePath()
        {
            _data.ClosePath();
        }

        public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
        {
            // The six values are forwarded unchanged as three x,y pairs, in the order given.
            _data.CurveTo(x1, y1, x2, y2, x3, y3);
        }

        public void LineTo(float x, float y)
        {
            _data.LineTo(x, y);
        }

        public void MoveTo(float x, float y)
        {
            _data.MoveTo(x, y);
        }

        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            PathArea compositionResult = null;

            while (true)
            {

                // Start, Create, Layout and End follow one per pass. Since _state persists between
                // calls, a call made after End adds no second area.
                switch (_state)
                {
                    case MeasureState.Start:
                        _state = MeasureState.Create;
                        break;

                    case MeasureState.Create:
                        compositionResult = new PathArea(this);
                        compositionResult.Parent = composition;

                        compositionResult.Left = composition.Scene.Left;
                        compositionResult.Top = composition.Scene.Top;
                        compositionResult.Width = composition.Scene.Width;
                        compositionResult.Height = composition.Scene.Height;

                        compositionResult.ResetScene();

                        _state = MeasureState.Layout;
                        break;

                    case MeasureState.Layout:
                        composition.Content.Add(compositionResult);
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
            get { return ElementType.ShapesPath; }
        }
    }
}
