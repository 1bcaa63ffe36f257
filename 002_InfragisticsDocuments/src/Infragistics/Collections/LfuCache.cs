/*
 * Keeps at most Capacity key/value pairs and, when full, evicts an entry with the lowest use
 * count. _keys maps each key to its entry node, and each entry sits in the Caches list of a
 * FrequencyNode. The FrequencyNode groups form _list, with higher counts toward First and
 * frequency 1 at Last. Reads and adds of a key call Promote to move its entry one count up, and
 * eviction takes the tail entry of the tail group.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Infragistics.Collections
{
    /// <summary>
    /// Represents a collection of key/value pairs - least-frequently-used cache.
    /// </summary>
    /// <typeparam name="TKey">The type of the key.</typeparam>
    /// <typeparam name="TValue">The type of the value.</typeparam>
    internal class LfuCache<TKey, TValue>
    {
        private int _capacity;
        private readonly Dictionary<TKey, CacheNode> _keys;
        /// <summary>
        /// Frequencies fall strictly from First to Last and no group is left empty, which
        /// RemoveLast relies on to find an entry to evict.
        /// </summary>
        private LinkedList _list;


        internal LfuCache(int capacity, IEqualityComparer<TKey> keyComparer = null)
        {
            if (keyComparer == null)
                keyComparer = EqualityComparer<TKey>.Default;

            _keys = new Dictionary<TKey, CacheNode>(keyComparer);
            _list = new LinkedList();

            this.Capacity = capacity;
        }
        /// <summary>
        /// Gets or sets the number of cache nodes this cache can hold.
        /// </summary>        
        public int Capacity
        {
            get
            {
                return _capacity;
            }
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException();

                _capacity = value;

                // Shrinking evicts Count minus value entries; for example, Count 5 set to 3 calls
                // RemoveLast twice.
                for (int i = _keys.Count - value; i > 0; i--)
                    this.RemoveLast();
            }
        }
        public int Count
        {
            get { return _keys.Count; }
        }
        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                CacheNode findCache;

                // A hit counts as a use; a miss returns default(TValue) and changes nothing.
                if (_keys.TryGetValue(key, out findCache))
                {
                    value = findCache.Value;

                    this.Promote(findCache);
                }
                else
                    value = default(TValue);

                return value;
            }
        }
        public void Add(TKey key, TValue value)
        {
            CacheNode cache;

            if (_keys.TryGetValue(key, out cache))
            {
                cache.Value = value;
                this.Promote(cache);
                return;
            }

            cache = new CacheNode();
            cache.Key = key;
            cache.Value = value;

            this.Promote(cache);

            _keys.Add(key, cache);

            // The new entry sits at the front of the frequency-1 group, so eviction removes the
            // oldest frequency-1 entry, which is the new one only when it is alone in that group.
            if (_keys.Count > _capacity)
                this.RemoveLast();
        }
        public void Clear()
        {
            _keys.Clear();
            _list.Clear();
        }
        /// <summary>
        /// A new entry (Parent null) joins the frequency-1 group. Otherwise the entry moves into
        /// the previous group when that group is exactly one count higher, or else it gets its own
        /// group at its count plus one.
        /// </summary>
        private void Promote(CacheNode cache)
        {
            FrequencyNode parent = cache.Parent;

            if (parent == null)
            {
                parent = (FrequencyNode)_list.Last;

                if (parent == null || parent.Frequency != 1)
                {
                    parent = new FrequencyNode();
                    parent.Frequency = 1;
                    parent.MoveToLast(_list);
                }
            }
            else
            {
                var previous = (FrequencyNode)parent.Previous;

                // Sole member: groups [3, 1] with the entry alone in 1 become [3, 2] by bumping
                // the count in place; promoting again finds 3 - 1 not above 2, so the entry joins
                // 3 and its old group is dropped.
                if (parent.Caches.First == parent.Caches.Last)
                {
                    if (previous == null || previous.Frequency - 1 > parent.Frequency)
                        parent.Frequency++;
                    else
                    {
                        cache.Remove();
                        parent.Remove();
                        parent = previous;
                    }
                }
                else
                {
                    if (previous == null || previous.Frequency - 1 > parent.Frequency)
                    {
                        FrequencyNode newFrequency = new FrequencyNode { Frequency = parent.Frequency + 1 };
                        newFrequency.MoveBefore(parent);
                        parent = newFrequency;
                    }
                    else
                        parent = previous;

                    cache.Remove();
                }
            }

            cache.Parent = parent;
            // Inserting at the front makes each group's tail the entry promoted longest ago.
            cache.MoveToFirst(parent.Caches);
        }
        public bool Remove(TKey key)
        {
            CacheNode cache;
            bool found = _keys.TryGetValue(key, out cache);

            if (found)
                this.RemoveCache(cache);

            return found;
        }
        private void RemoveCache(CacheNode cache)
        {
            _keys.Remove(cache.Key);
            cache.Remove();

            FrequencyNode parent = cache.Parent;

            // Dropping an emptied group keeps the no-empty-group rule.
            if (parent.Caches.First == null)
                parent.Remove();
        }
        private void RemoveLast()
        {
            var frequency = (FrequencyNode)_list.Last;
            var cache = frequency.Caches.Last;
            this.RemoveCache((CacheNode)cache);
        }

        [DebuggerDisplay("{Frequency}")]
        private class FrequencyNode : LinkedListNode
        {
            internal int Frequency;
            internal readonly LinkedList Caches;

            internal FrequencyNode()
            {
                Caches = new LinkedList();
            }
        }
        [DebuggerDisplay("{Key}, {Value}")]
        private class CacheNode : LinkedListNode
        {
            internal FrequencyNode Parent;
            public TKey Key;
            public TValue Value;
        }
    }
}
