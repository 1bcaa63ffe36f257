/*
 * Turns a ColorBlend into a PDF sampled function of FunctionType 0, which maps an input in [0, 1]
 * to an RGB colour. CreateGradient interpolates linearly between the blend's stops into a fixed
 * table of 35 colours. Write describes that table in the dictionary and packs it as 8-bit R, G, B
 * bytes. It then deflates the bytes with the document's compressor and encrypts them when the
 * writer has an Encryptor. The dictionary goes out first and the stream follows it.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using System.IO;

namespace Infragistics.Documents.Reports.PDF
{
    internal class GradientFunction : Object
    {
        #region Member Variables
        private ColorBlend _blend;
        #endregion //Member Variables

        #region Constructor
        public GradientFunction(ColorBlend blend)
        {
            if (blend == null)
            {
                throw new ArgumentNullException("blend");
            }

            _blend = blend;
        }
        #endregion //Constructor

        #region Methods

        #region CreateGradient
        /// <summary>
        /// Fills the slots segment by segment. Each segment runs from the current index up to
        /// (int)(nextStop.Position * length), stepping each channel by a constant delta, and the
        /// (byte) cast truncates. Once the last stop is reached, the remaining slots take its
        /// colour. Example with 35 slots, red at the first stop and blue at Position 1.0: end = 35
        /// and dr = -255/35 ≈ -7.29, so slot 0 is (255,0,0) and slot 34 is about (7,0,247). A
        /// single-stop blend fills every slot with its colour.
        /// </summary>
        private Color[] CreateGradient(int length)
        {
            Color[] result = new Color[length];

            int index = 0;
            int position = 0;
            int count = _blend.Count;
            while (index < length)
            {
                if (position < count - 1)
                {
                    Color from = _blend[position].Color;
                    Color to = _blend[position + 1].Color;

                    // Only the next stop's Position is read. Each segment therefore starts where
                    // the previous one ended, and the first segment always starts at slot 0.
                    int end = (int)(_blend[position + 1].Position * length);

                    // When a stop falls on the current slot, end equals index. span is then forced
                    // to 1 to avoid dividing by zero, and the loop below fills nothing.
                    float span = (float)(end - index); if (span == 0) span = 1;
                    float dr = (float)(to.R - from.R) / span;
                    float dg = (float)(to.G - from.G) / span;
                    float db = (float)(to.B - from.B) / span;
                    float r = from.R;
                    float g = from.G;
                    float b = from.B;

                    for (; index < end; index++)
                    {
                        result[index] = new Color((byte)r, (byte)g, (byte)b);
                        r += dr; g += dg; b += db;
                    }
                    position++;
                }
                else
                {
                    Color c = _blend[position].Color;
                    for (; index < length; index++)
                    {
                        result[index] = c;
                    }
                }
            }

            return result;
        }
        #endregion //CreateGradient

        #region Write
        public override void Write(Writer writer)
        {
            // write cross-reference table
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)10);

            // write object dictionary
            PDF.Atoms.Dictionary dict = new PDF.Atoms.Dictionary();
            dict.WrapBound = 1;

            dict.Add(new PDF.Atoms.Name("FunctionType"), new PDF.Atoms.Integer(0));
            dict.Add(new PDF.Atoms.Name("BitsPerSample"), new PDF.Atoms.Integer(8));
            PDF.Atoms.Array domain = new PDF.Atoms.Array();
            domain.Add(new PDF.Atoms.Integer(0));
            domain.Add(new PDF.Atoms.Integer(1));
            dict.Add(new PDF.Atoms.Name("Domain"), domain);
            // This one value feeds CreateGradient, Size and Encode, which keeps them consistent.
            // Encode [0, 34] maps the domain onto the first and last samples.
            int length = 35;
            Color[] gradient = CreateGradient(length);

            PDF.Atoms.Array sizeArray = new PDF.Atoms.Array();
            sizeArray.Add(new PDF.Atoms.Integer(length));
            dict.Add(new PDF.Atoms.Name("Size"), sizeArray);

            PDF.Atoms.Array encode = new PDF.Atoms.Array();
            encode.Add(new PDF.Atoms.Integer(0));
            encode.Add(new PDF.Atoms.Integer(length - 1));
            dict.Add(new PDF.Atoms.Name("Encode"), encode);

            // Three 0..1 pairs, one for each output channel R, G and B.
            PDF.Atoms.Array range = new PDF.Atoms.Array();
            range.Add(new PDF.Atoms.Integer(0));
            range.Add(new PDF.Atoms.Integer(1));
            range.Add(new PDF.Atoms.Integer(0));
            range.Add(new PDF.Atoms.Integer(1));
            range.Add(new PDF.Atoms.Integer(0));
            range.Add(new PDF.Atoms.Integer(1));
            dict.Add(new PDF.Atoms.Name("Range"), range);

            // For 35 samples the raw data is 105 bytes, three per colour, before compression.
            MemoryStream memoryStream = new MemoryStream();
            for (int i = 0; i < length; i++)
            {
                Color c = gradient[i];
                memoryStream.WriteByte(c.R);
                memoryStream.WriteByte(c.G);
                memoryStream.WriteByte(c.B);
            }

            // Writing left the stream at its end, so it is rewound before deflating, and again
            // before encrypting.
            memoryStream.Position = 0;
            memoryStream = _document.Compressor.Deflate(memoryStream);

            Encryptor encryptor = writer.Encryptor;

            if (encryptor != null)
            {
                memoryStream.Position = 0;
                memoryStream = Cipher.Encrypt(memoryStream, encryptor.Key, encryptor.Document.Cipher);
            }

            // Length must be the byte count actually written, so it is read only after deflation
            // and any encryption.
            dict.Add(new PDF.Atoms.Name("Length"), new PDF.Atoms.Long(memoryStream.Length));
            dict.Add(new PDF.Atoms.Name("Filter"), new PDF.Atoms.Name("FlateDecode"));

            dict.Write(writer);

            writer.Write((byte)10);
            writer.Write("stream");
            // The stream body is framed by CR LF after the stream keyword and again before
            // endstream.
            writer.Write((byte)13);
            writer.Write((byte)10);
            writer.WriteUnchecked(memoryStream.ToArray());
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
