/*
 * Places a horizontal line into a composition through a resumable state machine. Measure advances
 * the inherited _state field through Start or FreshBreak, then CheckOffset, Create, Layout and
 * End, looping until one state returns. It returns BreakBefore when the remaining height cannot
 * hold the line plus its vertical margins, so the caller can call again after a break. It returns
 * Ok once the line is placed. The line becomes a RuleArea that is as tall as the pen width and
 * carries the margins separately. Outside a panel that area flows below existing content; inside a
 * panel it is positioned by attached properties.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Rule;


namespace Infragistics.Documents.Reports.Report
{
    class Rule : Element, IRule
    {
        /// <summary>
        /// Defaults to Pens.Black, and the setter rejects null, so Measure can read _pen.Width
        /// without a check.
        /// </summary>
        private Pen _pen;

        /// <summary>
        /// Spacing above and below the line; it starts as a fresh VerticalMargins and the setter
        /// rejects null.
        /// </summary>
        private VerticalMargins _margins;


        public Rule(Report report)
            : base(report)
        {
            _pen = Pens.Black;

            _margins = new VerticalMargins();
        }


        public Pen Pen
        {
            get
            {
                return _pen;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _pen = value;
            }
        }

        public VerticalMargins Margins
        {
            get
            {
                return _margins;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _margins = value;
            }
        }


        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            RuleArea area = null;


            // Each case that only breaks changes _state and goes round again, so one call can run
            // Start, CheckOffset, Create, Layout and End in sequence. Only BreakBefore and Ok
            // leave the loop.
            while (true)
            {
                switch (_state)
                {
                    case MeasureState.Start:
                        {
                            _freshBreak = false;

                            // Normal mode tests the available space first. Flush places the line
                            // only if any residual height is left, and MasterFlush places it
                            // unconditionally.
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

                    // Reached on the call after a BreakBefore. It records the break in _freshBreak
                    // and then routes by mode exactly like Start.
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
                        {
                            // The space needed is the pen width plus both margins. For example,
                            // pen 1 with top 2 and bottom 3 needs 6, so a residual of 5 returns
                            // BreakBefore and leaves _state at FreshBreak for the next call.
                            float height = _pen.Width;

                            if (_margins != null)
                            {
                                height += _margins.Top + _margins.Bottom;
                            }


                            if (composition.ResidualHeight < height)
                            {
                                _state = MeasureState.FreshBreak;

                                return MeasureResult.BreakBefore;
                            }

                        }

                        _state = MeasureState.Create;

                        break;

                    case MeasureState.Create:
                        {
                            // The area starts at the scene's top-left corner and spans the full
                            // scene width. Its height is only the pen width, since the margins
                            // travel on the area itself.
                            area = new RuleArea(this);

                            area.Parent = composition;
                            area.Left = composition.Scene.Left;
                            area.Top = composition.Scene.Top;
                            area.Width = composition.Scene.Width;
                            area.Height = _pen.Width;

                            if (_margins != null)
                            {
                                // A Margins object is attached only when a vertical margin is
                                // positive, and its left and right are always zero.
                                if (_margins.Top > 0.0f || _margins.Bottom > 0.0f)
                                {
                                    area.Margins = new Infragistics.Documents.Reports.Report.Margins(0.0f, 0.0f, _margins.Top, _margins.Bottom);
                                }
                            }


                            if (_panel == null)
                            {
                                // In flow layout the line sits below content already placed plus
                                // its top margin. For example, ActiveHeight 40 with top margin 2
                                // puts it at scene top + 42.
                                area.Top += composition.ActiveHeight;

                                if (_margins != null)
                                {
                                    area.Top += _margins.Top;
                                }
                            }
                            else
                            {
                                // Inside a panel, the attached Left, Top and Angle values (each
                                // defaulting to 0) offset and rotate the area, and ActiveHeight is
                                // not advanced in Layout.
                                PropertyCollection properties = _panel.AttachedProperties[this];

                                area.Left += properties.GetValue("Left", 0.0f);
                                area.Top += properties.GetValue("Top", 0.0f);

                                area.RotationAngle = properties.GetValue("Angle", 0.0f); // OfA-16441: Rotation in rules
                            }

                            // Called after position and size are final, so the area's scene
                            // reflects these values.
                            area.ResetScene();
                        }

                        _state = MeasureState.Layout;

                        break;

                    case MeasureState.Layout:
                        {
                            // area is the instance built in Create during this same call, because
                            // Create always moves straight on to Layout.
                            composition.Content.Add(area);

                            if (_panel == null)
                            {
                                // Advances the flow by the full footprint so the next element
                                // starts below the bottom margin; with the numbers above, that is
                                // 1 + 2 + 3 = 6.
                                composition.ActiveHeight += _pen.Width + _margins.Top + _margins.Bottom;
                            }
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
            // A rule has no children, so the visitor sees only the rule itself and then its Exit.
            visitor.Process(this);

            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.Rule; }
        }
    }
}
