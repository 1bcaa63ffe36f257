/*
 * Converts the substructures that BIFF8 records embed to and from the workbook model. Readers take
 * their workbook and fonts from the load manager, and writers take theirs from the save manager,
 * so each method only works on a stream opened for that direction. Variable-length entries are
 * read by working out their end from the size field and seeking there, which skips bytes that are
 * unknown or left unread. Where a size comes before its data, writers put down a zero placeholder,
 * write the data, then seek back to fill in the real size and return to the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	// Readers and writers of the [MS-XLS] structures used by the BIFF8 records: XFProps, ExtProp,
	// CFColor, DXFN12NoCB, AF12DateInfo, AUTOFILTER data, SortCond12, the table feature and LIST12
	// data, the FILEPASS encryption structures and the shared string table.
	internal partial class Biff8RecordStream
	{
		#region XFProps (MS-XLS 2.5.283, 2.5.282)

		/// <summary>Reads an XFProps structure: reserved (2), cprops (2), then cprops XFProp entries.</summary>
		public XFProp[] ReadXFProps()
		{
			this.ReadUInt16(); // reserved
			int cprops = this.ReadUInt16();
			List<XFProp> props = new List<XFProp>(cprops);

			for (int i = 0; i < cprops; i++)
			{
				XFPropType type = (XFPropType)this.ReadUInt16();
				int cb = this.ReadUInt16();
				// cb also counts the 4 bytes of the type and cb fields, so the entry ends cb - 4
				// bytes after them; e.g. a PatternFill with cb 5 ends one byte later.
				long end = this.Position + cb - 4;
				// Stays null for any type the switch does not handle; such entries are skipped and
				// not returned.
				XFProp prop = null;

				switch (type)
				{
					case XFPropType.PatternFill:
						// A single byte holds the fill pattern style.
						prop = new XFPropFillPattern((FillPatternStyle)this.ReadByte());
						break;

					case XFPropType.ForegroundColor:
					case XFPropType.BackgroundColor:
					case XFPropType.FontColor:
						// All three color types share the 8-byte color layout and keep their own
						// type.
						prop = new XFPropColorLoaded(type, this.ReadXFPropColor());
						break;

					case XFPropType.GradientFill:
						{
							// The gradient values are stored unapplied; ApplyXFProps combines them
							// with the gradient stops.
							XFExtGradientInfo info = new XFExtGradientInfo();
							info.type = this.ReadInt32();
							info.numDegree = this.ReadDouble();
							info.numFillToLeft = this.ReadDouble();
							info.numFillToRight = this.ReadDouble();
							info.numFillToTop = this.ReadDouble();
							info.numFillToBottom = this.ReadDouble();
							prop = new XFPropGradient(info);
							break;
						}

					case XFPropType.GradientStop:
						{
							this.ReadUInt16(); // unused
							// In the file the stop position comes before the color, the reverse of
							// the constructor's argument order.
							double numPosition = this.ReadDouble();
							prop = new XFPropGradientStopLoaded(this.ReadXFPropColor(), numPosition);
							break;
						}

					case XFPropType.TopBorder:
					case XFPropType.BottomBorder:
					case XFPropType.LeftBorder:
					case XFPropType.RightBorder:
					case XFPropType.DiagonalBorder:
					case XFPropType.VerticalBorder:
					case XFPropType.HorizontalBorder:
						{
							XFPropColorInfo color = this.ReadXFPropColor();
							// The color comes first, then a 2-byte line style that is cast
							// directly to the model's border style.
							CellBorderLineStyle style = (CellBorderLineStyle)this.ReadUInt16();
							prop = new XFPropBorderLoaded(type, color, style);
							break;
						}

					case XFPropType.DiagonalUpBorder:
					case XFPropType.DiagonalDownBorder:
					case XFPropType.WrappedText:
					case XFPropType.ShrinkToFit:
					case XFPropType.FontItalic:
					case XFPropType.FontStrikethrough:
					case XFPropType.Locked:
					case XFPropType.Hidden:
						// One byte holds the value, which XFPropBool interprets.
						prop = new XFPropBool(type, (byte)this.ReadByte());
						break;

					case XFPropType.FontBold:
						// The raw 2-byte weight goes to XFPropFontBold, which the writer also
						// uses, so both directions share one mapping.
						prop = new XFPropFontBold(this.ReadUInt16());
						break;
				}

				// Properties without a model counterpart are skipped.
				this.Position = end;

				// Unhandled types add no entry, so the array can be shorter than cprops.
				if (prop != null)
					props.Add(prop);
			}

			return props.ToArray();
		}

		/// <summary>The gradient values of an XFPropGradient; <see cref="ApplyXFProps"/> builds the fill with the stops.</summary>
		private class XFPropGradient : XFProp
		{
			public readonly XFExtGradientInfo Info;

			public XFPropGradient(XFExtGradientInfo info)
			{
				this.Info = info;
			}

			/// <summary>
			/// Does nothing when applied alone, because the gradient needs its stops; ApplyXFProps
			/// builds the fill instead.
			/// </summary>
			public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format) { }

			public override XFPropType Type { get { return XFPropType.GradientFill; } }
		}

		/// <summary>Reads the 8 byte color of an XFProp: flags, icv, nTintShade, dwRgba.</summary>
		private XFPropColorInfo ReadXFPropColor()
		{
			// Fields in file order: 1-byte flags, 1-byte icv, signed 2-byte tint, 4-byte RGBA, 8
			// bytes in all.
			XFPropColorInfo info = new XFPropColorInfo();
			info.flags = (byte)this.ReadByte();
			info.icv = (byte)this.ReadByte();
			info.nTintShade = this.ReadInt16();
			info.dwRgba = this.ReadUInt32();
			return info;
		}

		/// <summary>
		/// Applies loaded XFProp entries to a format. The pattern and its foreground and background
		/// colors together make one pattern fill; the other properties apply themselves.
		/// </summary>
		public static void ApplyXFProps(Workbook workbook, WorksheetCellFormatData format, bool fUIFill, XFProp[] props)
		{
			// A null list leaves the format unchanged.
			if (props == null)
				return;

			FillPatternStyle? patternStyle = null;
			WorkbookColorInfo foreground = null;
			WorkbookColorInfo background = null;
			List<XFPropGradientStopBase> stops = null;
			XFPropGradient gradient = null;

			foreach (XFProp prop in props)
			{
				// The fill parts are collected across the whole loop because they can come in any
				// order; every other property applies itself straight away.
				switch (prop.Type)
				{
					case XFPropType.PatternFill:
						patternStyle = ((XFPropFillPattern)prop).FillPattern;
						break;

					case XFPropType.ForegroundColor:
						// A later entry of the same type replaces an earlier one.
						foreground = ((XFPropColorBase)prop).GetColor(workbook);
						break;

					case XFPropType.BackgroundColor:
						background = ((XFPropColorBase)prop).GetColor(workbook);
						break;

					case XFPropType.GradientFill:
						gradient = (XFPropGradient)prop;
						break;

					case XFPropType.GradientStop:
						if (stops == null)
							stops = new List<XFPropGradientStopBase>();
						stops.Add((XFPropGradientStopBase)prop);
						break;

					default:
						prop.ApplyTo(workbook, format);
						break;
				}
			}

			// Stops take priority: any gradient stop produces a gradient fill, and the pattern and
			// its colors are then ignored.
			if (stops != null && stops.Count > 0)
			{
				CellFillGradientStop[] gradientStops = new CellFillGradientStop[stops.Count];
				// Each stop position is clamped to 0..1, e.g. 1.2 becomes 1 and -0.1 becomes 0.
				for (int i = 0; i < stops.Count; i++)
					gradientStops[i] = new CellFillGradientStop(stops[i].GetColor(workbook), Math.Max(0, Math.Min(1, stops[i].NumPosition)));

				// A non-zero gradient type gives a rectangular fill from the four fill-to values.
				// Type 0 gives a linear fill at numDegree, and stops with no gradient entry give a
				// linear fill at 0 degrees.
				if (gradient != null && gradient.Info.type != 0)
					format.Fill = new CellFillRectangularGradient(gradient.Info.numFillToLeft, gradient.Info.numFillToTop, gradient.Info.numFillToRight, gradient.Info.numFillToBottom, gradientStops);
				else
					format.Fill = new CellFillLinearGradient(gradient == null ? 0 : gradient.Info.numDegree, gradientStops);
				// Returning here keeps the pattern code below from overwriting the gradient.
				return;
			}

			if (patternStyle.HasValue || foreground != null || background != null)
			{
				// A differential fill given only by its colors is solid.
				FillPatternStyle style = patternStyle ?? FillPatternStyle.Solid;
				// A color with no entry is passed as null, e.g. a foreground alone gives a solid
				// fill with only that foreground.
				format.Fill = new CellFillPattern(background, foreground, style, format, true);
			}
		}

		/// <summary>Writes the format's set values as an XFProps structure.</summary>
		public void WriteXFProps(WorksheetCellFormatData format)
		{
			// Uses the save manager, so this method only works on a stream that is saving.
			Workbook workbook = this._saveManager.Workbook;

			// Each entry is written to its own buffer first so its size (cb) is known.
			List<KeyValuePair<XFPropType, byte[]>> props = new List<KeyValuePair<XFPropType, byte[]>>();

			// Only pattern fills are written here; any other fill produces no fill entries.
			CellFillPattern pattern = format.Fill as CellFillPattern;
			if (pattern != null)
			{
				// The pattern goes out together with both file-format colors, each resolved
				// against the format.
				props.Add(new KeyValuePair<XFPropType, byte[]>(XFPropType.PatternFill, new byte[] { (byte)pattern.PatternStyle }));
				props.Add(new KeyValuePair<XFPropType, byte[]>(XFPropType.ForegroundColor,
					this.GetXFPropColorBytes(workbook, pattern.GetFileFormatForegroundColorInfo(format), ColorableItem.CellFill)));
				props.Add(new KeyValuePair<XFPropType, byte[]>(XFPropType.BackgroundColor,
					this.GetXFPropColorBytes(workbook, pattern.GetFileFormatBackgroundColorInfo(format), ColorableItem.CellFill)));
			}

			IWorkbookFont font = format.Font;
			// The font color is written only when it is set, and boldness and the boolean
			// properties only when they are not Default.
			if (font.ColorInfo != null)
				props.Add(new KeyValuePair<XFPropType, byte[]>(XFPropType.FontColor, this.GetXFPropColorBytes(workbook, font.ColorInfo, ColorableItem.CellFont)));
			if (font.Bold != ExcelDefaultableBoolean.Default)
				props.Add(new KeyValuePair<XFPropType, byte[]>(XFPropType.FontBold, BitConverter.GetBytes(new XFPropFontBold(font.Bold).FontWeight)));
			AddBoolProp(props, XFPropType.FontItalic, font.Italic);
			AddBoolProp(props, XFPropType.FontStrikethrough, font.Strikeout);

			// Four border sides are written, in the order top, bottom, left, right.
			this.AddBorderProp(props, workbook, XFPropType.TopBorder, format.TopBorderStyle, format.TopBorderColorInfo);
			this.AddBorderProp(props, workbook, XFPropType.BottomBorder, format.BottomBorderStyle, format.BottomBorderColorInfo);
			this.AddBorderProp(props, workbook, XFPropType.LeftBorder, format.LeftBorderStyle, format.LeftBorderColorInfo);
			this.AddBorderProp(props, workbook, XFPropType.RightBorder, format.RightBorderStyle, format.RightBorderColorInfo);

			AddBoolProp(props, XFPropType.WrappedText, format.WrapText);
			AddBoolProp(props, XFPropType.ShrinkToFit, format.ShrinkToFit);
			AddBoolProp(props, XFPropType.Locked, format.Locked);
			AddBoolProp(props, XFPropType.Hidden, format.Hidden);

			this.Write((ushort)0); // reserved
			// cprops is the number of entries collected, so any property skipped above is not
			// counted.
			this.Write((ushort)props.Count);
			foreach (KeyValuePair<XFPropType, byte[]> prop in props)
			{
				this.Write((ushort)prop.Key);
				// cb adds the 4 header bytes to the data length, e.g. 5 for a one-byte pattern,
				// matching what ReadXFProps subtracts.
				this.Write((ushort)(prop.Value.Length + 4));
				this.Write(prop.Value);
			}
		}

		private static void AddBoolProp(List<KeyValuePair<XFPropType, byte[]>> props, XFPropType type, ExcelDefaultableBoolean value)
		{
			// Default means the value is unset, so nothing is written for it.
			if (value != ExcelDefaultableBoolean.Default)
				props.Add(new KeyValuePair<XFPropType, byte[]>(type, new byte[] { new XFPropBool(type, value).ValueByte }));
		}

		private void AddBorderProp(List<KeyValuePair<XFPropType, byte[]>> props, Workbook workbook, XFPropType type, CellBorderLineStyle style, WorkbookColorInfo color)
		{
			// A side with neither a style nor a color is left out.
			if (style == CellBorderLineStyle.Default && color == null)
				return;

			// A null color with a set style is written as the 8-byte empty color that
			// GetXFPropColorBytes builds.
			byte[] colorBytes = this.GetXFPropColorBytes(workbook, color, ColorableItem.CellBorder);
			byte[] data = new byte[colorBytes.Length + 2];
			Buffer.BlockCopy(colorBytes, 0, data, 0, colorBytes.Length);
			// A Default style is written as 0.
			ushort dgBorder = style == CellBorderLineStyle.Default ? (ushort)0 : (ushort)style;
			// The 2-byte style is stored low byte first after the 8 color bytes, giving 10 data
			// bytes.
			data[colorBytes.Length] = (byte)(dgBorder & 0xFF);
			data[colorBytes.Length + 1] = (byte)(dgBorder >> 8);
			props.Add(new KeyValuePair<XFPropType, byte[]>(type, data));
		}

		private byte[] GetXFPropColorBytes(Workbook workbook, WorkbookColorInfo colorInfo, ColorableItem item)
		{
			// All stay zero when the color is null or automatic; only the tint can still be set in
			// that case.
			byte flags = 0;
			byte icv = 0;
			uint rgba = 0;

			if (colorInfo != null && colorInfo.IsAutomatic == false)
			{
				if (colorInfo.ThemeColorType.HasValue)
				{
					// Theme colors put the theme index in icv and leave the RGBA at zero.
					flags = 3 << 1;
					icv = (byte)colorInfo.ThemeColorType.Value;
				}
				else
				{
					// Other colors are resolved to a concrete RGB value and packed with full
					// alpha.
					flags = (2 << 1) | 1; // fValidRGBA
					System.Drawing.Color color = colorInfo.GetResolvedColor(workbook);
					// Red is the lowest byte and alpha the highest, e.g. RGB 0x11, 0x22, 0x33
					// packs as 0xFF332211.
					rgba = (uint)(color.R | (color.G << 8) | (color.B << 16) | (0xFFu << 24));
				}
			}

			short tintShade = 0;
			if (colorInfo != null && colorInfo.Tint.HasValue)
				tintShade = (short)Math.Round(colorInfo.Tint.Value * short.MaxValue);

			byte[] data = new byte[8];
			data[0] = flags;
			data[1] = icv;
			// The tint goes in bytes 2-3 and the RGBA in bytes 4-7, the order ReadXFPropColor
			// expects.
			BitConverter.GetBytes(tintShade).CopyTo(data, 2);
			BitConverter.GetBytes(rgba).CopyTo(data, 4);
			return data;
		}

		#endregion XFProps

		#region ExtProp (MS-XLS 2.5.108), FullColorExt (2.5.155), XFExtGradient (2.5.284)

		/// <summary>Reads an ExtProp: extType (2), cb (2), then cb - 4 bytes of data.</summary>
		public ExtProp ReadExtProp()
		{
			ExtPropType extType = (ExtPropType)this.ReadUInt16();
			int cb = this.ReadUInt16();
			// As in XFProps, cb includes the 4-byte header, so the data ends cb - 4 bytes after
			// it.
			long end = this.Position + cb - 4;
			ExtProp prop;

			switch (extType)
			{
				case ExtPropType.ForegroundColor:
				case ExtPropType.BackgroundColor:
				case ExtPropType.TopBorderColor:
				case ExtPropType.BottomBorderColor:
				case ExtPropType.LeftBorderColor:
				case ExtPropType.RightBorderColor:
				case ExtPropType.DiagonalBorderColor:
				case ExtPropType.CellTextColor:
					// All of these color kinds share the FullColorExt layout.
					prop = new ExtPropColorLoaded(this.ReadFullColorExt(), extType);
					break;

				case ExtPropType.GradientFill:
					prop = new ExtPropGradientFillLoaded(this.ReadXFExtGradient());
					break;

				default:
					// Unrecognized types keep their remaining bytes, so ExtPropUnknown.Save can
					// write them back unchanged.
					prop = new ExtPropUnknown(extType, this.ReadBytes((int)(end - this.Position)));
					break;
			}

			// Seeking to the end skips any bytes a known reader left unread.
			this.Position = end;
			return prop;
		}

		/// <summary>Writes an ExtProp with its size.</summary>
		public void WriteExtProp(ExtProp prop)
		{
			// The size is not known until the property saves itself, so a placeholder is written
			// now and filled in afterwards.
			long start = this.Position;
			this.Write((ushort)prop.ExtType);
			this.Write((ushort)0); // cb, set below
			prop.Save(this);
			long end = this.Position;

			this.Position = start + 2;
			// Here cb is the whole entry including its 4-byte header, e.g. 20 for 16 bytes of
			// data.
			this.Write((ushort)(end - start));
			// Returning to the end leaves the stream after the entry, ready for the next write.
			this.Position = end;
		}

		/// <summary>Reads a FullColorExt: xclrType (2), nTintShade (2), xclrValue (4), unused (8).</summary>
		private FullColorExtInfo ReadFullColorExt()
		{
			FullColorExtInfo info = new FullColorExtInfo();
			// A FullColorExt is 16 bytes: type, tint, value, then 8 unused bytes.
			info.colorType = (XColorType)this.ReadUInt16();
			info.nTintShade = this.ReadInt16();
			info.xClrValue = this.ReadUInt32();
			this.ReadUInt64(); // unused
			return info;
		}

		/// <summary>Reads an XFExtGradient: XFExtGradientInfo values then cGradStops GradStop entries.</summary>
		private XFExtGradientInfo ReadXFExtGradient()
		{
			XFExtGradientInfo info = new XFExtGradientInfo();
			info.type = this.ReadInt32();
			info.numDegree = this.ReadDouble();
			info.numFillToLeft = this.ReadDouble();
			info.numFillToRight = this.ReadDouble();
			info.numFillToTop = this.ReadDouble();
			info.numFillToBottom = this.ReadDouble();

			// Each GradStop that follows is 22 bytes: a 2-byte type, a 4-byte value, then position
			// and tint as doubles.
			int cGradStops = (int)this.ReadUInt32();
			info.rgGradStops = new GradStopInfo[cGradStops];
			for (int i = 0; i < cGradStops; i++)
			{
				GradStopInfo stop = new GradStopInfo();
				stop.xclrType = (XColorType)this.ReadUInt16();
				stop.xClrValue = this.ReadUInt32();
				stop.numPosition = this.ReadDouble();
				stop.numTint = this.ReadDouble();
				info.rgGradStops[i] = stop;
			}

			return info;
		}

		/// <summary>An extended property without a model counterpart; its data is kept as read.</summary>
		private class ExtPropUnknown : ExtProp
		{
			private readonly ExtPropType _extType;
			private readonly byte[] _data;

			public ExtPropUnknown(ExtPropType extType, byte[] data)
			{
				_extType = extType;
				_data = data;
			}

			public override void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData) { }

			public override ExtPropType ExtType { get { return _extType; } }

			/// <summary>
			/// Writes back only the kept data; WriteExtProp adds the type and size around it.
			/// </summary>
			public override void Save(IBiffRecordStream stream)
			{
				((BiffRecordStream)stream).Write(_data);
			}
		}

		#endregion ExtProp

		#region CFColor (MS-XLS 2.5.23)

		/// <summary>Reads a CFColor: xclrType (4), icv / rgb / theme (4), numTint (8).</summary>
		public WorkbookColorInfo ReadCFColor()
		{
			// A CFColor is 16 bytes: 4-byte type, 4-byte value, 8-byte tint.
			XColorType type = (XColorType)this.ReadUInt32();
			uint value = this.ReadUInt32();
			double tint = this.ReadDouble();

			FullColorExtInfo info = new FullColorExtInfo();
			info.colorType = type;
			info.xClrValue = value;
			// The double tint is clamped to -1..1 and scaled to a short so the FullColorExt
			// resolver can be reused, e.g. -2 becomes -32767.
			info.nTintShade = (short)Math.Round(Math.Max(-1, Math.Min(1, tint)) * short.MaxValue);
			return Utilities.ResolveFullColorExt(this._loadManager.Workbook, info);
		}

		/// <summary>Writes a CFColor.</summary>
		public void WriteCFColor(WorkbookColorInfo colorInfo, ColorableItem item)
		{
			Workbook workbook = this._saveManager.Workbook;

			// Null and automatic colors are both written as Auto with a value of 0.
			if (colorInfo == null || colorInfo.IsAutomatic)
			{
				this.Write((uint)XColorType.Auto);
				this.Write((uint)0);
			}
			else if (colorInfo.ThemeColorType.HasValue)
			{
				this.Write((uint)XColorType.Themed);
				this.Write((uint)colorInfo.ThemeColorType.Value);
			}
			else
			{
				this.Write((uint)XColorType.RGB);
				System.Drawing.Color color = colorInfo.GetResolvedColor(workbook);
				// Packed like the XFProp color: red lowest and alpha 0xFF highest.
				this.Write((uint)(color.R | (color.G << 8) | (color.B << 16) | (0xFF << 24)));
			}

			// The tint is written in every branch, as 0 when absent, so the structure is always 16
			// bytes.
			this.Write(colorInfo != null && colorInfo.Tint.HasValue ? colorInfo.Tint.Value : 0d);
		}

		#endregion CFColor

		#region DXFN12NoCB (MS-XLS 2.5.74), DXFN (2.5.73)

		/// <summary>
		/// Byte size of the DXFN font block; the reader picks out a few fields, then seeks past the
		/// whole block.
		/// </summary>
		private const int DXFFntDSize = 118;

		/// <summary>
		/// Reads a DXFN12NoCB (a DXFN followed by an XFExtNoFRT) as a differential format. The fill
		/// pattern, the font color and the extended colors are kept.
		/// </summary>
		public WorksheetCellFormatData ReadDXFN12NoCB()
		{
			// The DXFN comes first, followed by the optional XFExtNoFRT.
			WorksheetCellFormatData format = this.ReadDXFN();

			// XFExtNoFRT
			if (this.Position + 8 <= this.Length)
			{
				// The extension is read only when at least 8 bytes remain, the size of its three
				// reserved words and its count.
				this.ReadUInt16(); // reserved1
				this.ReadUInt16(); // reserved2
				this.ReadUInt16(); // reserved3
				// Each of the cexts ExtProp entries is applied to the format as soon as it is
				// read, after the DXFN values are already set.
				int cexts = this.ReadUInt16();
				for (int i = 0; i < cexts; i++)
					this.ReadExtProp().ApplyTo(this._loadManager, format);
			}

			return format;
		}

		/// <summary>Reads a DXFN as a differential format: its boldness, italic, font color and pattern fill.</summary>
		public WorksheetCellFormatData ReadDXFN()
		{
			Workbook workbook = this._loadManager.Workbook;
			// The result is a new differential format; any value the structure does not carry
			// stays unset.
			WorksheetCellFormatData format = workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);

			// flags holds the Ninch bits and the ibitAtr bits that say which blocks follow; the
			// only part of flags2 used is fIfmtUser.
			uint flags = this.ReadUInt32();
			ushort flags2 = this.ReadUInt16();
			// A set Ninch bit means that value is unchanged; here these bits only pick Solid or
			// automatic colors in the pattern block.
			bool icvFNinch = Utilities.TestBit(flags, 17);
			bool icvBNinch = Utilities.TestBit(flags, 18);
			bool flsNinch = Utilities.TestBit(flags, 16);
			bool fIfmtUser = Utilities.TestBit(flags2, 0);

			// The blocks come in a fixed order: number format, font, alignment, border, pattern,
			// protection. Each is present only when its bit is set, and every present block must
			// be consumed to reach the next.
			if (Utilities.TestBit(flags, 25)) // ibitAtrNum
			{
				// A user format carries a size and a string, while a built-in one has only 2
				// bytes; either way the value is discarded.
				if (fIfmtUser)
				{
					this.ReadUInt16(); // cb
					this.ReadXLUnicodeString();
				}
				else
				{
					this.ReadUInt16(); // unused + ifmt
				}
			}

			if (Utilities.TestBit(flags, 26)) // ibitAtrFnt
			{
				// Font fields are reached by seeking from the block start rather than being read
				// in sequence.
				long fontStart = this.Position;
				// Skips the 64-byte name area and 16 more bytes to reach icvFore at offset 80.
				this.Position = fontStart + 64 + 16; // stFontName, stxp
				uint icvFore = this.ReadUInt32();
				// All ones means the color is not set.
				if (icvFore != 0xFFFFFFFF)
					format.Font.ColorInfo = new WorkbookColorInfo(workbook, (int)icvFore);
				// Back to offset 68 for ts (4 bytes) and bls (2 bytes).
				this.Position = fontStart + 68;
				uint ts = this.ReadUInt32();
				ushort bls = this.ReadUInt16();
				this.Position = fontStart + 88;
				// E.g. a tsNinch value of 0 with a ts of 2 makes the font italic; a tsNinch with
				// bit 1 set leaves italic unset.
				if (Utilities.TestBit(this.ReadUInt32(), 1) == false) // tsNinch.ftsItalic
					format.Font.Italic = Utilities.TestBit(ts, 1) ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
				this.Position = fontStart + 100;
				// Boldness is read only when fBlsNinch is 0; a weight of 700 or more counts as
				// bold, so 400 gives False.
				if (this.ReadUInt32() == 0) // fBlsNinch
					format.Font.Bold = bls >= 700 ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
				// Ends at the 118-byte block boundary whatever was read.
				this.Position = fontStart + DXFFntDSize;
			}

			// The alignment and border blocks are 8 bytes each and are skipped.
			if (Utilities.TestBit(flags, 27)) // ibitAtrAlc
				this.ReadBytes(8);

			if (Utilities.TestBit(flags, 28)) // ibitAtrBdr
				this.ReadBytes(8);

			if (Utilities.TestBit(flags, 29)) // ibitAtrPat
			{
				// The style sits in bits 10-15 of the first word, and the two 7-bit color indexes
				// in bits 0-6 and 7-13 of the second.
				ushort pat1 = this.ReadUInt16();
				ushort pat2 = this.ReadUInt16();
				// With flsNinch set the style is taken as Solid, and with a color's Ninch bit set
				// that color is automatic.
				FillPatternStyle style = flsNinch ? FillPatternStyle.Solid : (FillPatternStyle)Utilities.GetBits(pat1, 10, 15);
				WorkbookColorInfo fore = icvFNinch ? WorkbookColorInfo.Automatic : new WorkbookColorInfo(workbook, Utilities.GetBits(pat2, 0, 6));
				WorkbookColorInfo back = icvBNinch ? WorkbookColorInfo.Automatic : new WorkbookColorInfo(workbook, Utilities.GetBits(pat2, 7, 13));
				format.Fill = new CellFillPattern(back, fore, style, format, true);
			}

			// The 2-byte protection block is read and discarded.
			if (Utilities.TestBit(flags, 30)) // ibitAtrProt
				this.ReadUInt16();

			return format;
		}

		/// <summary>Writes a format as a DXFN12NoCB holding its font color and pattern fill.</summary>
		public void WriteDXFN12NoCB(WorksheetCellFormatData format)
		{
			// Writes the DXFN, then an XFExtNoFRT carrying the same colors again as full colors.
			this.WriteDXFN(format);
			// A null format writes a DXFN with nothing set and an extension with no entries.
			CellFillPattern pattern = format == null ? null : format.Fill as CellFillPattern;
			WorkbookColorInfo fontColor = format == null ? null : format.Font.ColorInfo;

			// XFExtNoFRT with the full colors.
			List<ExtProp> props = new List<ExtProp>();
			if (fontColor != null)
				props.Add(new ExtPropColor(fontColor, ExtPropType.CellTextColor));
			if (pattern != null)
			{
				props.Add(new ExtPropColor(pattern.GetFileFormatForegroundColorInfo(format), ExtPropType.ForegroundColor));
				props.Add(new ExtPropColor(pattern.GetFileFormatBackgroundColorInfo(format), ExtPropType.BackgroundColor));
			}

			// Three reserved words, the second written as all ones, then the entry count.
			this.Write((ushort)0);
			this.Write(unchecked((ushort)-1));
			this.Write((ushort)0);
			this.Write((ushort)props.Count);
			foreach (ExtProp prop in props)
				this.WriteExtProp(prop);
		}

		/// <summary>Writes a format as a DXFN holding its boldness, italic, font color and pattern fill.</summary>
		public void WriteDXFN(WorksheetCellFormatData format)
		{
			Workbook workbook = this._saveManager.Workbook;
			CellFillPattern pattern = format == null ? null : format.Fill as CellFillPattern;
			WorkbookColorInfo fontColor = format == null ? null : format.Font.ColorInfo;
			ExcelDefaultableBoolean bold = format == null ? ExcelDefaultableBoolean.Default : format.Font.Bold;
			ExcelDefaultableBoolean italic = format == null ? ExcelDefaultableBoolean.Default : format.Font.Italic;

			uint flags = 0;
			// Every alignment, border and protection value is unchanged (Ninch).
			for (int bit = 0; bit <= 15; bit++)
				Utilities.SetBit(ref flags, true, bit);
			// The fill Ninch bits are cleared only when a pattern block is written, which is how
			// the reader uses them.
			Utilities.SetBit(ref flags, pattern == null, 16); // flsNinch
			Utilities.SetBit(ref flags, pattern == null, 17); // icvFNinch
			Utilities.SetBit(ref flags, pattern == null, 18); // icvBNinch
			Utilities.SetBit(ref flags, true, 19); // ifmtNinch
			Utilities.SetBit(ref flags, true, 20); // fIfntNinch
			// The font bit uses the same condition as the font block below, so the flags and the
			// data always agree.
			Utilities.SetBit(ref flags, fontColor != null || bold != ExcelDefaultableBoolean.Default || italic != ExcelDefaultableBoolean.Default, 26); // ibitAtrFnt
			Utilities.SetBit(ref flags, pattern != null, 29); // ibitAtrPat
			this.Write(flags);
			// flags2 is zero, so fIfmtUser is clear and no number format is written.
			this.Write((ushort)0);

			if (fontColor != null || bold != ExcelDefaultableBoolean.Default || italic != ExcelDefaultableBoolean.Default)
			{
				// The block totals 118 bytes (DXFFntDSize), with icvFore at offset 80, tsNinch at
				// 88 and fBlsNinch at 100, the offsets ReadDXFN seeks to.
				this.Write(new byte[64]); // cchFont (0) and stFontName
				this.Write(unchecked((uint)-1)); // twpHeight
				this.Write((uint)(italic == ExcelDefaultableBoolean.True ? 2 : 0)); // ts: ftsItalic
				this.Write((ushort)(bold == ExcelDefaultableBoolean.True ? 700 : 400)); // bls
				this.Write((ushort)0); // sss
				this.Write((byte)0); // uls
				this.Write((byte)0); // bFamily
				this.Write((byte)0); // bCharSet
				this.Write((byte)0); // unused
				// The font color index, or all ones when there is none, which the reader treats as
				// unset.
				this.Write(fontColor == null ? unchecked((uint)-1) : (uint)fontColor.GetIndex(workbook, ColorableItem.CellFont));
				this.Write((uint)0); // reserved
				// The reader applies italic only when bit 1 of this value is clear: 3 has that bit
				// set, 1 has it clear.
				this.Write((uint)(italic == ExcelDefaultableBoolean.Default && bold == ExcelDefaultableBoolean.Default ? 3 : 1)); // tsNinch: ftsItalic when italic and boldness are unchanged
				this.Write((uint)1); // fSssNinch
				this.Write((uint)1); // fUlsNinch
				// 0 lets the reader take boldness from bls, while 1 leaves it unset.
				this.Write((uint)(bold == ExcelDefaultableBoolean.Default ? 1 : 0)); // fBlsNinch
				this.Write((uint)0); // unused2
				this.Write(unchecked((uint)-1)); // ich
				this.Write(unchecked((uint)-1)); // cch
				this.Write((ushort)1); // iFnt
			}

			if (pattern != null)
			{
				ushort pat1 = 0;
				// Style in bits 10-15 and the color indexes in bits 0-6 and 7-13, the layout
				// ReadDXFN unpacks.
				Utilities.AddBits(ref pat1, (int)pattern.PatternStyle, 10, 15);
				ushort pat2 = 0;
				Utilities.AddBits(ref pat2, pattern.GetFileFormatForegroundColorInfo(format).GetIndex(workbook, ColorableItem.CellFill), 0, 6);
				Utilities.AddBits(ref pat2, pattern.GetFileFormatBackgroundColorInfo(format).GetIndex(workbook, ColorableItem.CellFill), 7, 13);
				this.Write(pat1);
				this.Write(pat2);
			}
		}

		#endregion DXFN12NoCB

		#region AF12DateInfo (MS-XLS 2.5.7)

		/// <summary>Reads an AF12DateInfo: yr, mon, dom, hr, min, sec (2 each), unused (2 + 4), dtgrp (4).</summary>
		public FixedDateGroup ReadAF12DateInfo(Worksheet worksheet)
		{
			// Each part is a 2-byte field read in order, and all six go to CreateFixedDateGroup
			// along with the grouping.
			ushort yr = this.ReadUInt16();
			ushort mon = this.ReadUInt16();
			ushort dom = this.ReadUInt16();
			ushort hr = this.ReadUInt16();
			ushort min = this.ReadUInt16();
			ushort sec = this.ReadUInt16();
			this.ReadUInt16(); // unused1
			this.ReadUInt32(); // unused2
			uint dtgrp = this.ReadUInt32();

			ST_DateTimeGrouping grouping;
			switch (dtgrp)
			{
				case 0: grouping = ST_DateTimeGrouping.year; break;
				case 1: grouping = ST_DateTimeGrouping.month; break;
				case 2: grouping = ST_DateTimeGrouping.day; break;
				case 3: grouping = ST_DateTimeGrouping.hour; break;
				case 4: grouping = ST_DateTimeGrouping.minute; break;
				case 5: grouping = ST_DateTimeGrouping.second; break;
				// A dtgrp above 5 yields no date group.
				default: return null;
			}

			return FixedDateGroup.CreateFixedDateGroup(grouping, yr, mon, dom, hr, min, sec);
		}

		/// <summary>Writes a date group as an AF12DateInfo.</summary>
		public void WriteAF12DateInfo(WorksheetRegion filterRegion, FixedDateGroup dateGroup)
		{
			// Every part of the DateTime is written whatever the group type, followed by the 6
			// unused bytes, mirroring the reader's layout.
			DateTime value = dateGroup.Value;
			this.Write((ushort)value.Year);
			this.Write((ushort)value.Month);
			this.Write((ushort)value.Day);
			this.Write((ushort)value.Hour);
			this.Write((ushort)value.Minute);
			this.Write((ushort)value.Second);
			this.Write((ushort)0);
			this.Write((uint)0);
			uint dtgrp;
			switch (dateGroup.Type)
			{
				case FixedDateGroupType.Year: dtgrp = 0; break;
				case FixedDateGroupType.Month: dtgrp = 1; break;
				case FixedDateGroupType.Day: dtgrp = 2; break;
				case FixedDateGroupType.Hour: dtgrp = 3; break;
				case FixedDateGroupType.Minute: dtgrp = 4; break;
				// Any other type, including Second, is written as 5.
				default: dtgrp = 5; break;
			}
			this.Write(dtgrp);
		}

		#endregion AF12DateInfo

		#region AUTOFILTER data (MS-XLS 2.4.8)

		/// <summary>
		/// Reads the AUTOFILTER record body: iEntry, flags, two DOPERs and their strings. The column
		/// of <paramref name="filterable"/> is set from iEntry.
		/// </summary>
		public Filter ReadAutoFilter(Worksheet worksheet, WorksheetColumnFilter filterable)
		{
			// iEntry is the column index relative to the filter range; flags holds the join, top-N
			// and count bits.
			ushort iEntry = this.ReadUInt16();
			ushort flags = this.ReadUInt16();
			filterable.InitializeRelativeIndex(iEntry);

			// wJoin is the 2-bit field in bits 0-1, and only the value 1 means Or.
			bool wJoinOr = Utilities.GetBits(flags, 0, 1) == 1;
			bool fTopN = Utilities.TestBit(flags, 4);
			bool fTop = Utilities.TestBit(flags, 5);
			bool fPercent = Utilities.TestBit(flags, 6);
			// The top/bottom count occupies the 9 bits 7-15, so it ranges from 0 to 511.
			int wTopN = Utilities.GetBits(flags, 7, 15);

			// Both DOPERs are always read, even for a top-N filter, so the position moves past
			// them.
			AFDOper doper1 = this.ReadAFDOper();
			AFDOper doper2 = this.ReadAFDOper();

			// A top-N filter ignores the DOPERs and their strings.
			if (fTopN)
				return new TopOrBottomFilter(filterable, TopOrBottomFilter.GetFilterType(fPercent, fTop), wTopN);

			// A string DOPER reads its text here, so the first condition must be read before the
			// second, the order their strings follow the record.
			CustomFilterCondition condition1 = this.ReadAutoFilterCondition(doper1);
			CustomFilterCondition condition2 = this.ReadAutoFilterCondition(doper2);

			// Without a usable first condition there is no filter; a missing second condition is
			// allowed.
			if (condition1 == null)
				return null;

			return new CustomFilter(filterable, condition1, condition2, wJoinOr ? ConditionalOperator.Or : ConditionalOperator.And);
		}

		private CustomFilterCondition ReadAutoFilterCondition(AFDOper oper)
		{
			if (oper.vt == (byte)AFDOperValueType.String)
			{
				// For a string DOPER, vtValue holds the character count of the text that follows.
				int cch = (int)oper.vtValue;
				// A count of 0 gives an empty string without reading anything.
				oper.vtString = cch > 0 ? this.ReadXLUnicodeStringNoCch(cch) : string.Empty;
			}

			object value = oper.ResolvedValue;
			// A null ResolvedValue drops the condition.
			if (value == null)
				return null;

			return CustomFilterCondition.CreateCustomFilterCondition(oper.grbitSign, value);
		}

		/// <summary>
		/// Writes the AUTOFILTER record body for a column: a top/bottom filter, or up to two
		/// allowed text values joined with Or.
		/// </summary>
		public void WriteAutoFilter(TableColumnFilterData data)
		{
			// The flags and both DOPERs start empty, and only the branch for the filter's type
			// fills them.
			ushort flags = 0;
			AFDOper doper1 = new AFDOper();
			AFDOper doper2 = new AFDOper();

			TopOrBottomFilter topOrBottom = data.Filter as TopOrBottomFilter;
			if (topOrBottom != null)
			{
				// The top and percent bits come from the four filter types, e.g. BottomPercentage
				// sets percent but not top.
				bool top = topOrBottom.Type == TopOrBottomFilterType.TopValues || topOrBottom.Type == TopOrBottomFilterType.TopPercentage;
				bool percent = topOrBottom.Type == TopOrBottomFilterType.TopPercentage || topOrBottom.Type == TopOrBottomFilterType.BottomPercentage;
				Utilities.SetBit(ref flags, true, 4);
				Utilities.SetBit(ref flags, top, 5);
				Utilities.SetBit(ref flags, percent, 6);
				// The count is capped at 500 before it goes into the 9-bit field.
				Utilities.AddBits(ref flags, Math.Min(500, topOrBottom.Value), 7, 15);
			}
			else if (data.Filter is CustomFilter)
			{
				CustomFilter customFilter = (CustomFilter)data.Filter;
				Utilities.AddBits(ref flags, customFilter.ConditionalOperator == ConditionalOperator.Or ? 1 : 0, 0, 1); // wJoin
				doper1 = this.GetAutoFilterDOper(customFilter.Condition1);
				doper2 = this.GetAutoFilterDOper(customFilter.Condition2);
			}
			else if (data.Filter is FixedValuesFilter && data.AllowedTextValues == null)
			{
				// Up to two values (blanks as an empty text) compared for equality, joined with Or.
				FixedValuesFilter fixedValues = (FixedValuesFilter)data.Filter;
				// Values after the second in this list are not written.
				List<string> values = new List<string>(fixedValues.DisplayValues);
				if (fixedValues.IncludeBlanks)
					values.Add(string.Empty);

				Utilities.AddBits(ref flags, 1, 0, 1); // wJoin: Or
				// An empty value list leaves both DOPERs empty.
				if (values.Count > 0)
					doper1 = new AFDOper(values[0]);
				if (values.Count > 1)
					doper2 = new AFDOper(values[1]);
				// The fSimple bits mark which DOPERs hold strings.
				Utilities.SetBit(ref flags, doper1.vt == (byte)AFDOperValueType.String, 2); // fSimple1
				Utilities.SetBit(ref flags, doper2.vt == (byte)AFDOperValueType.String, 3); // fSimple2
			}

			// The column index comes from data.Index.
			this.Write((ushort)data.Index.Index);
			this.Write(flags);
			this.WriteAFDOper(doper1);
			this.WriteAFDOper(doper2);
			// The strings follow both DOPERs, first then second; empty strings and non-string
			// DOPERs add no bytes, and text is cut to 255 characters.
			if (doper1.vt == (byte)AFDOperValueType.String && string.IsNullOrEmpty(doper1.vtString) == false)
				this.WriteXLUnicodeStringNoCch(doper1.vtString.Length > 255 ? doper1.vtString.Substring(0, 255) : doper1.vtString);
			if (doper2.vt == (byte)AFDOperValueType.String && string.IsNullOrEmpty(doper2.vtString) == false)
				this.WriteXLUnicodeStringNoCch(doper2.vtString.Length > 255 ? doper2.vtString.Substring(0, 255) : doper2.vtString);
		}

		private AFDOper GetAutoFilterDOper(CustomFilterCondition condition)
		{
			// A missing condition becomes an empty DOPER.
			if (condition == null)
				return new AFDOper();

			ST_FilterOperator filterOperator;
			object value;
			condition.GetSaveValues(this._saveManager, out filterOperator, out value);

			double number;
			// A numeric DOPER is written only when the save value is text that parses as an
			// invariant-culture number and the condition's own value is not a string. Otherwise
			// the text, empty when the save value is not a string, is written with the operator.
			string text = value as string ?? string.Empty;
			if (condition.Value is string == false &&
				double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
				return new AFDOper(number, filterOperator);

			AFDOper oper = new AFDOper(text);
			oper.grbitSign = filterOperator;
			return oper;
		}

		#endregion AUTOFILTER data

		#region FILEPASS encryption structures ([MS-OFFCRYPTO] 2.3.1, 2.3.2, 2.3.3)

		/// <summary>Reads an EncryptionVersionInfo (major, minor).</summary>
		public CryptoVersion ReadVersion()
		{
			// Major then minor, 2 bytes each.
			ushort major = this.ReadUInt16();
			ushort minor = this.ReadUInt16();
			return new CryptoVersion(major, minor);
		}

		/// <summary>Writes an EncryptionVersionInfo.</summary>
		public void Write(CryptoVersion version)
		{
			this.Write(version.VMajor);
			this.Write(version.VMinor);
		}

		/// <summary>Reads an EncryptionHeader.</summary>
		public EncryptionHeader ReadEncryptionHeader()
		{
			// The reader is left open (last argument true), so disposing it does not close this
			// stream.
			using (BinaryReader reader = new BinaryReader(this, Encoding.Unicode, true))
				return EncryptionHeader.Read(reader);
		}

		/// <summary>Reads an EncryptionVerifier whose hash has <paramref name="encryptedVerifierHashSize"/> bytes.</summary>
		public EncryptionVerifier ReadEncryptionVerifier(int encryptedVerifierHashSize)
		{
			// As above, the stream stays open after the reader is disposed.
			using (BinaryReader reader = new BinaryReader(this, Encoding.Unicode, true))
				return EncryptionVerifier.Read(reader, encryptedVerifierHashSize);
		}

		#endregion FILEPASS encryption structures

		#region SortCond12 (MS-XLS 2.5.250)

		/// <summary>
		/// Reads a SortCond12: flags (fSortDes, sortOn), rfx, condDataValue, cchSt and the custom
		/// list, and adds the condition for the column of the rfx to <paramref name="sortSettings"/>.
		/// </summary>
		public void ReadSortCond12<T>(Worksheet worksheet, SortSettings<T> sortSettings, WorksheetRegionAddress address, Func<int, T> getSortable) where T : class, ISortable
		{
			// Bit 0 gives the direction, and bits 1-4 give sortOn: 0 by value, 1 by fill, 2 by
			// font color, following the cases below.
			ushort flags = this.ReadUInt16();
			SortDirection direction = Utilities.TestBit(flags, 0) ? SortDirection.Descending : SortDirection.Ascending;
			int sortOn = Utilities.GetBits(flags, 1, 4);
			WorksheetRegion rfx = this.ReadRFX(worksheet);

			WorksheetCellFormatData dxf = null;
			switch (sortOn)
			{
				case 1:
				case 2:
					{
						// Fill and font-color sorts carry a size-prefixed DXFN12NoCB; seeking to
						// its end skips any bytes the format reader left.
						uint cbdxf = this.ReadUInt32();
						long end = this.Position + cbdxf;
						if (cbdxf > 0)
							dxf = this.ReadDXFN12NoCB();
						this.Position = end;
						break;
					}

				default:
					// Other kinds carry fixed data that is skipped: 8 bytes for kind 3 and 4 for
					// the rest.
					this.ReadBytes(sortOn == 3 ? 8 : 4);
					break;
			}

			int cchSt = this.ReadInt32();
			// The custom list is one comma-separated string, split into its items below, e.g.
			// "Lo,Mid,Hi" gives three.
			string customList = cchSt > 0 ? this.ReadXLUnicodeStringNoCch(cchSt) : null;

			SortCondition condition;
			switch (sortOn)
			{
				case 0:
					condition = customList != null
						? (SortCondition)new CustomListSortCondition(direction, customList.Split(','))
						: new OrderedSortCondition(direction);
					break;

				case 1:
					// A fill sort with no fill is dropped, and so below is a font-color sort with
					// no color.
					if (dxf == null || dxf.Fill == null)
						return;
					condition = new FillSortCondition(dxf.Fill, direction);
					break;

				case 2:
					if (dxf == null || dxf.Font.ColorInfo == null)
						return;
					condition = new FontColorSortCondition(dxf.Font.ColorInfo, direction);
					break;

				default:
					// Sorting by cell icon has no condition in the model.
					return;
			}

			// The sortable is found from the rfx column relative to the sort range, e.g. column 5
			// in a range starting at column 3 gives index 2; columns left of the range are
			// skipped.
			int index = rfx.FirstColumn - address.FirstColumnIndex;
			T sortable = index < 0 ? null : getSortable(index);
			// getSortable may return null, which also drops the condition.
			if (sortable != null)
				sortSettings.SortConditions.Add(sortable, condition, false);
		}

		/// <summary>Writes a sort condition as a SortCond12.</summary>
		public void WriteSortCond12<T>(T sortable, SortCondition condition, WorksheetRegion sortRegion, bool savingFilterSettings, WorksheetSerializationCache serCache) where T : class, ISortable
		{
			FillSortCondition fillCondition = condition as FillSortCondition;
			FontColorSortCondition fontCondition = condition as FontColorSortCondition;
			CustomListSortCondition listCondition = condition as CustomListSortCondition;
			// Fill and font-color conditions map to kinds 1 and 2; every other condition, custom
			// lists included, is written as kind 0.
			int sortOn = fillCondition != null ? 1 : fontCondition != null ? 2 : 0;

			ushort flags = 0;
			Utilities.SetBit(ref flags, condition.SortDirection == SortDirection.Descending, 0);
			Utilities.AddBits(ref flags, sortOn, 1, 4);
			this.Write(flags);
			this.WriteRFX(sortRegion);

			if (sortOn == 0)
			{
				// Kind 0 writes a 4-byte zero, the 4 bytes the reader skips for that kind.
				this.Write((uint)0);
			}
			else
			{
				// A fresh differential format that carries only the fill or only the font color.
				WorksheetCellFormatData dxf = this._saveManager.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
				if (fillCondition != null)
					dxf.Fill = fillCondition.Fill;
				else
					dxf.Font.ColorInfo = fontCondition.FontColorInfo;

				// cbdxf excludes its own 4 bytes, so it is filled in as end - start - 4 once the
				// format has been written.
				long start = this.Position;
				this.Write((uint)0); // cbdxf, set below
				this.WriteDXFN12NoCB(dxf);
				long end = this.Position;
				this.Position = start;
				this.Write((uint)(end - start - 4));
				this.Position = end;
			}

			// The list's length is written as cchSt, followed by its characters without a count of
			// their own.
			string list = listCondition == null ? null : listCondition.GetListString();
			if (string.IsNullOrEmpty(list))
			{
				this.Write((int)0);
			}
			else
			{
				this.Write(list.Length);
				this.WriteXLUnicodeStringNoCch(list);
			}
		}

		#endregion SortCond12

		#region LIST12 data (MS-XLS 2.5.185 - 2.5.187)

		/// <summary>
		/// Reads a List12BlockLevel. The table area formats it holds are not loaded; the table keeps
		/// the formats of its style.
		/// </summary>
		public void ReadList12BlockLevel(WorksheetTable table)
		{
			// Skips to the end of the record, so nothing after this structure in the same record
			// is read.
			this.Position = this.Length;
		}

		/// <summary>Writes a List12BlockLevel with no differential formats and no cell styles.</summary>
		public void WriteList12BlockLevel(WorksheetTable table)
		{
			// Nine 4-byte fields, 36 bytes in all, with every format size 0, so no formats follow.
			this.Write((uint)0); // cbdxfHeader
			this.Write(uint.MaxValue); // istnHeader
			this.Write((uint)0); // cbdxfData
			this.Write(uint.MaxValue); // istnData
			this.Write((uint)0); // cbdxfAgg
			this.Write(uint.MaxValue); // istnAgg
			this.Write((uint)0); // cbdxfBorder
			this.Write((uint)0); // cbdxfHeaderBorder
			this.Write((uint)0); // cbdxfAggBorder
		}

		/// <summary>Reads a List12TableStyleClientInfo: flags, then the table style name.</summary>
		public void ReadList12TableStyleClientInfo(WorksheetTable table)
		{
			ushort flags = this.ReadUInt16();
			// Bits 0-3 are the display options, and bit 6 marks the default style.
			table.DisplayFirstColumnFormatting = Utilities.TestBit(flags, 0);
			table.DisplayLastColumnFormatting = Utilities.TestBit(flags, 1);
			table.DisplayBandedRows = Utilities.TestBit(flags, 2);
			table.DisplayBandedColumns = Utilities.TestBit(flags, 3);
			bool fDefaultStyle = Utilities.TestBit(flags, 6);

			// The name is always read to advance the position; it is applied only when bit 6 is
			// clear and the workbook has a style by that name, otherwise the table keeps its
			// style.
			string styleName = this.ReadXLUnicodeString();
			if (fDefaultStyle == false)
			{
				WorksheetTableStyle style = this._loadManager.Workbook.GetTableStyle(styleName);
				if (style != null)
					table.Style = style;
			}
		}

		/// <summary>Writes a List12TableStyleClientInfo.</summary>
		public void WriteList12TableStyleClientInfo(WorksheetTable table)
		{
			WorksheetTableStyle style = table.Style;
			ushort flags = 0;
			Utilities.SetBit(ref flags, table.DisplayFirstColumnFormatting, 0);
			Utilities.SetBit(ref flags, table.DisplayLastColumnFormatting, 1);
			Utilities.SetBit(ref flags, table.DisplayBandedRows, 2);
			Utilities.SetBit(ref flags, table.DisplayBandedColumns, 3);
			// A null style sets the default-style bit and writes an empty name.
			Utilities.SetBit(ref flags, style == null, 6);
			this.Write(flags);
			this.WriteXLUnicodeString(style == null ? string.Empty : style.Name);
		}

		/// <summary>Reads a List12DisplayName: the table name and its comment.</summary>
		public void ReadList12DisplayName(WorksheetTable table)
		{
			string name = this.ReadXLUnicodeString();
			string comment = this.ReadXLUnicodeString();

			// An empty name keeps the table's current name, and an empty comment becomes null.
			if (string.IsNullOrEmpty(name) == false)
				table.Name = name;
			table.Comment = string.IsNullOrEmpty(comment) ? null : comment;
		}

		/// <summary>Writes a List12DisplayName.</summary>
		public void WriteList12DisplayName(WorksheetTable table)
		{
			this.WriteXLUnicodeString(table.Name);
			// A null comment is written as empty, which the reader turns back into null.
			this.WriteXLUnicodeString(table.Comment ?? string.Empty);
		}

		#endregion LIST12 data

		#region TableFeatureType (MS-XLS 2.5.269), Feat11FieldDataItem (2.5.136)

		/// <summary>
		/// Reads a TableFeatureType of a worksheet range table and creates the table over
		/// <paramref name="region"/>. Column names come from the field data; where a field holds data
		/// this reader does not follow (formulas, XML maps), the remaining columns take the text of
		/// their header cells.
		/// </summary>
		public WorksheetTable ReadTableFeatureType(Worksheet worksheet, WorksheetRegion region)
		{
			// The fixed part is read in full before any check, so the name and field count are
			// known even when the table is skipped.
			uint lt = this.ReadUInt32();
			uint idList = this.ReadUInt32();
			uint crwHeader = this.ReadUInt32();
			uint crwTotals = this.ReadUInt32();
			this.ReadUInt32(); // idFieldNext
			this.ReadUInt32(); // cbFSData
			this.ReadUInt16(); // rupBuild
			this.ReadUInt16(); // unusedShort
			uint flags = this.ReadUInt32();
			this.ReadUInt32(); // lPosStmCache
			this.ReadUInt32(); // cbStmCache
			this.ReadUInt32(); // cchStmCache
			this.ReadUInt32(); // lem
			this.ReadBytes(16); // rgbHashParam
			string name = this.ReadXLUnicodeString();
			int cFieldData = this.ReadUInt16();

			// Only worksheet range tables are loaded.
			if (lt != 0 || region == null)
				return null;

			// When either of these flags is set, canReadFields starts false and every column name
			// then comes from the header cells.
			bool fLoadCSPName = Utilities.TestBit(flags, 14);
			bool fLoadEntryId = Utilities.TestBit(flags, 20);
			bool canReadFields = fLoadCSPName == false && fLoadEntryId == false;

			WorksheetRegionAddress address = region.Address;
			WorksheetTable table = new WorksheetTable(name, idList, address.FirstRowIndex, address.LastRowIndex, address.FirstColumnIndex, address.LastColumnIndex);
			// The header and totals rows count as visible only when their row count is exactly 1.
			table.IsHeaderRowVisible = crwHeader == 1;
			table.IsTotalsRowVisible = crwTotals == 1;
			table.HasTotalsRowEverBeenVisible = Utilities.TestBit(flags, 6);
			// The filter UI needs both its flag and a visible header row.
			table.IsFilterUIVisible = Utilities.TestBit(flags, 1) && crwHeader == 1;
			table.Published = Utilities.TestBit(flags, 24);

			// One column per region column, not per field entry, e.g. a region spanning columns 2
			// to 6 gives 5 columns.
			int columnCount = address.LastColumnIndex - address.FirstColumnIndex + 1;
			for (int i = 0; i < columnCount; i++)
			{
				// Without field data, the column id is its 1-based position.
				uint idField = (uint)(i + 1);
				string fieldName = null;

				if (canReadFields && i < cFieldData)
				{
					idField = this.ReadUInt32();
					this.ReadUInt32(); // lfdt
					this.ReadUInt32(); // lfxidt
					this.ReadUInt32(); // ilta
					uint cbFmtAgg = this.ReadUInt32();
					this.ReadUInt32(); // istnAgg
					uint lfoData = this.ReadUInt32();
					uint cbFmtInsertRow = this.ReadUInt32();
					this.ReadUInt32(); // istnInsertRow
					fieldName = this.ReadXLUnicodeString();
					this.ReadXLUnicodeString(); // strCaption
					// The aggregate and insert-row formats are skipped by their sizes.
					this.Position += cbFmtAgg + cbFmtInsertRow;

					if (Utilities.TestBit(lfoData, 0)) // fAutoFilter
					{
						// The AUTOFILTER block is a 4-byte size and 2 unused bytes, followed by
						// that many bytes of data, all skipped.
						uint cbAutoFilter = this.ReadUInt32();
						this.ReadUInt16(); // unused
						this.Position += cbAutoFilter;
					}

					// Fields with an XML map, a formula or a total string are not followed further.
					if ((lfoData & 0x28C) != 0)
						canReadFields = false;
				}

				// With no field name, the header cell's value text is used when the header row is
				// shown.
				if (fieldName == null && table.IsHeaderRowVisible)
				{
					object headerValue = worksheet.Rows[address.FirstRowIndex].Cells[address.FirstColumnIndex + i].Value;
					fieldName = headerValue == null ? null : headerValue.ToString();
				}

				WorksheetTableColumn column = table.InsertColumn(idField);
				// A name still empty becomes "Column" plus the 1-based position, e.g. "Column3"
				// for the third column.
				column.Name = string.IsNullOrEmpty(fieldName) ? "Column" + (i + 1) : fieldName;
			}

			return table;
		}

		/// <summary>
		/// Writes a TableFeatureType for a worksheet range table: the table values and one field
		/// data item for each column, with the column's AUTOFILTER data where it is filtered.
		/// </summary>
		public void WriteTableFeatureType(WorksheetTable table, SortedList<int, TableColumnFilterData> filteredColumnData)
		{
			// idFieldNext is one past the largest column id and at least 1, e.g. ids 1, 2 and 5
			// give 6.
			uint idFieldNext = 1;
			foreach (WorksheetTableColumn column in table.Columns)
				idFieldNext = Math.Max(idFieldNext, column.Id + 1);

			uint flags = 0;
			Utilities.SetBit(ref flags, table.IsFilterUIVisible, 1); // fAutoFilter
			Utilities.SetBit(ref flags, table.IsFilterUIVisible, 2); // fPersistAutoFilter
			// fShownTotalRow stays set once the totals row has ever been shown.
			Utilities.SetBit(ref flags, table.HasTotalsRowEverBeenVisible || table.IsTotalsRowVisible, 6); // fShownTotalRow
			// The filter is marked applied when any column has filter data.
			Utilities.SetBit(ref flags, filteredColumnData.Count > 0, 11); // fApplyAutoFilter
			Utilities.AddBits(ref flags, 0x0C, 16, 19); // verXL
			Utilities.SetBit(ref flags, table.Published, 24); // fPublished

			this.Write((uint)0); // lt: worksheet range
			this.Write(table.Id);
			this.Write((uint)(table.IsHeaderRowVisible ? 1 : 0));
			this.Write((uint)(table.IsTotalsRowVisible ? 1 : 0));
			this.Write(idFieldNext);
			// 64 is the byte size of the fixed fields written before the name.
			this.Write((uint)64); // cbFSData
			this.Write((ushort)0); // rupBuild
			this.Write((ushort)0); // unusedShort
			this.Write(flags);
			this.Write((uint)0); // lPosStmCache
			this.Write((uint)0); // cbStmCache
			this.Write((uint)0); // cchStmCache
			this.Write((uint)0); // lem
			this.Write(new byte[16]); // rgbHashParam
			this.WriteXLUnicodeString(table.Name);
			this.Write((ushort)table.Columns.Count);

			for (int i = 0; i < table.Columns.Count; i++)
			{
				WorksheetTableColumn column = table.Columns[i];
				TableColumnFilterData filterData;
				// filteredColumnData is keyed by column position; a column without an entry gets
				// no AUTOFILTER block.
				filteredColumnData.TryGetValue(i, out filterData);

				uint lfoData = 0;
				Utilities.SetBit(ref lfoData, filterData != null, 0); // fAutoFilter

				this.Write(column.Id);
				this.Write((uint)0); // lfdt
				this.Write((uint)0); // lfxidt
				this.Write((uint)0); // ilta: no total
				this.Write((uint)0); // cbFmtAgg
				this.Write(uint.MaxValue); // istnAgg
				this.Write(lfoData);
				this.Write((uint)0); // cbFmtInsertRow
				this.Write(uint.MaxValue); // istnInsertRow
				// The name is written twice, once as the field name and once as the caption.
				this.WriteXLUnicodeString(column.Name ?? string.Empty);
				this.WriteXLUnicodeString(column.Name ?? string.Empty);

				if (filterData != null)
				{
					long start = this.Position;
					this.Write((uint)0); // cbAutoFilter, set below
					this.Write((ushort)0); // unused
					this.WriteAutoFilter(filterData);
					long end = this.Position;
					this.Position = start;
					// cbAutoFilter excludes its own 4 bytes and the 2 unused bytes, matching the
					// reader, which skips that many bytes after them.
					this.Write((uint)(end - start - 6));
					this.Position = end;
				}
			}
		}

		#endregion TableFeatureType

		#region Shared strings (SST, MS-XLS 2.4.265) and formatting runs (2.5.129)

		/// <summary>Reads <paramref name="count"/> XLUnicodeRichExtendedString entries into the shared string table.</summary>
		public WorkItem ReadFormattedStringBlock(uint count, List<StringElement> sharedStringTable)
		{
			// Stops at the end of the stream even when fewer than count strings have been read;
			// the method always returns null.
			for (uint i = 0; i < count && this.Position < this.Length; i++)
				sharedStringTable.Add(this.ReadFormattedString(LengthType.SixteenBit));

			return null;
		}

		/// <summary>Reads <paramref name="runCount"/> FormatRun entries (ich, ifnt) from a buffer into the string's runs.</summary>
		public void ReadFormattingRunsFromBuffer(FormattedStringElement formattedElement, int runCount, ref byte[] data, ref int dataIndex)
		{
			for (int i = 0; i < runCount; i++)
			{
				// Each run is a character index followed by a font index.
				ushort firstChar = this.ReadUInt16FromBuffer(ref data, ref dataIndex);
				ushort fontIndex = this.ReadUInt16FromBuffer(ref data, ref dataIndex);
				this.AddFormattingRun(formattedElement, firstChar, fontIndex);
			}
		}

		private void AddFormattingRun(FormattedStringElement formattedElement, int firstChar, int fontIndex)
		{
			List<WorkbookFontData> fonts = this._loadManager.Fonts;
			// Indexes of 4 and above are shifted down by one, e.g. 5 reads list entry 4; indexes
			// below 4 are used as they are.
			fontIndex = fontIndex >= 4 ? fontIndex - 1 : fontIndex;
			// A run that starts past the text or names a font beyond the list is dropped.
			if (firstChar >= formattedElement.UnformattedString.Length || fontIndex >= fonts.Count)
				return;

			FormattedStringRun run = new FormattedStringRun(formattedElement, firstChar);
			// The run takes the formatting of the loaded font.
			run.GetFont(this._loadManager.Workbook).SetFontFormatting(fonts[fontIndex]);
			formattedElement.FormattingRuns.Add(run);
		}

		/// <summary>Loaded strings with formatting runs become formatted string elements.</summary>
		protected override StringElement CreateStringElement(string text, List<KeyValuePair<ushort, ushort>> runs)
		{
			// Text with no runs, or a stream with no load manager to resolve fonts, falls back to
			// the base element.
			if (runs == null || runs.Count == 0 || this._loadManager == null)
				return base.CreateStringElement(text, runs);

			FormattedStringElement element = new FormattedStringElement(text);
			foreach (KeyValuePair<ushort, ushort> run in runs)
				this.AddFormattingRun(element, run.Key, run.Value);
			return element;
		}

		#endregion Shared strings
	}
}
