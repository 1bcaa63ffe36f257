/*
 * Holds a text label's anchor point, rotation angle, text, font and brush, and turns it into a
 * single LabelArea projection when the report is measured. Measure advances the inherited _state
 * from Start through Create and Layout to End, and gives the area the full scene of the parent
 * composition. Process visits the label without any children.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Shapes;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Shapes
{
    class Label : Element, ILabel
    {
        // fields -----------------------

        Font _font;
        Brush _brush;

        /// <summary>
        /// Position, angle and text are stored as given with no validation, so Text may also hold
        /// null.
        /// </summary>
        float _x;
        float _y;
        string _text;
        float _angle;

        // constructors ----------------

        public Label(Report report) : base(report)
        {
        }

        // properties ------------------

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        public Brush Brush
        {
            get { return _brush; }
            set { _brush = value; }
        }

        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }
        
        public string Text
        {
            get { return _text; }
            set { _text = value; }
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


        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            LabelArea compositionResult = null;

            // One state per pass. The area is sized to the parent scene rather than to the text,
            // and it is added to the parent content on the Layout step just before Ok is returned.
            while (true)
            {

                switch (_state)
                {
                    // If _state already holds End when Measure is called, nothing new is created
                    // and Ok returns on the first pass.
                    case MeasureState.Start:
                        _state = MeasureState.Create;
                        break;

                    case MeasureState.Create:
                        compositionResult = new LabelArea(this);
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
            // Process then Exit with nothing between, since a label has no child elements.
            visitor.Process(this);
            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.ShapesLabel; }
        }
    }
}
