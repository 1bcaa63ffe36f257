/*
 * A single laid-out page of a fixed size that owns its compositions, draws them in order and then
 * draws its page number. The indices and the number are set from outside. The number text comes
 * from the section's page numbering settings and falls back to plain decimal with a "{0}" template
 * when the section has none. Each formatted string can fill three template slots: this page's
 * number, the section's last page number, and the last page number of the report's final section.
 */
namespace Infragistics.Documents.Reports.Report.Projection
{
    using System;
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Section;

    internal class ProjectionPage : IProjectionPage
    {
        #region Fields

        private Infragistics.Documents.Reports.Report.Section.Section _section;
        private int _absoluteIndex;
        private int _relativeIndex;
        private int _number;
        private float _width;
        private float _height;
        private CompositionCollection _compositions;

        #endregion

        #region Constructors and finalizers

        public ProjectionPage(float width, float height)
        {
            _width = width;
            _height = height;
            _compositions = new CompositionCollection();
        }

        #endregion

        #region Properties

        public int AbsoluteIndex
        {
            get { return _absoluteIndex; }
            set { _absoluteIndex = value; }
        }

        public CompositionCollection Compositions
        {
            get { return _compositions; }
        }

        public float Height
        {
            get { return _height; }
        }

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public int RelativeIndex
        {
            get { return _relativeIndex; }
            set { _relativeIndex = value; }
        }

        public Infragistics.Documents.Reports.Report.Section.Section Section
        {
            get { return _section; }
            set { _section = value; }
        }

        public float Width
        {
            get { return _width; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The new composition is linked back to this page before it is added, and because it is
        /// drawn after earlier ones it paints over them.
        /// </summary>
        public Composition AddComposition()
        {
            Composition composition = new Composition();
            composition.Page = this;
            _compositions.Add(composition);
            return composition;
        }

        /// <summary>
        /// The page number is drawn last, on top of all compositions.
        /// </summary>
        public void Draw(IGraphics graphics)
        {
            foreach (var composition in _compositions)
            {
                composition.Draw(graphics);
            }
            DrawPageNumber(graphics);
        }

        private void DrawPageNumber(IGraphics graphics)
        {
            // Without numbering settings no number is drawn, and the first page of a section is
            // also skipped when SkipFirst is set.
            var numbering = _section.PageNumbering;
            if (numbering == null) return;
            if (_relativeIndex == 0 && numbering.SkipFirst) return;
            graphics.Font = numbering.Style.Font;
            graphics.Brush = numbering.Style.Brush;
            string text = FormattedNumber(true);
            // X starts at the offset and gets a 20-unit inset from the chosen edge. On flipped
            // sections every even page (relative index 1, 3, ...) swaps Left and Right placement,
            // and the offset is subtracted twice so that it counts from the opposite edge. For
            // example, width 600, text width 30 and offset 10 with Left on a flipped even page
            // give 600 - 20 - 30 - 10 = 540.
            float x = numbering.OffsetX;
            float y = numbering.OffsetY;
            switch (numbering.Alignment.Horizontal)
            {
                case Alignment.Left:
                    if (_section.Flip && (_relativeIndex + 1) % 2 == 0)
                        x += _width - 20 - graphics.GetStringWidth(text) - numbering.OffsetX * 2;
                    else x += 20;
                    break;
                case Alignment.Center:
                    x += (_width - graphics.GetStringWidth(text)) / 2;
                    break;
                case Alignment.Right:
                    if (_section.Flip && (_relativeIndex + 1) % 2 == 0)
                        x += 20 - numbering.OffsetX * 2;
                    else x += _width - 20 - graphics.GetStringWidth(text);
                    break;
            }
            // Only Bottom changes y: it places the text one line height, ascent plus descent,
            // above the page bottom, plus the offset. Any other vertical alignment leaves y at the
            // offset.
            switch (numbering.Alignment.Vertical)
            {
                case Alignment.Bottom:
                    y += _height - (graphics.FontMetrics.Ascent + graphics.FontMetrics.Descent);
                    break;
            }
            graphics.DrawString(x, y, text);
        }

        public string FormattedNumber()
        {
            return FormattedNumber(false);
        }

        /// <summary>
        /// The advanced form uses the numbering's resolved template, which can include totals; the
        /// simple form prints only the formatted page number.
        /// </summary>
        public string FormattedNumber(bool advanced)
        {
            var numbering = _section.PageNumbering;
            if (numbering != null)
            {
                if (advanced)
                {
                    return FormattedNumber(numbering.Format, numbering.TemplateResolved);
                }
                else
                {
                    return FormattedNumber(numbering.Format, "{0}");
                }
            }
            else
            {
                return FormattedNumber(PageNumberFormat.Decimal, "{0}");
            }
        }

        /// <summary>
        /// The template receives this page's number as {0}, the section's last page number as {1},
        /// and the last page number of the report's last section as {2}.
        /// </summary>
        public string FormattedNumber(PageNumberFormat format, string template)
        {
            int number = _number;
            int total = _section.LastPageNumber;
            var sections = _section.Report.Sections;
            var lastSection = sections[sections.Count - 1];
            int pages = lastSection.LastPageNumber;
            return FormattedNumber(format, template, number, total, pages);
        }

        /// <summary>
        /// A null template gives an empty string, and so does a format not listed here. Each Big
        /// variant is its small form upper-cased. For example, Decimal with the template "{0} /
        /// {1}" and values 3 and 10 gives "3 / 10".
        /// </summary>
        private static string FormattedNumber(PageNumberFormat format, string template, int v0, int v1, int v2)
        {
            string result = "";
            if (template == null)
            {
                return string.Empty;
            }
            switch (format)
            {
                case PageNumberFormat.Decimal:
                    result = string.Format(template, v0.ToString(), v1.ToString(), v2.ToString());
                    break;
                case PageNumberFormat.SmallLetters:
                    result = string.Format(template, Utils.Converter.ToLetterNumber(v0), Utils.Converter.ToLetterNumber(v1), Utils.Converter.ToLetterNumber(v2));
                    break;
                case PageNumberFormat.BigLetters:
                    result = string.Format(template, Utils.Converter.ToLetterNumber(v0).ToUpper(), Utils.Converter.ToLetterNumber(v1).ToUpper(), Utils.Converter.ToLetterNumber(v2).ToUpper());
                    break;
                case PageNumberFormat.SmallRoman:
                    result = string.Format(template, Utils.Converter.ToRomanNumber(v0), Utils.Converter.ToRomanNumber(v1), Utils.Converter.ToRomanNumber(v2));
                    break;
                case PageNumberFormat.BigRoman:
                    result = string.Format(template, Utils.Converter.ToRomanNumber(v0).ToUpper(), Utils.Converter.ToRomanNumber(v1).ToUpper(), Utils.Converter.ToRomanNumber(v2).ToUpper());
                    break;
            }
            return result;
        }

        #endregion
    }
}
