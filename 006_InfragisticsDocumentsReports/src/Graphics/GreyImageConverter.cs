using System;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
   /// <summary>
   /// Represents a grey image converter.
   /// </summary>
   public class GreyImageConverter : ImageConverter
   {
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
         // Same 3:6:1 integer luminance as the black-and-white converter; alpha is kept in the
         // packed value.
         byte grey = (byte)((r * 3 + g * 6 + b) / 10);
         return ToArgbColor(a, grey, grey, grey);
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
         // Any grey converter counts as equal to any other because this class holds no settings.
         if (converter.Type == ConverterType.Grey)
         {
            // GreyImageConvert is a singleton.
            // So if object type is the same then both objects are the same.
            return true;
         }
         return false;
      }

      /// <summary>
      /// Returns the hash code for this instance.
      /// </summary>
      public override int GetHashCode()
      {
         return ConverterType.Grey.GetHashCode();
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
         return ToImage(image.Width, image.Height, image.Data);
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
         return ToStream(image.Width, image.Height, image.Data);
      }

      /// <summary>
      /// Gets the converter type.
      /// </summary>
      public override ConverterType Type
      {
         get { return ConverterType.Grey; }
      }

      /// <summary>
      /// Keeps three bytes per pixel with R, G and B set to the same grey value.
      /// </summary>
      private static Image ToImage(int width, int height, byte[] data)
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
            // Steps back to the start of the pixel so the output is written at the same offset as
            // the input.
            src -= 3;
            converted[src++] = grey;
            converted[src++] = grey;
            converted[src++] = grey;
         }
         return new Image(width, height, converted);
      }

      private static MemoryStream ToStream(int width, int height, byte[] data)
      {
         // Data with exactly one byte per pixel is taken as already grey and wrapped without
         // conversion; the stream then starts at position 0, unlike the converted path.
         if (data.Length == width * height)
         {
            return new MemoryStream(data);
         }
         // The output has one byte per pixel and is left positioned at its end.
         MemoryStream converted = new MemoryStream();
         int src = 0;
         int count = width * height * 3;
         while (src < count)
         {
            byte r = data[src++];
            byte g = data[src++];
            byte b = data[src++];
            byte grey = (byte)((r * 3 + g * 6 + b) / 10);
            converted.WriteByte(grey);
         }
         return converted;
      }
   }
}
