namespace Infragistics.Documents.Reports.Graphics
{
   /// <summary>
   /// Represents all predefined image compressors.
   /// </summary>
   public static class ImageCompressors
   {
      /// <summary>
      /// Shared default instances; the JPEG one uses quality 75.
      /// </summary>
      private static JPEGCompressor _jpeg = new JPEGCompressor();
      private static FlateCompressor _flate = new FlateCompressor();

      /// <summary>
      /// Gets the predefined JPEG compressor.
      /// </summary>
      public static JPEGCompressor JPEG
      {
         get { return _jpeg; }
      }

      /// <summary>
      /// Gets the predefined flate compressors.
      /// </summary>
      public static FlateCompressor Flate
      {
         get { return _flate; }
      }
   }
}
