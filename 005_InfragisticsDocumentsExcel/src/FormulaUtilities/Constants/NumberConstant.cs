using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
	/// <summary>
	/// Numeric constant used in formula evaluation.
	/// </summary>
	class NumberConstant : Constant
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="NumberConstant"/>
		/// </summary>
		public NumberConstant()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="NumberConstant"/>
		/// </summary>
		public NumberConstant(double value)
			: this()
		{
			this.value = value;
		}
		#endregion // Constructors

		#region Base class overridden methods - Methods (Protected)

		#region Equals
		/// <summary>
		/// Determines if this instance equals the proposed object.
		/// </summary>
		/// <param name="obj">The object to test.</param>
		/// <returns>True if <paramref name="obj"/> equals this instance; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Equality uses the double == operator, so 0.0 and -0.0 compare equal.
			NumberConstant others = obj as NumberConstant;
			if (others != null)
				return others.value == this.value;
			return false;
		}
		#endregion //Equals

		#region GetHashCode
		/// <summary>
		/// Returns the hashcode for this instance. Suitable for use in hashing algorithms and data structures
		/// like a hash table.
		/// </summary>
		/// <returns>A hash code for the current instance.</returns>
		public override int GetHashCode()
		{
			return value.GetHashCode();
		}
		#endregion //GetHashCode

		#region Load
		/// <summary>
		/// Populates the current instance with the values in the <paramref name="data"/> array.
		/// </summary>
		/// <param name="stream">A reference to the <see cref="Serialization.IBiffRecordStream"/>.</param>
		/// <param name="data">An array that indicates the current state of this element, and then is updated based on the methods called.</param>
		/// <param name="dataIndex">The current position within the <paramref name="data"/> array.</param>
		public override void Load(Serialization.IBiffRecordStream stream, ref byte[] data, ref int dataIndex)
		{
			// Unlike the boolean, error and empty forms, no padding bytes are read here; the
			// double is the whole value.
			this.value = stream.ReadDoubleFromBuffer(ref data, ref dataIndex);
		}
		#endregion //Load

		#region Save
		/// <summary>
		/// Writes the current instance to the stream.
		/// </summary>
		/// <param name="stream">A reference to the <see cref="Serialization.IBiffRecordStream"/>.</param>
		public override void Save(Serialization.IBiffRecordStream stream)
		{
			stream.WriteDouble(this.value);
		}
		#endregion //Save

		#region ToString
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <param name="culture">Indicates the culture info to use when generating the string.</param>
		/// <returns>Returns a string that represents the current object.</returns>
		public override string ToString(System.Globalization.CultureInfo culture)
		{
			// Formats with the given culture, so the decimal separator follows it: 1.5 prints as
			// "1,5" under a culture that uses a comma.
			return value.ToString(culture);
		}

        #endregion // ToString
        #endregion // Base class overridden methods - Methods (Protected)

        #region Properties (Public)

        /// <summary>
        /// Gets DB constant that indicates the type of this instance.
        /// </summary>
        public override byte ConstantCode
        {
            get { return (byte)ConstantType.Number; }
        }

        /// <summary>
        /// Gets the value that is wrapped by this instance.
        /// </summary>
        public override object CalcValue
        {
            // Returned boxed as a double.
            get { return value; }
        }

        #endregion // Properties (Public)

        #region Private Members

        private double value;

        #endregion // Private Members
    }
}
