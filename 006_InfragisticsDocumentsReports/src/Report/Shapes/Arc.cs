/*
 * Stores an arc shape for a report: a box given by X, Y, Width and Height, start and end angles, a
 * separate Angle, and a Pen. When measured, it turns into one ArcArea projection. Measure steps
 * through states kept in the inherited _state field. The area it emits spans the whole scene of
 * the composition passed in, not the arc's own box. Process reports the element to a visitor and
 * has no children to visit.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Shapes;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Shapes
{
    class Arc : Element, IArc
    {
        // fields ----------------------

        Pen _pen;

        float _x;
        float _y;
        float _width;
        float _height;
        float _startAngle;
        float _endAngle;

        /// <summary>
        /// Like StartAngle and EndAngle, this is stored exactly as given, with no range check on
        /// the value.
        /// </summary>
        float _angle;

        // constructors ----------------

        public Arc(Report report) : base(report)
        {
        }

        // properties ------------------

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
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
                // Zero passes and only negative values throw; when the exception is raised the
                // stored height keeps its previous value.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
                }

                _height = value;
            }
        }

        public Pen Pen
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
                // Same rule as Height, so a zero-width box is accepted while a negative one throws
                // and leaves the old width in place.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
                }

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

        // methods -----------------------

        public Point GetCenter()
        {
            // Midpoint of the box, for example X=10, Width=40, Y=20, Height=30 gives the center
            // (30, 35).
            float x = _x + _width / 2;
            float y = _y + _height / 2;
            return new Point(x, y);
        }

        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            ArcArea compositionResult = null;

            // Each pass advances _state one step, Start to Create to Layout to End. Because _state
            // lives beyond the call, measuring again after End returns Ok at once without adding a
            // second area.
            while (true)
            {

                switch (_state)
                {
                    case MeasureState.Start:
                        _state = MeasureState.Create;
                        break;

                    case MeasureState.Create:
                        // The area is sized from the parent composition's scene rectangle, not
                        // from this arc's X, Y, Width and Height.
                        compositionResult = new ArcArea(this);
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
            // Process and Exit are called back to back because an arc has no child elements to
            // visit in between.
            visitor.Process(this);
            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.ShapesArc; }
        }
    }
}
