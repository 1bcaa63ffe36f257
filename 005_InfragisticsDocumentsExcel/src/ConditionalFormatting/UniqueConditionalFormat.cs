/*
 * Matches non-null cell values that occur only once across the condition's regions. Strings are
 * compared without regard to case, and other values by their own equality. DuplicateValueHolder
 * scans the regions once and keeps whichever set is smaller, the duplicated values or the unique
 * ones, plus a flag saying which it kept. MeetsCriteria builds the holder when first needed, and
 * OnCellInRegionChanged and OnRemoved drop it so it is rebuilt after region values change.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents a conditional formatting object that applies differential formatting to cells
    /// that contain text or number values that are unique, i.e. not duplicated elsewhere in the
    /// [[ConditionalFormatBase.Regions]].
    /// </summary>
    /// <remarks>
    /// <para class="note"><b>Note:</b> This conditional format only matches cell values that contain numbers or text.
    /// If a cell's value is a date, it will not be considered for a match, regardless of the value of the <see cref="ConditionalFormatBase.IncludeNumbers"/> or <see cref="ConditionalFormatBase.IncludeStrings"/> properties.</para>
    /// </remarks>
    /// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.IConditionalFormattingObject" />
    /// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.ConditionalFormatBase" />
    public sealed class UniqueConditionalFormat : ConditionalFormatBase
    {
        #region Constants
        // For serialization
        internal const string UniquePropertyName = "Unique";
        #endregion //Constants

        #region Base class overrides

        #region NotificationType
        /// <summary>
        /// Uniqueness depends on every value in the regions, so changes to region cells must be
        /// reported.
        /// </summary>
        internal override FormatConditionNotificationType NotificationType
        {
            get
            {
                return FormatConditionNotificationType.WhenCellInRegionChanges;
            }
        }
        #endregion //NotificationType
        #region TestsNumbers

        /// <summary>
        /// Tells the base that this condition examines strings rather than numbers.
        /// </summary>
        internal override bool TestsNumbers
        {
            get { return false; }
        }
        #endregion //TestsNumbers
        #region TestsStrings

        internal override bool TestsStrings
        {
            get { return true; }
        }
        #endregion //TestsStrings
        #endregion //Base class overrides

        #region Constructors

        /// <summary>
        /// Called by CreateInstance to make an empty instance that InitializeFrom fills.
        /// </summary>
        private UniqueConditionalFormat()
        {
        }
        internal UniqueConditionalFormat(IList<WorksheetRegion> regions)
            : base(regions, FormatConditionType.UniqueValues)
        {
        }
        #endregion //Constructors

        #region Methods 

        #region Internal

        #region CreateInstance

        internal override ConditionBase CreateInstance()
        {
            return new UniqueConditionalFormat();
        }
        #endregion //CreateInstance

        #region InitializeFrom

        /// <summary>
        /// Nothing beyond the base is copied; the duplicate holder is built when first needed.
        /// </summary>
        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);
        }
        #endregion //InitializeFrom
        #region MeetsCriteria

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, FormulaUtilities.CalcEngine.RefBase cellRef)
        {
            // Blank cells never count as unique.
            if (cellValue == null)
                return ConditionMatchResult.NoMatch;

            if (this._duplicateValues == null)
                this._duplicateValues = new DuplicateValueHolder(this.Regions);

            if (this._duplicateValues.IsDuplicate(cellValue))
                return ConditionMatchResult.NoMatch;

            return ConditionMatchResult.Match;
        }
        #endregion //MeetsCriteria
        #region OnCellInRegionChanged

        internal override void OnCellInRegionChanged()
        {
            base.OnCellInRegionChanged();
            _duplicateValues = null;
        }
        #endregion //OnCellInRegionChanged
        #region OnRemoved

        internal override void OnRemoved()
        {
            base.OnRemoved();
            _duplicateValues = null;
        }
        #endregion //OnRemoved
        #endregion //Internal

        #endregion //Methods

        #region Private Members
        private DuplicateValueHolder _duplicateValues;
        #endregion // Private Members

        #region Nested Data Structures
        /// <summary>
        /// Sorts the values of one snapshot of the regions into duplicated and unique values.
        /// </summary>
        internal class DuplicateValueHolder
        {
            #region Private Members
            private HashSet<string> _stringHash;
            private HashSet<object> _nonStringHash;
            private bool _stringHashContainsDuplicates;
            private bool _nonStringHashContainsDuplicates;
            #endregion //Private Members

            #region Constructors

            internal DuplicateValueHolder(IEnumerable<WorksheetRegion> regions)
            {
                // Strings use the thread's current culture with case ignored, not the workbook
                // culture, so "Apple" and "APPLE" count as the same value.
                HashSet<string> stringDuplicateHash = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
                HashSet<object> nonStringDuplicateHash = new HashSet<object>();

                HashSet<string> stringHash = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
                // Non-string values use their own Equals and GetHashCode, so values of different
                // types, such as a boxed int 1 and a boxed double 1, stay distinct.
                HashSet<object> nonStringHash = new HashSet<object>();

                var allValues = Utilities.GetCellValues(regions, true);
                foreach (var value in allValues)
                {
                    if (value != null)
                    {
                        string stringValue = value as string;
                        if (stringValue != null)
                        {
                            // The first occurrence of a value goes into the seen set, and any
                            // later occurrence goes into the duplicate set.
                            if (stringHash.Contains(stringValue))
                                stringDuplicateHash.Add(stringValue);
                            else
                                stringHash.Add(stringValue);
                        }
                        else if (nonStringHash.Contains(value))
                            nonStringDuplicateHash.Add(value);
                        else
                            nonStringHash.Add(value);
                    }
                }

                // Removing the duplicates leaves only values seen exactly once in stringHash and
                // nonStringHash.
                foreach (string k in stringDuplicateHash)
                    stringHash.Remove(k);

                foreach (object k in nonStringDuplicateHash)
                    nonStringHash.Remove(k);

                // Keeps the smaller set, and the duplicate set on a tie. For "a", "A", "b" the
                // duplicates are {a} and the uniques are {b}, so the duplicate set is kept with
                // the flag set.
                _stringHashContainsDuplicates = stringDuplicateHash.Count <= stringHash.Count;
                _nonStringHashContainsDuplicates = nonStringDuplicateHash.Count <= nonStringHash.Count;
                _stringHash = _stringHashContainsDuplicates ? stringDuplicateHash : stringHash;
                _nonStringHash = _nonStringHashContainsDuplicates ? nonStringDuplicateHash : nonStringHash;
                _stringHash.TrimExcess();
                _nonStringHash.TrimExcess();
            }

            #endregion //Constructors

            #region Methods 

            #region Internal

            #region IsDuplicate

            /// <summary>
            /// When the duplicate set was kept, being in the set means duplicate. When the unique
            /// set was kept, being in it means unique and being absent means duplicate. Comparing
            /// the flag with the lookup result covers both cases: kept duplicates and found gives
            /// true, and kept uniques and found gives false.
            /// </summary>
            internal bool IsDuplicate(object cellValue)
            {
                string strCellValue = cellValue as string;
                bool tmp = strCellValue != null
                    ? this._stringHash.Contains(strCellValue)
                    : this._nonStringHash.Contains(cellValue);

                if (strCellValue == null)
                    return this._nonStringHashContainsDuplicates == tmp;

                return this._stringHashContainsDuplicates == tmp;
            }
            #endregion //IsDuplicate

            #endregion //Internal

            #endregion //Methods
        }
        #endregion // Nested Data Structures
    }
}
