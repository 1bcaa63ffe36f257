using System;

namespace Infragistics.Documents.Excel.Serialization
{
    /// <summary>
    /// When serializing, the SS serializer utilizes the xl/sharedStrings.xml file. This file serves as a large array of all
    /// string elements used by the document. When the documents string elements are being serialized, instead of serializing
    /// the actual string element value they serialize an index in the shared strings.xml which contains all the string values
    /// This class with be instantiated and utilized to store the index, and thread static fields are used to cache and reuse the objects
    /// as much as possible to prevent clutter.
    /// </summary>
    internal class StringElementIndex
    {
        #region Private Constructor
        /// <summary>
        /// Private so that instances come only from GetOrCreate.
        /// </summary>
        private StringElementIndex(int indexInSharedStringTable)
        {
            this.IndexInSharedStringTable = indexInSharedStringTable;
        }
        #endregion //Private Constructor

        #region GetOrCreate StringElementIndex

        /// <summary>
        /// Reuses this thread's one freed instance if there is one, overwriting its index;
        /// otherwise it allocates. Taking the instance empties the slot.
        /// </summary>
        public static StringElementIndex GetOrCreate(int indexInSharedStringTable)
        {
            StringElementIndex cached;
            if (null != _cachedItem)
            {
                cached = _cachedItem;
                cached.IndexInSharedStringTable = indexInSharedStringTable;
                _cachedItem = null;
            }
            else
            {
                cached = new StringElementIndex(indexInSharedStringTable);
            }
            return cached;
        }
        #endregion // GetOrCreate StringElementIndex

        #region Free

        /// <summary>
        /// Puts this instance in the thread's slot without any check. After Free the caller must
        /// stop using it, because the next GetOrCreate on this thread returns the same object with
        /// a new index. Only one instance is kept, so freeing a second replaces the first.
        /// </summary>
        public void Free()
        {
            _cachedItem = this;
        }
        #endregion //Free

        #region Member Vars

        public int IndexInSharedStringTable;
        /// <summary>
        /// ThreadStatic gives each thread its own slot, starting as null, so no locking is needed.
        /// An instance freed on one thread is reused only on that thread.
        /// </summary>
        [ThreadStatic] private static StringElementIndex _cachedItem;
        #endregion //Member Vars
    }
}
