/*
 * Writes the CIDFontType2 descendant of a composite TrueType font, joining the font, its
 * descriptor, the CID system info and the width array by reference. All four are set through
 * properties and must be assigned before Write, which reads the font's InternalName and refers to
 * the other three.
 */
using System;

namespace Infragistics.Documents.Reports.PDF
{
	internal class DescendantFont : Object
	{
		private Font _font;
		private FontDescriptor _fontDescriptor;
		private CIDSystemInfo _cidSystemInfo;
		private CIDWidthArray _cidWidthArray;
		
		public CIDSystemInfo CIDSystemInfo
		{
			get { return _cidSystemInfo; }
			set { _cidSystemInfo = value; }
		}
		
		public CIDWidthArray CIDWidthArray
		{
			get { return _cidWidthArray; }
			set { _cidWidthArray = value; }
		}
		
		public Font Font
		{
			get { return _font; }
			set { _font = value; }
		}

		public FontDescriptor FontDescriptor
		{
			get { return _fontDescriptor; }
			set { _fontDescriptor = value; }
		}
		
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)0x0A);

			Atoms.Dictionary dictionary = new Atoms.Dictionary();
			dictionary.WrapBound = 1;
			dictionary.Add(new Atoms.Name("BaseFont"), new Atoms.Name(_font.InternalName));
			dictionary.Add(new Atoms.Name("Subtype"), new Atoms.Name("CIDFontType2"));
			dictionary.Add(new Atoms.Name("Type"), new Atoms.Name("Font"));
			// CIDToGIDMap Identity makes each CID equal to its glyph index, matching the Identity
			// ordering written by CIDSystemInfo.
			dictionary.Add(new Atoms.Name("CIDToGIDMap"), new Atoms.Name("Identity"));
			dictionary.Add(new Atoms.Name("CIDSystemInfo"), new Atoms.Reference(_cidSystemInfo));
			dictionary.Add(new Atoms.Name("FontDescriptor"), new Atoms.Reference(_fontDescriptor));
			// W refers to the separate CIDWidthArray object rather than holding the widths inline.
			dictionary.Add(new Atoms.Name("W"), new Atoms.Reference(_cidWidthArray));
			dictionary.Write(writer);
			
			writer.Write((byte)0x0A);
			writer.Write("endobj");
			writer.Write((byte)0x0A);
		}
		
	}
}
