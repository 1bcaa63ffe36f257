/*
 * A PDF dictionary kept as an ordered list of key/value entries and written as << key value ...
 * >>. Entries are written in the order they were added, and duplicate keys are not checked.
 * WrapBound controls line feeds (byte 10): 0 or less keeps everything on one line, 1 puts each
 * entry on its own line, and n writes a line feed after every n-th entry.
 */
using Infragistics.Documents.Reports.Utils;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Dictionary : List<Dictionary.Entry>, IAtom
    {
        /// <summary>
        /// One key/value pair; both parts must be non-null, and they are written with a space
        /// between them.
        /// </summary>
        internal class Entry : IAtom
        {
            private Name _key;
            private IAtom _value;

            public Entry(Name key, IAtom value)
            {
                if (key == null)
                {
                    throw new ArgumentNullException("key");
                }

                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _key = key;
                _value = value;
            }

            public void Write(Writer writer)
            {
                _key.Write(writer);

                writer.Write(" ");

                _value.Write(writer);
            }
        }

        private int _wrapBound;

        public int WrapBound
        {
            get
            {
                return _wrapBound;
            }
            set
            {
                _wrapBound = value;
            }
        }

        public void Add(Name key, IAtom value)
        {
            Entry entry = new Entry(key, value);

            Add(entry);
        }

        public void Write(Writer writer)
        {
            if (_wrapBound == 1)
            {
                writer.Write("<<");
                writer.Write((byte)10);
            }
            else
            {
                writer.Write("<< ");
            }

            int count = Count;
            for (int i = 0; i < count; i++)
            {
                Entry entry = this[i];

                entry.Write(writer);

                if (_wrapBound > 0)
                {
                    // With five entries and WrapBound 2, the output is << e0 e1 LF e2 e3 LF e4 >>:
                    // a line feed replaces the space after the second and fourth entries.
                    if (((i + 1) % _wrapBound) == 0)
                    {
                        writer.Write((byte)10);
                    }
                    else
                    {
                        // No space follows the last entry, because the closing text supplies its
                        // own.
                        if (i < count - 1)
                        {
                            writer.Write(" ");
                        }
                    }
                }
                else
                {
                    if (i < count - 1)
                    {
                        writer.Write(" ");
                    }
                }
            }

            if (_wrapBound == 1)
            {
                writer.Write(">>");
            }
            else
            {
                writer.Write(" >>");
            }
        }
    }
}
