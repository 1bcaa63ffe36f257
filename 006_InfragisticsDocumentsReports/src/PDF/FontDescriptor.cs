/*
 * Collects a font's metrics through write-only setters and writes them as a PDF FontDescriptor
 * dictionary, optionally pointing at an embedded font program. The constructor supplies fallback
 * metrics that stay in effect for any value no setter overwrites. Font's constructor replaces them
 * from the TrueType data, and Font.EmbedData sets FontFile2.
 */
#region Using directives

using Atoms    = Infragistics.Documents.Reports.PDF.Atoms;
using systemNS = global::System;

using Graphics = Infragistics.Documents.Reports.Graphics;

#endregion // Using directives

namespace Infragistics.Documents.Reports.PDF
{
    internal class FontDescriptor : Object
    {
        private string               _fontName;
        private int                  _fontAscent;
        private int                  _fontDescent;
        private int                  _fontCapHeight;
        /// <summary>
        /// Written through Atoms.Flags rather than Integer.
        /// </summary>
        private ulong                _fontFlags;
        private Graphics .Rectangle  _fontBBox;
        private float                _fontItalicAngle;
        private int                  _fontStemVertical;
        private Stream               _fontFile2;

        public FontDescriptor()
        {
            // _fontItalicAngle and _fontStemVertical are left at 0 here, so without their setters
            // Write emits ItalicAngle 0 and StemV 0.
            _fontAscent      = 800;
            _fontDescent     = -200;
            _fontCapHeight   = 700;
            // Evaluates to 32 + 8 = 40.
            _fontFlags       = (1 << 5) | (1 << 3); // Nonsymbolic, Script
            _fontBBox        = new Graphics.Rectangle(-50, -200, 1050, 1200);
        }

        public int FontAscent
        {
            set
            {
                _fontAscent = value;
            }
        }

        public Graphics.Rectangle FontBBox
        {
            set
            {
                // Together with the constructor's default box, this keeps _fontBBox from ever
                // holding null when Write wraps it.
                if (value == null)
                {
                    throw new systemNS.ArgumentNullException();
                }

                _fontBBox = value;
            }
        }

        public int FontCapHeight
        {
            set
            {
                _fontCapHeight = value;
            }
        }

        public int FontDescent
        {
            set
            {
                _fontDescent = value;
            }
        }

        public Stream FontFile2
        {
            set
            {
                _fontFile2 = value;
            }
        }

        public ulong FontFlags
        {
            set
            {
                _fontFlags = value;
            }
        }

        public float FontItalicAngle
        {
            set
            {
                _fontItalicAngle = value;
            }
        }

        public string FontName
        {
            set
            {
                _fontName = value;
            }
        }

        public int FontStemVertical
        {
            set
            {
                _fontStemVertical = value;
            }
        }

        /// <summary>
        /// Framed like Object.Write: the id, " 0 obj", a line feed, the dictionary, a line feed,
        /// "endobj" and a line feed; only the body differs.
        /// </summary>
        public override void Write(Writer writer)
        {
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)10);

            Atoms.Dictionary dictionary = new Atoms.Dictionary();

            dictionary.WrapBound = 1;
                        dictionary      .Add(new Atoms.Name("Type"       ), new Atoms.Name("FontDescriptor"));

            // FontName appears only when the name is non-empty.
            if (!string.IsNullOrEmpty(_fontName))
            {
                dictionary  .Add(new Atoms.Name("FontName"   ), new Atoms.Name(_fontName));
            }

            dictionary      .Add(new Atoms.Name("Ascent"     ), new Atoms.Integer(_fontAscent));
            dictionary      .Add(new Atoms.Name("Descent"    ), new Atoms.Integer(_fontDescent));
            dictionary      .Add(new Atoms.Name("CapHeight"  ), new Atoms.Integer(_fontCapHeight));
            dictionary      .Add(new Atoms.Name("Flags"      ), new Atoms.Flags(_fontFlags));
            dictionary      .Add(new Atoms.Name("ItalicAngle"), new Atoms.Real(_fontItalicAngle));
            dictionary      .Add(new Atoms.Name("StemV"      ), new Atoms.Integer(_fontStemVertical));
            // StemH is always written as 0; there is no field for it.
            dictionary      .Add(new Atoms.Name("StemH"      ), new Atoms.Integer(0));
            dictionary      .Add(new Atoms.Name("FontBBox")   , new Atoms.Rectangle(_fontBBox));

            // Only a font whose EmbedData ran before this write gets a FontFile2 reference.
            if (_fontFile2 != null)
            {
                dictionary  .Add(new Atoms.Name("FontFile2"  ), new Atoms.Reference(_fontFile2));
            }

            dictionary.Write(writer);

            writer.Write((byte)10);
            writer.Write("endobj");
            writer.Write((byte)10);
        }
    }
}
