/*
 * Writes the page-tree root: a Pages dictionary whose Kids array holds a reference to every page
 * in list order and whose Count is the list size, so three pages give three Kids and Count 3. The
 * id and the document are set from outside, and AddNotify does nothing.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.PDF.Atoms;
namespace Infragistics.Documents.Reports.PDF
{
    class PdfPageCollection : List<PdfPage> , IObject, IAtom
    {
        private PdfDocument _document;
        private int _id;

        public PdfDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// No dependent objects are registered when the collection is added.
        /// </summary>
        public void AddNotify()
        { }

        public void Write(Writer writer)
        {
            writer.Write(_id); writer.Write(" 0 obj"); writer.Write((byte)'\n'); 
            {
                Infragistics.Documents.Reports.PDF.Atoms.Array array = new Infragistics.Documents.Reports.PDF.Atoms.Array();
                array.WrapBound = 16;

                foreach (PdfPage page in this)
                {
                    array.Add(new Reference(page));
                }

                Infragistics.Documents.Reports.PDF.Atoms.Dictionary dictionary = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                dictionary.WrapBound = 1;

                dictionary.Add(new Name("Type"), new Name("Pages"));
                dictionary.Add(new Name("Kids"), array);
                // Count comes from the list itself, so it always matches the number of Kids
                // written.
                dictionary.Add(new Name("Count"), new Integer(Count));

                dictionary.Write(writer);
                writer.Write((byte)'\n');
            }
            writer.Write("endobj"); writer.Write((byte)'\n');
        }
    }
}
