using System;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
   /// <summary>
   /// Represents a RGB image converter.
   /// </summary>
   public class RGBImageConverter : ImageConverter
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
         // Alpha is forced to opaque, so transparency is dropped in the native bitmap.
         return ToArgbColor(0xff, r, g, b);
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
         // Any RGB converter counts as equal to any other because this class holds no settings.
         if (converter.Type == ConverterType.RGB)
         {
            // RGBImageConverter is a singleton.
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
         return ConverterType.RGB.GetHashCode();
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
         get { return ConverterType.RGB; }
      }

      /// <summary>
      /// Copies only the first width*height*3 bytes; the source must hold at least that many.
      /// </summary>
      private static Image ToImage(int width, int height, byte[] data)
      {
         int count = width * height * 3;
         byte[] converted = new byte[count];
         Array.Copy(data, converted, count);
         return new Image(width, height, converted);
      }

      /// <summary>
      /// Writes the raw RGB bytes unchanged; the stream is left positioned at its end.
      /// </summary>
      private static MemoryStream ToStream(int width, int height, byte[] data)
      {
         MemoryStream converted = new MemoryStream();
         int count = width * height * 3;
         converted.Write(data, 0, count);
         return converted;
      }
   }
}
