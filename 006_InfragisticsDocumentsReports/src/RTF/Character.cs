/*
 * Holds character-level formatting: style flags, font and color indexes, a font size and a Changed
 * flag. Reset puts every field back to its default. The copy constructor either clones another
 * instance field by field or, when given null, falls back to Reset, so both constructors yield a
 * fully initialized object. State keeps one of these and clones it in its own copy constructor.
 */
namespace Infragistics.Documents.Reports.RTF
{
   public class Character
   {

      private bool _bold;
      private bool _italic;
      private bool _underline;
      private bool _capital;
      private bool _subscript;
      private bool _superscript;
      private int _fontIndex;
      private int _fontSize;
      private int _colorIndex;
      private int _backColorIndex;
      /// <summary>
      /// Changed is ordinary state that nothing in this class raises or clears, so callers must
      /// manage it themselves; the copy constructor carries it over.
      /// </summary>
      private bool _changed;
      private bool _strikeout;

      public Character()
      {

			this.Reset();
      }


		public Character( Character value)
		{
			// A null source gives the same defaults as the parameterless constructor instead of
			// throwing.
			if ( value != null )
			{
			 _bold				= value.Bold;
			 _italic			= value.Italic;
			 _underline			= value.Underline;
			 _capital			= value.Capital;
			 _subscript			= value.Subscript;
			 _superscript		= value.Superscript;
			 _fontIndex			= value.FontIndex;
			 _fontSize			= value.FontSize;
			 _colorIndex       = value.ColorIndex;
			 _backColorIndex      = value.BackColorIndex;
			 _changed			= value.Changed;
			 _strikeout			= value.Strikeout;

			}
			else 
			{
				this.Reset();
			}
		}

		public void Reset()
		{
			 _bold			= false;
			 _italic		= false;
			 _underline		= false;
			 _capital		= false;
			 _subscript		= false;
			 _superscript	= false;
			 // The four numeric fields reset to -1 rather than 0, so a real index or size of 0
			 // stays distinguishable from the reset value.
			 _fontIndex		= -1;
			 _fontSize		= -1;
			 _colorIndex	= -1;
			 _backColorIndex = -1;
			_changed		= false;
			_strikeout		= false;

		}





      public int BackColorIndex
      {
         get
         {
            return _backColorIndex;
         }
         set
         {
            _backColorIndex = value;
         }
      }

      public bool Bold
      {
         get
         {
            return _bold;
         }
         set
         {
            _bold = value;
         }
      }
      public bool Capital
      {
         get
         {
            return _capital;
         }
         set
         {
            _capital = value;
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

      public int ColorIndex
      {
         get
         {
            return _colorIndex;
         }
         set
         {
            _colorIndex = value;
         }
      }

      public int FontIndex
      {
         get
         {
            return _fontIndex;
         }
         set
         {
            _fontIndex = value;
         }
      }
      public int FontSize
      {
         get
         {
            return _fontSize;
         }
         set
         {
            _fontSize = value;
         }
      }
      public bool Italic
      {
         get
         {
            return _italic;
         }
         set
         {
            _italic = value;
         }
      }

      /// <summary>
      /// Subscript and Superscript are independent flags; nothing here stops both from being true
      /// at once.
      /// </summary>
      public bool Subscript
      {
         get
         {
            return _subscript;
         }
         set
         {
            _subscript = value;
         }
      }

      public bool Superscript
      {
         get
         {
            return _superscript;
         }
         set
         {
            _superscript = value;
         }
      }
      public bool Underline
      {
         get
         {
            return _underline;
         }
         set
         {
            _underline = value;
         }
      }
      public bool Strikeout
      {
         get
         {
            return _strikeout;
         }
         set
         {
            _strikeout = value;
         }
      }
   }
}
