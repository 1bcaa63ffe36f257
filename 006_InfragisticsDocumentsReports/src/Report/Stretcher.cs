/*
 * Fills the rest of a composition's height, minus a clearance, with an empty placeholder area
 * marked Fake. That pushes later flowed content down. Measure uses the same resumable state
 * machine as Rule, driven by the inherited _state and _freshBreak fields. In Normal mode, too
 * little room first returns BreakBefore. On the following call it gives up and places nothing if
 * there is still too little room. Process visits the stretcher and exits, since it has no
 * children.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;


namespace Infragistics.Documents.Reports.Report
{
    class Stretcher : Element, IStretcher
    {
        /// <summary>
        /// The height left free below the stretched area. It cannot be negative, and at the default
        /// of 0 the area takes all remaining height.
        /// </summary>
        private float _clearance;


        public Stretcher(Report report)
            : base(report)
        {
        }


        public float Clearance
        {
            get
            {
                return _clearance;
            }
            set
            {
                if (value < 0.0f)
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

                _clearance = value;
            }
        }


        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            Area area = null;


            // States that only break loop round again, so a single call can run through to End;
            // only BreakBefore and Ok return.
            while (true)
            {
                switch (_state)
                {
                    case MeasureState.Start:
                        {
                            _freshBreak = false;

                            // Flush and MasterFlush skip CheckOffset, so the clearance is not
                            // compared with the residual height in those modes.
                            switch (mode)
                            {
                                case MeasureMode.Normal:
                                    _state = MeasureState.CheckOffset;
                                    break;
                                case MeasureMode.Flush:
                                    {
                                        if (composition.ResidualHeight > 0.0f)
                                        {
                                            _state = MeasureState.Create;
                                        }
                                        else
                                        {
                                            _state = MeasureState.End;
                                        }

                                        break;
                                    }
                                case MeasureMode.MasterFlush:
                                    _state = MeasureState.Create;
                                    break;
                            }
                        }

                        break;

                    case MeasureState.FreshBreak:
                        {
                            _freshBreak = true;

                            switch (mode)
                            {
                                case MeasureMode.Normal:
                                    _state = MeasureState.CheckOffset;
                                    break;
                                case MeasureMode.Flush:
                                    {
                                        if (composition.ResidualHeight > 0.0f)
                                        {
                                            _state = MeasureState.Create;
                                        }
                                        else
                                        {
                                            _state = MeasureState.End;
                                        }

                                        break;
                                    }
                                case MeasureMode.MasterFlush:
                                    _state = MeasureState.Create;
                                    break;
                            }
                        }

                        break;

                    case MeasureState.CheckOffset:
                        // Example with clearance 20 and residual 15: the first call returns
                        // BreakBefore. If the residual is still 15 on the next call (now via
                        // FreshBreak), it goes to End with no area, instead of asking for another
                        // break.
                        if (composition.ResidualHeight < _clearance)
                        {
                            if (_freshBreak)
                            {
                                _state = MeasureState.End;

                                break;
                            }

                            _state = MeasureState.FreshBreak;

                            return MeasureResult.BreakBefore;
                        }

                        _state = MeasureState.Create;

                        break;

                    case MeasureState.Create:
                        {
                            area = new Area();
                            area.Parent = composition;
                            area.Fake = true;
                            area.Left = composition.Scene.Left;
                            // The area starts right below content already placed in the flow.
                            area.Top = composition.Scene.Top + composition.ActiveHeight;
                            area.Width = composition.Scene.Width;
                            // Example: a residual of 100 with clearance 20 gives an area 80 high.
                            area.Height = composition.ResidualHeight - _clearance;
                            area.ResetScene();
                        }

                        _state = MeasureState.Layout;

                        break;

                    case MeasureState.Layout:
                        {
                            composition.Content.Add(area);
                            // ActiveHeight grows by the area's height (80 in the example), so
                            // elements after this one start below it.
                            composition.ActiveHeight += area.Height;
                        }

                        _state = MeasureState.End;

                        break;


                    case MeasureState.End:
                        // Ok is returned again on any further call for as long as _state remains
                        // End.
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
            get { return ElementType.Stretcher; }
        }
    }
}
