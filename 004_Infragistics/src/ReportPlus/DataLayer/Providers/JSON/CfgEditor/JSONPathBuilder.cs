/*
 * Builds a JSONPath string in the bracket form that JSONPathExpression parses, starting from "$".
 * Each method appends to the same instance and returns it, so calls can be chained.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor {

public class JSONPathBuilder {
    private string _path = "$";

    public string Path {
        get { return _path; }
    }

    public JSONPathExpression PathExpression {
        get { return JSONPathExpression.Parse(_path); }
    }

    /**
     * Creates a new JSONPathBuilder starting at the root.
     */
    public static JSONPathBuilder Root() {
        return new JSONPathBuilder();
    }

    /// <summary>
    /// Backslashes are escaped before quotes; in the reverse order the added backslashes would be
    /// escaped again. A key a'b becomes ['a\'b'].
    /// </summary>
    public JSONPathBuilder ChildWithKey(string name) {
        _path += "['" +
                 name.Replace("\\", "\\\\")
                     .Replace("'", "\\'")
                 + "']";
        return this;
    }

    public JSONPathBuilder ChildWithIndex(int index) {
        _path += "[" + index + "]";
        return this;
    }

    public JSONPathBuilder Child(object o) {
        if (o is string) {
            return ChildWithKey((string) o);
        }
        if (o == JSONPathExpression.ANY) {
            return Any();
        }
        if (o == JSONPathExpression.PROP) {
            return Prop();
        }
        // Any value that is not a string or a sentinel is unboxed as an int?, so a boxed value of
        // another type throws InvalidCastException.
        return ChildWithIndex(NativeDataLayerUtility.UnwrapInt((int?) o));
    }

    public JSONPathBuilder Any() {
        _path += "[*]";
        return this;
    }

    public JSONPathBuilder Prop() {
        // "~" is terminal: the parser adds PROP and stops reading at this character.
        _path += "~";
        return this;
    }
}
}
