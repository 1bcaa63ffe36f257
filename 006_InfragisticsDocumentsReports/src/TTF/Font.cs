/*
 * Reads a TrueType font from a stream and turns its tables into the metrics and glyph maps that
 * document output uses. The Font constructor parses the table directory, loads the cmap, head,
 * loca, hhea, maxp, hmtx, name, OS/2 and post tables, fills a Descriptor, and builds per-character
 * width and glyph-id maps. Callers add glyph ids to ActiveGlyphs and then call Subset, which swaps
 * the stream for a smaller font holding only those glyphs and their composite parts. Static
 * helpers fetch raw font bytes from Windows GDI or from an embedded fallback resource, and can
 * extract one member font from a collection file.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
namespace Infragistics.Documents.Reports.TTF
{
	/// <summary>
	/// Holds font-wide metrics in thousandths of an em, plus flag bits and a name; the Font
	/// constructor overwrites these defaults with values taken from the font's tables.
	/// </summary>
	internal class Descriptor
	{
		private string _fontName;
		private int _fontAscent;
		private int _fontDescent;
		private int _fontCapHeight;
		private ulong _fontFlags;
		private Infragistics.Documents.Reports.Graphics.Rectangle _fontBBox;
		private float _fontItalicAngle;
		private int _fontStemVertical;
		private int _fontStemHorizontal;
		public int FontAscent
		{
			get
			{
				return this._fontAscent;
			}
			set
			{
				this._fontAscent = value;
			}
		}
		public Infragistics.Documents.Reports.Graphics.Rectangle FontBBox
		{
			get
			{
				return this._fontBBox;
			}
			set
			{
				this._fontBBox = value;
			}
		}
		public int FontCapHeight
		{
			get
			{
				return this._fontCapHeight;
			}
			set
			{
				this._fontCapHeight = value;
			}
		}
		public int FontDescent
		{
			get
			{
				return this._fontDescent;
			}
			set
			{
				this._fontDescent = value;
			}
		}
		public ulong FontFlags
		{
			get
			{
				return this._fontFlags;
			}
			set
			{
				this._fontFlags = value;
			}
		}
		public float FontItalicAngle
		{
			get
			{
				return this._fontItalicAngle;
			}
			set
			{
				this._fontItalicAngle = value;
			}
		}
		public string FontName
		{
			get
			{
				return this._fontName;
			}
			set
			{
				this._fontName = value;
			}
		}
		public int FontStemHorizontal
		{
			get
			{
				return this._fontStemHorizontal;
			}
			set
			{
				this._fontStemHorizontal = value;
			}
		}
		public int FontStemVertical
		{
			get
			{
				return this._fontStemVertical;
			}
			set
			{
				this._fontStemVertical = value;
			}
		}
		/// <summary>
		/// Defaults used when the tables are missing or corrupted: ascent 800, descent -200, cap
		/// height 700, flags 40 (bits 32 and 8), and a box from (-50,-200) that is 1050 wide and
		/// 1200 high. The stems and the italic angle stay 0.
		/// </summary>
		public Descriptor()
		{
			this._fontAscent = 800;
			this._fontDescent = -200;
			this._fontCapHeight = 700;
			this._fontFlags = 40uL;
			this._fontBBox = new Infragistics.Documents.Reports.Graphics.Rectangle(-50f, -200f, 1050f, 1200f);
		}
	}
	/// <summary>
	/// One 16-byte entry of the table directory, giving the table's tag, checksum, byte offset from
	/// the start of the file, and unpadded length.
	/// </summary>
	internal class Directory
	{
		private uint _tag;
		private uint _checksum;
		private uint _offset;
		private uint _length;
		public uint Checksum
		{
			get
			{
				return this._checksum;
			}
		}
		public uint Length
		{
			get
			{
				return this._length;
			}
		}
		public uint Offset
		{
			get
			{
				return this._offset;
			}
		}
		public uint Tag
		{
			get
			{
				return this._tag;
			}
		}
		/// <summary>
		/// Reads the four big-endian uint fields in file order, so the reader must already be
		/// positioned at the entry.
		/// </summary>
		public void Load(Reader reader)
		{
			this._tag = reader.ReadUInt();
			this._checksum = reader.ReadUInt();
			this._offset = reader.ReadUInt();
			this._length = reader.ReadUInt();
		}
	}
	/// <summary>
	/// Table directory keyed by the four-byte tag, so a table can be looked up by a constant from
	/// Defs.
	/// </summary>
	internal class DirectoryCollection : Dictionary<uint, Directory>
	{
	}
	/// <summary>
	/// Dictionary key that pairs a font name with a style, so the same family in bold and regular
	/// gives two different keys.
	/// </summary>
	internal class FontHashKey
	{
		private string _name;
		private Infragistics.Documents.Reports.Graphics.FontStyle _style;
		public string Name
		{
			get
			{
				return this._name;
			}
		}
		public Infragistics.Documents.Reports.Graphics.FontStyle Style
		{
			get
			{
				return this._style;
			}
		}
		public FontHashKey(string name, Infragistics.Documents.Reports.Graphics.FontStyle style)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			this._name = name;
			this._style = style;
		}
		/// <summary>
		/// Equal only to another FontHashKey whose name matches exactly (ordinal, case-sensitive)
		/// and whose style is the same.
		/// </summary>
		public override bool Equals(object key)
		{
			if (key == null)
			{
				return false;
			}
			if (key == this)
			{
				return true;
			}
			if (key is FontHashKey)
			{
				FontHashKey fontHashKey = (FontHashKey)key;
				if (this._name == fontHashKey.Name && this._style == fontHashKey.Style)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// The constructor rejects a null name, so this never dereferences null; XOR of the two
		/// hashes is consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return this._name.GetHashCode() ^ this._style.GetHashCode();
		}
	}
	/// <summary>
	/// Parsed TrueType font. It keeps the source stream, its table directory and its tables, and
	/// adds derived metrics, maps, and the set of glyphs that Subset will keep.
	/// </summary>
	internal class Font
	{
		protected Stream _stream;
		protected DirectoryCollection _directories;
		private CMap _tableCMap;
		private Head _tableHead;
		private Loca _tableLoca;
		private HHea _tableHHea;
		private MaxP _tableMaxP;
		private HMtx _tableHMtx;
		private Name _tableName;
		private OS2 _tableOS2;
		private Post _tablePost;
		protected string _name;
		protected float _ascent;
		protected float _descent;
		protected float _height;
		protected Infragistics.Documents.Reports.Graphics.FontStyle _style;
		/// <summary>
		/// Advance width for each character, in thousandths of an em; the first mapping found for a
		/// character wins.
		/// </summary>
		protected Dictionary<char, int> _glyphWidths;
		/// <summary>
		/// Glyph index for each character, taken from the Windows cmap subtable first and then from
		/// the Mac one.
		/// </summary>
		protected Dictionary<char, ushort> _glyphIds;
		/// <summary>
		/// Glyph ids that callers mark as used; Subset adds glyph 0 and the components of composite
		/// glyphs before it copies the outlines.
		/// </summary>
		protected Infragistics.Documents.Reports.Utils.HashSet<ushort> _activeGlyphs;
		protected Descriptor _descriptor;
		private bool _symbolic;
		/// <summary>
		/// Set when any required table is missing. Metrics and maps are then left at their
		/// defaults, and Subset does nothing.
		/// </summary>
		private bool _corrupted;
		public Infragistics.Documents.Reports.Utils.HashSet<ushort> ActiveGlyphs
		{
			get
			{
				return this._activeGlyphs;
			}
		}
		public float Ascent
		{
			get
			{
				return this._ascent;
			}
		}
		public bool Corrupted
		{
			get
			{
				return this._corrupted;
			}
		}
		public float Descent
		{
			get
			{
				return this._descent;
			}
		}
		public Descriptor Descriptor
		{
			get
			{
				return this._descriptor;
			}
		}
		public float Height
		{
			get
			{
				return this._height;
			}
		}
		public virtual string Name
		{
			get
			{
				return this._name;
			}
		}
		public Infragistics.Documents.Reports.Graphics.FontStyle Style
		{
			get
			{
				return this._style;
			}
		}
		public virtual Stream Stream
		{
			get
			{
				return this._stream;
			}
		}
		public bool Symbolic
		{
			get
			{
				return this._symbolic;
			}
			protected set
			{
				this._symbolic = value;
			}
		}
		protected Font()
		{
		}
		/// <summary>
		/// Parses the whole font at once. Each required table is looked up in the directory, the
		/// stream is moved to its offset, and the table is loaded. A missing table marks the font
		/// corrupted, and the remaining tables are still tried.
		/// </summary>
		public Font(Stream stream)
		{
			this._stream = stream;
			this._style = Infragistics.Documents.Reports.Graphics.FontStyle.Regular;
			this._glyphWidths = new Dictionary<char, int>(256);
			this._glyphIds = new Dictionary<char, ushort>(256);
			this._activeGlyphs = new Infragistics.Documents.Reports.Utils.HashSet<ushort>(256);
			this._descriptor = new Descriptor();
			Reader reader = new Reader(this._stream);
			// With a null stream the font keeps empty maps, the default descriptor and style
			// Regular, and Corrupted stays false.
			if (this._stream == null)
			{
				return;
			}
			// Skips the 4-byte version, reads the table count, then skips searchRange,
			// entrySelector and rangeShift (6 bytes), which leaves the stream at the first
			// directory entry.
			this._stream.Position = 4L;
			this._directories = new DirectoryCollection();
			int tableCount = reader.ReadUShort();
			this._stream.Position += 6L;
			for (int i = 0; i < tableCount; i++)
			{
				Directory directory = new Directory();
				directory.Load(reader);
				// If a tag appears twice, the first entry is kept.
				if (!this._directories.ContainsKey(directory.Tag))
				{
					this._directories.Add(directory.Tag, directory);
				}
			}
			// Each table is read from its absolute offset, so the order in which tables are loaded
			// does not depend on where they sit in the file.
			if (!this._directories.ContainsKey(Defs.TagCMap))
			{
				this._corrupted = true;
			}
			else
			{
				this._stream.Position = (long)((ulong)this._directories[Defs.TagCMap].Offset);
				this._tableCMap = new CMap();
				this._tableCMap.Load(reader);
			}
			if (!this._directories.ContainsKey(Defs.TagHead))
			{
				this._corrupted = true;
			}
			else
			{
				this._stream.Position = (long)((ulong)this._directories[Defs.TagHead].Offset);
				this._tableHead = new Head();
				this._tableHead.Load(reader);
			}
			if (!this._directories.ContainsKey(Defs.TagLoca))
			{
				this._corrupted = true;
			}
			else
			{
				Directory locaDirectory = this._directories[Defs.TagLoca];
				this._stream.Position = (long)((ulong)locaDirectory.Offset);
				this._tableLoca = new Loca();
				// head's IndexToLocFormat chooses 2-byte or 4-byte loca entries, so head must load
				// before loca. For example, a short-format loca of 1002 bytes gives 501 offsets.
				if (this._tableHead.IndexToLocFormat == 0)
				{
					this._tableLoca.Short = true;
					this._tableLoca.Length = (ushort)(locaDirectory.Length / 2u);
				}
				else
				{
					this._tableLoca.Short = false;
					this._tableLoca.Length = (ushort)(locaDirectory.Length / 4u);
				}
				this._tableLoca.Load(reader);
			}
			if (!this._directories.ContainsKey(Defs.TagHHea))
			{
				this._corrupted = true;
			}
			else
			{
				this._stream.Position = (long)((ulong)this._directories[Defs.TagHHea].Offset);
				this._tableHHea = new HHea();
				this._tableHHea.Load(reader);
			}
			if (!this._directories.ContainsKey(Defs.TagMaxP))
			{
				this._corrupted = true;
			}
			else
			{
				this._stream.Position = (long)((ulong)this._directories[Defs.TagMaxP].Offset);
				this._tableMaxP = new MaxP();
				this._tableMaxP.Load(reader);
			}
			if (!this._directories.ContainsKey(Defs.TagHMtx))
			{
				this._corrupted = true;
			}
			else
			{
				this._stream.Position = (long)((ulong)this._directories[Defs.TagHMtx].Offset);
				this._tableHMtx = new HMtx();
				// HMtx needs hhea's metric count and maxp's glyph count to know how many entries
				// to read, so both tables must be loaded and assigned before Load runs.
				this._tableHMtx.HHea = this._tableHHea;
				this._tableHMtx.MaxP = this._tableMaxP;
				this._tableHMtx.Load(reader);
			}
			if (!this._directories.ContainsKey(Defs.TagName))
			{
				this._corrupted = true;
			}
			else
			{
				this._stream.Position = (long)((ulong)this._directories[Defs.TagName].Offset);
				this._tableName = new Name();
				this._tableName.Load(reader);
			}
			if (!this._directories.ContainsKey(Defs.TagOS2))
			{
				this._corrupted = true;
			}
			else
			{
				this._stream.Position = (long)((ulong)this._directories[Defs.TagOS2].Offset);
				this._tableOS2 = new OS2();
				this._tableOS2.Load(reader);
			}
			if (!this._directories.ContainsKey(Defs.TagPost))
			{
				this._corrupted = true;
			}
			else
			{
				this._stream.Position = (long)((ulong)this._directories[Defs.TagPost].Offset);
				this._tablePost = new Post();
				this._tablePost.Load(reader);
			}
			if (!this._directories.ContainsKey(Defs.TagGlyf))
			{
				this._corrupted = true;
			}
			// Stop here so that nothing below runs when a table is missing, because every step
			// below reads those tables.
			if (this._corrupted)
			{
				return;
			}
			// Uses the name-table string at index 6 as the font name when it is non-empty;
			// otherwise _name stays unset.
			if (this._tableName.Names[6].Length > 0)
			{
				this._name = this._tableName.Names[6];
				this._descriptor.FontName = this._name;
			}
			// These values are fractions of an em. For example, a win ascent of 1854 with 2048
			// units per em gives about 0.905. The block is skipped when UnitsPerEm is 0, which
			// avoids dividing by zero.
			if (this._tableHead.UnitsPerEm != 0)
			{
				this._ascent = (float)this._tableOS2.USWinAscent / (float)this._tableHead.UnitsPerEm;
				this._descent = (float)this._tableOS2.USWinDescent / (float)this._tableHead.UnitsPerEm;
				this._height = (float)(this._tableOS2.USWinAscent + this._tableOS2.USWinDescent) / (float)this._tableHead.UnitsPerEm;
			}
			// The typographic ascender and descender are scaled to thousandths of an em with
			// rounding. For example, -434 at 2048 units per em gives -212.
			this._descriptor.FontAscent = this.EmToMP((int)this._tableOS2.STypeAscender, true);
			this._descriptor.FontDescent = this.EmToMP((int)this._tableOS2.STypeDescender, true);
			if (this._tableOS2.SCapHeight > 0)
			{
				this._descriptor.FontCapHeight = this._tableOS2.SCapHeight;
			}
			// The division happens before the float conversion, so for an integer weight class the
			// fraction is dropped. A weight of 400 gives 6, and the stem is then 50 + 36 + 0.5,
			// truncated to 86.
			float weightRatio = (float)(this._tableOS2.USWeightClass / 65);
			this._descriptor.FontStemVertical = (int)(50f + weightRatio * weightRatio + 0.5f);
			// head's glyph bounding box is scaled to thousandths of an em and stored as origin
			// plus width and height rather than two corners.
			int xMin = this.EmToMP((int)this._tableHead.XMin, true);
			int yMin = this.EmToMP((int)this._tableHead.YMin, true);
			int width = this.EmToMP((int)this._tableHead.XMax, true) - xMin;
			int height = this.EmToMP((int)this._tableHead.YMax, true) - yMin;
			this._descriptor.FontBBox = new Infragistics.Documents.Reports.Graphics.Rectangle((float)xMin, (float)yMin, (float)width, (float)height);
			// post stores the italic angle as a 16.16 fixed-point number; dividing by 65536 gives
			// degrees, so -786432 becomes -12.
			this._descriptor.FontItalicAngle = (float)this._tablePost.ItalicAngle / 65536f;
			bool fixedPitch = this._tablePost.IsFixedPitch != 0u;
			// Starts with bit 32 set. The symbolic, fixed-pitch, italic and bold checks below each
			// add one bit, and the symbolic case also removes bit 32.
			uint flags = 32u;
			if (this._tableCMap.Win != null && this._tableCMap.Win.EncodingId == 0)
			{
				flags |= 4u;
				// The mask is every bit except 32, so a font whose Windows cmap has encoding 0
				// carries bit 4 instead of bit 32.
				flags &= 4294967263u;
				this._symbolic = true;
			}
			if (fixedPitch)
			{
				flags |= 1u;
			}
			if ((this._tableOS2.FSSelection & 1) == 1)
			{
				flags |= 64u;
			}
			if ((this._tableOS2.FSSelection & 32) == 32)
			{
				flags |= 262144u;
			}
			this._descriptor.FontFlags = (ulong)flags;
			// Glyphs at or past this count share the last advance width in hmtx, which is why the
			// width lookups below fall back to the last metric.
			ushort numberOfHMetrics = this._tableHHea.NumberOfHMetrics;
			if (this._tableCMap.Win != null)
			{
				// The Windows subtable is walked segment by segment. Each segment maps a run of
				// codes from StartCount to EndCount, either by adding IdDelta or through
				// GlyphIdArray.
				int segCount = this._tableCMap.Win.SegCountX2 / 2;
				// Whatever follows the 16-byte header and the four per-segment arrays (8 bytes per
				// segment) is the glyph id array. For example, a length of 100 with 5 segments
				// leaves (100 - 56) / 2 = 22 entries.
				int glyphIdCount = (this._tableCMap.Win.Length - (16 + 8 * segCount)) / 2;
				bool remapSymbols = false;
				// Codes are remapped when the OS/2 table is version 0, or when the top bit
				// (0x80000000) of the first code-page range is set.
				if (this._tableOS2.Version == 0)
				{
					remapSymbols = true;
				}
				else if (this._tableOS2.Version > 0 && (this._tableOS2.ULCodePageRange[0] & 2147483648u) == 2147483648u)
				{
					remapSymbols = true;
				}
				for (int i = 0; i < segCount; i++)
				{
					int startCount = (int)this._tableCMap.Win.StartCount[i];
					int endCount = (int)this._tableCMap.Win.EndCount[i];
					int code = startCount;
					while (code <= endCount)
					{
						ushort glyphId = 0;
						// A zero range offset means the glyph is the code plus IdDelta, wrapped to
						// 16 bits by the cast. For example, code 65 with a delta of -29 gives
						// glyph 36.
						if (this._tableCMap.Win.IdRangeOffs[i] == 0)
						{
							glyphId = (ushort)(code + (int)this._tableCMap.Win.IdDelta[i]);
						}
						else
						{
							// The range offset is in bytes and is measured from the segment's own
							// IdRangeOffs entry, so subtracting the segments that remain gives an
							// index into GlyphIdArray. For example, with 4 segments, i = 1, an
							// offset of 6 and code - start = 2, the index is 3 + 2 - 3 = 2.
							// Indexes out of range and zero entries leave glyph 0.
							int glyphIndex = (int)(this._tableCMap.Win.IdRangeOffs[i] / 2 + (code - startCount)) - (segCount - i);
							if (glyphIndex >= 0 && glyphIndex < glyphIdCount && this._tableCMap.Win.GlyphIdArray[glyphIndex] != 0)
							{
								glyphId = (ushort)((int)this._tableCMap.Win.GlyphIdArray[glyphIndex] + (int)this._tableCMap.Win.IdDelta[i]);
							}
						}
						char ch = (char)code;
						// In remapping mode, codes 0xF000 to 0xF0FF are stored under 0x00 to 0xFF,
						// so code 0xF041 is found as 'A' (0x41).
						if (remapSymbols && code >= 61440 && code <= 61695)
						{
							ch = (char)(code - 61440);
						}
						// An earlier segment wins when two codes map to the same character. The
						// width comes from the glyph's own metric if it has one, otherwise from
						// the last metric, and is 1000 when there are no metrics.
						if (!this._glyphWidths.ContainsKey(ch))
						{
							if ((int)glyphId < (int)numberOfHMetrics)
							{
								this._glyphWidths.Add(ch, this.EmToMP((int)this._tableHMtx.Metrics[(int)glyphId].AdvanceWidth, false));
							}
							else if (numberOfHMetrics > 0)
							{
								this._glyphWidths.Add(ch, this.EmToMP((int)this._tableHMtx.Metrics[(int)(numberOfHMetrics - 1)].AdvanceWidth, false));
							}
							else
							{
								this._glyphWidths.Add(ch, 1000);
							}
						}
						if (!this._glyphIds.ContainsKey(ch))
						{
							this._glyphIds.Add(ch, glyphId);
						}
						code++;
					}
				}
			}
			// The Mac subtable maps the first 256 codes directly through its array and only fills
			// characters the Windows subtable did not set.
			if (this._tableCMap.Mac != null)
			{
				for (int k = 0; k < 256; k++)
				{
					char macChar = (char)k;
					ushort macGlyphId = this._tableCMap.Mac.GlyphIdArray[k];
					if (!this._glyphWidths.ContainsKey(macChar))
					{
						if ((int)macGlyphId < (int)numberOfHMetrics)
						{
							this._glyphWidths.Add(macChar, this.EmToMP((int)this._tableHMtx.Metrics[(int)macGlyphId].AdvanceWidth, false));
						}
						else if (numberOfHMetrics > 0)
						{
							this._glyphWidths.Add(macChar, this.EmToMP((int)this._tableHMtx.Metrics[(int)(numberOfHMetrics - 1)].AdvanceWidth, false));
						}
						else
						{
							this._glyphWidths.Add(macChar, 1000);
						}
					}
					if (!this._glyphIds.ContainsKey(macChar))
					{
						this._glyphIds.Add(macChar, macGlyphId);
					}
				}
			}
			// The style is derived from the flag bits set above: bit 262144 (OS/2 selection bit 5)
			// adds Bold, and bit 64 (selection bit 0) adds Italic.
			if ((flags & 262144u) == 262144u)
			{
				this._style |= Infragistics.Documents.Reports.Graphics.FontStyle.Bold;
			}
			if ((flags & 64u) == 64u)
			{
				this._style |= Infragistics.Documents.Reports.Graphics.FontStyle.Italic;
			}
		}
		/// <summary>
		/// Returns the glyph name from the Defs.AGLNames table when the character is listed there.
		/// Otherwise a character above 0xFF that has a mapped glyph gets "g" plus the glyph id,
		/// such as "g123", and anything else gets "u" plus its code in upper-case hex, such as
		/// "u20AC".
		/// </summary>
		public string AGLName(char ch)
		{
			if (Defs.AGLNames.ContainsKey(ch))
			{
				return Defs.AGLNames[ch];
			}
			if (ch > 'ÿ' && this._glyphIds.ContainsKey(ch))
			{
				int glyphId = (int)this._glyphIds[ch];
				return "g" + glyphId.ToString();
			}
			string prefix = "u";
			int code = (int)ch;
			return prefix + code.ToString("X");
		}
		/// <summary>
		/// Converts font units to thousandths of an em. For example, 1854 at 2048 units per em
		/// gives 905.27; with rounding it becomes 905, because 0.5 is added away from zero before
		/// truncation. Returns 0 when UnitsPerEm is 0.
		/// </summary>
		public int EmToMP(int value, bool round)
		{
			int result = 0;
			if (this._tableHead.UnitsPerEm != 0)
			{
				float scaled = (float)(value * 1000) / (float)this._tableHead.UnitsPerEm;
				if (round)
				{
					if (scaled < 0f)
					{
						scaled -= 0.5f;
					}
					else
					{
						scaled += 0.5f;
					}
				}
				result = (int)scaled;
			}
			return result;
		}
		/// <summary>
		/// Characters with no mapping get the default width of 1000, a full em.
		/// </summary>
		public virtual int GlyphWidth(char ch)
		{
			if (this._glyphWidths.ContainsKey(ch))
			{
				return this._glyphWidths[ch];
			}
			return 1000;
		}
		/// <summary>
		/// Characters with no mapping get glyph 0.
		/// </summary>
		public ushort GlyphId(char ch)
		{
			if (this._glyphIds.ContainsKey(ch))
			{
				return this._glyphIds[ch];
			}
			return 0;
		}
		/// <summary>
		/// Rebuilds the font so that only the active glyphs keep their outlines. The loca table is
		/// rewritten and the listed tables are copied into a new stream. When regular is false the
		/// name table is left out. Glyph ids are unchanged, so the cmap and hmtx tables are copied
		/// as they are.
		/// </summary>
		public virtual void Subset(bool regular)
		{
			if (this._corrupted)
			{
				return;
			}
			uint glyfOffset = this._directories[Defs.TagGlyf].Offset;
			List<ushort> items = this._activeGlyphs.Items;
			ushort glyphId = 0;
			// Glyph 0 is always kept, even when no caller added it.
			if (!this._activeGlyphs.Contains(glyphId))
			{
				this._activeGlyphs.Add(glyphId);
				items.Add(glyphId);
			}
			Reader reader = new Reader(this._stream);
			this._stream.Position = (long)((ulong)glyfOffset);
			int i = 0;
			int count = items.Count;
			// items.Count is read on every pass, so component glyphs appended during the loop are
			// visited as well. This pulls in nested composites until no new glyph appears.
			while (i < items.Count)
			{
				glyphId = items[i];
				if (this.GlyphLength(glyphId) != 0u)
				{
					uint glyphStart = this._tableLoca.Offsets[(int)glyphId];
					this._stream.Position = (long)((ulong)(glyfOffset + glyphStart));
					int contourCount = reader.ReadShort();
					// A negative contour count marks a composite glyph. Its 8-byte bounding box is
					// skipped, and each component record is then read: flags, glyph id, arguments,
					// and optional transform.
					if (contourCount < 0)
					{
						this._stream.Position += 8L;
						bool moreComponents = true;
						while (moreComponents)
						{
							uint componentFlags = (uint)reader.ReadUShort();
							ushort componentId = reader.ReadUShort();
							if (!this._activeGlyphs.Contains(componentId))
							{
								this._activeGlyphs.Add(componentId);
								items.Add(componentId);
							}
							// Flag bit 1 means the two arguments are 16-bit words (4 bytes);
							// otherwise they are two bytes.
							if ((componentFlags & 1u) != 0u)
							{
								this._stream.Position += 4L;
							}
							else
							{
								this._stream.Position += 2L;
							}
							// The transform takes 2 bytes for one scale (bit 8), 4 for separate x
							// and y scales (bit 64), or 8 for a 2x2 matrix (bit 128).
							if ((componentFlags & 8u) != 0u)
							{
								this._stream.Position += 2L;
							}
							else if ((componentFlags & 64u) != 0u)
							{
								this._stream.Position += 4L;
							}
							else if ((componentFlags & 128u) != 0u)
							{
								this._stream.Position += 8L;
							}
							// Flag bit 32 means another component record follows.
							moreComponents = ((componentFlags & 32u) != 0u);
						}
					}
				}
				i++;
			}
			// Sorting lets the copy loop below match kept glyphs against glyph indexes with a
			// single forward cursor.
			items.Sort();
			uint size = 0u;
			i = 0;
			count = items.Count;
			while (i < count)
			{
				glyphId = items[i];
				// Checked arithmetic throws OverflowException instead of wrapping if the kept
				// glyph data exceeds the uint range.
				size = checked(size + this.GlyphLength(glyphId));
				i++;
			}
			uint glyfLength = size;
			// The buffer is rounded up to a multiple of 4 (adding 3 and clearing the low two
			// bits), so 61 becomes 64. The unpadded length is kept for the directory.
			size = (size + 3u & 4294967292u);
			byte[] glyfData = new byte[size];
			uint[] newOffsets = new uint[(int)this._tableLoca.Length];
			uint offset = 0u;
			int itemIndex = 0;
			i = 0;
			count = newOffsets.Length;
			// Every original loca slot gets an offset. Kept glyphs are copied back to back, and
			// dropped glyphs get the same offset as the next slot, so their length is zero and the
			// glyph indexes do not change.
			while (i < count)
			{
				newOffsets[i] = offset;
				if (itemIndex < items.Count && (int)items[itemIndex] == i)
				{
					itemIndex++;
					uint length = this.GlyphLength(i);
					if (length > 0u)
					{
						uint start = this._tableLoca.Offsets[i];
						this._stream.Position = (long)((ulong)(glyfOffset + start));
						reader.ReadBlock(glyfData, (int)offset, (int)length);
						offset += length;
					}
				}
				i++;
			}
			size = 0u;
			// The new loca keeps the original entry format, so head's IndexToLocFormat still
			// matches when head is copied unchanged.
			if (this._tableLoca.Short)
			{
				size = (uint)(newOffsets.Length * 2);
			}
			else
			{
				size = (uint)(newOffsets.Length * 4);
			}
			uint locaLength = size;
			size = (size + 3u & 4294967292u);
			byte[] locaData = new byte[size];
			MemoryStream ms = new MemoryStream(locaData);
			Writer writer = new Writer(ms);
			i = 0;
			count = newOffsets.Length;
			while (i < count)
			{
				if (this._tableLoca.Short)
				{
					// Short-format entries store the offset divided by 2, the inverse of the
					// doubling in Loca.Load.
					writer.WriteUShort((ushort)(newOffsets[i] / 2u));
				}
				else
				{
					writer.WriteUInt(newOffsets[i]);
				}
				i++;
			}
			// The order of this list sets the order of both the directory entries and the table
			// data. Tables missing from the source font are skipped in both loops, so the two stay
			// in step.
			List<uint> tags = new List<uint>(25);
			if (regular)
			{
				tags.Add(Defs.TagName);
			}
			tags.Add(Defs.TagCMap);
			tags.Add(Defs.TagCVT);
			tags.Add(Defs.TagFPGM);
			tags.Add(Defs.TagGlyf);
			tags.Add(Defs.TagHead);
			tags.Add(Defs.TagHHea);
			tags.Add(Defs.TagHMtx);
			tags.Add(Defs.TagLoca);
			tags.Add(Defs.TagMaxP);
			tags.Add(Defs.TagOS2);
			tags.Add(Defs.TagPrep);
			// Counts only the listed tables the source font actually has; this count sizes the
			// header and the directory.
			ushort tableCount = 0;
			i = 0;
			count = tags.Count;
			while (i < count)
			{
				if (this._directories.ContainsKey(tags[i]))
				{
					tableCount += 1;
				}
				i++;
			}
			ms = new MemoryStream();
			writer = new Writer(ms);
			// Writes version 0x00010000 and the table count, then the search fields derived from
			// the entry e that Defs gives for this count: searchRange = 16 * 2^e and rangeShift =
			// (count - 2^e) * 16. For example, 11 tables with e = 3 give 128 and 48.
			writer.WriteUInt(65536u);
			writer.WriteUShort(tableCount);
			int entrySelector = (int)Defs.EntrySelector[(int)tableCount];
			writer.WriteUShort((ushort)((1 << entrySelector) * 16));
			writer.WriteUShort((ushort)entrySelector);
			writer.WriteUShort((ushort)((int)(tableCount - (ushort)(1 << entrySelector)) * 16));
			// Table data starts after the 12-byte header and 16 bytes per directory entry, so 11
			// tables begin at offset 188.
			uint tableOffset = 16u * (uint)tableCount + 12u;
			i = 0;
			count = tags.Count;
			while (i < count)
			{
				uint tag = tags[i];
				if (this._directories.ContainsKey(tag))
				{
					Directory directory = this._directories[tag];
					if (directory != null)
					{
						writer.WriteUInt(tag);
						// Checksums for glyf and loca are recomputed over the new padded buffers;
						// the other tables keep the checksum and length from the source directory.
						if (tag == Defs.TagGlyf)
						{
							writer.WriteUInt(Font.Checksum(glyfData));
							size = glyfLength;
						}
						else if (tag == Defs.TagLoca)
						{
							writer.WriteUInt(Font.Checksum(locaData));
							size = locaLength;
						}
						else
						{
							writer.WriteUInt(directory.Checksum);
							size = directory.Length;
						}
						writer.WriteUInt(tableOffset);
						writer.WriteUInt(size);
						// The recorded length is unpadded, but the next offset advances by the
						// padded length, which matches the padded blocks written below.
						size = (size + 3u & 4294967292u);
						tableOffset += size;
					}
				}
				i++;
			}
			i = 0;
			count = tags.Count;
			// Writes the table bodies in the same tag order used for the directory, so each body
			// starts at the offset recorded for it.
			while (i < count)
			{
				uint tag = tags[i];
				if (this._directories.ContainsKey(tag))
				{
					Directory directory = this._directories[tag];
					if (directory != null)
					{
						if (tag == Defs.TagGlyf)
						{
							writer.WriteBlock(glyfData);
							glyfData = null;
						}
						else if (tag == Defs.TagLoca)
						{
							writer.WriteBlock(locaData);
							locaData = null;
						}
						else
						{
							// Other tables are copied from the source stream into a buffer padded
							// to 4 bytes, so the padding bytes are zero.
							size = directory.Length;
							size = (size + 3u & 4294967292u);
							byte[] tableData = new byte[size];
							this._stream.Position = (long)((ulong)directory.Offset);
							reader.ReadBlock(tableData, (int)directory.Length);
							writer.WriteBlock(tableData);
						}
					}
				}
				i++;
			}
			// From here on, Stream returns the subset font; the directory and tables parsed
			// earlier still describe the source font.
			this._stream = ms;
		}
		/// <summary>
		/// Returns the byte length of a glyph as the difference between its loca offset and the
		/// next one. It returns 0 for an id outside the table, an empty or inverted range, or data
		/// past the glyf table or the end of the stream. For example, with offsets [0,40,40,100],
		/// glyph 1 gives 0, glyph 2 gives 60, and glyph 3 gives 0.
		/// </summary>
		private uint GlyphLength(int glyphId)
		{
			uint[] offsets = this._tableLoca.Offsets;
			if (offsets == null || glyphId < 0 || glyphId + 1 >= offsets.Length)
			{
				return 0u;
			}
			uint start = offsets[glyphId];
			uint end = offsets[glyphId + 1];
			Directory glyf = this._directories[Defs.TagGlyf];
			if (end <= start || end > glyf.Length || (long)glyf.Offset + (long)end > this._stream.Length)
			{
				return 0u;
			}
			return end - start;
		}
		/// <summary>
		/// Each of the four sums collects the bytes at one position within a 4-byte group. Shifting
		/// and adding them equals the sum of big-endian uint words modulo 2^32. For example,
		/// {0,0,1,2} gives 258. Bytes after the last full group are ignored, which is why callers
		/// pad buffers first.
		/// </summary>
		public static uint Checksum(byte[] buffer)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException("buffer");
			}
			uint sum3 = 0u;
			uint sum2 = 0u;
			uint sum1 = 0u;
			uint sum0 = 0u;
			uint index = 0u;
			for (int i = 0; i < buffer.Length / 4; i++)
			{
				sum0 += buffer[(int)index++] & 255u;
				sum1 += buffer[(int)index++] & 255u;
				sum2 += buffer[(int)index++] & 255u;
				sum3 += buffer[(int)index++] & 255u;
			}
			return sum3 + (sum2 << 8) + (sum1 << 16) + (sum0 << 24);
		}
		/// <summary>
		/// Tries to read the font's bytes through GDI and falls back to the embedded resource when
		/// that call raises a SecurityException.
		/// </summary>
		[SecuritySafeCritical]
		public static MemoryStream GetData(System.Drawing.Font font)
		{
			MemoryStream result;
			try
			{
				result = Font.GetDataUnsafe(font);
			}
			catch (SecurityException)
			{
				result = Font.GetDataSafe(font);
			}
			return result;
		}
		/// <summary>
		/// Returns the embedded Verdana data, choosing the bold file when the font is bold,
		/// whatever font was requested. It returns null and reports a debug failure if the resource
		/// is missing.
		/// </summary>
		private static MemoryStream GetDataSafe(System.Drawing.Font font)
		{
			string name;
			if (font.Bold)
			{
				name = "Verdana_Bold.bin";
			}
			else
			{
				name = "Verdana.bin";
			}
			Type fontType = typeof(Infragistics.Documents.Reports.TTF.Font);
			Stream resourceStream = fontType.Module.Assembly.GetManifestResourceStream(fontType, name);
			MemoryStream result;
			if (resourceStream != null)
			{
				MemoryStream memoryStream = new MemoryStream();
				int value;
				// Copies the resource into memory one byte at a time until ReadByte returns -1 at
				// the end of the stream.
				while ((value = resourceStream.ReadByte()) >= 0)
				{
					memoryStream.WriteByte((byte)value);
				}
				result = memoryStream;
			}
			else
			{
				DebugProxy.Fail("Could not retrieve safe font fallback");
				result = null;
			}
			return result;
		}
		/// <summary>
		/// Selects the font into a screen device context (window handle zero) and asks GetFontData
		/// for its bytes. The first call, with a null buffer, only returns the size. The font, the
		/// selection and the device context are released before returning.
		/// </summary>
		[SecurityCritical]
		[SupportedOSPlatform("windows")]
		private static MemoryStream GetDataUnsafe(System.Drawing.Font font)
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				throw new NotSupportedException("Embedded fonts must be created using an overload of font that takes the byte[] or stream for the font file.");
			}
			MemoryStream memoryStream = null;
			IntPtr hWnd = IntPtr.Zero;
			IntPtr hdc = NativeWindowMethods.GetDCApi(hWnd);
			IntPtr hFont = font.ToHfont();
			IntPtr hOldFont = NativeWindowMethods.SelectObjectApi(hdc, hFont);
			// A positive size for the collection tag means the font comes from a collection file,
			// so the matching member has to be extracted from the whole collection.
			int size = (int)NativeWindowMethods.GetFontDataApi(hdc, Defs.TagTTC, 0u, null, 0u);
			if (size > 0)
			{
				byte[] ttcData = new byte[size];
				NativeWindowMethods.GetFontDataApi(hdc, Defs.TagTTC, 0u, ttcData, (uint)size);
				// A member matches when its name string at index 6 equals the requested font's
				// name. Failing that, it matches when a family built from index 1 has the same
				// neutral-language name as the requested family. If creating the family throws,
				// the member counts as no match.
				Func<Name, bool> isMatchCallback = delegate(Name tableName)
				{
					bool isMatch = tableName.Names[6].Length > 0 && tableName.Names[6] == font.Name;
					if (!isMatch)
					{
						try
						{
							System.Drawing.FontFamily fontFamily = new System.Drawing.FontFamily(tableName.Names[1]);
							isMatch = (fontFamily.GetName(0) == font.FontFamily.GetName(0));
						}
						catch
						{
						}
					}
					return isMatch;
				};
				memoryStream = Font.GetTtcData(ttcData, isMatchCallback);
			}
			else
			{
				// Table tag 0 asks GDI for the whole font file instead of one table.
				size = (int)NativeWindowMethods.GetFontDataApi(hdc, 0u, 0u, null, 0u);
				if (size > 0)
				{
					byte[] fontData = new byte[size];
					NativeWindowMethods.GetFontDataApi(hdc, 0u, 0u, fontData, (uint)size);
					memoryStream = new MemoryStream(fontData);
				}
			}
			// Restores the previous font before deleting the created one, then releases the device
			// context.
			NativeWindowMethods.SelectObjectApi(hdc, hOldFont);
			NativeWindowMethods.DeleteObjectApi(hFont);
			NativeWindowMethods.ReleaseDCApi(hWnd, hdc);
			return memoryStream;
		}
		/// <summary>
		/// Scans a font collection and returns the first member whose name table satisfies the
		/// callback, rewritten as a standalone font with new table offsets. Returns null when no
		/// member matches.
		/// </summary>
		internal static MemoryStream GetTtcData(byte[] ttcData, Func<Name, bool> isMatchCallback)
		{
			MemoryStream memoryStream = null;
			Reader reader = new Reader(new MemoryStream(ttcData));
			// Skips the collection tag and version (8 bytes); the member count follows, then one
			// uint offset for each member.
			reader.Stream.Position = 8L;
			uint fontCount = reader.ReadUInt();
			for (int i = 0; (long)i < (long)((ulong)fontCount); i++)
			{
				uint fontOffset = reader.ReadUInt();
				// Remembers the position in the offset list so the next member offset can be read
				// after jumping into this member.
				long position = reader.Stream.Position;
				reader.Stream.Position = (long)((ulong)fontOffset);
				reader.Stream.Position += 4L;
				ushort tableCount = reader.ReadUShort();
				DirectoryCollection directoryCollection = new DirectoryCollection();
				reader.Stream.Position += 6L;
				for (int j = 0; j < (int)tableCount; j++)
				{
					Directory directory = new Directory();
					directory.Load(reader);
					if (!directoryCollection.ContainsKey(directory.Tag))
					{
						directoryCollection.Add(directory.Tag, directory);
					}
				}
				if (directoryCollection.ContainsKey(Defs.TagName))
				{
					reader.Stream.Position = (long)((ulong)directoryCollection[Defs.TagName].Offset);
					Name name = new Name();
					name.Load(reader);
					bool isMatch = isMatchCallback(name);
					if (isMatch)
					{
						memoryStream = new MemoryStream();
						Writer writer = new Writer(memoryStream);
						// Writes the standalone header the same way Subset does, with the member's
						// table count.
						writer.WriteUInt(65536u);
						writer.WriteUShort(tableCount);
						int entrySelector = (int)Defs.EntrySelector[(int)tableCount];
						writer.WriteUShort((ushort)((1 << entrySelector) * 16));
						writer.WriteUShort((ushort)entrySelector);
						writer.WriteUShort((ushort)((int)(tableCount - (ushort)(1 << entrySelector)) * 16));
						// Offsets are recalculated from the end of the new header and directory,
						// because the member's offsets point into the whole collection.
						uint tableOffset = 16u * (uint)tableCount + 12u;
						Dictionary<uint, Directory>.ValueCollection values = directoryCollection.Values;
						// Both loops enumerate the same unmodified dictionary, so the directory
						// entries and table bodies come out in the same order and each body starts
						// at its recorded offset.
						foreach (Directory current in values)
						{
							writer.WriteUInt(current.Tag);
							writer.WriteUInt(current.Checksum);
							uint length = current.Length;
							writer.WriteUInt(tableOffset);
							writer.WriteUInt(length);
							length = (length + 3u & 4294967292u);
							tableOffset += length;
						}
						foreach (Directory current in values)
						{
							uint paddedLength = current.Length;
							paddedLength = (paddedLength + 3u & 4294967292u);
							byte[] buffer = new byte[paddedLength];
							reader.Stream.Position = (long)((ulong)current.Offset);
							reader.ReadBlock(buffer, (int)current.Length);
							writer.WriteBlock(buffer);
						}
						// Stops at the first match, so later members with the same name are never
						// used.
						break;
					}
				}
				// Returns to the offset list for the next member; this step is skipped after a
				// match because the loop has already broken out.
				reader.Stream.Position = position;
			}
			return memoryStream;
		}
		/// <summary>
		/// Gets font bytes for a report font through the default native graphics factory.
		/// </summary>
		internal static MemoryStream GetData(Infragistics.Documents.Reports.Graphics.Font font)
		{
			return NativeGraphicsFactory.Default.GetFontData(font);
		}
	}
	/// <summary>
	/// The parts of the head table this code uses: units per em, the glyph bounding box, and the
	/// loca entry format.
	/// </summary>
	internal class Head
	{
		private ushort _unitsPerEm;
		private uint[] _created;
		private uint[] _modified;
		private short _xMin;
		private short _yMin;
		private short _xMax;
		private short _yMax;
		private short _indexToLocFormat;
		public short IndexToLocFormat
		{
			get
			{
				return this._indexToLocFormat;
			}
		}
		public ushort UnitsPerEm
		{
			get
			{
				return this._unitsPerEm;
			}
		}
		public short XMax
		{
			get
			{
				return this._xMax;
			}
		}
		public short XMin
		{
			get
			{
				return this._xMin;
			}
		}
		public short YMax
		{
			get
			{
				return this._yMax;
			}
		}
		public short YMin
		{
			get
			{
				return this._yMin;
			}
		}
		public Head()
		{
			this._created = new uint[2];
			this._modified = new uint[2];
		}
		/// <summary>
		/// Reads the fields in file order and discards the ones not kept: version, revision,
		/// checksum adjustment, magic number and flags before unitsPerEm, and macStyle, lowest size
		/// and direction hint before the loca format.
		/// </summary>
		public void Load(Reader reader)
		{
			reader.ReadInt();
			reader.ReadInt();
			reader.ReadUInt();
			reader.ReadUInt();
			reader.ReadUShort();
			this._unitsPerEm = reader.ReadUShort();
			// Each 64-bit timestamp is stored with its high word in element 1 and its low word in
			// element 0.
			this._created[1] = reader.ReadUInt();
			this._created[0] = reader.ReadUInt();
			this._modified[1] = reader.ReadUInt();
			this._modified[0] = reader.ReadUInt();
			this._xMin = reader.ReadShort();
			this._yMin = reader.ReadShort();
			this._xMax = reader.ReadShort();
			this._yMax = reader.ReadShort();
			reader.ReadUShort();
			reader.ReadUShort();
			reader.ReadShort();
			// 0 means short (2-byte, halved) loca offsets; any other value is treated as 4-byte
			// offsets by the Font constructor.
			this._indexToLocFormat = reader.ReadShort();
			reader.ReadShort();
		}
	}
	/// <summary>
	/// Keeps only the count of full advance-width records, which sizes hmtx and sets the width
	/// fallback.
	/// </summary>
	internal class HHea
	{
		private ushort _numberOfHMetrics;
		public ushort NumberOfHMetrics
		{
			get
			{
				return this._numberOfHMetrics;
			}
		}
		/// <summary>
		/// Skips the 34 bytes before the count: the version, three vertical metrics, the maximum
		/// advance width, and eleven more shorts.
		/// </summary>
		public void Load(Reader reader)
		{
			reader.ReadInt();
			reader.ReadShort();
			reader.ReadShort();
			reader.ReadShort();
			reader.ReadUShort();
			for (int i = 0; i < 11; i++)
			{
				reader.ReadShort();
			}
			this._numberOfHMetrics = reader.ReadUShort();
		}
	}
	/// <summary>
	/// Horizontal metrics: one advance width and left side bearing per record, followed by bare
	/// left side bearings for the remaining glyphs.
	/// </summary>
	internal class HMtx
	{
		private HHea _hHea;
		private MaxP _maxP;
		private MetricCollection _metrics;
		private short[] _lsbs;
		public HHea HHea
		{
			get
			{
				return this._hHea;
			}
			set
			{
				this._hHea = value;
			}
		}
		public MaxP MaxP
		{
			get
			{
				return this._maxP;
			}
			set
			{
				this._maxP = value;
			}
		}
		public MetricCollection Metrics
		{
			get
			{
				return this._metrics;
			}
		}
		/// <summary>
		/// Returns without reading when HHea or MaxP is unset, or when the metric count is zero;
		/// Metrics then stays null.
		/// </summary>
		public void Load(Reader reader)
		{
			if (this._hHea == null || this._maxP == null)
			{
				return;
			}
			int numberOfHMetrics = (int)this._hHea.NumberOfHMetrics;
			// The glyphs past the metric count have only a side bearing. For example, 300 glyphs
			// with 250 metrics leave 50 bearings to read.
			int lsbCount = this._maxP.NumGlyphs - numberOfHMetrics;
			if (numberOfHMetrics == 0)
			{
				return;
			}
			this._metrics = new MetricCollection();
			for (int i = 0; i < numberOfHMetrics; i++)
			{
				Metric metric = new Metric();
				metric.AdvanceWidth = reader.ReadUShort();
				metric.Lsb = reader.ReadShort();
				this._metrics.Add(metric);
			}
			if (lsbCount > 0)
			{
				this._lsbs = new short[lsbCount];
				for (int j = 0; j < lsbCount; j++)
				{
					this._lsbs[j] = reader.ReadShort();
				}
			}
		}
	}
	/// <summary>
	/// Glyph offsets into the glyf table. Length and Short must be set before Load, and glyph i
	/// occupies the range from Offsets[i] to Offsets[i+1].
	/// </summary>
	internal class Loca
	{
		private bool _short;
		private ushort _length;
		private uint[] _offsets;
		public ushort Length
		{
			get
			{
				return this._length;
			}
			set
			{
				this._length = value;
			}
		}
		public uint[] Offsets
		{
			get
			{
				return this._offsets;
			}
		}
		public bool Short
		{
			get
			{
				return this._short;
			}
			set
			{
				this._short = value;
			}
		}
		/// <summary>
		/// With Length 0 no array is created and Offsets stays null; GlyphLength treats that as a
		/// font with no glyph data.
		/// </summary>
		public void Load(Reader reader)
		{
			if (this._length > 0)
			{
				this._offsets = new uint[this._length];
			}
			if (this._short)
			{
				for (int i = 0; i < (int)this._length; i++)
				{
					// Short entries store half the offset, so a stored 20 becomes byte offset 40.
					this._offsets[i] = (uint)reader.ReadUShort() * 2u;
				}
				return;
			}
			for (int j = 0; j < (int)this._length; j++)
			{
				this._offsets[j] = reader.ReadUInt();
			}
		}
	}
	/// <summary>
	/// Keeps only the glyph count, which HMtx uses to work out how many bare side bearings follow
	/// the metrics.
	/// </summary>
	internal class MaxP
	{
		private ushort _numGlyphs;
		public ushort NumGlyphs
		{
			get
			{
				return this._numGlyphs;
			}
		}
		/// <summary>
		/// Skips the 4-byte version that precedes numGlyphs.
		/// </summary>
		public void Load(Reader reader)
		{
			reader.ReadInt();
			this._numGlyphs = reader.ReadUShort();
		}
	}
	/// <summary>
	/// One hmtx record in font units; the Font constructor scales AdvanceWidth to thousandths of an
	/// em for the width map.
	/// </summary>
	internal class Metric
	{
		private ushort _advanceWidth;
		private short _lsb;
		public ushort AdvanceWidth
		{
			get
			{
				return this._advanceWidth;
			}
			set
			{
				this._advanceWidth = value;
			}
		}
		public short Lsb
		{
			get
			{
				return this._lsb;
			}
			set
			{
				this._lsb = value;
			}
		}
	}
}
