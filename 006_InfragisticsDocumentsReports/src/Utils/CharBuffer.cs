using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Utils
{
    /// <summary>
    /// Simple, Resizable Set of Characters
    /// </summary>
    public class CharBuffer : IEnumerable<char>
    {
        /// <summary>
        /// Actual buffer for storing values
        /// </summary>
        private char[] _buffer;

        /// <summary>
        /// Amount in buffer
        /// </summary>
        private int _count;

        /// <summary>
        /// Total Capacity of buffer
        /// </summary>
        private int _capacity;

        /// <summary>
        /// Initializes a new instance of the <see cref="CharBuffer"/> class.
        /// </summary>
        public CharBuffer()
            : this(10)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CharBuffer"/> class.
        /// </summary>
        /// <param name="capacity">The capacity.</param>
        public CharBuffer(int capacity)
        {
            // A capacity of zero is allowed here, and Grow then replaces it with 10 on the first
            // add.
            this._capacity = capacity;
            this._buffer = new char[capacity];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CharBuffer"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <exception cref="System.ArgumentNullException">buffer</exception>
        public CharBuffer(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Each byte becomes one char with the same value, so 0xE9 is stored as U+00E9 and no
            // decoding takes place.
            this._capacity = buffer.Length;

            if (_capacity > 0)
            {
                this._buffer = new char[this._capacity];
                this._count = this._capacity;
                System.Array.Copy(buffer, this._buffer, this._count);
            }
            else
            {
                // An empty input still gets a usable capacity of 10, the same as the default
                // constructor, and Count stays 0.
                this._capacity = 10;
                this._buffer = new char[this._capacity];
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CharBuffer"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <exception cref="System.ArgumentNullException">buffer</exception>
        public CharBuffer(char[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            this._capacity = buffer.Length;

            if (_capacity > 0)
            {
                this._buffer = new char[this._capacity];
                this._count = this._capacity;
                System.Array.Copy(buffer, this._buffer, this._count);
            }
            else
            {
                this._capacity = 10;
                this._buffer = new char[this._capacity];
            }
        }

        /// <summary>
        /// Gets the buffer.
        /// </summary>
        /// <value>The buffer.</value>
        public char[] Buffer
        {
            get
            {
                // This is the live backing array, not a copy, and it is usually longer than Count,
                // so only the first Count entries hold data.
                return this._buffer;
            }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                return this._count;
            }
        }

        /// <summary>
        /// Gets the item from the internal buffer.
        /// </summary>
        /// <param name="index">Index to return</param>
        /// <returns></returns>
        public char this[int index]
        {
            get
            {
                // The index is checked only against the array length, not against Count, so slots
                // past Count can be read or written without an error.
                return _buffer[index];
            }
            set
            {
                _buffer[index] = value;
            }
        }


        /// <summary>
        /// Adds the specified byte.
        /// </summary>
        /// <param name="b">The byte.</param>
        public void Add(byte b)
        {
            if (_count >= _capacity)
            {
                Grow();
            }
            _buffer[_count] = (char)b;
            _count++;
        }

        /// <summary>
        /// Adds the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <exception cref="System.ArgumentNullException">buffer</exception>
        public void Add(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            this.Add(buffer, buffer.Length);
        }

        /// <summary>
        /// Adds the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="size">The size.</param>
        /// <exception cref="System.ArgumentNullException">buffer</exception>
        public void Add(byte[] buffer, int size)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Asking for more than the array holds silently copies the whole array instead of
            // throwing.
            if (size > buffer.Length)
            {
                size = buffer.Length;
            }

            // Grow multiplies the capacity by four, so one or two rounds usually cover a large
            // append, and the array is never reallocated inside the copy loop.
            while (_count + size > _capacity)
            {
                this.Grow();
            }

            for (int i = 0; i < size; i++)
            {
                _buffer[_count++] = (char)buffer[i];
            }
        }

        /// <summary>
        /// Adds the specified char.
        /// </summary>
        /// <param name="ch">The char.</param>
        public void Add(char ch)
        {
            if (_count >= _capacity)
            {
                Grow();
            }
            _buffer[_count] = ch;
            _count++;
        }
        /// <summary>
        /// Adds the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public void Add(char[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            this.Add(buffer, buffer.Length);
        }
        /// <summary>
        /// Adds the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="size">The size.</param>
        public void Add(char[] buffer, int size)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            if (size > buffer.Length)
            {
                size = buffer.Length;
            }

            while (_count + size > _capacity)
            {
                this.Grow();
            }

            for (int i = 0; i < size; i++)
            {
                _buffer[_count++] = buffer[i];
            }
        }
        /// <summary>
        /// Adds the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <exception cref="System.ArgumentNullException">buffer</exception>
        public void Add(string buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            while (_count + buffer.Length > _capacity)
            {
                Grow();
            }

            foreach (char ch in buffer)
            {
                _buffer[_count] = ch;
                _count++;
            }
        }
        /// <summary>
        /// Adds the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <exception cref="System.ArgumentNullException">buffer</exception>
        public void Add(CharBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Only the first Count chars of the other buffer are copied, so any stale slots beyond
            // its Count are ignored.
            this.Add(buffer.Buffer, buffer.Count);
        }

        /// <summary>
        /// Bytes the specified order.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <returns></returns>
        public byte[] Bytes(ByteOrder order)
        {
            byte[] result = null;

            switch (order)
            {
                // This is big-endian UTF-16 code units, two bytes per char; for example 'A'
                // (0x0041) becomes 00 41.
                case ByteOrder.HighFirst:
                    result = new byte[_count * 2];
                    int k = 0;

                    for (int i = 0; i < _count; i++)
                    {
                        char ch = _buffer[i];
                        result[k++] = (byte)(ch >> 8);

                        result[k++] = (byte)(ch);
                    }
                    break;

                // This is little-endian UTF-16; for example 'A' (0x0041) becomes 41 00.
                case ByteOrder.LowFirst:
                    result = new byte[_count * 2];
                    int k2 = 0;
                    for (int i = 0; i < _count; i++)
                    {
                        char ch = _buffer[i];
                        result[k2++] = (byte)(ch);

                        result[k2++] = (byte)(ch >> 8);
                    }
                    break;
                // Only the high byte of each char is kept, so for ASCII text every byte is zero.
                case ByteOrder.HighOnly:
                    result = new byte[_count];
                    for (int i = 0; i < _count; i++)
                    {
                        result[i] = (byte)(_buffer[i] >> 8);
                    }
                    break;
                // Only the low byte of each char is kept, so any char above 0xFF loses its high
                // byte; for example 0x0141 becomes 0x41.
                case ByteOrder.LowOnly:
                    result = new byte[_count];
                    for (int i = 0; i < _count; i++)
                    {
                        result[i] = (byte)(_buffer[i]);
                    }
                    break;
            }



            // The result stays null if the order value is not one of the four handled cases.
            return result;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // The contents are left in the array and are only hidden by the count; the capacity is
            // never reduced.
            this._count = 0;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public CharBuffer Clone()
        {
            // If Count is 0, the clone starts with capacity 0 and grows to 10 on its first add.
            CharBuffer buffer = new CharBuffer(this._count);
            buffer.Add(this._buffer, this._count);

            return buffer;
        }

        /// <summary>
        /// Implement the enumerator.
        /// </summary>
        /// <returns></returns>
        IEnumerator<char> IEnumerable<char>.GetEnumerator()
        {
            // The enumerator takes the array and count at this moment, so a later Grow or Clear is
            // not seen by an enumeration that is already running.
            return new Enumerator(this._buffer, this._count);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.IEnumerator"/> that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new Enumerator(this._buffer, this._count);
        }

        /// <summary>
        /// Finds the first instance of the specified byte.
        /// </summary>
        /// <param name="b">The byte.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public int IndexOf(byte b, int index)
        {
            // The byte is widened to a char, so it matches only chars in the range 0 to 255 with
            // the same value.
            char ch = (char)b;

            // A negative start index throws IndexOutOfRangeException, and a start at or past Count
            // returns -1.
            for (; index < _count; index++)
            {
                if (ch == _buffer[index])
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Finds the first instance of the specified char.
        /// </summary>
        /// <param name="ch">The char.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public int IndexOf(char ch, int index)
        {
            for (; index < _count; index++)
            {
                if (ch == _buffer[index])
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Replaces the specified SRC.
        /// </summary>
        /// <param name="src">The SRC.</param>
        /// <param name="dst">The DST.</param>
        public void Replace(byte src, byte dst)
        {
            for (int i = 0; i < _count; i++)
            {
                if (_buffer[i] == src)
                {
                    this._buffer[i] = (char)dst;
                }
            }
        }
        /// <summary>
        /// Replaces the specified SRC.
        /// </summary>
        /// <param name="src">The SRC.</param>
        /// <param name="dst">The DST.</param>
        public void Replace(char src, char dst)
        {
            for (int i = 0; i < _count; i++)
            {
                if (_buffer[i] == src)
                {
                    this._buffer[i] = dst;
                }
            }
        }

        /// <summary>
        /// To the lower.
        /// </summary>
        public void ToLower()
        {
            for (int i = 0; i < this._count; i++)
            {
                // Char.ToLower uses the current culture, so the result can depend on the thread's
                // culture, for example with the Turkish I.
                _buffer[i] = Char.ToLower(_buffer[i]);
            }
        }

        /// <summary>
        /// To the upper.
        /// </summary>
        public void ToUpper()
        {
            for (int i = 0; i < this._count; i++)
            {
                _buffer[i] = Char.ToUpper(_buffer[i]);
            }
        }

        /// <summary>
        /// Grows this instance.
        /// </summary>
        private void Grow()
        {
            // The capacity grows by a factor of four, not two, for example 10 -> 40 -> 160; a zero
            // capacity restarts at 10.
            this._capacity = this._capacity > 0 ? this._capacity << 2 : 10;
            char[] buffer = new char[this._capacity];

            // Only the live Count chars are copied; anything past Count that was left behind by
            // Clear is dropped.
            System.Array.Copy(this._buffer, buffer, this._count);
            this._buffer = buffer;
        }

        /// <summary>
        /// Converts from charbuffer to string
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> containing a fully qualified type name.
        /// </returns>
        public override string ToString()
        {
            // Only the first Count chars are used, so anything past Count never appears in the
            // string.
            return new String(_buffer, 0, _count);
        }

        /// <summary>
        /// Enumerator for class
        /// </summary>
        private class Enumerator : IEnumerator<char>
        {
            char[] _buffer;
            int _count;
            int _index;

            public Enumerator(char[] buffer, int count)
            {
                _buffer = buffer;
                _count = count;
                _index = -1;
            }

            char IEnumerator<char>.Current
            {
                get
                {
                    // As with any IEnumerator, reading Current before the first MoveNext throws,
                    // because the index is -1 then.
                    return this._buffer[this._index];
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return this._buffer[this._index];
                }
            }

            public void Dispose()
            {
                this._buffer = null;
            }

            public bool MoveNext()
            {
                // The index keeps increasing after the end is reached, so MoveNext keeps returning
                // false until Reset.
                _index++;

                if (_index < _count)
                {
                    return true;
                }

                return false;
            }

            public void Reset()
            {
                _index = -1;
            }
        }
    }
}
