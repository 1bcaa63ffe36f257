/*
 * Provides intrusive doubly linked nodes: each node stores its owning list and its neighbours,
 * while the list keeps only First and Last, which node methods update. Every move method first
 * unlinks the node with Remove, so a node is in at most one list at a time, and then splices it
 * into the target position. The cache classes derive their entry and frequency-group nodes from
 * this type.
 */
using System;

namespace Infragistics.Collections
{
    /// <summary>
    /// Represents a node in a doubly linked list.
    /// </summary>
    internal class LinkedListNode
    {
        /// <summary>
        /// Null while the node is unlinked; Remove uses it to tell whether there is anything to
        /// undo.
        /// </summary>
        private LinkedList _list;
        private LinkedListNode _next;
        private LinkedListNode _previous;

        /// <summary>
        /// Gets the associated list.
        /// </summary>
        internal LinkedList List
        {
            get { return _list; }
        }
        /// <summary>
        /// Gets the next node.
        /// </summary>
        internal LinkedListNode Next
        {
            get { return _next; }
        }
        /// <summary>
        /// Gets the previous node.
        /// </summary>
        internal LinkedListNode Previous
        {
            get { return _previous; }
        }
        /// <summary>
        /// Moves the node after the specified node.
        /// </summary>
        internal void MoveAfter(LinkedListNode other)
        {
            if (other == null)
                throw new ArgumentNullException();

            // Unlinking first lets a node already in a list, even the same one, be moved without
            // leaving stale neighbours.
            this.Remove();

            // When other is the tail, the list's Last must change, so MoveToLast does the splice;
            // if other is in no list, that call throws ArgumentNullException. A middle splice
            // leaves First and Last untouched.
            if (other._next == null)
                this.MoveToLast(other._list);
            else
            {
                other._next._previous = this;
                _next = other._next;

                other._next = this;
                _previous = other;

                _list = other._list;
            }
        }
        /// <summary>
        /// Moves the node before the specified node.
        /// </summary>
        internal void MoveBefore(LinkedListNode other)
        {
            if (other == null)
                throw new ArgumentNullException();

            this.Remove();

            if (other._previous == null)
                this.MoveToFirst(other._list);
            else
            {
                other._previous._next = this;
                _previous = other._previous;

                other._previous = this;
                _next = other;

                _list = other._list;
            }
        }
        /// <summary>
        /// Uses the node's current list, so on an unlinked node it throws ArgumentNullException.
        /// </summary>
        internal void MoveToFirst()
        {
            this.MoveToFirst(_list);
        }
        internal void MoveToFirst(LinkedList list)
        {
            if (list == null)
                throw new ArgumentNullException();

            // A node that is already the head of this list is left alone; otherwise it is unlinked
            // and pushed onto the front, with both ends set when the list was empty.
            if (list != _list || list.First != this)
            {
                this.Remove();

                _list = list;

                if (list.First == null)
                {
                    list.First = list.Last = this;
                    return;
                }

                _next = list.First;
                list.First = this;
                _next._previous = this;
            }
        }
        internal void MoveToLast()
        {
            this.MoveToLast(this.List);
        }
        internal void MoveToLast(LinkedList list)
        {
            if (list == null)
                throw new ArgumentNullException();

            if (list != _list || list.Last != this)
            {
                this.Remove();

                _list = list;

                if (list.Last == null)
                {
                    list.First = list.Last = this;
                    return;
                }

                _previous = list.Last;
                list.Last = this;
                _previous._next = this;
            }
        }
        /// <summary>
        /// Does nothing for an unlinked node; otherwise it bridges the neighbours, moves First or
        /// Last past this node when it was an end, and clears all three links so the node can be
        /// reinserted anywhere.
        /// </summary>
        internal void Remove()
        {
            if (_list != null)
            {
                var list = _list;

                if (_previous != null)
                    _previous._next = _next;

                if (_next != null)
                    _next._previous = _previous;

                if (list.First == this)
                    list.First = _next;

                if (list.Last == this)
                    list.Last = _previous;

                _next = null;
                _previous = null;
                _list = null;
            }
        }
    }
}
