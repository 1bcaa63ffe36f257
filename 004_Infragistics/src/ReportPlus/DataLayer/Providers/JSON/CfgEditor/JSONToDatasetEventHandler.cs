/*
 * Turns push-parser events into flat dataset rows, one per JSON node, each holding its path,
 * parent path, key, position in the parent, type, value and child count. Three parallel stacks
 * describe the open containers: the path, the number of children seen so far, and the key the
 * container was stored under. A leaf row is written as soon as its value arrives. A container row
 * is written when the container ends, once its child count is known, so it follows its
 * descendants. DidStartDocument and DidEndDocument begin and end loading on the storage.
 */
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor {

public class JSONToDatasetEventHandler : JsonPushEventHandler {

    private string _lastKey;
    private IDbDatasetStorage _loader;
    private IDataRow _row;
    private DataLayerErrorBlock _errorHandler;
    private CPList _nodePathStack = new CPList();
    private CPList _nodeChildCountStack = new CPList();
    private CPList _collectionKeyStack = new CPList();

    /// <summary>
    /// Per-row append errors go to this handler, which discards them; only errors from beginning
    /// and ending the load reach the caller's handler.
    /// </summary>
    private DataLayerErrorBlock _appendRowErrorHandler = new DataLayerErrorBlock((e) => {});

    public JSONToDatasetEventHandler(IDbDatasetStorage loader,
                                     IDataRow row,
                                     DataLayerErrorBlock errorHandler) {
        _errorHandler = errorHandler;
        _row = row;
        _loader = loader;
    }

    private JSONPathExpression LastNodePath {
        get {
            if (_nodePathStack.Count <= 0) {
                return null;
            }
            return (JSONPathExpression) _nodePathStack[_nodePathStack.Count - 1];
        }
    }

    private int LastNodeChildCount {
        get {
            if (_nodeChildCountStack.Count <= 0) {
                return 0;
            }
            return (int) _nodeChildCountStack[_nodeChildCountStack.Count - 1];
        }
    }

    private string LastCollectionKey {
        get {
            if (_collectionKeyStack.Count > 0) {
                // Null keys are stored wrapped, because the stack holds a value for every open
                // container; they are unwrapped back to null here.
                object val = NativeDataLayerUtility.UnwrapNull(_collectionKeyStack[_collectionKeyStack.Count - 1]);
                if (val != null) {
                    return (string) val;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Inside a dictionary the pending key becomes the segment. Otherwise the index is the count of
    /// children seen so far: an array at $ that already has 2 children gives $[2].
    /// </summary>
    private JSONPathExpression GetCurrentNodePath() {
        if (_lastKey == null) {
            object index = LastNodeChildCount;
            return LastNodePath.PathByAddingSegmentWithValue(index);
        } else {
            return LastNodePath.PathByAddingSegmentWithValue(_lastKey);
        }
    }

    /// <summary>
    /// Requires an open container, since both the child path and the parent path come from the top
    /// of the stacks.
    /// </summary>
    private void AddChildLeaf() {
        _row = _loader.CreateRow();
        _row.SetStringValue(JSONTreeNodeDataRow.PathIndex, GetCurrentNodePath().JSONPath);
        _row.SetStringValue(JSONTreeNodeDataRow.ParentIndex, LastNodePath.JSONPath);
        _row.SetNumericValue(JSONTreeNodeDataRow.ChildCountIndex, 0);
        if (_lastKey != null) {
            _row.SetStringValue(JSONTreeNodeDataRow.KeyIndex, _lastKey);
        } else {
            _row.SetNullValue(JSONTreeNodeDataRow.KeyIndex);
        }
        _row.SetNumericValue(JSONTreeNodeDataRow.IndexIndex, LastNodeChildCount);
        // Incremented after the index is written, so the first child gets index 0.
        _nodeChildCountStack[_nodeChildCountStack.Count - 1] = LastNodeChildCount + 1;
    }

    public void DidAddBoolean(bool value) {
        AddChildLeaf();
        _row.SetNumericValue(JSONTreeNodeDataRow.DataTypeIndex, JSONTreeNodeDataRow.JSONDataTypeBoolean);
        int b = value ? 1 : 0;
        // Booleans are stored as the numbers 1 and 0.
        _row.SetNumericValue(JSONTreeNodeDataRow.NumberValueIndex, b);
        _row.SetNullValue(JSONTreeNodeDataRow.StringValueIndex);
        _loader.RowFinished(_row, _appendRowErrorHandler);
    }

    public void DidAddFloat(double value) {
        AddChildLeaf();
        _row.SetNumericValue(JSONTreeNodeDataRow.DataTypeIndex, JSONTreeNodeDataRow.JSONDataTypeNumber);
        _row.SetNumericValue(JSONTreeNodeDataRow.NumberValueIndex, value);
        _row.SetNullValue(JSONTreeNodeDataRow.StringValueIndex);
        _loader.RowFinished(_row, _appendRowErrorHandler);
    }

    public void DidAddInteger(long value) {
        AddChildLeaf();
        _row.SetNumericValue(JSONTreeNodeDataRow.DataTypeIndex, JSONTreeNodeDataRow.JSONDataTypeNumber);
        // Integers are stored as doubles, so values beyond 2^53 in magnitude lose precision.
        _row.SetNumericValue(JSONTreeNodeDataRow.NumberValueIndex, NativeDataLayerUtility.ToDouble(value));
        _row.SetNullValue(JSONTreeNodeDataRow.StringValueIndex);
        _loader.RowFinished(_row, _appendRowErrorHandler);
    }

    public void DidAddNull() {
        AddChildLeaf();
        _row.SetNumericValue(JSONTreeNodeDataRow.DataTypeIndex, JSONTreeNodeDataRow.JSONDataTypeNull);
        _row.SetNullValue(JSONTreeNodeDataRow.StringValueIndex);
        _row.SetNullValue(JSONTreeNodeDataRow.NumberValueIndex);
        _loader.RowFinished(_row, _appendRowErrorHandler);
    }

    public void DidAddString(string value) {
        AddChildLeaf();
        _row.SetNumericValue(JSONTreeNodeDataRow.DataTypeIndex, JSONTreeNodeDataRow.JSONDataTypeString);
        _row.SetStringValue(JSONTreeNodeDataRow.StringValueIndex, value);
        _row.SetNullValue(JSONTreeNodeDataRow.NumberValueIndex);
        _loader.RowFinished(_row, _appendRowErrorHandler);
    }

    private void AddCollection() {
        // The first container is the root: its path is "$", it has no key, and the parent count is
        // not touched.
        if (LastNodePath == null) {
            // this is the root node
            _nodePathStack.Add(JSONPathBuilder.Root().PathExpression);
            _nodeChildCountStack.Add(0);
            _collectionKeyStack.Add(NativeDataLayerUtility.WrapNull(null));
        } else {
            // The path is computed before the parent's count is incremented, so it uses this
            // container's index. The key is then saved and cleared so that it does not label the
            // new container's first child.
            _nodePathStack.Add(GetCurrentNodePath());
            _nodeChildCountStack[_nodeChildCountStack.Count - 1] = LastNodeChildCount + 1;
            _nodeChildCountStack.Add(0);
            _collectionKeyStack.Add(NativeDataLayerUtility.WrapNull(_lastKey));
            _lastKey = null;
        }
    }

    private void EndCollection(double type) {
        _row = _loader.CreateRow();
        _row.SetNumericValue(JSONTreeNodeDataRow.DataTypeIndex, type);
        _row.SetNullValue(JSONTreeNodeDataRow.StringValueIndex);
        _row.SetNullValue(JSONTreeNodeDataRow.NumberValueIndex);
        _row.SetStringValue(JSONTreeNodeDataRow.PathIndex, LastNodePath.JSONPath);
        _row.SetNumericValue(JSONTreeNodeDataRow.ChildCountIndex, LastNodeChildCount);
        // Popping first makes the top of the stacks the parent. The parent's count already
        // includes this container from AddCollection, so its index is that count minus 1.
        _nodePathStack.RemoveAt(_nodePathStack.Count - 1);
        _nodeChildCountStack.RemoveAt(_nodeChildCountStack.Count - 1);
        if (LastNodePath == null) {
            _row.SetNumericValue(JSONTreeNodeDataRow.IndexIndex, 0);
            _row.SetNullValue(JSONTreeNodeDataRow.KeyIndex);
            _row.SetNullValue(JSONTreeNodeDataRow.ParentIndex);
        } else {
            _row.SetStringValue(JSONTreeNodeDataRow.ParentIndex, LastNodePath.JSONPath);
            _row.SetNumericValue(JSONTreeNodeDataRow.IndexIndex, LastNodeChildCount - 1);
            if (LastCollectionKey != null) {
                _row.SetStringValue(JSONTreeNodeDataRow.KeyIndex, LastCollectionKey);
            } else {
                _row.SetNullValue(JSONTreeNodeDataRow.KeyIndex);
            }
        }
        // The key stack is popped only after the key has been written to the row.
        _collectionKeyStack.RemoveAt(_collectionKeyStack.Count - 1);
        // Cleared so that a key from inside the closed container does not apply to the parent's
        // next child.
        _lastKey = null;
        _loader.RowFinished(_row, _appendRowErrorHandler);
    }

    public void DidStartArray() {
        AddCollection();
    }

    public void DidEndArray() {
        EndCollection(JSONTreeNodeDataRow.JSONDataTypeArray);
    }

    public void DidStartDictionary() {
        AddCollection();
    }

    public void DidMapKey(string key) {
        _lastKey = key;
    }

    public void DidEndDictionary() {
        EndCollection(JSONTreeNodeDataRow.JSONDataTypeDictionary);
    }

    public void DidStartDocument() {
        _loader.BeginLoading(_errorHandler);
    }

    public void DidEndDocument() {
        _loader.EndLoading(_errorHandler);
    }

}
}
