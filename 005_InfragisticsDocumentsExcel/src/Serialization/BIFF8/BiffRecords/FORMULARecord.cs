using System;
using System.IO;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	// The FORMULA record ([MS-XLS] 2.4.127): a cell with a formula, its cached result and its
	// token array. A string result follows in a STRING record. The cells of a shared or array
	// formula hold only a tExp token that points at the group's first cell, whose SHRFMLA or
	// ARRAY record holds the formula.
	internal sealed class FORMULARecord : CellValueRecordBase
	{
		protected override void LoadCellValue(WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue)
		{
			byte[] result = loadManager.CurrentRecordStream.ReadBytesFromBuffer(8, ref data, ref dataIndex);
			lastCalculatedCellValue = ReadResult(result);
			loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex); // grbit
			loadManager.CurrentRecordStream.ReadUInt32FromBuffer(ref data, ref dataIndex); // chn

			cellValue = loadManager.LoadFormula(FormulaType.Formula, ref data, ref dataIndex);

			if (result[0] == 0 && result[6] == 0xFF && result[7] == 0xFF)
				lastCalculatedCellValue = LoadStringResult(loadManager);
		}

		// Reads the STRING record that follows the FORMULA record, or the SHRFMLA, ARRAY or TABLE
		// record of the formula's group, which is then loaded first.
		private static string LoadStringResult(WorkbookLoadManagerExcel2003 loadManager)
		{
			for (int i = 0; i < 2; i++)
			{
				long position = loadManager.WorkbookStream.Position;

				using (Biff8RecordStream stream = new Biff8RecordStream(loadManager))
				{
					BIFF8RecordType type = stream.RecordType;
					if (type == BIFF8RecordType.STRING)
					{
						GetBiffRecord(type, CreateBiffRecordCallback).Load(loadManager);
						return loadManager.ContextStack.Pop() as string;
					}

					if (i == 0 && (type == BIFF8RecordType.SHRFMLA || type == BIFF8RecordType.ARRAY || type == BIFF8RecordType.TABLE))
					{
						BiffRecordBase<BIFF8RecordType, WorkbookLoadManagerExcel2003, WorkbookSaveManagerExcel2003> record = GetBiffRecord(type, CreateBiffRecordCallback);
						if (record != null)
							record.Load(loadManager);
						continue;
					}
				}

				loadManager.WorkbookStream.Position = position;
				break;
			}

			return null;
		}

		protected override void SetCellValue(WorkbookLoadManagerExcel2003 loadManager, WorksheetRow row, short columnIndex, object cellValue, object lastCalculatedCellValue)
		{
			Formula formula = (Formula)cellValue;
			ExcelCalcValue cachedValue = CalcUtilities.CreateExcelCalcValue(lastCalculatedCellValue);
			FormulaToken[] tokens = formula.PostfixTokenList;
			ExpToken expToken = tokens.Length == 1 ? tokens[0] as ExpToken : null;

			if (expToken == null)
			{
				row.SetCellValueRaw(columnIndex, formula, true);
				if (lastCalculatedCellValue != null)
					row.SetCachedCalculatedValue(columnIndex, cachedValue, false);
				return;
			}

			Formula sharedFormula;
			WorksheetCellAddress address = new WorksheetCellAddress(row.Index, columnIndex);
			if (loadManager.SharedFormulasInCurrentWorksheet.TryGetValue(new WorksheetCellAddress(expToken.CellAddress.Row, expToken.CellAddress.Column), out sharedFormula))
			{
				// The formula kept for the group's first cell is filled into this one.
				sharedFormula.ApplyTo(row.Worksheet.Rows[expToken.CellAddress.Row], expToken.CellAddress.Column, row, columnIndex, ApplyFormulaFlags.None);
				if (lastCalculatedCellValue != null)
					row.SetCachedCalculatedValue(columnIndex, cachedValue, false);
				loadManager.SharedFormulasInCurrentWorksheet[address] = row.GetCellFormulaInternal(columnIndex);
			}
			else if (row.GetCellFormulaInternal(columnIndex) != null)
			{
				// A cell of an array formula that its ARRAY record has applied already.
				if (lastCalculatedCellValue != null)
					row.SetCachedCalculatedValue(columnIndex, cachedValue, false);
			}
			else
			{
				// The first cell of the group: its SHRFMLA or ARRAY record follows.
				loadManager.PendingSharedFormulaRoots[address] = cachedValue;
			}
		}

		// The cached result: a number, or (when the last two bytes are 0xFFFF) a boolean, an error,
		// an empty string or a string given by the next record (null here).
		private static object ReadResult(byte[] result)
		{
			if (result[6] != 0xFF || result[7] != 0xFF)
				return BitConverter.ToDouble(result, 0);

			switch (result[0])
			{
				case 1: return result[2] != 0;
				case 2: return ErrorValue.FromValue(result[2]);
				case 3: return string.Empty;
				default: return null;
			}
		}

		// Writes the cached result (as ReadResult reads it), the flags and the token array.
		protected override void SaveCellValue(WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData)
		{
			CellContext cellContext = saveManager.CurrentCellContext;
			Formula formula = (Formula)cellContext.Value;
			object result = saveManager.GetSerializableCellValue(cellContext.Row, saveManager.CurrentCellDataContext, true);

			byte[] resultData = new byte[8];
			string stringResult = GetStringResult(result);
			ErrorValue error = result as ErrorValue;

			if (Utilities.IsNumber(result))
			{
				resultData = BitConverter.GetBytes(Convert.ToDouble(result, saveManager.Workbook.CultureResolved));
			}
			else
			{
				if (result is bool)
				{
					resultData[0] = 1;
					resultData[2] = (bool)result ? (byte)1 : (byte)0;
				}
				else if (error != null)
				{
					resultData[0] = 2;
					resultData[2] = error.Value;
				}
				else if (stringResult == null || stringResult.Length == 0)
				{
					resultData[0] = 3;
				}

				resultData[6] = 0xFF;
				resultData[7] = 0xFF;
			}

			initialData.Write(resultData, 0, 8);
			initialData.Write(BitConverter.GetBytes((ushort)(formula.RecalculateAlways ? 0x0001 : 0)), 0, 2); // grbit: fAlwaysCalc
			initialData.Write(BitConverter.GetBytes((uint)0), 0, 4); // chn
			saveManager.CurrentRecordStream.Write(initialData);

			// A cell of an array formula points at the range's first cell, whose ARRAY record holds the formula.
			ArrayInteriorFormula arrayInteriorFormula = formula as ArrayInteriorFormula;
			if (arrayInteriorFormula != null)
			{
				WorksheetRegion range = arrayInteriorFormula.ArrayFormula.CellRange;
				saveManager.CurrentRecordStream.Write((ushort)5);
				saveManager.CurrentRecordStream.Write((byte)Token.Exp);
				saveManager.CurrentRecordStream.Write((ushort)range.FirstRow);
				saveManager.CurrentRecordStream.Write((ushort)range.FirstColumn);
				return;
			}

			saveManager.SaveFormula(formula, true, false, true);
		}

		/// <summary>
		/// The text of a calculated string result (written in a STRING record after the FORMULA
		/// record), or null when the result is not a non-empty string.
		/// </summary>
		internal static string GetStringResult(object result)
		{
			if (result == null || result is bool || result is ErrorValue || Utilities.IsNumber(result))
				return null;

			StringElement element = result as StringElement;
			string text = element != null ? element.UnformattedString : result.ToString();
			return text.Length == 0 ? null : text;
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.FORMULA; }
		}
	}
}
