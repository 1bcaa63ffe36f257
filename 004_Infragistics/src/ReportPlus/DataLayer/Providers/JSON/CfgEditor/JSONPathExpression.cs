/*
 * A parsed JSONPath kept both as a string and as a list of segments. String segments are keys,
 * numeric segments are array indexes, ANY stands for [*] and PROP for a trailing ~. Setting
 * JSONPath reparses the string with a character state machine. Every method that derives a path
 * either builds a string and reparses it, or edits a copy of the segments and regenerates the
 * string through JSONPathBuilder, which keeps the two forms in sync. The comparison methods differ
 * on purpose: some treat ANY as a wildcard and others require exact equality.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor {

public class JSONPathExpression {

    /// <summary>
    /// Sentinels compared by reference. In Contains and PrefixContaining, ANY matches any segment
    /// except PROP.
    /// </summary>
    public static readonly object ANY = new object();
    public static readonly object PROP = new object();

    private const int s0_PATH = 0;
    private const int s1_AFTER_OPEN_BRACKET = 1;
    private const int s2_IN_NUMERIC_INDEX = 2;
    private const int s3_IN_ALPHANUMERIC_INDEX = 3;
    private const int s31_IN_ESCAPE = 31;
    private const int s4_AFTER_AN_INDEX = 4;
    private const int s5_IN_ANY = 5;

    private string _jsonPath;
    private CPList _segments;

    public static JSONPathExpression Parse(string jsonPath) {
        return new JSONPathExpression() {
            JSONPath = jsonPath,
        };
    }

    public string JSONPath {
        get { return _jsonPath; }
        set {
            _jsonPath = value;
            CreateComponentsFromPathStr();
        }
    }

    /// <summary>
    /// Counts the leading segments the two paths share: numbers compared by value, strings with
    /// Equals, and sentinels by reference. $['a'][0]['b'] and $['a'][0]['c'] give 2; $ and anything
    /// give 0.
    /// </summary>
    public int CommonPathLength(JSONPathExpression other) {
        int i = 0;
        int n = Math.Min(_segments.Count, other._segments.Count);
        for (int k = 0; k < n; i++, k++) {
            var left = _segments[k];
            var right = other._segments[k];
            if (NativeDataLayerUtility.IsNumber(left)) {
                if (!NativeDataLayerUtility.IsNumber(right)) {
                    break;
                }
                if (NativeDataLayerUtility.UnwrapInt((int?) left) == NativeDataLayerUtility.UnwrapInt((int?) right)) {
                    continue;
                }
                break;
            } else if (left is string) {
                if (left.Equals(right)) {
                    continue;
                }
                break;
            } else if (left != right) {
                break;
            }
        }
        return i;
    }

    public int Depth {
        get { return _segments.Count; }
    }

    /// <summary>
    /// Index of the last [*] segment, or -1 when there is none. Equals is reference equality for
    /// the sentinel, so no key or index ever matches.
    /// </summary>
    public int LastAnyDepth {
        get {
            for (int i = _segments.Count - 1; i >= 0; i--) {
                if (_segments[i].Equals(ANY)) return i;
            }
            return -1;
        }
    }

    public object LastSegment {
        get {
            if (_segments.Count == 0) {
                return null;
            }
            return (object) _segments[_segments.Count - 1];
        }
    }

    public int SegmentsCount {
        get { return _segments.Count; }
    }

    public bool IsRoot {
        get { return _segments.Count == 0; }
    }

    public object Segment(int i) {
        return _segments[i];
    }

    /// <summary>
    /// Replaces every numeric segment at index upToDepth or lower with [*] and copies the rest. For
    /// $['a'][0]['b'][2] with upToDepth 1 this gives $['a'][*]['b'][2].
    /// </summary>
    public JSONPathExpression PathBySelectingAllIndexes(int upToDepth) {
        JSONPathBuilder from = JSONPathBuilder.Root();
        for (int i = 0; i < _segments.Count; i++) {
            object obj = _segments[i];
            if (i <= upToDepth && NativeDataLayerUtility.IsNumber(obj)) {
                from.Any();
            } else {
                from.Child(obj);
            }
        }
        return JSONPathExpression.Parse(from.Path);
    }

    /// <summary>
    /// Keeps the first depth segments; depth 0 gives "$", and a depth above SegmentsCount throws
    /// from the list indexer.
    /// </summary>
    public JSONPathExpression PathTruncatedAtDepth(int depth) {
        JSONPathBuilder from = JSONPathBuilder.Root();
        for (int i = 0; i < depth; i++) {
            from.Child(_segments[i]);
        }
        return JSONPathExpression.Parse(from.Path);
    }

    /// <summary>
    /// Exact prefix test with Equals, so [*] matches only [*] here, unlike Contains.
    /// </summary>
    public bool HasPrefix(JSONPathExpression other) {
        if (_segments.Count < other._segments.Count) return false;
        for (int j = 0; j < other._segments.Count; j++) {
            if (!_segments[j].Equals(other._segments[j])) {
                return false;
            }
        }
        return true;
    }

    /**
        * Checks whether this path contains the other path.
        * <p>
        * For example <code>$.glossary.pages[*]</code> contains
        * <code>$.glossary.pages[0]</code>, but not the opposite.
        *
        * @param other the path with which comparison is made
        * @return true if this path contains the other path
        */
    public bool Contains(JSONPathExpression other) {
        // Paths of different lengths never contain each other, even when one ends in [*].
        if (_segments.Count != other._segments.Count) {
            return false;
        }
        for (int i = 0; i < _segments.Count; i++) {
            object left = _segments[i];
            object right = other._segments[i];
            if (!SegmentContains(left, right)) {
                return false;
            }
        }
        return true;
    }

    private static bool SegmentContains(object segment, object other) {
        if (segment == ANY) {
            return other != PROP;
        }
        return segment.Equals(other);
    }

    /// <summary>
    /// depth is 1-based: for $['a'][3], depth 2 gives $['a'][*]. The change is made on a reparsed
    /// copy, so this path is unchanged.
    /// </summary>
    public JSONPathExpression PathByReplacingSegmentWithAny(int depth) {
        JSONPathExpression result = JSONPathExpression.Parse(this.JSONPath);
        result._segments[depth - 1] = ANY;
        result.CreatePathStrFromComponents();
        return result;
    }

    /// <summary>
    /// Character 0 is skipped and assumed to be '$'. Outside brackets only '[' or '~' may follow,
    /// and '~' adds PROP and ends parsing. For $['x'][2][*], the parser goes through states
    /// 1→3→4→0, 1→2→0 and 1→5→0, adding "x", 2 and ANY.
    /// </summary>
    private void CreateComponentsFromPathStr() {
        _segments = new CPList();
        int state = 0;
        int openBracketIdx = -1;
        for (int i = 1; i < _jsonPath.Length; i++) {
            char c = _jsonPath[i];
            if (state == s0_PATH) {
                if (c == '~') {
                    _segments.Add(PROP);
                    return;
                } else if (c == '[') {
                    openBracketIdx = i;
                    state = s1_AFTER_OPEN_BRACKET;
                } else {
                    throw new System.Exception("Unexpected character at " + i + " '" + c + "'");
                }
            } else if (state == s1_AFTER_OPEN_BRACKET) {
                if (c >= '0' && c <= '9') {
                    state = s2_IN_NUMERIC_INDEX;
                } else if (c == '\'') {
                    state = s3_IN_ALPHANUMERIC_INDEX;
                } else if (c == '*') {
                    state = s5_IN_ANY;
                } else {
                    throw new System.Exception("Unexpected char " + c + " inside [] at " + openBracketIdx);
                }
            } else if (state == s2_IN_NUMERIC_INDEX) {
                if (c == ']') {
                    state = s0_PATH;
                    // Converts the digits between '[' and ']' to an int, with -1 as the fallback.
                    _segments.Add(NativeDataLayerUtility.WrapInt(NativeStringUtility.ConvertToInt(NativeStringUtility
                        .SubstringToIndex(_jsonPath, openBracketIdx + 1, i), -1)));
                } else if (c < '0' || c > '9') {
                    throw new System.Exception("Expected digits or ] at " + i);
                }
            } else if (state == s3_IN_ALPHANUMERIC_INDEX) {
                if (c == '\'') {
                    state = s4_AFTER_AN_INDEX;
                } else if (c == '\\') {
                    // An escape consumes the next character, so \' does not close the key; only \'
                    // and \\ are accepted.
                    state = s31_IN_ESCAPE;
                }
            } else if (state == s31_IN_ESCAPE) {
                if (c == '\'' || c == '\\') {
                    state = s3_IN_ALPHANUMERIC_INDEX;
                    continue;
                }
                throw new System.Exception("Invalid escape sequence \\" + c);
            } else if (state == s4_AFTER_AN_INDEX) {
                if (c == ']') {
                    state = s0_PATH;
                    // Takes the text between the quotes and undoes the escaping
                    // JSONPathBuilder.ChildWithKey applies, so the key a\'b reads back as a'b.
                    string val = NativeStringUtility.SubstringToIndex(_jsonPath, openBracketIdx + 2, i - 1);
                    val = val.Replace("\\\\", "\\").Replace("\\'", "'");
                    _segments.Add(val);
                } else {
                    throw new System.Exception("expected ] at position " + i + " but found " + c);
                }
            } else if (state == s5_IN_ANY) {
                if (c == ']') {
                    state = s0_PATH;
                    _segments.Add(ANY);
                } else {
                    throw new System.Exception("expected ] at position " + i + " but found " + c);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the string through the builder so that keys are escaped exactly as in paths built
    /// directly.
    /// </summary>
    private void CreatePathStrFromComponents() {
        JSONPathBuilder b = JSONPathBuilder.Root();
        for (int i = 0; i < _segments.Count; i++) {
            b.Child(_segments[i]);
        }
        this._jsonPath = b.Path;
    }

    public JSONPathExpression PathByReplacingSegmentWithValue(int depth, object include) {
        // Only a string key or a boxed int index is accepted; any other value returns null. depth
        // is 1-based, as in PathByReplacingSegmentWithAny.
        if (include is string || include is int) {
            JSONPathExpression result = JSONPathExpression.Parse(this.JSONPath);
            result._segments[depth - 1] = include;
            result.CreatePathStrFromComponents();
            return result;
        }
        return null;
    }

    /// <summary>
    /// Keeps the longest leading run where each segment of this path contains the other's; i ends
    /// one below the number of matches. For this $['a'][*]['b'] and other $['a'][4]['c'], two
    /// segments match and the result is $['a'][*]. With no match the result is "$".
    /// </summary>
    public JSONPathExpression PrefixContaining(JSONPathExpression other) {
        int i = -1;
        for (int j = 0; j < Math.Min(this._segments.Count, other._segments.Count); j++) {
            object left = Segment(j);
            object right = other.Segment(j);
            if (!SegmentContains(left, right)) {
                break;
            }
            i++;
        }
        return PathTruncatedAtDepth(i + 1);
    }

    /// <summary>
    /// Takes prefix's segments, then this path's segments beyond prefix's length. For this
    /// $['a'][*]['b'] and prefix $['a'][3], the result is $['a'][3]['b']. If prefix is longer, the
    /// result equals prefix.
    /// </summary>
    public JSONPathExpression PathByReplacingPrefix(JSONPathExpression prefix) {
        JSONPathExpression r = new JSONPathExpression();
        r._segments = new CPList();
        for (int i = 0; i < prefix.SegmentsCount; i++) {
            r._segments.Add(prefix._segments[i]);
        }
        for (int i = prefix.SegmentsCount; i < this.SegmentsCount; i++) {
            r._segments.Add(this._segments[i]);
        }
        r.CreatePathStrFromComponents();
        return r;
    }

    public JSONPathExpression PathByAddingSegmentWithValue(object v) {
        // Appends to a copy of the segment list, so this expression is left unchanged; values
        // other than a string or a boxed int return null.
        if (v is string || v is int) {
            JSONPathExpression r = new JSONPathExpression() {
                _segments = ArrayUtility.CopyCPList(_segments),
            };
            r._segments.Add(v);
            r.CreatePathStrFromComponents();
            return r;
        }
        return null;
    }

    public JSONPathExpression PathByAddingSegmentWithAny() {
        JSONPathExpression r = new JSONPathExpression() {
            _segments = ArrayUtility.CopyCPList(_segments),
        };
        r._segments.Add(ANY);
        r.CreatePathStrFromComponents();
        return r;
    }

    public JSONPathExpression PathByAddingSegmentWithProp() {
        JSONPathExpression r = new JSONPathExpression() {
            _segments = ArrayUtility.CopyCPList(_segments),
        };
        r._segments.Add(PROP);
        r.CreatePathStrFromComponents();
        return r;
    }

    public override string ToString() {
        return _jsonPath;
    }

    /// <summary>
    /// Keeps only the last segment and turns every earlier one into [*]: $['a'][0]['b'] becomes
    /// $[*][*]['b'], and the root stays "$".
    /// </summary>
    public JSONPathExpression PathByReplacingMiddleSegmentsWithAny() {
        JSONPathBuilder builder = JSONPathBuilder.Root();
        for (int i = 0; i < _segments.Count - 1; i++) {
            builder.Any();
        }
        if (_segments.Count > 0) {
            builder.Child(LastSegment);
        }
        return JSONPathExpression.Parse(builder.Path);
    }
}
}
