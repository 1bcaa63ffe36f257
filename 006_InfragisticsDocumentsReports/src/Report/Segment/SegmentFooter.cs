/*
 * A segment footer group whose Repeat flag starts true. Processing shows the footer to the
 * visitor, then each contained element in order, then calls Exit. A visitor therefore sees the
 * footer's content between those two calls.
 */
using Section = Infragistics.Documents.Reports.Report.Section;

namespace Infragistics.Documents.Reports.Report.Segment
{
    internal class SegmentFooter : Group, ISegmentFooter
    {
        private bool _repeat;

        public SegmentFooter(Report report)
            : base(report)
        {
            _repeat = true;
        }

        #region ISegmentFooter Members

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

        #endregion

        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (Element item in _content)
            {
                item.Process(visitor);
            }
            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.SegmentFooter; }
        }
    }

    internal class SegmentFooterCollection : System.Collections.Generic.List<SegmentFooter>
    {
        public SegmentFooterCollection()
        {
            // do nothing
        }
    }
}
