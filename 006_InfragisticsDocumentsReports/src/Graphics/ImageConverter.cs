using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Infragistics.Documents.Reports.Graphics
{
   /// <summary>
   /// Represents the base class of all image converters.
   /// </summary>
   public abstract class ImageConverter
   {
      /// <summary>
      /// Gets the converter type.
      /// </summary>
      public abstract ConverterType Type { get; }
      /// <summary>
      /// Checks whether the specified converter equals to this instance.
      /// </summary>
      /// <param name="converter">The converter to check for equality to this instance.</param>
      /// <returns>true if the specified converter equals to this instance; otherwise false.</returns>
      public abstract bool Equals(ImageConverter converter);
      /// <summary>
      /// Converts a given image to another one.
      /// </summary>
      /// <param name="image">The source image.</param>
      /// <returns>The converted image.</returns>
      public abstract Image ToImage(Image image);
      /// <summary>
      /// Exports a given image to stream.
      /// </summary>
      /// <param name="image">The source image.</param>
      /// <returns>A memory stream containing the converted image.</returns>
      internal abstract MemoryStream ToStream(Image image);
      /// <summary>
      /// Converts a given color value.
      /// </summary>
      /// <param name="a">The alpha component.</param>
      /// <param name="r">The red component.</param>
      /// <param name="g">The green component.</param>
      /// <param name="b">The blue component.</param>
      /// <returns>A converted color value.</returns>
      internal abstract int ConvertColor(byte a, byte r, byte g, byte b);
      /// <summary>
      /// Converts a specified image to the native one.
      /// </summary>
      /// <param name="image">The image to convert.</param>
      /// <returns>A native image created from the specified one.</returns>
      internal INativeBitmap ToNative(Image image, INativeGraphicsFactory graphicsFactory)
      {
         if (image == null)
         {
            throw new ArgumentNullException("image");
         }
         // SupportsAlpha and ConvertColor are passed in, so each subclass's colour mapping is
         // applied per pixel while the native bitmap is built.
         return graphicsFactory.CreateBitmap(image, this.SupportsAlpha, this.ConvertColor);
      }
      /// <summary>
      /// Gets a value indicating whether the converter supports alpha channel.
      /// </summary>
      internal virtual bool SupportsAlpha
      {
         // By default alpha is not kept; only converters that override this keep the alpha
         // channel.
         get { return false; }
      }
      /// <summary>
      /// Converts the specified components to an ARGB color.
      /// </summary>
      /// <param name="a">The alpha component.</param>
      /// <param name="r">The red component.</param>
      /// <param name="g">The green component.</param>
      /// <param name="b">The blue component.</param>
      /// <returns>An ARGB color value.</returns>
      internal static int ToArgbColor(byte a, byte r, byte g, byte b)
      {
         // Packs the components into 0xAARRGGBB. An alpha of 0x80 or above sets the sign bit, so
         // the result is negative; 0xFF,0x10,0x20,0x30 gives 0xFF102030.
         return (a << 24) + (r << 16) + (g << 8) + b;
      }
   }
}
