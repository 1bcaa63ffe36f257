using System;

using Infragistics.Documents.Excel.Serialization;

using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
	/// <summary>
	/// Defines a String constant.
	/// </summary>
	class StringConstant : Constant
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="StringConstant"/>
		/// </summary>
		public StringConstant()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="StringConstant"/>
		/// </summary>
		public StringConstant(string value)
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
			StringConstant others = obj as StringConstant;
			if (others != null)
			{
				// Ordinal, case-sensitive comparison: "abc" and "ABC" are different constants.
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
			// Read with a 16-bit length prefix, so the length varies and no padding follows. Only
			// the plain text is kept; any formatting in the record is dropped.
			this.value = stream.ReadFormattedStringFromBuffer(LengthType.SixteenBit, ref data, ref dataIndex).UnformattedString;
		}
		#endregion //Load

		#region Save
		/// <summary>
		/// Writes the current instance to the stream.
		/// </summary>
		/// <param name="stream">A reference to the <see cref="IBiffRecordStream"/>.</param>
		public override void Save(IBiffRecordStream stream)
		{
			// Written with the same 16-bit length type that Load expects; the two must stay in
			// step.
			stream.WriteString(this.value, LengthType.SixteenBit);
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
			// Wraps the text in double quotes and doubles inner quotes, as formulas do: a"b
			// becomes "a""b".
			return "\"" + this.value.Replace("\"", "\"\"") + "\"";
		}

        #endregion // ToString
        #endregion // Base class overridden methods

        #region Properties (Public)

        /// <summary>
        /// Gets DB constant that indicates the type of this instance.
        /// </summary>
        public override byte ConstantCode
        {
            get { return (byte)ConstantType.String; }
        }

        /// <summary>
        /// Gets the value that is wrapped by this instance.
        /// </summary>
        public override object CalcValue
        {
            // The raw text, without the quotes ToString adds.
            get { return value; }
        }

        #endregion // Properties (Public)

        #region Private Members

        private string value;

        #endregion // Private Members
    }
}
