/*
 * Each load first fills an info holder in record order, and the helpers then build the workbook
 * objects from it. Fonts go into loadManager.Fonts, which the XF helper reads by ifnt. Formats go
 * into loadManager.Formats, whose position is the XF index that STYLE records and cells refer to.
 * The STYLE helper looks up that list and walks it beside the XF infos to attach styles to cell
 * formats. On save, each record takes its object from the context stack and writes nothing if it
 * is missing. The XF record writes indexes and packed border and fill words already computed in
 * its XFContext.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	// The FONT, XF and STYLE records of the workbook globals ([MS-XLS] 2.4.122, 2.4.353, 2.4.269).
	// They are read into the *RecordInfo holders and applied by LoadHelper once every record of
	// the kind has been read (see WorkbookLoadManagerExcel2003.VerifyFormatsLoaded).

	#region FONTRecord

	internal class FONTRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			FONTRecordInfo info = new FONTRecordInfo();
			info.dyHeight = stream.ReadUInt16();
			ushort grbit = stream.ReadUInt16();
			// Of the grbit flags, only italic (0x0002) and strikeout (0x0008) are kept, and the
			// rest are dropped.
			info.fItalic = (grbit & 0x0002) != 0;
			info.fStrikeOut = (grbit & 0x0008) != 0;
			info.icv = stream.ReadUInt16();
			info.bls = stream.ReadUInt16();
			info.sss = stream.ReadUInt16();
			info.uls = (byte)stream.ReadByte();
			stream.ReadByte(); // bFamily
			stream.ReadByte(); // bCharSet
			stream.ReadByte(); // reserved
			// The font name is a string with an 8-bit length prefix, and only its unformatted text
			// is kept.
			info.fontName = stream.ReadFormattedString(LengthType.EightBit).UnformattedString;
			loadManager.DeferredFONTRecords.Add(info);
		}

		// Adds the font to the loaded fonts; XF records refer to it by its position.
		public static void LoadHelper(WorkbookLoadManagerExcel2003 loadManager, FONTRecordInfo info)
		{
			// The font's position in loadManager.Fonts is what the XF helper resolves ifnt
			// against, so an XF applied before its font would load without that font.
			WorkbookFontData font = new WorkbookFontData(loadManager.Workbook);
			font.Height = info.dyHeight;
			font.Italic = info.fItalic ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
			font.Strikeout = info.fStrikeOut ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
			// A weight of 700 or more loads as bold and anything lower as not bold; Save writes
			// only 700 or 400 back.
			font.Bold = info.bls >= 700 ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
			// sss values above 2, and uls values not defined in FontUnderlineStyle, fall back to
			// none.
			font.SuperscriptSubscriptStyle = info.sss <= 2 ? (FontSuperscriptSubscriptStyle)info.sss : FontSuperscriptSubscriptStyle.None;
			font.UnderlineStyle = Enum.IsDefined(typeof(FontUnderlineStyle), (int)info.uls) ? (FontUnderlineStyle)info.uls : FontUnderlineStyle.None;
			// 0x7FFF loads as the automatic colour, and Save writes the same value for a null or
			// automatic colour.
			font.ColorInfo = info.icv == 0x7FFF ? WorkbookColorInfo.Automatic : new WorkbookColorInfo(loadManager.Workbook, (int)info.icv);
			font.Name = info.fontName;
			loadManager.Fonts.Add(font);
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorkbookFontData font = saveManager.ContextStack.Get<WorkbookFontData>();
			if (font == null)
				return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			// A negative height is written as the 2003 default font height.
			stream.Write((ushort)(font.Height < 0 ? WorksheetCellFormatData.DefaultFontHeight2003 : font.Height));
			ushort grbit = 0;
			if (font.Italic == ExcelDefaultableBoolean.True)
				grbit |= 0x0002;
			if (font.Strikeout == ExcelDefaultableBoolean.True)
				grbit |= 0x0008;
			stream.Write(grbit);
			stream.Write((ushort)(font.ColorInfo == null || font.ColorInfo.IsAutomatic ? 0x7FFF : saveManager.Workbook.Palette.FindIndex(font.ColorInfo, ColorableItem.CellFont)));
			stream.Write((ushort)(font.Bold == ExcelDefaultableBoolean.True ? 700 : 400));
			// Math.Max turns negative enum values into 0 before they are written.
			stream.Write((ushort)Math.Max(0, (int)font.SuperscriptSubscriptStyle));
			stream.Write((byte)Math.Max(0, (int)font.UnderlineStyle));
			stream.Write((byte)0); // bFamily
			stream.Write((byte)0); // bCharSet
			stream.Write((byte)0);
			// A null or empty name is written as the 2003 default font name.
			stream.Write(string.IsNullOrEmpty(font.Name) ? WorksheetCellFormatData.DefaultFontName2003 : font.Name, LengthType.EightBit);
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.FONT; } }
	}

	internal class FONTRecordInfo
	{
		public ushort dyHeight;
		public bool fItalic;
		public bool fStrikeOut;
		public ushort icv;
		public ushort bls;
		public ushort sss;
		public byte uls;
		public string fontName;
	}

	#endregion // FONTRecord

	#region XFRecord

	internal class XFRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			XFRecordInfo info = new XFRecordInfo();
			info.ifnt = stream.ReadUInt16();
			info.ifmt = stream.ReadUInt16();
			// Bit 0 is locked, bit 1 hidden, bit 2 style XF, and the bits from 4 up give the
			// parent XF; for example, 0x0015 gives locked, style XF and parent 1.
			ushort flags = stream.ReadUInt16();
			info.fLocked = (flags & 0x0001) != 0;
			info.fHidden = (flags & 0x0002) != 0;
			info.fStyle = (flags & 0x0004) != 0;
			info.ixfParent = (ushort)(flags >> 4);
			// Bits 0 to 2 are horizontal alignment, bit 3 is wrap, and bits 4 to 6 are vertical;
			// for example, 0x28 gives horizontal 0, wrap set and vertical 2.
			byte alignment = (byte)stream.ReadByte();
			info.alc = (byte)(alignment & 0x07);
			info.fWrap = (alignment & 0x08) != 0;
			info.alcV = (byte)((alignment >> 4) & 0x07);
			info.trot = (byte)stream.ReadByte();
			// The indent uses the low 4 bits (0 to 15) and bit 4 is shrink to fit, which is why
			// Save clamps the indent to 15.
			byte indent = (byte)stream.ReadByte();
			info.cIndent = (byte)(indent & 0x0F);
			info.fShrinkToFit = (indent & 0x10) != 0;
			stream.ReadByte(); // fAtr* flags
			// The border and fill words are kept packed here and are only decoded in LoadHelper.
			info.borders1 = stream.ReadUInt32();
			info.borders2 = stream.ReadUInt32();
			info.pattern = stream.ReadUInt16();
			loadManager.DeferredXFRecords.Add(info);
		}

		// Creates the format of the record and appends it to the loaded formats, so its index is
		// the XF index that cells and styles refer to.
		public static void LoadHelper(WorkbookLoadManagerExcel2003 loadManager, XFRecordInfo info)
		{
			Workbook workbook = loadManager.Workbook;
			// fStyle decides whether the new format is a style format or a cell format.
			WorksheetCellFormatData format = workbook.CreateNewWorksheetCellFormatInternal(info.fStyle ? WorksheetCellFormatType.StyleFormat : WorksheetCellFormatType.CellFormat);

			// Font index 4 is not used in BIFF8, so the fonts after it are one place earlier.
			int fontIndex = info.ifnt >= 4 ? info.ifnt - 1 : info.ifnt;
			// A font index past the loaded fonts leaves the format's font as created.
			if (fontIndex < loadManager.Fonts.Count)
			{
				WorkbookFontData font = loadManager.Fonts[fontIndex];
				format.Font.Name = font.Name;
				format.Font.Height = font.Height;
				format.Font.Bold = font.Bold;
				format.Font.Italic = font.Italic;
				format.Font.Strikeout = font.Strikeout;
				format.Font.UnderlineStyle = font.UnderlineStyle;
				format.Font.SuperscriptSubscriptStyle = font.SuperscriptSubscriptStyle;
				format.Font.ColorInfo = font.ColorInfo;
			}

			// A number format id that yields null leaves the format string as created.
			string formatString = workbook.Formats[info.ifmt];
			if (formatString != null)
				format.FormatString = formatString;

			format.Locked = info.fLocked ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
			format.Hidden = info.fHidden ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
			format.Alignment = (HorizontalCellAlignment)info.alc;
			// Vertical values above 4 load as bottom.
			format.VerticalAlignment = info.alcV <= 4 ? (VerticalCellAlignment)info.alcV : VerticalCellAlignment.Bottom;
			format.WrapText = info.fWrap ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
			format.ShrinkToFit = info.fShrinkToFit ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
			format.Indent = info.cIndent;
			// Rotation keeps 0 to 180 and 255, and any other value becomes 0.
			format.Rotation = info.trot <= 180 || info.trot == 255 ? info.trot : 0;

			// borders1 holds four 4-bit line styles at bits 0, 4, 8 and 12, with the left and
			// right colours at bits 16 and 23; borders2 holds the top and bottom colours at bits 0
			// and 7.
			format.LeftBorderStyle = BorderStyle(info.borders1, 0);
			format.RightBorderStyle = BorderStyle(info.borders1, 4);
			format.TopBorderStyle = BorderStyle(info.borders1, 8);
			format.BottomBorderStyle = BorderStyle(info.borders1, 12);
			format.LeftBorderColorInfo = Color(workbook, info.borders1 >> 16);
			format.RightBorderColorInfo = Color(workbook, info.borders1 >> 23);
			format.TopBorderColorInfo = Color(workbook, info.borders2);
			format.BottomBorderColorInfo = Color(workbook, info.borders2 >> 7);
			// The top two bits of borders1 give the diagonals; for example, a value of 2 becomes
			// (2 << 1) | 1 = 5, while 0 leaves the diagonal properties unset.
			if ((info.borders1 >> 30) != 0)
			{
				format.DiagonalBorders = (DiagonalBorders)((info.borders1 >> 30) << 1 | 1);
				// The diagonal line style sits at bit 21 of borders2 and its colour at bit 14.
				format.DiagonalBorderStyle = BorderStyle(info.borders2, 21);
				format.DiagonalBorderColorInfo = Color(workbook, info.borders2 >> 14);
			}

			int fls = (int)((info.borders2 >> 26) & 0x3F);
			// The fill pattern is the 6 bits from bit 26 of borders2, and 0 or a value outside
			// FillPatternStyle gives no fill. When there is a fill, pattern bits 7 and up give the
			// first colour and the low 7 bits the second.
			if (fls != 0 && Enum.IsDefined(typeof(FillPatternStyle), fls))
				format.Fill = new CellFillPattern(Color(workbook, (uint)(info.pattern >> 7)), Color(workbook, info.pattern), (FillPatternStyle)fls, format, true);

			// Appending here makes the list position equal to the XF index, and the STYLE helper
			// and cell records rely on that.
			loadManager.Formats.Add(format);
		}

		private static CellBorderLineStyle BorderStyle(uint bits, int shift)
		{
			// Each line style is 4 bits, so values 14 and 15 load as none.
			int dg = (int)((bits >> shift) & 0x0F);
			return dg <= 13 ? (CellBorderLineStyle)dg : CellBorderLineStyle.None;
		}

		private static WorkbookColorInfo Color(Workbook workbook, uint bits)
		{
			// Only 7 bits are used, and any value of 0x40 or more loads as automatic, whatever the
			// bits above them hold.
			int icv = (int)(bits & 0x7F);
			return icv >= 0x40 ? WorkbookColorInfo.Automatic : new WorkbookColorInfo(workbook, icv);
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			XFContext context = saveManager.ContextStack.Get<XFContext>();
			if (context == null)
				return;

			WorksheetCellFormatData format = context.Format;
			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			stream.Write(context.FontIndex);
			stream.Write(context.NumberFormatIndex);
			// The parent XF index goes in the bits from 4 up, the same place Load reads ixfParent
			// from.
			ushort flags = (ushort)(context.ParentXfId << 4);
			if (format.LockedResolved == ExcelDefaultableBoolean.True)
				flags |= 0x0001;
			if (format.HiddenResolved == ExcelDefaultableBoolean.True)
				flags |= 0x0002;
			if (format.Type == WorksheetCellFormatType.StyleFormat)
				flags |= 0x0004;
			stream.Write(flags);
			// Negative resolved alignments are clamped to 0, then horizontal, the wrap bit and
			// vertical are packed as Load unpacks them.
			int alignment = Math.Max(0, (int)format.AlignmentResolved) | (format.WrapTextResolved == ExcelDefaultableBoolean.True ? 0x08 : 0) | (Math.Max(0, (int)format.VerticalAlignmentResolved) << 4);
			stream.Write((byte)alignment);
			stream.Write((byte)format.RotationResolved);
			// The indent is clamped to 15 because it has only the low 4 bits, and bit 4 carries
			// shrink to fit.
			stream.Write((byte)(Math.Min(15, format.IndentResolved) | (format.ShrinkToFitResolved == ExcelDefaultableBoolean.True ? 0x10 : 0)));
			stream.Write((byte)0xFC); // every attribute group is set by the XF
			// These words are written exactly as the context holds them, so their packing must
			// match the bit layout LoadHelper decodes.
			stream.Write(context.Borders1);
			stream.Write(context.Borders2);
			stream.Write(context.Pattern);
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.XF; } }

		// What the save of one XF (and its XFEXT) needs: the format, its font, number format and
		// parent indexes, the packed border and fill fields and the extended properties.
		internal class XFContext
		{
			public WorksheetCellFormatData Format;
			public ushort XfId;
			public ushort FontIndex;
			public ushort NumberFormatIndex;
			public ushort ParentXfId;
			public uint Borders1;
			public uint Borders2;
			public ushort Pattern;
			public List<ExtProp> ExtProps = new List<ExtProp>();
		}
	}

	internal class XFRecordInfo
	{
		public ushort ifnt;
		public ushort ifmt;
		public bool fLocked;
		public bool fHidden;
		public bool fStyle;
		public ushort ixfParent;
		public byte alc;
		public bool fWrap;
		public byte alcV;
		public byte trot;
		public byte cIndent;
		public bool fShrinkToFit;
		public uint borders1;
		public uint borders2;
		public ushort pattern;
	}

	#endregion // XFRecord

	#region STYLERecord

	internal class STYLERecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			STYLERecordInfo info = new STYLERecordInfo();
			// The low 12 bits are the XF index and bit 15 marks a built-in style; for example,
			// 0x800F is built-in with XF 15.
			ushort ixfe = stream.ReadUInt16();
			info.ixfe = (ushort)(ixfe & 0x0FFF);
			info.fBuiltIn = (ixfe & 0x8000) != 0;
			// A built-in style is followed by its type and level bytes, and a user style by its
			// name.
			if (info.fBuiltIn)
			{
				info.istyBuiltIn = (byte)stream.ReadByte();
				info.iLevel = (byte)stream.ReadByte();
			}
			else
			{
				info.name = stream.ReadXLUnicodeString();
			}
			loadManager.DeferredSTYLERecords.Add(info);
		}

		// Gives the built-in style the format of its XF, or adds the user style.
		public static void LoadHelper(WorkbookLoadManagerExcel2003 loadManager, STYLERecordInfo info, List<XFRecordInfo> xfRecords)
		{
			// A style whose XF index is past the loaded formats is dropped.
			if (info.ixfe >= loadManager.Formats.Count)
				return;

			WorksheetCellFormatData format = loadManager.Formats[info.ixfe];
			WorkbookStyleCollection styles = loadManager.Workbook.Styles;
			WorkbookStyle style;
			if (info.fBuiltIn)
			{
				// A type and level pair that GetBuiltInStyle does not resolve returns null, and
				// the record is ignored.
				style = styles.GetBuiltInStyle((BuiltInStyleType)info.istyBuiltIn, info.iLevel);
				if (style == null)
					return;
				style.StyleFormatInternal.SetFormatting(format);
			}
			else
			{
				// A user style whose name already exists is reused with its current formatting, so
				// a duplicate name adds no second style.
				style = styles[info.name] ?? styles.AddUserDefinedStyle(format, info.name);
			}
			loadManager.LoadedStyles.Add(style);

			// The cell formats whose parent (ixfParent) is the style's XF have the style.
			for (int i = 0; style != styles.NormalStyle && xfRecords != null && i < xfRecords.Count && i < loadManager.Formats.Count; i++)
			{
				// The loop does not run for the Normal style, and it pairs xfRecords[i] with
				// Formats[i], stopping at the end of the shorter list. Only cell XFs whose parent
				// equals this style's XF index get the style.
				if (!xfRecords[i].fStyle && xfRecords[i].ixfParent == info.ixfe)
					loadManager.Formats[i].Style = style;
			}
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorkbookStyle style = saveManager.ContextStack.Get<WorkbookStyle>();
			if (style == null)
				return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			// The index is cut to 12 bits because the top bits of this word carry the built-in
			// flag.
			ushort ixfe = (ushort)(saveManager.GetStyleFormatIndex(style) & 0x0FFF);
			WorkbookBuiltInStyle builtIn = style as WorkbookBuiltInStyle;
			if (builtIn != null)
			{
				// Bit 15 marks the style as built-in, as Load tests it.
				stream.Write((ushort)(ixfe | 0x8000));
				stream.Write((byte)builtIn.Type);
				stream.Write(builtIn.OutlineLevel);
			}
			else
			{
				stream.Write(ixfe);
				// The name is written with a 16-bit length, which is the layout Load reads back
				// with ReadXLUnicodeString.
				stream.Write(style.Name, LengthType.SixteenBit);
			}
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.STYLE; } }
	}

	internal class STYLERecordInfo
	{
		public ushort ixfe;
		public bool fBuiltIn;
		public byte istyBuiltIn;
		public byte iLevel;
		public string name;
	}

	#endregion // STYLERecord
}
