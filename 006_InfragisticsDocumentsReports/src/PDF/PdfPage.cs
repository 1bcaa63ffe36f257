/*
 * Builds one PDF page object. Drawing through its PdfGraphics fills a content Stream, and each
 * Get* call fetches a font, image, graphics state or pattern from the document-wide cache and
 * records it in this page's own sets. AddAnnot and AttachThumbnail create extra objects and hand
 * them to the document, and AddNotify registers the content stream there. Write turns the recorded
 * sets into a Resources dictionary and emits the page dictionary, referring to its parent
 * collection, the stream, the thumbnail and the annotations. Write drops the page's reference to
 * the stream, so the Stream property returns null afterward.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
    internal class PdfPage : Object, IPdfPage
    {
        /// <summary>
        /// Pages tree node written as this page's Parent reference; the constructor requires it to
        /// be non-null.
        /// </summary>
        private PdfPageCollection _parent;

        /// <summary>
        /// Page size, written as the upper-right corner of the MediaBox.
        /// </summary>
        private float _width;
        private float _height;

        /// <summary>
        /// Content stream that the graphics draw into; it is its own PDF object, referenced as
        /// Contents.
        /// </summary>
        private Stream _stream;
        private Procset _procset;

        /// <summary>
        /// Optional thumbnail, set only by AttachThumbnail; a later call replaces the reference
        /// kept here, although the earlier one has already been added to the document.
        /// </summary>
        private Thumbnail _thumbnail;
        /// <summary>
        /// Records which procedure sets the page's resources need; the flags are only ever raised,
        /// never cleared.
        /// </summary>
        private struct Procset
        {
            public bool Text;
            public bool ImageB;
            public bool ImageC;
        }
        /// <summary>
        /// Annotations in creation order; each one is also added to the document so that it gets
        /// its own object.
        /// </summary>
        private AnnotCollection _annots;

        private PdfGraphics _graphics;

        /// <summary>
        /// Per-page sets of the shared resources this page uses; their contents become the
        /// Resources dictionary in Write.
        /// </summary>
        private HashSet<Font> _fonts;
        private HashSet<Image> _images;
        private HashSet<ExtGState> _egStates;
        private HashSet<Pattern> _patterns;

        /// <summary>
        /// Most recently created annotation, the only one AddAnnot tries to merge a new rectangle
        /// into.
        /// </summary>
        private Annot _annot;

        public PdfPage(
            PdfPageCollection parent, float width, float height)
        {
            // The parent is mandatory because Write always emits it as the Parent reference.
            if (parent == null) { throw new ArgumentNullException("parent"); }

            _parent = parent;

            _width = width;
            _height = height;

            _stream = new Stream();
            _procset = new Procset();    

            _annots = new AnnotCollection();

            _fonts = new HashSet<Font>();
            _images = new HashSet<Image>();
            _egStates = new HashSet<ExtGState>();
            _patterns = new HashSet<Pattern>();
              
            // Created after the stream and the resource sets exist, since it receives this page.
            _graphics = new PdfGraphics(this);
        }

        public IPdfGraphics Graphics
        {
            get { return _graphics; }
        }

        public float Height
        {
            get { return _height; }
        }

        public Stream Stream
        {
            get { return _stream; }
        }

        public float Width
        {
            get { return _width; }
        }

        /// <summary>
        /// Only the last annotation is a merge candidate. If TryMerge accepts the rectangle and
        /// action, nothing new is created; otherwise a new Annot becomes the candidate and is added
        /// both to the page list and to the document.
        /// </summary>
        public void AddAnnot(Infragistics.Documents.Reports.Graphics.Rectangle rectangle, Action action)
        {
            if (_annot == null || !_annot.TryMerge(rectangle, action))
            {
                _annot = new Annot(rectangle, action);

                _annots.Add(_annot);
                _document.Add(_annot);
            }
        }
        /// <summary>
        /// Replaces any earlier thumbnail for this page and adds the new one to the document, which
        /// gives it the object that the Thumb entry refers to.
        /// </summary>
        public void AttachThumbnail(Infragistics.Documents.Reports.Graphics.Image image)
        {
            _thumbnail = new Thumbnail(image);
            _document.Add(_thumbnail);
        }

        /// <summary>
        /// The document returns a shared ExtGState for this opacity pair; the page records it once,
        /// so its resource dictionary lists each state a single time.
        /// </summary>
        public ExtGState GetExtGState(
            float strokeOpacity, float fillOpacity)
        {
            ExtGState extGState = _document.GetExtGState(
                strokeOpacity, fillOpacity);

            if (!_egStates.Contains(extGState))
            {
                _egStates.Add(extGState);
            }

            return extGState;
        }
        /// <summary>
        /// Shortcut that passes enableCIDFontRendering as false.
        /// </summary>
        public Font GetFont(
            Graphics.Font font, bool embed, bool subset)
        {
            return GetFont(font, embed, subset, false);
        }
        public Font GetFont(
            Graphics.Font font, bool embed, bool subset, bool enableCIDFontRendering)
        {
            // Fonts are cached at document level. The page keeps its own set and raises the Text
            // procset flag the first time a given font is added.
            Font pdfFont = _document.GetFont(
                font, embed, subset, enableCIDFontRendering);

            if (!_fonts.Contains(pdfFont))
            {
                _fonts.Add(pdfFont);

                _procset.Text = true;
            }
            return pdfFont;
        }

        /// <summary>
        /// Raises ImageC for RGB conversion and ImageB for Grey or BW. Any other converter type
        /// raises neither flag, but the image is still fetched and recorded.
        /// </summary>
        public Infragistics.Documents.Reports.PDF.Image GetImage(Graphics.Image image)
        {
            // ProcSet
            switch (image.Preferences.Converter.Type)
            {
                case ConverterType.RGB:
                    {
                        _procset.ImageC = true;

                        break;
                    }
                case ConverterType.Grey:
                case ConverterType.BW:
                    {
                        _procset.ImageB = true;

                        break;
                    }
            }

            // Image
            Image pdfImage = _document.GetImage(image);

            if (!_images.Contains(pdfImage))
            {
                _images.Add(pdfImage);
            }

            return pdfImage;
        }

        public Pattern GetPattern(Graphics.Brush brush)
        {
            // The page is passed to the document along with the brush; the returned pattern is
            // recorded once in this page's set.
            Pattern pdfPattern = _document.GetPattern(brush, this);

            if(!_patterns.Contains(pdfPattern))
            {
                _patterns.Add(pdfPattern);
            }

            return pdfPattern;
        }

        /// <summary>
        /// Adding the page to the document also adds its content stream, so the stream becomes a
        /// document object that Contents can refer to.
        /// </summary>
        public override void AddNotify()
        {
            _document.Add(_stream);
        }

        public override void Write(Writer writer)
        {
            // Indirect-object header: object id, generation 0, then "obj".
            writer.Write(_id); writer.Write(" 0 obj"); writer.Write((byte)'\n'); 
            {
                Infragistics.Documents.Reports.PDF.Atoms.Dictionary resources 
                    = null;

                // Resources is built only when at least one set is non-empty; a page with none
                // omits the entry entirely.
                if (_fonts.Count > 0 || _images.Count > 0 ||
                    _egStates.Count > 0 || _patterns.Count > 0)
                {
                    resources = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                    resources.WrapBound = 1;
                    // ProcSet
                    {
                        // ProcSet is present whenever Resources exists, even with no flag raised:
                        // a page that uses only an ExtGState gets an empty array.
                        Infragistics.Documents.Reports.PDF.Atoms.Array array 
                            = new Infragistics.Documents.Reports.PDF.Atoms.Array();

                        if (_procset.Text)
                        {
                            array.Add(new Infragistics.Documents.Reports.PDF.Atoms.Name("Text"));
                        }
                        if (_procset.ImageB)
                        {
                            array.Add(new Infragistics.Documents.Reports.PDF.Atoms.Name("ImageB"));
                        }
                        if (_procset.ImageC)
                        {
                            array.Add(new Infragistics.Documents.Reports.PDF.Atoms.Name("ImageC"));
                        }

                        resources.Add(
                            new Infragistics.Documents.Reports.PDF.Atoms.Name("ProcSet"), array);
                    }

                    // Font
                    if (_fonts.Count > 0)
                    {
                        Infragistics.Documents.Reports.PDF.Atoms.Dictionary fonts 
                            = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                        fonts.WrapBound = 16;

                        foreach (Font font in _fonts.Items)
                        {
                            // The index restarts at 0 for each font, and each of its references
                            // gets its own resource name. A font with two references therefore
                            // yields two entries, named by ResourceName(0) and ResourceName(1).
                            int index = 0;
                            foreach (FontReference fontReference in font.References)
                            {
                                fonts.Add(
                                    new Infragistics.Documents.Reports.PDF.Atoms.Name(font.ResourceName(index)),
                                    new Infragistics.Documents.Reports.PDF.Atoms.Reference(fontReference));
                                index++;
                            }
                            
                        }

                        resources.Add(new Infragistics.Documents.Reports.PDF.Atoms.Name("Font"), fonts);
                    }

                    // XObject
                    if (_images.Count > 0)
                    {
                        Infragistics.Documents.Reports.PDF.Atoms.Dictionary xObjects 
                            = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                        xObjects.WrapBound = 16;

                        // Images are listed under XObject, keyed by the name each image supplies.
                        foreach (Image image in _images.Items)
                        {
                            xObjects.Add(
                                new Infragistics.Documents.Reports.PDF.Atoms.Name(image.ResourceName()),
                                new Infragistics.Documents.Reports.PDF.Atoms.Reference(image));
                        }
                        resources.Add(new Infragistics.Documents.Reports.PDF.Atoms.Name("XObject"), xObjects);
                    }

                    // ExtGState
                    if (_egStates.Count > 0)
                    {
                        Infragistics.Documents.Reports.PDF.Atoms.Dictionary eGStates 
                            = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                        eGStates.WrapBound = 16;

                        foreach (ExtGState egState in _egStates.Items)
                        {
                            eGStates.Add(
                                new Infragistics.Documents.Reports.PDF.Atoms.Name(egState.ResourceName), 
                                new Infragistics.Documents.Reports.PDF.Atoms.Reference(egState));
                        }
                        resources.Add(new Infragistics.Documents.Reports.PDF.Atoms.Name("ExtGState"), eGStates);
                    }

                    // Patterns are keyed by their "P" plus index names, e.g. a pattern with index
                    // 2 appears as P2.
                    if (_patterns.Count > 0)
                    {
                        Infragistics.Documents.Reports.PDF.Atoms.Dictionary patts
                            = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                        patts.WrapBound = 16;
                        foreach (Pattern pattern in _patterns.Items)
                        {
                            patts.Add(
                                new Infragistics.Documents.Reports.PDF.Atoms.Name(pattern.ResourceName()),
                                new Infragistics.Documents.Reports.PDF.Atoms.Reference(pattern));
                        }
                        resources.Add(
                            new Infragistics.Documents.Reports.PDF.Atoms.Name("Pattern"), patts);
                    }
                }

                // Brings back any content that Attach moved out to a file buffer, so the stream
                // holds it in memory again; a stream that was never attached is left as it is.
                _stream.Detach();

                {
                    Infragistics.Documents.Reports.PDF.Atoms.Dictionary dictionary 
                        = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                    dictionary.WrapBound = 1;

                    // Type and Parent tie the page into the Pages tree.
                    dictionary.Add(new Infragistics.Documents.Reports.PDF.Atoms.Name("Type"), new Infragistics.Documents.Reports.PDF.Atoms.Name("Page"));
                    dictionary.Add(new Infragistics.Documents.Reports.PDF.Atoms.Name("Parent"), new Infragistics.Documents.Reports.PDF.Atoms.Reference(_parent));

                    // MediaBox spans from the origin to the page size, e.g. width 612 and height
                    // 792 give the box 0, 0, 612, 792.
                    dictionary.Add(
                        new Infragistics.Documents.Reports.PDF.Atoms.Name("MediaBox"),
                        new Infragistics.Documents.Reports.PDF.Atoms.Rectangle(0, 0, _width, _height));

                    if(resources != null)
                    {
                        dictionary.Add(new Infragistics.Documents.Reports.PDF.Atoms.Name("Resources"), resources);
                    }
                    dictionary.Add(
                        new Infragistics.Documents.Reports.PDF.Atoms.Name("Contents"), 
                        new Infragistics.Documents.Reports.PDF.Atoms.Reference(_stream));
                    // The page gives up its stream once the Contents reference is built; from here
                    // on the Stream property returns null.
                    _stream = null;

                    if (_thumbnail != null)
                    {
                        dictionary.Add(
                            new Name("Thumb"),
                            new Reference(_thumbnail));
                    }

                    // Annots lists references in creation order; an annotation that absorbed
                    // merged rectangles appears once.
                    if (_annots.Count > 0)
                    {
                        Infragistics.Documents.Reports.PDF.Atoms.Array array 
                            = new Infragistics.Documents.Reports.PDF.Atoms.Array();
                    
                        foreach (Annot annot in _annots)
                        {
                            array.Add(new Reference(annot));
                        }
                        dictionary.Add(new Name("Annots"), array);
                    }

                    dictionary.Write(writer);
                }
                writer.Write((byte)'\n');
            }
            writer.Write("endobj"); writer.Write((byte)'\n');
        }
    }
}
