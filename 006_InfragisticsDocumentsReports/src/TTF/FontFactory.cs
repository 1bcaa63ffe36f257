/*
 * Builds a TTF Font by parsing the stream from a graphics Font's ToStream.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.TTF
{
    static class FontFactory
    {
        public static Font CreateFont(Infragistics.Documents.Reports.Graphics.Font font)
        {
            return new Font(font.ToStream());
        }
    }
}
