/*
 * Accumulates the columns of array rows that share a path, merging each row's positional entries
 * into a list kept sorted by index. A caller fills a reused pool of entries per row and passes it,
 * with its used count, to UpdateArrayColumns. The group copies any new index into its own entry,
 * widens that column's type, and tracks whether every row had the same set of positions. Join
 * folds other groups' row counts, columns, consistency and paths into this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	public class ArrayGroup : Group
	{
        
		#region Fields
		public CPList arrayColumns;
		public bool consistentLength;
		#endregion //Fields

		#region Constructor
         public ArrayGroup(int groupId, JsonPathList theCommonPath)
			: base(groupId, theCommonPath)
		{
             this.arrayColumns = new CPList();
             consistentLength = true;
		}
        #endregion //Constructor

        #region Methods

        /// <summary>
        /// The pool entries are expected in ascending index order, since currentArgPos only moves
        /// forward, so each row costs a single pass over arrayColumns.
        /// </summary>
        public void UpdateArrayColumns(CPList arrayColumnInfoInstancePool, int arrayColumnInfoInstancePoolUsedCount)
        {
            bool empty = this.arrayColumns.Count == 0;

            int currentArgPos = 0;
            for (int i = 0; i < arrayColumnInfoInstancePoolUsedCount; i++)
            {
                var aci = (ArrayColumnInfo)arrayColumnInfoInstancePool[i];

                ArrayColumnInfo ourACI = null;
                for (; currentArgPos < this.arrayColumns.Count; currentArgPos++)
                {
                    ArrayColumnInfo arrayColumn = (ArrayColumnInfo)this.arrayColumns[currentArgPos];

                    if (arrayColumn.index == aci.index)
                    {
                        ourACI = arrayColumn;
                        break;
                    }
                    else if (arrayColumn.index > aci.index)
                    {
                        break;
                    }
                }

                if (ourACI == null)
                {
                    ourACI = new ArrayColumnInfo(aci.index); // The pool instances are reused, so create our own
                    ourACI.group = this;

                    this.arrayColumns.Insert(currentArgPos, ourACI);
                    currentArgPos++; // We've added one more item - we need to take this into consideration when the loop repeats...
                    
                    // Example: after a first row with indexes 0 and 1, a row with 0, 1 and 2 adds
                    // index 2 and clears consistentLength; the first row never clears it because
                    // the list started empty.
                    if(!empty)
                        consistentLength = false;
                }

                // A plain string value does not override a column whose type was already guessed as a date or time.
                if (aci.JsonType != JsonType.String || !ColumnInfo.IsGuessedDateTime(ourACI.JsonType))
                {
                    // this can return whole types - like GUESSED_DATE when columns are of type STRING in the first place
                    ourACI.UpdateJsonTypeToHoldNewType(aci.JsonType);

                    ourACI.guessedDateTimeFormat = ColumnInfo.IsGuessedDateTime(ourACI.JsonType) ? aci.guessedDateTimeFormat : null;

                }

            }
            // Also false when this row had fewer positions than the group holds, e.g. a row with
            // only index 0 against columns 0 and 1.
            this.consistentLength = this.consistentLength && arrayColumnInfoInstancePoolUsedCount == this.arrayColumns.Count;
        }

        public bool HasArrayColumnOfUnknownType(int index)
        {
            // Scans backward from the highest slot the index could occupy; meeting a smaller index
            // first means the index is absent, which counts as unknown, as does an empty list.
            for (int argPos = Math.Min(this.arrayColumns.Count - 1, index); argPos >= 0; argPos--)
            {
                ArrayColumnInfo ourACI = (ArrayColumnInfo)this.arrayColumns[argPos];

                if (ourACI.index == index)
                {
                    return ourACI.JsonType == JsonType.Unknown;
                }
                
                if (ourACI.index < index)
                    return true;
            }

            return true;
        }

        public void Join(CPList groupsToJoin)
        {
            for (int argPos = 0; argPos < groupsToJoin.Count; argPos++)
            {
                ArrayGroup other = (ArrayGroup)groupsToJoin[argPos];

                this.rowCount += other.rowCount;
                UpdateArrayColumns(other.arrayColumns, other.arrayColumns.Count);
                this.consistentLength = this.consistentLength && other.consistentLength;
                this.commonPathWithAnys.UpdateWithAnys(other.commonPathWithAnys);
            }
        }
		#endregion //Methods
    }
}
