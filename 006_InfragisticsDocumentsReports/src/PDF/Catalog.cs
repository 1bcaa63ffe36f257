/*
 * Builds the document catalog, the root PDF dictionary that links the page tree, the outline and
 * the viewer preferences, plus embedded files and the AcroForm when set. The three required parts
 * come through the constructor; EmbeddedFiles and AcroForm are optional properties that must be
 * assigned before Write for them to appear. Write reads DisplayMode from the owning document to
 * choose the page mode.
 */
using System;
using Infragistics.Documents.Reports.TTF;

namespace Infragistics.Documents.Reports.PDF
{
	internal class Catalog : Object
	{
		private PdfPageCollection _pages;
		private Bookmark _bookmarks;
		private ViewerPreferences _vp;
        private EmbeddedFiles _ef;
		private AcroForm _af;
		
		/// <summary>
		/// All three arguments are required because Write always writes a reference to each.
		/// </summary>
		public Catalog(PdfPageCollection pages, Bookmark bookmarks, ViewerPreferences vp)
		{
			if (pages == null)
				throw new ArgumentNullException("pages");
			if (bookmarks == null)
				throw new ArgumentNullException("bookmarks");
			if (vp == null)
				throw new ArgumentNullException("vp");

			_pages = pages;
			_bookmarks = bookmarks;
			_vp = vp;
		}
		
		public AcroForm AcroForm
		{
			get { return _af; }
			set { _af = value; }
		}
		
		public EmbeddedFiles EmbeddedFiles
		{
			get { return _ef; }
			set { _ef = value; }
		}
		
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)0x0A);

			Atoms.Dictionary dict = new Atoms.Dictionary();
			dict.WrapBound = 1;
			dict.Add(new Atoms.Name("Type"), new Atoms.Name("Catalog"));
			

			// Maps the document's DisplayMode to the PDF PageMode; a value outside these five
			// cases writes no PageMode, which viewers treat as UseNone.
			switch (_document.DisplayMode)
			{
				case DisplayMode.Default:
					dict.Add(new Atoms.Name("PageMode"), new Atoms.Name("UseNone"));
					break;
					
				case DisplayMode.Bookmarks:
					dict.Add(new Atoms.Name("PageMode"), new Atoms.Name("UseOutlines"));
					break;
					
				case DisplayMode.Thumbnails:
					dict.Add(new Atoms.Name("PageMode"), new Atoms.Name("UseThumbs"));
					break;

				case DisplayMode.Attachments:
					dict.Add(new Atoms.Name("PageMode"), new Atoms.Name("UseAttachments"));
					break;

				case DisplayMode.FullScreen:
					dict.Add(new Atoms.Name("PageMode"), new Atoms.Name("FullScreen"));
					break;
			}

			dict.Add(new Atoms.Name("Pages"), new Atoms.Reference(_pages));
			dict.Add(new Atoms.Name("Outlines"), new Atoms.Reference(_bookmarks));
                
			// Embedded files go under a Names dictionary written inline, not as a separate object;
			// without them the Names entry is left out.
			if (_ef != null)
			{
				Atoms.Dictionary efdict = new Atoms.Dictionary();
				efdict.Add(new Atoms.Name("EmbeddedFiles"), new Atoms.Reference(_ef));
				dict.Add(new Atoms.Name("Names"), efdict);
			}

			dict.Add(new Atoms.Name("ViewerPreferences"), new Atoms.Reference(_vp));
			// The AcroForm entry appears only when a form has been assigned.
			if (_af != null)
			{
				dict.Add(new Atoms.Name("AcroForm"), new Atoms.Reference(_af));
			}
			dict.Write(writer);

			writer.Write((byte)0x0A);
			writer.Write("endobj");
			writer.Write((byte)0x0A);
		}
		
	}
}
