using System;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Links a cell note to a comment object loaded earlier from an OBJ record, and writes the
	/// note's position, flags, object id and author back on save.
	/// </summary>
	internal class NOTERecord : Biff8RecordBase
	{
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.NOTE; }
		}

		/// <summary>
		/// Loads the NOTE record from the biff data stream
		/// </summary>
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// Notes only make sense inside a worksheet substream; outside one the record is
			// skipped without reading its data.
			Worksheet ws = loadManager.ContextStack.Get<Worksheet>();

			if (ws == null)
				return;

			ushort row		= loadManager.CurrentRecordStream.ReadUInt16();
			short column	= loadManager.CurrentRecordStream.ReadInt16();

			// Rows is indexed by the raw row number, so the row is obtained before the comment is
			// matched.
			WorksheetRow wsRow = ws.Rows[row];

			ushort flags		= loadManager.CurrentRecordStream.ReadUInt16();
			ushort id			= loadManager.CurrentRecordStream.ReadUInt16();

			var author = loadManager.CurrentRecordStream.ReadFormattedString(LengthType.SixteenBit);

			// Find the loaded comment whose object id matches this note.
			for (int i = 0; i < loadManager.LoadedComments.Count; i++) 
			{
				WorksheetCellComment comment = loadManager.LoadedComments[i];

				// Only comments that carry a legacy object type can be matched to a note.
				if (comment.Type2003.HasValue == false)
					continue;

				// A comment matches only when its object type is 0xCA and its CMO id equals the id
				// read from this note.
				if ((int)comment.Type2003.Value == 0xCA &&
					comment.Obj != null &&
					comment.Obj.Cmo != null && 
					comment.Obj.Cmo.Id == id)
				{
					comment.Author			= author.UnformattedString;
					comment.NoteOptionFlags = flags;

					wsRow.SetCellCommentInternal(column, comment);

					// The matched comment is removed so it cannot be attached to a second note
					// with the same id; if nothing matches, the note is dropped.
					loadManager.LoadedComments.RemoveAt(i);

					break;
				}
			}
		}

		/// <summary>
		/// Writes of the specific record to the byte stream by using the current save context from the save manager.
		/// </summary>
		/// <param name="saveManager">Contains information about the current save context.</param>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			// Every guard below returns before anything is written, so a cell without a comment,
			// object or CMO produces an empty record body.
			WorksheetCell cell = saveManager.ContextStack.Get<WorksheetCell>();

			if (cell == null)
				return;

			if (cell.Worksheet == null)
				return;

			if (cell.Comment == null)
				return;

			if (cell.Comment.Obj == null || cell.Comment.Obj.Cmo == null)
				return;

			// Field order mirrors Load: row, column, flags, object id, then the author string with
			// a 16-bit length.
			saveManager.CurrentRecordStream.Write((ushort)cell.RowIndex);
			saveManager.CurrentRecordStream.Write((ushort)cell.ColumnIndex);
				
			saveManager.CurrentRecordStream.Write(cell.Comment.NoteOptionFlags);
			saveManager.CurrentRecordStream.Write(cell.Comment.Obj.Cmo.Id);
			saveManager.CurrentRecordStream.Write(cell.Comment.Author, LengthType.SixteenBit);

			// add a padding byte when the record length is even
			if (saveManager.CurrentRecordStream.Length % 2 == 0)
				saveManager.CurrentRecordStream.Write((byte)0);
		}
	}
}
