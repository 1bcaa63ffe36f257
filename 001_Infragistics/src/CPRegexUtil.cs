/*
 * Wraps the .NET Regex so callers get matches as CPRegexMatch objects holding an index and a
 * value, with every capture group copied into a CPList.
 */
using System;
using System.Text.RegularExpressions;

namespace Infragistics
{
    /// <summary>
    /// A regular expression whose matches come back as CPRegexMatch objects.
    /// </summary>
    public class CPRegex
    {
        private readonly Regex _regex;

        public CPRegex(string pattern)
        {
            _regex = new Regex(pattern);
        }

        /// <summary>
        /// Every match in input, as a list of CPRegexMatch; group 0 (the whole match) comes first in Groups.
        /// </summary>
        public CPList Matches(string input)
        {
            CPList matches = new CPList();
            foreach (Match match in _regex.Matches(input))
            {
                matches.Add(ToMatch(match));
            }
            return matches;
        }

        /// <summary>
        /// Each match is converted before the evaluator sees it, and the string the evaluator
        /// returns replaces that match's text.
        /// </summary>
        public string Replace(string input, CPRegexMatchEvaluator evaluator)
        {
            return _regex.Replace(input, match => evaluator(ToMatch(match)));
        }

        /// <summary>
        /// Copies groups in the order .NET reports them. A group that did not take part keeps the
        /// zero index and empty value that .NET gives it.
        /// </summary>
        private static CPRegexMatch ToMatch(Match match)
        {
            CPList groups = new CPList(match.Groups.Count);
            foreach (Group group in match.Groups)
            {
                groups.Add(new CPRegexGroup(group.Index, group.Value));
            }
            return new CPRegexMatch(match.Index, match.Value, groups);
        }
    }

    /// <summary>
    /// A match is also its own group 0: Index and Value come from the base class, while Groups
    /// lists every group, including the whole match.
    /// </summary>
    public class CPRegexMatch : CPRegexGroup
    {
        public CPRegexMatch(int index, string value, CPList groups) : base(index, value)
        {
            this.Groups = groups;
        }

        public CPList Groups { get; private set; }
    }

    public class CPRegexGroup
    {
        public CPRegexGroup(int index, string value)
        {
            this.Index = index;
            this.Value = value;
        }

        public int Index { get; private set; }
        
        public string Value { get; private set; }
    }
}
