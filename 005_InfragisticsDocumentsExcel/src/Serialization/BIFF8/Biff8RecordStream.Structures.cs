using System;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	// Common structures of the future record types (FRT) of [MS-XLS]: the headers, cell range
	// references and the AutoFilter12 criteria.
	internal partial class Biff8RecordStream
	{
		#region FrtHeader (MS-XLS 2.5.135)

		/// <summary>Reads an FrtHeader: rt (2), grbitFrt (2), reserved (8).</summary>
		public void ReadFrtHeader()
		{
			this.ReadUInt16(); // rt
			this.ReadUInt16(); // grbitFrt
			this.ReadBytes(8); // reserved
		}

		/// <summary>Writes an FrtHeader for the current record (no range reference).</summary>
		public void WriteFrtHeader()
		{
			this.Write((ushort)this.RecordType);
			this.Write((ushort)0);
			this.Write(new byte[8]);
		}

		#endregion FrtHeader

		#region FrtRefHeader / FrtRefHeaderU / FrtRefHeaderNoGrbit (MS-XLS 2.5.136-2.5.138)

		/// <summary>Reads an FrtRefHeader: rt (2), grbitFrt (2), ref8 (Ref8U).</summary>
		public WorksheetRegion ReadFrtRefHeader(Worksheet worksheet)
		{
			this.ReadUInt16(); // rt
			this.ReadUInt16(); // grbitFrt
			return this.ReadRef8U(worksheet);
		}

		/// <summary>Writes an FrtRefHeader (fFrtRef set) for the current record.</summary>
		public void WriteFrtRefHeader(WorksheetRegion region)
		{
			this.Write((ushort)this.RecordType);
			this.Write((ushort)0x0001); // fFrtRef
			this.WriteRef8U(region);
		}

		/// <summary>Reads an FrtRefHeaderU (same layout as FrtRefHeader).</summary>
		public WorksheetRegion ReadFrtHeaderU(Worksheet worksheet)
		{
			return this.ReadFrtRefHeader(worksheet);
		}

		/// <summary>Writes an FrtRefHeaderU (same layout as FrtRefHeader).</summary>
		public void WriteFrtHeaderU(WorksheetRegion region)
		{
			this.WriteFrtRefHeader(region);
		}

		/// <summary>Reads an FrtRefHeaderNoGrbit: rt (2), ref8 (Ref8U).</summary>
		public WorksheetRegion ReadFrtRefHeaderNoGrbit(Worksheet worksheet)
		{
			this.ReadUInt16(); // rt
			return this.ReadRef8U(worksheet);
		}

		/// <summary>Writes an FrtRefHeaderNoGrbit for the current record.</summary>
		public void WriteFrtRefHeaderNoGrbit(WorksheetRegion region)
		{
			this.Write((ushort)this.RecordType);
			this.WriteRef8U(region);
		}

		#endregion FrtRefHeader

		#region Ref8U, RefU, RFX (MS-XLS 2.5.211, 2.5.215, 2.5.214)

		/// <summary>Reads a Ref8U: rwFirst, rwLast, colFirst, colLast (2 bytes each).</summary>
		public WorksheetRegion ReadRef8U(Worksheet worksheet)
		{
			int firstRow = this.ReadUInt16();
			int lastRow = this.ReadUInt16();
			int firstColumn = this.ReadUInt16();
			int lastColumn = this.ReadUInt16();
			return GetRegion(worksheet, firstRow, firstColumn, lastRow, lastColumn);
		}

		/// <summary>Writes a Ref8U.</summary>
		public void WriteRef8U(WorksheetRegion region)
		{
			this.Write((ushort)region.FirstRow);
			this.Write((ushort)region.LastRow);
			this.Write((ushort)region.FirstColumn);
			this.Write((ushort)region.LastColumn);
		}

		/// <summary>Writes a RefU: rwFirst (2), rwLast (2), colFirst (1), colLast (1).</summary>
		public void WriteRefU(WorksheetRegion region)
		{
			this.Write((ushort)region.FirstRow);
			this.Write((ushort)region.LastRow);
			this.Write((byte)region.FirstColumn);
			this.Write((byte)region.LastColumn);
		}

		/// <summary>Reads an RFX: rwFirst, rwLast, colFirst, colLast (4 bytes each).</summary>
		public WorksheetRegion ReadRFX(Worksheet worksheet)
		{
			int firstRow = this.ReadInt32();
			int lastRow = this.ReadInt32();
			int firstColumn = this.ReadInt32();
			int lastColumn = this.ReadInt32();
			return GetRegion(worksheet, firstRow, firstColumn, lastRow, lastColumn);
		}

		/// <summary>Writes an RFX.</summary>
		public void WriteRFX(WorksheetRegion region)
		{
			this.Write(region.FirstRow);
			this.Write(region.LastRow);
			this.Write((int)region.FirstColumn);
			this.Write((int)region.LastColumn);
		}

		private static WorksheetRegion GetRegion(Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			if (worksheet == null)
				return null;

			// Reversed bounds are tolerated; out-of-range references give no region.
			if (lastRow < firstRow)
			{
				int t = firstRow; firstRow = lastRow; lastRow = t;
			}

			if (lastColumn < firstColumn)
			{
				int t = firstColumn; firstColumn = lastColumn; lastColumn = t;
			}

			if (firstRow < 0 || firstColumn < 0 || lastRow >= worksheet.Rows.MaxCount || lastColumn >= worksheet.Columns.MaxCount)
				return null;

			return worksheet.GetCachedRegion(firstRow, firstColumn, lastRow, lastColumn);
		}

		#endregion Ref8U, RefU, RFX

		#region AF12CellIcon (MS-XLS 2.5.4)

		/// <summary>
		/// Reads an AF12CellIcon: iIconSet (4, a KPISets value, in the order of ST_IconSetType)
		/// and iIcon (4). An unknown icon set gives null.
		/// </summary>
		public void ReadAF12CellIcon(out ST_IconSetType? iconSet, out uint iconIndex)
		{
			uint set = this.ReadUInt32();
			iconIndex = this.ReadUInt32();

			if (set < (uint)ST_IconSetType.NoIcons)
				iconSet = (ST_IconSetType)set;
			else
				iconSet = null;
		}

		/// <summary>Writes an AF12CellIcon.</summary>
		public void WriteAF12CellIcon(ST_IconSetType iconSet, uint iconIndex)
		{
			this.Write((uint)iconSet);
			this.Write(iconIndex);
		}

		#endregion AF12CellIcon

		#region AF12Criteria / AFDOper (MS-XLS 2.5.6, 2.5.69)

		/// <summary>The vt values of an AFDOper.</summary>
		public enum AFDOperValueType : byte
		{
			Undefined = 0x00,
			RkNumber = 0x02,
			Number = 0x04,
			String = 0x06,
			BooleanOrError = 0x08,
			/// <summary>Matches all blank cells.</summary>
			NoValue = 0x0C,
			/// <summary>Matches all non-blank cells.</summary>
			AllNonBlanks = 0x0E,
		}

		/// <summary>
		/// An AutoFilter operand: vt (1), grbitSign (1) and 8 bytes of value (a double, an RK
		/// number, the length of a following string, or a boolean/error).
		/// </summary>
		public class AFDOper
		{
			public byte vt;
			public ST_FilterOperator grbitSign = ST_FilterOperator.equal;
			public double vtValue;
			public string vtString;
			public bool isError;
			public byte boolErr;

			public AFDOper() { }

			public AFDOper(double value, ST_FilterOperator filterOperator)
			{
				this.vt = (byte)AFDOperValueType.Number;
				this.vtValue = value;
				this.grbitSign = filterOperator;
			}

			/// <summary>
			/// The operand as a value: the text, the number, the boolean or the error; null for
			/// the blank operands.
			/// </summary>
			public object ResolvedValue
			{
				get
				{
					switch ((AFDOperValueType)this.vt)
					{
						case AFDOperValueType.String:
							return this.vtString;
						case AFDOperValueType.Number:
						case AFDOperValueType.RkNumber:
							return this.vtValue;
						case AFDOperValueType.BooleanOrError:
							if (this.isError)
								return ErrorValue.FromValue(this.boolErr);
							return this.boolErr != 0;
						default:
							return null;
					}
				}
			}

			public AFDOper(string value)
			{
				this.vt = (byte)AFDOperValueType.String;
				this.vtString = value ?? string.Empty;
				this.grbitSign = ST_FilterOperator.equal;
			}
		}

		/// <summary>grbitSign: 1 &lt;, 2 =, 3 &lt;=, 4 &gt;, 5 &lt;&gt;, 6 &gt;=.</summary>
		private static ST_FilterOperator FromGrbitSign(byte grbitSign)
		{
			switch (grbitSign)
			{
				case 1: return ST_FilterOperator.lessThan;
				case 2: return ST_FilterOperator.equal;
				case 3: return ST_FilterOperator.lessThanOrEqual;
				case 4: return ST_FilterOperator.greaterThan;
				case 5: return ST_FilterOperator.notEqual;
				case 6: return ST_FilterOperator.greaterThanOrEqual;
				default: return ST_FilterOperator.none;
			}
		}

		private static byte ToGrbitSign(ST_FilterOperator filterOperator)
		{
			switch (filterOperator)
			{
				case ST_FilterOperator.lessThan: return 1;
				case ST_FilterOperator.equal: return 2;
				case ST_FilterOperator.lessThanOrEqual: return 3;
				case ST_FilterOperator.greaterThan: return 4;
				case ST_FilterOperator.notEqual: return 5;
				case ST_FilterOperator.greaterThanOrEqual: return 6;
				default: return 0;
			}
		}

		/// <summary>Reads an AF12Criteria: an AFDOper followed, for a string operand, by its characters.</summary>
		public AFDOper ReadAF12Criteria(Worksheet worksheet)
		{
			AFDOper oper = this.ReadAFDOper();

			if (oper.vt == (byte)AFDOperValueType.String)
			{
				int cch = (int)oper.vtValue;
				oper.vtString = cch > 0 ? this.ReadXLUnicodeStringNoCch(cch) : string.Empty;
			}

			return oper;
		}

		/// <summary>Writes an AF12Criteria.</summary>
		public void WriteAF12Criteria(WorksheetRegion filterRegion, AFDOper oper)
		{
			this.WriteAFDOper(oper);

			if (oper.vt == (byte)AFDOperValueType.String && string.IsNullOrEmpty(oper.vtString) == false)
				this.WriteXLUnicodeStringNoCch(oper.vtString.Length > 255 ? oper.vtString.Substring(0, 255) : oper.vtString);
		}

		/// <summary>
		/// Reads the 10 bytes of an AFDOper. For a string operand the character count is kept in
		/// vtValue (the characters follow the operands of the record).
		/// </summary>
		public AFDOper ReadAFDOper()
		{
			AFDOper oper = new AFDOper();
			oper.vt = (byte)this.ReadByte();
			oper.grbitSign = FromGrbitSign((byte)this.ReadByte());

			switch ((AFDOperValueType)oper.vt)
			{
				case AFDOperValueType.Number:
					oper.vtValue = this.ReadDouble();
					break;

				case AFDOperValueType.RkNumber:
					oper.vtValue = Utilities.DecodeRKValue(this.ReadUInt32());
					this.ReadUInt32();
					break;

				case AFDOperValueType.String:
					this.ReadUInt32(); // unused1
					oper.vtValue = (byte)this.ReadByte(); // cch
					this.ReadByte(); // fCompare
					this.ReadByte(); // reserved1
					this.ReadByte(); // unused2
					break;

				case AFDOperValueType.BooleanOrError:
					oper.boolErr = (byte)this.ReadByte();
					oper.isError = this.ReadByte() != 0;
					this.ReadBytes(6);
					break;

				default:
					this.ReadBytes(8);
					break;
			}

			return oper;
		}

		/// <summary>Writes the 10 bytes of an AFDOper.</summary>
		public void WriteAFDOper(AFDOper oper)
		{
			this.Write(oper.vt);
			this.Write(ToGrbitSign(oper.grbitSign));

			switch ((AFDOperValueType)oper.vt)
			{
				case AFDOperValueType.Number:
					this.Write(oper.vtValue);
					break;

				case AFDOperValueType.String:
					{
						int cch = oper.vtString == null ? 0 : Math.Min(255, oper.vtString.Length);
						this.Write((uint)0);
						this.Write((byte)cch);
						this.Write((byte)1); // fCompare
						this.Write((byte)0);
						this.Write((byte)0);
						break;
					}

				case AFDOperValueType.BooleanOrError:
					this.Write(oper.boolErr);
					this.Write((byte)(oper.isError ? 1 : 0));
					this.Write(new byte[6]);
					break;

				default:
					this.Write(new byte[8]);
					break;
			}
		}

		#endregion AF12Criteria / AFDOper
	}
}
