/*
 * Parses an RTF byte stream in one pass and reports what it finds to an ICallback: text
 * characters, paragraph, tab, section, row and cell keywords, the document info and pictures. Read
 * drives the loop, pushing and popping a State at braces, passing control words through
 * ReadKeyword and ProcessKeyword to the handler that each keyword's Target selects, and sending
 * text bytes through ProcessChar, which routes them by the current destination. The handlers edit
 * the live State and fill the font table, color table and Info, which the public properties expose
 * during and after reading. Construct a Reader with a stream and a callback, then call Read;
 * OnStart comes first, and when the stream runs out, OnEnd comes last.
 */
using System.Collections.Generic;
using System.IO;
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.RTF.Defs;

namespace Infragistics.Documents.Reports.RTF
{
    /// <exclude/>
    public class Reader
    {
        private enum Format
        {
            Default,
            Bin,
            Hex,
            Unicode
        }

        /// <summary>
        /// Skip drops every keyword except \bin and routes no characters until _skipCounter returns
        /// to zero on a closing brace.
        /// </summary>
        private enum Mode
        {
            Default,
            Skip
        }

        /// <summary>
        /// Maps control word names to keyword objects; built once in the private constructor and
        /// read only by ProcessKeyword.
        /// </summary>
        private Dictionary<string, Keyword> _keywords;

        /// <summary>
        /// Both are set once by the public constructor; Read pulls bytes from the stream, and every
        /// result goes out through the callback.
        /// </summary>
        private readonly Stream _stream;
        private readonly ICallback _callback;
        /// <summary>
        /// Holds up to _capacity of the most recent bytes read, and _position is the index of the
        /// next byte to hand out, so UnreadChar can step back over a byte that ReadKeyword read
        /// past.
        /// </summary>
        private List<byte> _buffer;
        private int _capacity;
        private int _position;

        /// <summary>
        /// Reset to Default by PushState at each '{', so a pending hex escape or unicode state
        /// never carries into a new group.
        /// </summary>
        private Format _format;
        private Mode _mode;

        /// <summary>
        /// Goes up at '{' and down at '}'; when an extra '}' takes it below zero, Read returns.
        /// </summary>
        private int _groupCounter;
        private int _unicodeCounter;
        /// <summary>
        /// Counts the bytes left in a \bin run; ProcessChar counts it down and returns to Default
        /// format when it reaches zero.
        /// </summary>
        private int _binaryCounter;

        /// <summary>
        /// Set by \* and cleared by the next known keyword; an unknown keyword that comes right
        /// after it starts skipping its group.
        /// </summary>
        private bool _marked;
        /// <summary>
        /// Tracks brace depth inside the skipped region: PushState adds one while skipping and
        /// PopState takes one away, leaving Skip mode when the count hits zero.
        /// </summary>
        private int _skipCounter;

        /// <summary>
        /// _states holds the State of each enclosing group, pushed at '{' and restored at '}';
        /// _state is the live one that every handler edits.
        /// </summary>
        private Stack<State> _states;
        private State _state;

        /// <summary>
        /// Filled from \fonttbl and \colortbl and keyed by index; colors get consecutive keys in
        /// the order their entries start.
        /// </summary>
        private Dictionary<int, Font> _fonts;
        private Dictionary<int, Color> _colors;

        /// <summary>
        /// The font or color entry that later table keywords and characters write into; null until
        /// the first \f inside the font table, or until \colortbl.
        /// </summary>
        private Font _activeFont;
        private Color _activeColor;

        /// <summary>
        /// Both are -1 until set: the font index by \deff, and the color index to 0 when a color
        /// table starts.
        /// </summary>
        private int _defaultFontIndex;
        private int _defaultColorIndex;

        /// <summary>
        /// Collects the text of the \info subgroups; it is passed to OnInfo when the \info group
        /// closes.
        /// </summary>
        private Info _info;

        /// <summary>
        /// Buffers the bytes of the current \pict group, with the size from \picw and \pich;
        /// PopState turns them into an Image when that group closes.
        /// </summary>
        private MemoryStream _imageStream;
        private int _imageWidth;
        private int _imageHeight;

        /// <summary>
        /// The charset EncodeChar uses for codes up to 255; saved into each pushed State and
        /// brought back with it at '}'.
        /// </summary>
        private byte _charset;


        /// <summary>
        /// Maps RTF control words to keyword objects. The Symbol number is what the handlers switch
        /// on, and Target picks the handler. Symbol 0 with Target.Skip marks destinations that are
        /// not processed. Each reader has its own table, as the handlers read the parameter from
        /// the keyword's Value and Active.
        /// </summary>
        private Reader()
        {
            // Sized ahead for the table below. Dictionary.Add throws on a name given twice, so
            // every name must be unique.
            _keywords = new Dictionary<string, Keyword>(500);

            // \rtf is the destination whose characters go to OnChar; \bin switches Read to raw
            // binary bytes.
            _keywords.Add("rtf", new DestinationKeyword(Symbols.RTF, Target.Default));
            _keywords.Add("bin", new ValueKeyword(Symbols.BIN, Target.Format));
            // Single-character control symbols, which ReadKeyword looks up by the one non-letter
            // character after the backslash.
            _keywords.Add("*", new SymbolKeyword(Symbols.Asterisk, Target.Symbol));
            _keywords.Add("'", new SymbolKeyword(Symbols.Apostrophe, Target.Symbol));
            _keywords.Add("-", new SymbolKeyword(Symbols.HyphenMinus, Target.Symbol));
            _keywords.Add(":", new SymbolKeyword(Symbols.Colon, Target.Symbol));
            _keywords.Add("\\", new SymbolKeyword(Symbols.ReverseSolidus, Target.Symbol));
            _keywords.Add("_", new SymbolKeyword(Symbols.LowLine, Target.Symbol));
            _keywords.Add("{", new SymbolKeyword(Symbols.LeftCurlyBracket, Target.Symbol));
            _keywords.Add("|", new SymbolKeyword(Symbols.VerticalLine, Target.Symbol));
            _keywords.Add("}", new SymbolKeyword(Symbols.RightCurlyBracket, Target.Symbol));
            _keywords.Add("~", new SymbolKeyword(Symbols.Tilde, Target.Symbol));
            // Named symbols that ProcessSymbol turns into one plain character each, sent through
            // ProcessChar.
            _keywords.Add("line", new SymbolKeyword(Symbols.LINE, Target.Symbol));
            _keywords.Add("lquote", new SymbolKeyword(Symbols.LQUOTE, Target.Symbol));
            _keywords.Add("rquote", new SymbolKeyword(Symbols.RQUOTE, Target.Symbol));
            _keywords.Add("ldblquote", new SymbolKeyword(Symbols.LDBLQUOTE, Target.Symbol));
            _keywords.Add("rdblquote", new SymbolKeyword(Symbols.RDBLQUOTE, Target.Symbol));
            _keywords.Add("tab", new SymbolKeyword(Symbols.TAB, Target.Symbol));
            _keywords.Add("emdash", new SymbolKeyword(Symbols.EMDASH, Target.Symbol));
            _keywords.Add("endash", new SymbolKeyword(Symbols.ENDASH, Target.Symbol));
            _keywords.Add("emspace", new SymbolKeyword(Symbols.EMSPACE, Target.Symbol));
            _keywords.Add("enspace", new SymbolKeyword(Symbols.ENSPACE, Target.Symbol));
            _keywords.Add("qmspace", new SymbolKeyword(Symbols.QMSPACE, Target.Symbol));
            _keywords.Add("bullet", new SymbolKeyword(Symbols.BULLET, Target.Symbol));

            _keywords.Add("upr", new DestinationKeyword(Symbols.UPR, Target.Unicode));
            _keywords.Add("ud", new DestinationKeyword(Symbols.UD, Target.Unicode));
            _keywords.Add("u", new ValueKeyword(Symbols.U, Target.Unicode, 0));
            _keywords.Add("uc", new ValueKeyword(Symbols.UC, Target.Unicode, 1));

            // Font table words: \f opens or picks an entry, the family flags and \fcharset fill
            // it, and \deff names the default font. \f also reaches ProcessFontTable outside the
            // table, where it acts as a character property.
            _keywords.Add("fonttbl", new DestinationKeyword(Symbols.FONTTBL, Target.FontTable));
            _keywords.Add("f", new ValueKeyword(Symbols.F, Target.FontTable, 0));
            _keywords.Add("fnil", new FlagKeyword(Symbols.FNIL, Target.FontTable));
            _keywords.Add("froman", new FlagKeyword(Symbols.FROMAN, Target.FontTable));
            _keywords.Add("fswiss", new FlagKeyword(Symbols.FSWISS, Target.FontTable));
            _keywords.Add("fmodern", new FlagKeyword(Symbols.FMODERN, Target.FontTable));
            _keywords.Add("fscript", new FlagKeyword(Symbols.FSCRIPT, Target.FontTable));
            _keywords.Add("fdecor", new FlagKeyword(Symbols.FDECOR, Target.FontTable));
            _keywords.Add("ftech", new FlagKeyword(Symbols.FTECH, Target.FontTable));
            _keywords.Add("fbidi", new FlagKeyword(Symbols.FBIDI, Target.FontTable));
            _keywords.Add("fcharset", new ValueKeyword(Symbols.FCHARSET, Target.FontTable, 1));
            _keywords.Add("deff", new ValueKeyword(Symbols.DEFF, Target.FontTable, -1));

            // Each color component keyword sets the entry that is active at that point in the
            // table.
            _keywords.Add("colortbl", new DestinationKeyword(Symbols.COLORTBL, Target.ColorTable));
            _keywords.Add("red", new ValueKeyword(Symbols.RED, Target.ColorTable, 0));
            _keywords.Add("green", new ValueKeyword(Symbols.GREEN, Target.ColorTable, 0));
            _keywords.Add("blue", new ValueKeyword(Symbols.BLUE, Target.ColorTable, 0));

            // Each info subgroup is a destination whose characters ProcessChar appends to the
            // matching Info field.
            _keywords.Add("info", new DestinationKeyword(Symbols.INFO, Target.InfoGroup));
            _keywords.Add("title", new DestinationKeyword(Symbols.TITLE, Target.InfoGroup));
            _keywords.Add("subject", new DestinationKeyword(Symbols.SUBJECT, Target.InfoGroup));
            _keywords.Add("author", new DestinationKeyword(Symbols.AUTHOR, Target.InfoGroup));
            _keywords.Add("manager", new DestinationKeyword(Symbols.MANAGER, Target.InfoGroup));
            _keywords.Add("company", new DestinationKeyword(Symbols.COMPANY, Target.InfoGroup));
            _keywords.Add("operator", new DestinationKeyword(Symbols.OPERATOR, Target.InfoGroup));
            _keywords.Add("category", new DestinationKeyword(Symbols.CATEGORY, Target.InfoGroup));
            _keywords.Add("keywords", new DestinationKeyword(Symbols.KEYWORDS, Target.InfoGroup));

            // Each document value is also copied into the current section by
            // ProcessDocumentProperties.
            _keywords.Add("deftab", new ValueKeyword(Symbols.DEFTAB, Target.DocumentProperties, 720));
            _keywords.Add("paperw", new ValueKeyword(Symbols.PAPERW, Target.DocumentProperties, 12240));
            _keywords.Add("paperh", new ValueKeyword(Symbols.PAPERH, Target.DocumentProperties, 15840));
            _keywords.Add("margl", new ValueKeyword(Symbols.MARGL, Target.DocumentProperties, 1800));
            _keywords.Add("margt", new ValueKeyword(Symbols.MARGT, Target.DocumentProperties, 1440));
            _keywords.Add("margr", new ValueKeyword(Symbols.MARGR, Target.DocumentProperties, 1800));
            _keywords.Add("margb", new ValueKeyword(Symbols.MARGB, Target.DocumentProperties, 1440));
            _keywords.Add("landscape", new FlagKeyword(Symbols.LANDSCAPE, Target.DocumentProperties));

            // \sect goes to the callback; the other section words edit State.Section, and \sectd
            // copies the document values into it.
            _keywords.Add("sect", new SymbolKeyword(Symbols.SECT, Target.SectionProperties));
            _keywords.Add("sectd", new FlagKeyword(Symbols.SECTD, Target.SectionProperties));
            _keywords.Add("pgwsxn", new ValueKeyword(Symbols.PGWSXN, Target.SectionProperties, 12240));
            _keywords.Add("pghsxn", new ValueKeyword(Symbols.PGHSXN, Target.SectionProperties, 15840));
            _keywords.Add("marglsxn", new ValueKeyword(Symbols.MARGLSXN, Target.SectionProperties, 1800));
            _keywords.Add("margtsxn", new ValueKeyword(Symbols.MARGTSXN, Target.SectionProperties, 1440));
            _keywords.Add("margrsxn", new ValueKeyword(Symbols.MARGRSXN, Target.SectionProperties, 1800));
            _keywords.Add("margbsxn", new ValueKeyword(Symbols.MARGBSXN, Target.SectionProperties, 1440));
            _keywords.Add("lndscpsxn", new FlagKeyword(Symbols.LNDSCPSXN, Target.SectionProperties));

            // \par goes to the callback, \pard resets the paragraph, and the rest set table
            // membership, alignment, indents or, for \tx, a tab stop passed on as a keyword event.
            _keywords.Add("par", new SymbolKeyword(Symbols.PAR, Target.ParagraphProperties));
            _keywords.Add("pard", new FlagKeyword(Symbols.PARD, Target.ParagraphProperties));
            _keywords.Add("intbl", new FlagKeyword(Symbols.INTBL, Target.ParagraphProperties));
            _keywords.Add("qc", new FlagKeyword(Symbols.QC, Target.ParagraphProperties));
            _keywords.Add("qj", new FlagKeyword(Symbols.QJ, Target.ParagraphProperties));
            _keywords.Add("ql", new FlagKeyword(Symbols.QL, Target.ParagraphProperties));
            _keywords.Add("qr", new FlagKeyword(Symbols.QR, Target.ParagraphProperties));
            _keywords.Add("qd", new FlagKeyword(Symbols.QD, Target.ParagraphProperties));
            _keywords.Add("li", new ValueKeyword(Symbols.LI, Target.ParagraphProperties, 0));
            _keywords.Add("fi", new ValueKeyword(Symbols.FI, Target.ParagraphProperties, 0));
            _keywords.Add("ri", new ValueKeyword(Symbols.RI, Target.ParagraphProperties, 0));
            _keywords.Add("tx", new ValueKeyword(Symbols.TX, Target.ParagraphProperties, 0));

            _keywords.Add("row", new SymbolKeyword(Symbols.ROW, Target.TableProperties));
            _keywords.Add("cell", new SymbolKeyword(Symbols.CELL, Target.TableProperties));

            // Toggles follow ProcessKeyword's rule: a bare \b sets bold and \b0 clears it.
            _keywords.Add("plain", new FlagKeyword(Symbols.PLAIN, Target.CharacterProperties));
            _keywords.Add("b", new ToggleKeyword(Symbols.B, Target.CharacterProperties, false));
            _keywords.Add("caps", new ToggleKeyword(Symbols.CAPS, Target.CharacterProperties, false));
            _keywords.Add("cb", new ValueKeyword(Symbols.CB, Target.CharacterProperties, -1));
            _keywords.Add("cf", new ValueKeyword(Symbols.CF, Target.CharacterProperties, -1));
            _keywords.Add("fs", new ValueKeyword(Symbols.FS, Target.CharacterProperties, -1));
            _keywords.Add("i", new ToggleKeyword(Symbols.I, Target.CharacterProperties, false));
            _keywords.Add("sub", new FlagKeyword(Symbols.SUB, Target.CharacterProperties));
            _keywords.Add("super", new FlagKeyword(Symbols.SUPER, Target.CharacterProperties));
            _keywords.Add("ul", new ToggleKeyword(Symbols.UL, Target.CharacterProperties, false));
            _keywords.Add("ulnone", new FlagKeyword(Symbols.ULNONE, Target.CharacterProperties));
            _keywords.Add("strike", new ToggleKeyword(Symbols.STRIKE, Target.CharacterProperties, false));

            // \field and \fldrslt become the destination; characters inside \fldrslt reach OnChar
            // like body text, while \fldinst below is skipped.
            _keywords.Add("field", new DestinationKeyword(Symbols.FIELD, Target.Field));
            _keywords.Add("fldrslt", new DestinationKeyword(Symbols.FLDRSLT, Target.Field));

            // \shppict starts skipping its first nested group; \pict opens a new image buffer, and
            // \picw and \pich give the size passed to OnImage.
            _keywords.Add("shppict", new DestinationKeyword(Symbols.SHPPICT, Target.Image));
            _keywords.Add("pict", new DestinationKeyword(Symbols.PICT, Target.Image));
            _keywords.Add("wmetafile", new ValueKeyword(Symbols.WMETAFILE, Target.Image, 1));
            _keywords.Add("picw", new ValueKeyword(Symbols.PICW, Target.Image, 0));
            _keywords.Add("pich", new ValueKeyword(Symbols.PICH, Target.Image, 0));

            // Destinations whose content is dropped: Target.Skip puts the reader into Skip mode
            // from the keyword up to the closing brace of its group.
            _keywords.Add("aftncn", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("aftnsep", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("aftnsepc", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("annotation", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("atnauthor", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("atndate", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("atnicn", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("atnid", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("atnparent", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("atnref", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("atntime", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("atrfend", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("atrfstart", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("background", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("bkmkend", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("bkmkstart", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("buptim", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("comment", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("creatim", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("datafield", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("do", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("doccomm", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("docvar", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("dptxbxtext", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("falt", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("fchars", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ffdeftext", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ffentrymcr", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ffexitmcr", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ffformat", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ffhelptext", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ffl", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ffname", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ffstattext", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("file", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("filetbl", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("fldinst", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("fldtype", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("fname", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("fontemb", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("fontfile", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("footer", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("footerf", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("footerl", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("footnote", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("formfield", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ftncn", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ftnsep", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("ftnsepc", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("g", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("gcw", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("generator", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("gridtbl", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("header", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("headerf", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("headerl", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("htmltag", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("keycode", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("lchars", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("levelnumbers", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("listname", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("listtext", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("mhtmltag", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("nesttableprops", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("nextfile", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("nonesttables", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("objalias", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("objclass", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("objdata", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("object", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("objname", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("objsect", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("objtime", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("oldcprops", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("oldpprops", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("oldsprops", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("oldtprops", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("panose", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("pgp", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("pgptbl", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("picprop", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("pn", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("pnseclvl", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("pntext", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("pntxta", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("pntxtb", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("printim", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("private", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("pwd", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("pxe", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("result", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("revtbl", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("revtim", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("rsidtbl", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("rxe", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("stylesheet", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("tc", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("template", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("txe", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("urtf", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("userprops", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("v", new DestinationKeyword(0, Target.Skip));
            _keywords.Add("xe", new DestinationKeyword(0, Target.Skip));
        }

        /// <exclude/>
        public Reader(Stream stream, ICallback callback)
            : this()
        {
            // Both arguments are required; a null argument throws ArgumentNullException before any
            // other field is set.
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            _stream = stream;
            _callback = callback;

            // Gives 25 bytes of look-back; ReadKeyword steps back at most one byte per control
            // word.
            _buffer = new List<byte>(25);
            _capacity = 25;

            _format = Format.Default;
            _mode = Mode.Default;

            _states = new Stack<State>();
            // The first State starts marked as changed, just as PopState marks each State it
            // restores.
            _state = new State();
            _state.Changed = true;

            // Charset 1 (the default charset) is used until the font table or \f selects a
            // different one.
            _charset = 1;

            _fonts = new Dictionary<int, Font>(25);
            _colors = new Dictionary<int, Color>(25);

            // -1 means no \deff and no color table has been seen yet.
            _defaultFontIndex = -1;
            _defaultColorIndex = -1;

            _info = new Info();
        }

        /// <exclude/>
        public Dictionary<int, Color> Colors
        {
            // Returns the dictionary the reader fills, not a copy, so entries added later show up
            // through it.
            get { return _colors; }
        }

        /// <exclude/>
        public int DefaultFontIndex
        {
            get { return _defaultFontIndex; }
        }

        /// <exclude/>
        public int DefaultColorIndex
        {
            get { return _defaultColorIndex; }
        }

        /// <exclude/>
        public Dictionary<int, Font> Fonts
        {
            get { return _fonts; }
        }

        /// <exclude/>
        public Info Info
        {
            // Filled as the \info group is read; the same object is handed to OnInfo.
            get { return _info; }
        }

        /// <exclude/>
        public State State
        {
            // Returns the live State. PopState replaces this object at each '}', so a reference
            // kept across a group's end points at an older State.
            get { return _state; }
        }

        private void ChangeDestination(int destination)
        {
            if (destination == Symbols.UPR || destination == Symbols.UD)
            {
                return;
            }
            _state.Destination = destination;
        }

        private char EncodeChar(int ch)
        {
            if (ch <= byte.MaxValue && _charset != 1)
            {
                ch = TextEncoding.GetEncoding(_charset).Encode((byte)ch);
            }
            if (_state.Character.Capital)
            {
                ch = char.ToUpper((char)ch);
            }
            return (char)ch;
        }

        /// <summary>
        /// Ends a group. The destination is read before the State is restored; comparing it with
        /// the restored one tells whether this brace closed the group that opened a destination,
        /// and only then is the font table, info or picture finished.
        /// </summary>
        private void PopState()
        {
            int destination = _state.Destination;

            // An unmatched '}' leaves the current State in place; only _groupCounter records it.
            if (_states.Count > 0)
            {
                _state = _states.Pop();
                _state.Changed = true;
                // Restores the charset that PushState saved, undoing any \f given inside the
                // group.
                _charset = _state.Charset;
            }

            _groupCounter--;

            // While skipping, a closing brace only counts down and completes no destination. For
            // {\*\shppict{\pict ...}}, the \pict group closes while still skipping, so its picture
            // never reaches OnImage.
            if (_mode == Mode.Skip)
            {
                _skipCounter--;
                if (_skipCounter == 0)
                {
                    _mode = Mode.Default;
                }
            }

            else if (destination != _state.Destination)
            {
                // Example: in {\fonttbl{\f0 Arial;}}, the inner '}' restores FONTTBL, which equals
                // the destination being left, so nothing happens; the outer '}' restores the body
                // destination, and the FONTTBL case runs.
                switch (destination)
                {
                    case Symbols.FONTTBL:
                        // With the table done, the default font's charset becomes current, but
                        // only if \deff named an index that the table defined.
                        if (_fonts.ContainsKey(_defaultFontIndex))
                        {
                            _charset = _fonts[_defaultFontIndex].Charset;
                        }
                        break;
                    case Symbols.INFO:
                        _callback.OnInfo(_info);
                        break;
                    case Symbols.PICT:
                        // Rewinds the stream so the Image reads the collected bytes from the
                        // start.
                        _imageStream.Position = 0;
                        Image image = new Image(_imageStream);
                        _imageStream.Close();
                        _callback.OnImage(image, _imageWidth, _imageHeight);
                        break;
                }
            }
        }

        /// <summary>
        /// Handles one decoded character or byte. The format rules first decide whether it counts;
        /// then it is routed by the current destination.
        /// </summary>
        private void ProcessChar(int ch)
        {
            // Each byte of a \bin run uses up one of the count. For \bin3 the count goes 2, 1, 0,
            // and the third byte turns the format back to Default.
            if (_format == Format.Bin)
            {
                _binaryCounter--;
                if (_binaryCounter <= 0)
                {
                    _format = Format.Default;
                }
            }

            if (_format == Format.Default || _format == Format.Hex)
            {
                if (_unicodeCounter > 0)
                {
                    _unicodeCounter--;
                    return;
                }
            }

            if (_format == Format.Unicode)
            {
                _format = Format.Default;
            }

            // In Skip mode nothing is routed; only the format and counter bookkeeping above still
            // runs.
            if (_mode != Mode.Skip)
            {
                switch (_state.Destination)
                {
                    case Symbols.RTF:
                    {
                        _callback.OnChar(EncodeChar(ch));
                        break;
                    }

                    case Symbols.FLDRSLT:
                    {
                        _callback.OnChar(EncodeChar(ch));
                        break;
                    }

                    case Symbols.FONTTBL:
                    {
                        // Font name characters go in raw, without EncodeChar; before the table's
                        // first \f there is no entry, and they are dropped.
                        if (_activeFont != null)
                        {
                            _activeFont.ProcessName((char)ch);
                        }
                        break;
                    }

                    case Symbols.COLORTBL:
                    {
                        // Each ';' closes one entry and opens the next at key Count. For
                        // {\colortbl;\red255\green0\blue0;}, \colortbl makes entry 0, the first
                        // ';' makes entry 1, which takes the red value, and the last ';' makes
                        // entry 2, so three entries exist. Other characters are ignored.
                        if (ch == ';')
                        {
                            _activeColor = new Color();
                            _colors.Add(_colors.Count, _activeColor);
                        }
                        break;
                    }

                    case Symbols.TITLE:
                    {
                        // Info text is encoded with the current charset and caps setting before it
                        // is added.
                        _info.ProcessTitle(EncodeChar(ch));
                        break;
                    }

                    case Symbols.SUBJECT:
                    {
                        _info.ProcessSubject(EncodeChar(ch));
                        break;
                    }

                    case Symbols.AUTHOR:
                    {
                        _info.ProcessAuthor(EncodeChar(ch));
                        break;
                    }

                    case Symbols.MANAGER:
                    {
                        _info.ProcessManager(EncodeChar(ch));
                        break;
                    }

                    case Symbols.COMPANY:
                    {
                        _info.ProcessCompany(EncodeChar(ch));
                        break;
                    }

                    case Symbols.OPERATOR:
                    {
                        _info.ProcessOperator(EncodeChar(ch));
                        break;
                    }

                    case Symbols.CATEGORY:
                    {
                        _info.ProcessCategory(EncodeChar(ch));
                        break;
                    }

                    case Symbols.KEYWORDS:
                    {
                        _info.ProcessKeywords(EncodeChar(ch));
                        break;
                    }

                    case Symbols.PICT:
                    {
                        // Picture bytes are stored as they arrive and read back only when PopState
                        // sees the \pict group close.
                        _imageStream.WriteByte((byte)ch);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Applies character formatting to the live State and marks State.Character as changed, so
        /// the edit can be seen through State.
        /// </summary>
        private void ProcessCharacterProperties(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                // -1 is the value used throughout for no index or size, as with _defaultFontIndex
                // before \deff.
                case Symbols.PLAIN:
                {
                    _state.Character.Bold = false;
                    _state.Character.Italic = false;
                    _state.Character.Underline = false;
                    _state.Character.Capital = false;
                    _state.Character.Subscript = false;
                    _state.Character.Superscript = false;
                    _state.Character.FontIndex = -1;
                    _state.Character.FontSize = -1;
                    _state.Character.ColorIndex = -1;
                    _state.Character.BackColorIndex = -1;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.B:
                {
                    // Active holds the state ProcessKeyword set for this word: true for \b or \b1,
                    // false for \b0.
                    _state.Character.Bold = ((ToggleKeyword)keyword).Active;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.CAPS:
                {
                    _state.Character.Capital = ((ToggleKeyword)keyword).Active;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.CB:
                {
                    // Color indexes are stored as given; they are keys into Colors and are not
                    // looked up here.
                    _state.Character.BackColorIndex = ((ValueKeyword)keyword).Value;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.CF:
                {
                    _state.Character.ColorIndex = ((ValueKeyword)keyword).Value;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.F:
                {
                    // Reached through ProcessFontTable when \f appears outside the font table.
                    // Choosing a known font also switches the charset, which PopState undoes at
                    // the end of the group.
                    _state.Character.FontIndex = ((ValueKeyword)keyword).Value;
                    _state.Character.Changed = true;
                    if (_fonts.ContainsKey(_state.Character.FontIndex))
                    {
                        _charset = _fonts[_state.Character.FontIndex].Charset;
                    }
                    break;
                }

                case Symbols.FS:
                {
                    // The size is stored as the raw parameter.
                    _state.Character.FontSize = ((ValueKeyword)keyword).Value;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.I:
                {
                    _state.Character.Italic = ((ToggleKeyword)keyword).Active;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.NOSUPERSUB:
                {
                    _state.Character.Subscript = false;
                    _state.Character.Superscript = false;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.SUB:
                {
                    _state.Character.Subscript = true;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.SUPER:
                {
                    _state.Character.Superscript = true;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.UL:
                {
                    _state.Character.Underline = ((ToggleKeyword)keyword).Active;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.ULNONE:
                {
                    _state.Character.Underline = false;
                    _state.Character.Changed = true;
                    break;
                }

                case Symbols.STRIKE:
                {
                    _state.Character.Strikeout = ((ToggleKeyword)keyword).Active;
                    _state.Character.Changed = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Builds Colors from \colortbl; ProcessChar adds every entry after the first at each ';'.
        /// </summary>
        private void ProcessColorTable(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case Symbols.COLORTBL:
                {
                    // The entry before the first ';' gets key 0, which also becomes the default
                    // color index.
                    _activeColor = new Color();
                    _colors.Add(_colors.Count, _activeColor);
                    _defaultColorIndex = 0;
                    break;
                }

                case Symbols.RED:
                {
                    // Ignored until \colortbl has created an entry.
                    if (_activeColor != null)
                    {
                        _activeColor.R = (byte)((ValueKeyword)keyword).Value;
                    }
                    break;
                }

                case Symbols.GREEN:
                {
                    if (_activeColor != null)
                    {
                        _activeColor.G = (byte)((ValueKeyword)keyword).Value;
                    }
                    break;
                }

                case Symbols.BLUE:
                {
                    if (_activeColor != null)
                    {
                        _activeColor.B = (byte)((ValueKeyword)keyword).Value;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Only \rtf has Target.Default; it needs no work beyond the destination change made in
        /// ProcessKeyword.
        /// </summary>
        private static void ProcessDefault(Keyword keyword)
        {

        }

        /// <summary>
        /// Sets document-wide page values and copies each one into the current section, so text
        /// before any \sectd or section keyword already uses them.
        /// </summary>
        private void ProcessDocumentProperties(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case Symbols.DEFTAB:
                {
                    _state.Document.TabWidth = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;
                    break;
                }

                case Symbols.PAPERW:
                {
                    _state.Document.PaperWidth = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.PageWidth = _state.Document.PaperWidth;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.PAPERH:
                {
                    _state.Document.PaperHeight = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.PageHeight = _state.Document.PaperHeight;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.MARGL:
                {
                    _state.Document.LeftMargin = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.LeftMargin = _state.Document.LeftMargin;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.MARGT:
                {
                    _state.Document.TopMargin = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.TopMargin = _state.Document.TopMargin;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.MARGR:
                {
                    _state.Document.RightMargin = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.RightMargin = _state.Document.RightMargin;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.MARGB:
                {
                    _state.Document.BottomMargin = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.BottomMargin = _state.Document.BottomMargin;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.LANDSCAPE:
                {
                    _state.Document.Landscape = true;
                    _state.Document.Changed = true;

                    _state.Section.Landscape = _state.Document.Landscape;
                    _state.Section.Changed = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Field keywords need nothing beyond the destination change; text inside \fldrslt reaches
        /// OnChar through ProcessChar.
        /// </summary>
        private static void ProcessField(Keyword keyword)
        {

        }

        /// <summary>
        /// Builds Fonts from \fonttbl: \f opens an entry, and the family, charset and default font
        /// keywords fill it.
        /// </summary>
        private void ProcessFontTable(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case Symbols.F:
                {
                    // Inside the table, \f adds a Font at that index. A repeated index keeps the
                    // earlier Font and does not change which entry is active.
                    if (_state.Destination == Symbols.FONTTBL)
                    {
                        int index = ((ValueKeyword)keyword).Value;
                        if (!_fonts.ContainsKey(index))
                        {
                            _activeFont = new Font();
                            _fonts.Add(index, _activeFont);
                        }
                    }
                    else
                    {
                        // Anywhere else, \f chooses the font for the text that follows.
                        ProcessCharacterProperties(keyword);
                    }
                    break;
                }

                case Symbols.FNIL:
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Default;
                    }
                    break;
                }

                case Symbols.FROMAN:
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Roman;
                    }
                    break;
                }

                case Symbols.FSWISS:
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Swiss;
                    }
                    break;
                }

                case Symbols.FMODERN:
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Modern;
                    }
                    break;
                }

                case Symbols.FSCRIPT:
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Script;
                    }
                    break;
                }

                case Symbols.FDECOR:
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Decor;
                    }
                    break;
                }

                case Symbols.FTECH:
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Tech;
                    }
                    break;
                }

                case Symbols.FBIDI:
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Bidi;
                    }
                    break;
                }

                case Symbols.FCHARSET:
                {
                    if (_activeFont != null)
                    {
                        // This charset is what \f and the end of the table later load into
                        // _charset.
                        _activeFont.Charset = (byte)((ValueKeyword)keyword).Value;
                    }
                    break;
                }

                case Symbols.DEFF:
                {
                    // \deff may come before the table; its font is looked up only when the table
                    // closes.
                    _defaultFontIndex = ((ValueKeyword)keyword).Value;
                    break;
                }
            }
        }

        /// <summary>
        /// Only \bin is handled: its parameter is how many following bytes Read passes to
        /// ProcessChar without interpreting them.
        /// </summary>
        private void ProcessFormat(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case Symbols.BIN:
                {
                    _format = Format.Bin;
                    _binaryCounter = ((ValueKeyword)keyword).Value;
                    break;
                }
            }
        }

        private void ProcessImage(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case Symbols.SHPPICT:
                {
                    // A zero count means the first group nested after \shppict is dropped: its '{'
                    // raises the count to 1, and its '}' brings it back to 0, which ends skipping.
                    _mode = Mode.Skip;
                    _skipCounter = 0;
                    break;
                }

                case Symbols.PICT:
                {
                    // A fresh stream for each \pict; PopState reads it when the \pict group
                    // closes.
                    _imageStream = new MemoryStream();
                    break;
                }

                case Symbols.PICW:
                {
                    // Width and height are kept until the next \picw or \pich, so a picture
                    // without them is reported with the previous values.
                    _imageWidth = ((ValueKeyword)keyword).Value;
                    break;
                }

                case Symbols.PICH:
                {
                    _imageHeight = ((ValueKeyword)keyword).Value;
                    break;
                }
            }
        }

        /// <summary>
        /// Info keywords only change the destination, which ProcessKeyword does; their text is
        /// collected in ProcessChar.
        /// </summary>
        private static void ProcessInfoGroup(Keyword keyword)
        {

        }

        /// <summary>
        /// Looks up the control word and applies it. ValueKeyword and ToggleKeyword instances belong
        /// to this reader, so their Value and Active fields carry its most recent parameter.
        /// </summary>
        private void ProcessKeyword(string name, int value, bool assigned)
        {
            Keyword keyword = null;

            if (_keywords.ContainsKey(name))
            {
                keyword = _keywords[name];
            }

            // An unknown word is ignored, unless \* came just before it; then the rest of its
            // group is skipped. For {\*\foo {x}}, the count goes to 1, to 2 at the inner '{', then
            // to 1 and 0 at the two '}'.
            if (keyword == null)
            {
                if (_marked)
                {
                    _mode = Mode.Skip;
                    _skipCounter = 1;
                    _marked = false;
                }
                return;
            }

            _marked = false;

            // While skipping, only \bin is acted on, so binary data inside a skipped group is
            // still passed over as raw bytes and its braces are not counted. Execution then goes
            // on to the switch below, which calls ProcessFormat again once Value holds the new
            // parameter, so _binaryCounter ends as that parameter.
            if (_mode == Mode.Skip)
            {
                if (keyword.Target == Target.Format)
                {
                    ProcessFormat(keyword);
                }
                else
                {
                    return;
                }
            }

            if (assigned)
            {
                if (keyword is ValueKeyword)
                {
                    ((ValueKeyword)keyword).Value = value;
                }

                if (keyword is ToggleKeyword)
                {
                    if (value != 0)
                    {
                        ((ToggleKeyword)keyword).Active = true;
                    }
                    else
                    {
                        ((ToggleKeyword)keyword).Active = false;
                    }
                }
            }
            else
            {
                // Without a parameter a toggle turns on, and a ValueKeyword keeps whatever Value
                // it already holds, such as the parameter of its previous use.
                if (keyword is ToggleKeyword)
                {
                    ((ToggleKeyword)keyword).Active = true;
                }
            }

            // The destination changes before the handler runs, so characters after the word are
            // routed to it.
            if (keyword is DestinationKeyword)
            {
                ChangeDestination(keyword.Symbol);
            }

            // Each Target selects one handler; handlers switch on Symbol and ignore symbols they
            // do not list.
            switch (keyword.Target)
            {
                case Target.Default:
                {
                    ProcessDefault(keyword);
                    break;
                }

                // A destination that is not processed is skipped up to the brace that closes its
                // group, as an unknown word after \* is.
                case Target.Skip:
                {
                    _mode = Mode.Skip;
                    _skipCounter = 1;
                    break;
                }

                case Target.Format:
                {
                    ProcessFormat(keyword);
                    break;
                }

                case Target.Symbol:
                {
                    ProcessSymbol(keyword);
                    break;
                }

                case Target.Unicode:
                {
                    ProcessUnicode(keyword);
                    break;
                }

                case Target.FontTable:
                {
                    ProcessFontTable(keyword);
                    break;
                }

                case Target.ColorTable:
                {
                    ProcessColorTable(keyword);
                    break;
                }

                case Target.InfoGroup:
                {
                    ProcessInfoGroup(keyword);
                    break;
                }

                case Target.DocumentProperties:
                {
                    ProcessDocumentProperties(keyword);
                    break;
                }

                case Target.SectionProperties:
                {
                    ProcessSectionProperties(keyword);
                    break;
                }

                case Target.ParagraphProperties:
                {
                    ProcessParagraphProperties(keyword);
                    break;
                }

                case Target.TableProperties:
                {
                    ProcessTableProperties(keyword);
                    break;
                }

                case Target.CharacterProperties:
                {
                    ProcessCharacterProperties(keyword);
                    break;
                }

                case Target.Field:
                {
                    ProcessField(keyword);
                    break;
                }

                case Target.Image:
                {
                    ProcessImage(keyword);
                    break;
                }
            }
        }

        /// <summary>
        /// Edits State.Paragraph; \par and \tx are the only paragraph words passed on to the
        /// callback.
        /// </summary>
        private void ProcessParagraphProperties(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case Symbols.PARD:
                {
                    _state.Paragraph.InTable = false;
                    _state.Paragraph.Alignment = ParagraphAlignment.LeftAligned;
                    _state.Paragraph.FirstIndent = 0;
                    _state.Paragraph.LeftIndent = 0;
                    _state.Paragraph.RightIndent = 0;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case Symbols.INTBL:
                {
                    _state.Paragraph.InTable = true;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case Symbols.QC:
                {
                    _state.Paragraph.Alignment = ParagraphAlignment.Centered;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case Symbols.QJ:
                {
                    _state.Paragraph.Alignment = ParagraphAlignment.Justified;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case Symbols.QL:
                {
                    _state.Paragraph.Alignment = ParagraphAlignment.LeftAligned;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case Symbols.QR:
                {
                    _state.Paragraph.Alignment = ParagraphAlignment.RightAligned;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case Symbols.QD:
                {
                    _state.Paragraph.Alignment = ParagraphAlignment.Distributed;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case Symbols.FI:
                {
                    _state.Paragraph.FirstIndent = ((ValueKeyword)keyword).Value;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case Symbols.LI:
                {
                    _state.Paragraph.LeftIndent = ((ValueKeyword)keyword).Value;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case Symbols.RI:
                {
                    _state.Paragraph.RightIndent = ((ValueKeyword)keyword).Value;
                    _state.Paragraph.Changed = true;
                    break;
                }

                // \par and \tx go to the receiver as events; \tx's position is in the keyword's
                // Value.
                case Symbols.PAR:
                case Symbols.TX:
                {
                    _callback.OnKeyword(keyword);
                    break;
                }
            }
        }

        /// <summary>
        /// Edits State.Section; \sect is passed to the callback, and \sectd restarts the section
        /// from the document values.
        /// </summary>
        private void ProcessSectionProperties(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case Symbols.SECT:
                {
                    // The callback receives the keyword object itself, as it does for \par, \tx,
                    // \row and \cell.
                    _callback.OnKeyword(keyword);
                    break;
                }

                case Symbols.SECTD:
                {
                    _state.Section.PageWidth = _state.Document.PaperWidth;
                    _state.Section.PageHeight = _state.Document.PaperHeight;
                    _state.Section.LeftMargin = _state.Document.LeftMargin;
                    _state.Section.TopMargin = _state.Document.TopMargin;
                    _state.Section.RightMargin = _state.Document.RightMargin;
                    _state.Section.BottomMargin = _state.Document.BottomMargin;
                    _state.Section.Landscape = _state.Document.Landscape;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.PGWSXN:
                {
                    _state.Section.PageWidth = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.PGHSXN:
                {
                    _state.Section.PageHeight = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.MARGLSXN:
                {
                    _state.Section.LeftMargin = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.MARGTSXN:
                {
                    _state.Section.TopMargin = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.MARGRSXN:
                {
                    _state.Section.RightMargin = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.MARGBSXN:
                {
                    _state.Section.BottomMargin = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case Symbols.LNDSCPSXN:
                {
                    _state.Section.Landscape = true;
                    _state.Section.Changed = true;
                    break;
                }
            }
        }

        private void ProcessSymbol(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case Symbols.Asterisk:
                {
                    // Takes effect only at the next keyword: ProcessKeyword clears it, or starts a
                    // skip if that word is unknown.
                    _marked = true;
                    break;
                }

                case Symbols.Apostrophe:
                {
                    // Read then collects the next two characters as hex digits and sends the
                    // resulting byte through ProcessChar.
                    _format = Format.Hex;
                    break;
                }

                case Symbols.HyphenMinus:
                {
                    ProcessChar('-');
                    break;
                }

                case Symbols.Colon:
                {
                    ProcessChar(':');
                    break;
                }

                case Symbols.ReverseSolidus:
                {
                    ProcessChar('\\');
                    break;
                }

                case Symbols.LowLine:
                {
                    ProcessChar('_');
                    break;
                }

                case Symbols.LeftCurlyBracket:
                {
                    ProcessChar('{');
                    break;
                }

                case Symbols.VerticalLine:
                {
                    ProcessChar('|');
                    break;
                }

                case Symbols.RightCurlyBracket:
                {
                    ProcessChar('}');
                    break;
                }

                case Symbols.Tilde:
                {
                    // \~ comes out as a plain space.
                    ProcessChar(' ');
                    break;
                }

                case Symbols.LINE:
                {
                    // \line is sent as a carriage return.
                    ProcessChar('\r');
                    break;
                }

                case Symbols.LQUOTE:
                {
                    // Typographic quotes, dashes and spaces are sent as their plain ASCII forms.
                    ProcessChar((char)39);
                    break;
                }

                case Symbols.RQUOTE:
                {
                    ProcessChar((char)39);
                    break;
                }

                case Symbols.LDBLQUOTE:
                {
                    ProcessChar('\"');
                    break;
                }

                case Symbols.RDBLQUOTE:
                {
                    ProcessChar('\"');
                    break;
                }

                case Symbols.TAB:
                {
                    ProcessChar('\t');
                    break;
                }

                case Symbols.EMDASH:
                {
                    ProcessChar('-');
                    break;
                }

                case Symbols.ENDASH:
                {
                    ProcessChar('-');
                    break;
                }

                case Symbols.EMSPACE:
                {
                    ProcessChar(' ');
                    break;
                }

                case Symbols.ENSPACE:
                {
                    ProcessChar(' ');
                    break;
                }

                case Symbols.QMSPACE:
                {
                    ProcessChar(' ');
                    break;
                }

                case Symbols.BULLET:
                {
                    ProcessChar((char)9679);
                    break;
                }
            }
        }

        /// <summary>
        /// Row and cell ends carry no state here; they are passed to the callback as they come.
        /// </summary>
        private void ProcessTableProperties(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case Symbols.ROW:
                {
                    _callback.OnKeyword(keyword);
                    break;
                }

                case Symbols.CELL:
                {
                    _callback.OnKeyword(keyword);
                    break;
                }
            }
        }

        private void ProcessUnicode(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case Symbols.UPR:
                {
                    _mode = Mode.Skip;
                    _skipCounter = 0;
                    break;
                }

                case Symbols.U:
                {
                    _unicodeCounter = _state.UnicodeCounter;
                    _format = Format.Unicode;
                    // The parameter goes to ProcessChar as the character itself; Unicode format
                    // lets it past the fallback check there.
                    ProcessChar(((ValueKeyword)keyword).Value);
                    break;
                }

                case Symbols.UC:
                {
                    _state.UnicodeCounter = ((ValueKeyword)keyword).Value;
                    break;
                }
            }
        }

        /// <summary>
        /// Saves a State built from the current one, together with the current charset, so PopState
        /// can bring both back; the live _state keeps being edited inside the group.
        /// </summary>
        private void PushState()
        {
            State state = new State(_state);
            state.Charset = _charset;

            _states.Push(state);

            // A '{' ends any pending hex or unicode format.
            _format = Format.Default;

            _groupCounter++;
            // Only braces opened while skipping are counted. The brace that opened a skipped
            // destination was read before Skip began, which is why the skip count starts at 1.
            if (_mode == Mode.Skip)
            {
                _skipCounter++;
            }
        }

        /// <summary>
        /// Returns the next byte, or -1 at the end of the stream. Bytes stepped back over by
        /// UnreadChar are replayed from _buffer first. New bytes are appended until the buffer
        /// holds _capacity; after that the oldest is dropped and _position stays at the end. For
        /// example, with 25 bytes held, a 26th removes the first, _position stays 25, and
        /// UnreadChar points it at 24, the 26th byte.
        /// </summary>
        private int ReadChar()
        {
            int ch = -1;

            if (_position < _buffer.Count)
            {
                ch = _buffer[_position];
                _position++;
            }
            else
            {
                ch = _stream.ReadByte();
                if (ch != -1)
                {
                    if (_position < _capacity)
                    {
                        _buffer.Add((byte)ch);
                        _position++;
                    }
                    else
                    {
                        _buffer.RemoveAt(0);
                        _buffer.Add((byte)ch);
                    }
                }
            }

            return ch;
        }

        /// <summary>
        /// Reads a control word after a backslash and hands it to ProcessKeyword. Returns false at
        /// the end of the stream right after the backslash or after a '-', or when a '-' has no
        /// digits; Read then returns at once.
        /// </summary>
        private bool ReadKeyword()
        {
            int ch = ReadChar();
            if (ch == -1)
            {
                return false;
            }

            // A non-letter right after the backslash is a control symbol named by that one
            // character, such as \' or \{; it takes no parameter, and no delimiter is read.
            if (!char.IsLetter((char)ch))
            {
                string name = char.ToString((char)ch);
                ProcessKeyword(name, 0, false);
                return true;
            }

            CharBuffer buffer = new CharBuffer(30);

            // Bytes are cast straight to char, so char.IsLetter also accepts bytes above 127 that
            // map to letters, such as 233.
            while (char.IsLetter((char)ch))
            {
                buffer.Add((char)ch);

                ch = ReadChar();
                // A word cut off by the end of the stream is still processed, without a parameter.
                if (ch == -1)
                {
                    string name = buffer.ToString();
                    ProcessKeyword(name, 0, false);
                    return true;
                }
            }

            string keyword = buffer.ToString();
            buffer.Clear();

            bool minus = false;
            // A '-' starts a negative parameter: \li-360 gives -360.
            if (ch == '-')
            {
                minus = true;

                ch = ReadChar();
                if (ch == -1)
                {
                    return false;
                }
            }

            // The digits run up to the first non-digit. Convert.ToInt32 throws OverflowException
            // when they exceed the Int32 range.
            if (char.IsDigit((char)ch))
            {
                while (ch != -1 && char.IsDigit((char)ch))
                {
                    buffer.Add((char)ch);
                    ch = ReadChar();
                }

                int value = Convert.ToInt32(buffer.ToString());
                if (minus)
                {
                    value = -value;
                }

                ProcessKeyword(keyword, value, true);
            }
            else
            {
                if (minus)
                {
                    return false;
                }

                ProcessKeyword(keyword, 0, false);
            }

            // A single space ends the word and is consumed; any other delimiter is stepped back
            // over so Read handles it. For \b\i the second backslash is unread; for \fs24 Hello
            // the space is consumed, and the text starts at H.
            if (ch != ' ')
            {
                UnreadChar();
            }

            return true;
        }

        /// <summary>
        /// Steps back one byte so the next ReadChar replays it from _buffer; the position never
        /// goes below the start of the buffer.
        /// </summary>
        private void UnreadChar()
        {
            _position--;
            if (_position < 0)
            {
                _position = 0;
            }
        }

        /// <exclude/>
        public void Read()
        {
            // Runs the whole parse one byte at a time. OnStart comes first and OnEnd follows when
            // the loop ends at the end of the stream. A '}' that takes the group count below zero,
            // or a false from ReadKeyword, returns at once.
            _callback.OnStart();

            // code and size collect a hex digit pair across loop turns and are reset after each
            // pair.
            byte code = 0;
            int size = 0;

            while (true)
            {
                if (_groupCounter < 0)
                {
                    return;
                }

                int ch = ReadChar();
                if (ch == -1)
                {
                    break;
                }

                // Inside \bin, every byte, braces and backslashes included, is data for
                // ProcessChar.
                if (_format == Format.Bin)
                {
                    ProcessChar(ch);
                    continue;
                }

                switch (ch)
                {
                    // Line breaks in the source are not content and are dropped, so a hex pair
                    // split across lines still joins.
                    case '\x0D':
                    case '\x0A':
                    {
                        break;
                    }

                    case '{':
                    {
                        PushState();
                        break;
                    }

                    case '}':
                    {
                        PopState();
                        break;
                    }

                    case '\\':
                    {
                        if (!ReadKeyword())
                        {
                            return;
                        }
                        break;
                    }

                    default:
                    {
                        // In Default format outside destination 99, a byte is a text character; in
                        // Hex format, or in destination 99, bytes are taken as hex digits.
                        if (_format == Format.Default && _state.Destination != 99)
                        {
                            ProcessChar(ch);
                        }
                        else
                        {
                            size++;
                            // Shifts the earlier digit into the high four bits. For \'e9, 'e'
                            // gives 14, then 14*16+9 = 233, which goes to ProcessChar. A character
                            // that is not a hex digit adds nothing but still counts toward the
                            // pair.
                            code <<= 4;

                            if (ch >= '0' && ch <= '9')
                            {
                                code += (byte)(ch - 48);
                            }

                            if (ch >= 'a' && ch <= 'f')
                            {
                                code += (byte)(ch - 'a' + 10);
                            }

                            if (ch >= 'A' && ch <= 'F')
                            {
                                code += (byte)(ch - 'A' + 10);
                            }

                            // Each completed pair ends Hex format, so \' covers exactly two
                            // characters.
                            if (size == 2)
                            {
                                ProcessChar(code);
                                _format = Format.Default;
                                code = 0;
                                size = 0;
                            }
                        }
                        break;
                    }
                }
            }

            // Reached only when the stream runs out.
            _callback.OnEnd();
        }
    }
}
