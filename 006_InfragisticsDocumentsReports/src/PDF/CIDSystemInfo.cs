/*
 * Writes the fixed CIDSystemInfo dictionary of a CID font, with registry Adobe, ordering Identity
 * and supplement 0, as an indirect object.
 */
using System;

namespace Infragistics.Documents.Reports.PDF
{
	internal class CIDSystemInfo : Object
	{
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)0x0A);
			writer.Write("<<");
			writer.Write((byte)0x0A);
			// Each key and its value go through one Name built from the whole entry text with the
			// flag false, so the dictionary is written by hand, one entry per line.
			Atoms.Name name = new Atoms.Name("Ordering(Identity)", false);
			name.Write(writer);
			writer.Write((byte)0x0A);
			name = new Atoms.Name("Registry(Adobe)", false);
			name.Write(writer);
			writer.Write((byte)0x0A);
			name = new Atoms.Name("Supplement 0", false);
			name.Write(writer);
			writer.Write((byte)0x0A);
			writer.Write(">>");
			writer.Write((byte)0x0A);
			writer.Write("endobj");
			writer.Write((byte)0x0A);
		}
		
	}
}
