/*
 * Keeps the editable state of a JSON-to-table mapping: an optional parsed tree of a sample
 * document, an iteration path whose ANY segments choose which containers become rows, and a list
 * of projections, one per output column. JSONEditorModelForConfiguration rebuilds this state from
 * a flattener configuration dictionary, and FlattenerConfiguration writes it back, turning each
 * projection into a key relative to the row level. The add, remove and row-filter methods change
 * projection paths and the iteration path together, re-prefixing columns whenever the row path
 * moves. Each public add method has a Can twin that runs the same checks with validateOnly set and
 * changes nothing. Without a tree, some path rewriting falls back to assuming the same structure
 * under every array element.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor
{
    public class JSONEditorModel
    {
        private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger(nameof(JSONEditorModel));
        /// <summary>
        /// Parsed sample document, used to look up nodes, their data types and sibling order; it
        /// may be null, and then the tree-based checks return false or use a fallback.
        /// </summary>
        private JSONTree _tree;
        /// <summary>
        /// Row path: segments up to and including the deepest ANY that rows iterate over, with
        /// concrete segments acting as include-row filters; null means no iteration, which
        /// IterationDepth reports as -1.
        /// </summary>
        private JSONPathExpression _iterationPath;
        /// <summary>
        /// One JSONProjectionInfo per output column, in column order; the column index taken by the
        /// Set and Get column methods indexes this list.
        /// </summary>
        private CPList _projectionInfos = new CPList();

        public JSONEditorModel()
        {
        }

        public JSONEditorModel(JSONTree tree)
        {
            _tree = tree;
        }

        /// <summary>
        /// Backs Clone: the tree is rebuilt from its JSON so the copy holds a separate tree, and
        /// each projection is cloned so column edits on the copy do not reach the original's
        /// projections.
        /// </summary>
        private JSONEditorModel(JSONTree tree, CPList projectionInfos, JSONPathExpression iterationPath, bool guessDT)
        {
            _tree = tree != null ? new JSONTree(tree.ToJson()) : null;
            _projectionInfos = new CPList();
            for (var i = 0; i < projectionInfos.Count; i++)
            {
                var info = (JSONProjectionInfo)projectionInfos[i];
                _projectionInfos.Add(info.Clone());
            }
            _iterationPath = iterationPath;
            GuessDates = guessDT;
        }

        public bool GuessDates { get; set; }

        public JSONEditorModel Clone() => new JSONEditorModel(_tree, _projectionInfos, _iterationPath, GuessDates);

        /// <summary>
        /// Inverse of FlattenerConfiguration: rebuilds the row path from the iteration depth and
        /// level entries, then turns each column entry back into a full path below that row path.
        /// </summary>
        public static JSONEditorModel JSONEditorModelForConfiguration(Dictionary<string, object> flattenerConfiguration, JSONTree tree)
        {
            var model = new JSONEditorModel(tree);
            var cfg = new TabularDataSourceConfig(flattenerConfiguration);
            var iterationPath = JSONEditorModel.IterationPathOrRoot(cfg);
            // A root-only result means there is no iteration, which the model stores as null.
            model._iterationPath = iterationPath.IsRoot ? null : iterationPath;
            var colConfig = cfg.GetColumnsConfig();
            for (var i = 0; i < colConfig.Count; i++)
            {
                var entry = (JSONMetadataEntry)colConfig[i];
                var projectionInfo = new JSONProjectionInfo();
                projectionInfo.columnType = TabularDataSourceConfig.DashboardDataTypeToInt(entry.Type);
                projectionInfo.format = entry.DateFormat;
                projectionInfo.path = JSONEditorModel.PathExpression(entry, iterationPath, cfg.GetIterationDepth());
                // A label is kept only when the unique name differs from the key, so a column
                // named after its own key gets no explicit label.
                projectionInfo.label = (entry.Key == entry.UniqueName ? null : entry.UniqueName);
                model._projectionInfos.Add(projectionInfo);
            }
            return model;
        }

        /// <summary>
        /// Builds iterationDepth + 1 segments, each ANY unless the matching iteration level entry
        /// exists and is not null, in which case that entry becomes the segment. For example, depth
        /// 1 with no level config gives two ANY segments, and depth -1 runs no iterations and
        /// returns the root path.
        /// </summary>
        public static JSONPathExpression IterationPathOrRoot(TabularDataSourceConfig cfg)
        {
            var pathBuilder = JSONPathBuilder.Root();
            var iterationLevelCfg = cfg.GetIterationLevelConfig();
            var iterationDepth = cfg.GetIterationDepth();
            for (var i = 0; i <= iterationDepth; i++)
            {
                var segment = JSONPathExpression.ANY;
                if (iterationLevelCfg != null && i < iterationLevelCfg.Count)
                {
                    var iterationLevel = iterationLevelCfg[i];
                    if (!NativeDataLayerUtility.IsNull(iterationLevel))
                    {
                        segment = iterationLevel;
                    }
                }
                pathBuilder.Child(segment);
            }
            return pathBuilder.PathExpression;
        }

        /// <summary>
        /// Starts from the row path cut to the depth the entry applies at, then appends the entry's
        /// key components, turning "~" into a property-name segment, the reverse of
        /// SegmentToString.
        /// </summary>
        private static JSONPathExpression PathExpression(JSONMetadataEntry entry, JSONPathExpression iterationPathOrRoot, int iterationDepth)
        {
            var pathExpr = iterationPathOrRoot.PathTruncatedAtDepth(entry.GetEffectiveDepth(iterationDepth));
            for (var i = 0; i < entry.KeyComponents.Count; i++)
            {
                var segment = entry.KeyComponents[i];
                if (segment is string && (string)segment == "~")
                {
                    pathExpr = pathExpr.PathByAddingSegmentWithProp();
                }
                else
                {
                    pathExpr = pathExpr.PathByAddingSegmentWithValue(entry.KeyComponents[i]);
                }
            }
            return pathExpr;
        }

        /// <summary>
        /// Index of the row path's last segment, so a row path of two segments gives 1, and no row
        /// path gives -1.
        /// </summary>
        public int IterationDepth
        {
            get
            {
                return (_iterationPath != null ? _iterationPath.SegmentsCount - 1 : -1);
            }
        }

        public bool AddColumnWithRowExpansion(JSONPathExpression path)
        {
            _logger.Debug("AddColumnWithRowExpansion: {}", path);
            return AddColumnWithRowExpansion(path, false);
        }

        public bool CanAddColumnWithRowExpansion(JSONPathExpression path)
        {
            return AddColumnWithRowExpansion(path, true);
        }

        /// <summary>
        /// Tries to turn the clicked path into one that iterates deeper than the current rows. The
        /// clicked path is kept apart because AddColumn reads the column type from that exact node.
        /// </summary>
        private bool AddColumnWithRowExpansion(JSONPathExpression path, bool validateOnly)
        {
            var clickedPath = path;
            // Rewrites the start of the path onto the row path where the tree shows shared
            // ancestors, so concrete indexes take the row path's ANY or filter segments.
            path = PathPrefixedByIterationPathIfApplies(path, null);

            // With no rows yet, first try selecting all indexes two levels up; if that leaves no
            // ANY, fall back to making the parent segment ANY, and keep the candidate only if it
            // validates.
            if (_iterationPath == null)
            {
                var tryPath = path.PathBySelectingAllIndexes(path.Depth - 2);
                if (tryPath.LastAnyDepth == -1)
                {
                    tryPath = PathOnAnyParent(path);
                }
                if (tryPath != null && ValidateProjectionPath(tryPath))
                {
                    path = tryPath;
                }
            }
            else
            {
                // With existing rows the parent segment must become ANY; a path of one segment
                // cannot, so the add fails.
                path = PathOnAnyParent(path);
                if (path == null) return false;
                var tryPath = path.PathBySelectingAllIndexes(path.Depth - 2);
                if (ValidateProjectionPath(tryPath))
                {
                    path = tryPath;
                }
            }

            if (!ValidateProjectionPath(path)) return false;

            // The new path must iterate below the current row level or it is no expansion; for
            // example, with IterationDepth 1 a path whose last ANY sits at index 1 is rejected.
            if (path.LastAnyDepth <= IterationDepth)
            {
                return false;
            }
            if (validateOnly)
            {
                return true;
            }

            AddColumn(path, clickedPath);
            return true;
        }

        public bool AddColumnToCurrentRows(JSONPathExpression path)
        {
            _logger.Debug("AddColumnToCurrentRows: {}", path);
            return AddColumnToCurrentRows(path, false);
        }

        public bool CanAddColumnToCurrentRows(JSONPathExpression path)
        {
            return AddColumnToCurrentRows(path, true);
        }

        /// <summary>
        /// Adds a column that reads one value per existing row, aligning the clicked path to the
        /// current row path; validateOnly returns the check result without adding.
        /// </summary>
        private bool AddColumnToCurrentRows(JSONPathExpression path, bool validateOnly)
        {
            var clickedPath = path;
            // A property-name click works only directly under the row path: the row path must
            // reach the parent depth, and the path's prefix is then swapped for the row path cut
            // to that depth.
            if (path.LastSegment == JSONPathExpression.PROP)
            {
                if (_iterationPath == null || _iterationPath.PrefixContaining(path).Depth != path.Depth - 1) return false;
                path = path.PathByReplacingPrefix(_iterationPath.PathTruncatedAtDepth(path.Depth - 1));
            }
            else
            {
                // missingNodes is set when the tree cannot resolve the shared-ancestor lookup or
                // there is no tree, so the tree-based prefix may be incomplete.
                var missingNodes = new BOOLWrapper();
                var prefixedPath = PathPrefixedByIterationPathIfApplies(path, missingNodes);
                if (missingNodes._value)
                {
                    JSONPathExpression pathWithSameStructure;
                    // Two fallbacks compete: the whole row path as prefix when the path lies under
                    // it, or ANY copied over leading indexes; the candidate sharing more leading
                    // segments with the row path wins, and a tie keeps the tree-based prefix.
                    if (IsInIterationPath(path))
                    {
                        pathWithSameStructure = path.PathByReplacingPrefix(_iterationPath);
                    }
                    else
                    {
                        pathWithSameStructure = PathByAssumingSameJSONStructureUnderArrayContainers(path);
                    }
                    var currentCommonPathLength = _iterationPath != null ? _iterationPath.CommonPathLength(prefixedPath) : 0;
                    var simCommonPathLength = _iterationPath != null ? _iterationPath.CommonPathLength(pathWithSameStructure) : 0;
                    path = simCommonPathLength > currentCommonPathLength ? pathWithSameStructure : prefixedPath;
                }
                else
                {
                    path = prefixedPath;
                }
            }

            var ret = ValidateProjectionPath(path);
            if (validateOnly || !ret)
            {
                return ret;
            }
            AddColumn(path, clickedPath);
            return true;
        }

        /// <summary>
        /// The first projection whose Contains test accepts the path decides; projection paths can
        /// hold ANY segments, so this can match more than one exact path.
        /// </summary>
        public bool IsColumn(JSONPathExpression path)
        {
            return ProjectionContainingPath(path) != null;
        }

        /// <summary>
        /// Same search as ProjectionContainingPath but returns the position, or -1 when no
        /// projection contains the path.
        /// </summary>
        public int GetColumnIndex(JSONPathExpression path)
        {
            for (var i = 0; i < _projectionInfos.Count; i++)
            {
                if (((JSONProjectionInfo)_projectionInfos[i]).path.Contains(path))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Depth counts from 1, so depth d reads segment d - 1 of the row path; null is returned
        /// for out-of-range depths and for ANY, meaning that level has no filter.
        /// </summary>
        public object GetIncludeRowFilter(int depth)
        {
            var seg = depth - 1;
            if (_iterationPath == null || seg < 0 || seg >= _iterationPath.SegmentsCount) return null;
            var ret = _iterationPath.Segment(seg);
            return (ret != JSONPathExpression.ANY) ? ret : null;
        }

        /// <summary>
        /// Puts a concrete include value at the given depth in the row path and in each column
        /// sharing that level, then recomputes the row path from the columns, which can change the
        /// row depth; the KeepingIterationDepth variant skips that step.
        /// </summary>
        public bool SetIncludeRowFilter(int depth, object include)
        {
            _logger.Debug("SetIncludeRowFilter depth: {}, include: {}", depth, include);
            if (!CanSetIncludeRowFilterKeepingIterationDepth(depth, include)) return false;
            SetIncludeRowFilterInAllPaths(depth, include);
            CalculateIterationPathFromProjection();
            return true;
        }

        public bool SetIncludeRowFilterKeepingIterationDepth(int depth, object include)
        {
            _logger.Debug("SetIncludeRowFilterKeepingIterationDepth depth: {}, include: {}", depth, include);
            if (!CanSetIncludeRowFilterKeepingIterationDepth(depth, include)) return false;
            SetIncludeRowFilterInAllPaths(depth, include);
            return true;
        }

        /// <summary>
        /// Uses the container's depth and its last segment as the filter value.
        /// </summary>
        public bool SetIncludeRowFilterKeepingIterationDepth(JSONPathExpression pathToContainer)
        {
            return SetIncludeRowFilterKeepingIterationDepth(pathToContainer.Depth, pathToContainer.LastSegment);
        }

        /// <summary>
        /// Rows exist under a container when it passes the current filters, lies no deeper than one
        /// level below the row path, and its tree node's CHeight plus the container depth exceeds
        /// IterationDepth.
        /// </summary>
        public bool RowsFoundInPath(JSONPathExpression pathToContainer)
        {
            if (!IsPassingRowFilters(pathToContainer)) return false;
            if (pathToContainer.Depth > IterationDepth + 1) return false;
            if (_tree == null) return false;
            return _tree.SingleNode(pathToContainer).CHeight + pathToContainer.Depth > IterationDepth;
        }

        public bool IsLastSegmentIncludeRowFilter(JSONPathExpression pathToContainer)
        {
            var includeRowFilter = GetIncludeRowFilter(pathToContainer.Depth);
            return (includeRowFilter != null) && JSFriendlyEquals(includeRowFilter, pathToContainer.LastSegment);
        }

        /// <summary>
        /// Object.Equals compares boxed ints and strings by value, unlike == on object, which
        /// compares references.
        /// </summary>
        private bool JSFriendlyEquals(object o1, object o2)
        {
            return o1.Equals(o2);
        }

        /// <summary>
        /// Fails when there is no row path, the depth lies beyond it, or that level is already ANY.
        /// Columns sharing the level get ANY there too; then columns under the old prefix are
        /// re-prefixed onto the new row path, and a re-prefixed column whose JSONPath now matches
        /// another column's is dropped.
        /// </summary>
        public bool RemoveRowFilterAtDepth(int depth)
        {
            _logger.Debug("RemoveRowFilterAtDepth depth: {}", depth);
            if (_iterationPath == null || depth > _iterationPath.SegmentsCount || _iterationPath.Segment(depth - 1) == JSONPathExpression.ANY)
            {
                return false;
            }
            for (var i = 0; i < _projectionInfos.Count; i++)
            {
                var info = (JSONProjectionInfo)_projectionInfos[i];
                var path = info.path;
                if (IsSegmentSharedWithIterationPath(path, depth))
                {
                    info.path = path.PathByReplacingSegmentWithAny(depth);
                }
            }
            _iterationPath = _iterationPath.PathByReplacingSegmentWithAny(depth);
            var columnsToRemove = new CPList();
            for (var i = 0; i < _projectionInfos.Count; i++)
            {
                var info = (JSONProjectionInfo)_projectionInfos[i];
                var path = info.path;
                if (IsInIterationPath(path) && !(path.HasPrefix(_iterationPath)))
                {
                    info.path = path.PathByReplacingPrefix(_iterationPath);
                    if (JSONEditorModel.CountProjections(_projectionInfos, info.path) > 1)
                    {
                        columnsToRemove.Add(info);
                    }
                }

            }
            _projectionInfos.RemoveAllInList(columnsToRemove);
            return true;
        }

        /// <summary>
        /// Compares only the leading segments both paths have; each concrete row path segment must
        /// equal the path's segment at that index, while ANY accepts anything. For example, a row
        /// path of "data", ANY accepts "data", 2, "x" and rejects "meta", 2, "x".
        /// </summary>
        public bool IsPassingRowFilters(JSONPathExpression path)
        {
            if (_iterationPath == null) return true;
            for (var i = 0; i < Math.Min(_iterationPath.SegmentsCount, path.SegmentsCount); i++)
            {
                var expected = _iterationPath.Segment(i);
                if (expected != JSONPathExpression.ANY)
                {
                    var actual = path.Segment(i);
                    if (!JSFriendlyEquals(actual, expected))
                    {
                        return false;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// After the removal the row path is shortened one segment at a time until some remaining
        /// column lies below it, and becomes null once no segments remain, so removing the last
        /// column under a level collapses those rows.
        /// </summary>
        public bool RemoveColumn(JSONPathExpression path)
        {
            _logger.Debug("RemoveColumn: {}", path);
            var proj = ProjectionContainingPath(path);
            if (proj == null)
            {
                return false;
            }
            _projectionInfos.Remove(proj);
            while (_iterationPath != null && FirstProjectionContainedByPrefix(_iterationPath) == null)
            {
                _iterationPath = _iterationPath.PathTruncatedAtDepth(_iterationPath.Depth - 1);
                if (_iterationPath.SegmentsCount == 0)
                {
                    _iterationPath = null;
                }
            }
            return true;
         }

        /// <summary>
        /// Keeps only the segments after the row level; for example, with row path "items", ANY
        /// (IterationDepth 1), the path "items", ANY, "name" gives just "name".
        /// </summary>
        public JSONPathExpression ColumnRelativePath(JSONPathExpression pathOriginal)
        {
            JSONPathExpression path = PathPrefixedByIterationPathIfApplies(pathOriginal, null);
            var pathBuilder = JSONPathBuilder.Root();
            for (var i = IterationDepth + 1; i < path.SegmentsCount; i++)
            {
                pathBuilder.Child(path.Segment(i));
            }
            return pathBuilder.PathExpression;
        }

        public string ColumnRelativePathString(JSONPathExpression path)
        {
            // The relative path already starts below the row level, so the string starts at its segment 0.
            int firstSeg = 0;
            return StringPath(ColumnRelativePath(path), firstSeg, ".", false);
        }

        /// <summary>
        /// Uses sibling order in the tree to decide whether the column's branch, where it leaves
        /// the row path, comes after a sibling the row path selects. It is false when the column
        /// follows the whole row path, is the property-name column at the fork, or tree data is
        /// missing.
        /// </summary>
        public bool ColumnIsRestricted(JSONPathExpression path)
        {
            if (_iterationPath == null) return false;
            if (_tree == null) return false;
            var proj = ProjectionContainingPath(path);
            if (proj == null) return false;
            int commonPathLength = _iterationPath.CommonPathLength(proj.path);
            if (commonPathLength == _iterationPath.SegmentsCount)
            {
                return false;
            }
            object divergedSegment = _iterationPath.Segment(commonPathLength);
            if (commonPathLength == proj.path.SegmentsCount - 1 && proj.path.LastSegment == JSONPathExpression.PROP)
            {
                return false;
            }

            JSONTreeNode forkNode = _tree.SingleNode(path.PathTruncatedAtDepth(commonPathLength + 1));
            if (forkNode == null) return false;

            // When the row path has ANY at the fork, the column is restricted if any earlier
            // sibling of the fork node holds a node matching the row path plus a property segment.
            if (divergedSegment == JSONPathExpression.ANY)
            {
                var basePath = _iterationPath.PathByAddingSegmentWithProp();
                for (var i = 0; i < forkNode.Index; i++)
                {
                    var sibl = forkNode.Parent.Child(i);
                    var matchNode = sibl.SingleNodeRelative(basePath, commonPathLength + 1);
                    if (matchNode != null)
                    {
                        return true;
                    }
                }
                return false;
            }

            // With a concrete filter at the fork, the column is restricted only when the filtered
            // sibling comes before the fork node.
            JSONTreeNode eitherBeforeEqual = forkNode.Parent.ChildForSegment(divergedSegment);
            if (eitherBeforeEqual == null) return false;
            return eitherBeforeEqual.Index < forkNode.Index;
        }

        public void SetExplicitColumnLabel(int columnIndex, string label)
        {
            ((JSONProjectionInfo)_projectionInfos[columnIndex]).label = label;
        }

        public void SetColumnDateFormat(int columnIndex, string format)
        {
            ((JSONProjectionInfo)_projectionInfos[columnIndex]).SetDateFormat(format);
        }

        public void SetColumnDateTimeFormat(int columnIndex, string format)
        {
            ((JSONProjectionInfo)_projectionInfos[columnIndex]).SetDateTimeFormat(format);
        }

        public void SetColumnTimeFormat(int columnIndex, string format)
        {
            ((JSONProjectionInfo)_projectionInfos[columnIndex]).SetTimeFormat(format);
        }

        public void SetColumnTypeToNumber(int columnIndex)
        {
            ((JSONProjectionInfo)_projectionInfos[columnIndex]).columnType = JSONProjectionInfo.NumberColumnType;
        }

        public DashboardDataType GetColumnType(int columnIndex)
        {
            return TabularDataSourceConfig.IntToDashboardDataType(((JSONProjectionInfo)_projectionInfos[columnIndex]).columnType);
        }

        public string GetColumnFormat(int columnIndex)
        {
            return ((JSONProjectionInfo)_projectionInfos[columnIndex]).format;
        }

        /// <summary>
        /// Only date, date-time and time types (codes 2 to 4) revert to string with the format
        /// cleared; string and number columns are left as they are.
        /// </summary>
        public void ResetColumnType(int columnIndex)
        {
            var cfg = (JSONProjectionInfo)_projectionInfos[columnIndex];
            if (cfg.columnType >= JSONProjectionInfo.DateColumnType && !(cfg.columnType > JSONProjectionInfo.TimeColumnType))
            {
                cfg.columnType = JSONProjectionInfo.StringColumnType;
                cfg.format = null;
            }
        }

        /// <summary>
        /// The first column must come from a property-name click; its middle segments become ANY,
        /// so its path sets the first row path. Later columns go through the current-rows logic.
        /// </summary>
        private bool AddColumn(JSONPathExpression path, bool validateOnly)
        {
            var clickedPath = path;
            if (_projectionInfos.Count == 0)
            {
                if (path.LastSegment != JSONPathExpression.PROP)
                {
                    return false;
                }
                if (validateOnly)
                {
                    return true;
                }
                AddColumn(path.PathByReplacingMiddleSegmentsWithAny(), clickedPath);
                return true;
            }
            if (validateOnly)
            {
                return CanAddColumnToCurrentRows(path);
            }
            return AddColumnToCurrentRows(path);
        }

        public bool AddColumn(JSONPathExpression path)
        {
            return AddColumn(path, false);
        }

        public bool CanAddColumn(JSONPathExpression path)
        {
            return AddColumn(path, true);
        }

        /// <summary>
        /// missingNodes may be null. Without a tree it is flagged and the path comes back
        /// unchanged; otherwise the leading part up to the deepest shared ancestor becomes the row
        /// path's segments for that depth, and a result of -1 leaves the path as is.
        /// </summary>
        private JSONPathExpression PathPrefixedByIterationPathIfApplies(JSONPathExpression path, BOOLWrapper missingNodes)
        {
            if (_tree == null)
            {
                BOOLWrapper.NullSafeSetTrue(missingNodes);
                return path;
            }
            if (_iterationPath != null)
            {
                var commonAncestorDepth = _tree.CommonAncestorDepth(path, _iterationPath, missingNodes);
                if (commonAncestorDepth > -1)
                {
                    path = path.PathByReplacingPrefix(_iterationPath.PathTruncatedAtDepth(commonAncestorDepth));
                }
            }
            return path;
        }

        /// <summary>
        /// A path needs at least two segments; otherwise null, which the row-expansion callers
        /// treat as failure.
        /// </summary>
        private JSONPathExpression PathOnAnyParent(JSONPathExpression path)
        {
            if (path.SegmentsCount <= 1)
            {
                return null;
            }
            return path.PathByReplacingSegmentWithAny(path.SegmentsCount - 1);
        }

        /// <summary>
        /// Any path passes while there are no rows. Otherwise the part up to the path's last ANY
        /// must be a prefix of the row path or extend it, so a column cannot iterate another
        /// branch, and no existing column may already contain the path.
        /// </summary>
        private bool ValidateProjectionPath(JSONPathExpression pathToValidate)
        {
            if (_iterationPath == null)
            {
                return true;
            }
            if (pathToValidate.LastAnyDepth != -1)
            {
                var prefixUpToAny = pathToValidate.PathTruncatedAtDepth(pathToValidate.LastAnyDepth + 1);
                if (!(_iterationPath.HasPrefix(prefixUpToAny) || prefixUpToAny.HasPrefix(_iterationPath)))
                {
                    return false;
                }
            }
            if (ProjectionContainingPath(pathToValidate) != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A new iteration starts when there are no rows yet, or when the path shares the whole row
        /// path and has an ANY deeper than it; only then does the row path move.
        /// </summary>
        private void AddColumn(JSONPathExpression path, JSONPathExpression clickedPath)
        {
            bool newIteration = _iterationPath == null ||
                _iterationPath.CommonPathLength(path) - 1 == IterationDepth &&
                 path.LastAnyDepth > IterationDepth;
            // An existing projection whose path the new path contains is updated in place instead
            // of adding a second column.
            JSONProjectionInfo projectionToReplace = GetProjectionToReplace(path);
            if (projectionToReplace == null)
            {
                projectionToReplace = new JSONProjectionInfo();
                // Property-name columns are strings; value columns take their type from the
                // clicked node, Null when there is no tree or node, and a guessed date format
                // overrides that type when GuessDates is on.
                if (clickedPath.LastSegment == JSONPathExpression.PROP)
                {
                    projectionToReplace.columnType = JSONEditorModel.ColumnConfigType(JSONDataType.String);
                }
                else
                {
                    JSONTreeNode node = null;
                    if (_tree != null)
                    {
                        node = _tree.SingleNode(clickedPath);
                    }
                    projectionToReplace.columnType = JSONEditorModel.ColumnConfigType(node != null ? node.DataType : JSONDataType.Null);
                    if (GuessDates && node != null && node.GuessedDateTimeFormatForValue != null)
                    {
                        projectionToReplace.format = node.GuessedDateTimeFormatForValue;
                        projectionToReplace.columnType = TabularDataSourceConfig.DashboardDataTypeToInt(node.GuessedDateTimeDataTypeForValue);
                    }
                }
                _projectionInfos.Add(projectionToReplace);
            }
            projectionToReplace.path = path;
            if (newIteration)
            {
                // The row path becomes the path up to its last ANY; a path with no ANY has
                // LastAnyDepth -1, truncates to nothing and leaves no row path.
                _iterationPath = path.PathTruncatedAtDepth(path.LastAnyDepth + 1);
                if (_iterationPath.SegmentsCount == 0)
                {
                    _iterationPath = null;
                }
                // Existing columns are re-prefixed to line up with the new row path.
                UpdateProjectionPrefixesByIterationPath();
            }
        }

        private JSONProjectionInfo ProjectionContainingPath(JSONPathExpression path)
        {
            for (var i = 0; i < _projectionInfos.Count; i++)
            {
                var projectionInfo = (JSONProjectionInfo)_projectionInfos[i];
                if (projectionInfo.path.Contains(path))
                {
                    return projectionInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// A filter must be a string key or an int index, and the depth must lie within the row
        /// path.
        /// </summary>
        private bool CanSetIncludeRowFilterKeepingIterationDepth(int depth, object include)
        {
            if (!(include is string) && !(include is int)) return false;
            if (_iterationPath == null || _iterationPath.Depth < depth)
            {
                return false;
            }
            return true;
        }

        private void SetIncludeRowFilterInAllPaths(int depth, object include)
        {
            for (var i = 0; i < _projectionInfos.Count; i++)
            {
                var info = (JSONProjectionInfo)_projectionInfos[i];
                var path = info.path;
                if (IsSegmentSharedWithIterationPath(path, depth))
                {
                    info.path = path.PathByReplacingSegmentWithValue(depth, include);
                }
            }
            _iterationPath = _iterationPath.PathByReplacingSegmentWithValue(depth, include);
        }

        /// <summary>
        /// Returns the first projection whose path the new path contains, or null.
        /// </summary>
        private JSONProjectionInfo GetProjectionToReplace(JSONPathExpression newPath)
        {
            for (var i = 0; i < _projectionInfos.Count; i++)
            {
                var info = (JSONProjectionInfo)_projectionInfos[i];
                var path = info.path;
                if (newPath.Contains(path))
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the row path as the prefix, up to its last ANY, of the column whose last ANY is
        /// deepest; the comparison is strict, so on a tie the earlier column wins. Columns without
        /// ANY never set it.
        /// </summary>
        private void CalculateIterationPathFromProjection()
        {
            _iterationPath = null;
            for (var i = 0; i < _projectionInfos.Count; i++)
            {
                var path = ((JSONProjectionInfo)_projectionInfos[i]).path;
                var lastAnyDepth = path.LastAnyDepth;
                if (lastAnyDepth > -1 && _iterationPath == null || lastAnyDepth > IterationDepth)
                {
                    _iterationPath = path.PathTruncatedAtDepth(lastAnyDepth + 1);
                }
            }
            UpdateProjectionPrefixesByIterationPath();
        }

        /// <summary>
        /// With a tree each column is re-prefixed through the tree; without one, columns under the
        /// row path get its prefix and the rest get ANY copied over leading indexes.
        /// </summary>
        private void UpdateProjectionPrefixesByIterationPath()
        {
            if (_iterationPath != null)
            {
                for (var i = 0; i < _projectionInfos.Count; i++)
                {
                    var info = (JSONProjectionInfo)_projectionInfos[i];
                    if (_tree != null)
                    {
                        info.path = PathPrefixedByIterationPathIfApplies(info.path, null);
                    }
                    else if (IsInIterationPath(info.path))
                    {
                        info.path = info.path.PathByReplacingPrefix(_iterationPath);
                    }
                    else
                    {
                        info.path = PathByAssumingSameJSONStructureUnderArrayContainers(info.path);
                    }
                }
            }
        }

        /// <summary>
        /// A depth counts as shared when it lies within the leading segments the path has in common
        /// with the row path.
        /// </summary>
        private bool IsSegmentSharedWithIterationPath(JSONPathExpression path, int depth)
        {
            var commonAncestorDepth = _iterationPath.CommonPathLength(path);
            return depth <= commonAncestorDepth;
        }

        /// <summary>
        /// True only for paths strictly deeper than the row path whose containing row path prefix
        /// reaches the full row path depth.
        /// </summary>
        private bool IsInIterationPath(JSONPathExpression path)
        {
            if (_iterationPath == null) return false;
            if (_iterationPath.Depth >= path.Depth) return false;
            return _iterationPath.PrefixContaining(path).Depth == _iterationPath.Depth;
        }

        /// <summary>
        /// A null prefix returns the first projection, or null for an empty list; otherwise each
        /// projection is tested with IsInIterationPath, which compares against the current row
        /// path.
        /// </summary>
        private JSONProjectionInfo FirstProjectionContainedByPrefix(JSONPathExpression prefix)
        {
            if (prefix == null)
            {
                return _projectionInfos.Count <= 0 ? null : (JSONProjectionInfo)_projectionInfos[0];
            }
            for (var i = 0; i < _projectionInfos.Count; i++)
            {
                var proj = (JSONProjectionInfo)_projectionInfos[i];
                if (IsInIterationPath(proj.path))
                {
                    return proj;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks from the root while the path has an int index where the row path has ANY, turning
        /// that index into ANY, and stops at the first other segment; the final segment is never
        /// touched. For example, row path ANY, "rows", ANY and path 0, "rows", 5, "v" give ANY,
        /// "rows", 5, "v".
        /// </summary>
        private JSONPathExpression PathByAssumingSameJSONStructureUnderArrayContainers(JSONPathExpression path)
        {
            if (_iterationPath == null)
            {
                return path;
            }
            var sim = path;
            for (var i = 0; i < path.SegmentsCount - 1 && i < _iterationPath.SegmentsCount; i++)
            {
                if (!(path.Segment(i) is int) || _iterationPath.Segment(i) != JSONPathExpression.ANY)
                {
                    break;
                }
                sim = sim.PathByReplacingSegmentWithAny(i + 1);
            }
            return sim;
        }

        /// <summary>
        /// Counts projections whose JSONPath string equals the given path's.
        /// </summary>
        private static int CountProjections(CPList projectionInfos, JSONPathExpression path)
        {
            var count = 0;
            for (var i = 0; i < projectionInfos.Count; i++)
            {
                if (path.JSONPath == ((JSONProjectionInfo)projectionInfos[i]).path.JSONPath)
                {
                    count += 1;
                }
            }
            return count;
        }

        /// <summary>
        /// Writes iterationDepth, one column entry per projection and, when there is a row path,
        /// iterationLevelConfig. Each key is relative to the row level: columns on the row path use
        /// their trailing segments, and columns that leave it earlier climb back with "../".
        /// </summary>
        public Dictionary<string, object> FlattenerConfiguration()
        {
            var cfg = new Dictionary<string, object>();
            var columnsConfig = new CPList();
            var iterationDepth = IterationDepth;
            cfg["iterationDepth"] = NativeDataLayerUtility.WrapInt(iterationDepth);
            cfg["columnsConfig"] = columnsConfig;
            for (var i = 0; i < _projectionInfos.Count; i++)
            {
                var projection = (JSONProjectionInfo)_projectionInfos[i];
                var path = projection.path;
                var commonPathLength = _iterationPath == null ? 0 : _iterationPath.CommonPathLength(path);
                var colCfg = new Dictionary<string, object>();
                // The column follows the whole row path. Without a row path, iterationDepth is -1
                // and commonPathLength is 0, so every column lands here.
                if (commonPathLength - 1 == iterationDepth)
                {
                    // Columns more than one level below the row get a slash key with a leading
                    // separator and a dotted unique name; a direct child uses its last segment
                    // alone, named "Level n" when it is a property-name column.
                    if (path.Depth - 1 > iterationDepth + 1)
                    {
                        colCfg["key"] = StringPathToDescendant(path, "/", true);
                        colCfg["uniqueName"] = StringPathToDescendant(path, ".", false);
                    }
                    else
                    {
                        colCfg["key"] = JSONEditorModel.SegmentToString(path, path.SegmentsCount - 1);
                        if (path.LastSegment == JSONPathExpression.PROP)
                        {
                            colCfg["uniqueName"] = JSONEditorModel.UniqueNameForRowIdSegment(commonPathLength);
                        }
                    }
                }
                else if (commonPathLength - 1 < iterationDepth)
                {
                    // The column leaves the row path early, so the key climbs back up. For
                    // example, row path "items", ANY (depth 1) and column "title" share 0
                    // segments, giving depthDelta 2 and the key "../../title".
                    colCfg["key"] = JSONEditorModel.SlashPathToAncestor(path, commonPathLength, iterationDepth + 1 - commonPathLength);
                    var uniqueNameArray = new CPList();
                    // Wrapping the name in a list marks it as tentative; CheckUniqueNames later
                    // unwraps it, or replaces it with the key when it clashes.
                    uniqueNameArray.Add(ColumnConfigUniqueNameForAncestorProperty(path, commonPathLength));
                    colCfg["uniqueName"] = uniqueNameArray;
                }
                else
                {
                    JSONEditorModel._logger.Error("commonPathLength is greater than it should be");
                }
                // An explicit label replaces any derived name and is list-wrapped too, so it also
                // gives way to a clashing plain string name.
                if (projection.label != null && projection.label.Length > 0)
                {
                    var label = new CPList();
                    label.Add(projection.label);
                    colCfg["uniqueName"] = label;
                }
                colCfg["type"] = projection.columnType;
                if (projection.format != null)
                {
                    colCfg["dateFormat"] = projection.format;
                }
                columnsConfig.Add(colCfg);
            }
            CheckUniqueNames(columnsConfig);
            var iterationLevelConfig = CalculateIterationLevelConfig();
            if (iterationLevelConfig != null)
            {
                cfg["iterationLevelConfig"] = iterationLevelConfig;
            }
            return cfg;
        }

        /// <summary>
        /// Plain string names are reserved first. Each list-wrapped name is then unwrapped and
        /// reserved in column order, or replaced by the column's key when already taken, so between
        /// two list names the earlier column keeps it.
        /// </summary>
        private static void CheckUniqueNames(CPList columnsConfig)
        {
            var uniqueNames = new CPList();
            for (var i = 0; i < columnsConfig.Count; i++)
            {
                var uniqueName = JsonUtility.LoadObject((Dictionary<string, object>)columnsConfig[i], "uniqueName");
                if (uniqueName is string)
                {
                    uniqueNames.Add(uniqueName);
                }
            }
            for (var i = 0; i < columnsConfig.Count; i++)
            {
                var colCfg = (Dictionary<string, object>)columnsConfig[i];
                var uniqueNameVal = JsonUtility.LoadObject(colCfg, "uniqueName");
                if (uniqueNameVal is CPList)
                {
                    var uniqueName = ((CPList)uniqueNameVal)[0];
                    if (uniqueNames.Contains(uniqueName))
                    {
                        _logger.Debug("Found duplicate column name {}, replacing with default.", uniqueName);
                        colCfg["uniqueName"] = colCfg["key"];
                    }
                    else
                    {
                        colCfg["uniqueName"] = uniqueName;
                        uniqueNames.Add(uniqueName);
                    }
                }
            }
        }

        /// <summary>
        /// Name for a property-name column, for example "Level 2" for level 2.
        /// </summary>
        private static string UniqueNameForRowIdSegment(int level)
        {
            return "Level " + level.ToString();
        }

        private string ColumnConfigUniqueNameForAncestorProperty(JSONPathExpression path, int commonPathLength)
        {
            if (commonPathLength == path.SegmentsCount - 1 && path.LastSegment == JSONPathExpression.PROP)
            {
                return UniqueNameForRowIdSegment(commonPathLength);
            }
            return StringPath(path, commonPathLength, ".", false);
        }

        /// <summary>
        /// One entry per row path segment: an include dictionary for a string or int filter,
        /// otherwise a wrapped null.
        /// </summary>
        private CPList CalculateIterationLevelConfig()
        {
            if (_iterationPath == null)
            {
                return null;
            }

            var iterationLevelConfig = new CPList();
            for (var i = 0; i < _iterationPath.SegmentsCount; i++)
            {
                var seg = _iterationPath.Segment(i);
                if (seg is string || seg is int)
                {
                    var levelCfg = new Dictionary<string, object>();
                    levelCfg["include"] = seg;
                    iterationLevelConfig.Add(levelCfg);
                }
                else
                {
                    iterationLevelConfig.Add(NativeDataLayerUtility.WrapNull());
                }
            }
            return iterationLevelConfig;
        }

        /// <summary>
        /// Prefixes depthDelta copies of "../", then joins the path's segments from
        /// commonPathLength with "/".
        /// </summary>
        private static string SlashPathToAncestor(JSONPathExpression pathReader, int commonPathLength, int depthDelta)
        {
            var ret = CPStringUtility.Repeat("../", depthDelta);
            for (var i = commonPathLength; i < pathReader.SegmentsCount; i++)
            {
                if (i > commonPathLength)
                {
                    ret += "/";
                }
                ret += SegmentToString(pathReader, i);
            }
            return ret;
        }

        private string StringPathToDescendant(JSONPathExpression path, string separator, bool startWithSeparator)
        {
            return StringPath(path, IterationDepth + 1, separator, startWithSeparator);
        }

        /// <summary>
        /// Joins segments from startingSegment with the separator, putting one before the first
        /// segment only when startWithSeparator is set; a start at or past the end gives an empty
        /// string.
        /// </summary>
        private static string StringPath(JSONPathExpression path, int startingSegment, string separator, bool startWithSeparator)
        {
            string sb = "";
            for (var i = startingSegment; i < path.SegmentsCount; i++)
            {
                sb += ((i > startingSegment || startWithSeparator) ? separator : "") + SegmentToString(path, i);
            }
            return sb;
        }

        /// <summary>
        /// PROP is written as "~", the marker PathExpression turns back into a property segment.
        /// </summary>
        private static string SegmentToString(JSONPathExpression path, int segmentIndex)
        {
            object segment = path.Segment(segmentIndex);
            if (segment == JSONPathExpression.PROP)
            {
                segment = "~";
            }
            return NativeStringUtility.ToString(segment);
        }

        /// <summary>
        /// Booleans map to the number column type along with numbers; every other JSON type,
        /// including Null, maps to string.
        /// </summary>
        private static int ColumnConfigType(JSONDataType dataType)
        {
            if (dataType == JSONDataType.Boolean || dataType == JSONDataType.Number)
            {
                return JSONProjectionInfo.NumberColumnType;
            }
            return JSONProjectionInfo.StringColumnType;
        }
    }
}
