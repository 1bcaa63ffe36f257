/*
 * Turns a stream of JSON push-parser events into flat table rows written into one reusable row.
 * Opening and closing containers moves a depth counter and a path of keys and array indexes. Below
 * the configured iteration depth, nested values are rebuilt as CPDictionary/CPList objects, and
 * each element that closes directly inside the iteration container becomes one row through
 * BuildAndReportRowWithContainer. Column values that sit in ancestor containers are captured into
 * per-level dictionaries as the parser passes them and read back when a row is built. Per-level
 * include rules limit which branches count, and path listeners keep the last value seen at given
 * paths.
 */
using System;
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
    /// <summary>
    /// Events must come in document order: DidMapKey overwrites the path slot of the dictionary
    /// opened by the last DidStartDictionary, and every start must be matched by an end, or the
    /// depth, path and stack drift apart.
    /// </summary>
    public class JSONFlattener : JSONPushEventHandlerWithInfo
    {
        /// <summary>
        /// Shared row buffer: each column is written by index, then either handed on through
        /// rowFinished or cleared when the row is dropped.
        /// </summary>
        private IDataRow loaderRow;
        private ExecutionBlock rowFinished;
        private ExecutionBlock documentFinished;
        /// <summary>
        /// Container depth whose direct children become rows; depth 0 is the outermost container.
        /// </summary>
        private int iterationDepth;
        /// <summary>
        /// When set, a scalar value met directly inside the iteration container also becomes a row,
        /// not only finished child containers.
        /// </summary>
        private bool generateRowsWithAnything;
        /// <summary>
        /// JSONMetadataEntry objects, one per column; the list position is the column index used on
        /// loaderRow.
        /// </summary>
        private CPList columnsSpec;
        /// <summary>
        /// Per-level include rules, indexed by depth; a null rule accepts any key or index at that
        /// level.
        /// </summary>
        private CPList iterationLevelConfig;
        /// <summary>
        /// Starts at -1 so the first container opened becomes depth 0; the path always holds this
        /// value plus one entries.
        /// </summary>
        private int parseState_currentIterationDepth;
        /// <summary>
        /// Containers being rebuilt below the iteration depth; the top one receives each finished
        /// value.
        /// </summary>
        private CPList parseState_currentContainersStack;
        /// <summary>
        /// One component per open container: the current key for a dictionary (null until a key is
        /// mapped) or the current index for an array.
        /// </summary>
        private CPList parseState_currentPath;
        private CPList entriesByDepth;
        /// <summary>
        /// One dictionary per open level up to iterationDepth, holding ancestor column values by
        /// entry key; a level's values are dropped when its container closes.
        /// </summary>
        private CPList parseState_entryValuesByDepth;
        /// <summary>
        /// Deepest level whose path still passes every include rule; -1 before the first container.
        /// </summary>
        private int matchingDepth;
        /// <summary>
        /// Column entries grouped by the depth at which the last component of their key is reached,
        /// that is effective depth plus key length minus one.
        /// </summary>
        private CPList ancestorAccessEntriesByDepth;
        /// <summary>
        /// Lazily built caches of listener values; once built they are not refreshed.
        /// </summary>
        private CPDictionary collectedInfo;
        private CPDictionary collectedInfo2;

        /// <summary>
        /// Count of values stored into containers or column slots.
        /// </summary>
        private int metric_values_mapped;

        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("JSONFlattener");

        /// <summary>
        /// Reads depth, row generation flag, columns and level rules from the data source settings
        /// and hands them to the main constructor.
        /// </summary>
        public JSONFlattener(TabularDataSourceConfig flattenSettings, IDataRow loaderRow, ExecutionBlock rowFinished, ExecutionBlock documentFinished)
            : this(flattenSettings.GetIterationDepth(), flattenSettings.GetGenerateRowsWithAnything(), flattenSettings.GetColumnsConfig(), flattenSettings.GetIterationLevelConfig(), loaderRow, rowFinished, documentFinished)
        {
        }

        /// <summary>
        /// With this set, a row may be shown even when its only values come from "~" key-or-index
        /// columns.
        /// </summary>
        private bool _showRowsWithOnlyRowIdValues = true;

        public JSONFlattener(
            int iterationDepth,
            bool generateRowsWithAnything,
            CPList columnsSpec,
            CPList iterationLevelConfig,
            IDataRow loaderRow,
            ExecutionBlock rowFinished,
            ExecutionBlock documentFinished)
        {
            this.loaderRow = loaderRow;
            this.rowFinished = rowFinished;
            this.documentFinished = documentFinished;

            // -1 means no container is open yet; IncIterationDepth moves both counters to 0 on the
            // first container.
            this.parseState_currentIterationDepth = -1;
            this.matchingDepth = -1;
            this.parseState_currentPath = new CPList();
            this.parseState_currentContainersStack = new CPList();

            this.iterationDepth = iterationDepth;
            this.generateRowsWithAnything = generateRowsWithAnything;

            this.columnsSpec = columnsSpec;
            this.iterationLevelConfig = this.Sanitize(iterationLevelConfig);

            this.entriesByDepth = new CPList();
            this.parseState_entryValuesByDepth = new CPList();
            // Slots run from 0 to iterationDepth inclusive, so entries with an effective depth
            // beyond the iteration depth are not registered here.
            for (int i = 0; i <= iterationDepth; i++)
            {
                this.entriesByDepth.Add(new CPList());
            }
            this.ancestorAccessEntriesByDepth = new CPList();
            for (int i = 0; i < columnsSpec.Count; i++)
            {
                JSONMetadataEntry entry = (JSONMetadataEntry)columnsSpec[i];
                int effDepth = entry.GetEffectiveDepth(iterationDepth);
                if (effDepth < this.entriesByDepth.Count)
                {
                    ((CPList)this.entriesByDepth[effDepth]).Add(entry);

                    // Example: effective depth 1 with key ["a","b"] gives 1 + 2 - 1 = 2, the depth
                    // at which "b" is read inside dictionary "a".
                    int ancestorAccess_Depth = effDepth + entry.KeyComponents.Count - 1;
                    // Pads the list up to this index so it can be assigned; a null result means no
                    // list exists yet for that depth.
                    CPList ancestorAccess_List = (CPList)EnsureListIndex(ancestorAccessEntriesByDepth, ancestorAccess_Depth);

                    if (ancestorAccess_List == null)
                    {
                        ancestorAccess_List = new CPList();
                        ancestorAccessEntriesByDepth[ancestorAccess_Depth] = ancestorAccess_List;
                    }
                    ancestorAccess_List.Add(entry);
                }
            }

            this.PathListeners = new CPList();
        }

        /// <summary>
        /// Converts numeric rules (double, float, long) to int in place, because they are compared
        /// by Equals with array indexes and a boxed long 2 does not equal a boxed int 2.
        /// </summary>
        private CPList Sanitize(CPList iterationLevelConfig)
        {
            if (iterationLevelConfig == null)
            {
                return null;
            }
            for (int i = 0; i < iterationLevelConfig.Count; i++)
            {
                object v = iterationLevelConfig[i];
                if (v is double || v is float)
                {
                    iterationLevelConfig[i] = NativeDataLayerUtility.ToInt(v, 0);
                }
                else if (v is long)
                {
                    iterationLevelConfig[i] = NativeDataLayerUtility.ToInt(v, 0);
                }
            }
            return iterationLevelConfig;
        }

        /// <summary>
        /// Appends wrapped nulls until the index exists and returns the unwrapped slot. Example:
        /// count 2 and index 4 add 3 slots.
        /// </summary>
        private static object EnsureListIndex(CPList list, int index)
        {
            int Add = (index - list.Count) + 1;
            for (int i = 0; i < Add; i++)
            {
                list.Add(NativeDataLayerUtility.WrapNull(null));
            }
            return NativeDataLayerUtility.UnwrapNull(list[index]);
        }

        /// <summary>
        /// Callers add JSONPathValueListener objects here; DidAddAtomOrContainer updates each one
        /// whose path equals the current path.
        /// </summary>
        public CPList PathListeners { get; private set; }

        /// <summary>
        /// Value passed to the most recent row build: the finished element, the scalar, or null.
        /// </summary>
        public object LastContainer { get; private set; }

        public void DidStartDocument()
        {
        }

        public void DidEndDocument()
        {
            // Not null-checked, unlike rowFinished, so a document finished block must be supplied.
            documentFinished.Invoke();
        }

        public void DidStartDictionary()
        {
            // Advances the parent array's index before the new container is counted, so the path
            // names this container's position.
            IncCurrentPathArrayIndexIfNeeded();
            IncIterationDepth();
            // Only dictionaries below the iteration depth are rebuilt; the iteration container
            // itself and its ancestors are walked without being kept.
            if (this.parseState_currentIterationDepth > iterationDepth)
            {
                this.parseState_currentContainersStack.Add(new CPDictionary());
            }
            // Placeholder slot that DidMapKey fills with each key.
            this.parseState_currentPath.Add(NativeDataLayerUtility.WrapNull(null));
        }

        public void DidEndDictionary()
        {
            DidEndContainer();
        }

        public void DidStartArray()
        {
            IncCurrentPathArrayIndexIfNeeded();
            IncIterationDepth();
            // Uses >= where the dictionary start uses >, so an array at exactly the iteration
            // depth is also pushed on the stack.
            if (this.parseState_currentIterationDepth >= iterationDepth)
            {

                this.parseState_currentContainersStack.Add(new CPList());
            }

            // Starts at -1 so the increment before each element gives 0 for the first one.
            this.parseState_currentPath.Add(NativeDataLayerUtility.WrapInt(-1));
        }

        /// <summary>
        /// A null rule matches anything; otherwise the rule must equal the key or index by Equals.
        /// </summary>
        private static bool MatchesLevelIncludeRule(object levelIncludeRule, object currentPathComponent)
        {
            if (levelIncludeRule == null)
            {
                return true;
            }
            return levelIncludeRule.Equals(currentPathComponent);
        }

        /// <summary>
        /// Adds one level and updates matching and per-level state; called before the new
        /// container's path slot is added, so the path's last item is still the parent's key or
        /// index.
        /// </summary>
        private void IncIterationDepth()
        {
            // The matching prefix can only grow when every level so far matched. Example: rules
            // ["items"], root at depth 0; opening a container under key "items" raises
            // matchingDepth to 1, under any other key it stays 0 for that whole branch.
            if (this.matchingDepth == this.parseState_currentIterationDepth)
            {
                // The root container always counts as matching.
                if (this.matchingDepth == -1)
                {
                    this.matchingDepth++;
                }
                else
                {
                    object nextLevelIncludeRule = null;
                    if (this.iterationLevelConfig != null
                        && this.parseState_currentIterationDepth >= 0
                        && this.parseState_currentIterationDepth < this.iterationLevelConfig.Count)
                    {
                        // The rule for the parent level is checked against the parent's key or
                        // index that leads to the new container.
                        nextLevelIncludeRule = NativeDataLayerUtility.UnwrapNull(this.iterationLevelConfig[parseState_currentIterationDepth]);
                    }
                    if (MatchesLevelIncludeRule(nextLevelIncludeRule, parseState_currentPath[parseState_currentIterationDepth]))
                    {
                        matchingDepth++;
                    }
                }
            }
            this.parseState_currentIterationDepth++;

            if (this.parseState_currentIterationDepth <= this.iterationDepth)
            {
                this.parseState_entryValuesByDepth.Add(new CPDictionary());
            }

            // Handles "~" columns whose one-component key resolves at this depth: they capture the
            // key or index under which the container just opened sits.
            if (this.parseState_currentIterationDepth < ancestorAccessEntriesByDepth.Count)
            {
                CPList ancestorAccessEntries = (CPList)NativeDataLayerUtility.UnwrapNull(ancestorAccessEntriesByDepth[parseState_currentIterationDepth]);
                for (int i = 0; ancestorAccessEntries != null && i < ancestorAccessEntries.Count; i++)
                {
                    JSONMetadataEntry entry = (JSONMetadataEntry)ancestorAccessEntries[i];
                    int effDepth = entry.GetEffectiveDepth(iterationDepth);

                    if (effDepth <= this.matchingDepth
                        && entry.KeyComponents.Count <= 1
                        && entry.KeyComponents[0].Equals("~")
                        )
                    {
                        ((CPDictionary)parseState_entryValuesByDepth[effDepth])[entry.Key] = parseState_currentPath[parseState_currentPath.Count - 1];
                        metric_values_mapped++;
                    }
                }
            }
        }

        /// <summary>
        /// Reverses IncIterationDepth: the matching prefix shrinks only if it reached the level
        /// being closed, and that level's collected column values are discarded.
        /// </summary>
        private void DecIterationDepth()
        {
            if (this.matchingDepth == this.parseState_currentIterationDepth)
            {
                this.matchingDepth--;
            }

            if (this.parseState_currentIterationDepth <= this.iterationDepth)
            {
                this.parseState_entryValuesByDepth.RemoveAt(this.parseState_entryValuesByDepth.Count - 1);
            }

            this.parseState_currentIterationDepth--;
        }

        public void DidEndArray()
        {
            DidEndContainer();
        }

        public void DidMapKey(string key)
        {
            // Overwrites the slot of the innermost open container with the key for the next value.
            this.parseState_currentPath[this.parseState_currentIterationDepth] = key;
        }

        /// <summary>
        /// Common path for scalar events: advance the array index, store or capture the value,
        /// then, when enabled, report a row for a scalar sitting directly in the iteration
        /// container.
        /// </summary>
        private void DidAdd(object value)
        {
            IncCurrentPathArrayIndexIfNeeded();
            DidAddAtomOrContainer(value);
            if (this.generateRowsWithAnything)
            {
                // Checks depth only, not matchingDepth, before reporting.
                if (this.parseState_currentIterationDepth == iterationDepth)
                {
                    BuildAndReportRowWithContainer(value);
                }
            }
        }

        /// <summary>
        /// Only an int component (an open array) is advanced; a dictionary key is left for
        /// DidMapKey to replace.
        /// </summary>
        private void IncCurrentPathArrayIndexIfNeeded()
        {
            if (this.parseState_currentPath.Count == 0)
            {
                return;
            }
            object currentPathItem = this.parseState_currentPath[this.parseState_currentPath.Count - 1];
            if (currentPathItem is int)
            {
                int newPathComponent = ((int)currentPathItem) + 1;
                this.parseState_currentPath[this.parseState_currentPath.Count - 1] = newPathComponent;
            }
        }

        /// <summary>
        /// Stores a scalar or finished container into the rebuilt parent, records column values for
        /// ancestor-access entries, and updates path listeners.
        /// </summary>
        private void DidAddAtomOrContainer(object value)
        {
            // Only inside rebuilt containers and only while the whole path still matches the
            // include rules.
            if (parseState_currentIterationDepth > iterationDepth && parseState_currentIterationDepth <= matchingDepth)
            {
                object considedParentContainer = this.parseState_currentContainersStack[this.parseState_currentContainersStack.Count - 1];
                if (considedParentContainer is CPDictionary)
                {
                    ((CPDictionary)considedParentContainer)[(string)this.parseState_currentPath[this.parseState_currentPath.Count - 1]] = NativeDataLayerUtility.WrapNull(value);
                    metric_values_mapped++;
                }
                else if (considedParentContainer is CPList)
                {
                    ((CPList)considedParentContainer).Add(NativeDataLayerUtility.WrapNull(value));
                    metric_values_mapped++;
                }
                else
                {
                    logger.Error("Logic error. Last container: {}", considedParentContainer);
                }
            }

            // Containers are not captured as ancestor column values; only scalars are.
            if (!(value is CPDictionary) && !(value is CPList))
            {
                if (parseState_currentIterationDepth < ancestorAccessEntriesByDepth.Count)
                {
                    CPList ancestorAccessEntries = (CPList)NativeDataLayerUtility.UnwrapNull(ancestorAccessEntriesByDepth[parseState_currentIterationDepth]);
                    for (int i = 0; ancestorAccessEntries != null && i < ancestorAccessEntries.Count; i++)
                    {
                        JSONMetadataEntry entry = (JSONMetadataEntry)ancestorAccessEntries[i];
                        int effDepth = entry.GetEffectiveDepth(iterationDepth);

                        // Captured only if the entry's own level matched and the tail of the
                        // current path equals the entry's key.
                        if (effDepth <= this.matchingDepth && MatchesCurrentPath(entry.KeyComponents))
                        {
                            ((CPDictionary)this.parseState_entryValuesByDepth[effDepth])[entry.Key] = NativeDataLayerUtility.WrapNull(value);
                            metric_values_mapped++;
                        }
                    }
                }
            }

            // A listener fires only on an exact full-path match, so its LastValue ends up as the
            // last value seen at that path.
            for (int i = 0; i < this.PathListeners.Count; i++)
            {
                JSONPathValueListener listener = (JSONPathValueListener)this.PathListeners[i];
                object[] listenerComponents = listener.PathComponents;
                if (listenerComponents.Length == this.parseState_currentPath.Count)
                {
                    int k = 0;
                    for (; k < listenerComponents.Length; k++)
                    {
                        if (!listenerComponents[k].Equals(this.parseState_currentPath[k]))
                        {
                            break;
                        }
                        if (k == listenerComponents.Length - 1)
                        {
                            listener.LastValue = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the key against the last keyComponents.Count path items, from the end. Example:
        /// path ["root",3,"price"] and key ["price"] compares only "price". The key must not be
        /// longer than the path.
        /// </summary>
        private bool MatchesCurrentPath(CPList keyComponents)
        {
            int idx = this.parseState_currentPath.Count - keyComponents.Count;
            for (int j = keyComponents.Count - 1; j >= 0; j--)
            {
                object otherPathComponent = this.parseState_currentPath[idx + j];
                object keyComponent = keyComponents[j];
                bool equals = keyComponent.Equals(otherPathComponent);
                if (!equals)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Closes the innermost container: pops it if rebuilt, drops its path slot and level, then
        /// either reports a row or adds it to its rebuilt parent.
        /// </summary>
        private void DidEndContainer()
        {
            object tmpParseStateCurrentContainer = null;
            if (parseState_currentIterationDepth > iterationDepth)
            {
                tmpParseStateCurrentContainer = this.parseState_currentContainersStack[this.parseState_currentContainersStack.Count - 1];
                this.parseState_currentContainersStack.RemoveAt(this.parseState_currentContainersStack.Count - 1);

            }
            this.parseState_currentPath.RemoveAt(parseState_currentPath.Count - 1);
            // Local copy of the prefix before it shrinks, used below to decide whether the
            // finished element was inside matching levels.
            int matchingDepth = this.matchingDepth;

            this.DecIterationDepth();

            // Back at the iteration container, so the closed container was one element and becomes
            // one row.
            if (this.parseState_currentIterationDepth == this.iterationDepth)
            {
                // If the matching prefix did not reach below the iteration level, the element
                // belongs to an excluded branch and no row is built.
                if (matchingDepth <= this.parseState_currentIterationDepth)
                {
                    return;
                }
                BuildAndReportRowWithContainer(tmpParseStateCurrentContainer);
            }
            else
            {
                // the condition below fixes cases when it's dict containing dict where key should be considered, could probably also do it by isIterating == false, and set isIterating to false in DidStartContainer too
                if (parseState_currentIterationDepth > iterationDepth)
                {
                    this.DidAddAtomOrContainer(tmpParseStateCurrentContainer);
                }
            }
        }

        /// <summary>
        /// Fills every column from either collected ancestor values or the finished element, then
        /// reports the row or clears it.
        /// </summary>
        private void BuildAndReportRowWithContainer(object lastValue)
        {
            LastContainer = lastValue;

            int ancestorAccessColumnCount = 0;
            bool showRow = false;

            for (int i = 0; i < columnsSpec.Count; i++)
            {
                bool matchingValue = false;
                bool isAncestorAccess = false;
                JSONMetadataEntry entry = (JSONMetadataEntry)this.columnsSpec[i];

                object value = null;

                int effDepth = entry.GetEffectiveDepth(iterationDepth);
                if (entry.MappingType == JSONMappingType.JSONMappingTypePath)
                {
                    // Columns at or above the iteration depth read the values captured while the
                    // parser passed their ancestors.
                    if (effDepth <= iterationDepth)
                    {
                        value = ((CPDictionary)this.parseState_entryValuesByDepth[effDepth]).Get(entry.Key);
                    }
                    else
                    {
                        // Deeper columns walk the key components through the element; the walk
                        // stops as soon as a step yields null.
                        matchingValue = true;
                        value = lastValue;
                        for (int j = 0; j < entry.KeyComponents.Count && value != null; j++)
                        {
                            object keyPart = entry.KeyComponents[j];
                            // "~" yields a key or index instead of a value: with a one-part key,
                            // the element's own key or index in the iteration container; otherwise
                            // the key's second-to-last component.
                            if (keyPart.Equals("~"))
                            {
                                ancestorAccessColumnCount++;
                                isAncestorAccess = true;
                                // iteration over objects rather than values in array
                                if (entry.KeyComponents.Count == 1)
                                {
                                    value = parseState_currentPath[parseState_currentPath.Count - 1];
                                    break;
                                }
                                value = entry.KeyComponents[entry.KeyComponents.Count - 2];
                                break;
                            }
                            else if (value is CPDictionary && keyPart is string)
                            {
                                value = ((CPDictionary)value).Get((string)keyPart);
                            }
                            else if (value is CPDictionary && keyPart is int)
                            {
                                // A dictionary reached with an int key is looked up by the number
                                // as text, for example 2 as "2".
                                value = ((CPDictionary)value).Get(keyPart.ToString());
                            }
                            else if (value is CPList && keyPart is int)
                            {
                                int kp = (int)keyPart;
                                CPList jl = (CPList)value;
                                // An index outside the list gives null instead of throwing.
                                if (kp >= 0 && kp < jl.Count)
                                {
                                    value = jl[(int)keyPart];
                                }
                                else
                                {
                                    value = null;
                                }
                            }
                            else if (keyPart is IJSONPathComponentMatcher)
                            {
                                value = ((IJSONPathComponentMatcher)keyPart).Match(value);
                            }
                            else
                            {
                                value = null;
                            }
                        }
                    }
                }
                else if (effDepth == (this.iterationDepth + 1))
                {
                    if (entry.MappingType == JSONMappingType.JSONMappingTypeDictionaryKey)
                    {
                        value = this.parseState_currentPath[this.parseState_currentPath.Count - 1];
                        matchingValue = true;
                    }
                    else if (entry.MappingType == JSONMappingType.JSONMappingTypeDictionaryValue)
                    {
                        value = lastValue;
                        matchingValue = true;
                    }
                }

                if (value != null)
                {
                    value = NativeDataLayerUtility.UnwrapNull(value);
                }

                object correctValue = null;
                if (value != null)
                {
                    correctValue = entry.GetConvertedAndMappedValueFrom(value);
                }
                // A row is shown only if at least one column found a non-null converted value from
                // the element itself; ancestor values alone do not show it.
                if (correctValue != null && matchingValue)
                {
                    if (_showRowsWithOnlyRowIdValues || !isAncestorAccess)
                    {
                        showRow = true;
                    }
                }

                // Converted values of any other type leave the column unwritten.
                if (correctValue == null)
                {
                    loaderRow.SetNullValue(i);
                }
                else if (correctValue is string)
                {
                    loaderRow.SetStringValue(i, correctValue as string);
                }
                else if (correctValue is DateTime)
                {
                    loaderRow.SetDateValue(i, (DateTime)correctValue);
                }
                else if (correctValue is double)
                {
                    loaderRow.SetNumericValue(i, (double)correctValue);
                }
                else if (correctValue is long)
                {
                    loaderRow.SetNumericValue(i, (long)correctValue);
                }
                else if (correctValue is int)
                {
                    loaderRow.SetNumericValue(i, (int)correctValue);
                }
                else if (correctValue is bool)
                {
                    // Booleans are stored as numbers, true as 1 and false as 0.
                    loaderRow.SetNumericValue(i, ((bool)correctValue) ? 1 : 0);
                }
            }
            if (!showRow)
            {
                // An empty row is still reported when every column is a "~" column; otherwise it
                // is cleared and skipped.
                if (ancestorAccessColumnCount != this.columnsSpec.Count)
                {
                    loaderRow.Clear();
                    return;
                }
            }
            if (this.rowFinished != null)
            {
                this.rowFinished();
            }
        }

        public void DidAddBoolean(bool value)
        {
            DidAdd(value);
        }

        public void DidAddFloat(double value)
        {
            DidAdd(value);
        }

        public void DidAddInteger(long value)
        {
            DidAdd(value);
        }

        public void DidAddNull()
        {
            DidAdd((object)null);
        }

        public void DidAddString(string value)
        {
            DidAdd(value);
        }

        /// <summary>
        /// Built on first access from the listeners' current values, keyed by the first path
        /// component only; later parsing does not update it.
        /// </summary>
        public CPDictionary CollectedInfo
        {
            get
            {
                if (this.collectedInfo == null)
                {
                    this.collectedInfo = JSONFlattener.CreateDictionaryWithPathListeners(this.PathListeners);
                }
                return this.collectedInfo;
            }
        }

        /// <summary>
        /// Like CollectedInfo but keyed by all path components joined with dots, for example
        /// ["meta","count"] as "meta.count".
        /// </summary>
        public CPDictionary CollectedInfo2
        {
            get
            {
                if (this.collectedInfo2 == null)
                {
                    this.collectedInfo2 = JSONFlattener.CreateDictionaryWithPathListeners2(this.PathListeners);
                }
                return this.collectedInfo2;
            }
        }

        private static CPDictionary CreateDictionaryWithPathListeners(CPList pathListeners)
        {
            if (pathListeners == null)
            {
                return null;
            }

            CPDictionary dict = new CPDictionary();
            for (int i = 0; i < pathListeners.Count; i++)
            {
                JSONPathValueListener listener = (JSONPathValueListener)pathListeners[i];
                // Listeners that never matched, or have an empty path, are left out; when two
                // share a first component, the later one wins.
                if (listener.LastValue != null && listener.PathComponents.Length > 0)
                {
                    dict[(string)listener.PathComponents[0]] = listener.LastValue;
                }
            }

            return dict;
        }

        private static CPDictionary CreateDictionaryWithPathListeners2(CPList pathListeners)
        {
            if (pathListeners == null)
            {
                return null;
            }

            CPDictionary dict = new CPDictionary();
            for (int i = 0; i < pathListeners.Count; i++)
            {
                JSONPathValueListener listener = (JSONPathValueListener)pathListeners[i];
                if (listener.LastValue != null && listener.PathComponents.Length > 0)
                {
                    // Every component is cast to string, so the listeners used here need string
                    // components only.
                    string key = (string)listener.PathComponents[0];
                    for (int j = 1; j < listener.PathComponents.Length; j++)
                    {
                        key += ("." + (string)listener.PathComponents[j]);
                    }
                    dict[key] = listener.LastValue;
                }
            }

            return dict;
        }
    }
}
