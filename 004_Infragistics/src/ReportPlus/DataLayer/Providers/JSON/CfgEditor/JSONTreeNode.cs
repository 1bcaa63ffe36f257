/*
 * Holds one JSON value as a tree node with a parent link, ordered children, a path, date-time
 * guesses and a JSON round trip. Nodes are made by factory methods and linked by AddChild,
 * AddArrayChild and AddDictionaryChild, which set the child's key, index and parent. Containers
 * may declare a lazy child count larger than the number loaded; AddChildren and ReplaceChild bring
 * in more children later. SingleNodeRelative follows a JSONPathExpression and flags missing nodes
 * when a lookup lands in an unloaded part. Path, the key map and container height are computed on
 * first use and cached. ToJson and the dictionary constructor write and read the same property
 * names.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor
{
    public class JSONTreeNode : IJSONTreeNode
    {
        private static readonly string PROP_INDEX = "Index";
        private static readonly string PROP_KEY = "Key";
        private static readonly string PROP_DATA_TYPE = "DataType";
        private static readonly string PROP_VALUE = "Value";
        private static readonly string PROP_CHILDREN = "Children";
        private static readonly string PROP_CHILD_COUNT_LAZY_LOAD = "ChildCountLazyLoad";
        private static readonly string PROP_GUESSED_DATETIME_FORMAT_FOR_VALUE = "GuessedDateTimeFormatForValue";
        private static readonly string PROP_GUESSED_DATETIME_DATA_TYPE_FOR_VALUE = "GuessedDateTimeDataTypeForValue";
        private static readonly string PROP_GUESSED_DATETIME_FORMAT_FOR_KEY = "GuessedDateTimeFormatForKey";
        private static readonly string PROP_GUESSED_DATETIME_DATA_TYPE_FOR_KEY = "GuessedDateTimeDataTypeForKey";
        /// <summary>
        /// Only containers made by ArrayNode or DictionaryNode get a list; scalar and null nodes
        /// keep it null.
        /// </summary>
        private CPList _orderedEntries;
        /// <summary>
        /// _index stays -1 until the node is added to a parent; a cached height of -1 means it is
        /// not yet computed.
        /// </summary>
        private int _index = -1, _lazyPartialCHeight = -1;
        private string _key;
        [Weak]
        private JSONTreeNode _parent;
        private JSONDataType _jsonDataType;
        private object _value;
        private JSONPathExpression _lazyPath;
        private CPDictionary _lazyEntriesByKey;
        private string _guessedDateTimeFormatForValue;
        private DashboardDataType _guessedDateTimeDataTypeForValue;
        private string _guessedDateTimeFormatForKey;
        private DashboardDataType _guessedDateTimeDataTypeForKey;
        /// <summary>
        /// -1 means no lazy count; otherwise it holds the declared total of children, which may
        /// exceed the number loaded.
        /// </summary>
        private int _childCountLazyLoad = -1;

        private JSONTreeNode()
        {
        }

        /// <summary>
        /// Reads a dictionary written by ToJson. DataType must be present because it is cast
        /// directly; children are rebuilt with this node as their parent. Guessed types are read
        /// only when their format key exists, as ToJson writes them.
        /// </summary>
        public JSONTreeNode(IReadOnlyDictionary<string, Object> json)
        {
            _index = JsonUtility.LoadInt(json, PROP_INDEX);
            if (JsonUtility.ContainsKey(json, PROP_KEY))
            {
                _key = (string)json[PROP_KEY];
            }
            if (JsonUtility.ContainsKey(json, PROP_VALUE))
            {
                _value = json[PROP_VALUE];
            }
            _jsonDataType = DeserializeDataType((string)json[PROP_DATA_TYPE]);
            _orderedEntries = DeserializeChildren(NativeJSONUtility.ConvertJsonArrayToList(NativeDataLayerUtility.GetJsonList(json, PROP_CHILDREN)), this);
            if (JsonUtility.ContainsKey(json, PROP_CHILD_COUNT_LAZY_LOAD))
            {
                _childCountLazyLoad = JsonUtility.LoadInt(json, PROP_CHILD_COUNT_LAZY_LOAD);
            }
            if (JsonUtility.ContainsKey(json, PROP_GUESSED_DATETIME_FORMAT_FOR_VALUE))
            {
                _guessedDateTimeFormatForValue = (string)json[PROP_GUESSED_DATETIME_FORMAT_FOR_VALUE];
                _guessedDateTimeDataTypeForValue = TabularDataSourceConfig.IntToDashboardDataType(JsonUtility.LoadInt(json, PROP_GUESSED_DATETIME_DATA_TYPE_FOR_VALUE));
            }
            if (JsonUtility.ContainsKey(json, PROP_GUESSED_DATETIME_FORMAT_FOR_KEY))
            {
                _guessedDateTimeFormatForKey = (string)json[PROP_GUESSED_DATETIME_FORMAT_FOR_KEY];
                _guessedDateTimeDataTypeForKey = TabularDataSourceConfig.IntToDashboardDataType(JsonUtility.LoadInt(json, PROP_GUESSED_DATETIME_DATA_TYPE_FOR_KEY));
            }
        }

        /// <summary>
        /// Only non-empty strings are tested; when DateTimeFormatMatcher finds a format, both the
        /// format and the matching dashboard type are stored.
        /// </summary>
        private static JSONTreeNode Node(object value, JSONDataType dataType)
        {
            JSONTreeNode node = new JSONTreeNode();
            node._value = value;
            node._jsonDataType = dataType;
            // guess dt
            if (dataType == JSONDataType.String && !CPStringUtility.IsNullOrEmpty(node.StringValue))
            {
                string dtFormat = DateTimeFormatMatcher.FormatForDateTime(node.StringValue);
                if (dtFormat != null)
                {
                    node._guessedDateTimeFormatForValue = dtFormat;
                    node._guessedDateTimeDataTypeForValue = DateTimeFormatMatcher.DashboardTypeTypeForDateTimeFormat(dtFormat);
                }
            }
            return node;
        }

        private static JSONTreeNode JSONTreeNodeNull()
        {
            return new JSONTreeNode { _jsonDataType = JSONDataType.Null };
        }

        public static JSONTreeNode ArrayNode()
        {
            return new JSONTreeNode { _jsonDataType = JSONDataType.Array, _orderedEntries = new CPList() };
        }

        public static JSONTreeNode ArrayNode(int childCountLazyLoad)
        {
            JSONTreeNode array = ArrayNode();
            array._childCountLazyLoad = childCountLazyLoad;
            return array;
        }

        public static JSONTreeNode DictionaryNode()
        {
            return new JSONTreeNode { _jsonDataType = JSONDataType.Dictionary, _orderedEntries = new CPList() };
        }

        public static JSONTreeNode DictionaryNode(int childCountLazyLoad)
        {
            JSONTreeNode dictionary = DictionaryNode();
            dictionary._childCountLazyLoad = childCountLazyLoad;
            return dictionary;
        }

        public int ChildCount
        {
            get
            {
                // With a lazy count of 10 and 3 children loaded this gives 10; without a lazy
                // count and 3 loaded it gives 3. LoadedChildCount always gives the loaded number.
                return _childCountLazyLoad == -1 ? (_orderedEntries == null ? 0 : _orderedEntries.Count) : _childCountLazyLoad;
            }
        }

        /// <summary>
        /// The node counts as fully loaded when no lazy count is set or when at least the declared
        /// count of entries is loaded.
        /// </summary>
        private bool IsFullyLoaded
        {
            get
            {
                return (_childCountLazyLoad == -1) || _childCountLazyLoad <= _orderedEntries.Count;
            }
        }

        public CPList GetOrderedChildren()
        {
            return _orderedEntries;
        }

        public JSONPathExpression Path
        {
            get
            {
                // Only non-root paths are cached; the root builds a fresh root expression on each
                // call.
                if (_lazyPath != null) return _lazyPath;
                if (_parent == null)
                {
                    return JSONPathExpression.Parse(JSONPathBuilder.Root().Path);
                }
                // A child's segment is its key when it has one, else its index: the third element
                // of a root array gets the root path plus 2.
                object segment = _index;
                _lazyPath = _parent.Path.PathByAddingSegmentWithValue(_key != null ? (object)_key : segment);
                return _lazyPath;
            }
        }

        public bool IsContainer
        {
            get
            {
                return _jsonDataType == JSONDataType.Dictionary || _jsonDataType == JSONDataType.Array;
            }
        }

        public bool IsArray
        {
            get
            {
                return _jsonDataType == JSONDataType.Array;
            }
        }

        public bool IsDictionary
        {
            get
            {
                return _jsonDataType == JSONDataType.Dictionary;
            }
        }

        public JSONDataType DataType
        {
            get
            {
                return _jsonDataType;
            }
        }

        public double NumberValue
        {
            get
            {
                // These getters unbox _value, so the stored type must match: numbers from the
                // AddChild overloads are doubles, and BoolValue needs a boxed bool as
                // AddChild(bool, string) stores.
                return (double)_value;
            }
        }

        public string StringValue
        {
            get
            {
                return (string)_value;
            }
        }

        public bool ValueIsNull
        {
            get
            {
                return _jsonDataType == JSONDataType.Null;
            }
        }

        public bool BoolValue
        {
            get
            {
                return (bool)_value;
            }
        }

        public object Value
        {
            get
            {
                return _value;
            }
        }

        public object UserInfo { get; set; }

        public JSONTreeNode Parent
        {
            get
            {
                return _parent;
            }
        }

        public int LoadedChildCount
        {
            get
            {
                return _orderedEntries == null ? 0 : _orderedEntries.Count;
            }
        }

        public JSONTreeNode Child(int index)
        {
            return (JSONTreeNode)_orderedEntries[index];
        }

        /// <summary>
        /// A string segment is looked up as a dictionary key; any other segment is cast to int and
        /// used as a loaded child index.
        /// </summary>
        public JSONTreeNode ChildForSegment(object segment)
        {
            if (segment is string)
            {
                return EntryWithKey((string)segment);
            }
            return Child((int)segment);
        }

        public void ReplaceChild(int index, JSONTreeNode loadedChildNode)
        {
            // Only the parent link is set; the node keeps the key and index it already has.
            loadedChildNode._parent = this;
            _orderedEntries[index] = loadedChildNode;
        }

        public int Index
        {
            get
            {
                return _index;
            }
        }

        public string Key
        {
            get
            {
                return _key;
            }
        }

        /// <summary>
        /// Counts the container levels below this node: a scalar gives -1, a container with no
        /// container children gives 0, and a dictionary holding one array of scalars gives 1. The
        /// value is cached until AddChildren resets it.
        /// </summary>
        public int CHeight
        {
            get
            {
                if (_lazyPartialCHeight == -1)
                {
                    if (!IsContainer)
                    {
                        return -1;
                    }
                    int chMax = -1;
                    if (_orderedEntries != null)
                    {
                        for (int i = 0; i < _orderedEntries.Count; i++)
                        {
                            JSONTreeNode child = (JSONTreeNode)_orderedEntries[i];
                            if (!child.IsContainer) continue;
                            if (chMax < child.CHeight) chMax = child.CHeight;
                        }
                    }
                    _lazyPartialCHeight = chMax + 1;
                }
                return _lazyPartialCHeight;
            }
        }

        public string GuessedDateTimeFormatForValue
        {
            get
            {
                return _guessedDateTimeFormatForValue;
            }
        }

        public DashboardDataType GuessedDateTimeDataTypeForValue
        {
            get
            {
                return _guessedDateTimeDataTypeForValue;
            }
        }

        public string GuessedDateTimeFormatForKey
        {
            get
            {
                return _guessedDateTimeFormatForKey;
            }
        }

        public DashboardDataType GuessedDateTimeDataTypeForKey
        {
            get
            {
                return _guessedDateTimeDataTypeForKey;
            }
        }

        /// <summary>
        /// Walks the path from startingDepth and returns this node when the depth is reached. ANY
        /// returns the first match found depth-first among the loaded children, and PROP ends the
        /// walk at this node. missingNodes is set when a lookup fails where unloaded children could
        /// hold the answer.
        /// </summary>
        public JSONTreeNode SingleNodeRelative(JSONPathExpression path, int startingDepth, BOOLWrapper missingNodes = null)
        {
            if (startingDepth == path.Depth) return this;
            object segment = path.Segment(startingDepth);
            // The segment is compared by reference with the shared ANY and PROP markers.
            if (segment == JSONPathExpression.ANY)
            {
                if (IsContainer)
                {
                    for (int i = 0; i < _orderedEntries.Count; i++)
                    {
                        JSONTreeNode child = (JSONTreeNode)_orderedEntries[i];
                        JSONTreeNode node = child.SingleNodeRelative(path, startingDepth + 1, missingNodes);
                        if (node != null)
                        {
                            return node;
                        }
                    }
                    if (!IsFullyLoaded)
                    {
                        BOOLWrapper.NullSafeSetTrue(missingNodes);
                    }
                }
                return null;
            }
            if (segment == JSONPathExpression.PROP)
            {
                return this;
            }
            JSONTreeNode segmentChild = null;
            if (segment is string)
            {
                segmentChild = EntryWithKey((string)segment);
                // guess has not-loaded node
                if (segmentChild == null && IsDictionary && !IsFullyLoaded)
                {
                    BOOLWrapper.NullSafeSetTrue(missingNodes);
                }
            }
            else if (_jsonDataType == JSONDataType.Array)
            {
                int arrayIdx = (int)segment;
                // With a lazy count of 10 and 3 loaded, index 5 returns null and sets the flag,
                // while index 12 returns null without it.
                if (arrayIdx >= 0 && arrayIdx < _orderedEntries.Count)
                {
                    segmentChild = (JSONTreeNode)_orderedEntries[arrayIdx];
                }
                else if (arrayIdx >= 0 && arrayIdx < _childCountLazyLoad)
                {
                    BOOLWrapper.NullSafeSetTrue(missingNodes);
                }
                // else fall through to null
            }
            if (segmentChild == null)
            {
                return null;
            }
            return segmentChild.SingleNodeRelative(path, startingDepth + 1, missingNodes);
        }

        /// <summary>
        /// Builds the key map on first lookup, for dictionaries only; with duplicate keys the later
        /// child wins. Other node types return null and build no map.
        /// </summary>
        private JSONTreeNode EntryWithKey(string key)
        {
            if (_lazyEntriesByKey == null)
            {
                if (_jsonDataType == JSONDataType.Dictionary)
                {
                    CPDictionary entriesByKey = new CPDictionary();
                    for (int i = 0; i < _orderedEntries.Count; i++)
                    {
                        JSONTreeNode child = (JSONTreeNode)_orderedEntries[i];
                        (entriesByKey)[child.Key] = child;
                    }
                    _lazyEntriesByKey = entriesByKey;
                }
                else
                {
                    return null;
                }
            }
            return (JSONTreeNode)_lazyEntriesByKey.Get(key);
        }

        /// <summary>
        /// Appends nodes that already have their own keys and indexes, then resets the cached
        /// height on this node and every ancestor, since height depends on descendants.
        /// </summary>
        public void AddChildren(CPList children)
        {
            if (children != null)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    AddChildNode((JSONTreeNode)children[i]);
                }
            }
            JSONTreeNode up = this;
            do
            {
                up._lazyPartialCHeight = -1;
                up = up.Parent;
            }
            while (up != null);
        }

        private void AddChildNode(JSONTreeNode child)
        {
            _orderedEntries.Add(child);
            child._parent = this;
            // The key map is updated only if it already exists; otherwise it is built with this
            // child on the next lookup.
            if (_lazyEntriesByKey != null)
            {
                _lazyEntriesByKey[child.Key] = child;
            }
        }

        /// <summary>
        /// The index is the child's position in the list at the time it is added; a non-empty key
        /// is also tested for a date-time format.
        /// </summary>
        private void AddChildInternal(JSONTreeNode child, string key)
        {
            child._key = key;
            child._index = _orderedEntries.Count;
            _orderedEntries.Add(child);
            child._parent = this;
            // guess dt
            if (!CPStringUtility.IsNullOrEmpty(key))
            {
                string dtFormat = DateTimeFormatMatcher.FormatForDateTime(key);
                if (dtFormat != null)
                {
                    child._guessedDateTimeFormatForKey = dtFormat;
                    child._guessedDateTimeDataTypeForKey = DateTimeFormatMatcher.DashboardTypeTypeForDateTimeFormat(dtFormat);
                }
            }
        }

        public void AddChild(string value, string key)
        {
            AddChildInternal(Node(value, JSONDataType.String), key);
        }

        public void AddChild(double value, string key)
        {
            AddChildInternal(Node(value, JSONDataType.Number), key);
        }

        public void AddChild(bool value, string key)
        {
            AddChildInternal(Node(value, JSONDataType.Boolean), key);
        }

        public void AddChildNull(string key)
        {
            AddChildInternal(JSONTreeNodeNull(), key);
        }

        public JSONTreeNode AddArrayChild(string key, int _childCountLazyLoad)
        {
            JSONTreeNode array = ArrayNode();
            AddChildInternal(array, key);
            // The parameter hides the field of the same name; it sets the new child's lazy count,
            // which is -1 when called from the parser.
            array._childCountLazyLoad = _childCountLazyLoad;
            return array;
        }

        public JSONTreeNode AddDictionaryChild(string key, int _childCountLazyLoad)
        {
            JSONTreeNode dictionary = DictionaryNode();
            AddChildInternal(dictionary, key);
            dictionary._childCountLazyLoad = _childCountLazyLoad;
            return dictionary;
        }

        /// <summary>
        /// Index and DataType are always written; the other properties only when set, and children
        /// are serialized recursively. A guessed type is written only together with its format,
        /// which is how the constructor reads it back.
        /// </summary>
        public Dictionary<string, Object> ToJson()
        {
            Dictionary<string, Object> json = new Dictionary<string, Object>();
            // persist metadata
            json[PROP_INDEX] = _index;
            if (_key != null)
            {
                json[PROP_KEY] = _key;
            }
            json[PROP_DATA_TYPE] = SerializeDataType(_jsonDataType);
            if (_value != null)
            {
                json[PROP_VALUE] = _value;
            }
            if (_orderedEntries != null)
            {
                json[PROP_CHILDREN] = SerializeChildren(_orderedEntries);
            }
            if (_childCountLazyLoad != -1)
            {
                json[PROP_CHILD_COUNT_LAZY_LOAD] = _childCountLazyLoad;
            }
            if (_guessedDateTimeFormatForValue != null)
            {
                json[PROP_GUESSED_DATETIME_FORMAT_FOR_VALUE] = _guessedDateTimeFormatForValue;
                json[PROP_GUESSED_DATETIME_DATA_TYPE_FOR_VALUE] = TabularDataSourceConfig.DashboardDataTypeToInt(_guessedDateTimeDataTypeForValue);
            }
            if (_guessedDateTimeFormatForKey != null)
            {
                json[PROP_GUESSED_DATETIME_FORMAT_FOR_KEY] = _guessedDateTimeFormatForKey;
                json[PROP_GUESSED_DATETIME_DATA_TYPE_FOR_KEY] = TabularDataSourceConfig.DashboardDataTypeToInt(_guessedDateTimeDataTypeForKey);
            }
            return json;
        }

        private static string SerializeDataType(JSONDataType jsonDataType)
        {
            switch (jsonDataType)
            {
                case JSONDataType.Array:
                    {
                        return "Array";
                    }

                case JSONDataType.Boolean:
                    {
                        return "Boolean";
                    }

                case JSONDataType.Dictionary:
                    {
                        return "Dictionary";
                    }

                case JSONDataType.Null:
                    {
                        return "Null";
                    }

                case JSONDataType.Number:
                    {
                        return "Number";
                    }

                case JSONDataType.String:
                    {
                        return "String";
                    }
            }
            // Returned for any enum value not listed above.
            return null;
        }

        private static JSONDataType DeserializeDataType(string str)
        {
            if (str == "Array")
            {
                return JSONDataType.Array;
            }
            else
            {
                if (str == "Boolean")
                {
                    return JSONDataType.Boolean;
                }
                else
                {
                    if (str == "Dictionary")
                    {
                        return JSONDataType.Dictionary;
                    }
                    else
                    {
                        if (str == "Null")
                        {
                            return JSONDataType.Null;
                        }
                        else
                        {
                            if (str == "Number")
                            {
                                return JSONDataType.Number;
                            }
                            else
                            {
                                if (str == "String")
                                {
                                    return JSONDataType.String;
                                }
                            }
                        }
                    }
                }
            }
            // Null or unknown type names are read as Null.
            return JSONDataType.Null;
        }

        private static CPList SerializeChildren(CPList children)
        {
            if (children == null)
            {
                return null;
            }
            CPList list = new CPList();
            for (int i = 0; i < children.Count; i++)
            {
                JSONTreeNode child = (JSONTreeNode)children[i];
                list.Add(child.ToJson());
            }
            return list;
        }

        private static CPList DeserializeChildren(CPList array, JSONTreeNode parent)
        {
            if (array == null)
            {
                return null;
            }
            CPList list = new CPList();
            for (int i = 0; i < array.Count; i++)
            {
                JSONTreeNode child = new JSONTreeNode(NativeDataLayerUtility.GetJsonObject(array[i]));
                // The index is taken from the position in the list, replacing the one read from
                // the child's own JSON.
                child._index = i;
                child._parent = parent;
                list.Add(child);
            }
            return list;
        }
    }
}
