/*
 * Writes a raster image as a PDF Image XObject: a dictionary describing size, transparency and
 * pixel encoding, followed by the compressed pixel stream, encrypted when the writer has an
 * Encryptor. The pixel bytes come from the image's own Preferences. Its Compressor picks the
 * filter, and its Converter picks the colour space and bits per component. Transparency takes one
 * of three forms: a reference to a separate soft-mask image, a Matte entry when this image is
 * itself a soft mask, or a colour-key Mask built from TransparentColor. The setter-only properties
 * are read only by Write, so they must be assigned before it runs.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using System.IO;

namespace Infragistics.Documents.Reports.PDF
{
    internal class Image : Object
    {
        #region Member Variables
        /// <summary>
        /// Feeds only ResourceName, which is also written as the dictionary's Name entry.
        /// </summary>
        private int _index;
        /// <summary>
        /// Another image object that serves as this image's alpha. When set, it takes precedence
        /// over both IsSoftMask and TransparentColor.
        /// </summary>
        private Object _softMaskReference;
        private bool _isSoftMask;
        private Infragistics.Documents.Reports.Graphics.Image _image;
        /// <summary>
        /// A reference type tested against null; null means no colour-key mask.
        /// </summary>
        private Infragistics.Documents.Reports.Graphics.Color _transparentColor;
        #endregion //Member Variables

        #region Constructor
        public Image(int index, Infragistics.Documents.Reports.Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            _index = index;
            _image = image;
        }
        #endregion //Constructor

        #region Properties
        public Infragistics.Documents.Reports.Graphics.Color TransparentColor
        {
            set { _transparentColor = value; }
        }
        public Object SoftMaskReference
        {
            set { _softMaskReference = value; }
        }
        public bool IsSoftMask
        {
            set { _isSoftMask = value; }
        }
        #endregion //Properties

        #region Methods

        #region ResourceName
        public string ResourceName()
        {
            // Example: index 2 gives I2.
            return "I" + _index.ToString();
        }
        #endregion //ResourceName

        #region Write
        public override void Write(Writer writer)
        {
            // write cross-reference table
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)10);

            // write image dictionary
            PDF.Atoms.Dictionary dict = new PDF.Atoms.Dictionary();
            dict.WrapBound = 1;

            dict.Add(new PDF.Atoms.Name("Name"), new PDF.Atoms.Name(ResourceName()));
            dict.Add(new PDF.Atoms.Name("Type"), new PDF.Atoms.Name("XObject"));
            dict.Add(new PDF.Atoms.Name("Subtype"), new PDF.Atoms.Name("Image"));
            dict.Add(new PDF.Atoms.Name("Width"), new PDF.Atoms.Integer(_image.Width));
            dict.Add(new PDF.Atoms.Name("Height"), new PDF.Atoms.Integer(_image.Height));

            // The soft-mask checks come first: a referenced soft mask suppresses the Matte entry
            // here and the colour-key Mask further down.
            if (_softMaskReference != null)
            {
                dict.Add(new PDF.Atoms.Name("SMask"), new PDF.Atoms.Reference(_softMaskReference));
            }
            else if (_isSoftMask == true)
            {
                // Matte gives the colour that the masked image was pre-blended against, here black
                // in three components.
                PDF.Atoms.Array arr = new PDF.Atoms.Array();
                arr.Add(new PDF.Atoms.Integer(0));
                arr.Add(new PDF.Atoms.Integer(0));
                arr.Add(new PDF.Atoms.Integer(0));
                dict.Add(new PDF.Atoms.Name("Matte"), arr);
            }

            // Compression happens here, before encryption. Length is read only after both steps,
            // so it matches the bytes written.
            MemoryStream xs = _image.Preferences.Compressor.Compress(_image, _image.Preferences.Converter);

            Encryptor encryptor = writer.Encryptor;

            if (encryptor != null)
            {
                xs.Position = 0;
                xs = Cipher.Encrypt(xs, encryptor.Key, encryptor.Document.Cipher);
            }

            dict.Add(new PDF.Atoms.Name("Length"), new PDF.Atoms.Long(xs.Length));

            // A compressor type other than JPEG or Flate adds no Filter, ColorSpace or
            // BitsPerComponent. With Flate, a converter type outside the three cases below adds
            // only the Filter.
            switch(_image.Preferences.Compressor.Type)
            {
                case CompressorType.JPEG:
                    dict.Add(new PDF.Atoms.Name("Filter"), new PDF.Atoms.Name("DCTDecode"));
                    dict.Add(new PDF.Atoms.Name("ColorSpace"), new PDF.Atoms.Name("DeviceRGB"));
                    dict.Add(new PDF.Atoms.Name("BitsPerComponent"), new PDF.Atoms.Integer(8));
                    break;
                case CompressorType.Flate:
                    dict.Add(new PDF.Atoms.Name("Filter"), new PDF.Atoms.Name("FlateDecode"));

                    switch (_image.Preferences.Converter.Type)
                    {
                        case ConverterType.RGB:
                            dict.Add(new PDF.Atoms.Name("ColorSpace"), new PDF.Atoms.Name("DeviceRGB"));
                            dict.Add(new PDF.Atoms.Name("BitsPerComponent"), new PDF.Atoms.Integer(8));
                            break;
                        case ConverterType.Grey:
                            dict.Add(new PDF.Atoms.Name("ColorSpace"), new PDF.Atoms.Name("DeviceGray"));
                            dict.Add(new PDF.Atoms.Name("BitsPerComponent"), new PDF.Atoms.Integer(8));
                            break;
                        // BW data is one-bit DeviceGray, so each byte carries eight pixels.
                        case ConverterType.BW:
                            dict.Add(new PDF.Atoms.Name("ColorSpace"), new PDF.Atoms.Name("DeviceGray"));
                            dict.Add(new PDF.Atoms.Name("BitsPerComponent"), new PDF.Atoms.Integer(1));
                            break;
                    }
                    break;
            }

            // A colour-key mask is added only when there is a transparent colour and no soft mask
            // in either role.
            if (_transparentColor != null && _isSoftMask == false && _softMaskReference == null)
            {
                // The grey key is a weighted sum, three parts red, six green and one blue, with
                // integer division by 10. Example: r=255, g=128, b=0 gives (765 + 768 + 0) / 10 =
                // 153.
                byte r = _transparentColor.R;
                byte g = _transparentColor.G;
                byte b = _transparentColor.B;

                // calculate gray value
                int grey = (r * 3 + g * 6 + b) / 10;

                // write mask
                PDF.Atoms.Array arr = new PDF.Atoms.Array();
                // Mask holds a min/max pair for each colour component. Min equals max, so only
                // that exact colour turns transparent. RGB data gets three pairs, grey and BW data
                // get one pair, and JPEG data is RGB here.
                switch(_image.Preferences.Compressor.Type)
                {
                    case CompressorType.JPEG:
                        arr.Add(new PDF.Atoms.Integer(r));
                        arr.Add(new PDF.Atoms.Integer(r));
                        arr.Add(new PDF.Atoms.Integer(g));
                        arr.Add(new PDF.Atoms.Integer(g));
                        arr.Add(new PDF.Atoms.Integer(b));
                        arr.Add(new PDF.Atoms.Integer(b));
                        break;
                    default:
                        switch (_image.Preferences.Converter.Type)
                        {
                            case ConverterType.RGB:
                                arr.Add(new PDF.Atoms.Integer(r));
                                arr.Add(new PDF.Atoms.Integer(r));
                                arr.Add(new PDF.Atoms.Integer(g));
                                arr.Add(new PDF.Atoms.Integer(g));
                                arr.Add(new PDF.Atoms.Integer(b));
                                arr.Add(new PDF.Atoms.Integer(b));
                                break;
                            case ConverterType.Grey:
                                arr.Add(new PDF.Atoms.Integer(grey));
                                arr.Add(new PDF.Atoms.Integer(grey));
                                break;
                            case ConverterType.BW:
                                arr.Add(new PDF.Atoms.Integer(grey));
                                arr.Add(new PDF.Atoms.Integer(grey));
                                break;
                        }
                        break;
                }
                dict.Add(new PDF.Atoms.Name("Mask"), arr);
            }

            dict.Write(writer);

            writer.Write((byte)10);

            // The stream body is framed by CR LF after the stream keyword and again before
            // endstream.
            writer.Write("stream");
            writer.Write((byte)13);
            writer.Write((byte)10);
            writer.WriteUnchecked(xs.ToArray());
            writer.Write((byte)13);
            writer.Write((byte)10);
            writer.Write("endstream");
            writer.Write((byte)10);

            writer.Write("endobj");
            writer.Write((byte)10);
        }
        #endregion //Write

        #endregion //Methods
    }
}
