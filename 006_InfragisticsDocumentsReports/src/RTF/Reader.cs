using System.Collections.Generic;
using System.IO;
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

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

        private enum Mode
        {
            Default,
            Skip
        }

        private static Dictionary<string, Keyword> _keywords;

        private readonly Stream _stream;
        private readonly ICallback _callback;
        private List<byte> _buffer;
        private int _capacity;
        private int _position;

        private Format _format;
        private Mode _mode;

        private int _groupCounter;
        private int _unicodeCounter;
        private int _binaryCounter;

        private bool _marked;
        private int _skipCounter;

        private Stack<State> _states;
        private State _state;

        private Dictionary<int, Font> _fonts;
        private Dictionary<int, Color> _colors;

        private Font _activeFont;
        private Color _activeColor;

        private int _defaultFontIndex;
        private int _defaultColorIndex;

        private Info _info;

        private MemoryStream _imageStream;
        private int _imageWidth;
        private int _imageHeight;

        private byte _charset;


        /// <summary>
        /// Maps RTF control words to keyword objects. The Symbol number is what the handlers switch
        /// on, and Target picks the handler. Symbol 0 with Target.Skip marks destinations that are
        /// not processed.
        /// </summary>
        static Reader()
        {
            _keywords = new Dictionary<string, Keyword>(500);

            _keywords.Add("rtf", new DestinationKeyword(1, Target.Default));
            _keywords.Add("bin", new ValueKeyword(2, Target.Format));
            _keywords.Add("*", new SymbolKeyword(3, Target.Symbol));
            _keywords.Add("'", new SymbolKeyword(4, Target.Symbol));
            _keywords.Add("-", new SymbolKeyword(5, Target.Symbol));
            _keywords.Add(":", new SymbolKeyword(6, Target.Symbol));
            _keywords.Add("\\", new SymbolKeyword(7, Target.Symbol));
            _keywords.Add("_", new SymbolKeyword(8, Target.Symbol));
            _keywords.Add("{", new SymbolKeyword(9, Target.Symbol));
            _keywords.Add("|", new SymbolKeyword(10, Target.Symbol));
            _keywords.Add("}", new SymbolKeyword(11, Target.Symbol));
            _keywords.Add("~", new SymbolKeyword(12, Target.Symbol));
            _keywords.Add("line", new SymbolKeyword(13, Target.Symbol));
            _keywords.Add("lquote", new SymbolKeyword(14, Target.Symbol));
            _keywords.Add("rquote", new SymbolKeyword(15, Target.Symbol));
            _keywords.Add("ldblquote", new SymbolKeyword(16, Target.Symbol));
            _keywords.Add("rdblquote", new SymbolKeyword(17, Target.Symbol));
            _keywords.Add("tab", new SymbolKeyword(18, Target.Symbol));
            _keywords.Add("emdash", new SymbolKeyword(19, Target.Symbol));
            _keywords.Add("endash", new SymbolKeyword(20, Target.Symbol));
            _keywords.Add("emspace", new SymbolKeyword(21, Target.Symbol));
            _keywords.Add("enspace", new SymbolKeyword(22, Target.Symbol));
            _keywords.Add("qmspace", new SymbolKeyword(23, Target.Symbol));
            _keywords.Add("bullet", new SymbolKeyword(24, Target.Symbol));

            _keywords.Add("upr", new DestinationKeyword(25, Target.Unicode));
            _keywords.Add("ud", new DestinationKeyword(26, Target.Unicode));
            // The third argument is the parameter value assumed when the word appears without a
            // number.
            _keywords.Add("u", new ValueKeyword(27, Target.Unicode, 0));
            _keywords.Add("uc", new ValueKeyword(28, Target.Unicode, 1));

            _keywords.Add("fonttbl", new DestinationKeyword(29, Target.FontTable));
            _keywords.Add("f", new ValueKeyword(30, Target.FontTable, 0));
            _keywords.Add("fnil", new FlagKeyword(31, Target.FontTable));
            _keywords.Add("froman", new FlagKeyword(32, Target.FontTable));
            _keywords.Add("fswiss", new FlagKeyword(33, Target.FontTable));
            _keywords.Add("fmodern", new FlagKeyword(34, Target.FontTable));
            _keywords.Add("fscript", new FlagKeyword(35, Target.FontTable));
            _keywords.Add("fdecor", new FlagKeyword(36, Target.FontTable));
            _keywords.Add("ftech", new FlagKeyword(37, Target.FontTable));
            _keywords.Add("fbidi", new FlagKeyword(38, Target.FontTable));
            _keywords.Add("fcharset", new ValueKeyword(39, Target.FontTable, 1));
            _keywords.Add("deff", new ValueKeyword(40, Target.FontTable, -1));

            _keywords.Add("colortbl", new DestinationKeyword(41, Target.ColorTable));
            _keywords.Add("red", new ValueKeyword(42, Target.ColorTable, 0));
            _keywords.Add("green", new ValueKeyword(43, Target.ColorTable, 0));
            _keywords.Add("blue", new ValueKeyword(44, Target.ColorTable, 0));

            _keywords.Add("info", new DestinationKeyword(45, Target.InfoGroup));
            _keywords.Add("title", new DestinationKeyword(46, Target.InfoGroup));
            _keywords.Add("subject", new DestinationKeyword(47, Target.InfoGroup));
            _keywords.Add("author", new DestinationKeyword(48, Target.InfoGroup));
            _keywords.Add("manager", new DestinationKeyword(49, Target.InfoGroup));
            _keywords.Add("company", new DestinationKeyword(50, Target.InfoGroup));
            _keywords.Add("operator", new DestinationKeyword(51, Target.InfoGroup));
            _keywords.Add("category", new DestinationKeyword(52, Target.InfoGroup));
            _keywords.Add("keywords", new DestinationKeyword(53, Target.InfoGroup));

            // Page measures are in twips; 12240 by 15840 is 8.5 by 11 inches, at 1440 twips per
            // inch.
            _keywords.Add("deftab", new ValueKeyword(54, Target.DocumentProperties, 720));
            _keywords.Add("paperw", new ValueKeyword(55, Target.DocumentProperties, 12240));
            _keywords.Add("paperh", new ValueKeyword(56, Target.DocumentProperties, 15840));
            _keywords.Add("margl", new ValueKeyword(57, Target.DocumentProperties, 1800));
            _keywords.Add("margt", new ValueKeyword(58, Target.DocumentProperties, 1440));
            _keywords.Add("margr", new ValueKeyword(59, Target.DocumentProperties, 1800));
            _keywords.Add("margb", new ValueKeyword(60, Target.DocumentProperties, 1440));
            _keywords.Add("landscape", new FlagKeyword(61, Target.DocumentProperties));

            _keywords.Add("sect", new SymbolKeyword(62, Target.SectionProperties));
            _keywords.Add("sectd", new FlagKeyword(63, Target.SectionProperties));
            _keywords.Add("pgwsxn", new ValueKeyword(64, Target.SectionProperties, 12240));
            _keywords.Add("pghsxn", new ValueKeyword(65, Target.SectionProperties, 15840));
            _keywords.Add("marglsxn", new ValueKeyword(66, Target.SectionProperties, 1800));
            _keywords.Add("margtsxn", new ValueKeyword(67, Target.SectionProperties, 1440));
            _keywords.Add("margrsxn", new ValueKeyword(68, Target.SectionProperties, 1800));
            _keywords.Add("margbsxn", new ValueKeyword(69, Target.SectionProperties, 1440));
            _keywords.Add("lndscpsxn", new FlagKeyword(70, Target.SectionProperties));

            _keywords.Add("par", new SymbolKeyword(71, Target.ParagraphProperties));
            _keywords.Add("pard", new FlagKeyword(72, Target.ParagraphProperties));
            _keywords.Add("intbl", new FlagKeyword(73, Target.ParagraphProperties));
            _keywords.Add("qc", new FlagKeyword(74, Target.ParagraphProperties));
            _keywords.Add("qj", new FlagKeyword(75, Target.ParagraphProperties));
            _keywords.Add("ql", new FlagKeyword(76, Target.ParagraphProperties));
            _keywords.Add("qr", new FlagKeyword(77, Target.ParagraphProperties));
            _keywords.Add("qd", new FlagKeyword(78, Target.ParagraphProperties));
            _keywords.Add("li", new ValueKeyword(79, Target.ParagraphProperties, 0));
            _keywords.Add("fi", new ValueKeyword(80, Target.ParagraphProperties, 0));
            _keywords.Add("ri", new ValueKeyword(81, Target.ParagraphProperties, 0));
            _keywords.Add("tx", new ValueKeyword(103, Target.ParagraphProperties, 0));

            _keywords.Add("row", new SymbolKeyword(82, Target.TableProperties));
            _keywords.Add("cell", new SymbolKeyword(83, Target.TableProperties));

            _keywords.Add("plain", new FlagKeyword(84, Target.CharacterProperties));
            _keywords.Add("b", new ToggleKeyword(85, Target.CharacterProperties, false));
            _keywords.Add("caps", new ToggleKeyword(86, Target.CharacterProperties, false));
            _keywords.Add("cb", new ValueKeyword(87, Target.CharacterProperties, -1));
            _keywords.Add("cf", new ValueKeyword(88, Target.CharacterProperties, -1));
            _keywords.Add("fs", new ValueKeyword(89, Target.CharacterProperties, -1));
            _keywords.Add("i", new ToggleKeyword(90, Target.CharacterProperties, false));
            _keywords.Add("sub", new FlagKeyword(92, Target.CharacterProperties));
            _keywords.Add("super", new FlagKeyword(93, Target.CharacterProperties));
            _keywords.Add("ul", new ToggleKeyword(94, Target.CharacterProperties, false));
            _keywords.Add("ulnone", new FlagKeyword(95, Target.CharacterProperties));
            _keywords.Add("strike", new ToggleKeyword(104, Target.CharacterProperties, false));

            _keywords.Add("field", new DestinationKeyword(96, Target.Field));
            _keywords.Add("fldrslt", new DestinationKeyword(97, Target.Field));

            _keywords.Add("shppict", new DestinationKeyword(98, Target.Image));
            _keywords.Add("pict", new DestinationKeyword(99, Target.Image));
            _keywords.Add("wmetafile", new ValueKeyword(100, Target.Image, 1));
            _keywords.Add("picw", new ValueKeyword(101, Target.Image, 0));
            _keywords.Add("pich", new ValueKeyword(102, Target.Image, 0));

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
        {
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

            // A small look-back window that lets UnreadChar step back over recently read bytes.
            _buffer = new List<byte>(25);
            _capacity = 25;

            _format = Format.Default;
            _mode = Mode.Default;

            _states = new Stack<State>();
            _state = new State();
            // Set so that the receiver reads the initial formatting before any text.
            _state.Changed = true;

            // Charset 1 (the default charset) is used until the font table or \f selects a
            // different one.
            _charset = 1;

            _fonts = new Dictionary<int, Font>(25);
            _colors = new Dictionary<int, Color>(25);

            // -1 means no \deff or colour table has been seen yet.
            _defaultFontIndex = -1;
            _defaultColorIndex = -1;

            _info = new Info();
        }

        /// <exclude/>
        public Dictionary<int, Color> Colors
        {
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
            get { return _info; }
        }

        /// <exclude/>
        public State State
        {
            get { return _state; }
        }

        private void ChangeDestination(int destination)
        {
            if (destination == 25 || destination == 26)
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
        /// Closes a group. A pushed State is restored with Changed set, so the receiver re-reads
        /// the formatting. An unbalanced '}' leaves _state as it is.
        /// </summary>
        private void PopState()
        {
            int destination = _state.Destination;

            if (_states.Count > 0)
            {
                _state = _states.Pop();
                _state.Changed = true;
            }

            // The group counter drops even when the stack is empty; Read checks for this to stop.
            _groupCounter--;

            // While skipping, the only work is counting braces down to the group that began the
            // skip.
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
                switch (destination)
                {
                    case 29: // fonttbl
                        // Once the font table is complete, the default font's charset becomes the
                        // active one used for text decoding.
                        if (_fonts.ContainsKey(_defaultFontIndex))
                        {
                            _charset = _fonts[_defaultFontIndex].Charset;
                        }
                        break;
                    case 45: // info
                        _callback.OnInfo(_info);
                        break;
                    case 99: // pict
                        // The picture stream is rewound so that Image reads the collected bytes
                        // from the start.
                        _imageStream.Position = 0;
                        Image image = new Image(_imageStream);
                        _imageStream.Close();
                        _callback.OnImage(image, _imageWidth, _imageHeight);
                        break;
                }
            }
        }

        /// <summary>
        /// Delivers one decoded character or byte to whatever the current destination collects.
        /// </summary>
        private void ProcessChar(int ch)
        {
            // Counts down the \bin payload, and Bin mode ends on the last byte.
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

            if (_mode != Mode.Skip)
            {
                switch (_state.Destination)
                {
                    case 1: // rtf
                    {
                        _callback.OnChar(EncodeChar(ch));
                        break;
                    }

                    case 97: // fldrslt
                    {
                        _callback.OnChar(EncodeChar(ch));
                        break;
                    }

                    case 29: // fonttbl
                    {
                        if (_activeFont != null)
                        {
                            _activeFont.ProcessName((char)ch);
                        }
                        break;
                    }

                    case 41: // colortbl
                    {
                        // Each ';' ends a colour entry and opens a new one at the next index. This
                        // leaves one trailing entry after the last ';'.
                        if (ch == ';')
                        {
                            _activeColor = new Color();
                            _colors.Add(_colors.Count, _activeColor);
                        }
                        break;
                    }

                    case 46: // title
                    {
                        _info.ProcessTitle(EncodeChar(ch));
                        break;
                    }

                    case 47: // subject
                    {
                        _info.ProcessSubject(EncodeChar(ch));
                        break;
                    }

                    case 48: // author
                    {
                        _info.ProcessAuthor(EncodeChar(ch));
                        break;
                    }

                    case 49: // manager
                    {
                        _info.ProcessManager(EncodeChar(ch));
                        break;
                    }

                    case 50: // company
                    {
                        _info.ProcessCompany(EncodeChar(ch));
                        break;
                    }

                    case 51: // operator
                    {
                        _info.ProcessOperator(EncodeChar(ch));
                        break;
                    }

                    case 52: // category
                    {
                        _info.ProcessCategory(EncodeChar(ch));
                        break;
                    }

                    case 53: // keywords
                    {
                        _info.ProcessKeywords(EncodeChar(ch));
                        break;
                    }

                    case 99: // pict
                    {
                        _imageStream.WriteByte((byte)ch);
                        break;
                    }
                }
            }
        }

        private void ProcessCharacterProperties(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                // Resets character formatting, with -1 meaning that no font, size or colour is
                // set. Strikeout is not part of this reset.
                case 84: // plain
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

                case 85: // b
                {
                    _state.Character.Bold = ((ToggleKeyword)keyword).Active;
                    _state.Character.Changed = true;
                    break;
                }

                case 86: // caps
                {
                    _state.Character.Capital = ((ToggleKeyword)keyword).Active;
                    _state.Character.Changed = true;
                    break;
                }

                case 87: // cb
                {
                    _state.Character.BackColorIndex = ((ValueKeyword)keyword).Value;
                    _state.Character.Changed = true;
                    break;
                }

                case 88: // cf
                {
                    _state.Character.ColorIndex = ((ValueKeyword)keyword).Value;
                    _state.Character.Changed = true;
                    break;
                }

                case 30: // f
                {
                    _state.Character.FontIndex = ((ValueKeyword)keyword).Value;
                    _state.Character.Changed = true;
                    // Switching fonts also switches the charset used to decode later bytes. An
                    // index with no table entry leaves the charset unchanged.
                    if (_fonts.ContainsKey(_state.Character.FontIndex))
                    {
                        _charset = _fonts[_state.Character.FontIndex].Charset;
                    }
                    break;
                }

                case 89: // fs
                {
                    _state.Character.FontSize = ((ValueKeyword)keyword).Value;
                    _state.Character.Changed = true;
                    break;
                }

                case 90: // i
                {
                    _state.Character.Italic = ((ToggleKeyword)keyword).Active;
                    _state.Character.Changed = true;
                    break;
                }

                case 91:
                {
                    _state.Character.Subscript = false;
                    _state.Character.Superscript = false;
                    _state.Character.Changed = true;
                    break;
                }

                case 92: // sub
                {
                    _state.Character.Subscript = true;
                    _state.Character.Changed = true;
                    break;
                }

                case 93: // super
                {
                    _state.Character.Superscript = true;
                    _state.Character.Changed = true;
                    break;
                }

                case 94: // ul
                {
                    _state.Character.Underline = ((ToggleKeyword)keyword).Active;
                    _state.Character.Changed = true;
                    break;
                }

                case 95: // ulnone
                {
                    _state.Character.Underline = false;
                    _state.Character.Changed = true;
                    break;
                }

                case 104: // strike
                {
                    _state.Character.Strikeout = ((ToggleKeyword)keyword).Active;
                    _state.Character.Changed = true;
                    break;
                }
            }
        }

        private void ProcessColorTable(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                // The opening entry at index 0 is the auto colour, which takes the entry before
                // the first ';'. Index 0 is also set as the default.
                case 41: // colortbl
                {
                    _activeColor = new Color();
                    _colors.Add(_colors.Count, _activeColor);
                    _defaultColorIndex = 0;
                    break;
                }

                case 42: // red
                {
                    if (_activeColor != null)
                    {
                        // Only the low byte of the parameter is kept, so 300 becomes 44.
                        _activeColor.R = (byte)((ValueKeyword)keyword).Value;
                    }
                    break;
                }

                case 43: // green
                {
                    if (_activeColor != null)
                    {
                        _activeColor.G = (byte)((ValueKeyword)keyword).Value;
                    }
                    break;
                }

                case 44: // blue
                {
                    if (_activeColor != null)
                    {
                        _activeColor.B = (byte)((ValueKeyword)keyword).Value;
                    }
                    break;
                }
            }
        }

        private static void ProcessDefault(Keyword keyword)
        {

        }

        private void ProcessDocumentProperties(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case 54: // deftab
                {
                    _state.Document.TabWidth = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;
                    break;
                }

                case 55: // paperw
                {
                    _state.Document.PaperWidth = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    // Document page settings are copied into the current section as well, so a
                    // section without its own values picks them up.
                    _state.Section.PageWidth = _state.Document.PaperWidth;
                    _state.Section.Changed = true;
                    break;
                }

                case 56: // paperh
                {
                    _state.Document.PaperHeight = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.PageHeight = _state.Document.PaperHeight;
                    _state.Section.Changed = true;
                    break;
                }

                case 57: // margl
                {
                    _state.Document.LeftMargin = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.LeftMargin = _state.Document.LeftMargin;
                    _state.Section.Changed = true;
                    break;
                }

                case 58: // margt
                {
                    _state.Document.TopMargin = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.TopMargin = _state.Document.TopMargin;
                    _state.Section.Changed = true;
                    break;
                }

                case 59: // margr
                {
                    _state.Document.RightMargin = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.RightMargin = _state.Document.RightMargin;
                    _state.Section.Changed = true;
                    break;
                }

                case 60: // margb
                {
                    _state.Document.BottomMargin = ((ValueKeyword)keyword).Value;
                    _state.Document.Changed = true;

                    _state.Section.BottomMargin = _state.Document.BottomMargin;
                    _state.Section.Changed = true;
                    break;
                }

                case 61: // landscape
                {
                    _state.Document.Landscape = true;
                    _state.Document.Changed = true;

                    _state.Section.Landscape = _state.Document.Landscape;
                    _state.Section.Changed = true;
                    break;
                }
            }
        }

        private static void ProcessField(Keyword keyword)
        {

        }

        private void ProcessFontTable(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case 30: // f
                {
                    // Inside the font table, \fN declares a font, and a repeated index keeps the
                    // first font. Elsewhere \fN selects the font for the following text.
                    if (_state.Destination == 29)
                    {
                        int index = ((ValueKeyword)keyword).Value;
                        if (!_fonts.ContainsKey(index))
                        {
                            // The later name characters, family and charset keywords apply to this
                            // font until the next new \fN.
                            _activeFont = new Font();
                            _fonts.Add(index, _activeFont);
                        }
                    }
                    else
                    {
                        ProcessCharacterProperties(keyword);
                    }
                    break;
                }

                case 31: // fnil
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Default;
                    }
                    break;
                }

                case 32: // froman
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Roman;
                    }
                    break;
                }

                case 33: // fswiss
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Swiss;
                    }
                    break;
                }

                case 34: // fmodern
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Modern;
                    }
                    break;
                }

                case 35: // fscript
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Script;
                    }
                    break;
                }

                case 36: // fdecor
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Decor;
                    }
                    break;
                }

                case 37: // ftech
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Tech;
                    }
                    break;
                }

                case 38: // fbidi
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Family = FontFamily.Bidi;
                    }
                    break;
                }

                case 39: // fcharset
                {
                    if (_activeFont != null)
                    {
                        _activeFont.Charset = (byte)((ValueKeyword)keyword).Value;
                    }
                    break;
                }

                case 40: // deff
                {
                    _defaultFontIndex = ((ValueKeyword)keyword).Value;
                    break;
                }
            }
        }

        private void ProcessFormat(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case 2: // bin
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
                // The shppict wrapper is skipped as a whole. The counter is 0 because the brace
                // that opened this group was counted before the skip began.
                case 98: // shppict
                {
                    _mode = Mode.Skip;
                    _skipCounter = 0;
                    break;
                }

                case 99: // pict
                {
                    // Collects the bytes of the picture body. It is turned into an Image and
                    // passed on when the pict group closes.
                    _imageStream = new MemoryStream();
                    break;
                }

                case 101: // picw
                {
                    _imageWidth = ((ValueKeyword)keyword).Value;
                    break;
                }

                case 102: // pich
                {
                    _imageHeight = ((ValueKeyword)keyword).Value;
                    break;
                }
            }
        }

        private static void ProcessInfoGroup(Keyword keyword)
        {

        }

        /// <summary>
        /// Looks up the control word and applies it. ValueKeyword and ToggleKeyword instances are
        /// shared statics, so their Value and Active fields carry the most recent parameter across
        /// all readers.
        /// </summary>
        private void ProcessKeyword(string name, int value, bool assigned)
        {
            Keyword keyword = null;

            if (_keywords.ContainsKey(name))
            {
                keyword = _keywords[name];
            }

            // An unknown word right after \* starts an ignorable destination. The skip counter
            // starts at 1 because that group's closing brace has to bring it back to 0.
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

            // While skipping, only \bin is still honoured, so its raw bytes are counted and do not
            // get mistaken for braces.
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

                // A toggle with parameter 0 turns the property off, as in \b0. Any other value, or
                // no value at all, turns it on.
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
                if (keyword is ToggleKeyword)
                {
                    ((ToggleKeyword)keyword).Active = true;
                }
            }

            // The destination is changed before dispatching. This lets the handlers, such as the
            // one for \f, see whether they are inside the font table.
            if (keyword is DestinationKeyword)
            {
                ChangeDestination(keyword.Symbol);
            }

            switch (keyword.Target)
            {
                case Target.Default:
                {
                    ProcessDefault(keyword);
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

        private void ProcessParagraphProperties(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                // Resets the paragraph properties, including dropping the in-table flag, before
                // new paragraph settings are applied.
                case 72: // pard
                {
                    _state.Paragraph.InTable = false;
                    _state.Paragraph.Alignment = ParagraphAlignment.LeftAligned;
                    _state.Paragraph.FirstIndent = 0;
                    _state.Paragraph.LeftIndent = 0;
                    _state.Paragraph.RightIndent = 0;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case 73: // intbl
                {
                    _state.Paragraph.InTable = true;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case 74: // qc
                {
                    _state.Paragraph.Alignment = ParagraphAlignment.Centered;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case 75: // qj
                {
                    _state.Paragraph.Alignment = ParagraphAlignment.Justified;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case 76: // ql
                {
                    _state.Paragraph.Alignment = ParagraphAlignment.LeftAligned;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case 77: // qr
                {
                    _state.Paragraph.Alignment = ParagraphAlignment.RightAligned;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case 78: // qd
                {
                    _state.Paragraph.Alignment = ParagraphAlignment.Distributed;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case 80: // fi
                {
                    _state.Paragraph.FirstIndent = ((ValueKeyword)keyword).Value;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case 79: // li
                {
                    _state.Paragraph.LeftIndent = ((ValueKeyword)keyword).Value;
                    _state.Paragraph.Changed = true;
                    break;
                }

                case 81: // ri
                {
                    _state.Paragraph.RightIndent = ((ValueKeyword)keyword).Value;
                    _state.Paragraph.Changed = true;
                    break;
                }

                // \par and \tx go to the receiver as events; \tx's position is in the shared
                // keyword's Value.
                case 71: // par
                case 103: // tx
                {
                    _callback.OnKeyword(keyword);
                    break;
                }
            }
        }

        private void ProcessSectionProperties(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case 62: // sect
                {
                    _callback.OnKeyword(keyword);
                    break;
                }

                // Resets the section to the current document page settings.
                case 63: // sectd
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

                case 64: // pgwsxn
                {
                    _state.Section.PageWidth = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case 65: // pghsxn
                {
                    _state.Section.PageHeight = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case 66: // marglsxn
                {
                    _state.Section.LeftMargin = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case 67: // margtsxn
                {
                    _state.Section.TopMargin = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case 68: // margrsxn
                {
                    _state.Section.RightMargin = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case 69: // margbsxn
                {
                    _state.Section.BottomMargin = ((ValueKeyword)keyword).Value;
                    _state.Section.Changed = true;
                    break;
                }

                case 70: // lndscpsxn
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
                case 3: // *
                {
                    _marked = true;
                    break;
                }

                case 4: // '
                {
                    _format = Format.Hex;
                    break;
                }

                case 5: // -
                {
                    ProcessChar('-');
                    break;
                }

                case 6: // :
                {
                    ProcessChar(':');
                    break;
                }

                case 7: // \
                {
                    ProcessChar('\\');
                    break;
                }

                case 8: // _
                {
                    ProcessChar('_');
                    break;
                }

                case 9: // {
                {
                    ProcessChar('{');
                    break;
                }

                case 10: // |
                {
                    ProcessChar('|');
                    break;
                }

                case 11: // }
                {
                    ProcessChar('}');
                    break;
                }

                case 12: // ~
                {
                    ProcessChar(' ');
                    break;
                }

                case 13: // line
                {
                    ProcessChar('\r');
                    break;
                }

                case 14: // lquote
                {
                    ProcessChar((char)39);
                    break;
                }

                case 15: // rquote
                {
                    ProcessChar((char)39);
                    break;
                }

                case 16: // ldblquote
                {
                    ProcessChar('\"');
                    break;
                }

                case 17: // rdblquote
                {
                    ProcessChar('\"');
                    break;
                }

                case 18: // tab
                {
                    ProcessChar('\t');
                    break;
                }

                case 19: // emdash
                {
                    ProcessChar('-');
                    break;
                }

                case 20: // endash
                {
                    ProcessChar('-');
                    break;
                }

                case 21: // emspace
                {
                    ProcessChar(' ');
                    break;
                }

                case 22: // enspace
                {
                    ProcessChar(' ');
                    break;
                }

                case 23: // qmspace
                {
                    ProcessChar(' ');
                    break;
                }

                case 24: // bullet
                {
                    ProcessChar((char)9679);
                    break;
                }
            }
        }

        private void ProcessTableProperties(Keyword keyword)
        {
            switch (keyword.Symbol)
            {
                case 82: // row
                {
                    _callback.OnKeyword(keyword);
                    break;
                }

                case 83: // cell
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
                case 25: // upr
                {
                    _mode = Mode.Skip;
                    _skipCounter = 0;
                    break;
                }

                case 27: // u
                {
                    _unicodeCounter = _state.UnicodeCounter;
                    _format = Format.Unicode;
                    ProcessChar(((ValueKeyword)keyword).Value);
                    break;
                }

                case 28: // uc
                {
                    _state.UnicodeCounter = ((ValueKeyword)keyword).Value;
                    break;
                }
            }
        }

        /// <summary>
        /// Opens a group by saving a copy of the current state, so changes inside the group are
        /// undone by PopState. Any pending \' is cancelled.
        /// </summary>
        private void PushState()
        {
            State state = new State(_state);

            _states.Push(state);

            _format = Format.Default;

            _groupCounter++;
            if (_mode == Mode.Skip)
            {
                // A nested group inside a skipped destination is counted so that its '}' does not
                // end the skip too early.
                _skipCounter++;
            }
        }

        /// <summary>
        /// Reads one byte, replaying from the look-back buffer first so UnreadChar can step back
        /// over bytes already taken from the stream. Returns -1 at end of stream.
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
                        // Once the buffer holds _capacity bytes, the oldest byte is dropped and
                        // _position stays put, so the window slides and _position keeps pointing
                        // just past the newest byte.
                        _buffer.RemoveAt(0);
                        _buffer.Add((byte)ch);
                    }
                }
            }

            return ch;
        }

        /// <summary>
        /// Parses a control word or control symbol after a backslash. It handles a letter name,
        /// then an optional sign, then optional digits, then an optional space delimiter.
        /// </summary>
        private bool ReadKeyword()
        {
            int ch = ReadChar();
            if (ch == -1)
            {
                return false;
            }

            // A non-letter after the backslash is a one-character control symbol such as \' or \{
            // and takes no parameter.
            if (!char.IsLetter((char)ch))
            {
                string name = char.ToString((char)ch);
                ProcessKeyword(name, 0, false);
                return true;
            }

            CharBuffer buffer = new CharBuffer(30);

            while (char.IsLetter((char)ch))
            {
                buffer.Add((char)ch);

                ch = ReadChar();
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
            if (ch == '-')
            {
                minus = true;

                ch = ReadChar();
                if (ch == -1)
                {
                    return false;
                }
            }

            if (char.IsDigit((char)ch))
            {
                while (ch != -1 && char.IsDigit((char)ch))
                {
                    buffer.Add((char)ch);
                    ch = ReadChar();
                }

                // A very long digit run overflows Int32, and Convert.ToInt32 throws.
                int value = Convert.ToInt32(buffer.ToString());
                if (minus)
                {
                    value = -value;
                }

                ProcessKeyword(keyword, value, true);
            }
            else
            {
                // A '-' that is not followed by a digit is treated as malformed input, and reading
                // ends.
                if (minus)
                {
                    return false;
                }

                ProcessKeyword(keyword, 0, false);
            }

            // In RTF a single space ends a control word and is not document text, so it is
            // consumed. Any other delimiter is pushed back so the main loop sees it.
            if (ch != ' ')
            {
                UnreadChar();
            }

            return true;
        }

        /// <summary>
        /// Steps back one byte in the look-back buffer so the next ReadChar replays it. It is
        /// clamped at zero, so stepping back past the start of the window is silently ignored.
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
            // OnStart is always called, while OnEnd is called only when the stream reaches its end
            // normally.
            _callback.OnStart();

            byte code = 0;
            int size = 0;

            while (true)
            {
                // A closing brace with no matching open drops the counter below zero, and reading
                // stops without calling OnEnd.
                if (_groupCounter < 0)
                {
                    return;
                }

                int ch = ReadChar();
                if (ch == -1)
                {
                    break;
                }

                // \binN data is raw bytes and may contain braces or backslashes, so it bypasses
                // the control-character switch until N bytes have been consumed.
                if (_format == Format.Bin)
                {
                    ProcessChar(ch);
                    continue;
                }

                switch (ch)
                {
                    // Raw line breaks in RTF source are not document text and are ignored.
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
                        // ReadKeyword returns false at end of stream and on a lone '-' with no
                        // digits. Both cases stop reading without calling OnEnd.
                        if (!ReadKeyword())
                        {
                            return;
                        }
                        break;
                    }

                    default:
                    {
                        // Hex pairs are collected either after \' or inside a pict group, where
                        // the picture body is hex text. Everything else in Default format is
                        // passed straight through as a character.
                        if (_format == Format.Default && _state.Destination != 99)
                        {
                            ProcessChar(ch);
                        }
                        else
                        {
                            size++;
                            // Two hex digits make one byte: "4f" gives 4 and then (4<<4)+15 = 79.
                            // A non-hex character still counts toward the pair but adds nothing.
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

                            if (size == 2)
                            {
                                ProcessChar(code);
                                // After \'hh the reader returns to plain text. Inside a pict the
                                // format was already Default, so this reset leaves it unchanged.
                                _format = Format.Default;
                                code = 0;
                                size = 0;
                            }
                        }
                        break;
                    }
                }
            }

            _callback.OnEnd();
        }
    }
}
