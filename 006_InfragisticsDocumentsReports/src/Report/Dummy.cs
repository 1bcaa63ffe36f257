/*
 * Places an empty, fake Area into a composition at the composition's current fill position,
 * without giving the area any height. Measure does this through a state machine that resumes from
 * the inherited _state field. Process reports the element to a visitor and has no children to
 * walk.
 */
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
    internal class Dummy : Element
    {
        public Dummy(Report report) : base(report)
        {
        }

        /// <summary>
        /// The state machine steps from Start through Create and Layout to End in a single call,
        /// and its only return is Ok. Once _state rests at End, later calls return Ok at once.
        /// </summary>
        public override MeasureResult Measure(Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics, MeasureMode mode)
        {
            //* Variables

            Area internalComposition = null;

            //* The code

            while (true)
            {
                switch (_state)
                {
                    case MeasureState.Start:
                        _freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.Create;
                                break;
                            // In Flush mode the area is created only while the composition still
                            // has height left. With a ResidualHeight of 0 or less, Measure goes
                            // straight to End and adds nothing.
                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0)
                                {
                                    _state = MeasureState.Create;
                                    break;
                                }
                                _state = MeasureState.End;
                                break;
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                break;
                        }
                        break;
                    case MeasureState.Create:
                        internalComposition = new Area();
                        internalComposition.Parent = composition;
                        internalComposition.Fake = true;
                        internalComposition.Left = composition.Scene.Left;
                        // The area's Top sits just below what the composition has filled so far;
                        // for example, a scene Top of 20 and an ActiveHeight of 100 give 120.
                        internalComposition.Top = composition.Scene.Top + composition.ActiveHeight;
                        internalComposition.ResetScene();
                        _state = MeasureState.Layout;
                        break;
                    case MeasureState.Layout:
                        // ActiveHeight is not advanced here, so the added area takes no vertical
                        // room from the elements that follow.
                        composition.Content.Add(internalComposition);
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
            get
            {
                return ElementType.Dummy;
            }
        }
    }
}
