namespace Infragistics.Documents.Reports.Graphics
{
   /// <summary>
   /// Represents all predefined image converters.
   /// </summary>
   public static class ImageConverters
   {
      /// <summary>
      /// Shared default instances; the black-and-white one uses level 120 without inversion.
      /// </summary>
      private static RGBImageConverter _rgb = new RGBImageConverter();
      private static GreyImageConverter _grey = new GreyImageConverter();
      private static BWImageConverter _bw = new BWImageConverter();

      /// <summary>
      /// Gets the predefined RGB image converter.
      /// </summary>
      public static RGBImageConverter RGB
      {
         get { return _rgb; }
      }

      /// <summary>
      /// Gets the predefined grey image converter.
      /// </summary>
      public static GreyImageConverter Grey
      {
         get { return _grey; }
      }

      /// <summary>
      /// Gets the predefined B&amp;W image converter.
      /// </summary>
      public static BWImageConverter BW
      {
         get { return _bw; }
      }
   }
}
