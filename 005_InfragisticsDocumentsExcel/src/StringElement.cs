#region Using directives
using System;
using System.Text;
using Infragistics.Documents.Excel.Serialization;
using System.Collections.Generic;
#endregion // Using directives

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Single string in the shared string table or a string to be added to the shared string table.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("StringElement: {UnformattedString}")]
	internal class StringElement : GenericCacheElement, IComparable<StringElement>
	{
		#region Constructors

		/// <summary>
		/// Keeps the array as given without copying it. The element owns it from here on, and the
		/// UnformattedString setter may overwrite it in place.
		/// </summary>
		public StringElement( byte[] unformattedStringUTF8 )
		{
			this.unformattedStringUTF8 = unformattedStringUTF8;
		}

		public StringElement( string unformattedString )
			: this( Encoding.UTF8.GetBytes( unformattedString ) )
		{
		}

		#endregion Constructors

		#region Static Members

		/// <summary>
		/// Shared zero-length buffer that empty formatted strings start from. It has no bytes, so
		/// the in-place write in the setter only reuses it for empty text.
		/// </summary>
		public static readonly byte[] EmptyStringUTF8 = new byte[] { };

		#endregion Static Members

		#region Properties

		public virtual bool HasFormatting
		{
			get { return false; }
		}

		public uint Key
		{
			get { return key; }
			set { key = value; }
		}

		public string UnformattedString
		{
			get
			{
				return Encoding.UTF8.GetString( this.unformattedStringUTF8 );
			}
			set
			{
				// When the new text encodes to the same byte count, the old buffer is overwritten
				// in place and nothing is allocated. Any element sharing this array sees the
				// change too, such as one made by CloneAsUnformatted.
				int expectedLength = Encoding.UTF8.GetByteCount( value );
				if ( expectedLength == this.unformattedStringUTF8.Length )
					Encoding.UTF8.GetBytes( value, 0, value.Length, this.unformattedStringUTF8, 0 );
				else
					this.unformattedStringUTF8 = Encoding.UTF8.GetBytes( value );

				// Runs after the bytes are replaced so a formatted subclass can trim its runs
				// against the new text.
				this.OnUnformattedStringChanged();
			}
		}

		public int UnformattedStringLength
		{
			get
			{
				// Counts UTF-16 chars, not bytes. For example, "é" takes 2 bytes but has a length
				// of 1.
				return Encoding.UTF8.GetCharCount( this.unformattedStringUTF8 );
			}
		}

		public byte[] UnformattedStringUTF8
		{
			get { return this.unformattedStringUTF8; }
		}


		#endregion Properties

		#region Methods

		#region Public

		#region Object

		public override object Clone( Workbook workbook )
		{
			return this.CloneAsUnformatted();
		}

		public override bool Equals( object obj )
		{
			return this.HasSameData( obj as GenericCacheElement );
		}

		public override int GetHashCode()
		{
			// FNV-1a over the UTF-8 bytes, then a shift/add/xor mix to spread the bits. Equal byte
			// arrays always give equal hashes, which matches HasSameData.
			const uint FNVPrime = 0x01000193;

			int result = unchecked((int)0x811c9dc5);

			for ( int i = 0; i < this.unformattedStringUTF8.Length; i++ )
			{
				unchecked
				{
					result = ( result ^ this.unformattedStringUTF8[i] ) * (int)FNVPrime;
				}
			}

			result += result << 13;
			result ^= result >> 7;
			result += result << 3;
			result ^= result >> 17;
			result += result << 5;

			return result;
		}

		/// <summary>
		/// Two elements match when their bytes match and their HasFormatting flags agree. This base
		/// check never compares runs.
		/// </summary>
		public override bool HasSameData( GenericCacheElement otherElement )
		{
			if ( object.ReferenceEquals( this, otherElement ) )
				return true;

			StringElement otherStringElement = otherElement as StringElement;

			if ( otherStringElement == null )
				return false;

			// When both elements share the same array, the byte-by-byte comparison is skipped.
			if ( otherStringElement.unformattedStringUTF8 != this.unformattedStringUTF8 )
			{
				if ( otherStringElement.unformattedStringUTF8.Length != this.unformattedStringUTF8.Length )
					return false;

				for ( int i = 0; i < this.unformattedStringUTF8.Length; i++ )
				{
					if ( otherStringElement.unformattedStringUTF8[i] != this.unformattedStringUTF8[i] )
						return false;
				}
			}

			// A FormattedStringElement with no runs reports no formatting, so it matches a plain
			// element with the same text here.
			if ( otherStringElement.HasFormatting != this.HasFormatting )
				return false;

			return true;
		}

		public override string ToString()
		{
			return this.UnformattedString;
		}

		#endregion Object

		#region IComparable<StringElement> Members

		/// <summary>
		/// Orders by ordinal text first, then puts unformatted before formatted, then compares run
		/// count, then each run's start and hash. other must not be null.
		/// </summary>
		public int CompareTo( StringElement other )
		{
			// compare the strings first
			int comparison = string.Compare( this.UnformattedString, other.UnformattedString, StringComparison.Ordinal );

			if ( comparison != 0 )
				return comparison;

			FormattedStringElement otherFormattedElement = other as FormattedStringElement;

			// The cast result is used only when other reports formatting.
			int otherFormattingCount = other.HasFormatting
				? otherFormattedElement.FormattingRuns.Count
				: 0;

			if ( false == this.HasFormatting )
			{
				// if the other one does not have any formatting either
				// then return 0
				return otherFormattingCount == 0
					? 0
					// or if it does have formatting, this has fewer, so return 
					// -1 (we don't want to return 0 even if there are the same
					// number of formatting because we've already determined
					// the same strings) so that the unformatted one is placed
					// before the formatted one
					: -1;
			}

			FormattedStringElement thisFormattedElement = (FormattedStringElement)this;

			comparison = thisFormattedElement.FormattingRuns.Count - otherFormattingCount;
			if ( comparison != 0 )
				return comparison;

			for ( int i = 0; i < thisFormattedElement.FormattingRuns.Count; i++ )
			{
				comparison = thisFormattedElement.FormattingRuns[i].FirstFormattedCharInOwner -
					otherFormattedElement.FormattingRuns[i].FirstFormattedCharInOwner;

				if ( comparison != 0 )
					return comparison;

				// This step only orders the runs. Two different runs with equal hashes compare as
				// 0 here.
				comparison = thisFormattedElement.FormattingRuns[i].GetHashCode() -
					otherFormattedElement.FormattingRuns[i].GetHashCode();

				if ( comparison != 0 )
					return comparison;
			}

			return comparison;
		}

		#endregion IComparable<StringElement> Members

		#endregion Public

		#region Internal

		internal virtual TResult Accept<TArg, TResult>(IStringElementVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitStringElement(this, argument);
		}

        /// <summary>
        /// Takes the pooled element whose buffer has exactly the encoded byte count and overwrites
        /// its bytes. If the pool has none, a new element is created. Key and other state are left
        /// as they were.
        /// </summary>
        internal static StringElement GetOrCreate(string text)
        {
            if (_stringElementPool != null)
            {
                int length = Encoding.UTF8.GetByteCount(text);

                StringElement output;
                if (_stringElementPool.TryGetValue(length, out output))
                {
                    // Removed before it is handed out, so a second call cannot return the same
                    // instance.
                    _stringElementPool.Remove(length);
                    Encoding.UTF8.GetBytes(text, 0, text.Length, output.unformattedStringUTF8, 0); //No alloc!
                    return output;
                }
            }

            return new StringElement(text);
        }

        /// <summary>
        /// Parks this element in the current thread's pool, keyed by byte length. There is one slot
        /// per length, so a later Free of the same length replaces it. The caller must not keep
        /// using this element afterwards.
        /// </summary>
        internal virtual void Free()
        {
            if (_stringElementPool == null)
                _stringElementPool = new Dictionary<int, StringElement>();

            _stringElementPool[this.unformattedStringUTF8.Length] = this;
        }

        #endregion

        #region Protected

        /// <summary>
		/// Called when the unformatted text in a FormattedStringElement is changed.
		/// </summary>
		protected virtual void OnUnformattedStringChanged()
		{
		}

		#endregion Protected

		#region Private
		private uint key;
		private byte[] unformattedStringUTF8;

        /// <summary>
        /// Each thread gets its own pool, so no locking is needed. A field initialiser would run
        /// only once, not per thread, which is why Free creates the dictionary lazily.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<int, StringElement> _stringElementPool;
		#endregion Private


		/// <summary>
		/// Shares this element's byte array instead of copying it.
		/// </summary>
		public StringElement CloneAsUnformatted()
		{
			return new StringElement( this.unformattedStringUTF8 );
		}

		#endregion Methods

        #region RemoveCarriageReturns

        /// <summary>
        /// Returns this when the text has no '\r'. Otherwise it returns a clone where "\r\n" and a
        /// lone '\r' both become "\n", and a '\r' at the very end is dropped. Example: "a\r\nb\rc"
        /// becomes "a\nb\nc", and a run starting at 'c' (5) moves to 4.
        /// </summary>
        internal StringElement RemoveCarriageReturns(Workbook workbook)
        {
            string unformattedString = this.UnformattedString;
            int firstCarriageReturnIndex = unformattedString.IndexOf('\r');

            // If there are no carriage returns, just return this
            if (firstCarriageReturnIndex < 0)
                return this;


            // Otherwise, clone this so as not to change the original
            StringElement newElement = (StringElement)this.Clone( workbook );
            newElement.unformattedStringUTF8 = (byte[])this.unformattedStringUTF8.Clone();
            FormattedStringElement newFormattedElement = newElement as FormattedStringElement;
            // Counts the runs that start at or before a removed index so later passes skip them.
            // This relies on FormattingRuns being ordered by start.
            int runIndex = 0;


            // Replace each carriage return with a new line character
            while (firstCarriageReturnIndex >= 0)
            {
                // First, remove the carriage return
                unformattedString = unformattedString.Remove(firstCarriageReturnIndex, 1);

                // If the character after the carriage return isn't a new line character, 
                // add a new line character so we don't have '\r' that's not followed by '\n'.
                if (firstCarriageReturnIndex < unformattedString.Length && 
                    unformattedString[firstCarriageReturnIndex] != '\n')
                {
                    // The length is unchanged here, so no run needs shifting.
                    unformattedString = unformattedString.Insert(firstCarriageReturnIndex, "\n");
                }
                else
                {
                    // Otherwise, update the formatting run indexes since we had to remove a character
                    if (newFormattedElement != null && newFormattedElement.HasFormatting)
                    {
                        for (int i = runIndex; i < newFormattedElement.FormattingRuns.Count; i++)
                        {
                            FormattingRunBase run = newFormattedElement.FormattingRuns[i];
                            if (run.FirstFormattedCharInOwner <= firstCarriageReturnIndex)
                            {
                                // Since we are going through these runs in sequence, we can just keep track
                                // of the index of the first run that may need to be updated.
                                runIndex++;
                                continue;
                            }

                            run.FirstFormattedCharInOwner--;
                        }
                    }
                }

                // The search resumes at the same index. The char now there is '\n' or the one that
                // followed, never the removed '\r'.
                firstCarriageReturnIndex = unformattedString.IndexOf('\r', firstCarriageReturnIndex);
            }


            // Set the new string back on the element
            newElement.UnformattedString = unformattedString;

            return newElement;
        }

        #endregion RemoveCarriageReturns
    
		/// <summary>
		/// Same as the overload below with no owner, so the element goes into the shared table.
		/// </summary>
		internal static void SetWorkbook( Workbook workbook, ref GenericCachedCollection<StringElement> sharedStringTable, ref StringElement element )
		{
			StringElement.SetWorkbook( workbook, null, ref sharedStringTable, ref element );
		}

		// This method takes the IFormattedStringOwner so it can add run fonts into the workbook collection only if the owner's element is added
		internal static void SetWorkbook( Workbook workbook, IFormattedStringOwner owner, ref GenericCachedCollection<StringElement> sharedStringTable, ref StringElement element )
		{
			// The workbook will be null when setting it to null.
			// Also check we aren't a shape in which case we would already have been added to the workbook
			GenericCachedCollection<StringElement> newStringTable = workbook == null || owner is WorksheetShape ?
				null :
				workbook.SharedStringTable;

			GenericCachedCollection<WorkbookFontData> newFontCollection = workbook == null
				? null
				: workbook.Fonts;

			if ( element.HasFormatting == true )
			{
				foreach ( FormattingRunBase formattingRun in ( (FormattedStringElement)element ).FormattingRuns )
				{
					if ( formattingRun.HasFont == true )
						formattingRun.GetFontInternal( workbook ).OnRooted( newFontCollection );
				}
			}

			GenericCacheElement.SetCollection( newStringTable, ref sharedStringTable, ref element );
		}
	}
}
