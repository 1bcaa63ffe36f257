/*
 * Keeps each pixel's alpha, red, green and blue exactly as given, packing them with ToArgbColor.
 * Because it reports alpha support, ImageConverter.ToNative passes both the alpha flag and this
 * color function to the bitmap factory. Stream export, image conversion and the converter type all
 * throw NotSupportedException.
 */
using System;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
   internal class ArgbImageConverter : ImageConverter
   {
      internal override int ConvertColor(byte a, byte r, byte g, byte b)
      {
         return ToArgbColor(a, r, g, b);
      }
      internal override bool SupportsAlpha
      {
         get{ return true;}
      }
      public override bool Equals(ImageConverter converter)
      {
         // Every instance of this class counts as equal, which is why the hash code below is a
         // constant.
         return converter != null && converter is ArgbImageConverter;
      }
      public override int GetHashCode()
      {
         return Int32.MinValue;
      }
      internal override MemoryStream ToStream(Image image)
      {
         throw new NotSupportedException();
      }
      public override ConverterType Type
      {
         get { throw new NotSupportedException(); }
      }

      public override Image ToImage(Image image)
      {
         throw new NotSupportedException();
      }
   }
}
