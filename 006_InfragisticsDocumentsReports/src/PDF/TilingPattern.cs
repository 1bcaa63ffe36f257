/*
 * Writes a type 1 tiling pattern that repeats one image. AddNotify fetches the document's shared
 * image for it, so it must run before Write, which reads that image's resource name. Write builds
 * the pattern dictionary, including a Resources entry naming the image. It then draws the image
 * into a fresh content stream and lets Stream.Write emit the dictionary and the compressed drawing
 * together as one stream object.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Operators;
using Infragistics.Documents.Reports.PDF.Atoms;
namespace Infragistics.Documents.Reports.PDF
{
    class TilingPattern : Pattern
    {
        /// <summary>
        /// Source image, used for the tile size and for fetching the PDF image.
        /// </summary>
        private Infragistics.Documents.Reports.Graphics.Image _internalImage;
        /// <summary>
        /// Document-level image; it is null until AddNotify runs.
        /// </summary>
        private Infragistics.Documents.Reports.PDF.Image _image;

        public TilingPattern(int index, Infragistics.Documents.Reports.Graphics.Image image)
            : base(index)
        {
            if (image == null) { throw new ArgumentNullException("image"); }

            _internalImage = image;
        }

        public override void AddNotify()
        {
            _image = _document.GetImage(_internalImage);
        }

        public override void Write(Writer writer)
        {
            writer.Write(_id); writer.Write(" 0 obj"); writer.Write((byte)'\n'); 
            {
                Infragistics.Documents.Reports.PDF.Atoms.Dictionary dictionary = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                dictionary.WrapBound = 1;

                dictionary.Add(new Name("Type"), new Name("Pattern"));
                dictionary.Add(new Name("PatternType"), new Integer(1));
                // PaintType 1 marks a coloured pattern and TilingType 1 marks constant spacing, as
                // defined for PDF tiling patterns.
                dictionary.Add(new Name("PaintType"), new Integer(1));
                dictionary.Add(new Name("TilingType"), new Integer(1));

                // The tile box and both steps equal the image size, so tiles abut with no gap or
                // overlap; a 20 by 10 image gives the box 0, 0, 20, 10 with XStep 20 and YStep 10.
                dictionary.Add(
                    new Name("BBox"),
                    new Infragistics.Documents.Reports.PDF.Atoms.Rectangle(0, 0, _internalImage.Width, _internalImage.Height));
                dictionary.Add(
                    new Name("XStep"),
                    new Real(_internalImage.Width));
                dictionary.Add(
                    new Name("YStep"),
                    new Real(_internalImage.Height));
                {
                    Infragistics.Documents.Reports.PDF.Atoms.Array array = new Infragistics.Documents.Reports.PDF.Atoms.Array();
                    array.Add(new Real(_matrix.M11));
                    array.Add(new Real(_matrix.M12));
                    array.Add(new Real(_matrix.M21));
                    array.Add(new Real(_matrix.M22));
                    array.Add(new Real(_matrix.OffsetX));
                    array.Add(new Real(_matrix.OffsetY));
                    dictionary.Add(new Name("Matrix"), array);
                }
                {
                    Infragistics.Documents.Reports.PDF.Atoms.Dictionary resources 
                        = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                    resources.WrapBound = 1;
                    {
                        Infragistics.Documents.Reports.PDF.Atoms.Array array 
                            = new Infragistics.Documents.Reports.PDF.Atoms.Array();
                        // These procedure sets are fixed, whatever the image's converter type.
                        array.Add(new Name("PDF"));
                        array.Add(new Name("ImageC"));

                        resources.Add(new Name("ProcSet"), array);
                    }

                    {
                        Infragistics.Documents.Reports.PDF.Atoms.Dictionary xObjects 
                            = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                        xObjects.Add(new Name(_image.ResourceName()), new Reference(_image));
                        resources.Add(new Name("XObject"), xObjects);
                    }

                    dictionary.Add(new Name("Resources"), resources);
                }
                {
                    Stream stream = new Stream();
                    // The stream needs the document so that Stream.Write can reach its compressor.
                    stream.Document = _document;
                    StateOperator stateOperator = new StateOperator();
                    ImageOperator imageOperator = new ImageOperator();

                    // The semaphore is bound to the stream, and each operator is selected on it
                    // before use.
                    Semaphore semaphore = new Semaphore(stream);
                    {
                        semaphore.Select(stateOperator);
                        // The draw is bracketed by a graphics state save and a matching restore.
                        stateOperator.Save();
                    }
                    {
                        semaphore.Select(imageOperator);

                        // The image fills the tile exactly: it is placed at the origin at its own
                        // width and height.
                        imageOperator.SetPosition(0, 0);
                        imageOperator.SetSize(
                            _internalImage.Width, _internalImage.Height);
                        imageOperator.OutImage(_image);
                    }
                    {
                        semaphore.Select(stateOperator);
                        stateOperator.Restore();
                    }

                    // Selecting null deselects the last operator before the stream is written.
                    semaphore.Select(null);

                    // The pattern dictionary becomes the stream's dictionary and gains Length and
                    // Filter, while this method supplies the surrounding obj and endobj.
                    stream.Write(writer, dictionary);
                }
                writer.Write((byte)'\n');
            }
            writer.Write("endobj"); writer.Write((byte)'\n');
        }
    }
}
