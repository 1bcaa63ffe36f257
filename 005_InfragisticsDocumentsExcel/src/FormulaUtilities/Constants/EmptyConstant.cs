using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
	/// <summary>
	/// Defines an empty constant.
	/// </summary>
	class EmptyConstant : Constant
	{
		/// <summary>
		/// Determines if this instance equals the proposed object.
		/// </summary>
		/// <param name="obj">The object to test.</param>
		/// <returns>True if <paramref name="obj"/> equals this instance; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// All empty constants are equal to each other, so the hash code below is a single
			// fixed value.
			return obj is EmptyConstant;
		}

		/// <summary>
		/// Returns the hashcode for this instance. Suitable for use in hashing algorithms and data structures
		/// like a hash table.
		/// </summary>
		/// <returns>A hash code for the current instance.</returns>
		public override int GetHashCode()
		{
			return 00;
		}

		/// <summary>
		/// Initializes a new instance of <see cref="EmptyConstant"/>
		/// </summary>
		public EmptyConstant()
			: base()
		{
		}

		/// <summary>
		/// Populates the current instance with the values in the <paramref name="data"/> array.
		/// </summary>
		/// <param name="stream">A reference to the <see cref="IBiffRecordStream"/>.</param>
		/// <param name="data">An array that indicates the current state of this element, and then is updated based on the methods called.</param>
		/// <param name="dataIndex">The current position within the <paramref name="data"/> array.</param>
		public override void Load(IBiffRecordStream stream, ref byte[] data, ref int dataIndex)
		{
			// Carries no data but still occupies the 8-byte value field. It is skipped so the next
			// constant is read from the right position.
			stream.ReadBytesFromBuffer(8, ref data, ref dataIndex);
		}

		/// <summary>
		/// Writes the current instance to the stream.
		/// </summary>
		/// <param name="stream">A reference to the <see cref="IBiffRecordStream"/>.</param>
		public override void Save(IBiffRecordStream stream)
		{
			// Writes the 8 zero bytes of the value field; leaving them out would shift every
			// following constant.
			stream.WriteByteArray(new byte[8]);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <param name="culture">Indicates the culture info to use when generating the string.</param>
		/// <returns>Returns a string that represents the current object.</returns>
		public override string ToString(System.Globalization.CultureInfo culture)
		{
			return string.Empty;
		}

		/// <summary>
		/// Gets DB constant that indicates the type of this instance.
		/// </summary>
		public override byte ConstantCode
		{
			get {return (byte)ConstantType.Empty;}
		}

		/// <summary>
		/// Gets the value that is wrapped by this instance.
		/// </summary>
		public override object CalcValue
		{
			// Null stands for an empty value in calculation, while ToString gives an empty string.
			get {return null;}
		}
	}
}
