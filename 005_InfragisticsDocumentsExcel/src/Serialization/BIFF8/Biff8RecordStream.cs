using System;
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// Reads or writes one BIFF8 record, with its CONTINUE records, over the workbook stream.
	/// </summary>
	internal class Biff8RecordStream : Stream, IBiffRecordStream
	{
	}
}
