using System;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
   /// <summary>
   /// Represents a compressor that uses the flate algorithm.
   /// </summary>
   public class FlateCompressor : ImageCompressor
   {
      private Infragistics.Documents.Reports.Utils.FlateCompressor _compressor;

      /// <summary>
      /// Initializes a new instance of the <see cref="Infragistics.Documents.Reports.Graphics.FlateCompressor"/> class.
      /// </summary>
      public FlateCompressor()
      {
         _compressor = new Infragistics.Documents.Reports.Utils.FlateCompressor();
      }

      /// <summary>
      /// Compresses the specified image.
      /// </summary>
      /// <param name="image">The image to compress.</param>
      /// <param name="converter">The converter that will be used to convert the image to stream.</param>
      /// <returns>A memory stream containing the compressed image.</returns>
      public override MemoryStream Compress(Image image, ImageConverter converter)
      {
         if (image == null)
         {
            throw new ArgumentNullException("image");
         }
         if (converter == null)
         {
            throw new ArgumentNullException("converter");
         }
         // The converter decides the raw pixel layout, for example one byte per pixel for grey or
         // packed bits for black and white, and flate compresses whatever it produces.
         MemoryStream source = converter.ToStream(image);
         // The converters leave their streams positioned at the end after writing, so the stream
         // is rewound before deflating or nothing would be read.
         source.Position = 0;
         return _compressor.Deflate(source);
      }

      /// <summary>
      /// Checks whether the specified compressor equals to this instance.
      /// </summary>
      /// <param name="compressor">The compressor to check for equality to this instance.</param>
      /// <returns>true if the specified compressor equals to this instance; otherwise false.</returns>
      public override bool Equals(ImageCompressor compressor)
      {
         if (compressor == null) { return false; }
         if (((object)compressor) == ((object)this)) { return true; }
         // Any flate compressor counts as equal to any other because this class holds no settings
         // of its own.
         if (compressor.Type == CompressorType.Flate)
         {
            // FlateCompressor is a singleton.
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
         // Constant per type, matching Equals, which treats all flate compressors as equal.
         return CompressorType.Flate.GetHashCode();
      }

      /// <summary>
      /// Gets the type of compressor.
      /// </summary>
      public override CompressorType Type
      {
         get { return CompressorType.Flate; }
      }
   }
}
