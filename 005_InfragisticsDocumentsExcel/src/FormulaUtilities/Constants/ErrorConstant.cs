using Infragistics.Documents.Excel.Serialization;


using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
	/// <summary>
	/// Defines error constants.
	/// </summary>
	class ErrorConstant : Constant
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="ErrorConstant"/>
		/// </summary>
		public ErrorConstant()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ErrorConstant"/>
		/// </summary>
		public ErrorConstant(ErrorValue value)
			: this()
		{
			this.value = value;
		}
		#endregion // Constructors

		#region Base class overridden methods

		#region Equals
		/// <summary>
		/// Determines if this instance equals the proposed object.
		/// </summary>
		/// <param name="obj">The object to test.</param>
		/// <returns>True if <paramref name="obj"/> equals this instance; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			ErrorConstant others = obj as ErrorConstant;
			if (others != null)
			{
				return others.value == this.value;
			}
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
		/// <param name="stream">A reference to the <see cref="IBiffRecordStream"/>.</param>
		/// <param name="data">An array that indicates the current state of this element, and then is updated based on the methods called.</param>
		/// <param name="dataIndex">The current position within the <paramref name="data"/> array.</param>
		public override void Load(IBiffRecordStream stream, ref byte[] data, ref int dataIndex)
		{
			// The single code byte is mapped through ErrorValue.FromValue; Save writes the same
			// code back through Value.
			this.value = ErrorValue.FromValue(stream.ReadByteFromBuffer(ref data, ref dataIndex));
			// Skips the other 7 bytes of the 8-byte value field so dataIndex ends on the next
			// constant.
			stream.ReadBytesFromBuffer(8 - 1, ref data, ref dataIndex);
		}
		#endregion //Load

		#region Save
		/// <summary>
		/// Writes the current instance to the stream.
		/// </summary>
		/// <param name="stream">A reference to the <see cref="IBiffRecordStream"/>.</param>
		public override void Save(IBiffRecordStream stream)
		{
			stream.WriteByte(this.value.Value);
			// Zero padding keeps the value field at 8 bytes, the same size as the boolean and
			// empty forms.
			stream.WriteByteArray(new byte[8 - 1]);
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
			// The culture argument is not used; the error text comes from ErrorValue alone.
			return this.value.ToString();
		}

        #endregion // ToString
        #endregion // Base class overridden methods

        #region Properties (Public)

        /// <summary>
        /// Gets DB constant that indicates the type of this instance.
        /// </summary>
        public override byte ConstantCode
        {
            get { return (byte)ConstantType.Error; }
        }

        /// <summary>
        /// Gets the value that is wrapped by this instance.
        /// </summary>
        public override object CalcValue
        {
            // The calculation engine gets its own error type, converted here on each read, not the
            // ErrorValue kept for saving.
            get { return value.ToCalcErrorValue(); }
        }

        #endregion // Properties (Public)

        #region Private Members

        private ErrorValue value;

        #endregion // Private Members
    }
}
