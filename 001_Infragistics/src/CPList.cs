namespace Infragistics
{
    /// <summary>
    /// A list of objects handed to code that only reads it; CPList is passed wherever one is expected.
    /// </summary>
    public class CPReadOnlyList : List<object>
    {
        public CPReadOnlyList()
        {
        }

        public CPReadOnlyList(int capacity) : base(capacity)
        {
        }

        public CPReadOnlyList(IEnumerable<object> items) : base(items)
        {
        }
    }

    /// <summary>
    /// The framework's list of objects.
    /// </summary>
    public class CPList : CPReadOnlyList
    {
        public CPList()
        {
        }

        public CPList(int capacity) : base(capacity)
        {
        }

        public CPList(IEnumerable<object> items) : base(items)
        {
        }

        /// <summary>
        /// Removes every item that other contains.
        /// </summary>
        public void RemoveAllInList(CPList other)
        {
            RemoveAll(item => other.Contains(item));
        }
    }
}
