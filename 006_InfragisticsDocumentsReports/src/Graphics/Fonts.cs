namespace Infragistics.Documents.Reports.Graphics
{
   /// <summary>
   /// Predefined fonts.
   /// </summary>
   public static class Fonts
   {
      /// <summary>
      /// Shared instances created once per process in the static constructor; every caller of a
      /// property below receives the same object, not a copy.
      /// </summary>
      private static Font _fontArial;
      private static Font _fontArialBold;
      private static Font _fontArialItalic;
      private static Font _fontImpact;
      private static Font _fontImpactBold;
      private static Font _fontImpactItalic;
      private static Font _fontTahoma;
      private static Font _fontTahomaBold;
      private static Font _fontTahomaItalic;
      private static Font _fontTimesNewRoman;
      private static Font _fontTimesNewRomanBold;
      private static Font _fontTimesNewRomanItalic;
      private static Font _fontVerdana;
      private static Font _fontVerdanaBold;
      private static Font _fontVerdanaItalic;

      /// <summary>
      /// Each font is sealed after construction so the shared instances cannot be changed by one
      /// caller and seen changed by all others. Sealing must stay after construction, since every
      /// font is fully built before it is locked.
      /// </summary>
      static Fonts()
      {
         _fontArial = new Font("Arial", 12);
         _fontArialBold = new Font("Arial", 12, FontStyle.Bold);
         _fontArialItalic = new Font("Arial", 12, FontStyle.Italic);
         _fontImpact = new Font("Impact", 12);
         _fontImpactBold = new Font("Impact", 12, FontStyle.Bold);
         _fontImpactItalic = new Font("Impact", 12, FontStyle.Italic);
         _fontTahoma = new Font("Tahoma", 12);
         _fontTahomaBold = new Font("Tahoma", 12, FontStyle.Bold);
         _fontTahomaItalic = new Font("Tahoma", 12, FontStyle.Italic);
         _fontTimesNewRoman = new Font("Times New Roman", 12);
         _fontTimesNewRomanBold = new Font("Times New Roman", 12, FontStyle.Bold);
         _fontTimesNewRomanItalic = new Font("Times New Roman", 12, FontStyle.Italic);
         _fontVerdana = new Font("Verdana", 12);
         _fontVerdanaBold = new Font("Verdana", 12, FontStyle.Bold);
         _fontVerdanaItalic = new Font("Verdana", 12, FontStyle.Italic);
         // Seal is called on every predefined font; a font added above without a matching Seal
         // call here would remain mutable while still being shared.
         _fontArial.Seal();
         _fontArialBold.Seal();
         _fontArialItalic.Seal();
         _fontImpact.Seal();
         _fontImpactBold.Seal();
         _fontImpactItalic.Seal();
         _fontTahoma.Seal();
         _fontTahomaBold.Seal();
         _fontTahomaItalic.Seal();
         _fontTimesNewRoman.Seal();
         _fontTimesNewRomanBold.Seal();
         _fontTimesNewRomanItalic.Seal();
         _fontVerdana.Seal();
         _fontVerdanaBold.Seal();
         _fontVerdanaItalic.Seal();
      }

      /// <summary>
      /// Gets the predefined Arial font.
      /// </summary>
      public static Font Arial
      {
         // Returns the shared sealed instance, so repeated reads of any of these properties always
         // yield the same object.
         get { return _fontArial; }
      }

      /// <summary>
      /// Gets the predefined Arial bold font.
      /// </summary>
      public static Font ArialBold
      {
         get { return _fontArialBold; }
      }

      /// <summary>
      /// Gets the predefined Arial italic font.
      /// </summary>
      public static Font ArialItalic
      {
         get { return _fontArialItalic; }
      }

      /// <summary>
      /// Gets the predefined Impact font.
      /// </summary>
      public static Font Impact
      {
         get { return _fontImpact; }
      }

      /// <summary>
      /// Gets the predefined Impact bold font.
      /// </summary>
      public static Font ImpactBold
      {
         get { return _fontImpactBold; }
      }

      /// <summary>
      /// Gets the predefined Impact italic font.
      /// </summary>
      public static Font ImpactItalic
      {
         get { return _fontImpactItalic; }
      }

      /// <summary>
      /// Gets the predefined  Tahoma font.
      /// </summary>
      public static Font Tahoma
      {
         get { return _fontTahoma; }
      }

      /// <summary>
      /// Gets the predefined Tahoma bold font.
      /// </summary>
      public static Font TahomaBold
      {
         get { return _fontTahomaBold; }
      }

      /// <summary>
      /// Gets the predefined Tahoma italic font.
      /// </summary>
      public static Font TahomaItalic
      {
         get { return _fontTahomaItalic; }
      }

      /// <summary>
      /// Gets the predefined Times New Roman font.
      /// </summary>
      public static Font TimesNewRoman
      {
         get { return _fontTimesNewRoman; }
      }

      /// <summary>
      /// Gets the predefined Times New Roman bold font.
      /// </summary>
      public static Font TimesNewRomanBold
      {
         get { return _fontTimesNewRomanBold; }
      }

      /// <summary>
      /// Gets the predefined Times New Roman italic font.
      /// </summary>
      public static Font TimesNewRomanItalic
      {
         get { return _fontTimesNewRomanItalic; }
      }

      /// <summary>
      /// Gets the predefined Verdana font.
      /// </summary>
      public static Font Verdana
      {
         get { return _fontVerdana; }
      }

      /// <summary>
      /// Gets the predefined Verdana bold font.
      /// </summary>
      public static Font VerdanaBold
      {
         get { return _fontVerdanaBold; }
      }

      /// <summary>
      /// Gets the predefined Verdana italic font.
      /// </summary>
      public static Font VerdanaItalic
      {
         get { return _fontVerdanaItalic; }
      }
   }
}
