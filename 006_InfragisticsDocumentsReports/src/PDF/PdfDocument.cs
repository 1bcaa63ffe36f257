using System;
using System.Reflection;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Represents Portable Document Format (PDF) <see cref="IPdfPage"/> container.
	/// Implements <see cref="IPdfPageCollection"/>.
	/// </summary>
	/// <seealso cref="IPdfPageCollection"/>
	public class PdfDocument : IPdfPageCollection
	{
		#region Private members
		private DisplayMode _displayMode;
		private Permissions _permissions;
		private string _owner;
		private string _user;

		private ObjectCollection _content;
		private int[] _indexes;
		private List<Font> _fonts;
		private Dictionary<Graphics.ShortFontHashKey, Font> _fontHash;
		private Dictionary<Graphics.Image, Image> _imageHash;
		private Dictionary<ExtGState.HashKey, ExtGState> _egStateHash;
		private Dictionary<Graphics.Brush, Pattern> _patternHash;
		private Dictionary<string, URIAction> _uriHash;

		private PdfInfo _info;
		private PdfPageCollection _pages;
		private Bookmark _bookmarks;
		private AttachmentCollection _attachments;
		private ViewerPreferences _vp;

		private Catalog _catalog;
		private Signature _signature;
        
        private FlateCompressor _compressor;
		private FileBuffer _fb;

		private CipherType _cipher;
		#endregion
		#region Events
		/// <summary>
		/// Occurs after each PDF object has been written while the document is generated.
		/// </summary>
		public event EventHandler<Report.PublishProgressEventArgs> ReportPublishing;
		#endregion
		#region Ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="PdfDocument"/> class.
		/// </summary>
		public PdfDocument()
		{
			_displayMode   = DisplayMode.Default;
			_permissions   = new Permissions();      
			_content       = new ObjectCollection();
			// Per-kind counters: [0] fonts, [1] images, [2] extended graphics states, [3]
			// patterns, [4] attachments. Each counter is pre-incremented, so the first item of
			// each kind gets 1.
			_indexes       = new int[5];
			_fonts         = new List<Font>(25);
			_fontHash      = new Dictionary<Graphics.ShortFontHashKey, Font>(100);
			_imageHash     = new Dictionary<Graphics.Image, Image>(100);
			_egStateHash   = new Dictionary<ExtGState.HashKey, ExtGState>(100);
			_patternHash   = new Dictionary<Graphics.Brush, Pattern>(100);
			_uriHash       = new Dictionary<string, URIAction>(100);
			_cipher        = CipherType.Default;

			_info          = new PdfInfo();
			_pages         = new PdfPageCollection();
			_bookmarks     = new Bookmark();
			_attachments   = new AttachmentCollection();
      _vp            = new ViewerPreferences();

			// The catalog is added first and therefore is object 1. The trailer's /Root points to
			// it.
			_catalog = new Catalog(_pages, _bookmarks, _vp);
            Add(_catalog);
            Add(_info);
            Add(_pages);
            Add(_bookmarks);
            Add(_vp);
        }
		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the cipher algorithm used to encrypt this <see cref="PdfDocument"/>.
		/// </summary>
		/// <value>The cipher algorithm.</value>
		public CipherType Cipher
		{
			get { return _cipher; }
			set { _cipher = value; }
		}

		/// <summary>
		/// Gets or sets the display mode of this <see cref="PdfDocument"/>.
		/// </summary>
		/// <value>The display mode.</value>
		public DisplayMode DisplayMode
		{
			get { return _displayMode; }
			set { _displayMode = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="FileBuffer"/> used by this document instance.
		/// </summary>
		/// <value>The file buffer.</value>
		public FileBuffer FileBuffer
		{
			get { return _fb; }
			set { _fb = value; }
		}

		/// <summary>
		/// Gets the information regarding this document.
		/// </summary>
		/// <value>The <see cref="IPdfInfo"/> used to store document information.</value>
		public IPdfInfo Info
		{
			get { return _info; }
		}
    
		/// <summary>
		/// Gets or sets the password granting owner rights to the document.
		/// </summary>
		/// <value>The owner password.</value>
		public string Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}
    
		/// <summary>
		/// Gets the <see cref="IPermissions"/> associated with this document.
		/// </summary>
		/// <value>The permissions object.</value>
		public IPermissions Permissions
		{
			get { return _permissions; }
		}

		/// <summary>
		/// Gets or sets the password required to view the document in restricted mode.
		/// </summary>
		/// <value>The user password.</value>
		public string User
		{
			get { return _user; }
			set { _user = value; }
		}

		/// <summary>
		/// Gets the viewer preferences for this document.
		/// </summary>
		/// <value>The <see cref="IViewerPreferences"/> definition.</value>
		public IViewerPreferences ViewerPreferences
		{
			get { return _vp; }
		}
		/// <summary>
		/// Gets the <see cref="FlateCompressor"/> instance used to compress content of this <see cref="PdfDocument"/>.
		/// </summary>
		/// <value>The compressor.</value>
		internal FlateCompressor Compressor
		{
			get
			{
				// The compressor is created on first use and dropped after Generate.
				if(_compressor == null)
				{
					_compressor = new FlateCompressor();
				}
				return _compressor;
			}
		}

		/// <summary>
		/// Gets the <see cref="PdfPageCollection"/> defined in this <see cref="PdfDocument"/>.
		/// </summary>
		/// <value>The collection of pages.</value>
		internal PdfPageCollection Pages
		{
			get { return _pages; }
		}
		#endregion
		#region IPdfPageCollection
		int IPdfPageCollection.Count
		{
			get { return _pages.Count; }
		}
		IPdfPage IPdfPageCollection.this[int index]
		{
			get { return _pages[index]; }
		}  

		IEnumerator<IPdfPage> IEnumerable<IPdfPage>.GetEnumerator()
		{
			return new PageEnumerator(_pages);
		}
    
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new PageEnumerator(_pages);
		}

		private class PageEnumerator : IEnumerator<IPdfPage>
		{
			private PdfPageCollection _pages;
			private int _index;
      
			public PageEnumerator(PdfPageCollection pages)
			{
				_pages = pages;
				// The index starts before the first page, so MoveNext must be called before
				// Current.
				_index = -1;
      }

			IPdfPage IEnumerator<IPdfPage>.Current
			{
				get { return _pages[_index]; }
			}
      
			object System.Collections.IEnumerator.Current
			{
				get { return _pages[_index]; }
			}

			public void Dispose()
			{
				_pages = null;
			}
      
			public void Reset()
			{
				_index = -1;
			}
      
			public bool MoveNext()
			{
				_index++;
				// MoveNext keeps incrementing past the end, and Reset returns the index to -1.
				if (_index < _pages.Count)
				{
					return true;
				}
				return false;
			}
		}
		#endregion
		#region Protected methods
		/// <summary>
		/// Verifies the encryption rights for all cryptographic requests.
		/// </summary>
		[SecuritySafeCritical]
		private void VerifyEncryptionRights()
		{
      if (_permissions.IsRestricted)
      {
      }
		}
		#endregion
		#region Public methods
		/// <summary>
		/// Adds the bookmark to the specified page index at given coordinates.
		/// </summary>
		/// <param name="pageIndex">Index of the page.</param>
		/// <param name="x">X coordinate (measured from left).</param>
		/// <param name="y">Y coordinate (measured from top).</param>
		/// <param name="title">The bookmark name.</param>
		/// <param name="opened">if set to <c>true</c> bookmark will be expanded in viewer.</param>
		/// <returns>The <see cref="IBookmark"/> object.</returns>
		public IBookmark AddBookmark(int pageIndex, float x, float y, string title, bool opened)
		{
      if (title == null)
      {
        throw new ArgumentNullException("title");
      }
			return _bookmarks.AddBookmark(pageIndex, x, y, title, opened); 
		}

		/// <summary>
		/// Adds a new page of Letter size.
		/// </summary>
		/// <returns>The newly added <see cref="IPdfPage"/>.</returns>
		public IPdfPage AddPage()
		{
			// 612 x 792 points is 8.5 x 11 inches at 72 points per inch.
			return this.AddPage(612f, 792f);
		}

		/// <summary>
		/// Adds new page of given size to the document.
		/// </summary>
		/// <param name="width">Width of the <see cref="IPdfPage"/>.</param>
		/// <param name="height">Height of the <see cref="IPdfPage"/>.</param>
		/// <returns>The new page.</returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="width"/> and <paramref name="height"/> must be greater then zero.
		/// </exception>
		public IPdfPage AddPage(float width, float height)
		{
			if (width <= 0)
			{
        throw new ArgumentOutOfRangeException("width", "(0.0, ...]");
			}
			if (height <= 0)
			{
        throw new ArgumentOutOfRangeException("height", "(0.0, ...]");
      }
			PdfPage page = new PdfPage(_pages, width, height);
			// The page goes both into the page tree and into the object list. The object list
			// assigns its number.
			this._pages.Add(page);
			this.Add(page);
			return page;
		}

		/// <summary>
		/// Attaches the specified file to this <see cref="PdfDocument"/>.
		/// </summary>
		/// <param name="fileName">Name and path of the file to be attached.</param>
		/// <param name="name">Title of the attachment.</param>
		/// <param name="mimeType">Type of the attachment without any wildcard or encoding, e.g: "image/png".</param>
		/// <param name="description">Description of the attachment.</param>
		public void AttachFile(string fileName, string name, string mimeType, string description)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			System.IO.FileStream fs = new System.IO.FileStream( fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read );
			int size = (int)fs.Length;
			byte[] bytes = new byte[ size ];
			// The file is read fully into memory, so the attachment does not depend on the file
			// after this call.
			fs.Read( bytes, 0, size );
			fs.Close();

			// Attachment numbering starts at 1. Attachments are written only at Generate time, as
			// one embedded-files object.
			this._attachments.Add( new Attachment( ++this._indexes[4], name, mimeType, description, new System.IO.MemoryStream( bytes ) ) );
		}

		/// <summary>
		/// Attaches the specified stream to this <see cref="PdfDocument"/>.
		/// </summary>
		/// <param name="stream">Stream to be attached.</param>
		/// <param name="name">Title of the attachment.</param>
		/// <param name="mimeType">Type of the attachment without any wildcard or encoding, e.g: "image/png".</param>
		/// <param name="description">Description of the attachment.</param>
		public void AttachFile(System.IO.Stream stream, string name, string mimeType, string description)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			this._attachments.Add( new Attachment( ++this._indexes[4], name, mimeType, description, stream ) );
		}

		/// <summary>
		/// Generates the PDF document in memory stream.
		/// </summary>
		/// <returns>
		/// A <see cref="System.IO.MemoryStream"/> with generated PDF data.
		/// </returns>
		/// <exception cref="SecurityException">
		/// The user does not have permission to encrypt this document. <see cref="IPermissions.AllowExtraction"/>
		/// </exception>
		public System.IO.MemoryStream Generate()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			Generate(ms);
			return ms;
		}

		/// <summary>
		/// Generates the PDF document to a specified file.
		/// </summary>
		/// <param name="fileName">File to be generated.</param>
		/// <exception cref="SecurityException">
		/// The user does not have permission to encrypt this document. <see cref="IPermissions.AllowExtraction"/>
		/// </exception>
		public void Generate(string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}
			VerifyEncryptionRights();
			System.IO.FileStream fsOut = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
			Generate(fsOut);
			fsOut.Close();
		}

		/// <summary>
		/// Generates the PDF document to a specified stream.
		/// </summary>
		/// <param name="stream">Stream to be populated with PDF data.</param>
		[SecuritySafeCritical]
		public void Generate(System.IO.Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			VerifyEncryptionRights();

			Writer writer;
			string pdfVersion = "1.4";
			Encrypt encrypt;
			Encryptor encryptor;
			List<XRef> xrefs;
      
      // Font data is embedded before any object is written. Fonts added in earlier steps already
      // have ids, so the embedded data can still be written along with them.
      foreach (Font font in _fonts)
      {
        if (font.Embed)
        {
          font.EmbedData();
        }
      }
			if (_attachments.Count > 0)
			{
				//Write embedded files
				EmbeddedFiles names = new EmbeddedFiles(_attachments);
				// Objects added here, and the Encrypt object below, get ids after every page and
				// resource. The xref size grows to match.
				this.Add(names);
				_catalog.EmbeddedFiles = names;
				pdfVersion = "1.6";
			}

			if (_signature != null)
			{
				AcroForm form = new AcroForm(_signature);
				this.Add(form);
				_catalog.AcroForm = form;

        // A signed document is buffered in memory so that _signature.Apply can work on the
        // finished bytes. Only after that is the result copied to the caller's stream.
        writer = new Writer(new System.IO.MemoryStream());
				pdfVersion = "1.6";
      }
      else
      {
        writer = new Writer(stream);
      }

			encrypt   = null;
			encryptor = null;
			// Encryption applies when either password is set or permissions are restricted. A null
			// password together with default permissions produces an unencrypted file.
			if (_owner != null || _user != null || _permissions.IsRestricted)
			{
				encrypt = new Encrypt(_owner, _user);
				encryptor = new Encryptor(this);
				this.Add(encrypt);
				encrypt.CreateKeys(encryptor);
				writer.Encryptor = encryptor;

				//if encryption is enabled by AES then version must be > 1.6
				if (_cipher == CipherType.AES)
				{
					pdfVersion = "1.6";
				}
			}

			xrefs = new List<XRef>();
			//Write header
			writer.Write("%PDF-" + pdfVersion);
			// PDF header lines end with a single line feed, byte 10.
			writer.Write((byte)10);
			//Write binary comment (to ensure binary file)
			writer.Write("%");
			writer.Write((byte)226);
			writer.Write((byte)227);
			writer.Write((byte)207);
			writer.Write((byte)211);
			writer.Write((byte)10);

      //Write version identifier
      System.Version printerVersion = null;
      try
      {
        AssemblyName assemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);        
        printerVersion = assemblyName.Version;
      }
      catch
      {
      }

      writer.Write("%--------------------------------------------");
      writer.Write((byte)10);
      writer.Write("%");
      writer.Write(" Created with Infragistics Report Writer ");
      if (printerVersion != null)
      {
        // The version line is written only if the assembly version could be read; otherwise the
        // text ends after the product name.
        writer.Write(printerVersion.Major);
        writer.Write(".");
        writer.Write(printerVersion.Minor);
        writer.Write(".");
        writer.Write(printerVersion.Build);
      }
      writer.Write((byte)10);
      writer.Write("%--------------------------------------------");
      writer.Write((byte)10);

			int resource;
			int percent = 0;

			resource = writer.Counter;
			// Generation 65535 marks entry 0 as the head of the free list.
			xrefs.Add(new XRef(0, 65535));
			//Write PDF objects
			foreach (IObject obj in _content)
			{
				if (encryptor != null)
				{
					//Update the encryption key
					encryptor.UpdateKey(obj.Id);
				}

				// The offset is taken before the object is written, so entry i holds the byte
				// position where object i begins. This lines up with Id = index + 1, since entry 0
				// is the free head added above.
				xrefs.Add(new XRef(resource, 0));
				obj.Write(writer);
				resource = writer.Counter;
				percent++;

				if(this.ReportPublishing != null)
				{
					// The first argument is the count of objects written so far, not a percentage.
					// With 40 objects, the events report 1/40 through 40/40.
					this.ReportPublishing(this, new Report.PublishProgressEventArgs(percent, _content.Count));
				}
			}
			
			//Write xref section
			writer.Write("xref");
			writer.Write((byte)10);
			writer.Write("0 ");
			writer.Write(xrefs.Count);
			writer.Write((byte)10);
			foreach (XRef xref in xrefs)
			{
				writer.Write(xref.ResourceName());
				writer.Write((byte)10);
			}
			//Write trailer section
			writer.Write("trailer");
			writer.Write((byte)10);
			writer.Write("<<");
			writer.Write((byte)10);
			writer.Write("/Size ");
			writer.Write(xrefs.Count);
			writer.Write((byte)10);
			writer.Write("/Root ");
			Reference reference = new Reference(_catalog);
			reference.Write(writer);
			writer.Write((byte)10);
			writer.Write("/Info ");
			reference = new Reference(_info);
			reference.Write(writer);
			writer.Write((byte)10);
			
			if (encrypt != null)
			{
				writer.Write("/Encrypt ");
				reference = new Reference(encrypt);
				reference.Write(writer);
				writer.Write((byte)10);
			}
			writer.Write(">>");
			writer.Write((byte)10);
      
			//Write eof section
			writer.Write("startxref");
			writer.Write((byte)10);			
			// After the loop, resource holds the offset just past the last object, which is where
			// the "xref" keyword starts, so it is the correct startxref value.
			writer.Write(resource);
			writer.Write((byte)10);
			writer.Write("%%EOF");
      
			//Signature serialization
			if (_signature != null)
			{
				// Apply runs only after %%EOF, when every byte of the document is present.
				_signature.Apply(writer);

				//All has been written to memory, flush to the user provided stream
        byte[] buf = ((System.IO.MemoryStream)writer.Stream).ToArray();
        stream.Write(buf, 0, buf.Length);
			}

      //Release all resources
      _content      = null;
      _fonts        = null;
      _fontHash     = null;
      _imageHash    = null;
      _egStateHash  = null;
      _patternHash  = null;
      _uriHash      = null;

      _catalog      = null;
			_info         = null;
      _pages        = null;
      _bookmarks    = null;
      _attachments  = null;
			_vp           = null;
      
			_compressor   = null;
			_signature    = null;
		}

		/// <summary>
		/// Signs the finalized PDF document with the specified certificate.
		/// </summary>
		/// <param name="certificate">The <see cref="System.Security.Cryptography.X509Certificates.X509Certificate2"/> used to sign this document.</param>
		public void Sign(X509Certificate2 certificate, string reason, string location, string contactInfo)
		{
			if (certificate == null)
			{
				throw new ArgumentNullException("certificate");
			}
			// Only the first certificate is kept. Later calls to Sign are ignored.
			if (_signature == null)
			{
				_signature = new Signature(certificate, reason, location, contactInfo);
			}
		}
		#endregion
		#region Internal methods
		internal void Add(IObject obj)
		{
			// Object numbers start at 1 because entry 0 of the cross-reference table is the
			// free-list head. Ids follow insertion order in _content, and the xref loop in
			// Generate relies on that, so objects must never be reordered or removed.
			obj.Id = _content.Count + 1;
			obj.Document = this;
			_content.Add(obj);
			obj.AddNotify();
		}

		internal ExtGState GetExtGState(float strokeOpacity, float fillOpacity)
		{
			ExtGState.HashKey key = new ExtGState.HashKey(strokeOpacity, fillOpacity);
			// One graphics state object exists per stroke and fill opacity pair.
			if (_egStateHash.ContainsKey(key))
			{
				return _egStateHash[key];
			}
      
			ExtGState egs = new ExtGState(++_indexes[2], strokeOpacity, fillOpacity);
			_egStateHash.Add(key, egs);
			this.Add(egs);
			return egs;
		}

    internal Font GetFont(Graphics.Font font, bool embed, bool subset, bool enableCIDFontRendering)
    {
      Graphics.ShortFontHashKey key = font.GetShortHashKey();

      if (_fontHash.ContainsKey(key))
      {
        Font fnt = _fontHash[key];
        // For a cached font, a later request can switch embedding or subsetting on but never off.
        // The CID rendering flag is overwritten by every call, so the last caller wins.
        InitializeFont(fnt, embed, subset, enableCIDFontRendering);
        return fnt;
      }

      // The counter is consumed even when the new font is discarded as a duplicate below, so font
      // indexes can have gaps.
      Font tmp  = FontFactory.CreateFont(++_indexes[0], font);      
			tmp.Document = this;
      string internalName = tmp.InternalName;

      // Check if we already have a font with the same infernal name (e.g, True Type Collection items)
      Font newFont = tmp;
      // Different Graphics.Font keys that resolve to the same internal name, such as collection
      // members, share one Font object. Only the first one is stored in _fonts.
      foreach (Font item in _fonts)
      {
        if (internalName == item.InternalName)
        {
          newFont = null;
          tmp = item;
          break;
        }
      }

      if(newFont != null)
        this._fonts.Add(newFont);

			InitializeFont(newFont, embed, subset, enableCIDFontRendering);

			// Every key is cached, including duplicates, so later lookups skip the internal-name
			// scan.
			_fontHash.Add(key, tmp);
			return tmp;
    }

		private static void InitializeFont(Font font, bool embed, bool subset, bool enableCID)
		{
			if (font != null)
			{
				if (embed)
				{
					font.Embed = true;
				}
				if (subset)
				{
					font.Subset = true;
				}

				font.EnableCIDFontRendering = enableCID;
			}      
		}

		internal Image GetImage(Graphics.Image image)
		{
			// Images are cached by the Graphics.Image instance key, so drawing the same image
			// again reuses one object.
			if (_imageHash.ContainsKey(image))
			{
				return _imageHash[image];
			}
			Image img = new Image(++_indexes[1], image);
			_imageHash.Add(image, img);
			this.Add(img);

			// The soft mask becomes its own image object with its own index. It is cached under
			// the generated mask image, and the main image refers to it.
			if (image.AlphaChannel != null)
			{
				//Create soft mask
				Graphics.Image softMask = image.GetSoftMask();
				Image mask = new Image( ++_indexes[1], softMask );
				mask.IsSoftMask = true;
				_imageHash.Add(softMask, mask);
				this.Add(mask);
				img.SoftMaskReference = mask;
			}

			return img;
		}

		internal Pattern GetPattern(Graphics.Brush brush, PdfPage page)
		{
      if (_patternHash.ContainsKey(brush))
      {
        return _patternHash[brush];
      }

			Pattern pattern = null;

			switch (brush.Type)
			{
				case Graphics.BrushType.LinearGradientDirect:
					{
						Graphics.LinearGradientDirectBrush brs = (Graphics.LinearGradientDirectBrush)brush;
						// The axial shading runs along the X extent of the brush rectangle, with y
						// 0. Any rotation or skew comes from the matrix built below.
						Graphics.Rectangle r = new Graphics.Rectangle(brs.Rectangle.X, 0, brs.Rectangle.Width, 0);
						AxialShading shading = new AxialShading(r, brs.Blend.Complete());

						Graphics.Matrix m = new Graphics.Matrix();
						m.Multiply(brs.Transform, Graphics.MatrixOrder.Prepend);
						// The page's current transformation is folded into the pattern matrix, so
						// the pattern lines up with the page's drawing coordinates.
						m.Multiply(page.Graphics.Transformation, Graphics.MatrixOrder.Prepend);
						pattern = new ShadingPattern(++_indexes[3], shading);
						pattern.Matrix = m;
						break;
					}
				case Graphics.BrushType.RadialGradientDirect:
					{
						Graphics.RadialGradientDirectBrush brs = (Graphics.RadialGradientDirectBrush)brush;

            // An elliptical gradient is drawn as a circle of the larger radius and then squashed.
            // For example, RadiusX 100 and RadiusY 50 give maxRadius 100, scaleX 1 and scaleY 0.5.
            float maxRadius = System.Math.Max(brs.RadiusX, brs.RadiusY);
            float scaleX = brs.RadiusX / maxRadius;
            float scaleY = brs.RadiusY / maxRadius;
            Graphics.Point focus = brs.Focus.Clone();
            // The focus offset is divided by the scale so that it lands back in place after
            // squashing. With scaleY 0.5, a focus 10 above the center is placed 20 above it here.
            focus.X = brs.Center.X + (focus.X - brs.Center.X) / scaleX;
            focus.Y = brs.Center.Y + (focus.Y - brs.Center.Y) / scaleY;
            RadialShading shading = new RadialShading(brs.Center, maxRadius, focus, brs.Blend.Complete());
						
						Graphics.Matrix m = new Graphics.Matrix();
						// This applies the scaling about the brush center: move the center to the
						// origin, scale, then move it back. The brush transform and the page
						// transform are applied after that.
						m.Multiply(new Graphics.Matrix(1, 0, 0, 1, -brs.Center.X, -brs.Center.Y), Graphics.MatrixOrder.Prepend);
            m.Multiply(new Graphics.Matrix(scaleX, 0, 0, scaleY, 0, 0), Graphics.MatrixOrder.Prepend);
						m.Multiply(new Graphics.Matrix(1, 0, 0, 1, brs.Center.X, brs.Center.Y), Graphics.MatrixOrder.Prepend);
						m.Multiply(brs.Transform, Graphics.MatrixOrder.Prepend);
						m.Multiply(page.Graphics.Transformation, Graphics.MatrixOrder.Prepend);
						pattern = new ShadingPattern(++_indexes[3], shading);
						pattern.Matrix = m;
						break;
					}
				case Graphics.BrushType.TextureDirect:
					{
						Graphics.TextureDirectBrush brs = (Graphics.TextureDirectBrush)brush;
						Graphics.Matrix m = new Graphics.Matrix();
						m.Multiply(brs.Transform, Graphics.MatrixOrder.Prepend);
						m.Multiply(page.Graphics.Transformation, Graphics.MatrixOrder.Prepend);
						pattern = new TilingPattern(++_indexes[3], brs.Image);
						pattern.Matrix = m;
						break;
					}
				case Graphics.BrushType.Hatch:
					{
						Graphics.HatchBrush brs = (Graphics.HatchBrush)brush;

						Infragistics.Documents.Reports.Graphics.Color backColor = brs.BackColor;
            Infragistics.Documents.Reports.Graphics.Color foreColor = brs.ForeColor;

            byte[] pattern2 = brs.GetStylePattern();
            int patternLength = pattern2.Length;

            // The image is 8 pixels wide and has one row per pattern byte.
            Graphics.Image image = new Graphics.Image( 8, patternLength );
            image.Preferences.Compressor = Graphics.ImageCompressors.Flate;
						
            for (int patternIndex = 0; patternIndex < patternLength; patternIndex++)
            {
              byte patternLine = pattern2[patternIndex];
              
              for (int bitIndex = 0; bitIndex < 8; bitIndex++)
              {
                // Bits are read from most significant to least significant, so bit 7 is the
                // leftmost pixel. For example, 0x81 paints columns 0 and 7 in the fore color and
                // the rest in the back color.
                if ((patternLine & 0x80) == 0)
                {
                  image.SetPixel(bitIndex, patternIndex, backColor);                  
                }
                else
                {
                  image.SetPixel(bitIndex, patternIndex, foreColor);
                }

                // Shifting left brings the next bit into the 0x80 position.
                patternLine <<= 1;
              }              
            }

            pattern = new TilingPattern(++_indexes[3], image);
						break;
					}
			}
			_patternHash.Add(brush, pattern);
			this.Add(pattern);
			return pattern;
		}

		internal URIAction GetURI(string reference)
		{
			// Identical URI strings share one action object. The comparison is ordinal and
			// case-sensitive.
			if (_uriHash.ContainsKey(reference))
			{
				return _uriHash[reference];
			}
			URIAction action = new URIAction(reference);
			_uriHash.Add(reference, action);
			this.Add(action);
			return action;
		}
#endregion
  }
}
