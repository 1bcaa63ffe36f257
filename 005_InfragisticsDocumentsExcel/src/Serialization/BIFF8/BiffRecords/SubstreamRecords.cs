using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region BOFRecord

	/// <summary>
	/// Starts a substream ([MS-XLS] 2.4.21): vers (2), dt (2), rupBuild (2), rupYear (2), then
	/// two flag fields. The workbook globals push the workbook onto the context stack; a
	/// worksheet pushes its print options, display options and the worksheet, which
	/// <see cref="EOFRecord"/> pops again.
	/// </summary>
	internal class BOFRecord : Biff8RecordBase
	{
		private const ushort SubstreamTypeGlobals = 0x0005;
		private const ushort SubstreamTypeWorksheet = 0x0010;
		private const ushort SubstreamTypeChart = 0x0020;

		public override bool CanBeEncrypted
		{
			get { return false; }
		}

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			loadManager.CurrentRecordStream.ReadUInt16(); // vers
			ushort dt = loadManager.CurrentRecordStream.ReadUInt16();

			if (dt == SubstreamTypeGlobals)
			{
				loadManager.ContextStack.Push(loadManager.Workbook);
				return;
			}

			// A chart embedded in a worksheet has its own BOF/EOF pair inside the worksheet's
			// substream: it gets the worksheet's context again and its EOF does not count as the
			// end of a sheet.
			Worksheet current = loadManager.ContextStack.Current as Worksheet;
			if (dt == SubstreamTypeChart && current != null)
			{
				loadManager.NextWorksheetIndex--;
				loadManager.ContextStack.Push(current.PrintOptions);
				loadManager.ContextStack.Push(current.DisplayOptions);
				loadManager.ContextStack.Push(current);
				return;
			}

			Worksheet worksheet = null;
			ushort sheetId;
			if (dt == SubstreamTypeWorksheet && loadManager.WorksheetIdsByIndex.TryGetValue(loadManager.NextWorksheetIndex, out sheetId))
			{
				foreach (Worksheet candidate in loadManager.Workbook.Worksheets)
				{
					if (candidate.SheetId == sheetId)
					{
						worksheet = candidate;
						break;
					}
				}
			}

			// Sheets that are not loaded (chart sheets, macro sheets) still take three entries.
			if (worksheet == null)
			{
				loadManager.ContextStack.Push(null);
				loadManager.ContextStack.Push(null);
				loadManager.ContextStack.Push(null);
				return;
			}

			loadManager.UpdateWorksheetReferenceInCurrentWorkbook(worksheet);
			loadManager.ContextStack.Push(worksheet.PrintOptions);
			loadManager.ContextStack.Push(worksheet.DisplayOptions);
			loadManager.ContextStack.Push(worksheet);
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			bool isGlobals = saveManager.ContextStack.Current is Workbook;

			saveManager.CurrentRecordStream.Write((ushort)0x0600); // vers: BIFF8
			saveManager.CurrentRecordStream.Write(isGlobals ? SubstreamTypeGlobals : SubstreamTypeWorksheet);
			saveManager.CurrentRecordStream.Write((ushort)0x0DBB); // rupBuild
			saveManager.CurrentRecordStream.Write((ushort)0x07CC); // rupYear
			saveManager.CurrentRecordStream.Write((uint)0x000100C1); // flags (fWin, fWinAny, fGlJmp, ...) as Excel writes them
			saveManager.CurrentRecordStream.Write((uint)0x00000406); // verLowestBiff 6, verLastXLSaved
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.BOF; } }
	}

	#endregion // BOFRecord

	#region BOUNDSHEETRecord

	/// <summary>
	/// One sheet of the workbook ([MS-XLS] 2.4.28): lbPlyPos (4), hsState (1), dt (1), stName.
	/// Worksheets are created in record order and the BOF of the n-th sheet substream finds its
	/// worksheet through <see cref="WorkbookLoadManagerExcel2003.WorksheetIdsByIndex"/>.
	/// </summary>
	internal class BOUNDSHEETRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			loadManager.CurrentRecordStream.ReadUInt32(); // lbPlyPos
			int hsState = loadManager.CurrentRecordStream.ReadByte() & 0x03;
			int dt = loadManager.CurrentRecordStream.ReadByte();
			string name = loadManager.CurrentRecordStream.ReadFormattedString(LengthType.EightBit).UnformattedString;

			int sheetIndex = loadManager.WorksheetIdsByIndex.Count;

			// Only worksheets are loaded (dt 0); chart, macro and module sheets keep their place
			// with id 0, which no worksheet has.
			if (dt != 0)
			{
				loadManager.WorksheetIdsByIndex[sheetIndex] = 0;
				return;
			}

			Worksheet worksheet = (Worksheet)loadManager.Workbook.Sheets.Add(name, SheetType.Worksheet);
			worksheet.DisplayOptions.Visibility = (WorksheetVisibility)hsState;
			loadManager.WorksheetIdsByIndex[sheetIndex] = worksheet.SheetId;
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			saveManager.CurrentRecordStream.Write((uint)0); // lbPlyPos, set when the sheet substream is written
			saveManager.CurrentRecordStream.Write((byte)worksheet.DisplayOptions.Visibility);
			saveManager.CurrentRecordStream.Write((byte)0);
			saveManager.CurrentRecordStream.Write(worksheet.Name, LengthType.EightBit);
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.BOUNDSHEET; } }
	}

	#endregion // BOUNDSHEETRecord

	#region FORMATRecord

	/// <summary>A number format and its index ([MS-XLS] 2.4.126): ifmt (2), stFormat (XLUnicodeString).</summary>
	internal class FORMATRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			ushort ifmt = loadManager.CurrentRecordStream.ReadUInt16();
			string format = loadManager.CurrentRecordStream.ReadFormattedString(LengthType.SixteenBit).UnformattedString;
			loadManager.Workbook.Formats.AddLoadedFormat(ifmt, format);
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetCellFormatData format = saveManager.ContextStack.Get<WorksheetCellFormatData>();
			if (format == null)
				return;

			int ifmt = format.FormatStringIndexResolved;
			saveManager.CurrentRecordStream.Write((ushort)ifmt);
			saveManager.CurrentRecordStream.Write(saveManager.Workbook.Formats.GetFormatForSave(ifmt), LengthType.SixteenBit);
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.FORMAT; } }
	}

	#endregion // FORMATRecord

	#region SUPBOOKRecord

	/// <summary>
	/// A workbook that formulas refer to ([MS-XLS] 2.4.271): ctab (2), cch (2), then for an
	/// external workbook its path and sheet names. cch 0x0401 marks this workbook and 0x3A01 the
	/// add-in functions. The references are kept in record order for EXTERNSHEET.
	/// </summary>
	internal class SUPBOOKRecord : Biff8RecordBase
	{
		private const ushort SelfReference = 0x0401;
		private const ushort AddInReference = 0x3A01;

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			ushort ctab = loadManager.CurrentRecordStream.ReadUInt16();
			ushort cch = loadManager.CurrentRecordStream.ReadUInt16();

			WorkbookReferenceBase reference;
			if (cch == SelfReference)
			{
				reference = loadManager.Workbook.CurrentWorkbookReference;
			}
			else if (cch == AddInReference)
			{
				reference = loadManager.Workbook.AddInFunctionsWorkbookReference;
			}
			else
			{
				string path = loadManager.CurrentRecordStream.ReadXLUnicodeStringNoCch(cch);
				ExternalWorkbookReference external = new ExternalWorkbookReference(DecodeVirtualPath(path), loadManager.Workbook);
				for (int i = 0; i < ctab; i++)
					external.GetWorksheetReference(loadManager.CurrentRecordStream.ReadXLUnicodeString());
				reference = external;
			}

			loadManager.WorkbookReferences.Add(reference);
			loadManager.PrepareForDataFromExternalWorkbook(reference);
		}

		/// <summary>
		/// Turns an encoded file path (VirtualPath, [MS-XLS] 2.5.277) into a plain path: a leading
		/// 0x01 starts an encoded path whose 0x03 characters separate folders.
		/// </summary>
		private static string DecodeVirtualPath(string path)
		{
			if (string.IsNullOrEmpty(path) || path[0] != '\u0001')
				return path;

			return path.Substring(1).Replace('\u0003', '\\');
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorkbookReferenceBase reference = saveManager.ContextStack.Get<WorkbookReferenceBase>();
			if (reference == null)
				return;

			if (reference is CurrentWorkbookReference)
			{
				saveManager.CurrentRecordStream.Write((ushort)saveManager.Workbook.Worksheets.Count);
				saveManager.CurrentRecordStream.Write(SelfReference);
				return;
			}

			if (reference.IsExternal == false)
			{
				saveManager.CurrentRecordStream.Write((ushort)1);
				saveManager.CurrentRecordStream.Write(AddInReference);
				return;
			}

			saveManager.CurrentRecordStream.Write((ushort)reference.WorksheetNames.Count);
			saveManager.CurrentRecordStream.Write(reference.FileName, LengthType.SixteenBit);
			foreach (string worksheetName in reference.WorksheetNames)
				saveManager.CurrentRecordStream.WriteXLUnicodeString(worksheetName);
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.SUPBOOK; } }
	}

	#endregion // SUPBOOKRecord
}
