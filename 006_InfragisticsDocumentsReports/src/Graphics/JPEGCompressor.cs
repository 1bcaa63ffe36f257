using System;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
   /// <summary>
   /// Represents a compressor that uses the JPEG algorithm.
   /// </summary>
   public class JPEGCompressor : ImageCompressor
   {
      /// <summary>
      /// Passed unchanged to SaveAsJpeg; no range check is made here, so values are interpreted by
      /// the native bitmap. The parameterless constructor uses 75.
      /// </summary>
      private int _quality;

      /// <summary>
      /// Initializes a new instance of the <see cref="Infragistics.Documents.Reports.Graphics.JPEGCompressor"/> class.
      /// </summary>
      public JPEGCompressor() : this(75)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="Infragistics.Documents.Reports.Graphics.JPEGCompressor"/> class.
      /// </summary>
      /// <param name="quality">The quality of the compression.</param>
      public JPEGCompressor(int quality)
      {
         _quality = quality;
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
         // Image data that is already JPEG is returned as is, without re-encoding, so the quality
         // setting and the converter have no effect on it.
         if (image.HasJpegData)
         {
            // The returned stream wraps the image's own byte array rather than a fresh buffer.
            return new MemoryStream(image.Data);
         }
         MemoryStream stream = new MemoryStream();
         // The converter's colour mapping is applied while building the native bitmap, so the JPEG
         // receives the converted pixels.
         INativeBitmap nativeimage = converter.ToNative(image, NativeGraphicsFactory.Default);
         // The stream is returned positioned at its end after writing; callers must rewind it
         // before reading.
         nativeimage.SaveAsJpeg(stream, _quality);
         return stream;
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
         // The cast below relies on only JPEGCompressor reporting CompressorType.JPEG.
         if (compressor.Type == CompressorType.JPEG)
         {
            JPEGCompressor other = (JPEGCompressor)compressor;
            // Two JPEG compressors are equal when their quality matches, which keeps Equals
            // consistent with GetHashCode below.
            if (_quality == other.Quality) { return true; }
         }
         return false;
      }

      /// <summary>
      /// Returns the hash code for this instance.
      /// </summary>
      public override int GetHashCode()
      {
         // Combines the type and quality so that compressors equal under Equals share a hash code.
         return CompressorType.JPEG.GetHashCode() ^ _quality.GetHashCode();
      }

      /// <summary>
      /// Gets the quality of the compression.
      /// </summary>
      public int Quality
      {
         get { return _quality; }
      }

      /// <summary>
      /// Gets the type of compressor.
      /// </summary>
      public override CompressorType Type
      {
         get { return CompressorType.JPEG; }
      }
   }
}
