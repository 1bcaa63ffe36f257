/*
 * Builds an XPS package: pages, fonts, images, link targets, bookmarks, attachments and metadata
 * are collected in memory, then Generate writes each part through Packager into a ZIP stream.
 * Pages obtain shared resources through GetFont, GetImage and GetTarget, which cache by key so
 * each resource is stored once and numbered from the shared _indexes counters. Generate writes the
 * parts in a fixed order, builds the XML parts on the fly, seals the ZIP directory and then nulls
 * the collections. An XpsDocument can therefore be generated only once, and page or resource calls
 * made after Generate will fail.
 */
using System.IO;
using System.Linq;
using Infragistics.Documents.Reports.Report;
using System.Reflection;
using Infragistics.Documents.Reports.Utils;


namespace Infragistics.Documents.Reports.XPS
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Security;
	using System.Collections;
	using Infragistics.Documents.Reports.Graphics;

	#endregion

	public class XpsDocument : IXpsPageCollection
	{
		#region Fields

		/// <summary>
		/// Running counters: [0] counts fonts, [1] counts images and [2] counts link targets. Sums
		/// of [0] and [1] also build the relationship numbers handed to fonts and images.
		/// </summary>
		int[]										_indexes;
		/// <summary>
		/// Distinct fonts, each written once as a package part. Several short hash keys may map to
		/// one entry here.
		/// </summary>
		List<Font>									_fonts;
		List<Image>									_images;
		/// <summary>
		/// Caches font lookups by short key, so a font already resolved skips FontFactory entirely.
		/// </summary>
		Dictionary<ShortFontHashKey, Font>			_fontHash;
		/// <summary>
		/// Keyed by both the image and its transparent colour, so one picture used with two
		/// transparent colours becomes two image parts.
		/// </summary>
		Dictionary<Image.HashKey, Image>			_imageHash;
		/// <summary>
		/// Keyed by page and position, so repeated requests for the same spot share a single
		/// LinkTarget name.
		/// </summary>
		Dictionary<Target.HashKey, Target>			_targetHash;

		XpsInfo										_info;
		XpsPageCollection							_pages;
		Bookmark									_bookmarks;
		AttachmentCollection						_attachments;
		/// <summary>
		/// Package-level thumbnail. It is converted only at Generate time, and the conversion is
		/// repeated in GetPackageRelations to learn its extension.
		/// </summary>
		Infragistics.Documents.Reports.Graphics.Image								_thumbnail;
		private FileBuffer							_fb;

		#endregion

		#region Construction

		public XpsDocument()
		{
			_indexes			= new int[ 3 ];
			_fonts				= new List<Font>( 25 );
			_images				= new List<Image>( 25 );
			_fontHash			= new Dictionary<ShortFontHashKey, Font>( 100 );
			_imageHash			= new Dictionary<Image.HashKey, Image>( 100 );
			_targetHash			= new Dictionary<Target.HashKey, Target>( 100 );

			_info				= new XpsInfo();
			_pages				= new XpsPageCollection();
			_bookmarks			= new Bookmark( this );
			_attachments		= new AttachmentCollection();
		}

		#endregion

		int IXpsPageCollection.Count
		{
			get { return _pages.Count; }
		}
		
		public FileBuffer FileBuffer
		{
			get { return _fb; }
			set { _fb = value; }
		}

		#region IXpsDocument Members

		public IXpsInfo Info
		{
			get { return _info; }
		}

		internal XpsPageCollection Pages
		{
			get { return _pages; }
		}
	

		/// <summary>
		/// Gets the xps page in the collection of pages of the document at the specified location.
		/// </summary>
		/// <param name="index">The Index of the page to get.</param>
		/// <returns>The page at the specified index</returns>
		IXpsPage IXpsPageCollection.this[ int index ]
		{
			get { return _pages[ index ]; }
		}


		/// <summary>
		/// Bookmarks added here become the document outline. The structure part and its
		/// relationship are emitted only when at least one exists.
		/// </summary>
		public IBookmark AddBookmark( int pageIndex, float x, float y, string title )
		{
			if ( title == null )
				throw new ArgumentNullException( "title" );

			return _bookmarks.AddBookmark( pageIndex, x, y, title );
		}

		public IXpsPage AddPage()
		{
			return AddPage( 612, 792 );
		}

		/// <summary>
		/// Zero or negative sizes are rejected before the page is created and appended. Page order
		/// in _pages becomes the 1-based part numbering used by Generate and GetFixedDocument.
		/// </summary>
		public IXpsPage AddPage( float width, float height )
		{
			if ( width <= 0 )
				throw new ArgumentOutOfRangeException( "width", "(0.0, ...]" );
			if ( height <= 0 )
				throw new ArgumentOutOfRangeException( "height", "(0.0, ...]" );

			XpsPage	page	= new XpsPage( this, width, height );

			_pages.Add( page );

			return page;
		}

		public void AttachFile( string fileName, string name, string mimeType )
		{
			if ( fileName == null )
				throw new ArgumentNullException( "fileName" );
			if ( name == null )
				throw new ArgumentNullException( "name" );

			// The whole file is copied into memory and closed at once, so the file need not exist
			// when Generate runs.
			FileStream	fs		= new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read );
			int			size	= (int)fs.Length;
			byte[]		data	= new byte[ size ];
			fs.Read( data, 0, size );
			fs.Close();

			_attachments.Add( new Attachment( name, mimeType, new MemoryStream( data ) ) );
		}

		public void AttachFile( Stream stream, string name, string mimeType )
		{
			if ( stream == null )
				throw new ArgumentNullException( "stream" );
			if ( name == null )
				throw new ArgumentNullException( "name" );

			// The stream itself is kept, not copied. Packager.AddItem rewinds it and reads it to
			// the end during Generate, so it must stay open and seekable until then.
			_attachments.Add( new Attachment( name, mimeType, stream ) );
		}

		public void AttachThumbnail( Infragistics.Documents.Reports.Graphics.Image image )
		{
			_thumbnail = image;
		}

		/// <summary>
		/// Writes into a new MemoryStream, which is returned positioned at its end, not rewound.
		/// </summary>
		public MemoryStream Generate()
		{
			MemoryStream	stream	= new MemoryStream();
			Generate( stream );
			return stream;
		}

		public void Generate( string fileName )
		{
			if ( fileName == null )
				throw new ArgumentNullException( "fileName" );

			FileStream	stream	= new FileStream( fileName, FileMode.Create );
			Generate( stream );
			stream.Close();
		}

		public event EventHandler<Report.PublishProgressEventArgs> ReportPublishing;

		/// <summary>
		/// Part order is: root relationships and properties, thumbnail, fonts, images, attachments,
		/// fixed-document parts, then each page's thumbnail, relationships and content. The central
		/// directory is written last by Seal.
		/// </summary>
		public void Generate( Stream stream )
		{
			if ( stream == null )
				throw new ArgumentNullException( "stream" );

			Packager		pkg;
			MemoryStream	msDest	= null;
			try
			{
				// Packager reads Position after every part to record local header offsets. A
				// stream whose Position getter throws is therefore swapped for a MemoryStream that
				// is copied out at the end.
				long l = stream.Position;
				// check if stream supports seeking
				pkg				= new Packager( stream );
			}
			catch
			{
				msDest			= new MemoryStream();
				pkg				= new Packager( msDest );
			}

			// Only fonts, images, attachments and pages count toward progress. Fixed parts and
			// thumbnails are written without reports.
			int itemsToSave = this._fonts.Count + this._images.Count + this._attachments.Count + this._pages.Count;
			int currentItemToSave = 0;
			var saveTracker = new XpsSavingProgressReporter(msDest != null, itemsToSave);

			// Every XML builder returns its stream positioned after the content. This is fine
			// because Packager.AddItem resets Position to 0 itself.
			pkg.AddItem("_rels/.rels", GetPackageRelations());
			pkg.AddItem("docProps/core.xml", GetCoreProperties());
			pkg.AddItem("docProps/CustomProperties.xml", GetCustomProperties());

			if ( _thumbnail != null )
			{
				Image	img	= ImageFactory.Create( 0, 0, _thumbnail, null );
				// The same conversion in GetPackageRelations must give the same extension, or the
				// rId3 relationship would point at a missing part.
				pkg.AddItem( "docProps/thumbnail" + img.GetExtension(), img.GetData() );
			}

			foreach ( Font font in _fonts )
			{
				pkg.AddItem( font.ResourceName( false ), font.GetData() );
				this.ReportProgress(saveTracker.GetPublishProgressEventArgs(false, currentItemToSave++));
			}

			foreach ( Image img in _images )
			{
				pkg.AddItem( img.ResourceName( false ), img.GetData() );
				this.ReportProgress(saveTracker.GetPublishProgressEventArgs(false, currentItemToSave++));
			}

			foreach ( Attachment att in _attachments )
			{
				pkg.AddItem( "Documents/1/Attachments/" + att.Name, att.Content );
				this.ReportProgress(saveTracker.GetPublishProgressEventArgs(false, currentItemToSave++));
			}

			pkg.AddItem( "[Content_Types].xml", GetContentTypes() );
			pkg.AddItem( "FixedDocumentSequence.fdseq", GetFixedDocumentSequence() );
			pkg.AddItem( "Documents/1/_rels/FixedDocument.fdoc.rels", GetDocumentRelations() );
			pkg.AddItem( "Documents/1/FixedDocument.fdoc", GetFixedDocument() );
			// Must stay in step with the same check in GetDocumentRelations, which adds the
			// relationship to this part.
			if ( _bookmarks.Content.Count > 0 )
				pkg.AddItem( "Documents/1/Structure/DocumentStructure.struct", GetDocumentStructure() );

			int	number	= 1;
			foreach ( XpsPage page in _pages )
			{
				if ( page.Thumbnail != null )
				{
					Image	img	= ImageFactory.Create( 0, 0, page.Thumbnail, null );
					pkg.AddItem( "Documents/1/Resources/Thumbnails/thumbnail" + number.ToString() + img.GetExtension(), img.GetData() );
				}

				// Relationships are built before Detach and Cleanup, while page.Fonts, page.Images
				// and page.Thumbnail are still readable.
				pkg.AddItem( "Documents/1/Pages/_rels/" + number.ToString() + ".fpage.rels", GetPageRelations( page, number ) );

				// The page stream is finished with Detach and FixContent before packaging. Cleanup
				// follows only after Packager has read the stream.
				page.Detach();
				page.FixContent();
				// The number here must match the "Pages/N.fpage" Source written by
				// GetFixedDocument and the thumbnail name in GetPageRelations.
				pkg.AddItem( "Documents/1/Pages/" + number.ToString() + ".fpage", page.Stream );
				page.Cleanup();

				number++;

				this.ReportProgress(saveTracker.GetPublishProgressEventArgs(false, currentItemToSave++));
			}

			// Seal appends the central directory after every part, so no AddItem may follow it.
			pkg.Seal();

			if ( msDest != null )
			{
				try
				{
					// Without a progress handler the buffer goes out in one write. Otherwise it is
					// written in eighths so each chunk can report progress.
					byte[]	bytes	= msDest.ToArray();
					if (this.ReportPublishing == null)
					{
						stream.Write(bytes, 0, (int) msDest.Length);
					}
					else
					{
						// Example: an 81-byte buffer gives partSize 10 and nine writes, the last
						// of 1 byte. Logical indexes run 0 to 8, with 8 as the cap, so the
						// reported value ends at 2 + 8 = 10 of 10.
						int partSize = (int)msDest.Length / 8;
						int currentPartIndex = 0;
						int logicalCurrentPartIndex = 0;
						while (currentPartIndex < msDest.Length)
						{
							stream.Write(bytes, currentPartIndex, (int) System.Math.Min(partSize, msDest.Length - currentPartIndex));
							currentPartIndex += partSize;
							this.ReportProgress(saveTracker.GetPublishProgressEventArgs(true, System.Math.Min(logicalCurrentPartIndex++, 8)));
						}
					}
				}
				finally
				{
					msDest.Dispose();
				}
			}

			// The document is single-use from here. Pages, caches and metadata are released, while
			// _indexes and FileBuffer are left as they are.
			_fonts = null;
			_images = null;
			_fontHash = null;
			_imageHash = null;
			_targetHash	= null;
			_info		= null;
			_thumbnail	= null;
			_pages		= null;
			_bookmarks	= null;
			_attachments= null;
		}

		IEnumerator<IXpsPage> IEnumerable<IXpsPage>.GetEnumerator()
		{
			return new PageEnumerator( _pages );
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new PageEnumerator( _pages );
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Defaults map each extension the package uses to a content type. core.xml needs an
		/// Override because the .xml default would otherwise label it application/xml.
		/// </summary>
		private MemoryStream GetContentTypes()
		{
			Writer writer	= WriterFactory.CreateWriter( new MemoryStream() );
			writer.StartDocument();
			writer.StartElementWithNamespace( "Types", "http://schemas.openxmlformats.org/package/2006/content-types" );
				writer.StartElement( "Default" );
				writer.SetAttribute( "Extension", "xml" );
				writer.SetAttribute( "ContentType", "application/xml" );
				writer.EndElement();
				writer.StartElement( "Default" );
				writer.SetAttribute( "Extension", "rels" );
				writer.SetAttribute( "ContentType", "application/vnd.openxmlformats-package.relationships+xml" );
				writer.EndElement();
				writer.StartElement( "Default" );
				writer.SetAttribute( "Extension", "fdseq" );
				writer.SetAttribute( "ContentType", "application/vnd.ms-package.xps-fixeddocumentsequence+xml" );
				writer.EndElement();
				writer.StartElement( "Default" );
				writer.SetAttribute( "Extension", "fdoc" );
				writer.SetAttribute( "ContentType", "application/vnd.ms-package.xps-fixeddocument+xml" );
				writer.EndElement();
				writer.StartElement( "Default" );
				writer.SetAttribute( "Extension", "fpage" );
				writer.SetAttribute( "ContentType", "application/vnd.ms-package.xps-fixedpage+xml" );
				writer.EndElement();
				writer.StartElement( "Default" );
				writer.SetAttribute( "Extension", "png" );
				writer.SetAttribute( "ContentType", "image/png" );
				writer.EndElement();
				writer.StartElement( "Default" );
				writer.SetAttribute( "Extension", "jpg" );
				writer.SetAttribute( "ContentType", "image/jpeg" );
				writer.EndElement();
				writer.StartElement( "Default" );
				writer.SetAttribute( "Extension", "ttf" );
				writer.SetAttribute( "ContentType", "application/vnd.ms-opentype" );
				writer.EndElement();
				writer.StartElement( "Default" );
				writer.SetAttribute( "Extension", "odttf" );
				writer.SetAttribute( "ContentType", "application/vnd.ms-package.obfuscated-opentype" );
				writer.EndElement();
				writer.StartElement( "Default" );
				writer.SetAttribute( "Extension", "struct" );
				writer.SetAttribute( "ContentType", "application/vnd.ms-package.xps-documentstructure+xml" );
				writer.EndElement();

				writer.StartElement( "Override" );
				writer.SetAttribute( "PartName", "/docProps/core.xml" );
				writer.SetAttribute( "ContentType", "application/vnd.openxmlformats-package.core-properties+xml" );
				writer.EndElement();

				// Attachments can have any extension, so each gets its own Override. The PartName
				// must equal the name given to AddItem, with a leading slash.
				foreach ( Attachment att in _attachments )
				{
					writer.StartElement( "Override" );
					writer.SetAttribute( "PartName", "/Documents/1/Attachments/" + att.Name );
					writer.SetAttribute( "ContentType", att.MimeType );
					writer.EndElement();
				}
			writer.EndElement();
			writer.EndDocument();
			writer.Flush();

			return writer.Stream;
		}

		private MemoryStream GetCoreProperties()
		{
			Writer writer	= WriterFactory.CreateWriter( new MemoryStream() );

			writer.StartDocument();
				writer.StartElementWithNamespace( "cp:coreProperties", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties" );
				writer.SetAttribute("xmlns:cp", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
				writer.SetAttribute("xmlns:dc", "http://purl.org/dc/elements/1.1/");
				writer.SetAttribute("xmlns:dcterms", "http://purl.org/dc/terms/");
				writer.SetAttribute("xmlns:dcmitype", "http://purl.org/dc/dcmitype/");
				writer.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

				// Each optional Dublin Core element is written only for a non-empty value. Null
				// and empty are treated alike.
				if ( !string.IsNullOrEmpty( _info.Category ) )
				{
					writer.StartElement( "cp:category" );
					writer.WriteContent( _info.Category );
					writer.EndElement();
				}

				if ( !string.IsNullOrEmpty( _info.Creator ) )
				{
					writer.StartElement( "dc:creator" );
					writer.WriteContent( _info.Creator );
					writer.EndElement();
				}

				if ( !string.IsNullOrEmpty( _info.Title ) )
				{
					writer.StartElement( "dc:title" );
					writer.WriteContent( _info.Title );
					writer.EndElement();
				}

				if ( !string.IsNullOrEmpty( _info.Subject ) )
				{
					writer.StartElement( "dc:subject" );
					writer.WriteContent( _info.Subject );
					writer.EndElement();
				}

				if ( !string.IsNullOrEmpty( _info.Description ) )
				{
					writer.StartElement( "dc:description" );
					writer.WriteContent( _info.Description );
					writer.EndElement();
				}

				if ( !string.IsNullOrEmpty( _info.Keywords ) )
				{
					writer.StartElement( "cp:keywords" );
					writer.WriteContent( _info.Keywords );
					writer.EndElement();
				}

				if ( !string.IsNullOrEmpty( _info.Language ) )
				{
					writer.StartElement( "dc:language" );
					writer.WriteContent( _info.Language );
					writer.EndElement();
				}

				if ( !string.IsNullOrEmpty( _info.Status ) )
				{
					writer.StartElement( "cp:contentStatus" );
					writer.WriteContent( _info.Status );
					writer.EndElement();
				}

				if ( !string.IsNullOrEmpty( _info.Content ) )
				{
					writer.StartElement( "cp:contentType" );
					writer.WriteContent( _info.Content );
					writer.EndElement();
				}

				if ( !string.IsNullOrEmpty( _info.Version ) )
				{
					writer.StartElement( "cp:version" );
					writer.WriteContent( _info.Version );
					writer.EndElement();
				}

				if ( !string.IsNullOrEmpty( _info.Identifier ) )
				{
					writer.StartElement( "dc:identifier" );
					writer.WriteContent( _info.Identifier );
					writer.EndElement();
				}
				
				// Created is always written. Modified appears only when it is strictly later than
				// Created, so equal timestamps give a single date.
				writer.StartElement( "dcterms:created" );
				writer.SetAttribute( "xsi:type", "dcterms:W3CDTF" );
				writer.WriteContent( _info.Created );
				writer.EndElement();

				if ( _info.Modified.CompareTo( _info.Created ) > 0 )
				{
					writer.StartElement( "dcterms:modified" );
					writer.SetAttribute( "xsi:type", "dcterms:W3CDTF" );
					writer.WriteContent( _info.Modified );
					writer.EndElement();
				}
				writer.EndElement();
			writer.EndDocument();
			writer.Flush();

			return writer.Stream;
		}

		[SecuritySafeCritical]
		private MemoryStream GetCustomProperties()
		{
			Writer	writer	= WriterFactory.CreateWriter( new MemoryStream() );
			Version version = null;
			try
			{
				// Version lookup failures are swallowed, and the comment is then written without a
				// version number.
				AssemblyName assName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
				version = assName.Version;
			}
			catch
			{
			}
			if (version != null)
				writer.WriteComment( " Created with Infragistics Report Writer " + version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString() + " " );
			else
				writer.WriteComment( " Created with Infragistics Report Writer " );

			writer.StartElement( "CustomProperties" );
			// Each entry of Info.Properties becomes one Property element with Name and Value
			// attributes, in enumeration order.
			foreach ( KeyValuePair<string, string> kvp in _info.Properties )
			{
				writer.StartElement( "Property" );
				writer.SetAttribute( "Name", kvp.Key );
				writer.SetAttribute( "Value", kvp.Value );
				writer.EndElement();
			}
			writer.EndElement();
			writer.Flush();

			return writer.Stream;
		}

		private MemoryStream GetFixedDocument()
		{
			Writer	writer	= WriterFactory.CreateWriter( new MemoryStream() );

			writer.StartElementWithNamespace( "FixedDocument", "http://schemas.microsoft.com/xps/2005/06" );

			// Page numbers start at 1 and follow _pages order, matching the part names given to
			// each page in Generate.
			int	number	= 1;
			foreach ( XpsPage page in _pages )
			{
				writer.StartElement( "PageContent" );
				writer.SetAttribute( "Source", "Pages/" + number.ToString() + ".fpage" );

				if ( page.Targets.Count > 0 )
				{
					// Each target named here can be reached as FixedDocument.fdoc#name, which is
					// the form WriteBookmarks uses for OutlineTarget.
					writer.StartElement( "PageContent.LinkTargets" );
					foreach ( Target target in page.Targets )
					{
						writer.StartElement( "LinkTarget" );
						writer.SetAttribute( "Name", target.ResourceName() );
						writer.EndElement();
					}
					writer.EndElement();
				}

				writer.EndElement();
				number++;
			}

			writer.EndElement();
			writer.Flush();

			return writer.Stream;
		}

		static private MemoryStream GetFixedDocumentSequence()
		{
			Writer	writer	= WriterFactory.CreateWriter( new MemoryStream() );

			writer.StartElementWithNamespace( "FixedDocumentSequence", "http://schemas.microsoft.com/xps/2005/06" );

			writer.StartElement( "DocumentReference" );
			writer.SetAttribute( "Source", "/Documents/1/FixedDocument.fdoc" );
			writer.EndElement();

			writer.EndElement();
			writer.Flush();

			return writer.Stream;
		}

		private MemoryStream GetDocumentRelations()
		{
			Writer	writer	= WriterFactory.CreateWriter( new MemoryStream() );

			writer.StartDocument();
			writer.StartElementWithNamespace( "Relationships", "http://schemas.openxmlformats.org/package/2006/relationships" );

			// Without bookmarks the Relationships element is left empty, since no structure part
			// is written.
			if ( _bookmarks.Content.Count > 0 )
			{
				writer.StartElement( "Relationship" );
				writer.SetAttribute( "Id", "rId1" );
				writer.SetAttribute( "Type", "http://schemas.microsoft.com/xps/2005/06/documentstructure" );
				writer.SetAttribute( "Target", "Structure/DocumentStructure.struct" );
				writer.EndElement();
			}

			writer.EndElement();
			writer.EndDocument();
			writer.Flush();

			return writer.Stream;
		}

		private MemoryStream GetDocumentStructure()
		{
			Writer	writer	= WriterFactory.CreateWriter( new MemoryStream() );

			writer.StartDocument();
			writer.StartElementWithNamespace( "DocumentStructure", "http://schemas.microsoft.com/xps/2005/06/documentstructure" );

			writer.StartElement( "DocumentStructure.Outline" );
			writer.StartElement( "DocumentOutline" );
			writer.SetAttribute( "xml:lang", "en-US" );

			// Top-level bookmarks start at outline level 1.
			WriteBookmarks( writer, _bookmarks.Content, 1 );

			writer.EndElement();
			writer.EndElement();

			writer.EndElement();
			writer.EndDocument();
			writer.Flush();

			return writer.Stream;
		}

		private MemoryStream GetPackageRelations()
		{
			Writer	writer	= WriterFactory.CreateWriter( new MemoryStream() );

			writer.StartDocument();
			writer.StartElementWithNamespace( "Relationships", "http://schemas.openxmlformats.org/package/2006/relationships" );

			// The id rId1 points at the fixed document sequence, rId2 at core properties, and
			// rId3, present only when a thumbnail exists, at the thumbnail.
			writer.StartElement( "Relationship" );
			writer.SetAttribute( "Id", "rId1" );
			writer.SetAttribute( "Type", "http://schemas.microsoft.com/xps/2005/06/fixedrepresentation" );
			writer.SetAttribute( "Target", "FixedDocumentSequence.fdseq" );
			writer.EndElement();

			writer.StartElement( "Relationship" );
			writer.SetAttribute( "Id", "rId2" );
			writer.SetAttribute( "Type", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties" );
			writer.SetAttribute( "Target", "docProps/core.xml" );
			writer.EndElement();

			if ( _thumbnail != null )
			{
				writer.StartElement( "Relationship" );
				writer.SetAttribute( "Id", "rId3" );
				writer.SetAttribute( "Type", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/thumbnail" );
				writer.SetAttribute( "Target", "docProps/thumbnail" + ImageFactory.Create( 0, 0, _thumbnail, null ).GetExtension() );
				writer.EndElement();
			}

			writer.EndElement();
			writer.EndDocument();
			writer.Flush();

			return writer.Stream;
		}

		private MemoryStream GetPageRelations( XpsPage page, int pageNo )
		{
			Writer	writer	= WriterFactory.CreateWriter( new MemoryStream() );

			writer.StartDocument();
			writer.StartElementWithNamespace( "Relationships", "http://schemas.openxmlformats.org/package/2006/relationships" );

			// Targets use ResourceName(true), a path relative to the page part. Generate uses
			// ResourceName(false) when it stores the same resource.
			foreach ( Font font in page.Fonts )
			{
				writer.StartElement( "Relationship" );
				writer.SetAttribute( "Id", font.RelationId( ) );
				writer.SetAttribute( "Type", "http://schemas.microsoft.com/xps/2005/06/required-resource" );
				writer.SetAttribute( "Target", font.ResourceName( true ) );
				writer.EndElement();
			}

			foreach ( Image img in page.Images )
			{
				writer.StartElement( "Relationship" );
				writer.SetAttribute( "Id", img.RelationId() );
				writer.SetAttribute( "Type", "http://schemas.microsoft.com/xps/2005/06/required-resource" );
				writer.SetAttribute( "Target", img.ResourceName( true ) );
				writer.EndElement();
			}

			if ( page.Thumbnail != null )
			{
				writer.StartElement( "Relationship" );
				// Numbered after all font and image ids. Example: with 2 fonts, 3 images and page
				// 4, this gives rId9.
				writer.SetAttribute( "Id", "rId" + ( _indexes[ 0 ] + _indexes[ 1 ] + pageNo ).ToString() );
				writer.SetAttribute( "Type", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/thumbnail" );
				writer.SetAttribute( "Target", "../Resources/Thumbnails/thumbnail" + pageNo.ToString() + ImageFactory.Create( 0, 0, page.Thumbnail, null ).GetExtension() );
				writer.EndElement();
			}

			writer.EndElement();
			writer.EndDocument();
			writer.Flush();

			return writer.Stream;
		}

		/// <summary>
		/// Depth-first recursion writes a flat list of OutlineEntry elements. Each child follows
		/// its parent directly, and the nesting is carried only by OutlineLevel.
		/// </summary>
		private void WriteBookmarks( Writer writer, BookmarkCollection bookmarks, int level )
		{
			foreach ( Bookmark bookmark in bookmarks )
			{
				writer.StartElement( "OutlineEntry" );
				writer.SetAttribute( "OutlineLevel", level );
				writer.SetAttribute( "Description", bookmark.Title );
				writer.SetAttribute( "OutlineTarget", "../FixedDocument.fdoc#" + bookmark.Target.ResourceName() );
				writer.EndElement();

				if ( bookmark.Content.Count > 0 )
				{
					WriteBookmarks( writer, bookmark.Content, level + 1 );
				}
			}
		}
		private void ReportProgress(Report.PublishProgressEventArgs eventArgs)
		{
			// Copied to a local so a handler removed between the null check and the call cannot
			// cause a null invocation.
			var handler = this.ReportPublishing;

			if ( handler != null )
				handler(this, eventArgs);
		}
		#endregion

		#region Internal Members

		internal Font GetFont(Infragistics.Documents.Reports.Graphics.Font font)
		{
			var shortHashKey = font.GetShortHashKey();
			if (this._fontHash.ContainsKey(shortHashKey))
				return this._fontHash[shortHashKey];

			// The font index is incremented first, so its relation number uses the new count.
			// Example: the third font after 2 images gets index 3 and number 5.
			var fontData = FontFactory.CreateFont(++_indexes[0], _indexes[0] + _indexes[1], font);
			var internalFontName = fontData.InternalName;

			bool addToTheFontList = true;
			foreach (var existingFont in this._fonts)
			{
				// A different short key can still resolve to a font already in the list. The
				// counter is then rolled back and the existing font reused, so _fonts keeps one
				// part per internal name.
				if (internalFontName == existingFont.InternalName)
				{
					this._indexes[0]--;
					fontData = existingFont;
					addToTheFontList = false;
					break;
				}
			}

			if (addToTheFontList)
				this._fonts.Add(fontData);

			// The short key is cached even for the reused case, so later lookups skip FontFactory.
			this._fontHash.Add(shortHashKey, fontData);
			return fontData;
		}

		internal Image GetImage( Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Color transparentColor )
		{
			var hashKey = new Image.HashKey( image, transparentColor );

			if ( _imageHash.ContainsKey( hashKey ) )
				return _imageHash[ hashKey ];

			// Every new image increments the image counter and takes a relation number from the
			// current font and image totals, then joins _images to be written as a part.
			Image	imageData	= ImageFactory.Create( ++_indexes[ 1 ], _indexes[ 0 ] + _indexes[ 1 ], image, transparentColor );
			_images.Add( imageData );

			_imageHash.Add( hashKey, imageData );

			return imageData;
		}
		internal Target GetTarget( XpsPage page, float x, float y )
		{
			var hashKey	= new Target.HashKey( page, x, y );
			if ( _targetHash.ContainsKey( hashKey ) )
				return _targetHash[ hashKey ];

			// Target names are numbered from 1 in request order, across all pages.
			Target	target	= new Target( ++_indexes[ 2 ], x, y );
			_targetHash.Add( hashKey, target );

			return target;
		}

		#endregion

		#region PageEnumerator

		class PageEnumerator : IEnumerator<IXpsPage>
		{
			#region Fields

			XpsPageCollection		_pages;
			int						_index;

			#endregion

			#region Construction

			public PageEnumerator( XpsPageCollection pages )
			{
				_pages = pages;
				// Starting at -1 means MoveNext must be called before Current. Reading Current
				// first would index -1.
				_index = -1;
			}

			#endregion

			#region IEnumerator<IXpsPage> Members

			IXpsPage IEnumerator<IXpsPage>.Current
			{
				get { return _pages[ _index ]; }
			}

			#endregion

			#region IEnumerator Members

			object IEnumerator.Current
			{
				get { return _pages[ _index ]; }
			}

			#endregion

			#region IDisposable Members

			public void Dispose()
			{
				_pages = null;
			}

			#endregion

			#region IEnumerator Members

			/// <summary>
			/// Count is read on every call, so pages added during enumeration are included.
			/// </summary>
			public bool MoveNext()
			{
				_index++;
				if ( _index < _pages.Count )
					return true;

				return false;
			}

			public void Reset()
			{
				_index = -1;
			}

			#endregion
		}

		#endregion

		/// <summary>
		/// Maps save progress onto one scale. When output is buffered, item writing covers 0 to 2
		/// of 10 and the final copy covers 2 to 10. Otherwise progress is the item count out of
		/// itemsToSave.
		/// </summary>
		private class XpsSavingProgressReporter
		{
			private readonly bool _saveFileAtTheEnd;
			private readonly int _itemsToSave;

			public XpsSavingProgressReporter(bool saveFileAtTheEnd, int itemsToSave)
			{
				this._saveFileAtTheEnd = saveFileAtTheEnd;
				this._itemsToSave = itemsToSave;
			}
			public PublishProgressEventArgs GetPublishProgressEventArgs(bool isSaving, int current)
			{
				if (this._saveFileAtTheEnd)
				{
					if (isSaving)
						return new PublishProgressEventArgs(2 + current, 10);
					// Example: with 20 items, the report after the tenth item passes current 9
					// (the counter is post-incremented), giving 0.9 of 10.
					return new PublishProgressEventArgs(2.0 * current / this._itemsToSave, 10);
				}
				return new PublishProgressEventArgs(current, this._itemsToSave);
			}
		}
	}
}
