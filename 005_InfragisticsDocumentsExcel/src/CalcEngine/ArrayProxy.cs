using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class for returning array from functions.
    /// </summary>
    public abstract class ArrayProxy : IEnumerable<ExcelCalcValue>
    {
        #region Private Members
        ExcelCalcValue owningValue;
        #endregion  // Private Members

        #region Base class overrides

        /// <summary>
        /// Gets the length of the given <paramref name="dimension"/>.
        /// </summary>
        /// <param name="dimension">The dimension for which to retrieve the length.</param>
        /// <returns>An Int32 representing the length of the given dimension.</returns>
        public abstract int GetLength(int dimension);

        /// <summary>
        /// Gets the value located at the given index.
        /// </summary>
        /// <param name="valueContext">The index of the value to retrieve.</param>
        /// <returns>The value located at the given index.</returns>
        internal abstract ExcelCalcValue GetValueHelper(ArrayValueContext valueContext);

        /// <summary>
        /// Converts the values in this instance to a two-dimensional array of <see cref="ExcelCalcValue"/> objects.
        /// </summary>
        /// <returns>A two-dimensional array of <see cref="ExcelCalcValue"/> objects.</returns>
        internal abstract ExcelCalcValue[,] ToArray();

        /// <summary>
        /// Returns a subset of the this array.
        /// </summary>
        /// <param name="firstRow">The first zero-based index of the requested rows.</param>
        /// <param name="firstColumn">The first zero-based index of the requested columns.</param>
        /// <param name="lastRow">The last zero-based index of the requested rows.</param>
        /// <param name="lastColumn">The last zero-based index of the requested rows.</param>
        /// <returns>An array proxy with the requested values.</returns>
        internal abstract ArrayProxy GetSubset(int firstRow, int firstColumn, int lastRow, int lastColumn);

        /// <summary>
        /// Returns an enumerator that iterates through the values in the given dimension at the specified index.
        /// </summary>
        /// <param name="dimension">The dimension to iterate through.</param>
        /// <param name="index">The index of the dimension to iterate through.</param>
        /// <returns>An enumerator that iterates through the values in the given dimension at the specified index.</returns>
        internal abstract IEnumerable<KeyValuePair<int, ExcelCalcValue>> GetIteratorHelper(int dimension, int index);

        /// <summary>
        /// Returns an enumerator that iterates through the values in the array.
        /// </summary>
        /// <remarks>
        /// The enumerator that is returned should iterate through the same number values as the length of the
        /// the array. (i.e. A 3x3 array should produce 9 values).  In addition, the values that are returned
        /// should not be contained by any other array proxy (i.e. GetValues.OwningValue should be null).  In the
        /// event that the array contains dynamic references, GetValues should return a generated value instead
        /// of the result set position.
        /// </remarks>
        /// <returns>An enumerator that iterates through the values in the array.</returns>
        IEnumerator<ExcelCalcValue> IEnumerable<ExcelCalcValue>.GetEnumerator()
        {
            // The typed enumerator walks the first dimension in the outer loop, so a 2x3 array
            // yields [0,0],[0,1],[0,2],[1,0] and so on, while IterateValues walks the second
            // dimension in the outer loop; code that depends on visit order must pick the matching
            // method.
            int width = this.GetLength(0);
            int height = this.GetLength(1);


            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    // Values are read through the indexer rather than GetValueHelper so each one
                    // passes through CopyStateToContainedValue and picks up the owner's
                    // calculation context.
                    yield return this[i, j];
                }
            }
        }

        /// <summary>
        /// The non-generic enumerator defers to the typed one so both produce the same order and
        /// the same state copying.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<ExcelCalcValue>)this).GetEnumerator();
        }

        /// <summary>
        /// Returns an IEnumerable of KeyValuePair containing values in the array and their index.
        /// </summary>
        /// <param name="dimension">The dimension we are iterating.</param>
        /// <param name="index">The index of the row/column to iterate over.</param>
        /// <returns>An enumerator that contains all the objects in the array proxy.</returns>
        internal IEnumerable<KeyValuePair<int, ExcelCalcValue>> GetIterator(int dimension, int index)
        {
            // Items from GetIteratorHelper are passed through CopyStateToContainedValue before
            // they are handed out, so callers of GetIterator always see values carrying the
            // owner's state, while direct callers of GetIteratorHelper do not.
            foreach (var pair in this.GetIteratorHelper(dimension, index))
            {
                this.CopyStateToContainedValue(pair.Value);
                yield return pair;
            }
        }
        #endregion

        #region Internal/Protected Members

        /// <summary>
        /// An internal method for iterating through each value in an array and executing a callback.
        /// </summary>
        /// <param name="shouldIterateBlanks">Whether or not to include empty array positions.</param>
        /// <param name="valueCallback">The callback to be executed for each value that is iterated.</param>
        internal virtual void IterateValues(bool shouldIterateBlanks, Action<ExcelCalcValue, ArrayValueContext> valueCallback)
        {
            // The shouldIterateBlanks argument is not read here, so this base version visits every
            // position, blanks included; overrides may honour it.
            int width = this.GetLength(0);
            int height = this.GetLength(1);

            // Columns of the second dimension form the outer loop, so for a 3x2 array the callback
            // sees (0,0),(1,0),(2,0),(0,1),(1,1),(2,1).
            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < width; i++)
                {
                    valueCallback(this[i, j], new ArrayValueContext(i, j));
                }
            }
        }

        /// <summary>
        /// Throws an exception if the index is out of the bounds of the array.
        /// </summary>
        internal void ThrowOutOfBoundsException()
        {
            throw new IndexOutOfRangeException(Utilities.GetString("LE_IndexOutOfRangeException_ArrayBounds"));
        }

        /// <summary>
        /// Initializes the state of a newly created value that has been requested
        /// out of a contained array.
        /// </summary>
        /// <param name="value">The newly created value.</param>
        internal void CopyStateToContainedValue(ExcelCalcValue value)
        {
            // If an owning array isn't set, don't bother trying to initalize anything.
            if (this.owningValue == null)
                return;

            // The calculation context is copied onto the value itself, so a value read from this
            // array keeps the owner's context even if it was created elsewhere.
            value.CalculationContext = this.owningValue.CalculationContext;

            // If the array can contain references, make sure that the
            // IsDynamicReference property is inherited as well.
            if (this.ContainsReferences)
                value.IsDynamicReference = this.owningValue.IsDynamicReference;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Retrieves an element at a specified row and column in the array.
        /// </summary>
        /// <param name="x">X coordinate, zero-based.</param>
        /// <param name="y">Y coordinate, zero-based.</param>
        /// <returns>An <see cref="ExcelCalcValue"/> object.</returns>
        public ExcelCalcValue this[int x, int y]
        {
            // The x index selects the first array dimension and y the second, matching
            // ArrayValueContext.X and Y.
            get { return this.GetValue(new ArrayValueContext(x, y)); }
        }

        /// <summary>
        /// Gets an element at the passed in index
        /// </summary>
        /// <param name="context">The index in the array</param>
        /// <returns>The value at the index</returns>
        internal ExcelCalcValue GetValue(ArrayValueContext context)
        {
            var value = this.GetValueHelper(context);

            // State is copied after the lookup so every value returned here carries the owner's
            // context; GetValueHelper alone does not do this.
            this.CopyStateToContainedValue(value);

            return value;
        }
        #endregion

        #region Properties
        #region Internal/Protected Properties

        /// <summary>
        /// Returns true if this array potentially returns value that are formula that can contain dynamic references.
        /// </summary>
        internal virtual bool ContainsReferences { get { return false; } }

        /// <summary>
        /// Gets or sets the owning value.  When this array is returned from a function,
        /// the engine will automatically proxy values up that contain references.  Setting
        /// the owning value will ensure that the dynamic references, if any, are created
        /// accurately.
        /// </summary>
        internal ExcelCalcValue OwningValue
        {
            get { return this.owningValue; }
            // Setting this to null turns CopyStateToContainedValue into a no-op for later reads.
            set { this.owningValue = value; }
        }

        /// <summary>
        /// Returns a value indicating whether values from this proxy are reusable.
        /// </summary>
        internal abstract bool AreValuesReusable { get; }
        #endregion // Internal/Protected Properties
        #endregion // Properties
    }
}
