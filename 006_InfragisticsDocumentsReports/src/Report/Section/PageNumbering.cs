/*
 * Holds page-number settings for a section: text style, numeric format, alignment, first number,
 * whether numbering continues, whether the first page is skipped, and X/Y offsets. Setting
 * Template also precomputes TemplateResolved, which replaces three bracketed tokens with indexed
 * placeholders {0}, {1} and {2}. A new instance defaults to Decimal format, first number 1, with
 * Continue and SkipFirst on. Template is null until it is set.
 */
using System;
using Infragistics.Documents.Reports.Report.Text;


namespace Infragistics.Documents.Reports.Report.Section
{
    public class PageNumbering
    {
        private Style _style;

        private String _template;
        private PageNumberFormat _format;
        private PageNumberAlignment _alignment;

        private Int32 _first;
        private bool _continue;
        private bool _skipFirst;

        private Single _offsetX;
        private Single _offsetY;


        public PageNumbering()
        {
            // DefaultStyle is a static field, so it is initialized before this constructor first
            // runs.
            _style = new Style(DefaultStyle.Font, DefaultStyle.Brush);

            _format = PageNumberFormat.Decimal;
            _alignment = new PageNumberAlignment();

            _first = 1;
            _continue = true;
            _skipFirst = true;
        }


        public PageNumberAlignment Alignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                // The setter rejects null, so Alignment is never null after construction.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _alignment = value;
            }
        }

        public bool Continue
        {
            get
            {
                return _continue;
            }
            set
            {
                _continue = value;
            }
        }

        public Int32 First
        {
            get
            {
                return _first;
            }
            set
            {
                _first = value;
            }
        }

        public PageNumberFormat Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
            }
        }

        public Single OffsetX
        {
            get
            {
                return _offsetX;
            }
            set
            {
                _offsetX = value;
            }
        }

        public Single OffsetY
        {
            get
            {
                return _offsetY;
            }
            set
            {
                _offsetY = value;
            }
        }

        public bool SkipFirst
        {
            get
            {
                return _skipFirst;
            }
            set
            {
                _skipFirst = value;
            }
        }

        public Style Style
        {
            get
            {
                return _style;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _style = value;
            }
        }

        public String Template
        {
            get
            {
                return _template;
            }
            set
            {
                // Work happens only when the new string differs from the current one. Assigning
                // null clears both Template and TemplateResolved.
                if (_template != value)
                {
                    _template = value;
                    cachedTemplate = _template;
                    if (cachedTemplate != null)
                    {
                        // Replacement is ordinal and exact. For example, "Page [Page #] of
                        // [TotalPages]" becomes "Page {0} of {2}", and any other text is kept as
                        // it is.
                        cachedTemplate = cachedTemplate.Replace("[Page #]", "{0}");
                        cachedTemplate = cachedTemplate.Replace("[LastPageInSection]", "{1}");
                        cachedTemplate = cachedTemplate.Replace("[TotalPages]", "{2}");
                    }
                }
            }
        }


        /// <summary>
        /// Written only by the Template setter, so it stays null until a non-null template is
        /// assigned.
        /// </summary>
        String cachedTemplate;
        internal String TemplateResolved
        {
            get
            {
                return cachedTemplate;
            }
        }


        /// <summary>
        /// Font and brush copied by each instance created with the default constructor.
        /// </summary>
        static Style DefaultStyle = new Style(Text.Text.DefaultStyle.Font, Text.Text.DefaultStyle.Brush);
    }
}
