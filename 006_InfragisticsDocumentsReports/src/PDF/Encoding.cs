/*
 * Builds a single-byte PDF font encoding that gives codes 'A' to 'Z' and then 'a' to 'z' to up to
 * 52 characters, in the order they are first added. It writes them as an Encoding dictionary over
 * WinAnsiEncoding whose Differences array names each glyph. Add assigns codes, GetCharCode looks
 * them up, and IsFull tells a caller when a fresh encoding is needed.
 */
#region Using directives

using systemNS = global::System;
using System.Collections.Generic;

using Infragistics.Documents.Reports.PDF.Atoms;

#endregion // Using directives

namespace Infragistics.Documents.Reports.PDF
{
    internal class Encoding : Object
    {
        /// <summary>
        /// Glyph names in code order: index 0 holds the name for code 'A' and index 26 the name for
        /// code 'a'.
        /// </summary>
        private List<string>       _content;
        /// <summary>
        /// Maps each added character to its code, so a character that is already present never gets
        /// a second code.
        /// </summary>
        private Dictionary<char,int> _hash;
        private int                _firstIndex;
        private int                _lastIndex;


        public Encoding()
        {
            _content    = new List<string>(52);
            _hash       = new Dictionary<char,int>(100);
            _firstIndex = 'A';
            // Starting at 64 means the first Add yields 65.
            _lastIndex  = _firstIndex - 1; // 'A' - 1
        }

        public int FirstIndex
        {
            get
            {
                return _firstIndex;
            }
        }

        public bool IsFull
        {
            get
            {
                if (_content.Count >= 52) // 'Z' - 'A' + 'z' - 'a' + 2 (skip to A and a)
                {
                    return true;
                }

                return false;
            }
        }

        public int LastIndex
        {
            get
            {
                return _lastIndex;
            }
        }

        public int Add(char ch, string name)
        {
            if (name == null)
            {
                throw new systemNS.ArgumentNullException("name");
            }

            if (!_hash.ContainsKey(ch))
            {
                _lastIndex++;

                // Code 91 comes right after 'Z', and adding 6 jumps to 97, so the 27th new
                // character gets 'a' and the 52nd gets 'z' (122).
                if (_lastIndex == '[') // skip from 'Z' to 'a'
                {
                    _lastIndex += 6;
                }
                
                _content.Add(name);
                _hash.Add(ch, _lastIndex);
            }

            // For a character that is already present, this returns the most recently assigned
            // code rather than that character's own code; GetCharCode returns the character's own
            // code.
            return _lastIndex;
        }

        public int GetCharCode(char ch)
        {
            if (_hash.ContainsKey(ch))
            {
                return _hash[ch];
            }

            return -1;
        }

        public override void Write(Writer writer)
        {
            writer.Write            (_id);
            writer.Write            (" 0 obj");
            writer.Write            ((byte)10);

            Dictionary  dictionary = new Dictionary();

            dictionary.WrapBound = 1;
            dictionary       .Add(new Name("Type"        ), new Name("Encoding"));
            dictionary       .Add(new Name("BaseEncoding"), new Name("WinAnsiEncoding"));

            int         count = _content.Count;

            // Differences is a start code followed by names for consecutive codes. With three
            // characters it reads 65 and three names; at entry 26 a new start code 97 restarts the
            // run at 'a'.
            if (count > 0)
            {
                Array array = new Array();

                array.WrapBound = 16;
                array      .Add(new Integer(_firstIndex));

                for (int i = 0 ; i < count ; i++)
                {
                    if (i == 26) // skip from 'Z' to 'a'
                    {
                        array.Add(new Integer('a'));
                    }

                    array.Add(new Name(_content[i]));
                }

                dictionary.Add(new Name("Differences"), array);
            }

            dictionary.Write(writer);

            writer.Write((byte)10);
            writer.Write("endobj");
            writer.Write((byte)10);
        }
    }
}
