/*
 * Formatting for one depth of a table of contents: a text style, indents and a leader format. It
 * starts with the default text style, new indents and dots. Item.Measure reads the style's font
 * and the indents to size each entry.
 */
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.TOC
{
    internal class Level : ILevel
    {
        private Style _style;

        private Indents _indents;

        private LeaderFormat _leader;

        public Level()
        {
            this._style = Text.Text.DefaultStyle;
            this._indents = new Indents();
            this._leader = LeaderFormat.Dots;
        }

        public LeaderFormat Leader
        {
            get
            {
                return this._leader;
            }

            set
            {
                this._leader = value;
            }
        }

        public Indents Indents
        {
            get
            {
                return this._indents;
            }

            set
            {
                // Null indents or a null style are refused because Item.Measure reads both without
                // checks.
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }

                this._indents = value;
            }
        }

        public Style Style
        {
            get
            {
                return this._style;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }

                this._style = value;
            }
        }
    }
}
