/*
 * Writes a page thumbnail as a self-contained image stream object. The image is compressed with
 * the compressor and converter from its own preferences and is encrypted when the writer carries
 * an encryptor. The Filter, ColorSpace and BitsPerComponent entries are chosen from the compressor
 * and converter types.
 */
using System;
using System.IO;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Atoms;
namespace Infragistics.Documents.Reports.PDF
{
    class Thumbnail : Object
    {
        private Infragistics.Documents.Reports.Graphics.Image _image;

        public Thumbnail(
            Infragistics.Documents.Reports.Graphics.Image image)
        {
            // An image is required because Write reads its size and its preferences.
            if (image == null) { throw new ArgumentNullException("image"); }

            _image = image;
        }

        public override void Write(Writer writer)
        {
            writer.Write(_id); writer.Write(" 0 obj"); writer.Write((byte)'\n'); 
            {
                // image
                Infragistics.Documents.Reports.PDF.Atoms.Dictionary dictionary 
                    = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                dictionary.WrapBound = 1;

                dictionary.Add(new Name("Width"), new Integer(_image.Width));
                dictionary.Add(new Name("Height"), new Integer(_image.Height));

                // Compression reads the image through the converter chosen in its preferences.
                MemoryStream content = _image.Preferences.Compressor.Compress(
                    _image, _image.Preferences.Converter);

                Encryptor encryptor = writer.Encryptor;

                if (encryptor != null)
                {
                    content.Position = 0;
                    content = Cipher.Encrypt(content, encryptor.Key, encryptor.Document.Cipher);
                }


                // Length is measured after encryption, so it matches the bytes emitted between
                // stream and endstream.
                dictionary.Add(new Name("Length"), new Long(content.Length));
                // A compressor type other than JPEG or Flate adds no Filter or colour entries,
                // leaving only Width, Height and Length.
                switch (_image.Preferences.Compressor.Type)
                {
                    // JPEG data is always declared as 8-bit DeviceRGB, whatever the converter
                    // type.
                    case CompressorType.JPEG:
                        {
                            dictionary.Add(new Name("Filter"), new Name("DCTDecode"));
                            dictionary.Add(new Name("ColorSpace"), new Name("DeviceRGB"));
                            dictionary.Add(new Name("BitsPerComponent"), new Integer(8));

                            break;
                        }
                    // Flate data takes its colour space from the converter: RGB gives DeviceRGB at
                    // 8 bits, Grey gives DeviceGray at 8 bits, and BW gives DeviceGray at 1 bit
                    // per component.
                    case CompressorType.Flate:
                        {
                            dictionary.Add(new Name("Filter"), new Name("FlateDecode"));

                            switch (_image.Preferences.Converter.Type)
                            {
                                case ConverterType.RGB:
                                    {
                                        dictionary.Add(new Name("ColorSpace"), new Name("DeviceRGB"));
                                        dictionary.Add(new Name("BitsPerComponent"), new Integer(8));

                                        break;
                                    }
                                case ConverterType.Grey:
                                    {
                                        dictionary.Add(new Name("ColorSpace"), new Name("DeviceGray"));
                                        dictionary.Add(new Name("BitsPerComponent"), new Integer(8));

                                        break;
                                    }
                                case ConverterType.BW:
                                    {
                                        dictionary.Add(new Name("ColorSpace"), new Name("DeviceGray"));
                                        dictionary.Add(new Name("BitsPerComponent"), new Integer(1));

                                        break;
                                    }
                            }

                            break;
                        }
                }

                dictionary.Write(writer);
                writer.Write((byte)'\n');

                // The data is framed by "stream" and CR LF, then CR LF before "endstream", the
                // same framing Stream.Write uses.
                writer.Write("stream"); writer.Write((byte)'\r'); writer.Write((byte)'\n');
                writer.WriteUnchecked(content.ToArray());
                writer.Write((byte)'\r'); writer.Write((byte)'\n');
                writer.Write("endstream"); writer.Write((byte)'\n');
            }
            writer.Write("endobj"); writer.Write((byte)'\n');
        }
    }
}
