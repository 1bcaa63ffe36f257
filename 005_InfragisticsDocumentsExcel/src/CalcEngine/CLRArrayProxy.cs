/*
 * Wraps an in-memory two-dimensional ExcelCalcValue array, indexed [x, y], so that function
 * results can be exposed through the ArrayProxy surface. Lengths, reads and iteration go straight
 * to that array. GetSubset copies a rectangle into a new proxy, and ToArray returns the stored
 * array itself, not a copy.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class CLRArrayProxy : ArrayProxy
    {
        #region Private Members

        /// <summary>
        /// The first dimension is X (column) and the second is Y (row), matching how GetValueHelper
        /// and GetSubset index it.
        /// </summary>
        ExcelCalcValue[,] array;

        #endregion  // Private Members
        #region Constructor
        /// <summary>
        /// Builds a 1x1 array, so GetLength(0) and GetLength(1) both return 1.
        /// </summary>
        public CLRArrayProxy(ExcelCalcValue singleValue)
        {
            this.array = new ExcelCalcValue[,] { { singleValue } };
        }

        /// <summary>
        /// Keeps the caller's array reference without copying it, so later writes to that array are
        /// visible through this proxy.
        /// </summary>
        public CLRArrayProxy(ExcelCalcValue[,] array)
        {
            this.array = array;
        }
        #endregion
        #region Base class overrides

        internal override bool AreValuesReusable { get { return false; } }

        #region GetLength
        public override int GetLength(int dimension)
        {
            return this.array.GetLength(dimension);
        }
        #endregion

        #region GetValueHelper

        internal override ExcelCalcValue GetValueHelper(ArrayValueContext valueContext)
        {
            // There is no bounds check here; an X or Y outside the array makes the runtime throw
            // IndexOutOfRangeException.
            return this.array[valueContext.X, valueContext.Y];
        }

        #endregion

        #region ToArray

        internal override ExcelCalcValue[,] ToArray()
        {
            return this.array;
        }

        #endregion

        #region GetSubset

        internal override ArrayProxy GetSubset(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            // Bounds are inclusive, so firstColumn 2 and lastColumn 4 give a width of 3.
            int subsetWidth = lastColumn - firstColumn + 1;
            int subsetHeight = lastRow - firstRow + 1;

            //If we are trying to get an array which is either a one-D horizontal or
            //veritcal array, we need to do some magic in order to fill it properly.
            ExcelCalcValue[,] subset = new ExcelCalcValue[subsetWidth, subsetHeight];
            // Every branch places source cell [column, row] at [column - firstColumn, row -
            // firstRow] in the subset.
            if (subsetWidth == 1)
            {
                for (int i = firstRow; i <= lastRow; i++)
                {
                    subset[0, i - firstRow] = this.array[firstColumn, i];
                }
            }
            else if (subsetHeight == 1)
            {
                for (int i = firstColumn; i <= lastColumn; i++)
                {
                    subset[i - firstColumn, 0] = this.array[i, firstRow];
                }
            }
            else
            {
                for (int i = firstRow; i <= lastRow; i++)
                {
                    for (int j = firstColumn; j <= lastColumn; j++)
                    {
                        subset[j - firstColumn, i - firstRow] = this.array[j, i];
                    }
                }
            }

            return new CLRArrayProxy(subset);
        }
        #endregion

        #region GetIteratorHelper

        /// <summary>
        /// Dimension 0 walks each row of column index, and dimension 1 walks each column of row
        /// index. For a 3x2 array, dimension 1 with index 0 yields keys 0, 1 and 2 from cells
        /// [0,0], [1,0] and [2,0].
        /// </summary>
        internal override IEnumerable<KeyValuePair<int, ExcelCalcValue>> GetIteratorHelper(int dimension, int index)
        {
            switch (dimension)
            {
                case 0:
                    {
                        int length = this.GetLength(1);
                        for (int i = 0; i < length; i++)
                            yield return new KeyValuePair<int, ExcelCalcValue>(i, this.array[index, i]);

                        break;
                    }
                case 1:
                    {
                        int length = this.GetLength(0);

                        for (int i = 0; i < length; i++)
                            yield return new KeyValuePair<int, ExcelCalcValue>(i, this.array[i, index]);

                        break;
                    }
                // Because iterator bodies run lazily, an unknown dimension throws only on the
                // first MoveNext, not when this method is called.
                default:
                    {
                        // This will throw an exception
                        this.ThrowOutOfBoundsException();
                        break;
                    }
            }
        }
        #endregion

        #endregion // Base class overrides
    }
}
