using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Core.StructuredStorage;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// Saves a workbook in the BIFF8 (.xls) format: the workbook globals, then one substream per sheet.
	/// </summary>
	/// <remarks>
	/// The records are written by the record classes; this class keeps the state they share while
	/// saving: the record stream being written, the context stack and the formats.
	/// </remarks>
	internal class WorkbookSaveManagerExcel2003 : WorkbookSaveManager
	{
		#region Nested Types

		/// <summary>
		/// Where one of every eighth shared string was written, for the EXTSST record.
		/// </summary>
		internal class ExtSstItem
		{
			public long AbsolutePosition;
			public int OffsetInRecordBlock;
		}

		#region SaveTokenVisitor Class

		/// <summary>
		/// Writes each token of a formula's token array as <see cref="WorkbookLoadManagerExcel2003"/>
		/// reads it: the token id, then the operand bytes. The jump tokens of IF and CHOOSE are
		/// left out; the functions work without them.
		/// </summary>
		private class SaveTokenVisitor : FormulaTokenVisitor
		{
			[ThreadStatic]
			private static SaveTokenVisitor _instance;

			private WorkbookSaveManagerExcel2003 _saveManager;
			private Biff8RecordStream _stream;
			private bool _isForExternalNamedReference;

			public override void Reset()
			{
				this._saveManager = null;
				this._stream = null;
				this._isForExternalNamedReference = false;
				base.Reset();
			}

			public override void VisitAll()
			{
				foreach (FormulaToken listedToken in this.Context.Formula.PostfixTokenList)
				{
					FormulaToken token = this.GetTokenToSave(listedToken);
					AttrTokenBase attrToken = token as AttrTokenBase;
					if (attrToken != null)
					{
						if (attrToken is AttrIfToken || attrToken is AttrSkipToken || attrToken is AttrChooseToken)
							continue;

						this._stream.Write((byte)Token.Attr);
						this._stream.Write((byte)attrToken.Type);
					}
					else
					{
						this._stream.Write((byte)token.Token);
					}

					token.Accept(this);
				}

				this.Reset();
			}

			public override void VisitArea3DToken(Area3DToken token)
			{
				this.Save3DData(token.WorksheetReference);
				this.VisitAreaToken(token);
			}

			public override void VisitAreaErrToken(AreaErrToken token)
			{
				this._stream.Write((ulong)0);
			}

			public override void VisitAreaToken(AreaToken token)
			{
				this.WriteCellAddress(token.CellAddressRange.TopLeftCellAddress.Row, token.CellAddressRange.BottomRightCellAddress.Row);
				this.WriteColumn(token.CellAddressRange.TopLeftCellAddress);
				this.WriteColumn(token.CellAddressRange.BottomRightCellAddress);
			}

			public override void VisitArrayToken(ArrayToken token)
			{
				this._stream.Write(new byte[7]);
			}

			public override void VisitAttrSpaceToken(AttrSpaceToken token)
			{
				this._stream.Write((byte)token.WhitespaceType);
				this._stream.Write(token.NumberOfWhitespaceChars);
			}

			public override void VisitAttrSumToken(AttrSumToken token)
			{
				this._stream.Write((ushort)0);
			}

			public override void VisitAttrVolatileToken(AttrVolatileToken token)
			{
				this._stream.Write((ushort)0);
			}

			public override void VisitBoolToken(BoolToken token)
			{
				this._stream.Write(token.Value);
			}

			public override void VisitErrToken(ErrToken token)
			{
				this._stream.Write(token.Value.Value);
			}

			public override void VisitExpToken(ExpToken token)
			{
				this._stream.Write((ushort)token.CellAddress.Row);
				this._stream.Write((ushort)token.CellAddress.Column);
			}

			public override void VisitFunctionOperator(FunctionOperator token)
			{
				this._stream.Write(token.Function.ID);
			}

			public override void VisitFunctionVOperator(FunctionVOperator token)
			{
				// The name of an add-in function is one of the arguments in the file.
				int argumentCount = token.ArgumentCount;
				if (token.Function.IsAddIn)
					argumentCount++;

				this._stream.Write((byte)(argumentCount & 0x7F));
				this._stream.Write((ushort)(token.Function.ID & 0x7FFF));
			}

			public override void VisitIntToken(IntToken token)
			{
				this._stream.Write(token.Value);
			}

			public override void VisitMemAreaOperator(MemAreaOperator token)
			{
				this._stream.Write((uint)0);
				this._stream.Write(token.SizeOfRefSubExpression);
			}

			public override void VisitMemErrOperator(MemErrOperator token)
			{
				this._stream.Write((uint)0);
				this._stream.Write(token.SizeOfRefSubExpression);
			}

			public override void VisitMemFuncOperator(MemFuncOperator token)
			{
				this._stream.Write(token.SizeOfRefSubExpression);
			}

			public override void VisitMemNoMemOperator(MemNoMemOperator token)
			{
				this._stream.Write((uint)0);
				this._stream.Write(token.SizeOfRefSubExpression);
			}

			// The name of an add-in function is a name of the add-in functions' SUPBOOK (tNameX), as
			// the loader reads it; a table reference, which .xls lacks, is the area it stands for (3-D
			// when it is on another sheet).
			private FormulaToken GetTokenToSave(FormulaToken token)
			{
				StructuredTableReference tableReference = token as StructuredTableReference;
				if (tableReference != null)
				{
					WorksheetRegion region = tableReference.GetRegion(this.Context);
					if (region == null)
						return new AreaErrToken(token.TokenClass);

					CellAddress first = new CellAddress(region.FirstRow, false, region.FirstColumnInternal, false);
					CellAddress last = new CellAddress(region.LastRow, false, region.LastColumnInternal, false);
					if (region.Worksheet == this.Context.Worksheet)
						return first.Equals(last) ? (FormulaToken)new RefToken(first, token.TokenClass) : new AreaToken(new CellAddressRange(first, last), token.TokenClass);

					WorksheetReference sheet = this._saveManager.Workbook.CurrentWorkbookReference.GetWorksheetReference(region.Worksheet.Index);
					return first.Equals(last) ? (FormulaToken)new Ref3DToken(sheet, first, token.TokenClass) : new Area3DToken(sheet, new CellAddressRange(first, last), token.TokenClass);
				}

				NameToken nameToken = token as NameToken;
				if (nameToken == null || nameToken is NameXToken || nameToken.NamedReference.Type != NameType.AddInFunctionName)
					return token;

				NameXToken nameXToken = new NameXToken(nameToken.TokenClass, false);
				nameXToken.NamedReference = nameToken.NamedReference;
				nameXToken.WorksheetReference = this._saveManager.Workbook.AddInFunctionsWorkbookReference.GetWorksheetReference(-2);
				return nameXToken;
			}

			// Name indexes count from 1 in the file.
			public override void VisitNameToken(NameToken token)
			{
				this._stream.Write((ushort)(this._saveManager.Workbook.CurrentWorkbookReference.NamedReferences.IndexOf(token.NamedReference) + 1));
				this._stream.Write((ushort)0);
			}

			public override void VisitNameXToken(NameXToken token)
			{
				this.Save3DData(token.WorksheetReference);
				this._stream.Write((ushort)(token.WorksheetReference.WorkbookReference.NamedReferences.IndexOf(token.NamedReference) + 1));
				this._stream.Write((ushort)0);
			}

			public override void VisitNumberToken(NumberToken token)
			{
				this._stream.Write(token.Value);
			}

			public override void VisitRef3DToken(Ref3DToken token)
			{
				this.Save3DData(token.WorksheetReference);
				this.VisitRefToken(token);
			}

			public override void VisitRefErrToken(RefErrToken token)
			{
				this._stream.Write((uint)0);
			}

			public override void VisitRefToken(RefToken token)
			{
				if (token.CellAddress == null)
				{
					this._stream.Write((uint)0);
					return;
				}

				this._stream.Write((ushort)token.CellAddress.Row);
				this.WriteColumn(token.CellAddress);
			}

			public override void VisitStrToken(StrToken token)
			{
				this._stream.Write(token.Value, LengthType.EightBit);
			}

			public override void VisitTblToken(TblToken token)
			{
				this._stream.Write((ushort)token.CellAddress.Row);
				this._stream.Write((ushort)token.CellAddress.Column);
			}

			// The 3D part of a reference: for the formula of an external name the first and last
			// sheet indexes, otherwise the index of the reference in the EXTERNSHEET record.
			private void Save3DData(WorksheetReference worksheetReference)
			{
				if (this._isForExternalNamedReference)
				{
					this._stream.Write((ushort)worksheetReference.FirstWorksheetIndex);
					this._stream.Write((ushort)worksheetReference.LastWorksheetIndex);
				}
				else
				{
					this._stream.Write((ushort)this._saveManager.WorksheetReferences.IndexOf(worksheetReference));
				}
			}

			private void WriteCellAddress(int firstRow, int lastRow)
			{
				this._stream.Write((ushort)firstRow);
				this._stream.Write((ushort)lastRow);
			}

			// The column with the relative flags in its two high bits (bit 14 the row, bit 15 the column).
			private void WriteColumn(CellAddress address)
			{
				int column = address.Column & 0x3FFF;
				if (address.RowAddressIsRelative)
					column |= 0x4000;
				if (address.ColumnAddressIsRelative)
					column |= 0x8000;

				this._stream.Write((ushort)column);
			}

			public static SaveTokenVisitor Initialize(FormulaContext context, WorkbookSaveManagerExcel2003 saveManager, bool isForExternalNamedReference)
			{
				if (_instance == null)
					_instance = new SaveTokenVisitor();

				_instance.Context = context;
				_instance._saveManager = saveManager;
				_instance._stream = saveManager.CurrentRecordStream;
				_instance._isForExternalNamedReference = isForExternalNamedReference;
				return _instance;
			}
		}

		#endregion // SaveTokenVisitor Class

		#region SaveAdditionalDataTokenVisitor Class

		/// <summary>
		/// Writes the data stored after the token array: the values of array constants and the
		/// ranges of mem-area tokens.
		/// </summary>
		private class SaveAdditionalDataTokenVisitor : FormulaTokenVisitor
		{
			[ThreadStatic]
			private static SaveAdditionalDataTokenVisitor _instance;

			private Biff8RecordStream _stream;

			public override void Reset()
			{
				this._stream = null;
				base.Reset();
			}

			public override void VisitArrayToken(ArrayToken token)
			{
				int numberOfRows = token.Values.Length;
				int numberOfColumns = token.Values[0].Length;

				this._stream.Write((byte)(numberOfRows - 1));
				this._stream.Write((ushort)(numberOfColumns - 1));

				for (int col = 0; col < numberOfColumns; col++)
				{
					for (int row = 0; row < numberOfRows; row++)
					{
						FormulaUtilities.Constants.Constant constant = token.Values[row][col];
						this._stream.Write(constant.ConstantCode);
						constant.Save(this._stream);
					}
				}
			}

			public override void VisitMemAreaOperator(MemAreaOperator token)
			{
				this._stream.Write((ushort)token.Ranges.Length);

				foreach (CellAddressRange range in token.Ranges)
				{
					this._stream.Write((ushort)range.TopLeftCellAddress.Row);
					this._stream.Write((ushort)range.BottomRightCellAddress.Row);
					this._stream.Write((ushort)range.TopLeftCellAddress.Column);
					this._stream.Write((ushort)range.BottomRightCellAddress.Column);
				}
			}

			public static SaveAdditionalDataTokenVisitor Initialize(FormulaContext context, WorkbookSaveManagerExcel2003 saveManager)
			{
				if (_instance == null)
					_instance = new SaveAdditionalDataTokenVisitor();

				_instance.Context = context;
				_instance._stream = saveManager.CurrentRecordStream;
				return _instance;
			}
		}

		#endregion // SaveAdditionalDataTokenVisitor Class

		#endregion // Nested Types

		#region Member Variables

		private WorkbookSerializationDataExcel2003 _commonData;
		private readonly Dictionary<WorksheetCellFormatData, ushort> _cellFormatIndexes = new Dictionary<WorksheetCellFormatData, ushort>();
		private readonly Dictionary<WorkbookStyle, ushort> _styleFormatIndexes = new Dictionary<WorkbookStyle, ushort>();
		private readonly List<ExtSstItem> _extSstData = new List<ExtSstItem>();

		#endregion // Member Variables

		#region Constructor

		public WorkbookSaveManagerExcel2003(Workbook workbook, Stream workbookStream, WorkbookSaveOptions saveOptions)
			: base(workbook, Utilities.GetFileName(workbookStream), saveOptions)
		{
			this._commonData = new WorkbookSerializationDataExcel2003(workbookStream);
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The cell being saved.
		/// </summary>
		public CellContext CurrentCellContext { get; set; }

		/// <summary>
		/// The data of the cell being saved.
		/// </summary>
		public CellDataContext CurrentCellDataContext { get; set; }

		internal override CellContext CurrentCellContextInternal
		{
			get { return this.CurrentCellContext; }
		}

		internal override CellDataContext CurrentCellDataContextInternal
		{
			get { return this.CurrentCellDataContext; }
		}

		/// <summary>
		/// The record stream being written.
		/// </summary>
		public Biff8RecordStream CurrentRecordStream
		{
			get { return this._commonData.CurrentRecordStream; }
			private set { this._commonData.CurrentRecordStream = value; }
		}

		/// <summary>
		/// The objects the records being saved belong to, innermost last.
		/// </summary>
		public ContextStack ContextStack
		{
			get { return this._commonData.ContextStack; }
		}

		/// <summary>
		/// Where every eighth shared string was written.
		/// </summary>
		public List<ExtSstItem> ExtSstData
		{
			get { return this._extSstData; }
		}

		/// <summary>
		/// The cell formats, in the order of their XF records.
		/// </summary>
		public List<WorksheetCellFormatData> Formats
		{
			get { return this._commonData.Formats; }
		}

		/// <summary>
		/// The data of the XF records loaded from the file, written back unchanged when set.
		/// </summary>
		public byte[] XfRecordData
		{
			get { return this._commonData.XfRecordData; }
			set { this._commonData.XfRecordData = value; }
		}

		/// <summary>
		/// The stream the records are written to.
		/// </summary>
		public Stream WorkbookStream
		{
			get { return this._commonData.WorkbookStream; }
		}

		/// <summary>
		/// The transform that encrypts record data, set when the workbook is saved with a password.
		/// </summary>
		public InPlaceTransform WriteRecordTransform { get; set; }

		protected override bool OnlyAssignShapeIdsToCommentShapes
		{
			get { return false; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Saves <paramref name="workbook"/> to <paramref name="stream"/> in the .xls format: the
		/// records go to the "Workbook" stream of an OLE compound file, which is written to the
		/// stream when the storage is disposed.
		/// </summary>
		public static WorkItem SaveBIFF8File(Workbook workbook, Stream stream, WorkbookSaveOptions saveOptions)
		{
			return Async.Using(new StructuredStorageManager(stream, false), storage =>
				Async.Using(new WorkbookSaveManagerExcel2003(workbook, storage.AddFile("Workbook"), saveOptions), saveManager => saveManager.Save()));
		}

		public override ushort GetCellFormatIndex(WorksheetCellFormatData cellFormat)
		{
			ushort index;
			if (this._cellFormatIndexes.TryGetValue(cellFormat, out index))
				return index;

			return WorkbookSerializationDataExcel2003.DefaultCellFormatXfId;
		}

		public override ushort GetStyleFormatIndex(WorkbookStyle style)
		{
			ushort index;
			if (this._styleFormatIndexes.TryGetValue(style, out index))
				return index;

			return 0;
		}

		/// <summary>
		/// Formulas reach the names of add-in functions through an EXTERNSHEET entry of the add-in
		/// functions' SUPBOOK.
		/// </summary>
		public override void InitReferences()
		{
			base.InitReferences();

			WorksheetReference addIns = this.Workbook.AddInFunctionsWorkbookReference.GetWorksheetReference(-2);
			if (this.WorkbookReferences.Contains(addIns.WorkbookReference) && !this.WorksheetReferences.Contains(addIns))
				this.WorksheetReferences.Add(addIns);
		}

		/// <summary>
		/// Orders the XF records: the style format of the normal style first, padded with it to the
		/// 15 style XFs that come before the default cell format (XF 15), then the other cell
		/// formats and the formats of the other styles. The fonts are gathered on the way.
		/// </summary>
		public override void InitializeCellFormats()
		{
			this.Formats.Clear();
			this._cellFormatIndexes.Clear();
			this._styleFormatIndexes.Clear();

			WorkbookStyle normalStyle = this.Workbook.Styles.NormalStyle;
			this.AddStyleFormat(normalStyle);
			while (this.Formats.Count < WorkbookSerializationDataExcel2003.DefaultCellFormatXfId)
				this.Formats.Add(normalStyle.StyleFormatInternal);

			WorksheetCellFormatCollection cellFormats = this.Workbook.CellFormats;
			this.AddCellFormat(cellFormats.DefaultElement);
			List<WorksheetCellFormatData> sortedCellFormats = new List<WorksheetCellFormatData>();
			foreach (WorksheetCellFormatData cellFormat in cellFormats)
			{
				if (cellFormat != null && cellFormat != cellFormats.DefaultElement)
					sortedCellFormats.Add(cellFormat);
			}
			sortedCellFormats.Sort((x, y) => x.CollectionVersion.CompareTo(y.CollectionVersion));
			foreach (WorksheetCellFormatData cellFormat in sortedCellFormats)
				this.AddCellFormat(cellFormat);

			foreach (WorkbookStyle style in this.Workbook.Styles)
			{
				if (style != normalStyle)
					this.AddStyleFormat(style);
			}
		}

		private void AddCellFormat(WorksheetCellFormatData format)
		{
			if (this._cellFormatIndexes.ContainsKey(format))
				return;

			this.AddFont(format.FontInternal, format);
			this._cellFormatIndexes.Add(format, (ushort)this.Formats.Count);
			this.Formats.Add(format);
		}

		private void AddStyleFormat(WorkbookStyle style)
		{
			WorksheetCellFormatData format = style.StyleFormatInternal;
			this.AddFont(format.FontInternal, format);
			this._styleFormatIndexes.Add(style, (ushort)this.Formats.Count);
			this.Formats.Add(format);
		}

		// The XF record of the format at xfId: the font index skips 4, which BIFF8 leaves unused,
		// and the borders and fill are packed as the record stores them.
		private XFRecord.XFContext CreateXFContext(WorksheetCellFormatData format, ushort xfId)
		{
			XFRecord.XFContext context = new XFRecord.XFContext();
			context.Format = format;
			context.XfId = xfId;

			ushort fontIndex = format.FontInternal.SaveIndex.GetValueOrDefault();
			context.FontIndex = fontIndex >= 4 ? (ushort)(fontIndex + 1) : fontIndex;
			context.NumberFormatIndex = (ushort)format.FormatStringIndexResolved;

			if (format.Type == WorksheetCellFormatType.StyleFormat)
				context.ParentXfId = 0xFFF;
			else
				context.ParentXfId = this.GetStyleFormatIndex(format.Style ?? this.Workbook.Styles.NormalStyle);

			context.Borders1 =
				this.GetBorderStyle(format, CellFormatValue.LeftBorderStyle) |
				(this.GetBorderStyle(format, CellFormatValue.RightBorderStyle) << 4) |
				(this.GetBorderStyle(format, CellFormatValue.TopBorderStyle) << 8) |
				(this.GetBorderStyle(format, CellFormatValue.BottomBorderStyle) << 12) |
				(this.GetColorIndex(format, CellFormatValue.LeftBorderColorInfo) << 16) |
				(this.GetColorIndex(format, CellFormatValue.RightBorderColorInfo) << 23) |
				((uint)(int)(DiagonalBorders)format.GetResolvedValue(CellFormatValue.DiagonalBorders) >> 1 & 3) << 30;
			context.Borders2 =
				this.GetColorIndex(format, CellFormatValue.TopBorderColorInfo) |
				(this.GetColorIndex(format, CellFormatValue.BottomBorderColorInfo) << 7) |
				(this.GetColorIndex(format, CellFormatValue.DiagonalBorderColorInfo) << 14) |
				(this.GetBorderStyle(format, CellFormatValue.DiagonalBorderStyle) << 21);

			// A solid fill keeps its color as the foreground color of the record.
			uint foreground = WorkbookColorPalette.SystemForegroundIndex;
			uint background = WorkbookColorPalette.SystemBackgroundIndex;
			CellFillPattern fill = format.FillResolved as CellFillPattern;
			if (fill != null && fill.PatternStyle > FillPatternStyle.None)
			{
				foreground = (uint)this.Workbook.Palette.FindIndex(fill.GetFileFormatForegroundColorInfo(format), ColorableItem.CellBorder) & 0x7F;
				background = (uint)this.Workbook.Palette.FindIndex(fill.GetFileFormatBackgroundColorInfo(format), ColorableItem.CellFill) & 0x7F;
				context.Borders2 |= (uint)fill.PatternStyle << 26;
			}
			context.Pattern = (ushort)(foreground | (background << 7));

			return context;
		}

		private uint GetBorderStyle(WorksheetCellFormatData format, CellFormatValue value)
		{
			return (uint)Math.Max(0, (int)format.GetResolvedValue(value)) & 0x0F;
		}

		private uint GetColorIndex(WorksheetCellFormatData format, CellFormatValue value)
		{
			return (uint)this.Workbook.Palette.FindIndex((WorkbookColorInfo)format.GetResolvedValue(value), ColorableItem.CellBorder) & 0x7F;
		}

		/// <summary>
		/// Called by a record stream when it is created: it becomes the current stream.
		/// </summary>
		public void OnRecordSaving(Biff8RecordStream stream)
		{
			if (this.CurrentRecordStream != null)
				this.CurrentRecordStream.AddSubStream(stream);

			this.CurrentRecordStream = stream;
		}

		/// <summary>
		/// Called by a record stream when it is disposed: the stream it was started in becomes current again.
		/// </summary>
		public void OnRecordSaved(Biff8RecordStream stream)
		{
			this.CurrentRecordStream = stream.ParentStream;
		}

		/// <summary>
		/// Writes a formula to the current record: its token array (after its size when
		/// <paramref name="writeTokenArraySize"/> is set) and, when <paramref name="writeExtraData"/>
		/// is set, the data of its array and mem-area tokens. Returns the size of the token array.
		/// </summary>
		public int SaveFormula(Formula formula, bool writeTokenArraySize, bool isExternalNameFormula, bool writeExtraData)
		{
			Biff8RecordStream stream = this.CurrentRecordStream;

			long sizePosition = stream.Position;
			if (writeTokenArraySize)
				stream.Write((ushort)0);

			long start = stream.Position;
			FormulaContext context = new FormulaContext(this.Workbook, formula);
			SaveTokenVisitor.Initialize(context, this, isExternalNameFormula).VisitAll();
			long end = stream.Position;
			int size = (int)(end - start);

			if (writeTokenArraySize)
			{
				stream.Position = sizePosition;
				stream.Write((ushort)size);
				stream.Position = end;
			}

			if (writeExtraData)
				SaveAdditionalDataTokenVisitor.Initialize(context, this).VisitAll();

			return size;
		}

		/// <summary>
		/// Writes the workbook globals substream, then one substream per worksheet, and sets the
		/// stream position of each sheet in its BOUNDSHEET record.
		/// </summary>
		protected override WorkItem SaveCore()
		{
			Workbook workbook = this.Workbook;
			this.ContextStack.Push(workbook);

			this.WriteRecord(BIFF8RecordType.BOF);

			// The records after FILEPASS are encrypted with the transform it sets.
			if (workbook.HasOpenPassword && this.IgnoreOpenPassword == false)
				this.WriteRecord(BIFF8RecordType.FILEPASS);

			if (workbook.IsProtected)
			{
				this.WriteRecord(BIFF8RecordType.WINDOWPROTECT);
				this.WriteRecord(BIFF8RecordType.PROTECT);
				this.WriteRecord(BIFF8RecordType.PASSWORD);
			}

			this.WriteRecord(BIFF8RecordType.WINDOW1);
			this.WriteRecord(BIFF8RecordType.Record1904);
			this.WriteRecord(BIFF8RecordType.PRECISION);

			if (workbook.RefreshAll)
				this.WriteRecord(BIFF8RecordType.REFRESHALL);

			foreach (WorkbookFontData font in this.Fonts)
				this.WriteRecord(BIFF8RecordType.FONT, font);

			HashSet<int> savedNumberFormats = new HashSet<int>();
			foreach (WorksheetCellFormatData format in this.Formats)
			{
				if (format.FormatStringIndexResolved >= WorkbookFormatCollection.FirstCustomIndex && savedNumberFormats.Add(format.FormatStringIndexResolved))
					this.WriteRecord(BIFF8RecordType.FORMAT, format);
			}

			for (int i = 0; i < this.Formats.Count; i++)
				this.WriteRecord(BIFF8RecordType.XF, this.CreateXFContext(this.Formats[i], (ushort)i));

			foreach (WorkbookStyle style in this._styleFormatIndexes.Keys)
				this.WriteRecord(BIFF8RecordType.STYLE, style);

			if (workbook.Palette.IsCustom)
				this.WriteRecord(BIFF8RecordType.PALETTE);

			List<Worksheet> worksheets = new List<Worksheet>();
			List<long> boundSheetPositions = new List<long>();
			foreach (Sheet sheet in this.Sheets)
			{
				Worksheet worksheet = sheet as Worksheet;
				if (worksheet == null)
					continue;

				worksheets.Add(worksheet);
				boundSheetPositions.Add(this.WorkbookStream.Position);
				this.WriteRecord(BIFF8RecordType.BOUNDSHEET, worksheet);
			}

			if (this.WorksheetReferences.Count > 0)
			{
				foreach (WorkbookReferenceBase reference in this.WorkbookReferences)
				{
					this.WriteRecord(BIFF8RecordType.SUPBOOK, reference);

					if (reference is CurrentWorkbookReference == false)
					{
						foreach (NamedReferenceBase namedReference in reference.NamedReferences)
							this.WriteRecord(BIFF8RecordType.EXTERNNAME, namedReference);
					}
				}

				this.WriteRecord(BIFF8RecordType.EXTERNSHEET);
			}

			foreach (NamedReferenceBase namedReference in workbook.CurrentWorkbookReference.NamedReferences)
				this.WriteRecord(BIFF8RecordType.NAME, namedReference);

			if (worksheets.Exists(worksheet => this.GetDrawingShapes(worksheet).Count > 0))
				this.WriteRecord(BIFF8RecordType.MSODRAWINGGROUP);

			Biff8RecordStream sstStream = new Biff8RecordStream(this, BIFF8RecordType.SST);
			return Async.Try(() => this._commonData.GetBiffRecord(BIFF8RecordType.SST).SaveAsync(this), sstStream.Dispose)
				.Then(() =>
				{
					this.WriteRecord(BIFF8RecordType.EXTSST);
					this.WriteRecord(BIFF8RecordType.EOF);
					this.ContextStack.Pop();

					for (int i = 0; i < worksheets.Count; i++)
					{
						long position = this.WorkbookStream.Position;
						this.WriteWorksheet(worksheets[i]);

						long end = this.WorkbookStream.Position;
						this.WorkbookStream.Position = boundSheetPositions[i] + 4;
						this.WorkbookStream.Write(BitConverter.GetBytes((uint)position), 0, 4);
						this.WorkbookStream.Position = end;
					}

					this.WorkbookStream.Flush();
				});
		}

		private void WriteWorksheet(Worksheet worksheet)
		{
			this.ContextStack.Push(worksheet.PrintOptions);
			this.ContextStack.Push(worksheet.DisplayOptions);
			this.ContextStack.Push(worksheet);

			PrintOptions printOptions = worksheet.PrintOptions;
			WorksheetDisplayOptions displayOptions = worksheet.DisplayOptions;

			// The records go in the order of the worksheet substream; those that only hold a
			// setting the sheet doesn't have are left out.
			this.WriteRecord(BIFF8RecordType.BOF);

			// The calculation settings of the workbook, repeated in each sheet.
			this.WriteRecord(BIFF8RecordType.CALCMODE);
			this.WriteRecord(BIFF8RecordType.CALCCOUNT);
			this.WriteRecord(BIFF8RecordType.REFMODE);
			this.WriteRecord(BIFF8RecordType.ITERATION);
			this.WriteRecord(BIFF8RecordType.DELTA);
			this.WriteRecord(BIFF8RecordType.SAVERECALC);

			this.WriteRecord(BIFF8RecordType.PRINTHEADERS);
			this.WriteRecord(BIFF8RecordType.PRINTGRIDLINES);
			this.WriteRecord(BIFF8RecordType.DEFAULTROWHEIGHT);
			this.WriteRecord(BIFF8RecordType.WSBOOL);

			if (printOptions.HasHorizontalPageBreaks)
				this.WriteRecord(BIFF8RecordType.HORIZONTALPAGEBREAKS);

			if (printOptions.HasVerticalPageBreaks)
				this.WriteRecord(BIFF8RecordType.VERTICALPAGEBREAKS);

			this.WriteRecord(BIFF8RecordType.HEADER);
			this.WriteRecord(BIFF8RecordType.FOOTER);
			this.WriteRecord(BIFF8RecordType.VCENTER);
			this.WriteRecord(BIFF8RecordType.LEFTMARGIN);
			this.WriteRecord(BIFF8RecordType.RIGHTMARGIN);
			this.WriteRecord(BIFF8RecordType.TOPMARGIN);
			this.WriteRecord(BIFF8RecordType.BOTTOMMARGIN);
			this.WriteRecord(BIFF8RecordType.SETUP);

			if (worksheet.IsProtected)
			{
				this.WriteRecord(BIFF8RecordType.PROTECT);
				this.WriteRecord(BIFF8RecordType.SCENPROTECT);
				this.WriteRecord(BIFF8RecordType.OBJPROTECT);

				// The record has no body without a password.
				if (worksheet.Protection.PasswordInfo.GetXorPasswordValue().GetValueOrDefault() != 0)
					this.WriteRecord(BIFF8RecordType.PASSWORD);
			}

			this.WriteRecord(BIFF8RecordType.DEFCOLWIDTH);

			foreach (WorksheetColumnBlock columnBlock in worksheet.ColumnBlocks)
			{
				if (columnBlock.Width >= 0 || columnBlock.Hidden || columnBlock.OutlineLevel > 0)
					this.WriteRecord(BIFF8RecordType.COLINFO, columnBlock);
			}

			// The filter region itself is the hidden _FilterDatabase name of the globals.
			WorksheetRegion filterRegion = worksheet.FilterSettings.Region;
			if (filterRegion != null)
			{
				this.WriteRecord(BIFF8RecordType.AUTOFILTERINFO);

				for (int i = 0; i < filterRegion.Width; i++)
				{
					Filtering.Filter filter = worksheet.FilterSettings.GetFilter(i);
					if (filter == null)
						continue;

					TableColumnFilterData filterData = new TableColumnFilterData(i, filter);
					if (filterData.ShouldSaveIn2003Formats)
						this.WriteRecord(BIFF8RecordType.AUTOFILTER, filterData);
				}
			}

			this.WriteRecord(BIFF8RecordType.DIMENSIONS);

			// The rows go in blocks of up to 32 ROW records, each followed by the cells of its rows.
			List<WorksheetRow> block = new List<WorksheetRow>();
			foreach (WorksheetRow row in this.GetRowsToSave(worksheet))
			{
				if (this.GetSerializationCache(row) == null)
					continue;

				if (block.Count == 32)
				{
					this.WriteRowBlock(block);
					block.Clear();
				}

				block.Add(row);
			}
			this.WriteRowBlock(block);
			this.WriteDrawing(worksheet);

			this.WriteRecord(BIFF8RecordType.WINDOW2);

			if (displayOptions.CurrentMagnificationLevel != 100)
				this.WriteRecord(BIFF8RecordType.SCL);

			PaneSettingsBase paneSettings = displayOptions.PanesAreFrozen ? (PaneSettingsBase)displayOptions.FrozenPaneSettings : displayOptions.UnfrozenPaneSettings;
			if (paneSettings.HasHorizontalSplit || paneSettings.HasVerticalSplit)
				this.WriteRecord(BIFF8RecordType.PANE);

			if (displayOptions.HasSelection)
			{
				foreach (WorksheetPaneSelection selection in displayOptions.Selection.PaneSelections)
					this.WriteRecord(BIFF8RecordType.SELECTION, selection);
			}

			if (this.HasMergedCellRegions(worksheet))
				this.WriteRecord(BIFF8RecordType.MERGEDCELLS);

			// Each group of conditional formats with the same ranges: a CONDFMT record and its CF records.
			CFSerializer cfSerializer = CFSerializer.Create(worksheet);
			foreach (CONDFMTSerializer condFmt in cfSerializer == null ? new CONDFMTSerializer[0] : cfSerializer.CondFmts)
			{
				this.WriteRecord(BIFF8RecordType.CONDFMT, condFmt);
				foreach (ConditionalFormatting.ConditionBase condition in condFmt.Conditions)
					this.WriteRecord(BIFF8RecordType.CF, condition);
			}

			if (worksheet.HasHyperlinks)
			{
				foreach (WorksheetHyperlink hyperlink in worksheet.Hyperlinks)
				{
					this.WriteRecord(BIFF8RecordType.HLINK, hyperlink);

					if (hyperlink.ToolTip != null)
						this.WriteRecord(BIFF8RecordType.HLINKTOOLTIP, hyperlink);
				}
			}

			// DVAL counts the rules; each DV has one rule and the ranges it applies to.
			if (worksheet.HasDataValidationRules)
			{
				this.WriteRecord(BIFF8RecordType.DVAL);

				foreach (KeyValuePair<DataValidationRule, WorksheetReferenceCollection> pair in worksheet.DataValidationRules)
				{
					List<CellAddressRange> ranges = new List<CellAddressRange>();
					foreach (WorksheetRegion region in pair.Value)
					{
						ranges.Add(new CellAddressRange(
							new CellAddress(region.FirstRow, false, region.FirstColumnInternal, false),
							new CellAddress(region.LastRow, false, region.LastColumnInternal, false)));
					}

					this.ContextStack.Push(pair.Key);
					this.WriteRecord(BIFF8RecordType.DV, ranges);
					this.ContextStack.Pop();
				}
			}

			if (displayOptions.TabColorInfo != null)
				this.WriteRecord(BIFF8RecordType.SHEETEXT);

			// The allowed edit ranges are the sheet's protection features.
			if (worksheet.Protection.AllowedEditRanges.Count > 0)
				this.WriteRecord(BIFF8RecordType.FEATHEADR);
			foreach (WorksheetProtectedRange range in worksheet.Protection.AllowedEditRanges)
				this.WriteRecord(BIFF8RecordType.FEAT, range);

			// The tables: the feature header, then each table's FEAT11 record with its filtered
			// columns, and its style and name in LIST12 records.
			if (worksheet.Tables.Count > 0)
				this.WriteRecord(BIFF8RecordType.FEATHEADR11);

			foreach (WorksheetTable table in worksheet.Tables)
			{
				SortedList<int, TableColumnFilterData> filteredColumns = new SortedList<int, TableColumnFilterData>();
				for (int i = 0; i < table.Columns.Count; i++)
				{
					if (table.Columns[i].Filter != null)
						filteredColumns.Add(i, new TableColumnFilterData(i, table.Columns[i].Filter));
				}

				this.ContextStack.Push(table);
				this.WriteRecord(BIFF8RecordType.FEAT11, filteredColumns);
				this.WriteRecord(BIFF8RecordType.LIST12, LIST12Record.LIST12DataType.StyleInfo);
				this.WriteRecord(BIFF8RecordType.LIST12, LIST12Record.LIST12DataType.DisplayName);
				this.ContextStack.Pop();
			}

			this.WriteRecord(BIFF8RecordType.EOF);

			this.ContextStack.Pop();
			this.ContextStack.Pop();
			this.ContextStack.Pop();
		}

		// The shapes written to a worksheet's drawing: those with a drawing shape type (no groups,
		// charts or images), then the comments.
		private List<WorksheetShape> GetDrawingShapes(Worksheet worksheet)
		{
			List<WorksheetShape> shapes = new List<WorksheetShape>();
			foreach (WorksheetShape shape in worksheet.Shapes)
			{
				if (shape.Type2003.HasValue && this.GetResolvedShape(shape) == shape && (shape is WorksheetShapeGroupBase || shape is WorksheetChart || shape is WorksheetImage) == false)
					shapes.Add(shape);
			}

			shapes.AddRange(this.GetSerializationCache(worksheet).CommentShapes);
			return shapes;
		}

		// Each shape's part of the drawing is followed by its OBJ record and, for a shape with
		// text, by its client text box and TXO record; the NOTE records of the comments follow.
		private void WriteDrawing(Worksheet worksheet)
		{
			List<WorksheetShape> shapes = this.GetDrawingShapes(worksheet);
			if (shapes.Count == 0)
				return;

			List<byte[]> parts = DrawingContainer.GetRecordParts(this.GetSerializationCache(worksheet), shapes);
			int partIndex = 0;
			foreach (WorksheetShape shape in shapes)
			{
				this.ContextStack.Push(shape);
				this.WriteRecord(BIFF8RecordType.MSODRAWING, parts[partIndex++]);
				this.WriteRecord(BIFF8RecordType.OBJ);

				if (shape is WorksheetShapeWithText || shape is WorksheetCellComment)
				{
					this.WriteRecord(BIFF8RecordType.MSODRAWING, parts[partIndex++]);
					this.WriteRecord(BIFF8RecordType.TXO);
				}
				this.ContextStack.Pop();
			}

			foreach (WorksheetCellComment comment in this.GetSerializationCache(worksheet).CommentShapes)
				this.WriteRecord(BIFF8RecordType.NOTE, comment.Cell);
		}

		private void WriteRowBlock(List<WorksheetRow> rows)
		{
			foreach (WorksheetRow row in rows)
				this.WriteRecord(BIFF8RecordType.ROW, row);

			foreach (WorksheetRow row in rows)
			{
				WorksheetRowSerializationCache rowCache = this.GetSerializationCache(row);

				foreach (CellDataContext cellDataContext in row.GetCellsWithData(0, int.MaxValue, true))
				{
					CellContext cellContext = new CellContext(row, rowCache);
					cellContext.Value = this.GetSerializableCellValue(row, cellDataContext);
					this.CurrentCellContext = cellContext;
					this.CurrentCellDataContext = cellDataContext;

					object value = cellContext.Value;
					if (value is Formula)
					{
						this.WriteRecord(BIFF8RecordType.FORMULA);

						ArrayInteriorFormula arrayInteriorFormula = value as ArrayInteriorFormula;
						if (arrayInteriorFormula != null && arrayInteriorFormula.IsTargetThePrimaryOwnerOfValue)
							this.WriteRecord(BIFF8RecordType.ARRAY);

						// A string result follows in a STRING record.
						string result = FORMULARecord.GetStringResult(this.GetSerializableCellValue(row, cellDataContext, true));
						if (result != null)
							this.WriteRecord(BIFF8RecordType.STRING, result);
					}
					else if (value is StringElementIndex)
					{
						this.WriteRecord(BIFF8RecordType.LABELSST);
						((StringElementIndex)value).Free();
					}
					else if (value is bool || value is ErrorValue)
					{
						this.WriteRecord(BIFF8RecordType.BOOLERR);
					}
					else if (Utilities.IsNumber(value))
					{
						uint rkValue;
						this.WriteRecord(Utilities.TryEncodeRKValue(Convert.ToDouble(value, this.Workbook.CultureResolved), out rkValue) ? BIFF8RecordType.RK : BIFF8RecordType.NUMBER);
					}
					else
					{
						this.WriteRecord(BIFF8RecordType.BLANK);
					}
				}
			}

			this.CurrentCellContext = null;
			this.CurrentCellDataContext = null;
		}

		private void WriteRecord(BIFF8RecordType type, object context)
		{
			this.ContextStack.Push(context);
			this.WriteRecord(type);
			this.ContextStack.Pop();
		}

		private void WriteRecord(BIFF8RecordType type)
		{
			Biff8RecordBase record = this._commonData.GetBiffRecord(type);
			InPlaceTransform suspendedTransform = null;
			using (new Biff8RecordStream(this, type))
			{
				record.Save(this);

				// Records that are never encrypted are written with encryption paused until the
				// stream, disposed here, has written them. FILEPASS sets the transform in Save.
				if (record.CanBeEncrypted == false && this.WriteRecordTransform != null)
				{
					suspendedTransform = this.WriteRecordTransform;
					suspendedTransform.SuspendTransformations();
				}
			}

			if (suspendedTransform != null)
				suspendedTransform.ResumeTransformations();
		}

		#endregion // Methods
	}
}
