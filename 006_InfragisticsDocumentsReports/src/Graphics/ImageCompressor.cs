using System;
using System.IO;
using System.IO.Compression;


namespace Infragistics.Documents.Reports.Graphics
{
   /// <summary>
   /// Represents the base class providing image compression.
   /// </summary>
   public abstract class ImageCompressor
   {
      /// <summary>
      /// Gets the type of compressor.
      /// </summary>
      public abstract CompressorType Type{get;}
      /// <summary>
      /// Checks whether the specified compressor equals to this instance.
      /// </summary>
      /// <param name="compressor">The compressor to check for equality to this instance.</param>
      /// <returns>true if the specified compressor equals to this instance; otherwise false.</returns>
      public abstract bool Equals(ImageCompressor compressor);
      /// <summary>
      /// Compresses the specified image.
      /// </summary>
      /// <param name="image">The image to compress.</param>
      /// <param name="converter">The converter that will be used to convert the image to stream.</param>
      /// <returns>A memory stream containing the compressed image.</returns>
      public abstract MemoryStream Compress(Image image, ImageConverter converter);
   }
}
