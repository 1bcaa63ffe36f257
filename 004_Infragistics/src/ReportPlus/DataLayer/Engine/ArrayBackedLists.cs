using System;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// A growable list of doubles over a plain array, so that columns can hand their values on as
    /// double[] without boxing.
    /// </summary>
    public class DoubleArrayBackedList
    {
        private double[] array;
        private int size;

        public DoubleArrayBackedList() : this(16)
        {
        }

        public DoubleArrayBackedList(int capacity)
        {
            array = new double[Math.Max(capacity, 1)];
        }

        public int GetSize() { return size; }

        public void Add(double value)
        {
            EnsureCapacity(size + 1);
            array[size++] = value;
        }

        public double Get(int index) { return array[index]; }

        public void Set(int index, double value) { array[index] = value; }

        /// <summary>
        /// Appends count slots (0) so that they can be written with Set.
        /// </summary>
        public void Enlarge(int count)
        {
            EnsureCapacity(size + count);
            size += count;
        }

        public void Clear() { size = 0; }

        /// <summary>
        /// A copy holding exactly the list's values.
        /// </summary>
        public double[] GetBackingArray()
        {
            var result = new double[size];
            Array.Copy(array, result, size);
            return result;
        }

        /// <summary>
        /// The array itself, which may be longer than the list.
        /// </summary>
        public double[] GetInternalBackingArray() { return array; }

        private void EnsureCapacity(int capacity)
        {
            if (capacity > array.Length)
                Array.Resize(ref array, Math.Max(capacity, array.Length * 2));
        }
    }

    /// <summary>
    /// A growable list of objects over a plain array; see <see cref="DoubleArrayBackedList"/>.
    /// </summary>
    public class ObjectArrayBackedList
    {
        private object[] array;
        private int size;

        public ObjectArrayBackedList() : this(16)
        {
        }

        public ObjectArrayBackedList(int capacity)
        {
            array = new object[Math.Max(capacity, 1)];
        }

        public int GetSize() { return size; }

        public void Add(object value)
        {
            EnsureCapacity(size + 1);
            array[size++] = value;
        }

        public object Get(int index) { return array[index]; }

        public void Set(int index, object value) { array[index] = value; }

        public void Enlarge(int count)
        {
            EnsureCapacity(size + count);
            size += count;
        }

        public void Clear()
        {
            Array.Clear(array, 0, size);
            size = 0;
        }

        public object[] GetBackingArray()
        {
            var result = new object[size];
            Array.Copy(array, result, size);
            return result;
        }

        public object[] GetInternalBackingArray() { return array; }

        private void EnsureCapacity(int capacity)
        {
            if (capacity > array.Length)
                Array.Resize(ref array, Math.Max(capacity, array.Length * 2));
        }
    }
}
