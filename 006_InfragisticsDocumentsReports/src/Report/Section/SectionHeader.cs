/*
 * A header panel with a stored Height, defaulting to 0, and a Repeat flag, defaulting to true.
 * Process visits the header, then each content element in order, then calls Exit.
 */
using System;


namespace Infragistics.Documents.Reports.Report.Section
{
    class SectionHeader : Panel, ISectionHeader
    {
        private bool _repeat;
        private Single _height;


        public SectionHeader(Report report)
            : base(report)
        {
            // Repeat starts as true; Height keeps the float default of 0.
            _repeat = true;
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

        public bool Repeat
        {
            get
            {
                return _repeat;
            }
            set
            {
                _repeat = value;
            }
        }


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
            get { return ElementType.Header; }
        }
    }
}
