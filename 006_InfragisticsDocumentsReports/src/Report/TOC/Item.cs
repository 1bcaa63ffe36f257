/*
 * A table-of-contents entry that pairs a Level with a Text. When measured, it places one
 * fixed-height ItemArea at the current bottom of a composition. Measure runs a state machine kept
 * in inherited fields, so a call that returns BreakBefore resumes at FreshBreak on the next call.
 * In Normal mode the item breaks when it does not fit, while Flush and MasterFlush place it
 * whenever any height remains.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Projection.TOC;

namespace Infragistics.Documents.Reports.Report.TOC
{
    internal class Item : Element
    {
        private Level _level;

        private Text.Text _text;

        public Item(Report report, Level level, Text.Text text)
            : base(report)
        {
            this._level = level;
            this._text = text;
        }

        public Level Level
        {
            get
            {
                return this._level;
            }
        }

        public Text.Text Text
        {
            get
            {
                return this._text;
            }
        }

        /// <summary>
        /// Sets graphics.Font to the level's font and leaves it set. The area height is the font
        /// height plus the top and bottom indents, for example 12 + 2 + 3 = 17.
        /// </summary>
        public override MeasureResult Measure(Projection.Composition composition, IGraphics graphics, MeasureMode mode)
        {
            ItemArea area = null;
            graphics.Font = this._level.Style.Font;
            float areaHeight = graphics.FontMetrics.Height + this._level.Indents.Top + this._level.Indents.Bottom;
            // Loops until End, and only CheckOffset returns early. Once the state is End, a later
            // call skips the loop and returns Ok without adding anything.
            while (this._state != MeasureState.End)
            {
                switch (this._state)
                {
                    case MeasureState.Start:
                        {
                            // _freshBreak records whether this item was pushed to a new page: it
                            // is false when starting from Start and true after a break.
                            this._freshBreak = false;
                            switch (mode)
                            {
                                case MeasureMode.Normal:
                                    {
                                        this._state = MeasureState.CheckOffset;
                                        break;
                                    }

                                case MeasureMode.Flush:
                                case MeasureMode.MasterFlush:
                                    {
                                        // Forced placement needs only some space left, so the area
                                        // can be taller than the space that remains. With no space
                                        // left, the item ends unplaced yet still reports Ok.
                                        if (composition.ResidualHeight > 0)
                                        {
                                            this._state = MeasureState.Create;
                                        }
                                        else
                                        {
                                            this._state = MeasureState.End;
                                        }

                                        break;
                                    }
                            }

                            break;
                        }

                    case MeasureState.FreshBreak:
                        {
                            // Same routing as Start, except that the item records that it resumed
                            // after a break.
                            this._freshBreak = true;
                            switch (mode)
                            {
                                case MeasureMode.Normal:
                                    {
                                        this._state = MeasureState.CheckOffset;
                                        break;
                                    }

                                case MeasureMode.Flush:
                                case MeasureMode.MasterFlush:
                                    {
                                        if (composition.ResidualHeight > 0)
                                        {
                                            this._state = MeasureState.Create;
                                        }
                                        else
                                        {
                                            this._state = MeasureState.End;
                                        }

                                        break;
                                    }
                            }

                            break;
                        }

                    case MeasureState.CheckOffset:
                        {
                            // Example: 10 units left for a 17-unit area returns BreakBefore, and
                            // Section.Measure then opens a new page or retries in Flush mode.
                            if (composition.ResidualHeight < areaHeight)
                            {
                                this._state = MeasureState.FreshBreak;
                                return MeasureResult.BreakBefore;
                            }

                            this._state = MeasureState.Create;
                            break;
                        }

                    case MeasureState.Create:
                        {
                            // The area spans the scene width just below the height already used,
                            // and the level's indents become its paddings.
                            area = new ItemArea(this);
                            area.Parent = composition;
                            area.Left = composition.Scene.Left;
                            area.Top = composition.Scene.Top + composition.ActiveHeight;
                            area.Width = composition.Scene.Width;
                            area.Height = areaHeight;
                            area.Paddings = new Paddings(this._level.Indents.Left, this._level.Indents.Right, this._level.Indents.Top, this._level.Indents.Bottom);
                            area.ResetScene();
                            this._state = MeasureState.Layout;
                            break;
                        }

                    case MeasureState.Layout:
                        {
                            // ActiveHeight grows by the area height so that the next item lands
                            // below this one.
                            composition.Content.Add(area);
                            composition.ActiveHeight += areaHeight;
                            this._state = MeasureState.End;
                            break;
                        }
                }
            }

            return MeasureResult.Ok;
        }

        /// <summary>
        /// Only the item itself is visited; its Text is not passed to the visitor.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get
            {
                return ElementType.TOCItem;
            }
        }
    }
}
