using System;
using System.Text;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Specifies a range of rows or columns that should be printed at the top or at the left, of every printed page.
    /// </summary>
    public class RepeatTitleRange
    {
        /// <summary>
        /// Both indexes are zero-based and non-negative, and startIndex is never greater than
        /// endIndex.
        /// </summary>
        private readonly int endIndex;

        private readonly int startIndex;

        /// <summary>
        /// Constructor of RepeatTitleRange
        /// </summary>
        /// <param name="startIndex">The index of the first row or column that should be printed at the top or left of every page.</param>
        /// <param name="endIndex">The index of the last row or column that should be printed at the top or left of every page.</param>
        public RepeatTitleRange(int startIndex, int endIndex)
        {
            // The negative checks run before the swap below, so each exception names the argument
            // as it was passed, even if that value would have become the other bound.
            if (startIndex < 0)
            {
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_StartIndexLessThanZero"), "startIndex");
            }
            if (endIndex < 0)
            {
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_EndIndexLessThanZero"), "endIndex");
            }

            // The order of the arguments does not matter: (7, 3) is stored as start 3 and end 7.
            // Equal indexes describe a single row or column.
            this.startIndex = Math.Min(startIndex, endIndex);
            this.endIndex = Math.Max(startIndex, endIndex);
        }

        /// <summary>
        /// Gets the index of the last row or column that should be printed at the top or left of every page.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Use the <see cref="EndIndex"/> property of the <see cref="RepeatTitleRange"/> to retrieve the
        /// last row or column that will be printed at the top or left of every page. The index that is returned
        /// is zero based and if the <see cref="RepeatTitleRange"/> specifies only a single row or column then
        /// both the <see cref="StartIndex"/> and <see cref="EndIndex"/> will be equal.
        /// </para>
        /// <para class="body">
        /// Note that unlike the <see cref="Worksheet.DisplayPageBreaks"/> property,
        /// this will zero-based.
        /// </para>
        /// </remarks>
        /// <seealso cref="Worksheet.ExcelPrinterSettings"/>
        /// <seealso cref="ExcelPrinterSettings.RepeatedHeaderColumns"/>
        /// <seealso cref="ExcelPrinterSettings.RepeatedHeaderRows"/>
        public int EndIndex
        {
            get { return this.endIndex; }
        }

        #region StartIndex

        /// <summary>
        /// Gets the index of the first row or column that should be printed at the top or left of every page.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Use the <see cref="StartIndex"/> property of the <see cref="RepeatTitleRange"/>
        /// class to retrieve the first row or column that will be printed at
        /// the top or left of every page. The index that is returned is zero based and if the <see cref="RepeatTitleRange"/> specifies only
        /// a single row or column then both the <see cref="StartIndex"/> and
        /// <see cref="EndIndex"/>  will be equal.
        /// </para>
        /// <para class="body">
        /// Note that unlike the <see cref="Worksheet.DisplayPageBreaks"/> property,
        /// this will zero-based.
        /// </para>
        /// </remarks>
        /// <seealso cref="Worksheet.ExcelPrinterSettings"/>
        /// <seealso cref="ExcelPrinterSettings.RepeatedHeaderColumns"/>
        /// <seealso cref="ExcelPrinterSettings.RepeatedHeaderRows"/>
        public int StartIndex
        {
            get { return this.startIndex; }
        }

        #endregion

        #region Equals

        /// <summary>
        /// Determines whether the specified object is a range with the same start and end index.
        /// </summary>
        /// <param name="obj">The object to compare with this range.</param>
        /// <returns>True if the object is an equal range; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Because obj is typed as object, == compares references here. This is only a shortcut
            // for the same instance.
            if (this == obj)
                return true;
            RepeatTitleRange testObj = obj as RepeatTitleRange;
            if (testObj == null)
                return false;

            // Compares the normalized fields, so ranges built from (3, 7) and (7, 3) are equal.
            return testObj.startIndex == this.startIndex && testObj.endIndex == this.endIndex;
        }
        #endregion // Equals
        #region GetHashCode

        /// <summary>
        /// Object for HashCode
        /// </summary>
        /// <returns>The hash code of the range.</returns>
        public override int GetHashCode()
        {
            // >> binds tighter than ^, so this computes start ^ (end >> 3). For example, (2, 16)
            // gives 2 ^ 2 = 0. Equal ranges always produce equal hashes.
            return this.startIndex.GetHashCode() ^ this.endIndex.GetHashCode() >> 3;
        }
        #endregion // GetHashCode

        #region ToString

        /// <summary>
        /// Converts to string representation of range.
        /// </summary>
        /// <returns>The stirng rep of range.</returns>
        public override string ToString()
        {
            return string.Format("Repeat range from {0} to {1}", this.startIndex, this.endIndex);
        }

        #endregion // ToString
    }
}
