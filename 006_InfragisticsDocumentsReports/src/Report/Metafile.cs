/*
 * Lays out a metafile picture as a report block. GetBounds reports the narrowest and widest the
 * block can be, and Measure picks a width, scales the picture to fit it and places a MetafileArea
 * in the composition. Measure is a resumable state machine on the inherited _state: it returns
 * BreakBefore when the block does not fit the space left, and finishes on a later call. The scale
 * Measure chooses is kept in ActiveScale and set back to 100 by Reset.
 */
namespace Infragistics.Documents.Reports.Report
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Projection.Metafile;
    using System;

    internal class Metafile : DecoratedBlock, IMetafile
    {
        /// <summary>
        /// The picture to draw; the constructor rejects null, so GetBounds and Measure call GetSize
        /// without a check.
        /// </summary>
        private Infragistics.Documents.Reports.Graphics.Metafile _value;
        /// <summary>
        /// Percent scale last chosen by Measure, where 100 means natural size; it persists between
        /// calls and changes only in Measure, Reset and the constructor.
        /// </summary>
        private float _activeScale;

        public Metafile(Report report, Infragistics.Documents.Reports.Graphics.Metafile value) : base(report)
        {
            if (value == null)
            {
                throw new ArgumentNullException("metafile");
            }
            // A new block sizes to the picture's own width until another width is assigned.
            this._width = AutoWidth.Instance;
            this._value = value;
            this._activeScale = 100f;
        }

        public float ActiveScale =>
            this._activeScale;

        public Infragistics.Documents.Reports.Graphics.Metafile Value =>
            this._value;

        /// <summary>
        /// Returns the horizontal range the block can take, with left and right margins counted in
        /// every mode; only Auto and Fixed also add paddings and half of each side pen, because in
        /// Max and Relative those fit inside a width taken from the scene.
        /// </summary>
        public override Bounds GetBounds(Infragistics.Documents.Reports.Report.Projection.Composition composition, IGraphics graphics)
        {
            float minWidth = 0f;
            float maxWidth = 0f;
            float extra = 0f;
            if (this._margins != null)
            {
                extra = this._margins.Left + this._margins.Right;
            }
            switch (this._width.Type)
            {
                case WidthType.Auto:
                {
                    Size size = this._value.GetSize();
                    minWidth = size.Width;
                    maxWidth = minWidth;
                    break;
                }
                case WidthType.Fixed:
                {
                    FixedWidth fixedWidth = this._width as FixedWidth;
                    minWidth = fixedWidth.Value;
                    maxWidth = minWidth;
                    break;
                }
                // Max leaves minWidth at 0; adding extra back at the end makes the returned
                // maximum exactly Scene.Width.
                case WidthType.Max:
                    maxWidth = composition.Scene.Width - extra;
                    break;

                case WidthType.Relative:
                {
                    RelativeWidth relativeWidth = (RelativeWidth) this._width;
                    // Example: scene 500, margins 10+10 and Value 50 give maxWidth (500-20)*0.5 =
                    // 240, returned as 260 once the 20 of margins is added back.
                    maxWidth = (composition.Scene.Width - extra) * (relativeWidth.Value / 100f);
                    if (relativeWidth.Constraint != null)
                    {
                        // The constraint also receives the minimum of 0, so the returned minimum
                        // is whatever Apply makes of 0, plus extra.
                        minWidth = relativeWidth.Constraint.Apply(minWidth);
                        maxWidth = relativeWidth.Constraint.Apply(maxWidth);
                    }
                    break;
                }
            }
            if ((this._width.Type == WidthType.Fixed) || (this._width.Type == WidthType.Auto))
            {
                if (this._paddings != null)
                {
                    extra += this._paddings.Left + this._paddings.Right;
                }
                // Only half of each side pen width is counted; Measure removes the same halves
                // again when it works out the scale.
                if (this.BordersResolved.HasLeft && (this.BordersResolved.Left.Pen != null))
                {
                    extra += this.BordersResolved.Left.Pen.Width / 2f;
                }
                if (this.BordersResolved.HasRight && (this.BordersResolved.Right.Pen != null))
                {
                    extra += this.BordersResolved.Right.Pen.Width / 2f;
                }
            }
            // Example: Fixed 200, margins 10+10, paddings 5+5 and side pens of 2 give extra
            // 20+10+1+1 = 32 and bounds (232, 232).
            return new Bounds(minWidth + extra, maxWidth + extra);
        }

        /// <summary>
        /// Width and height are recomputed before the state switch on every call, so a call that
        /// resumes after BreakBefore works with the same numbers if nothing else changed.
        /// </summary>
        public override MeasureResult Measure(Infragistics.Documents.Reports.Report.Projection.Composition composition, IGraphics graphics, MeasureMode mode)
        {
            MetafileArea area = null;
            Size size = this._value.GetSize();
            float width = size.Width;
            switch (this._width.Type)
            {
                case WidthType.Auto:
                    break;

                case WidthType.Fixed:
                {
                    FixedWidth fixedWidth = this._width as FixedWidth;
                    width = fixedWidth.Value;
                    break;
                }
                // In Max mode paddings are not added to the width, so they take room from the
                // picture instead.
                case WidthType.Max:
                    width = composition.Scene.Width;
                    if (this._margins != null)
                    {
                        width -= this._margins.Left + this._margins.Right;
                    }
                    break;

                case WidthType.Relative:
                {
                    RelativeWidth relativeWidth = (RelativeWidth) this._width;
                    width = composition.Scene.Width;
                    if (this._margins != null)
                    {
                        width -= this._margins.Left + this._margins.Right;
                    }
                    width *= relativeWidth.Value / 100f;
                    if (relativeWidth.Constraint != null)
                    {
                        width = relativeWidth.Constraint.Apply(width);
                    }
                    break;
                }
                default:
                    break;
            }
            // In Auto and Fixed the natural width or Value is the picture's own width, and
            // paddings and half side pens are built around it.
            if ((this._width.Type == WidthType.Fixed) || (this._width.Type == WidthType.Auto))
            {
                if (this._paddings != null)
                {
                    width += this._paddings.Left + this._paddings.Right;
                }
                if (this.BordersResolved.HasLeft && (this.BordersResolved.Left.Pen != null))
                {
                    width += this.BordersResolved.Left.Pen.Width / 2f;
                }
                if (this.BordersResolved.HasRight && (this.BordersResolved.Right.Pen != null))
                {
                    width += this.BordersResolved.Right.Pen.Width / 2f;
                }
            }
            // Large margins can push Max or Relative below zero; the area never gets a negative
            // width.
            if (width < 0f)
            {
                width = 0f;
            }
            float height = size.Height;
            // A zero-width picture leaves _activeScale at its previous value and avoids dividing
            // by zero.
            if (size.Width != 0f)
            {
                // contentWidth takes off what the Auto and Fixed branch added, so those modes
                // scale by exactly width over natural width.
                float contentWidth = width;
                if (this._paddings != null)
                {
                    contentWidth -= this._paddings.Left + this._paddings.Right;
                }
                if (this.BordersResolved.HasLeft && (this.BordersResolved.Left.Pen != null))
                {
                    contentWidth -= this.BordersResolved.Left.Pen.Width / 2f;
                }
                if (this.BordersResolved.HasRight && (this.BordersResolved.Right.Pen != null))
                {
                    contentWidth -= this.BordersResolved.Right.Pen.Width / 2f;
                }
                // Example: a natural 200x100 picture in Max mode with scene 440, margins 10+10 and
                // paddings 10+10 gives width 420, content 400 and scale 200, so height is 200 plus
                // 20 = 220.
                this._activeScale = (contentWidth / size.Width) * 100f;
            }
            // Height uses the same scale as width, which keeps the aspect ratio; vertical paddings
            // and half of the top and bottom pens are added unscaled.
            height *= this._activeScale / 100f;
            if (this._paddings != null)
            {
                height += this._paddings.Top + this._paddings.Bottom;
            }
            if (this.BordersResolved.HasTop && (this.BordersResolved.Top.Pen != null))
            {
                height += this.BordersResolved.Top.Pen.Width / 2f;
            }
            if (this.BordersResolved.HasBottom && (this.BordersResolved.Bottom.Pen != null))
            {
                height += this.BordersResolved.Bottom.Pen.Width / 2f;
            }
            if (height < 0f)
            {
                height = 0f;
            }
            // Each case sets the next state and loops again; the loop is left only by the
            // BreakBefore return in CheckOffset or the Ok return at the bottom.
            while (true)
            {
                switch (this._state)
                {
                    // In Flush mode, a ResidualHeight of zero or less sends the block straight to
                    // End without placing it; MasterFlush always places it.
                    case MeasureState.Start:
                        this._freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                this._state = MeasureState.CheckOffset;
                                continue;

                            case MeasureMode.Flush:
                                if (composition.ResidualHeight <= 0f)
                                {
                                    this._state = MeasureState.End;
                                    continue;
                                }
                                this._state = MeasureState.Create;
                                continue;

                            case MeasureMode.MasterFlush:
                                this._state = MeasureState.Create;
                                continue;
                        }
                        continue;

                    // Re-entry after a BreakBefore; routing is the same as Start, but _freshBreak
                    // is set to true.
                    case MeasureState.FreshBreak:
                        this._freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                this._state = MeasureState.CheckOffset;
                                continue;

                            case MeasureMode.Flush:
                                if (composition.ResidualHeight <= 0f)
                                {
                                    this._state = MeasureState.End;
                                    continue;
                                }
                                this._state = MeasureState.Create;
                                continue;

                            case MeasureMode.MasterFlush:
                                this._state = MeasureState.Create;
                                continue;
                        }
                        continue;

                    // The block fits only if its height plus top and bottom margins is at most
                    // ResidualHeight; otherwise the next call resumes at FreshBreak, and in Normal
                    // mode it checks the fit again.
                    case MeasureState.CheckOffset:
                    {
                        float s = height;
                        if (this._margins != null)
                        {
                            s += this._margins.Top + this._margins.Bottom;
                        }
                        if (composition.ResidualHeight >= s)
                        {
                            this._state = MeasureState.Create;
                            continue;
                        }
                        this._state = MeasureState.FreshBreak;
                        return MeasureResult.BreakBefore;
                    }
                    case MeasureState.Create:
                        area = new MetafileArea(this);
                        area.Parent = composition;
                        area.Left = composition.Scene.Left;
                        area.Top = composition.Scene.Top;
                        area.Width = width;
                        area.Height = height;
                        area.Borders = this.BordersResolved;
                        area.Margins = this._margins;
                        area.Paddings = this._paddings;
                        area.Background = this._background;
                        // Inside a panel the position comes from the attached Left, Top and Angle
                        // values, each 0 when unset, and ActiveHeight and margins are ignored.
                        if (this._panel != null)
                        {
                            PropertyCollection v = this._panel.AttachedProperties[this];
                            area.Left += v.GetValue("Left", 0f);
                            area.Top += v.GetValue("Top", 0f);
                            area.RotationAngle = v.GetValue("Angle", 0f);
                        }
                        else if (this._margins != null)
                        {
                            // Outside a panel the area is placed below the content already laid
                            // out, shifted by the left and top margins.
                            area.Left += this._margins.Left;
                            area.Top += composition.ActiveHeight + this._margins.Top;
                        }
                        else
                        {
                            area.Top += composition.ActiveHeight;
                        }
                        area.ResetScene();
                        this._state = MeasureState.Layout;
                        continue;

                    case MeasureState.Layout:
                        // The area joins the content in every mode; ActiveHeight grows only
                        // outside a panel, by height plus top and bottom margins, the same sum
                        // CheckOffset tested.
                        composition.Content.Add(area);
                        if (this._panel == null)
                        {
                            composition.ActiveHeight += height;
                            if (this._margins != null)
                            {
                                composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
                            }
                        }
                        this._state = MeasureState.End;
                        continue;
                }
                // End, and any state without a case, ends up here; a call made after End returns
                // Ok without adding another area.
                return MeasureResult.Ok;
            }
        }

        /// <summary>
        /// Nothing is visited between the two calls, so a visitor sees the metafile as a single
        /// leaf.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            visitor.Exit(this);
        }

        /// <summary>
        /// Restores natural scale before the base reset, so a later Measure of a zero-width picture
        /// starts from 100.
        /// </summary>
        public override void Reset()
        {
            this._activeScale = 100f;
            base.Reset();
        }

        public override ElementType Type =>
            ElementType.Metafile;
    }
}
