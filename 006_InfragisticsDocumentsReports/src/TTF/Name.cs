/*
 * Reads a TrueType name table and keeps the strings for name IDs 0 to 6. Load first scans every
 * name record, choosing for each such ID the first usable Macintosh or Windows US English record,
 * then seeks to each chosen string and decodes it. The stream must sit at the start of the table
 * when Load is called, because string offsets count from that position.
 */
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.TTF
{
	internal class Name
	{
		private ushort _numNameRecords;
		private ushort _offsetStrings;
		private string[] _names;
		
		public Name()
		{
			_names = new string[7];
		}
		
		public string[] Names
		{
			get { return _names; }
		}
		
		public void Load(Reader reader)
		{
			long start = reader.Stream.Position;
			
			NameReference[] references = new NameReference[7];
			for (int i = 0; i < 7; i++)
				references[i] = new NameReference();
			
			ushort format = reader.ReadUShort();
			_numNameRecords = reader.ReadUShort();
			_offsetStrings = reader.ReadUShort();
			
			for (int i = 0; i < _numNameRecords; i++)
			{
				ushort platformId = reader.ReadUShort();
				ushort specificId = reader.ReadUShort();
				ushort languageId = reader.ReadUShort();
				ushort nameId = reader.ReadUShort();
				ushort length = reader.ReadUShort();
				ushort offset = reader.ReadUShort();
				
				// Only the first matching record fills an ID; once its Length is non-zero, later
				// records are skipped. A zero-length record never fills a slot.
				if (nameId < 7 && references[nameId].Length == 0)
				{
					// Platform 1 records are taken in any language, while platform 3 records need
					// language 0x0409.
					if (platformId == 1)
					{
						references[nameId].Platform = platformId;
						references[nameId].Length = length;
						references[nameId].Offset = offset;
					}
					else if (platformId == 3 && languageId == 0x0409)
					{
						references[nameId].Platform = platformId;
						references[nameId].Length = length;
						references[nameId].Offset = offset;
					}
				}
			}
			
			// String storage begins _offsetStrings bytes after the table start, and each record's
			// offset counts from there; e.g. table at 1000, storage offset 60 and record offset 12
			// read from 1072.
			long offsetStrings = start + _offsetStrings;
			for (int i = 0; i < 7; i++)
			{
				if (references[i].Length > 0)
				{
					reader.Stream.Position = offsetStrings + references[i].Offset;
					byte[] buffer = reader.ReadBlock(references[i].Length);
					
					// Windows strings use two big-endian bytes per character; keeping only the
					// second byte of each pair gives one byte per character, e.g. 10 bytes yield
					// 5.
					if (references[i].Platform == 3)
					{
						int size = references[i].Length / 2;
						byte[] tmp = new byte[size];
						for (int j = 0; j < size; j++)
							tmp[j] = buffer[j * 2 + 1];
						buffer = tmp;
					}
					
					CharBuffer name = new CharBuffer(buffer);
					_names[i] = name.ToString();
				}
				else
				{
					// IDs with no chosen record get an empty string, so after Load no entry of
					// Names is null.
					_names[i] = "";
				}
			}
		}
		
	}
}
