/*
 * Builds JSONTreeNode trees from a JSON stream by push parsing. JSONTreeFactory.JSONTree runs
 * JsonPushParser with a JSONTreeParserEventHandler. That handler keeps a stack of open containers:
 * a start event creates an array or dictionary node, as the root when the stack is empty or else
 * as a child of the top node under the last mapped key. Scalar events add leaves to the top node,
 * and end events pop it. JSONTreeStreamSource feeds its stream to any given handler, with no error
 * handler.
 */
using System.IO;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor
{
    public class JSONTreeFactory
    {
        public static JSONTree JSONTree(MemoryStream data, ErrorBlock errorHandler)
        {
            JSONTreeParserEventHandler eventHandler = new JSONTreeParserEventHandler();
            JsonPushParser.Parse(data, eventHandler, errorHandler);
            // TreeRoot is set only when a container starts, so it is null if the parse opened no
            // array or dictionary.
            return new JSONTree(eventHandler.TreeRoot);
        }

    }


    public class JSONTreeParserEventHandler : JsonPushEventHandler
    {
        private JSONTreeNode _root;
        private string _lastKey;
        /// <summary>
        /// Stack of open containers; the last entry is the innermost one, and scalar events add to
        /// it.
        /// </summary>
        private CPList _nodeStack = new CPList();

        private JSONTreeNode LastNode
        {
            get
            {
                return _nodeStack.Count > 0 ? (JSONTreeNode)_nodeStack[_nodeStack.Count - 1] : null;
            }
        }

        public JSONTreeNode TreeRoot
        {
            get
            {
                return _root;
            }
        }

        public void DidAddBoolean(bool value)
        {
            // The int 1 or 0 binds to the AddChild(double, string) overload, so true is stored as
            // a Number node with value 1.0, not as a Boolean node.
            LastNode.AddChild(value ? 1 : 0, _lastKey);
        }

        public void DidAddFloat(double value)
        {
            LastNode.AddChild(value, _lastKey);
        }

        public void DidAddInteger(long value)
        {
            // The long binds to the double overload too, so integers are stored as Number nodes
            // holding doubles.
            LastNode.AddChild(value, _lastKey);
        }

        public void DidAddNull()
        {
            LastNode.AddChildNull(_lastKey);
        }

        public void DidAddString(string value)
        {
            // The key is not cleared here; in a dictionary the next DidMapKey replaces it, and
            // array elements get a null key once a container start or end has cleared it.
            LastNode.AddChild(value, _lastKey);
        }

        public void DidStartArray()
        {
            JSONTreeNode newNode;
            if (LastNode == null)
            {
                // The first container opened becomes the root; only containers can be roots.
                _root = newNode = JSONTreeNode.ArrayNode();
            }
            else
            {
                // A lazy count of -1 marks the new container as fully loaded as it is built.
                newNode = LastNode.AddArrayChild(_lastKey, -1);
                // The key is used up, so the new container's own children do not inherit it.
                _lastKey = null;
            }
            _nodeStack.Add(newNode);
        }

        public void DidEndArray()
        {
            _nodeStack.RemoveAt(_nodeStack.Count - 1);
        }

        public void DidStartDictionary()
        {
            JSONTreeNode newNode;
            if (LastNode == null)
            {
                _root = newNode = JSONTreeNode.DictionaryNode();
            }
            else
            {
                newNode = LastNode.AddDictionaryChild(_lastKey, -1);
                _lastKey = null;
            }
            _nodeStack.Add(newNode);
        }

        public void DidMapKey(string key)
        {
            _lastKey = key;
        }

        public void DidEndDictionary()
        {
            // Clearing the key matters for arrays of dictionaries: in [{"k":1}, 2], the value 2
            // would otherwise be added under key "k".
            _lastKey = null;
            _nodeStack.RemoveAt(_nodeStack.Count - 1);
        }

        public void DidStartDocument()
        {
        }

        public void DidEndDocument()
        {
        }
    }

    public class JSONTreeStreamSource : JSONTreeSource
    {
        private System.IO.MemoryStream _stream;

        public JSONTreeStreamSource(System.IO.MemoryStream stream)
        {
            _stream = stream;
        }

        public void Feed(JsonPushEventHandler eventHandler)
        {
            JsonPushParser.Parse(
                _stream,
                eventHandler, null);
        }
    }
}
