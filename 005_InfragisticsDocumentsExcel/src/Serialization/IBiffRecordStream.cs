

/*
 * Record stream contract for reading typed values from a byte buffer and writing values, strings
 * and color or gradient extensions; nested streams link through ParentStreamRaw.
 */
namespace Infragistics.Documents.Excel.Serialization;

internal interface IBiffRecordStream
{
    IBiffRecordStream ParentStreamRaw { get; set; }

    long EndUnderlyingStreamPosition { get; }

    WorkbookSaveManager SaveManager { get; }

    /// <summary>
    /// Buffer reads take the array and cursor by ref, so an implementation may advance the cursor
    /// or swap in another array; callers must keep using the updated variables.
    /// </summary>
    byte ReadByteFromBuffer(ref byte[] data, ref int dataIndex);

    byte[] ReadBytesFromBuffer(int count, ref byte[] data, ref int dataIndex);

    double ReadDoubleFromBuffer(ref byte[] data, ref int dataIndex);

    StringElement ReadFormattedStringFromBuffer(LengthType lengthType, ref byte[] data, ref int dataIndex);

    void WriteByte(byte value);
    void WriteByteArray(byte[] buffer);

    void WriteDouble(double value);

    void WriteString(string value, LengthType lengthType);

    void WriteFullColorExt(WorkbookColorInfo colorInfo, ColorableItem item);

    void WriteXFExtGradient(CellFillGradient gradientFill);
}
