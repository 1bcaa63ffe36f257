/*
 * Holds the root of a parsed JSON tree and round-trips it to a dictionary under the key "Root".
 * Path lookups are delegated to the root node. An optional BOOLWrapper acts as an out-flag for
 * reporting missing nodes, and callers may pass null.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor {

public class JSONTree {

    private JSONTreeNode _root;

    private static readonly string PROP_ROOT = "Root";

    public JSONTree(JSONTreeNode root) {
        _root = root;
    }

    public JSONTree(Dictionary<string, object> d) {
        _root = new JSONTreeNode(((Dictionary<string, object>) d[PROP_ROOT]));
    }

    public JSONTreeNode Root {
        get { return _root; }
    }

    public Dictionary<string, object> ToJson() {
        return new Dictionary<string, object> {
            { PROP_ROOT, Root.ToJson() },
        };
    }

    /// <summary>
    /// Starts at the depth of the longest prefix of expre that contains nodeExpre and finds the
    /// node there. It then climbs the parents one depth at a time until a node resolves expre plus
    /// [*] relative to the current depth, and returns that depth, or -1 once the root is passed. A
    /// miss reported at any level sets missingNodes.
    /// </summary>
    public int CommonAncestorDepth(JSONPathExpression nodeExpre, JSONPathExpression expre, BOOLWrapper missingNodes) {
        int depth = expre.PrefixContaining(nodeExpre).Depth;
        JSONPathExpression a = expre.PathByAddingSegmentWithAny();
        JSONTreeNode n = SingleNode(nodeExpre.PathTruncatedAtDepth(depth), missingNodes);
        while (n != null) {
            var missing = new BOOLWrapper();
            if (n.SingleNodeRelative(a, depth, missing) != null) {
                return depth;
            }
            if (missing._value) {
                BOOLWrapper.NullSafeSetTrue(missingNodes);
            }
            depth--;
            n = n.Parent;
        }
        return -1;
    }

    public JSONTreeNode SingleNode(JSONPathExpression path, BOOLWrapper missingNodes = null) {
        return _root.SingleNodeRelative(path, 0, missingNodes);
    }
}
}

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor {

/// <summary>
/// Mutable boolean passed by reference so callees can report a condition; NullSafeSetTrue lets
/// callers skip it by passing null.
/// </summary>
public class BOOLWrapper {
    public bool _value;

    public static void NullSafeSetTrue(BOOLWrapper w) {
        if (w == null) return;
        w._value = true;
    }
}
}
