/*
 * Writes one font resource as a PDF Font dictionary in one of two forms, chosen by the assigned
 * Font. With CID rendering enabled, it emits a Type0 composite font with Identity-H encoding that
 * refers to the descendant font and ToUnicode objects. Otherwise it emits a TrueType font whose
 * character range comes from the assigned encoding, or defaults to 0..255. The related objects are
 * attached through the setters before Write, which writes them only as References. ResourceName
 * gives the key under which content refers to this font.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Reports.PDF
{
    internal class FontReference : Object
    {
        #region Member Variables
        /// <summary>
        /// Feeds only ResourceName, so distinct indexes keep the resource keys distinct.
        /// </summary>
        private int _index;
        private Font _font;
        private FontDescriptor _fontDescriptor;
        private Encoding _encoding;
        private Widths _widths;
        private UnicodeMap _unicodeMap;
        private DescendantFonts _descendantFonts;
        private CIDWidthArray _cidWidthArray;
        #endregion //Member Variables

        #region Constructor
        public FontReference(int index)
        {
            _index = index;
        }
        #endregion //Constructor

        #region Properties

        #region DescendantFonts
        public DescendantFonts DescendantFonts
        {
            get { return _descendantFonts; }
            set { _descendantFonts = value; }
        }
        #endregion //DescendantFonts

        #region Encoding
        public Encoding Encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }
        #endregion //Encoding

        #region Font
        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }
        #endregion //Font

        #region FontDescriptor
        public FontDescriptor FontDescriptor
        {
            get { return _fontDescriptor; }
            set { _fontDescriptor = value; }
        }
        #endregion //FontDescriptor

        #region UnicodeMap
        public UnicodeMap UnicodeMap
        {
            get { return _unicodeMap; }
            set { _unicodeMap = value; }
        }
        #endregion //UnicodeMap

        #region Widths
        public Widths Widths
        {
            get { return _widths; }
            set { _widths = value; }
        }
        #endregion //Widths

        #region CIDWidths
        public CIDWidthArray CIDWidths
        {
            get { return _cidWidthArray; }
            set { _cidWidthArray = value; }
        }
        #endregion //CIDWidths

        #endregion //Properties

        #region Methods

        #region ResourceName
        public string ResourceName()
        {
            // Example: index 3 gives R3.
            return "R" + _index.ToString();
        }
        #endregion //ResourceName

        #region Write
        public override void Write(Writer writer)
        {
            // write cross-reference table
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)10);

            // write resource dictionary
            PDF.Atoms.Dictionary dict = new Atoms.Dictionary();
            dict.WrapBound = 1;

            dict.Add(new Atoms.Name("Type"), new Atoms.Name("Font"));
            // A null Font skips both typed branches' Subtype and BaseFont entries, and then only
            // the optional Widths, FontDescriptor and ToUnicode entries below can be added.
            if(_font != null && _font.EnableCIDFontRendering == true)
            {
                // write Type0 font
                dict.Add(new Atoms.Name("Subtype"), new Atoms.Name("Type0"));
                dict.Add(new Atoms.Name("BaseFont"), new Atoms.Name(_font.InternalName));
                dict.Add(new Atoms.Name("Encoding"), new Atoms.Name("Identity-H", false));
                // This branch reads DescendantFonts and UnicodeMap without a null check, so both
                // are expected to be set before Write whenever CID rendering is on.
                dict.Add(new Atoms.Name("DescendantFonts"), new Atoms.Reference(_descendantFonts));
                dict.Add(new Atoms.Name("ToUnicode"), new Atoms.Reference(_unicodeMap));
            }
            else
            {
                if (_font != null)
                {
                    dict.Add(new Atoms.Name("Subtype"), new Atoms.Name("TrueType"));
                    dict.Add(new Atoms.Name("BaseFont"), new Atoms.Name(_font.InternalName));
                    // A symbolic font, or one with no Encoding object, gets the full single-byte
                    // range 0..255 and no Encoding entry. Otherwise FirstChar, LastChar and the
                    // Encoding reference all come from that object.
                    if (_font.Symbolic == false && _encoding != null)
                    {
                        dict.Add(new Atoms.Name("FirstChar"), new Atoms.Integer(_encoding.FirstIndex));
                        dict.Add(new Atoms.Name("LastChar"), new Atoms.Integer(_encoding.LastIndex));
                        dict.Add(new Atoms.Name("Encoding"), new Atoms.Reference(_encoding));
                    }
                    else
                    {
                        dict.Add(new Atoms.Name("FirstChar"), new Atoms.Integer(0));
                        dict.Add(new Atoms.Name("LastChar"), new Atoms.Integer(255));
                    }
                }
                // The next three entries are independent of each other and of the font's Symbolic
                // setting; each is skipped when its object is not set.
                if (_widths != null)
                {
                    dict.Add(new Atoms.Name("Widths"), new Atoms.Reference(_widths));
                }
                if (_fontDescriptor != null)
                {
                    dict.Add(new Atoms.Name("FontDescriptor"), new Atoms.Reference(_fontDescriptor));
                }
                if (_unicodeMap != null)
                {
                    dict.Add(new Atoms.Name("ToUnicode"), new Atoms.Reference(_unicodeMap));
                }
            }
            
            dict.Write(writer);

            writer.Write((byte)10);
            
            writer.Write("endobj");
            writer.Write((byte)10);
        }
        #endregion //Write

        #endregion //Methods
    }
}
