using System;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
	#region Ignore compiler warnings
	#pragma warning disable 1591, 1587
	#endregion // Ignore compiler warnings

	/// <summary>
	/// Abstract class to represent any return value of a formula
	/// </summary>
	abstract class Constant
	{

		#region Methods (Public)

		#region GetNextConstant
		/// <summary>
		/// Returns the instance of <see cref="Constant"/> found in the <paramref name="data"/> array.
		/// </summary>
		/// <param name="stream">A reference to the <see cref="Serialization.IBiffRecordStream"/>.</param>
		/// <param name="data">An array that indicates the current state of this element, and then is updated based on the methods called.</param>
		/// <param name="dataIndex">The current position within the <paramref name="data"/> array.</param>
		/// <returns>An instance of <see cref="Constant"/> that represents the constant found within the <paramref name="data"/> array.</returns>
		public static Constant GetNextConstant(Serialization.IBiffRecordStream stream, ref byte[] data, ref int dataIndex)
		{
			// Reads only the type byte and returns an unloaded instance of the matching kind. The
			// caller must call Load on it next, or dataIndex is left pointing at the value bytes.
			ConstantType type = (ConstantType)stream.ReadByteFromBuffer(ref data, ref dataIndex);

			switch (type)
			{
				// The case values are the raw type bytes in the record; changing a ConstantType
				// member changes which bytes are recognized.
				case ConstantType.Empty:						// 0
					return new EmptyConstant();
				case ConstantType.Number:						// 1
					return new NumberConstant();
				case ConstantType.String:						// 2
					return new StringConstant();
				case ConstantType.Boolean:						// 4
					return new BooleanConstant();
				case ConstantType.Error:						// 16
					return new ErrorConstant();
			}
			// Any other type byte gives null after consuming just that one byte, so callers must
			// check for null before calling Load.
			return null;
		}
		#endregion // GetNextConstant
		#region Load
		/// <summary>
		/// Populates the instance of <see cref="Constant"/> with the information found in the <paramref name="data"/> array.
		/// </summary>
		/// <param name="stream">A reference to the <see cref="Serialization.IBiffRecordStream"/>.</param>
		/// <param name="data">An array that indicates the current state of this element, and then is updated based on the methods called.</param>
		/// <param name="dataIndex">The current position within the <paramref name="data"/> array.</param>
		public abstract void Load(Serialization.IBiffRecordStream stream, ref byte[] data, ref int dataIndex);
		#endregion //Load

		#region Save
		/// <summary>
		/// Writes this instance of <see cref="Constant"/> to the stream using the <paramref name="stream"/> provided.
		/// </summary>
		/// <param name="stream">A reference to the <see cref="Serialization.IBiffRecordStream"/>.</param>
		public abstract void Save(Serialization.IBiffRecordStream stream);
		#endregion //Save

		#region ToString
		/// <summary>
		/// Returns a string containing the value of the current instance of <see cref="Constant"/> using the current culture.
		/// </summary>
		/// <returns>A string representing, formatted as requested, the value within this instance.</returns>
		public sealed override string ToString()
		{
			// Sealed so every kind formats through the culture overload; the parameterless form
			// always uses Utilities.CurrentCulture.
			return this.ToString(Utilities.CurrentCulture);
		}

		/// <summary>
		/// Returns a string containing the value of the current instance of <see cref="Constant"/> using the specified <paramref name="culture"/>.
		/// </summary>
		/// <param name="culture">FrameworkCulture to use for the string conversion.</param>
		/// <returns>A string representing, formatted as requested, the value within this instance.</returns>
		public abstract string ToString(CultureInfo culture);
		#endregion // ToString

		#endregion // Methods (Public)

		#region Properties (Public)

		#region ConstantCode
		/// <summary>
		/// Gets the Constant type that this instance wraps.
		/// </summary>
		public abstract byte ConstantCode {get;}
		#endregion // ConstantCode

		#region CalcValue

		/// <summary>
		/// Gets the value that was contained in this instance.
		/// </summary>
		public abstract object CalcValue {get;}
		#endregion // CalcValue

        #endregion // Properties (Public)
    }

	/// <summary>
	/// Enumeration that indicates the type of a Constant.
	/// </summary>
	public enum ConstantType : byte
	{
		/// <summary>
		/// Numeric constant.
		/// </summary>
		Number = 0x01,

		/// <summary>
		/// String constant.
		/// </summary>
		String = 0x02,
		
		/// <summary>
		/// Boolean constant.
		/// </summary>
		Boolean = 0x04,
		
		/// <summary>
		/// Error type constant.
		/// </summary>
		Error = 0x10,

		/// <summary>
		/// Empty type contant.
		/// </summary>
		Empty = 0x00
	}

	#region Ignore compiler warnings
	#pragma warning restore 1591, 1587
	#endregion // Ignore compiler warnings
}
