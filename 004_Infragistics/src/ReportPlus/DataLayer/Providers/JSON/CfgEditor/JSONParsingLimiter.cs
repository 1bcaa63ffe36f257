/*
 * Wraps another push-parser handler and forwards its events until a node budget is reached. Value
 * events and container starts each count as one node; keys and container ends are not counted.
 * When the budget is hit, every still-open container is closed on the wrapped handler, innermost
 * first, using a stack of container kinds. The stop callback then runs, followed by
 * DidEndDocument. From then on, every event except DidStartDocument is ignored, so the wrapped
 * handler still sees a balanced, properly ended document.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor {

public class JSONParsingLimiter : JsonPushEventHandler {

    /// <summary>
    /// Marker objects pushed onto the container stack; they are compared by reference to choose
    /// DidEndArray or DidEndDictionary.
    /// </summary>
    private static readonly object ARRAY = new object();
    private static readonly object DICTIONARY = new object();

    private JsonPushEventHandler _wrappedHandler;
    private ExecutionBlock _parsingStoppedCallback;
    private int _maxNumberOfNodesToRead;
    private int _nodesCount;
    private bool _parsingStopped;
    private CPList _containerStack = new CPList();

    public JSONParsingLimiter(JsonPushEventHandler wrappedHandler,
                              ExecutionBlock parsingStoppedCallback,
                              int maxNumberOfNodesToRead) {
        _wrappedHandler = wrappedHandler;
        _parsingStoppedCallback = parsingStoppedCallback;
        _maxNumberOfNodesToRead = maxNumberOfNodesToRead;
    }

    private void CheckLimit() {
        _nodesCount++;
        // The check runs after the event has been forwarded, so the node that reaches the limit is
        // still delivered. With a limit of 3, the sequence start-dictionary (1), key, string (2),
        // start-array (3) stops here. The stack [DICTIONARY, ARRAY] then closes the array, then
        // the dictionary, and the callback runs before DidEndDocument.
        if (_nodesCount >= _maxNumberOfNodesToRead) {
            _parsingStopped = true;
            for (int i = _containerStack.Count - 1; i >= 0; i--) {
                if (_containerStack[i] == ARRAY) {
                    _wrappedHandler.DidEndArray();
                } else {
                    _wrappedHandler.DidEndDictionary();
                }
            }
            _parsingStoppedCallback();
            _wrappedHandler.DidEndDocument();
        }
    }

    public void DidAddBoolean(bool value) {
        if (_parsingStopped) return;
        _wrappedHandler.DidAddBoolean(value);
        CheckLimit();
    }

    public void DidAddFloat(double value) {
        if (_parsingStopped) return;
        _wrappedHandler.DidAddFloat(value);
        CheckLimit();
    }

    public void DidAddInteger(long value) {
        if (_parsingStopped) return;
        _wrappedHandler.DidAddInteger(value);
        CheckLimit();
    }

    public void DidAddNull() {
        if (_parsingStopped) return;
        _wrappedHandler.DidAddNull();
        CheckLimit();
    }

    public void DidAddString(string value) {
        if (_parsingStopped) return;
        _wrappedHandler.DidAddString(value);
        CheckLimit();
    }

    public void DidEndArray() {
        if (_parsingStopped) return;
        // Pops before forwarding and relies on the parser sending balanced start and end events.
        _containerStack.RemoveAt(_containerStack.Count - 1);
        _wrappedHandler.DidEndArray();
    }

    public void DidEndDictionary() {
        if (_parsingStopped) return;
        _containerStack.RemoveAt(_containerStack.Count - 1);
        _wrappedHandler.DidEndDictionary();
    }

    public void DidEndDocument() {
        // Once stopped, the real end of the document is swallowed, so the wrapped handler receives
        // DidEndDocument only once.
        if (_parsingStopped) return;
        _wrappedHandler.DidEndDocument();
    }

    public void DidMapKey(string key) {
        if (_parsingStopped) return;
        _wrappedHandler.DidMapKey(key);
    }

    public void DidStartArray() {
        if (_parsingStopped) return;
        _wrappedHandler.DidStartArray();
        _containerStack.Add(ARRAY);
        CheckLimit();
    }

    public void DidStartDictionary() {
        if (_parsingStopped) return;
        _wrappedHandler.DidStartDictionary();
        _containerStack.Add(DICTIONARY);
        CheckLimit();
    }

    public void DidStartDocument() {
        // Not gated, because parsing cannot have stopped before the document starts.
        _wrappedHandler.DidStartDocument();
    }
}
}
