/*
 * Reads a TrueType cmap table and keeps at most one subtable per known platform: the first
 * platform-1 record is loaded as a format-0 Mac table, and the first platform-3 record as a
 * format-4 Win table. Each encoding record holds an offset from the table start, so Load jumps
 * there, lets the subtable read itself, then returns to the next record.
 */
namespace Infragistics.Documents.Reports.TTF
{
    class CMap
    {
        ushort _numEncTabs;
        CMapFormat0 _mac;
        CMapFormat4 _win;

        public CMapFormat0 Mac
        {
            get { return _mac; }
        }

        public CMapFormat4 Win
        {
            get { return _win; }
        }

        public void Load(Reader reader)
        {
            //start at begining
            long pos = reader.Stream.Position;
            // The reader must sit at the start of the cmap table on entry, because pos is the base
            // for every subtable offset; this call skips the version.
            reader.ReadUShort();
            _numEncTabs = reader.ReadUShort();

            //read each enode
            for (int i = 0; i < _numEncTabs; i++)
            {
                ushort platformID = reader.ReadUShort();
                ushort encodingID = reader.ReadUShort(); //encodingId
                uint offset = reader.ReadUInt();

                long currentPos = reader.Stream.Position;
                reader.Stream.Position = pos + offset;

                switch (platformID)
                {
                    case 1:
                        if (_mac == null)
                        {
                            _mac = new CMapFormat0();
                            _mac.Load(reader);
                        }
                        break;
                    case 3:
                        if (_win == null)
                        {
                            _win = new CMapFormat4();
                            _win.EncodingId = encodingID;
                            _win.Load(reader);
                        }
                        break;
                }

                //go back to where we were
                reader.Stream.Position = currentPos;
            }
        }
    }
}
