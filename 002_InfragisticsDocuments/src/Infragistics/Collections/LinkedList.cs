namespace Infragistics.Collections
{
    /// <summary>
    /// Represents a doubly linked list.
    /// </summary>
    internal class LinkedList
    {
        private LinkedListNode _first;
        private LinkedListNode _last;

        /// <summary>
        /// Gets the first node.
        /// </summary>
        public LinkedListNode First
        {
            get { return _first; }
            internal set { _first = value; }
        }
        /// <summary>
        /// Gets the last node.
        /// </summary>
        public LinkedListNode Last
        {
            get { return _last; }
            internal set { _last = value; }
        }

        /// <summary>
        /// Without resetNodes only the ends are dropped and the nodes keep stale links. With it,
        /// each node is detached from the tail until the list is empty.
        /// </summary>
        internal void Clear(bool resetNodes = false)
        {
            if (resetNodes)
            {
                while (_last != null)
                    _last.Remove();
            }
            else
                _first = _last = null;
        }
    }
}
