/*
 * Reads the OS/2 table of a TrueType font. It keeps the weight class, selection flags, typographic
 * ascender and descender, Windows ascent and descent, code page ranges and cap height, and passes
 * over the other fields. Load reads in order from the current stream position, so each skipped
 * read must match its field's size for the later fields to line up.
 */
using System;

namespace Infragistics.Documents.Reports.TTF
{
	internal class OS2
	{
		private ushort _version;
		private ushort _uSWeightClass;
		private ushort _fSSelection;
		private short _sTypeAscender;
		private short _sTypeDescender;
		private ushort _uSWinAscent;
		private ushort _uSWinDescent;
		private uint[] _uLCodePageRange;
		private short _sCapHeight;
		
		public OS2()
		{
			// Two 32-bit words hold the table's 64 code page bits.
			_uLCodePageRange = new uint[2];
		}
		
		public ushort FSSelection
		{
			get { return _fSSelection; }
		}
		
		public short SCapHeight
		{
			get { return _sCapHeight; }
		}
		
		public short STypeAscender
		{
			get { return _sTypeAscender; }
		}
		
		public short STypeDescender
		{
			get { return _sTypeDescender; }
		}
		
		public uint[] ULCodePageRange
		{
			get { return _uLCodePageRange; }
		}
		
		public ushort USWeightClass
		{
			get { return _uSWeightClass; }
		}
		
		public ushort USWinAscent
		{
			get { return _uSWinAscent; }
		}
		
		public ushort USWinDescent
		{
			get { return _uSWinDescent; }
		}
		
		public ushort Version
		{
			get { return _version; }
		}
		
		public void Load(Reader reader)
		{
			_version = reader.ReadUShort();
			// Skips xAvgCharWidth; the two reads after the weight class skip usWidthClass and
			// fsType.
			reader.ReadShort();
			_uSWeightClass = reader.ReadUShort();
			reader.ReadUShort();
			reader.ReadUShort();
			
			// Skips the ten subscript, superscript and strikeout metrics.
			for (int i = 0; i < 10; i++)
				reader.ReadShort();
			
			// Skips sFamilyClass and the 10-byte PANOSE block, then the four Unicode range words
			// and the 4-byte vendor ID.
			reader.ReadUShort();
			reader.ReadBlock(10);
			
			for (int i = 0; i < 4; i++)
				reader.ReadUInt();

			reader.ReadBlock(4);
			_fSSelection = reader.ReadUShort();
			// Skips the first and last character indexes before the ascender.
			reader.ReadUShort();
			reader.ReadUShort();
			_sTypeAscender = reader.ReadShort();
			_sTypeDescender = reader.ReadShort();
			// Skips sTypoLineGap.
			reader.ReadShort();
			_uSWinAscent = reader.ReadUShort();
			_uSWinDescent = reader.ReadUShort();
				
			// Code page ranges exist only from version 1 on; version 0 tables leave both words
			// zero.
			if (_version > 0)
			{
				_uLCodePageRange[0] = reader.ReadUInt();
				_uLCodePageRange[1] = reader.ReadUInt();
			}
			else
			{
				_uLCodePageRange[0] = 0;
				_uLCodePageRange[1] = 0;
			}
			

			// From version 2 the sxHeight field is skipped and sCapHeight read; for older tables
			// SCapHeight stays 0.
			if (_version > 1)
			{
				reader.ReadUShort();
				_sCapHeight = reader.ReadShort();
			}
		}
		
	}
}
