/*
 * Wraps one DescendantFont reference in a one-element array, written as its own indirect object.
 */
using System;

namespace Infragistics.Documents.Reports.PDF
{
	internal class DescendantFonts : Object
	{
		private DescendantFont _descendantFont;
		
		public DescendantFont DescendantFont
		{
			get { return _descendantFont; }
			set { _descendantFont = value; }
		}
		
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			// No newline follows " 0 obj", so the array starts on the same line.
			writer.Write(" 0 obj");
			
			Atoms.Array array = new Atoms.Array();
			array.Add(new Atoms.Reference(_descendantFont));
			array.Write(writer);

			writer.Write((byte)0x0A);
			writer.Write("endobj");
			writer.Write((byte)0x0A);
		}
		
	}
}
