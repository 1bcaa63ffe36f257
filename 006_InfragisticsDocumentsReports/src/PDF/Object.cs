/*
 * Base class for the numbered PDF objects in these files. It carries the object id and the owning
 * document, and writes the framing that subclasses repeat, optionally around a single atom value.
 */
#region Using directives

using systemNS = global::System;

#endregion // Using directives

namespace Infragistics.Documents.Reports.PDF
{
    internal class Object : IObject, Atoms.IAtom
    {
        protected PdfDocument _document;
        protected int         _id;
        protected Atoms.IAtom _value;

        public Object()
        {
        }

        public Object(Atoms.IAtom value)
        {
            _value = value;
        }

        public PdfDocument Document
        {
            get
            {
                return _document;
            }

            set
            {
                _document = value;
            }
        }

        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public virtual void AddNotify()
        {
        }

        /// <summary>
        /// For id 12 this writes "12 0 obj", a line feed (byte 10), the value's output if there is
        /// a value, another line feed, "endobj" and a final line feed. The generation number is
        /// always 0.
        /// </summary>
        public virtual void Write(Writer writer)
        {
            writer.Write            (_id);
            writer.Write            (" 0 obj");
            writer.Write            ((byte)10);

            if (_value != null)
            {
                _value.Write(writer);
            }

            writer.Write            ((byte)10);
            writer.Write            ("endobj");
            writer.Write            ((byte)10);
        }
    }
}
