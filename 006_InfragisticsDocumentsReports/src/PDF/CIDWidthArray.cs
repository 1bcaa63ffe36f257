/*
 * Collects glyph widths keyed by CID and writes them as a PDF W array in its own indirect object.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
	internal class CIDWidthArray : Object
	{
		internal CIDWidthArray()
			: base()
		{
			_content = new Dictionary<int, int>(256);
		}
		
		private Dictionary<int, int> _content;
		
		/// <summary>
		/// The first width added for a CID wins; later adds for that CID are ignored.
		/// </summary>
		public void Add(int cid, int value)
		{
			if (!_content.ContainsKey(cid))
				_content.Add(cid, value);
		}
		
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj ");
			Atoms.Array array = new Atoms.Array();
			// Each CID gets its own entry: the CID, then a one-element array, e.g. widths {3:500,
			// 7:250} become [3 [500] 7 [250]], in the dictionary's enumeration order.
			foreach (int key in _content.Keys)
			{
				array.Add(new Atoms.Integer(key));
				Atoms.Array subarray = new Atoms.Array(); 
				subarray.Add(new Atoms.Integer(_content[key]));
				array.Add(subarray);
			}
			array.Write(writer);
			writer.Write((byte)0x0A);
			writer.Write("endobj");
			writer.Write((byte)0x0A);
		}
		
	}
}
