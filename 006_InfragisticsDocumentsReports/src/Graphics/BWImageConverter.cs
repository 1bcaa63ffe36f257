using System;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
   /// <summary>
   /// Represents a black and white image converter.
   /// </summary>
   public class BWImageConverter : ImageConverter
   {
      /// <summary>
      /// Grey threshold compared against 0..255 luminance; the default is 120.
      /// </summary>
      private int _level;
      private bool _invert;

      /// <summary>
      /// Initializes a new instance of the <see cref="Infragistics.Documents.Reports.Graphics.BWImageConverter"/> class.
      /// </summary>
      public BWImageConverter()
         : this(120, false)
      {

      }

      /// <summary>
      /// Initializes a new instance of the <see cref="Infragistics.Documents.Reports.Graphics.BWImageConverter"/> class.
      /// </summary>
      /// <param name="level">The level of the conversion.</param>
      public BWImageConverter(int level) : this(level, false)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="Infragistics.Documents.Reports.Graphics.BWImageConverter"/> class.
      /// </summary>
      /// <param name="level">The level of the conversion.</param>
      /// <param name="invert">A value indicating whether the image should be inverted.</param>
      public BWImageConverter(int level, bool invert)
      {
         _level = level;
         _invert = invert;
      }

      /// <summary>
      /// Converts a given color value.
      /// </summary>
      /// <param name="a">The alpha component.</param>
      /// <param name="r">The red component.</param>
      /// <param name="g">The green component.</param>
      /// <param name="b">The blue component.</param>
      /// <returns>A converted color value.</returns>
      internal override int ConvertColor(byte a, byte r, byte g, byte b)
      {
         // Weighted luminance 0.3R + 0.6G + 0.1B using integer maths; r=200,g=100,b=50 gives
         // (600+600+50)/10 = 125. The maximum is 255, so the byte cast never truncates.
         byte grey = (byte)((r * 3 + g * 6 + b) / 10);
         byte converted = 0;
         // Without inversion, pixels brighter than the level become white. With inversion, pixels
         // at or below it become white. A grey equal to the level is black normally and white when
         // inverted.
         if (_invert)
         {
            if (grey <= _level) { converted = 0xff; }
         }
         else
         {
            if (grey > _level) { converted = 0xff; }
         }
         // Alpha is passed through unchanged, but SupportsAlpha is false for this converter.
         return ToArgbColor(a, converted, converted, converted);
      }

      /// <summary>
      /// Checks whether the specified converter equals to this instance.
      /// </summary>
      /// <param name="converter">The converter to check for equality to this instance.</param>
      /// <returns>true if the specified converter equals to this instance; otherwise false.</returns>
      public override bool Equals(ImageConverter converter)
      {
         if (converter == null) { return false; }
         if (((object)converter) == ((object)this)) { return true; }
         // The cast below relies on only BWImageConverter reporting ConverterType.BW.
         if (converter.Type == ConverterType.BW)
         {
            BWImageConverter other = (BWImageConverter)converter;
            // Equal when both the threshold and the inversion match, consistent with GetHashCode.
            if (_level == other.Level && _invert == other.Invert) { return true; }
         }
         return false;
      }

      /// <summary>
      /// Returns the hash code for this instance.
      /// </summary>
      public override int GetHashCode()
      {
         return ConverterType.BW.GetHashCode() ^ _level.GetHashCode() ^ _invert.GetHashCode();
      }

      /// <summary>
      /// Gets a value indicating whether the image should be inverted.
      /// </summary>
      public bool Invert
      {
         get { return _invert; }
      }

      /// <summary>
      /// Gets the level of the conversion.
      /// </summary>
      public int Level
      {
         get { return _level; }
      }

      /// <summary>
      /// Converts a given image to another one.
      /// </summary>
      /// <param name="image">The source image.</param>
      /// <returns>The converted image.</returns>
      public override Image ToImage(Image image)
      {
         if (image == null)
         {
            throw new ArgumentNullException("image");
         }
         return ToImage(image.Width, image.Height, image.Data, _level, _invert);
      }

      /// <summary>
      /// Exports a given image to stream.
      /// </summary>
      /// <param name="image">The source image.</param>
      /// <returns>A memory stream containing the converted image.</returns>
      internal override MemoryStream ToStream(Image image)
      {
         if (image == null)
         {
            throw new ArgumentNullException("image");
         }
         return ToStream(image.Width, image.Height, image.Data, _level, _invert);
      }

      /// <summary>
      /// Gets the converter type.
      /// </summary>
      public override ConverterType Type
      {
         get { return ConverterType.BW; }
      }

      /// <summary>
      /// Expects data to hold at least width*height*3 bytes of packed RGB. The output keeps three
      /// bytes per pixel, each 0 or 255.
      /// </summary>
      private static Image ToImage(int width, int height, byte[] data, int level, bool invert)
      {
         int count = width * height * 3;
         byte[] converted = new byte[count];
         int src = 0;
         while (src < count)
         {
            byte r = data[src++];
            byte g = data[src++];
            byte b = data[src++];
            byte grey = (byte)((r * 3 + g * 6 + b) / 10);
            byte dst = (byte)0;
            if (invert)
            {
               if (grey <= level) { dst = (byte)0xff; }
            }
            else
            {
               if (grey > level) { dst = (byte)0xff; }
            }
            // Steps back to the start of the pixel so the output is written at the same offset as
            // the input.
            src -= 3;
            converted[src++] = dst;
            converted[src++] = dst;
            converted[src++] = dst;
         }
         return new Image(width, height, converted);
      }

      /// <summary>
      /// Packs one bit per pixel, most significant bit first, with 1 meaning white, matching
      /// ToImage's choice of white.
      /// </summary>
      private static MemoryStream ToStream(int width, int height, byte[] data, int level, bool invert)
      {
         MemoryStream converted = new MemoryStream();
         byte dst = (byte)0x00;
         int bits = 0;
         int src = 0;
         for (int y = 0; y < height; y++)
         {
            for (int x = 0; x < width; x++)
            {
               byte r = data[src++];
               byte g = data[src++];
               byte b = data[src++];
               int grey = (r * 3 + g * 6 + b) / 10;
               if (invert)
               {
                  if (grey <= level) { dst |= (byte)0x01; }
               }
               else
               {
                  if (grey > level) { dst |= (byte)0x01; }
               }
               // After the eighth bit the byte is written unshifted; otherwise it shifts left to
               // make room for the next bit.
               bits++;
               if (bits == 8)
               {
                  converted.WriteByte(dst);
                  dst = (byte)0x00;
                  bits = 0;
               }
               else
               {
                  dst <<= 1;
               }
            }
            // Each row is padded to a whole byte, so rows start byte-aligned; a 10-pixel row takes
            // 2 bytes.
            if (bits > 0)
            {
               // The last bit is already shifted into place once, so only 7 - bits further shifts
               // are needed, filling the low bits with 1. For bits = 2 that is 5 shifts, leaving
               // the two pixels in the top bits.
               for (int i = 7; i > bits; i--)
               {
                  dst <<= 1;
                  dst |= (byte)0x01;
               }
               converted.WriteByte(dst);
               dst = (byte)0x00;
               bits = 0;
            }
         }
         return converted;
      }
   }
}
