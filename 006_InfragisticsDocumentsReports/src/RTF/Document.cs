/*
 * Holds document-wide page settings in twips, 1440 per inch: tab width, paper size, four margins
 * and a landscape flag, plus a Changed flag. As in the other formatting classes, Reset defines the
 * defaults. Both constructors end with a fully set object, the copy constructor copying field by
 * field or resetting on a null source.
 */
namespace Infragistics.Documents.Reports.RTF
{
   public class Document
   {
      /// <summary>
      /// These are plain ints with no range checks, so negative or oversized values are stored as
      /// given.
      /// </summary>
      private int _tabWidth;
      private int _paperWidth;
      private int _paperHeight;
      private int _leftMargin;
      private int _topMargin;
      private int _rightMargin;
      private int _bottomMargin;
      /// <summary>
      /// Landscape is stored on its own; setting it does not swap PaperWidth and PaperHeight.
      /// </summary>
      private bool _landscape;
      private bool _changed;

      public Document()
      {
			this.Reset();
      }


		public Document( Document value)
		{
			if ( value != null )
			{
         _tabWidth			= value.TabWidth;

          _paperWidth		= value.PaperWidth;
          _paperHeight		= value.PaperHeight;
         _leftMargin		= value.LeftMargin;
         _topMargin			= value.TopMargin;
         _rightMargin		= value.RightMargin;
         _bottomMargin		= value.BottomMargin;
          _landscape		= value.Landscape;
          _changed			= value.Changed;

			}
			else 
			{
				this.Reset();
			}
		}

		public void Reset()
		{
          // 720 twips is half an inch. The margins below are 1800 twips (1.25 inch) left and right
          // and 1440 twips (1 inch) top and bottom, which leaves 12240 - 3600 = 8640 twips (6
          // inches) of text width on the default page.
          _tabWidth			= 720;

          _paperWidth		= 12240; //(8.5" * 1440) wide
          _paperHeight		= 15840; //(11" * 1440) tall
         _leftMargin		= 1800;
         _topMargin			= 1440;
         _rightMargin		= 1800;
         _bottomMargin		= 1440;
          _landscape		= false;
          _changed			= false;
		}


      public int BottomMargin
      {
         get
         {
            return _bottomMargin;
         }
         set
         {
            _bottomMargin = value;
         }
      }
      public bool Changed
      {
         get
         {
            return _changed;
         }
         set
         {
            _changed = value;
         }
      }
      public bool Landscape
      {
         get
         {
            return _landscape;
         }
         set
         {
            _landscape = value;
         }
      }
      public int LeftMargin
      {
         get
         {
            return _leftMargin;
         }
         set
         {
            _leftMargin = value;
         }
      }
      public int PaperHeight
      {
         get
         {
            return _paperHeight;
         }
         set
         {
            _paperHeight = value;
         }
      }
      public int PaperWidth
      {
         get
         {
            return _paperWidth;
         }
         set
         {
            _paperWidth = value;
         }
      }
      public int RightMargin
      {
         get
         {
            return _rightMargin;
         }
         set
         {
            _rightMargin = value;
         }
      }

      public int TabWidth
      {
         get
         {
            return _tabWidth;
         }
         set
         {
            _tabWidth = value;
         }
      }
      public int TopMargin
      {
         get
         {
            return _topMargin;
         }
         set
         {
            _topMargin = value;
         }
      }
   }
}
