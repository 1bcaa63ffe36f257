/*
 * Holds document metadata and writes it as the PDF Info dictionary. The standard text fields and
 * the two timestamps are plain properties. AddProperty collects extra name/value pairs in a
 * private dictionary, which Write appends after the standard entries. Write leaves out empty text
 * fields, always writes CreationDate, and writes ModDate only when it is later than the creation
 * time. Nothing is emitted until Write runs, so fields and extra entries may change up to that
 * point.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
    internal class PdfInfo : Object, IPdfInfo
    {
        #region Member Variables

        private string _author;
        private string _creator;
        private string _producer;
        private string _title;
        private string _subject;
        private string _keywords;
        private DateTime _created;
        private DateTime _modified;
        /// <summary>
        /// Extra entries from AddProperty, kept apart from the standard fields and copied into a
        /// fresh dictionary on every Write.
        /// </summary>
        private Infragistics.Documents.Reports.PDF.Atoms.Dictionary _dictionary;

        #endregion //Member Variables

        #region Constructor

        public PdfInfo()
            : base()
        {
            // Both timestamps start at construction time, so a caller who sets neither gets a
            // CreationDate of when this object was built.
            _created = DateTime.Now;
            _modified = DateTime.Now;
            _dictionary = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
        }

        #endregion //Constructor

        #region Properties

        #region Author

        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }

        #endregion //Author

        #region Created

        public DateTime Created
        {
            get { return _created; }
            set { _created = value; }
        }

        #endregion //Created

        #region Creator

        public string Creator
        {
            get { return _creator; }
            set { _creator = value; }
        }

        #endregion //Creator

        #region Keywords

        public string Keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }

        #endregion //Keywords

        #region Modified

        public DateTime Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }

        #endregion //Modified

        #region Producer

        public string Producer
        {
            get { return _producer; }
            set { _producer = value; }
        }

        #endregion //Producer

        #region Subject

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        #endregion //Subject

        #region Title

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        #endregion //Title

        #endregion //Properties

        #region Methods

        #region AddProperty
        public void AddProperty(string name, string value)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Both name and value must be non-null; the value is stored as a String atom.
            _dictionary.Add(new PDF.Atoms.Name(name), new PDF.Atoms.String(value));
        }
        #endregion //AddProperty

        #region Write

        public override void Write(Writer writer)
        {
            // write cross-reference table
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)10);

            // write info dictionary
            PDF.Atoms.Dictionary dict = new PDF.Atoms.Dictionary();
            dict.WrapBound = 1;

            // Null and empty strings are treated alike and produce no entry, so setting a field to
            // an empty string drops it from the output.
            if (String.IsNullOrEmpty(_author) == false)
            {
                dict.Add(new PDF.Atoms.Name("Author"), new PDF.Atoms.String(_author));
            }
            
            if (String.IsNullOrEmpty(_creator) == false)
            {
                dict.Add(new PDF.Atoms.Name("Creator"), new PDF.Atoms.String(_creator));
            }

            if (String.IsNullOrEmpty(_producer) == false)
            {
                dict.Add(new PDF.Atoms.Name("Producer"), new PDF.Atoms.String(_producer));
            }

            if (String.IsNullOrEmpty(_title) == false)
            {
                dict.Add(new PDF.Atoms.Name("Title"), new PDF.Atoms.String(_title));
            }

            if (String.IsNullOrEmpty(_subject) == false)
            {
                dict.Add(new PDF.Atoms.Name("Subject"), new PDF.Atoms.String(_subject));
            }

            if (String.IsNullOrEmpty(_keywords) == false)
            {
                dict.Add(new PDF.Atoms.Name("Keywords"), new PDF.Atoms.String(_keywords));
            }

            // CreationDate is always written, with whatever Created holds.
            dict.Add(new PDF.Atoms.Name("CreationDate"), new PDF.Atoms.Date(_created));

            // ModDate appears only when Modified is strictly later than Created; an equal or
            // earlier value is left out.
            if(_modified.CompareTo(_created) > 0)
            {
                dict.Add(new PDF.Atoms.Name("ModDate"), new PDF.Atoms.Date(_modified));
            }

            // The extra entries go after all the standard ones, so they follow CreationDate and
            // any ModDate.
            foreach (Atoms.Dictionary.Entry entry in _dictionary)
            {
                dict.Add(entry);
            }

            dict.Write(writer);
            writer.Write((byte)10);

            writer.Write("endobj");
            writer.Write((byte)10);
        }
        #endregion //Write

        #endregion //Methods
    }
}
