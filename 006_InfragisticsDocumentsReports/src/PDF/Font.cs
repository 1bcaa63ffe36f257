/*
 * Wraps a TrueType font and turns each drawn character into a code that the PDF font objects can
 * use. CharCode spreads characters over a growing list of FontReferences, each with its own
 * 52-code Encoding, Widths and UnicodeMap. It records in _referenceIndex which reference the last
 * character landed in, so ResourceName names that reference. A symbolic font instead gets one
 * reference covering codes 0-255. WriteOutCIDFontRenderingInformation is a second path that maps
 * characters to glyph ids under a descendant font. New PDF objects are registered with _document
 * as they are made, and EmbedData copies the font program into the descriptor's FontFile2 stream.
 */
#region Using directives

using Graphics = Infragistics.Documents.Reports.Graphics;

using systemCompilerServices  = global::System.Runtime.CompilerServices;
using systemIO                = global::System.IO;
using Atoms                   = Infragistics.Documents.Reports.PDF.Atoms;
using TTF                     = Infragistics.Documents.Reports.TTF;

#endregion

namespace Infragistics.Documents.Reports.PDF
{
    internal class Font : Object
    {
        protected TTF.Font _ttFont;
        protected FontDescriptor _fontDescriptor;
        protected string _name;
        protected string _internalName;
        protected float _size;
        protected float _ascent;
        protected float _descent;
        protected float _height;
        protected Graphics.FontStyle _style;
        protected Graphics.FontStyle _internalStyle;
        protected int _index;
        protected FontReferenceCollection _references;
        /// <summary>
        /// Set by each non-symbolic CharCode; it stays -1 until then, and a symbolic font leaves it
        /// at -1.
        /// </summary>
        protected int _referenceIndex;
        protected bool _symbolic;
        protected bool _embed;
        protected bool _subset;
        private bool _enableCIDFontRendering = true;

        public Font(int index, systemIO.Stream stream)
        {
            _index = index;
            _style = Graphics.FontStyle.Regular;
            _internalStyle = Graphics.FontStyle.Regular;
            _references = new FontReferenceCollection();
            _referenceIndex = -1;
            _ttFont = new TTF.Font(stream);

            if (_ttFont.Name != null)
            {
                _internalName = _ttFont.Name;
            }
            else
            {
                // Fallback name when the font file supplies none; index 4 gives "PDF_4".
                _internalName = "PDF_" + _index;
            }

            // A corrupted font keeps zero metrics and no descriptor. CharCode, EmbedData and
            // WriteOutCIDFontRenderingInformation check Corrupted and return before touching the
            // descriptor.
            if (_ttFont.Corrupted)
            {
                return;
            }

            _ascent = _ttFont.Ascent;
            _descent = _ttFont.Descent;
            _height = _ttFont.Height;
            _symbolic = _ttFont.Symbolic;
            _internalStyle = _ttFont.Style;
            _fontDescriptor = new FontDescriptor();
            _fontDescriptor.FontName = _internalName;
            _fontDescriptor.FontAscent = _ttFont.Descriptor.FontAscent;
            _fontDescriptor.FontDescent = _ttFont.Descriptor.FontDescent;
            _fontDescriptor.FontCapHeight = _ttFont.Descriptor.FontCapHeight;
            _fontDescriptor.FontStemVertical = _ttFont.Descriptor.FontStemVertical;
            _fontDescriptor.FontBBox = _ttFont.Descriptor.FontBBox;
            _fontDescriptor.FontItalicAngle = _ttFont.Descriptor.FontItalicAngle;
            _fontDescriptor.FontFlags = _ttFont.Descriptor.FontFlags;
        }

        public float Ascent
        {
            get
            {
                return _ascent;
            }
        }

        public float Descent
        {
            get
            {
                return _descent;
            }
        }

        public bool Embed
        {
            get
            {
                return _embed;
            }

            set
            {
                _embed = value;
            }
        }

        public bool EnableCIDFontRendering
        {
            get
            {
                return _enableCIDFontRendering;
            }

            set
            {
                _enableCIDFontRendering = value;
            }
        }

        public float Height
        {
            get
            {
                return _height;
            }
        }

        public string InternalName
        {
            get
            {
                return _internalName;
            }
        }

        public Graphics.FontStyle InternalStyle
        {
            get
            {
                return _internalStyle;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public int ReferenceIndex
        {
            get
            {
                return _referenceIndex;
            }
        }

        public FontReferenceCollection References
        {
            get
            {
                return _references;
            }
        }

        public float Size
        {
            get
            {
                return _size;
            }

            set
            {
                _size = value;
            }
        }

        public Graphics.FontStyle Style
        {
            get
            {
                return _style;
            }

            set
            {
                _style = value;
            }
        }

        public bool Subset
        {
            get
            {
                return _subset;
            }

            set
            {
                _subset = value;
            }
        }

        public bool Symbolic
        {
            get
            {
                return _symbolic;
            }
        }

        /// <summary>
        /// Returns the code to draw ch with and leaves _referenceIndex on the reference that holds
        /// it. A corrupted font returns 0.
        /// </summary>
        public int CharCode(char ch)
        {
            if (_ttFont.Corrupted)
            {
                return 0;
            }

            // Records the glyph in the active set before any code is chosen, even for characters
            // that are already encoded.
            _ttFont.ActiveGlyphs.Add(_ttFont.GlyphId(ch));

            FontReference           fontReference;
            Encoding                encoding;
            Widths                  widths;
            UnicodeMap              unicodeMap;
            int                     referenceCount = _references.Count;
            int                     charCode;

            // A symbolic font uses the character itself as its code, so 'A' yields 65. The first
            // call builds one reference whose 256 widths and identity Unicode map cover codes
            // 0-255; later calls return at once.
            if (_symbolic)
            {
                if (referenceCount == 0)
                {
                    fontReference          = new FontReference(_referenceIndex + 1);
                    fontReference.Font           = this;
                    fontReference.FontDescriptor = _fontDescriptor;

                    widths = new Widths(true);

                    for (int i = 0; i < 256; i++)
                    {
                        widths.Add(GlyphWidth((char)i));
                    }

                    fontReference.Widths = widths;
                    unicodeMap           = new UnicodeMap(fontReference);

                    for (int i = 0; i < 256; i++)
                    {
                        unicodeMap.Add((char)i, i);
                    }

                    fontReference.UnicodeMap = unicodeMap;
                    _references.Add(fontReference);
                    _document .Add(_fontDescriptor);
                    _document .Add(fontReference);
                    _document .Add(widths);
                    _document .Add(unicodeMap);
                }

                return ch;
            }

            // Existing encodings are searched first, so a repeated character keeps its code and
            // moves _referenceIndex to the reference that owns it.
            for (int j = 0; j < referenceCount; j++)
            {
                fontReference = _references[j];
                encoding = fontReference.Encoding;

                charCode = encoding.GetCharCode(ch);

                if (charCode >= 0)
                {
                    _referenceIndex = j;

                    return charCode;
                }
            }

            // A new character goes into the last reference while its encoding has room. Widths is
            // created on first need and gets one width per added code, in code order.
            if (referenceCount > 0)
            {
                fontReference = _references[referenceCount - 1];
                encoding      = fontReference.Encoding;

                if (!encoding.IsFull)
                {
                    charCode = encoding.Add(ch, _ttFont.AGLName(ch));
                    fontReference.UnicodeMap.Add(ch, charCode);

                    if (fontReference.Widths == null)
                    {
                        fontReference.Widths = new Widths(false);
                    }

                    fontReference.Widths.Add(GlyphWidth(ch));
                    _referenceIndex = referenceCount - 1;

                    return charCode;
                }
            }
            else
            {
                // The shared descriptor is registered once, just before the first reference is
                // made.
                _document.Add(_fontDescriptor);
            }

            // When every reference is full, a new one starts at the next index. The 53rd distinct
            // character opens reference 1 (passed to FontReference as 2) with code 'A' (65).
            _referenceIndex = referenceCount;
            fontReference = new FontReference(_referenceIndex + 1);
            fontReference.Font = this;
            fontReference.FontDescriptor = _fontDescriptor;

            encoding  = new Encoding();
            charCode  = encoding.Add(ch, _ttFont.AGLName(ch));
            fontReference.Encoding = encoding;

            widths      = new Widths(false);
            widths.Add(GlyphWidth(ch));
            fontReference.Widths = widths;

            unicodeMap  = new UnicodeMap(fontReference);
            unicodeMap.Add(ch, charCode);
            fontReference.UnicodeMap = unicodeMap;

            _references.Add(fontReference);
            // Each new reference registers its own encoding, widths and map; the descriptor is not
            // added again.
            _document .Add(fontReference);
            _document .Add(encoding);
            _document .Add(widths);
            _document .Add(unicodeMap);

            return charCode;
        }

        public virtual void EmbedData()
        {
            if (_ttFont.Corrupted)
            {
                return;
            }

            // Subsetting runs before the copy, so Length1 below records the stream's length as it
            // stands after Subset.
            if (_subset)
            {
                _ttFont.Subset(false);
            }

            Stream  stream = new Stream();

            // Set before the bytes are copied, so a FontDescriptor.Write that runs afterwards
            // emits the FontFile2 reference.
            _fontDescriptor.FontFile2 = stream;

            Writer  writer = new Writer(stream.Content);

            _ttFont.Stream.Position = 0;

            // A MemoryStream is copied through its array; any other stream is copied from the
            // Position 0 set just above.
            if (_ttFont.Stream is systemIO.MemoryStream)
            {
                writer.WriteUnchecked(((systemIO.MemoryStream) _ttFont.Stream).ToArray());
            }
            else
            {
                writer.WriteUnchecked(_ttFont.Stream);
            }

            // Length1 is its own indirect object, referenced from the stream dictionary, and holds
            // the font program's byte length.
            Object length = new Object(new Atoms.Integer((int)_ttFont.Stream.Length));
            _document.Add(length);
            stream   .Dictionary.Add(new Atoms.Name("Length1"), new Atoms.Reference(length));
            _document.Add(stream);
        }

        /// <summary>
        /// A corrupted font reports glyph 0.
        /// </summary>
        public ushort GlyphId(char ch)
        {
            if (_ttFont.Corrupted)
            {
                return 0;
            }

            return _ttFont.GlyphId(ch);
        }

        public int GlyphWidth(char ch)
        {
            return _ttFont.GlyphWidth(ch);
        }

        /// <summary>
        /// Uses the reference chosen by the latest CharCode, so call it after CharCode for the same
        /// character.
        /// </summary>
        public string ResourceName()
        {
            return ResourceName(_referenceIndex);
        }

        /// <summary>
        /// Index 0 and index -1 both give "F" plus the font index, for example "F3". A higher index
        /// appends that reference's own resource name.
        /// </summary>
        public string ResourceName(int index)
        {
            if (index > 0)
            {
                return ("F" + _index + _references[index].ResourceName());
            }

            return ("F" + _index);
        }

        /// <summary>
        /// Alternative to CharCode that codes characters by glyph id. The first call makes a
        /// reference whose CIDWidthArray starts with an entry for glyph 0 and whose Unicode map
        /// sends ch to its glyph id. It then falls through to build the Encoding and the descendant
        /// font and to register every object. Each later call only appends to the existing
        /// reference and returns.
        /// </summary>
        internal void WriteOutCIDFontRenderingInformation(char ch)
        {
            if (_ttFont.Corrupted)
            {
                return;
            }

            _ttFont.ActiveGlyphs.Add(_ttFont.GlyphId(ch));

            FontReference fontReference;
            CIDWidthArray CIDWidths;
            Encoding      encoding;
            UnicodeMap    unicodeMap;
            int           referenceCount = _references.Count;

            if (referenceCount == 0)
            {
                fontReference               = new FontReference(_referenceIndex + 1);
                fontReference.Font          = this;
                fontReference.FontDescriptor = _fontDescriptor;
                CIDWidths                   = new CIDWidthArray();
                // The entry for glyph id 0 comes first, using the width GlyphWidth reports for
                // '\0'.
                CIDWidths.Add(0, GlyphWidth('\0'));
                CIDWidths.Add(GlyphId(ch), GlyphWidth(ch));
                fontReference.CIDWidths      = CIDWidths;
                unicodeMap                  = new UnicodeMap(fontReference);
                unicodeMap.Add(ch, GlyphId(ch));
                fontReference.UnicodeMap     = unicodeMap;
                _references.Add(fontReference);
            }
            else
            {
                if (_references.Count > 0)
                {
                    fontReference = _references[referenceCount - 1];
                    encoding      = fontReference.Encoding;

                    if (fontReference.CIDWidths == null)
                    {
                        fontReference.CIDWidths = new CIDWidthArray();
                    }

                    // A later character joins the last reference. Its name goes into the encoding,
                    // but the Unicode map sends ch to its glyph id rather than to an encoding
                    // code.
                    fontReference.CIDWidths.Add(GlyphId(ch), GlyphWidth(ch));
                    encoding.Add(ch, _ttFont.AGLName(ch));
                    fontReference.UnicodeMap.Add(ch, GlyphId(ch));

                    return;
                }

                fontReference               = new FontReference(_referenceIndex + 1);
                CIDWidths                   = new CIDWidthArray();
                CIDWidths.Add(0, GlyphWidth('\0'));
                CIDWidths.Add(GlyphId(ch), GlyphWidth(ch));
                fontReference.CIDWidths      = CIDWidths;
                unicodeMap                  = new UnicodeMap(fontReference);
                unicodeMap.Add(ch, GlyphId(ch));
                fontReference.UnicodeMap     = unicodeMap;
                _references.Add(fontReference);
            }

            encoding = new Encoding();
            encoding.Add(ch, _ttFont.AGLName(ch));
            fontReference.Encoding       = encoding;
            // The descendant font shares this reference's CIDWidths and descriptor objects, so
            // widths appended by later calls reach it without being registered again.
            fontReference.DescendantFonts = new DescendantFonts();
            fontReference.DescendantFonts.DescendantFont = new DescendantFont();
            fontReference.DescendantFonts.DescendantFont.Font = this;
            fontReference.DescendantFonts.DescendantFont.CIDSystemInfo = new CIDSystemInfo();
            fontReference.DescendantFonts.DescendantFont.CIDWidthArray = fontReference.CIDWidths;
            fontReference.DescendantFonts.DescendantFont.FontDescriptor = fontReference.FontDescriptor;
            _document.Add(fontReference);
            _document.Add(fontReference.FontDescriptor);
            _document.Add(fontReference.DescendantFonts);
            _document.Add(fontReference.DescendantFonts.DescendantFont);
            _document.Add(fontReference.DescendantFonts.DescendantFont.CIDSystemInfo);
            _document.Add(fontReference.CIDWidths);
            _document.Add(fontReference.UnicodeMap);
        }
    }
}
