/*
 * Two matching tables for RTF control words. Names holds each word's text without its leading
 * backslash, and Symbols holds a byte id for the same word under the same member name. The two
 * classes pair up by member name, not by position, so an entry added to one needs its twin in the
 * other. Names also has a further run of words, from AFTNCN to XE, with no Symbols entry.
 */
namespace Infragistics.Documents.Reports.RTF.Defs {
    /// <summary>
    /// The values are const strings, so each use is compiled into the calling assembly, and a
    /// changed value here needs a rebuild of every assembly that reads it.
    /// </summary>
    public static class Names {
        /// <summary>
        /// rtf opens every RTF document, as in {\rtf1 ...}, where the number after it is the format
        /// version.
        /// </summary>
        public const string RTF = "rtf";
        /// <summary>
        /// bin takes a byte count N, and exactly N raw bytes follow that must not be scanned as
        /// text; \bin4 means the next four bytes are data.
        /// </summary>
        public const string BIN = "bin";
        /// <summary>
        /// The one-character words from here to Tilde are control symbols, a backslash plus one
        /// non-letter. Asterisk marks the destination after it as one a reader may skip if it does
        /// not know it.
        /// </summary>
        public const string Asterisk = "*";
        /// <summary>
        /// Apostrophe starts a two-digit hex byte, so \'e9 is the byte 0xE9 in the current code
        /// page.
        /// </summary>
        public const string Apostrophe = "'";
        /// <summary>
        /// HyphenMinus is an optional hyphen, LowLine a non-breaking hyphen and Tilde a
        /// non-breaking space.
        /// </summary>
        public const string HyphenMinus = "-";
        public const string Colon = ":";
        /// <summary>
        /// The escaped literal is a single backslash character. Backslash and the two curly
        /// brackets are how RTF puts those three characters into text.
        /// </summary>
        public const string ReverseSolidus = "\\";
        public const string LowLine = "_";
        public const string LeftCurlyBracket = "{";
        public const string VerticalLine = "|";
        public const string RightCurlyBracket = "}";
        public const string Tilde = "~";
        /// <summary>
        /// line breaks the line without ending the paragraph, unlike par.
        /// </summary>
        public const string LINE = "line";
        /// <summary>
        /// Each quote, dash, space and bullet word stands for one typographic character, so it
        /// produces text rather than formatting.
        /// </summary>
        public const string LQUOTE = "lquote";
        public const string RQUOTE = "rquote";
        public const string LDBLQUOTE = "ldblquote";
        public const string RDBLQUOTE = "rdblquote";
        public const string TAB = "tab";
        public const string EMDASH = "emdash";
        public const string ENDASH = "endash";
        public const string EMSPACE = "emspace";
        public const string ENSPACE = "enspace";
        public const string QMSPACE = "qmspace";
        public const string BULLET = "bullet";
        /// <summary>
        /// upr wraps two alternatives, an ANSI group and a ud group with Unicode text. A reader
        /// that understands ud uses the second.
        /// </summary>
        public const string UPR = "upr";
        public const string UD = "ud";
        public const string U = "u";
        /// <summary>
        /// uc sets how many fallback characters follow each u. A reader that used the Unicode value
        /// must skip them, and the count is 1 when uc is absent.
        /// </summary>
        public const string UC = "uc";
        /// <summary>
        /// fonttbl opens the font table. Each entry starts with f and a font number, then a family
        /// word from fnil to fbidi, and may carry fcharset.
        /// </summary>
        public const string FONTTBL = "fonttbl";
        public const string F = "f";
        public const string FNIL = "fnil";
        public const string FROMAN = "froman";
        public const string FSWISS = "fswiss";
        public const string FMODERN = "fmodern";
        public const string FSCRIPT = "fscript";
        public const string FDECOR = "fdecor";
        public const string FTECH = "ftech";
        public const string FBIDI = "fbidi";
        public const string FCHARSET = "fcharset";
        /// <summary>
        /// deff gives the font number used where no f is set.
        /// </summary>
        public const string DEFF = "deff";
        /// <summary>
        /// colortbl lists colors separated by semicolons, each built from red, green and blue
        /// values 0 to 255. cf and cb refer to entries by index counted from 0, so \cf2 uses the
        /// third entry.
        /// </summary>
        public const string COLORTBL = "colortbl";
        public const string RED = "red";
        public const string GREEN = "green";
        public const string BLUE = "blue";
        /// <summary>
        /// info opens the document-information group, whose fields from title to keywords hold
        /// plain text.
        /// </summary>
        public const string INFO = "info";
        public const string TITLE = "title";
        public const string SUBJECT = "subject";
        public const string AUTHOR = "author";
        public const string MANAGER = "manager";
        public const string COMPANY = "company";
        public const string OPERATOR = "operator";
        public const string CATEGORY = "category";
        public const string KEYWORDS = "keywords";
        /// <summary>
        /// deftab is the default tab width in twips, and 720 twips is half an inch because an inch
        /// is 1440 twips.
        /// </summary>
        public const string DEFTAB = "deftab";
        /// <summary>
        /// The paper and margin words give document-wide sizes in twips, so \paperw12240 is 12240 /
        /// 1440 = 8.5 inches.
        /// </summary>
        public const string PAPERW = "paperw";
        public const string PAPERH = "paperh";
        public const string MARGL = "margl";
        public const string MARGT = "margt";
        public const string MARGR = "margr";
        public const string MARGB = "margb";
        /// <summary>
        /// landscape applies to the whole document, and lndscpsxn does the same for one section.
        /// </summary>
        public const string LANDSCAPE = "landscape";
        /// <summary>
        /// sect ends a section and sectd resets section properties to defaults. The words ending in
        /// sxn then override page size and margins for that section only.
        /// </summary>
        public const string SECT = "sect";
        public const string SECTD = "sectd";
        public const string PGWSXN = "pgwsxn";
        public const string PGHSXN = "pghsxn";
        public const string MARGLSXN = "marglsxn";
        public const string MARGTSXN = "margtsxn";
        public const string MARGRSXN = "margrsxn";
        public const string MARGBSXN = "margbsxn";
        public const string LNDSCPSXN = "lndscpsxn";
        /// <summary>
        /// par ends a paragraph, while pard resets paragraph formatting to defaults without ending
        /// one.
        /// </summary>
        public const string PAR = "par";
        public const string PARD = "pard";
        /// <summary>
        /// intbl marks a paragraph as table content, and cell and row end a cell and a row.
        /// </summary>
        public const string INTBL = "intbl";
        /// <summary>
        /// The q words set paragraph alignment to center, justified, left, right or distributed.
        /// </summary>
        public const string QC = "qc";
        public const string QJ = "qj";
        public const string QL = "ql";
        public const string QR = "qr";
        public const string QD = "qd";
        /// <summary>
        /// FI is the first-line indent and LI is the left indent, matching their member names.
        /// </summary>
        public const string FI = "fi";
        public const string LI = "li";
        /// <summary>
        /// RI is the right indent. All three indents are in twips, and a negative first-line indent
        /// gives a hanging first line.
        /// </summary>
        public const string RI = "ri";
        /// <summary>
        /// tx sets one tab stop at a position in twips, and a paragraph can carry several.
        /// </summary>
        public const string TX = "tx";
        public const string ROW = "row";
        public const string CELL = "cell";
        /// <summary>
        /// plain resets character formatting to defaults.
        /// </summary>
        public const string PLAIN = "plain";
        /// <summary>
        /// b, caps, i and strike are toggles. The bare word turns the style on, and the same word
        /// with parameter 0, such as \b0, turns it off.
        /// </summary>
        public const string B = "b";
        public const string CAPS = "caps";
        /// <summary>
        /// cb and cf choose the background and foreground colors by colortbl index.
        /// </summary>
        public const string CB = "cb";
        public const string CF = "cf";
        /// <summary>
        /// fs is the font size in half-points, so \fs24 is 12 points.
        /// </summary>
        public const string FS = "fs";
        public const string I = "i";
        /// <summary>
        /// nosupersub cancels both sub and super, and ulnone cancels ul.
        /// </summary>
        public const string NOSUPERSUB = "nosupersub";
        public const string SUB = "sub";
        public const string SUPER = "super";
        public const string UL = "ul";
        public const string ULNONE = "ulnone";
        public const string STRIKE = "strike";
        /// <summary>
        /// A field group holds an fldinst instruction and an fldrslt group with the last computed
        /// result, which can be shown as plain text.
        /// </summary>
        public const string FIELD = "field";
        public const string FLDRSLT = "fldrslt";
        /// <summary>
        /// shppict wraps a pict group. pict holds picture data, wmetafile marks it as a Windows
        /// metafile, and picw and pich give its width and height.
        /// </summary>
        public const string SHPPICT = "shppict";
        public const string PICT = "pict";
        public const string WMETAFILE = "wmetafile";
        public const string PICW = "picw";
        public const string PICH = "pich";
        /// <summary>
        /// No word from here to the end of Names has a Symbols constant.
        /// </summary>
        public const string AFTNCN = "aftncn";
        public const string AFTNSEP = "aftnsep";
        public const string AFTNSEPC = "aftnsepc";
        public const string ANNOTATION = "annotation";
        public const string ATNAUTHOR = "atnauthor";
        public const string ATNDATE = "atndate";
        public const string ATNICN = "atnicn";
        public const string ATNID = "atnid";
        public const string ATNPARENT = "atnparent";
        public const string ATNREF = "atnref";
        public const string ATNTIME = "atntime";
        public const string ATRFEND = "atrfend";
        public const string ATRFSTART = "atrfstart";
        public const string BACKGROUND = "background";
        public const string BKMKEND = "bkmkend";
        public const string BKMKSTART = "bkmkstart";
        public const string BUPTIM = "buptim";
        public const string COMMENT = "comment";
        public const string CREATIM = "creatim";
        public const string DATAFIELD = "datafield";
        public const string DO = "do";
        public const string DOCCOMM = "doccomm";
        public const string DOCVAR = "docvar";
        public const string DPTXBXTEXT = "dptxbxtext";
        public const string FALT = "falt";
        public const string FCHARS = "fchars";
        public const string FFDEFTEXT = "ffdeftext";
        public const string FFENTRYMCR = "ffentrymcr";
        public const string FFEXITMCR = "ffexitmcr";
        public const string FFFORMAT = "ffformat";
        public const string FFHELPTEXT = "ffhelptext";
        public const string FFL = "ffl";
        public const string FFNAME = "ffname";
        public const string FFSTATTEXT = "ffstattext";
        public const string FILE = "file";
        public const string FILETBL = "filetbl";
        public const string FLDINST = "fldinst";
        public const string FLDTYPE = "fldtype";
        public const string FNAME = "fname";
        public const string FONTEMB = "fontemb";
        public const string FONTFILE = "fontfile";
        public const string FOOTER = "footer";
        public const string FOOTERF = "footerf";
        public const string FOOTERL = "footerl";
        public const string FOOTNOTE = "footnote";
        public const string FORMFIELD = "formfield";
        public const string FTNCN = "ftncn";
        public const string FTNSEP = "ftnsep";
        public const string FTNSEPC = "ftnsepc";
        public const string G = "g";
        public const string GCW = "gcw";
        public const string GENERATOR = "generator";
        public const string GRIDTBL = "gridtbl";
        public const string HEADER = "header";
        public const string HEADERF = "headerf";
        public const string HEADERL = "headerl";
        public const string HTMLTAG = "htmltag";
        public const string KEYCODE = "keycode";
        public const string LCHARS = "lchars";
        public const string LEVELNUMBERS = "levelnumbers";
        public const string LISTNAME = "listname";
        public const string LISTTEXT = "listtext";
        public const string MHTMLTAG = "mhtmltag";
        public const string NESTTABLEPROPS = "nesttableprops";
        public const string NEXTFILE = "nextfile";
        public const string NONESTTABLES = "nonesttables";
        public const string OBJALIAS = "objalias";
        public const string OBJCLASS = "objclass";
        public const string OBJDATA = "objdata";
        public const string OBJECT = "object";
        public const string OBJNAME = "objname";
        public const string OBJSECT = "objsect";
        public const string OBJTIME = "objtime";
        public const string OLDCPROPS = "oldcprops";
        public const string OLDPPROPS = "oldpprops";
        public const string OLDSPROPS = "oldsprops";
        public const string OLDTPROPS = "oldtprops";
        public const string PANOSE = "panose";
        public const string PGP = "pgp";
        public const string PGPTBL = "pgptbl";
        public const string PICPROP = "picprop";
        public const string PN = "pn";
        public const string PNSECLVL = "pnseclvl";
        public const string PNTEXT = "pntext";
        public const string PNTXTA = "pntxta";
        public const string PNTXTB = "pntxtb";
        public const string PRINTIM = "printim";
        public const string PRIVATE = "private";
        public const string PWD = "pwd";
        public const string PXE = "pxe";
        public const string RESULT = "result";
        public const string REVTBL = "revtbl";
        public const string REVTIM = "revtim";
        public const string RSIDTBL = "rsidtbl";
        public const string RXE = "rxe";
        public const string STYLESHEET = "stylesheet";
        public const string TC = "tc";
        public const string TEMPLATE = "template";
        public const string TXE = "txe";
        public const string URTF = "urtf";
        public const string USERPROPS = "userprops";
        public const string V = "v";
        public const string XE = "xe";
    }

    /// <summary>
    /// Byte ids for the control words, numbered 1 to 104 with no gaps or repeats, so no id is 0.
    /// The byte type limits the table to 255 ids.
    /// </summary>
    public static class Symbols {
        public const byte RTF = 1;
        public const byte BIN = 2;
        public const byte Asterisk = 3;
        public const byte Apostrophe = 4;
        public const byte HyphenMinus = 5;
        public const byte Colon = 6;
        public const byte ReverseSolidus = 7;
        public const byte LowLine = 8;
        public const byte LeftCurlyBracket = 9;
        public const byte VerticalLine = 10;
        public const byte RightCurlyBracket = 11;
        public const byte Tilde = 12;
        public const byte LINE = 13;
        public const byte LQUOTE = 14;
        public const byte RQUOTE = 15;
        public const byte LDBLQUOTE = 16;
        public const byte RDBLQUOTE = 17;
        public const byte TAB = 18;
        public const byte EMDASH = 19;
        public const byte ENDASH = 20;
        public const byte EMSPACE = 21;
        public const byte ENSPACE = 22;
        public const byte QMSPACE = 23;
        public const byte BULLET = 24;
        public const byte UPR = 25;
        public const byte UD = 26;
        public const byte U = 27;
        public const byte UC = 28;
        public const byte FONTTBL = 29;
        public const byte F = 30;
        public const byte FNIL = 31;
        public const byte FROMAN = 32;
        public const byte FSWISS = 33;
        public const byte FMODERN = 34;
        public const byte FSCRIPT = 35;
        public const byte FDECOR = 36;
        public const byte FTECH = 37;
        public const byte FBIDI = 38;
        public const byte FCHARSET = 39;
        public const byte DEFF = 40;
        public const byte COLORTBL = 41;
        public const byte RED = 42;
        public const byte GREEN = 43;
        public const byte BLUE = 44;
        public const byte INFO = 45;
        public const byte TITLE = 46;
        public const byte SUBJECT = 47;
        public const byte AUTHOR = 48;
        public const byte MANAGER = 49;
        public const byte COMPANY = 50;
        public const byte OPERATOR = 51;
        public const byte CATEGORY = 52;
        public const byte KEYWORDS = 53;
        public const byte DEFTAB = 54;
        public const byte PAPERW = 55;
        public const byte PAPERH = 56;
        public const byte MARGL = 57;
        public const byte MARGT = 58;
        public const byte MARGR = 59;
        public const byte MARGB = 60;
        public const byte LANDSCAPE = 61;
        public const byte SECT = 62;
        public const byte SECTD = 63;
        public const byte PGWSXN = 64;
        public const byte PGHSXN = 65;
        public const byte MARGLSXN = 66;
        public const byte MARGTSXN = 67;
        public const byte MARGRSXN = 68;
        public const byte MARGBSXN = 69;
        public const byte LNDSCPSXN = 70;
        public const byte PAR = 71;
        public const byte PARD = 72;
        public const byte INTBL = 73;
        public const byte QC = 74;
        public const byte QJ = 75;
        public const byte QL = 76;
        public const byte QR = 77;
        public const byte QD = 78;
        /// <summary>
        /// The order differs from Names: LI takes 79 and FI takes 80 here, although Names lists FI
        /// first.
        /// </summary>
        public const byte LI = 79;
        public const byte FI = 80;
        public const byte RI = 81;
        public const byte ROW = 82;
        public const byte CELL = 83;
        public const byte PLAIN = 84;
        public const byte B = 85;
        public const byte CAPS = 86;
        public const byte CB = 87;
        public const byte CF = 88;
        public const byte FS = 89;
        public const byte I = 90;
        public const byte NOSUPERSUB = 91;
        public const byte SUB = 92;
        public const byte SUPER = 93;
        public const byte UL = 94;
        public const byte ULNONE = 95;
        public const byte FIELD = 96;
        public const byte FLDRSLT = 97;
        public const byte SHPPICT = 98;
        public const byte PICT = 99;
        public const byte WMETAFILE = 100;
        public const byte PICW = 101;
        public const byte PICH = 102;
        /// <summary>
        /// TX and STRIKE hold the last two ids, 103 and 104, although Names lists them among the
        /// paragraph and character words. A new entry needs an unused value, and 105 is the next
        /// free one.
        /// </summary>
        public const byte TX = 103;
        public const byte STRIKE = 104;
    }
}
