/*
 * A panel that decides, page by page, whether its content applies. MasterRange can limit it to
 * even or odd pages, and the Ranges collection can limit it to page-number intervals. InRange
 * combines both tests using 1-based page numbers. Rear is stored for callers to read. Process
 * visits the decoration, then each content element in order, then calls Exit.
 */
using System;


namespace Infragistics.Documents.Reports.Report.Section
{
    class Decoration : Panel, IDecoration
    {
        /// <summary>
        /// Only stored here; this class never reads it itself.
        /// </summary>
        private Boolean _rear;

        private MasterRange _masterRange;
        private RangeCollection _ranges;


        public Decoration(Report report)
            : base(report)
        {
            // With MasterRange.All and no ranges, InRange returns true for every page.
            _masterRange = MasterRange.All;

            _ranges = new RangeCollection();
        }


        public MasterRange MasterRange
        {
            get
            {
                return _masterRange;
            }
            set
            {
                _masterRange = value;
            }
        }

        public RangeCollection Ranges
        {
            get
            {
                return _ranges;
            }
        }

        public Boolean Rear
        {
            get
            {
                return _rear;
            }
            set
            {
                _rear = value;
            }
        }


        /// <summary>
        /// The parameterless Range covers page 1 onward, because its end of -1 is open-ended.
        /// </summary>
        public IRange AddRange()
        {
            Range range = new Range();

            _ranges.Add(range);

            return range;
        }

        public IRange AddRange(Int32 start, Int32 end)
        {
            Range range = new Range(start, end);

            _ranges.Add(range);

            return range;
        }


        /// <summary>
        /// pageIndex is zero-based and m is the matching 1-based page number, so parity tests use
        /// m. Even and Odd reject the wrong parity and then fall through to the range test, while
        /// any other MasterRange goes straight to it. Example: with Even and a Range(3, 8),
        /// pageIndex 3 gives m = 4, which returns true; pageIndex 4 gives m = 5, which returns
        /// false.
        /// </summary>
        public bool InRange(int pageIndex)
        {
            Int32 m = pageIndex + 1;

            switch (_masterRange)
            {
                case MasterRange.Even:
                    if (m % 2 != 0)
                    {
                        return false;
                    }
                    break;

                case MasterRange.Odd:
                    if (m % 2 == 0)
                    {
                        return false;
                    }
                    break;

                default:
                    // An empty Ranges collection means no page-number limit. Otherwise a match in
                    // any one range is enough.
                    if (_ranges.Count == 0)
                    {
                        return true;
                    }
                    foreach (Range range in _ranges)
                    {
                        if (range.Contains(m))
                        {
                            return true;
                        }
                    }
                    return false;
            }

            if (_ranges.Count == 0)
            {
                return true;
            }
            foreach (Range range in _ranges)
            {
                if (range.Contains(m))
                {
                    return true;
                }
            }
            return false;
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
            get { return ElementType.Decoration; }
        }
    }
}
