/*
 * Stores a color as three independent 8-bit red, green and blue components; because each is a
 * byte, every value lies in 0 to 255 without checks, and a new instance is black.
 */
namespace Infragistics.Documents.Reports.RTF
{
   public class Color
   {
      private byte _r;
      private byte _g;
      private byte _b;

      public byte R
      {
         get
         {
            return _r;
         }
         set
         {
            _r = value;
         }
      }
      public byte G
      {
         get
         {
            return _g;
         }
         set
         {
            _g = value;
         }
      }
      public byte B
      {
         get
         {
            return _b;
         }
         set
         {
            _b = value;
         }
      }

   }
}
