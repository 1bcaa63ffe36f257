/*
 * Collects statistics about a JSON document as a push parser streams it, then proposes tabular
 * configurations for that document. Each container start or end moves _currentDepth and the
 * _currentPath stack. Every value goes to the DepthInfo for its depth, either as an array element
 * or as a column of the enclosing dictionary. After DidEndDocument calls End on each DepthInfo,
 * the query methods turn the groups those objects hold into configuration dictionaries. Each holds
 * an iteration depth, column definitions keyed by relative paths such as "../name", row-id
 * columns, an iteration path filter and a suggested title. SortedConfigurations ranks every
 * suggestion by row count, while MakeBestGuess picks a single group across all depths.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor;
using Infragistics.ReportPlus.DataLayer.Engine.Util;


namespace Infragistics.ReportPlus.DataLayer.Providers.JSON {

public class JSONTabularDataFinder : JsonPushEventHandler {

    public const String COLUMNS_CONFIG_KEY = "columnsConfig";
    public const String CONFIG_KEY = "configuration";
    public const String ROWCOUNT_KEY = "rowCount";
    public const String ITERATION_DEPTH_KEY = "iterationDepth";

    /// <summary>
    /// _currentDepth is the depth of the innermost open container, -1 before the root opens.
    /// Between callbacks _currentPath holds _currentDepth + 1 entries. _depthsInfo holds one
    /// DepthInfo per depth reached, indexed by depth.
    /// </summary>
    private int _currentDepth;
    private JsonPathList _currentPath;
    private CPList _depthsInfo;

    public JSONTabularDataFinder () {
        _currentPath = new JsonPathList ();
        _currentDepth = -1;
        _depthsInfo = new CPList ();
    }

    /// <summary>
    /// Returns one list per depth, in depth order, holding a suggestion for every group at that
    /// depth whose configuration is non-null. A depth with no usable group still yields an empty
    /// list, so the outer index keeps matching the depth.
    /// </summary>
    public CPList ConfigurationsByDepth () {
        CPList configs = new CPList ();
        for ( int i = 0; i < _depthsInfo.Count; i++ ) {
            DepthInfo depthInfo = (DepthInfo) _depthsInfo [i];
            CPList list = new CPList ();
            configs.Add ( list );
            for ( int j = 0; j < depthInfo.groups.Count; j++ ) {
                Group group = (Group) depthInfo.groups [j];
                var sug = Suggestion ( group );
                if ( sug != null ) {
                    list.Add ( NativeDataLayerUtility.WrapNull( sug ) );
                }
            }
        }
        return configs;
    }

    /// <summary>
    /// Flattens the per-depth suggestions and sorts them by rowCount, largest first; equal counts
    /// compare as 0. Example: counts 3, 10, 7 come out as 10, 7, 3.
    /// </summary>
    public CPList SortedConfigurations () {
        CPList configs = new CPList ();
        CPList configsByDepth = ConfigurationsByDepth ();
        for ( int i = 0; i < configsByDepth.Count; i++ ) {
            CPList list = (CPList) configsByDepth [i];
            for ( int j = 0; j < list.Count; j++ ) {
                CPDictionary sug = (CPDictionary) list [j];
                configs.Add ( sug );
            }
        }
        NativeDataLayerUtility.SortList ( configs, ( object a, object b ) => {
            int rowCountA = (int) ( (CPDictionary)a )[ ROWCOUNT_KEY ];
            int rowCountB = (int) ( (CPDictionary)b )[ ROWCOUNT_KEY ];
            return rowCountA > rowCountB ? -1 : ( rowCountA == rowCountB ? 0 : 1 );
        } );
        return configs;
    }

    /// <summary>
    /// Compares each depth's BestGroup, starting from the shallowest. A candidate replaces the
    /// current pick only when BiggerThan says it is larger, so ties stay with the shallower group.
    /// Returns null when no group is found or its configuration has no columns.
    /// </summary>
    public Dictionary<String, Object> MakeBestGuess () {
        Group bestGroup = null;
        for ( int j = 0; j < _depthsInfo.Count; j++ ) {
            DepthInfo depthInfo = (DepthInfo)_depthsInfo [ j ];
            Group groupCandidate = depthInfo.BestGroup;
            if ( bestGroup == null ) {
                bestGroup = groupCandidate;
            }
            else if (groupCandidate != null) {
                if ( groupCandidate.BiggerThan ( bestGroup ) ) {
                    bestGroup = groupCandidate;
                }
            }
        }
        return bestGroup != null ? Configuration ( bestGroup ) : null;
    }

    /// <summary>
    /// Pairs a group's configuration with its row count for ranking; a group whose configuration
    /// comes back null yields no suggestion.
    /// </summary>
    private CPDictionary Suggestion ( Group group ) {
        CPDictionary dict = new CPDictionary ();
        if ( Configuration ( group ) == null )
            return null;
        dict [ CONFIG_KEY ] = Configuration ( group );
        dict [ ROWCOUNT_KEY ] = group.rowCount;
        return dict;
    }

    /// <summary>
    /// Builds the configuration for rows formed by one group. iterationDepth is depth - 1: a group
    /// of objects inside a root array has depth 1 and iterates at 0. Columns are added in a fixed
    /// order. First come the group's own scalars, then scalars from its nested non-array objects.
    /// Last, for each level upward, come the matching ancestor's scalars and its nested objects.
    /// </summary>
    private Dictionary<String, Object> Configuration ( Group group ) {
        if ( group == null )
            return null;
        int depth = group.depth;
        Dictionary<String, Object> config = new Dictionary<String, Object> ();
        config [ ITERATION_DEPTH_KEY ] = depth - 1;
        CPList columnsConfig = new CPList ();
        config [ COLUMNS_CONFIG_KEY ] = columnsConfig;
        AddColumnsToConfig ( group, columnsConfig, "", group );
        AddColumnsFromNestedObjects ( group, columnsConfig, "" );
        String keyPrefixForAncestors = "";
        // Walking upward, the prefix gains one "../" per level: the parent's keys get "../", the
        // grandparent's "../../".
        for ( int i = depth - 1; i >= 0; i-- ) {
            keyPrefixForAncestors += "../";
            DepthInfo depthInfo = (DepthInfo)_depthsInfo [ i ];
            Group ancestorGroup = depthInfo.AncestorGroupMatching ( group );
            if ( ancestorGroup != null ) {
                AddColumnsToConfig ( ancestorGroup, columnsConfig, keyPrefixForAncestors, group );
                ProcessAncestorToFindNestedProps ( ancestorGroup, group, columnsConfig, keyPrefixForAncestors );
            }
        }
        // This is checked before row-id columns are added, so a group with no data columns of its
        // own or inherited yields no configuration.
        if ( columnsConfig.Count == 0 )
            return null;
        AddRowIdColumns ( group, columnsConfig );
        // Each path entry becomes a filter step. A known dictionary key or array index becomes
        // {include: value}, and a cleared entry becomes a null placeholder. Example: [array any,
        // dict "items", array any] gives [null, {include: "items"}, null], and RTrim then drops
        // the trailing null.
        var commonPath = group.commonPathWithAnys;
        if ( commonPath != null && commonPath.Count > 0 ) {
            CPList iterationLevelConfig = new CPList ();
            for ( int i = 0, len = commonPath.Count; i < len; i++ ) {
                JsonPathListEntry entry = commonPath.Get ( i );
                if ( entry.isDictionary ) {
                    String key = entry.key;
                    if ( key == null ) {
                        iterationLevelConfig.Add ( NativeDataLayerUtility.WrapNull( null ) );
                    }
                    else {
                        Dictionary<String, Object> o = new Dictionary<String, Object> ();
                        o [ "include" ] = key;
                        iterationLevelConfig.Add ( o );
                    }
                }
                else if ( entry.isArray ) {
                    int index = entry.index;
                    if ( index > -1 ) {
                        Dictionary<String, Object> o = new Dictionary<String, Object> ();
                        o [ "include" ] = index;
                        iterationLevelConfig.Add ( o );
                    }
                    else {
                        iterationLevelConfig.Add ( NativeDataLayerUtility.WrapNull( null ) );
                    }
                }
            }
            // Only trailing placeholders are removed, so leading and inner nulls keep their
            // positions. If every step was a placeholder, the key is left unset.
            RTrim ( iterationLevelConfig );
            if ( iterationLevelConfig.Count > 0 )
                config [ "iterationLevelConfig" ] = iterationLevelConfig;
        }
        String titleSuggested = TitleSuggested ( config );
        if ( titleSuggested != null )
            config [ "suggestedTitle" ] = titleSuggested;
        return config;
    }

    /// <summary>
    /// Adds one row-id column per level, from the group's depth down to 1, keyed "~" with a growing
    /// "../" prefix. Its type comes from the container entry at that level. Arrays give Integer,
    /// since the id is an index. A dictionary key that matches a date-time format gives a date type
    /// plus dateFormat; any other key gives String. Example: depth 2 gives "~" named Level 2 from
    /// containerTypes[1], then "../~" named Level 1 from containerTypes[0].
    /// </summary>
    private void AddRowIdColumns ( Group group, CPList columnsConfig ) {
        String rowIdKeyPrefix = "";
        for ( int i = group.depth; i > 0; i-- ) {
            Dictionary<String, Object> rowIdColumn = new Dictionary<String, Object> ();
            rowIdColumn [ "key" ] = rowIdKeyPrefix + "~";
            rowIdColumn [ "uniqueName" ] = "Level " + i;
            JsonPathListEntry entry = group.containerTypes.Get ( i - 1 );
            JsonType colJsonType;
            if ( entry.isArray ) {
                colJsonType = JsonType.Integer;
            }
            else {
                String format = DateTimeFormatMatcher.FormatForDateTime ( entry.key );
                if ( format == null ) {
                    colJsonType = JsonType.String;
                }
                else {
                    colJsonType = ColumnInfo.JsonTypeForDateTimeFormat ( format );
                    rowIdColumn [ "dateFormat" ] = format;
                }
            }
            rowIdColumn [ "type" ] = DashboardType ( colJsonType );
            columnsConfig.Add ( rowIdColumn );
            rowIdKeyPrefix += "../";
        }
    }

    /// <summary>
    /// Reads the iteration path of the finished configuration, or the root path. When the path ends
    /// in ANY, the segment before it becomes the title if it is a string: items then ANY gives
    /// "items". Otherwise a final string segment is used. Numeric segments produce no title.
    /// </summary>
    private static String TitleSuggested ( Dictionary<String, Object> config ) {
        JSONPathExpression iteratedpathExpr = JSONEditorModel.IterationPathOrRoot( new TabularDataSourceConfig( config ) );
        String titleSuggested = null;
        if ( iteratedpathExpr.SegmentsCount >= 2 && iteratedpathExpr.LastSegment == JSONPathExpression.ANY ) {
            Object titleSuggestedCandidate = iteratedpathExpr.Segment ( iteratedpathExpr.SegmentsCount - 2 );
            if ( titleSuggestedCandidate is String ) {
                titleSuggested = (String) titleSuggestedCandidate;
            }
        }
        else if ( iteratedpathExpr.SegmentsCount >= 1 && iteratedpathExpr.LastSegment is String ) {
            titleSuggested = (String) iteratedpathExpr.LastSegment;
        }
        return titleSuggested;
    }

    /// <summary>
    /// Looks one level below the ancestor for non-array groups that descend from it. Their scalars
    /// are added under prefix + key + "/", where key is the property holding the nested object.
    /// Objects whose key comes at or after the branch leading to the iteration group are skipped,
    /// the same rule AddColumnsToConfig applies to ancestor scalars.
    /// </summary>
    private void ProcessAncestorToFindNestedProps ( Group ancestorGroup, Group mainGroup, CPList columnsConfig, String keyPrefix ) {
        DepthInfo depthInfo = (DepthInfo)_depthsInfo [ ancestorGroup.depth + 1 ];
        for ( int i = 0; i < depthInfo.groups.Count; i++ ) {
            Group group = (Group)depthInfo.groups [ i ];
            if ( !( !( group is ArrayGroup ) && group.DescendantOf ( ancestorGroup ) && !IsAncestorColumnAfterIterationGroupIfKnowable(group.containerTypes.Last.key, ancestorGroup, mainGroup) ) )
                continue;
            String keyPrefixForNested = keyPrefix + group.containerTypes.Last.key;
            AddColumnsToConfig ( group, columnsConfig, keyPrefixForNested + "/", mainGroup );
            AddColumnsFromNestedObjects ( group, columnsConfig, keyPrefixForNested );
        }
    }

    /// <summary>
    /// Scans every deeper depth for non-array groups that descend from group. Each one's scalars
    /// are added with its property path from group's depth as key prefix, and candidates whose path
    /// is null are skipped. The group itself is passed as the iteration group, so none of these
    /// columns count as above it.
    /// </summary>
    private void AddColumnsFromNestedObjects ( Group group, CPList columnsConfig, String keyPrefix ) {
        int groupDepth = group.depth;
        for ( int i = groupDepth + 1; i < _depthsInfo.Count; i++ ) {
            DepthInfo depthInfo = (DepthInfo)_depthsInfo [ i ];
            for ( int j = 0; j < depthInfo.groups.Count; j++ ) {
                Group groupCandidate = (Group)depthInfo.groups [ j ];
                if ( groupCandidate is ArrayGroup || !groupCandidate.DescendantOf ( group ) ) {
                    continue;
                }
                var propsPathFromGroup = groupCandidate.PropertiesPathFrom ( groupDepth );
                if ( propsPathFromGroup != null ) {
                    AddColumnsToConfig ( groupCandidate, columnsConfig, keyPrefix + propsPathFromGroup, group );
                }
            }
        }
    }

    /// <summary>
    /// Emits column definitions for one group's own scalars at its depth; array and dictionary
    /// columns are never emitted here. For a group above the iteration group, columns placed at or
    /// after the key leading down to the iteration group are also left out, when that position can
    /// be determined.
    /// </summary>
    private void AddColumnsToConfig ( Group group, CPList columnsConfig, String keyPrefix, Group iterationGroup ) {
        int groupDepth = group.depth;
        Boolean aboveIterationGroup = iterationGroup != null && groupDepth < iterationGroup.depth;
        DepthInfo depthInfo = (DepthInfo)_depthsInfo [ groupDepth ];
        for ( int i = 0; i < depthInfo.columnInfos.Count; i++ ) {
            ColumnInfo column = (ColumnInfo)depthInfo.columnInfos [ i ];
            if ( column.group == group && column.JsonType != JsonType.Array ) {
                if ( aboveIterationGroup ) {
                    if ( IsAncestorColumnAfterIterationGroupIfKnowable ( column.Key, group, iterationGroup ) ) 
                        continue;
                    if ( column.JsonType == JsonType.Dictionary )
                        continue;
                }
                else if ( column.JsonType == JsonType.Dictionary )
                    continue;
                CPDictionary dict = new CPDictionary ();
                String key;
                // Array elements have no key, so their index becomes the key: element 2 is keyed
                // "2".
                if ( column is ArrayColumnInfo ) {
                    key = NativeDataLayerUtility.IntToString ( ( (ArrayColumnInfo) column ).index );
                }
                else {
                    key = column.Key;
                }
                // A leading slash is removed before prefixing so it does not double the prefix's
                // own separator. With an empty prefix the key is kept as is, slash included.
                if ( keyPrefix != "" ) {
                    if ( NativeStringUtility.StartsWith ( key, "/" ) ) {
                        key = NativeStringUtility.Substring ( key, 1, key.Length - 1 );
                    }
                    key = keyPrefix + key;
                }
                dict [ "key" ] = key;
                // Inference runs before the type and guessedDateTimeFormat are read, so both
                // reflect the collected samples.
                column.InferTypeBasedOnSamples ();
                dict [ "type" ] = DashboardType ( column.JsonType );
                if ( column.guessedDateTimeFormat != null ) {
                    dict [ "dateFormat" ] = column.guessedDateTimeFormat;
                }
                columnsConfig.Add ( dict );
            }
        }
    }
    
    /// <summary>
    /// Compares first-occurrence indices in the ancestor depth's column list. Example: in
    /// {"name":1,"items":[...],"total":2} while iterating items, name (0) is before items (1) and
    /// kept. total (2) and items itself count as after. Returns false whenever this cannot be
    /// decided: the path is too short, the entry is not a dictionary, its key is null, or either
    /// key is absent.
    /// </summary>
    private Boolean IsAncestorColumnAfterIterationGroupIfKnowable ( String columnKey, Group group, Group iterationGroup ) {
        int groupDepth = group.depth;
        JsonPathList iterationGroupContainersTypes = iterationGroup.containerTypes;
        if ( groupDepth >= iterationGroupContainersTypes.Count )
            return false;
        JsonPathListEntry iterationGroupDictKeyAtDepth = iterationGroupContainersTypes.Get ( groupDepth );
        if ( !iterationGroupDictKeyAtDepth.isDictionary || iterationGroupDictKeyAtDepth.key == null )
            return false;
        DepthInfo groupDepthInfo = (DepthInfo)_depthsInfo [ groupDepth ];
        int startingIndexInGroupDepth = groupDepthInfo.IndexOfFirstColumnWithKey ( iterationGroupDictKeyAtDepth.key );
        int columnKeyIndexInGroupDepth = groupDepthInfo.IndexOfFirstColumnWithKey ( columnKey );
        if ( startingIndexInGroupDepth < 0 || columnKeyIndexInGroupDepth < 0 )
            return false;
        return columnKeyIndexInGroupDepth >= startingIndexInGroupDepth;
    }

    /// <summary>
    /// Removes trailing null-like entries in place. Example: [a, null, b, null, null] becomes [a,
    /// null, b]. An all-null list becomes empty, since nonNullIndex stays -1. A null or empty list
    /// is left alone.
    /// </summary>
    public static void RTrim ( CPList list ) {
        if ( list == null || list.Count == 0 )
            return;
        int length = list.Count;
        int nonNullIndex = -1;
        for ( int i = length - 1; i >= 0 ; i-- ) {
            if ( !NativeDataLayerUtility.IsNull ( list [i] ) ) {
                nonNullIndex = i;
                break;
            }
        }
        if ( nonNullIndex < length - 1 ) {
            list.RemoveRange ( nonNullIndex + 1, length - nonNullIndex - 1 );
        }
    }

    /// <summary>
    /// Boolean counts as Number, and Unknown, String and every other type not listed fall back to
    /// String.
    /// </summary>
    private static int DashboardType ( JsonType jsonType ) {
        switch (jsonType) {
            case JsonType.Float:
            case JsonType.Integer:
            case JsonType.Boolean:
                return (int) DashboardDataType.Number;
            case JsonType.GuessedDateTime:
                return (int) DashboardDataType.DateTime;
            case JsonType.GuessedDate:
                return (int) DashboardDataType.Date;
            case JsonType.GuessedTime:
                return (int) DashboardDataType.Time;
            default:
                return (int) DashboardDataType.String;
        }
    }

    /// <summary>
    /// Depth rises one step at a time, so a new depth always equals the list count and its
    /// DepthInfo lands at exactly that index. Revisiting a depth reuses the existing one.
    /// </summary>
    private void IncCurrentDepth () {
        _currentDepth += 1;
        if ( _currentDepth >= _depthsInfo.Count ) {
            var depthInfo = new DepthInfo ( _currentDepth );
            _depthsInfo.Add ( depthInfo );
        }
    }

    public void DidStartDocument () {
    }

    /// <summary>
    /// Calls End on every DepthInfo in depth order, including depths reached only once.
    /// </summary>
    public void DidEndDocument () {
        for ( int i = 0; i < _depthsInfo.Count; i++ ) {
            DepthInfo depthInfo = (DepthInfo)_depthsInfo [ i ];
            depthInfo.End ();
        }
    }

    /// <summary>
    /// The dictionary is first recorded in its parent, as an array element or a keyed column, while
    /// _currentDepth and _currentPath.Last still refer to the parent. Only then does depth rise and
    /// a row start for this dictionary.
    /// </summary>
    public void DidStartDictionary () {
        HandleAddIfContainerIsArray ( JsonType.Dictionary );
        SetTypeIfContainerIsDictionary ( JsonType.Dictionary );
        IncCurrentDepth ();
        DepthInfo depthInfo = (DepthInfo)_depthsInfo [ _currentDepth ];
        depthInfo.StartRow ();
        _currentPath.AddDictionary ();
    }

    /// <summary>
    /// The entry is popped before EndDictionaryRow, so the row is closed with the path of its
    /// enclosing containers, excluding itself.
    /// </summary>
    public void DidEndDictionary () {
        _currentPath.RemoveLast ();
        DepthInfo depthInfo = (DepthInfo)_depthsInfo [ _currentDepth ];
        depthInfo.EndDictionaryRow ( _currentPath );
        _currentDepth -= 1;
    }

    /// <summary>
    /// Same order as for dictionaries: record the array in its parent, then descend and push an
    /// array entry whose index starts at -1.
    /// </summary>
    public void DidStartArray () {
        HandleAddIfContainerIsArray ( JsonType.Array );
        SetTypeIfContainerIsDictionary ( JsonType.Array );
        IncCurrentDepth ();
        DepthInfo depthInfo = (DepthInfo)_depthsInfo [ _currentDepth ];
        depthInfo.StartRow ();
        _currentPath.AddArray ();
    }

    public void DidEndArray () {
        _currentPath.RemoveLast ();
        DepthInfo depthInfo = (DepthInfo)_depthsInfo [ _currentDepth ];
        depthInfo.EndArrayRow ( _currentPath );
        _currentDepth -= 1;
    }

    /// <summary>
    /// Stores the key on the innermost entry, where the next value callback reads it to name its
    /// column; each new key overwrites the previous one.
    /// </summary>
    public void DidMapKey ( String key ) {
        JsonPathListEntry entry = _currentPath.Last;
        entry.key = key;
    }

    public void DidAddNull () {
        HandleAddIfContainerIsArray ( JsonType.Unknown );
        SetTypeIfContainerIsDictionary ( JsonType.Unknown );
    }

    public void DidAddBoolean ( Boolean value ) {
        HandleAddIfContainerIsArray ( JsonType.Boolean );
        SetTypeIfContainerIsDictionary ( JsonType.Boolean );
    }

    /// <summary>
    /// Strings pass their text to both the array and dictionary paths, while the other scalars pass
    /// only a type.
    /// </summary>
    public void DidAddString ( String value ) {
        HandleAddIfContainerIsArray ( JsonType.String, value );
        SetStringTypeIfContainerIsDictionary ( value );
    }

    public void DidAddFloat ( double value ) {
        HandleAddIfContainerIsArray ( JsonType.Float );
        SetTypeIfContainerIsDictionary ( JsonType.Float );
    }

    public void DidAddInteger ( long value ) {
        HandleAddIfContainerIsArray ( JsonType.Integer );
        SetTypeIfContainerIsDictionary ( JsonType.Integer );
    }

    private void HandleAddIfContainerIsArray ( JsonType jsonType ) {
        HandleAddIfContainerIsArray ( jsonType, null );
    }

    /// <summary>
    /// Advances the element index, which starts at -1 so the first element is 0. Scalars are
    /// reported with the path cut to exclude the array's own entry, then restored to _currentDepth
    /// + 1 entries. Nested containers only advance the index, since their own start and end events
    /// describe them.
    /// </summary>
    private void HandleAddIfContainerIsArray ( JsonType jsonType, String valueForStringType ) {
        JsonPathListEntry entry = _currentPath.Last;
        if ( entry != null && entry.isArray ) {
            entry.index += 1;
            if ( jsonType != JsonType.Array && jsonType != JsonType.Dictionary ) {
                _currentPath.SetCount ( _currentPath.Count - 1 );
                DepthInfo depthInfo = (DepthInfo)_depthsInfo [ _currentDepth ];
                depthInfo.OnArrayAtom ( entry.index, _currentPath, jsonType, valueForStringType );
                _currentPath.SetCount ( _currentDepth + 1 );
            }
        }
    }

    /// <summary>
    /// Records a column at the current depth under the key set by DidMapKey, with the value's type.
    /// </summary>
    private void SetTypeIfContainerIsDictionary ( JsonType jsonType ) {
        JsonPathListEntry entry = _currentPath.Last;
        if ( entry != null && entry.isDictionary ) {
            DepthInfo depthInfo = (DepthInfo)_depthsInfo [ _currentDepth ];
            depthInfo.AddCurrentColumn ( entry.key, jsonType );
        }
    }

    private void SetStringTypeIfContainerIsDictionary ( String value ) {
        JsonPathListEntry entry = _currentPath.Last;
        if ( entry != null && entry.isDictionary ) {
            DepthInfo depthInfo = (DepthInfo)_depthsInfo [ _currentDepth ];
            depthInfo.AddCurrentColumn ( entry.key, value );
        }
    }
}
}
