/*
 * Keeps at most Capacity key/value pairs and evicts the one used longest ago. A dictionary finds
 * each node by key, and all nodes sit in one linked list ordered from most recent at First to
 * least recent at Last. Reads and adds of an existing key move its node to the front, and
 * evictions take the tail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Infragistics.Collections
{
    /// <summary>
    /// Represents a collection of key/value pairs - least-recently-used cache.
    /// </summary>
    /// <typeparam name="TKey">The type of the key.</typeparam>
    /// <typeparam name="TValue">The type of the value.</typeparam>
    internal class LruCache<TKey, TValue>
    {
        private int _capacity;
        private readonly Dictionary<TKey, LruCacheNode> _keys;
        private LinkedList _list;
        internal LruCache(int capacity, IEqualityComparer<TKey> keyComparer = null)
        {
            if (keyComparer == null)
                keyComparer = EqualityComparer<TKey>.Default;

            _keys = new Dictionary<TKey, LruCacheNode>(keyComparer);
            _list = new LinkedList();

            this.Capacity = capacity;
        }
        /// <summary>
        /// Gets or sets the number of items this cache can hold.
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

                // Shrinking drops Count minus value nodes from the tail, which are the least
                // recently used.
                for (int i = _keys.Count - value; i > 0; i--)
                {
                    var last = (LruCacheNode)_list.Last;

                    _keys.Remove(last.Key);
                    last.Remove();
                }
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
                LruCacheNode cache;

                // A hit moves the node to the front; a miss returns default(TValue) without
                // changing the order.
                if (_keys.TryGetValue(key, out cache))
                {
                    value = cache.Value;
                    cache.MoveToFirst();
                }
                else
                    value = default(TValue);

                return value;
            }
        }
        public void Add(TKey key, TValue value)
        {
            LruCacheNode cache;

            // An existing key keeps its node; only the value changes, and the node becomes most
            // recent.
            if (_keys.TryGetValue(key, out cache))
            {
                cache.Value = value;
                cache.MoveToFirst();
                return;
            }

            cache = new LruCacheNode();
            cache.Key = key;
            cache.Value = value;
            cache.MoveToFirst(_list);

            _keys.Add(key, cache);

            // With capacity 2: add A, add B, then read A gives [A, B]; adding C gives [C, A, B],
            // then B, the tail, is removed from both the dictionary and the list.
            if (_keys.Count > _capacity)
            {
                var lastCache = (LruCacheNode)_list.Last;
                _keys.Remove(lastCache.Key);
                _list.Last.Remove();
            }
        }
        public void Clear()
        {
            _keys.Clear();
            _list.Clear();
        }
        public bool Remove(TKey key)
        {
            LruCacheNode cache;
            bool found = _keys.TryGetValue(key, out cache);

            if (found)
            {
                cache.Remove();
                _keys.Remove(key);
            }

            return found;
        }
        [DebuggerDisplay("{Key}, {Value}")]
        private class LruCacheNode : LinkedListNode
        {
            public TKey Key;
            public TValue Value;
        }
    }
}
