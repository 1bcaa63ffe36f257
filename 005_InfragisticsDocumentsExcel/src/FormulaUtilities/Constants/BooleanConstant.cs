using System;
using Infragistics.Documents.Excel.Serialization;


using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
	/// <summary>
	/// Defines a boolean constant.
	/// </summary>
	class BooleanConstant : Constant
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="BooleanConstant"/>
		/// </summary>
		public BooleanConstant()
		{
		}


		/// <summary>
		/// Initializes a new instance of <see cref="BooleanConstant"/> with the specified value.
		/// </summary>
		public BooleanConstant(bool value)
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
			BooleanConstant others = obj as BooleanConstant ;
			if (others != null)
				return others.value.Equals( this.value );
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
			// Any non-zero byte loads as true, but Save writes only 0 or 1, so a stored 2 reads
			// back as true and is saved as 1.
			this.value = stream.ReadByteFromBuffer(ref data, ref dataIndex) != 0;
			// The value field is 8 bytes. After the single value byte the other 7 are skipped so
			// dataIndex lands on the next constant.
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
			stream.WriteByte(this.value == true ? (byte)0x1 : (byte)0x0);
			// Pads with 7 zero bytes to fill the 8-byte value field. Save writes only the value,
			// not the type byte.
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
			// Upper case regardless of culture; the culture argument is not used.
			if (value)
				return "TRUE";
			else
				return "FALSE";
		}

        #endregion // ToString
        #endregion // Base class overridden methods

        #region Properties (Public)

        /// <summary>
        /// Gets DB constant that indicates the type of this instance.
        /// </summary>
        public override byte ConstantCode
        {
            // Must match the type byte that GetNextConstant maps back to BooleanConstant.
            get { return (byte)ConstantType.Boolean; }
        }

        /// <summary>
        /// Gets the value that is wrapped by this instance.
        /// </summary>
        public override object CalcValue
        {
            get { return value; }
        }

        #endregion // Properties (Public)

        #region Private Members

        private bool value;

        #endregion // Private Members
    }
}
