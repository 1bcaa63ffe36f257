/*
 * Holds section-level page settings in twips: page width and height, four margins, a landscape
 * flag and a Changed flag. Its defaults match Document's, a 12240 by 15840 page with 1800-twip
 * side margins and 1440-twip top and bottom margins, so by default the two describe the same
 * layout. The copy constructor clones field by field or resets on null.
 */
namespace Infragistics.Documents.Reports.RTF
{
   public class Section
   {

      private int _pageWidth;
      private int _pageHeight;
      private int _leftMargin;
      private int _topMargin;
      private int _rightMargin;
      private int _bottomMargin;
      /// <summary>
      /// Landscape is a separate flag; changing it leaves PageWidth and PageHeight as they are, so
      /// any swap of the two is up to the caller.
      /// </summary>
      private bool _landscape;
      private bool _changed;

      public Section()
      {

			this.Reset();
      }


		public Section( Section value)
		{
			if ( value != null )
			{
          _pageWidth		= value.PageWidth;
          _pageHeight		= value.PageHeight;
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
          // With these defaults the printable height is 15840 - 1440 - 1440 = 12960 twips, or 9
          // inches.
          _pageWidth		= 12240;//(8.5" * 1440) wide
          _pageHeight		= 15840;//(11" * 1440) tall
         _leftMargin		= 1800;
         _topMargin			= 1440;
         _rightMargin		= 1800;
         _bottomMargin		= 1440;
          _landscape		= false;
          // Changed starts false after Reset, so a new or reset section reports no change until a
          // caller sets it.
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
      public int PageHeight
      {
         get
         {
            return _pageHeight;
         }
         set
         {
            _pageHeight = value;
         }
      }
      public int PageWidth
      {
         get
         {
            return _pageWidth;
         }
         set
         {
            _pageWidth = value;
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
