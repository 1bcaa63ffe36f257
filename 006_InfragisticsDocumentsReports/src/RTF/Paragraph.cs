/*
 * Holds paragraph formatting: alignment, first-line, left and right indents, whether the paragraph
 * sits in a table, and a Changed flag. Reset gives left alignment, zero indents and not in a
 * table. The copy constructor clones another instance or, on null, resets, so every constructor
 * leaves all fields set.
 */
namespace Infragistics.Documents.Reports.RTF
{
   public class Paragraph
   {
      private bool		_inTable;
      private ParagraphAlignment	_alignment;
      /// <summary>
      /// Indents are plain ints with no checks, so a negative FirstIndent is stored as given.
      /// </summary>
      private int		_firstIndent;
      private int		_leftIndent;
      private int		_rightIndent;
      private bool		_changed;

      public Paragraph()
      {
         this.Reset();
      }


		/// <summary>
		/// Copies values, not references: the new paragraph can change without affecting the
		/// source, and its Changed flag starts equal to the source's.
		/// </summary>
		public Paragraph( Paragraph value)
		{
			if ( value != null )
			{
          _inTable   = value.InTable;
          _alignment  = value.Alignment;
          _firstIndent  = value.FirstIndent;
          _leftIndent  = value.LeftIndent;
          _rightIndent  = value.RightIndent;
          _changed   = value.Changed;
			}
			else 
			{
				this.Reset();
			}
		}

		public void Reset()
		{
			 _inTable   = false;
			 _alignment  = ParagraphAlignment.LeftAligned;
			 _firstIndent  = 0;
			 _leftIndent  = 0;
			 _rightIndent  = 0;
			 _changed   = false;
		}





      public ParagraphAlignment Alignment
      {
         get
         {
            return _alignment;
         }
         set
         {
            _alignment = value;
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
      public int FirstIndent
      {
         get
         {
            return _firstIndent;
         }
         set
         {
            _firstIndent = value;
         }
      }
      public bool InTable
      {
         get
         {
            return _inTable;
         }
         set
         {
            _inTable = value;
         }
      }
      public int LeftIndent
      {
         get
         {
            return _leftIndent;
         }
         set
         {
            _leftIndent = value;
         }
      }
      public int RightIndent
      {
         get
         {
            return _rightIndent;
         }
         set
         {
            _rightIndent = value;
         }
      }
   }
}
