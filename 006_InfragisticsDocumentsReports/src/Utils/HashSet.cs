using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Utils
{
    /// <summary>
    /// A fast lookup set of object
    /// </summary>
    public class HashSet<T>
    {
        /// <summary>
        /// The bucket count is fixed when the set is created and never grows, so chains get longer
        /// as items are added.
        /// </summary>
        private int _capacity;
        private HashSetEntry[] _buffer;
        private int _count;
        private IEqualityComparer<T> _comparer;

        /// <summary>
        /// Initializes a new instance of the <see cref="HashSet&lt;T&gt;"/> class.
        /// </summary>
        public HashSet()
            : this(10, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="HashSet&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        public HashSet(IEqualityComparer<T> comparer)
            : this(10, comparer)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="HashSet&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="capacity">The capacity.</param>
        public HashSet(int capacity)
            : this(capacity, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="HashSet&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="capacity">The capacity.</param>
        /// <param name="comparer">The comparer.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public HashSet(int capacity, IEqualityComparer<T> comparer)
        {
            // At least one bucket is needed, because the bucket is chosen as hash % capacity and
            // zero would divide by zero.
            if (capacity < 1)
            {
                throw new ArgumentOutOfRangeException("capacity", "[1, ...]");
            }

            this._capacity = capacity;
            this._buffer = new HashSetEntry[_capacity];

            if (comparer != null)
            {
                this._comparer = comparer;
            }
            else
            {
                // When no comparer is given, the type's own Equals and GetHashCode are used.
                this._comparer = EqualityComparer<T>.Default;
            }
        }

        /// <summary>
        /// Gets the comparer.
        /// </summary>
        /// <value>The comparer.</value>
        public IEqualityComparer<T> Comparer
        {
            get
            {
                return this._comparer;
            }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get { return this._count; }
        }
        /// <summary>
        /// Gets the items in set
        /// </summary>
        /// <value>The items.</value>
        public List<T> Items
        {
            get
            {
                List<T> list = new List<T>(this._count);

                // Items come out in bucket order and then chain order, not in the order they were
                // added.
                for (int i = 0; i < this._capacity; i++)
                {
                    HashSetEntry entry = this._buffer[i];

                    if (entry != null)
                    {
                        list.Add(entry.Item);
                        entry = entry.Next;

                        while (entry != null)
                        {
                            list.Add(entry.Item);
                            entry = entry.Next;
                        }
                    }
                }

                return list;
            }
        }
        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <exception cref="System.ArgumentNullException">item</exception>
        public void Add(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // The hash is cast to uint before the modulo so that negative hash codes still give a
            // bucket in 0..capacity-1; for example -1 becomes 4294967295, and 4294967295 % 10 is
            // 5.
            int hash = ((int)(((uint)this._comparer.GetHashCode(item)) % _capacity));
            HashSetEntry entry = _buffer[hash];

            if (entry == null)
            {
                this._buffer[hash] = new HashSetEntry(item);
                this._count++;
                return;
            }

            HashSetEntry tail = null;

            while (entry != null)
            {
                // If an equal item is already present, the set and Count stay unchanged.
                if (this._comparer.Equals(item, entry.Item))
                {
                    return;
                }

                tail = entry;
                entry = entry.Next;
            }

            // The loop has run at least once because the bucket head was not null, so tail is set
            // here.
            tail.Next = new  HashSetEntry(item);
            this._count++;
        }
        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // When the set is empty the bucket scan is skipped; the capacity is kept.
            if (this._count > 0)
            {
                for (int i = 0; i < this._capacity; i++)
                {
                    this._buffer[i] = null;
                }

                _count = 0;
            }
        }
        /// <summary>
        /// Determines whether the specified item contains item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        ///   <c>true</c> if the specified item contains item; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">item</exception>
        public bool Contains(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            int hash = ((int)(((uint)this._comparer.GetHashCode(item)) % _capacity));
            HashSetEntry entry = _buffer[hash];

            while (entry != null)
            {
                if (this._comparer.Equals(item, entry.Item))
                {
                    return true;
                }

                entry = entry.Next;
            }

            return false;
        }
        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <exception cref="System.ArgumentNullException">item</exception>
        public void Remove(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            int hash = ((int)(((uint)this._comparer.GetHashCode(item)) % _capacity));
            HashSetEntry entry = this._buffer[hash];

            if (entry == null)
            {
                return;
            }

            HashSetEntry parent = null;

            while (entry != null)
            {
                if (this._comparer.Equals(item, entry.Item))
                {
                    // A match at the head of the chain has no parent, so the bucket slot itself is
                    // moved to the next entry.
                    if (!object.ReferenceEquals(entry, _buffer[hash]))
                    {
                        parent.Next = entry.Next;
                    }
                    else
                    {
                        this._buffer[hash] = entry.Next;
                    }

                    this._count--;
                    return;
                }

                parent = entry;
                entry = entry.Next;
            }
        }

        /// <summary>
        /// HashSetEntry
        /// </summary>
        public class HashSetEntry
        {
            private T _item;
            private HashSetEntry _next;

            /// <summary>
            /// Initializes a new instance of the <see cref="HashSetEntry"/> class.
            /// </summary>
            public HashSetEntry()
                : this(default(T))
            {
            }
            /// <summary>
            /// Initializes a new instance of the <see cref="HashSetEntry"/> class.
            /// </summary>
            /// <param name="item">The item.</param>
            public HashSetEntry(T item)
            {
                this._item = item;
            }

            /// <summary>
            /// Gets or sets the item.
            /// </summary>
            /// <value>The item.</value>
            public T Item
            {
                get
                {
                    return this._item;
                }
                set
                {
                    this._item = value;
                }
            }

            /// <summary>
            /// Gets or sets the next.
            /// </summary>
            /// <value>The next.</value>
            public HashSetEntry Next
            {
                get
                {
                    return this._next;
                }
                set
                {
                    this._next = value;
                }
            }
        }
    }
}
