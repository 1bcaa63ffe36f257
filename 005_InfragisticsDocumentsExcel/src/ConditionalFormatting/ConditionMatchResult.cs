/*
 * Carries the outcome of testing one cell against a condition: whether it matched, plus at most
 * one payload, which is a colour, a data bar layout or an icon. Each payload constructor chains to
 * the private one with true, so any result with a payload counts as a match.
 */
#pragma warning disable 108, 114, 108114

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    internal class ConditionMatchResult
    {
        internal readonly bool Matches;

        private WorkbookColorInfo _color;
        private CellDataBarInfo _databarInfo;
        private CellIconInfo _iconInfo;


        /// <summary>
        /// The shared instances carry no payload, so callers can return them for a plain yes or no
        /// without allocating.
        /// </summary>
        internal static readonly ConditionMatchResult Match = new ConditionMatchResult(true);
        internal static readonly ConditionMatchResult NoMatch = new ConditionMatchResult(false);

        internal ConditionMatchResult(WorkbookColorInfo color) : this(true)
        {
            _color = color;
        }

        internal ConditionMatchResult(CellDataBarInfo databarInfo) : this(true)
        {
            _databarInfo = databarInfo;
        }

        internal ConditionMatchResult(CellIconInfo iconInfo) : this(true)
        {
            _iconInfo = iconInfo;
        }

        /// <summary>
        /// Only the two shared instances and the payload constructors reach this constructor.
        /// </summary>
        private ConditionMatchResult(bool matches)
        {
            this.Matches = matches;
        }

        internal WorkbookColorInfo Color
        {
            get { return _color; }
        }

        internal CellDataBarInfo DatabarInfo
        {
            get { return _databarInfo; }
        }

        internal CellIconInfo IconInfo
        {
            get { return _iconInfo; }
        }
    }
}
