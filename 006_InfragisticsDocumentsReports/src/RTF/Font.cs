/*
 * Describes one font entry: a family, a name collected in a character buffer and a charset byte.
 */
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.RTF
{
   public class Font
   {

      private FontFamily _family;
      private CharBuffer _name;
      private byte _charset;

      public Font()
      {
         _family = FontFamily.Default;
         _name = new CharBuffer( 35 );
         // Every new font starts with charset 1 (the default charset) until a charset value is
         // read for it.
         _charset = 1;
      }

      public byte Charset
      {
         get
         {
            return _charset;
         }
         set
         {
            _charset = value;
         }
      }
      public FontFamily Family
      {
         get
         {
            return _family;
         }
         set
         {
            _family = value;
         }
      }
      public string Name
      {
         get
         {

            return _name.ToString();
         }
         set
         {

            _name.Clear();
            _name.Add( value );
         }
      }

      /// <summary>
      /// Builds the name one character at a time and drops each ';', so feeding the characters of
      /// "Arial;" leaves the name Arial. Name's setter instead clears the buffer and replaces the
      /// whole name.
      /// </summary>
      public void ProcessName( char ch )
      {
         if ( ch != ';' )
            _name.Add( ch );
      }
   }
}
