/*
 * A panel describing one section page: its width and height, a Blank flag, and borders, margins,
 * paddings and background. Those four objects are created lazily on first read. Process visits the
 * page, then each content element in order, then calls Exit.
 */
using System;
using Infragistics.Documents.Reports.Graphics;


namespace Infragistics.Documents.Reports.Report.Section
{
    class SectionPage : Panel, ISectionPage
    {
        private Boolean _blank;

        private Single _width;
        private Single _height;

        private Borders _borders;
        private Margins _margins;
        private Paddings _paddings;
        private Background _background;


        public SectionPage(Report report)
            : base(report)
        {
        }


        /// <summary>
        /// Created on first read. A setter may store null, and the next read then creates a fresh
        /// default Background; Borders, Paddings and Margins behave the same way.
        /// </summary>
        public Background Background
        {
            get
            {
                if (_background == null)
                {
                    _background = new Background();
                }
                return _background;
            }
            set
            {
                _background = value;
            }
        }

        /// <summary>
        /// Only stored here; this class never reads it itself.
        /// </summary>
        public Boolean Blank
        {
            get
            {
                return _blank;
            }
            set
            {
                _blank = value;
            }
        }

        public Borders Borders
        {
            get
            {
                if (_borders == null)
                {
                    _borders = new Borders();
                }
                return _borders;
            }
            set
            {
                _borders = value;
            }
        }

        public Single Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        public Paddings Paddings
        {
            get
            {
                if (_paddings == null)
                {
                    _paddings = new Paddings();
                }
                return _paddings;
            }
            set
            {
                _paddings = value;
            }
        }

        public Margins Margins
        {
            get
            {
                // The lazy default is new Margins(), so all four sides are zero.
                if (_margins == null)
                {
                    _margins = new Margins();
                }
                return _margins;
            }
            set
            {
                _margins = value;
            }
        }

        public Single Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }


        /// <summary>
        /// Children are visited in _content order, between the page's own Process and Exit calls.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);

            foreach (Element element in _content)
            {
                element.Process(visitor);
            }

            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.Page; }
        }
    }
}
