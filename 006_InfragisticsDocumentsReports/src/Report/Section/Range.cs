/*
 * An inclusive interval of page numbers. An end of -1 makes the range open-ended.
 * Decoration.InRange calls Contains with 1-based page numbers.
 */
using System;


namespace Infragistics.Documents.Reports.Report.Section
{
    class Range : IRange
    {
        private Int32 _start;
        private Int32 _end;


        /// <summary>
        /// The default (1, -1) contains every page number from 1 upward.
        /// </summary>
        public Range()
            : this(1, -1)
        {
        }

        public Range(Int32 start, Int32 end)
        {
            _start = start;
            _end = end;
        }


        public Int32 End
        {
            get
            {
                return _end;
            }
            set
            {
                _end = value;
            }
        }

        public Int32 Start
        {
            get
            {
                return _start;
            }
            set
            {
                _start = value;
            }
        }


        /// <summary>
        /// Example: Range(3, 5) gives 2 → false, 3 and 5 → true, 6 → false. Range(3, -1) contains
        /// 100. A start above a non-negative end contains nothing.
        /// </summary>
        public Boolean Contains(Int32 number)
        {
            if (number >= _start)
            {
                // OfA-12156
                // 'end == -1' is a special value for documents with undetermined number of pages.
                //
                if (_end == -1)
                {
                    return true;
                }
                if (number <= _end)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
