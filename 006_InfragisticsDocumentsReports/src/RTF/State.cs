/*
 * Bundles the current document, section, paragraph and character formatting with a destination
 * number, a charset and a Unicode counter. The copy constructor makes new copies of all four
 * formatting objects through their own copy constructors, so a copied state can be edited without
 * touching the one it came from. Reset likewise replaces them with fresh default objects.
 */
namespace Infragistics.Documents.Reports.RTF
{
   public class State
   {
      private int      _unicodeCounter;
      private int      _destination;
      private byte     _charset;

      /// <summary>
      /// The four formatting objects have getters only, so only Reset and the constructors replace
      /// them, but callers can still change their contents through the returned references.
      /// </summary>
      private Document   _d;
      private Section _s;
      private Paragraph _p;
      private Character _c;
      private bool _changed;

      public State()
      {
         this.Reset();
      }


		public State( State value)
		{
			if ( value != null )
			{
				_unicodeCounter	= value.UnicodeCounter;

				_destination	= value.Destination;
				_charset	= value.Charset;
				_d			= new Document( value.Document );
				_s			= new Section( value.Section );
				_p			= new Paragraph( value.Paragraph );
				_c			= new Character( value.Character );

				_changed	= value.Changed;
			}
			else 
			{
				this.Reset();
			}
		}

		public void Reset()
		{
			_unicodeCounter	= 0;

			_destination		= 0;
			// Charset resets to 1, the same starting value a new Font gets.
			_charset			= 1;
			_d				= new Document();
			_s				= new Section();
			_p				= new Paragraph();
			_c				= new Character();

			_changed			= false;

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
      public Character Character
      {
         get
         {
            return _c;
         }
      }
      public byte Charset {
         get
         {
            return _charset;
         }
         set
         {
            _charset = value;
         }
      }
      public int Destination {
         get
         {
            return _destination;
         }
         set
         {
            _destination = value;
         }
      }
      public Document Document {
         get
         {
            return _d;
         }
      }
      public Paragraph Paragraph {
         get
         {
            return _p;
         }
      }
      public Section Section {
         get
         {
            return _s;
         }
      }
      public int UnicodeCounter {
         get
         {
            return _unicodeCounter;
         }
         set
         {
            _unicodeCounter = value;
         }
      }

   }
}
