using System;

namespace Infragistics
{
    /// <summary>
    /// A regex match carrying its captured groups in addition to its own index and value.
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

        /// <summary>
        /// Position where the matched text begins in the searched string.
        /// </summary>
        public int Index { get; private set; }
        
        public string Value { get; private set; }
    }
}
