using System;
using System.Collections.Generic;
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	/// <summary>
	/// A type stores info for a particular depth in an <see cref="JsonDataDescriptorProvider"/> value.
	/// </summary>
	public class DepthInfo
	{
		#region Fields
		/// <summary>
		/// Stored depth index; kept for identification and not read by the methods here.
		/// </summary>
		private int _index;
		private const int SAMPLE_SIZE = 50;

		/// <summary>
		/// Reused per row: StartRow resets only the used count, so entries beyond it hold stale
		/// data from earlier rows and must not be read.
		/// </summary>
		private CPList _arrayColumnInfoInstancePool;
		private int _arrayColumnInfoInstancePoolUsedCount;
		private int _groupGen;

		public CPList columnInfos;
		public CPList groups;
		public CPList arrayGroups;
		#endregion //Fields

		#region Constructor
		public DepthInfo(int index)
		{
			_index = index;
			columnInfos = new CPList();
			groups = new CPList();
			arrayGroups = new CPList();
			_arrayColumnInfoInstancePool = new CPList();
		}
		#endregion //Constructor

		#region Properties
		/// <summary>
		/// Group with the highest row count; on a tie the earliest in the list wins, and null when
		/// there are no groups.
		/// </summary>
		public Group BestGroup
		{
			get
			{
				Group result = null;
				for (int pos = 0; pos < groups.Count; pos++)
				{
					Group g = (Group)groups[pos];
					if (result == null || g.BiggerThan(result))
						result = g;
				}
				return result;
			}
		}
		#endregion //Properties

		/// <summary>
		/// Key to either a JsonType or a raw string value for the row being built; cleared by
		/// StartRow.
		/// </summary>
		private CPDictionary _currentColumnsValues = new CPDictionary();
		private CPList _currentColumnsList = new CPList();

		#region Methods
		public void StartRow()
        {
            // Must run before each row, otherwise atoms and columns from the previous row leak
            // into the next.
            _arrayColumnInfoInstancePoolUsedCount = 0;
            _currentColumnsList.Clear();
            _currentColumnsValues.Clear();
        }

        /// <summary>
        /// Retrieves the array group containing the path.
        /// </summary>
        /// <param name="path">The path to check against.</param>
        /// <returns>The group contains the path and with the containers matching exactly or null of no match.</returns>
        private ArrayGroup ArrayGroupContainingPath(JsonPathList path)
        {
            for (int i = 0; i < this.arrayGroups.Count; i++)
            {
                var group = (ArrayGroup)this.arrayGroups[i];

                if (group.commonPath.AncestorOf(path))
                    return group;
            }
            
            return null;
        }

		public void EndArrayRow(JsonPathList path)
		{
			// An empty array row adds no columns and is not counted.
			if (_arrayColumnInfoInstancePoolUsedCount == 0)
			{
				return;
			}
			
            // first see if we have any existing array groups that would contain this 
            var group = this.ArrayGroupContainingPath(path);
            if(group == null)
            {
                // see if we can find any group matching the structure
                group = this.ArrayGroupWithSamePathStructure(path);
                
                if(group != null)
                {
                    // The group's paths are widened to cover the new path before looking for
                    // groups it now contains.
                    group.commonPath.Update(path);
                    group.commonPathWithAnys.UpdateWithAnys(path);

                    // we need to check for any other group that may need to be 
                    // folded into this one
                    CPList groupsToJoin = null;
                    for (int i = 0; i < this.arrayGroups.Count; i++)
                    {
                        var g = (ArrayGroup)this.arrayGroups[i];
                        // After widening, other groups under the new common path are merged into
                        // this one so one array layout does not end up split across groups.
                        if (g != group && group.commonPath.AncestorOf(g.commonPath))
                        {
                            if (groupsToJoin == null)
                                groupsToJoin = new CPList();

                            groupsToJoin.Add(g);
                        }
                    }

                    // remove from the arrayGroups list and add this info to the other one
                    this.JoinArrayGroups(group, groupsToJoin);
                }
                else
                {
                    
                    group = new ArrayGroup(_groupGen++, path);

                    this.arrayGroups.Add(group);
                }
            }

			// Only the first used-count pool entries belong to this row.
			group.UpdateArrayColumns(_arrayColumnInfoInstancePool, _arrayColumnInfoInstancePoolUsedCount);
            group.rowCount++;
        }

        /// <summary>
        /// Does nothing when groupsToJoin is null; otherwise the joined groups' columns and row
        /// counts move into group and the groups leave arrayGroups.
        /// </summary>
        public void JoinArrayGroups(ArrayGroup group, CPList groupsToJoin)
        {
            if (groupsToJoin == null)
                return;

            group.Join(groupsToJoin);

            // now get rid of them from the arrays
            for (int i = 0; i < groupsToJoin.Count; i++)
            {
                this.arrayGroups.Remove(groupsToJoin[i]);
            }
        }

        public Group AncestorGroupMatching(Group group)
        {
            for(int i = 0; i < this.groups.Count; i++)
            {
                Group ancestor = (Group)this.groups[i];
                
                if (ancestor.AncestorOf(group))
                {
                    return ancestor;
                }
            }

            return null;
        }

        private ArrayGroup ArrayGroupWithSamePathStructure(JsonPathList path)
        {
            for (int i = 0; i < this.arrayGroups.Count; i++)
            {
                var group = (ArrayGroup)this.arrayGroups[i];

                if (group.SameContainers(path))
                    return group;
            }

            return null;
        }

		public int IndexOfFirstColumnWithKey(string key)
		{
			for (int pos = 0; pos < columnInfos.Count; pos++)
			{
				ColumnInfo ci = (ColumnInfo)columnInfos[pos];
				if (key == ci.Key)
					return pos;
			}
			return -1;
		}
		
		private bool HasArrayColumnOfUnknownType(int index)
		{
			// With no array groups yet every index is still unknown, so date detection must run.
			if (arrayGroups.Count == 0)
				return true;

			for (int arrayGroupIndex = 0; arrayGroupIndex < arrayGroups.Count; arrayGroupIndex++)
			{
				if (((ArrayGroup)arrayGroups[arrayGroupIndex]).HasArrayColumnOfUnknownType(index))
					return true;
			}

			return false;
		}

		public void OnArrayAtom(int index, JsonPathList path, JsonType jsonType, string valueForStringType)
		{
            // Date guessing only applies to non-empty strings and only while some group still has
            // this index untyped.
            string guessedDateTimeFormat = null;
            if (jsonType == JsonType.String 
                && valueForStringType.Length > 0
                )
			{
                // No need to guess the format if we can't change the type 
                if (HasArrayColumnOfUnknownType(index))
                {
                    if (DateTimeFormatMatcher.FormatForDateTime(valueForStringType) is string format)
                    {
                        jsonType = ColumnInfo.JsonTypeForDateTimeFormat(format);
                        guessedDateTimeFormat = format;
                    }
                }
			}

			ArrayColumnInfo aci = null;
			// Reuses a pooled instance when one is free to avoid allocating per array element.
			if (_arrayColumnInfoInstancePoolUsedCount < _arrayColumnInfoInstancePool.Count)
			{
				aci = (ArrayColumnInfo)_arrayColumnInfoInstancePool[_arrayColumnInfoInstancePoolUsedCount];
				aci.index = index;
			}
			else
			{
				aci = new ArrayColumnInfo(index);
				_arrayColumnInfoInstancePool.Add(aci);
			}

			aci.JsonType = jsonType;
			aci.guessedDateTimeFormat = guessedDateTimeFormat;

            _arrayColumnInfoInstancePoolUsedCount++;
		}

		/// <summary>
		/// Only array groups whose rows all had the same columns become tables; inconsistent ones
		/// are dropped with their columns.
		/// </summary>
		public void End()
		{
            for (int i = 0; i < this.arrayGroups.Count; i++)
            {
                var group = (ArrayGroup)this.arrayGroups[i];

                if (group.consistentLength)
                {
                    this.groups.Add(group);
                    CPList colInfos = group.arrayColumns;
                    for (int j = 0; j < colInfos.Count; j++)
                    {
                        this.columnInfos.Add(colInfos[j]);
                    }      
                }

            }
		}

		/// <summary>
		/// A repeated key in one row is listed twice but keeps only the last value in the
		/// dictionary.
		/// </summary>
		public void AddCurrentColumn(string key, JsonType jsonType)
		{
			_currentColumnsList.Add(key);
			_currentColumnsValues[key] = jsonType;
		}

		public void AddCurrentColumn(string key, string value)
		{
			_currentColumnsList.Add(key);
			_currentColumnsValues[key] = value;
		}

		/// <summary>
		/// Either joins the first group that passes the coalescing test or starts a new one, then
		/// merges the column types and samples for this row.
		/// </summary>
		public void EndDictionaryRow(JsonPathList currentPath)
        {
            Group matchingGroup = this.GroupMatching(currentPath);
            bool existingGroup = matchingGroup != null;

            if (matchingGroup == null)
            {
                matchingGroup = new Group(_groupGen++, currentPath);
                this.groups.Add(matchingGroup);
            }
            else
            {
                // keep acumulating the common path
                matchingGroup.commonPath.Update(currentPath);
                matchingGroup.commonPathWithAnys.UpdateWithAnys(currentPath);
            }

            // increase row count
            matchingGroup.rowCount++;

            for (int i = 0; i < _currentColumnsList.Count; i++)
            {
                string key = (string)_currentColumnsList[i];

                // A new group has no columns, so the lookup is skipped; the row position is passed
                // as a hint for where the key likely sits.
                ColumnInfo columnInfo = existingGroup ? this.Column(matchingGroup, key, i) : null;
                if (columnInfo == null)
                {
                    columnInfo = new ColumnInfo(key);
                    columnInfo.group = matchingGroup;
                    matchingGroup._columns.Add(columnInfo);
                    this.columnInfos.Add(columnInfo);
                }

                var value = _currentColumnsValues[key];

                // if this is a string as guessed dates are not evaluated, here
                // also if we detect two different kinds of values (i.e. string and int)
                // we fall back to JsonType.Variant
                if (value is string)
                {
                    // Strings count as String here; date or number guesses come later from the
                    // samples.
                    columnInfo.UpdateJsonTypeToHoldNewType(JsonType.String);

                    // collect up to 50 samples and then use that to make the best guess
                    // on infering the type of the column based on the formats that the values
                    // match - NOTE - we don't support dates and numbers currently - only one or the
                    // other
                    if (columnInfo.sampleList.Count < SAMPLE_SIZE)
                        columnInfo.sampleList.Add(value);
                }
                else
                {
                    columnInfo.UpdateJsonTypeToHoldNewType((JsonType)value);
                }
            }

            // Extending an existing group may make it match another group, so they are merged.
            if(existingGroup)
                this.CoalesceGroups(matchingGroup);
        }

        /// <summary>
        /// Finds the group containing the collected "path"
        /// </summary>
        /// <param name="currentPath">The path to check for</param>
        /// <returns>The group or null if the group has to be created</returns>
        private Group GroupMatching(JsonPathList currentPath)
        {
            Group result = null;
            for (int i = 0; i < this.groups.Count; i++)
            {
                Group testGroup = (Group)this.groups[i];
                if (!this.MaybeSameGroup(testGroup, currentPath))
                    continue;

                result = testGroup;
                break;
            }
            return result;
        }

        /// <summary>
        /// Smoothes out the groups so that a property or otherwise related data doesn't end up
        /// in multiple groups
        /// </summary>
        /// <param name="changingGroup">The group that possibly absorbs other groups</param>
        private void CoalesceGroups(Group changingGroup)
        {
            // Only the first other group that passes the coalescing test is merged per call; the
            // recursion handles the rest.
            Group coalescedGroup = null;

            // first look for a matching group
            for (int i = 0; i < this.groups.Count; i++)
            {
                var otherGroup = (Group)this.groups[i];

                if (otherGroup == changingGroup)
                    continue;

                if (this.MaybeSameGroup(changingGroup, otherGroup))
                {
                    coalescedGroup = otherGroup;
                    break;
                }
            }

            if (coalescedGroup == null)
                return;

            // remove the old group if they are the same
            this.groups.Remove(changingGroup);

            // update its commonPath
            coalescedGroup.commonPath.Update(changingGroup.commonPath);
            coalescedGroup.commonPathWithAnys.UpdateWithAnys(changingGroup.commonPathWithAnys);
            coalescedGroup.rowCount += changingGroup.rowCount;

            // coalesce the columns in either
            CPList removedInCoalescedGroup = new CPList();
            for (int i = 0; i < changingGroup._columns.Count; i++)
            {
                var ci = (ColumnInfo)changingGroup._columns[i];
                var coalescedCi = this.Column(coalescedGroup, ci.Key, i);
                // A column missing from the absorbing group moves over intact and stays in
                // columnInfos.
                if (coalescedCi == null)
                {
                    ci.group = coalescedGroup;
                    coalescedGroup._columns.Add(ci);
                    continue;
                }

                // remember the column that got replaced so it can be removed from the column infos
                removedInCoalescedGroup.Add(ci);

                coalescedCi.UpdateJsonTypeToHoldNewType(ci.JsonType);

                // The check is made before adding, so the merged list may exceed SAMPLE_SIZE by up
                // to the other list's length.
                if (coalescedCi.sampleList.Count < SAMPLE_SIZE)
                    coalescedCi.sampleList.AddRange(ci.sampleList);
            }

            this.columnInfos.RemoveAllInList(removedInCoalescedGroup);

            // set up for another phase of coalescing until no coalescing is necessary
            this.CoalesceGroups(coalescedGroup);
        }

        /// <summary>
        /// Retried the column having the specified key within the specified group.
        /// </summary>
        /// <param name="group">The group to look in.</param>
        /// <param name="key">The name of the column.</param>
        /// <param name="guessedPosition">The index of the column for prioritization of columns.</param>
        /// <returns>The column or null if the column cannot be found.</returns>
        private ColumnInfo Column(Group group, string key, int guessedPosition)
        {
            var columns = group._columns;

            // Checks the guessed position first; a miss falls back to a full scan.
            if (guessedPosition < columns.Count)
            {
                ColumnInfo ci = (ColumnInfo)columns[guessedPosition];
                if (ci.Key == key)
                    return ci;
            }

            for (int pos = 0; pos < columns.Count; pos++)
            {
                ColumnInfo ci = (ColumnInfo)columns[pos];
                if (ci.Key == key)
                    return ci;
            }

            return null;
        }

        /// <summary>
        /// Examines this group to see if it is safe to apply the current row to it.
        /// </summary>
        /// <param name="group">The group to examine</param>
        /// <param name="path">The current path from the root to leaf</param>
        /// <returns>Boolean indicating if so</returns>
        private bool MaybeSameGroup(Group group, JsonPathList path)
        {
            // A group whose container structure differs from the path never matches, whatever the
            // columns.
            if (!group.SameContainers(path))
                return false;


            int sameCols = 0;

            var cols = group._columns;

            // go over each col info that is present
            for (int i = 0; i < cols.Count; i++)
            {
                ColumnInfo gci = (ColumnInfo)cols[i];

                // Counts group columns present in the current row; the row's own key count is the
                // other side.
                if (_currentColumnsValues.ContainsKey(gci.Key))
                    sameCols++;
            }

            // check to see if the proposed coalescing
            // of this row into this group will be better than creating a new group
            return ShouldCoalesce(group.commonPath, path, cols.Count, _currentColumnsValues.Count, sameCols);
        }

        /// <summary>
        /// A utility method, that determines if holding the existing number of columns and having the existing number of common columns, whether
        /// it is more reasonable to combine the two groups of columns in the same table, or if it is more sensible to keep them in two different ones.
        /// </summary>
        private static bool ShouldCoalesce(JsonPathList aGroupPath, JsonPathList otherGroupPath, int groupColumnsCount, int otherGroupColumnsCount, int commonColumnsCount)
        {
            // Columns present on only one side. Example: 5 and 4 columns with 3 shared give 5 + 4
            // - 6 = 3.
            int unCommonColumnsCount = otherGroupColumnsCount + groupColumnsCount - 2 * commonColumnsCount;
            if (aGroupPath.SameDictionaryKeys(otherGroupPath)) // If the paths are the same it is more likely that we have to merge
                                                               // them even if only one column is common.
            {
                // With equal dictionary keys the merge is allowed while uncommon columns do not
                // exceed common ones, e.g. 3 shared and 3 uncommon merges, 2 shared and 3 uncommon
                // does not.
                return unCommonColumnsCount <= commonColumnsCount;
            }
            else // if not we might have to prioritize more the distinction between
                 // groups than the commonality of columns
            {
                // With different paths at most one column may differ, so shared columns alone do
                // not force a merge.
                return unCommonColumnsCount < 2;
            }
        }

        /// <summary>
        /// Examines this group to see if it is safe to apply the columns from 
        /// </summary>
        /// <param name="other">The proposed new group</param>
        /// <returns>Boolean indicating if so</returns>
        private bool MaybeSameGroup(Group group, Group other)
        {
            // Compares against the other group's container types, not its widened common path.
            if (!group.SameContainers(other.containerTypes))
                return false;

            int sameCols = 0;

            var cols = group._columns;

            // go over each col info in the first group
            for (int i = 0; i < cols.Count; i++)
            {
                ColumnInfo gci = (ColumnInfo)cols[i];

                var otherCol = this.Column(other, gci.Key, i);
                if (otherCol != null)
                    sameCols++;
            }

            // check to see if the proposed coalescing
            // of this row into this group will be better than creating a new group
            return ShouldCoalesce(group.commonPath, other.commonPath, cols.Count, other._columns.Count, sameCols);
        }
        #endregion //Methods
    }
}
