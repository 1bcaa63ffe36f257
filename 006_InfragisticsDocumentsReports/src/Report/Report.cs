#region Using directives 

using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using System.Runtime.Versioning;

using Infragistics.Documents;
using Infragistics.Documents.Reports;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF;
using Infragistics.Documents.Reports.Report.Bookmarks;
using Infragistics.Documents.Reports.Report.Collectors;
using Infragistics.Documents.Reports.Report.Headings;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.IO.PlainText;
using Infragistics.Documents.Reports.Report.IO.XML;
using Infragistics.Documents.Reports.Report.Preferences;
using Infragistics.Documents.Reports.Report.Preferences.PDF;
using Infragistics.Documents.Reports.Report.Preferences.XPS;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.TTF;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.XPS;
using FontHashKey = Infragistics.Documents.Reports.TTF.FontHashKey;
using Stream = System.IO.Stream;
using Reader = Infragistics.Documents.Reports.Report.IO.XML.Reader;
using BookmarkCollection = Infragistics.Documents.Reports.Report.Bookmarks.BookmarkCollection;

#endregion // Using directives

namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// Represents a report document that can be composed and measured in memory but the actual output can be printed to
    /// a printer (<see cref="Print(string)"/>) or published to PDF (<see cref="Publish(string,FileFormat)"/>), XPS (<see cref="Publish(string,FileFormat)"/>)
    /// and plain text (<see cref="Publish(string,FileFormat)"/> files.
    /// </summary>
    /// <remarks>
    /// Reports can be saved (<see cref="Save(string)"/>) as XML files and loaded (<see cref="Load(string)"/>).
    /// </remarks>
    public class Report
    {
        #region Events

        /// <summary>
        /// Occurs when the total progress has changed.
        /// </summary>
        public event EventHandler<PublishProgressEventArgs> ReportPublishing;
        
        #endregion //Events

        #region Members

        private IInfo _info;
        private ICallback _callback;
        private FileBuffer _fb;
        private IFontMapper _fontMapper;
        private IImageLoader _imageLoader;
        private IMetafileLoader _metafileLoader;
        private IFontLoader _fontLoader;
        private IPathResolver _pathResolver;
        private IPreferences _preferences;
        private Bookmarks.Bookmarks _bookmarks;
        private Attachments.AttachmentCollection _attachments;
        private TOC.TOC _toc;
        private Index.Index _index;
        private SectionCollection _sections;
        private Dictionary<string, List<ReportTarget>> _targets;
        private Projection.Projection _projection;
        private Dictionary<FontHashKey, TTF.Font> _ttFonts;
        private Dictionary<Infragistics.Documents.Reports.Graphics.Font, int> _fontIndexes;
        private Dictionary<Brush, int> _brushIndexes;
        private Dictionary<Pen, int> _penIndexes;
        private Dictionary<Infragistics.Documents.Reports.Graphics.Image, int> _imageIndexes;
        private Dictionary<Text.Style, int> _styleIndexes;
        private Dictionary<Text.Hyperlink, int> _hyperlinkIndexes;
        private List<Infragistics.Documents.Reports.Graphics.Font> _fonts;
        private List<Brush> _brushes;
        private List<Pen> _pens;
        private List<Infragistics.Documents.Reports.Graphics.Image> _images;
        private List<Text.Style> _styles;
        private List<Text.Hyperlink> _hyperlinks;

        #endregion //Members

        #region Constructor
        /// <summary>
        /// Creates a new instance of the <see cref="Report"/> class.
        /// </summary>
        public Report()
        {
            _info = new Info();
            _preferences = new Preferences.Preferences();
            _bookmarks = new Bookmarks.Bookmarks();
            _attachments = new Attachments.AttachmentCollection();
            _sections = new SectionCollection();
            _targets = new Dictionary<string, List<ReportTarget>>(100);
            _ttFonts = new Dictionary<FontHashKey, TTF.Font>(100);
            _fontIndexes = new Dictionary<Infragistics.Documents.Reports.Graphics.Font, int>(100);
            _brushIndexes = new Dictionary<Brush, int>(100);
            _penIndexes = new Dictionary<Pen, int>(100);
            _imageIndexes = new Dictionary<Infragistics.Documents.Reports.Graphics.Image, int>(100);
            _styleIndexes = new Dictionary<Text.Style, int>(100);
            _hyperlinkIndexes = new Dictionary<Text.Hyperlink, int>(100);
            _fonts = new List<Infragistics.Documents.Reports.Graphics.Font>();
            _brushes = new List<Brush>();
            _pens = new List<Pen>();
            _images = new List<Infragistics.Documents.Reports.Graphics.Image>();
            _styles = new List<Text.Style>();
            _hyperlinks = new List<Text.Hyperlink>();
        }
        #endregion //Constructor

        #region Properties

        #region Public

        #region Bookmarks

        /// <summary>
        /// Gets the bookmarks.
        /// </summary>
        /// <value>
        /// The <see cref="IBookmarks"/> instance that can be used to define the navigational structure of the document.
        /// </value>
        public IBookmarks Bookmarks
        {
            get
            {
                return _bookmarks;
            }
        }
        #endregion //Bookmarks

        #region Callback

        /// <summary>
        /// Gets/sets the callback assigned to this instance.
        /// </summary>
        /// <value>
        /// An instance of type <see cref="ICallback"/> that can be used to implement events for progress and user interaction notification.
        /// </value>
        public ICallback Callback 
        { 
            get { return _callback; } 
            set { _callback = value; } 
        }
        #endregion //Callback

        #region FileBuffer

        /// <summary>
        /// Gets/sets the file buffer assigned to this instance.
        /// </summary>
        /// <value>
        /// An instance of type <see cref="FileBuffer"/> used to as a source for of content when this report instance is published.
        /// </value>
        public FileBuffer FileBuffer
        {
            get { return _fb; }
            set { _fb = value; }
        }
        #endregion //FileBuffer

        #region FontLoader

        /// <summary>
        /// Gets/sets the font loader instance.
        /// </summary>
        /// <value>
        /// An instance of the <see cref="IFontLoader"/> interface that can be used to override how fonts are loaded.
        /// </value>
        public IFontLoader FontLoader
        {
            get { return _fontLoader; }
            set { _fontLoader = value; }
        }
        #endregion //FontLoader

        #region FontMapper

        /// <summary>
        /// Gets/sets the font mapper instance.
        /// </summary>
        /// <value>
        /// An instance of the <see cref="IFontMapper"/> interface thst can be used to override automatic font mapping.
        /// </value>
        public IFontMapper FontMapper
        {
            get { return _fontMapper; }
            set { _fontMapper = value; }
        }
        #endregion //FontMapper

        #region ImageLoader

        /// <summary>
        /// Gets/sets the image loader instance.
        /// </summary>
        /// <value>
        /// An instance of the <see cref="IImageLoader"/> interface that can be used to add support for new image types to raster graphics elements.
        /// </value>
        public IImageLoader ImageLoader
        {
            get { return _imageLoader; }
            set { _imageLoader = value; }
        }
        #endregion //ImageLoader

        #region Info

        /// <summary>
        /// Gets the info instance.
        /// </summary>
        /// <value>
        /// A reference to an <see cref="IInfo"/> instance.
        /// </value>
        public IInfo Info
        {
            get { return _info; }
        }
        #endregion //Info

        #region MetafileLoader

        /// <summary>
        /// Gets/sets the metafile loader instance.
        /// </summary>
        /// <value>
        /// An instance of the <see cref="IMetafileLoader"/> interface that can be used to add support for new image types to metafile graphics elements.
        /// </value>
        public IMetafileLoader MetafileLoader
        {
            get { return _metafileLoader; }
            set { _metafileLoader = value; }
        }
        #endregion //MetafileLoader

        #region PathResolver

        /// <summary>
        /// Gets/sets the path resolver instance.
        /// </summary>
        /// <value>
        /// An instance of the <see cref="IPathResolver"/> interface used to convert relative/logical paths to absolute paths.
        /// </value>
        public IPathResolver PathResolver
        {
            get { return _pathResolver; }
            set { _pathResolver = value; }
        }
        #endregion //PathResolver

        #region Preferences

        /// <summary>
        /// Gets the instance of the preferences.
        /// </summary>
        /// <value>
        /// A reference to an <see cref="IPreferences"/> instance.
        /// </value>
        public IPreferences Preferences
        {
            get { return _preferences; }
        }
        #endregion //Preferences

        #endregion //Public

        #region Internal

        #region Attachments

        internal Attachments.AttachmentCollection Attachments
        {
            get
            {
                return _attachments;
            }
        }
        #endregion //Attachments

        #region Brushes
        
        internal List<Brush> Brushes
        {
            get
            {
                return _brushes;
            }
        }
        #endregion //Brushes

        #region BrushIndexes

        internal Dictionary<Brush, int> BrushIndexes
        {
            get
            {
                return _brushIndexes;
            }
        }
        #endregion //BrushIndexes

        #region FontIndexes

        internal Dictionary<Infragistics.Documents.Reports.Graphics.Font, int> FontIndexes
        {
            get
            {
                return _fontIndexes;
            }
        }
        #endregion //FontIndexes

        #region Fonts

        internal List<Infragistics.Documents.Reports.Graphics.Font> Fonts
        {
            get
            {
                return _fonts;
            }
        }
        #endregion //Fonts

        #region HyperlinkIndexes

        internal Dictionary<Text.Hyperlink, int> HyperlinkIndexes
        {
            get
            {
                return _hyperlinkIndexes;
            }
        }
        #endregion //HyperlinkIndexes

        #region Hyperlinks

        internal List<Text.Hyperlink> Hyperlinks
        {
            get
            {
                return _hyperlinks;
            }
        }
        #endregion //Hyperlinks

        #region ImageIndexes

        internal Dictionary<Infragistics.Documents.Reports.Graphics.Image, int> ImageIndexes
        {
            get
            {
                return _imageIndexes;
            }
        }
        #endregion //ImageIndexes

        #region Images
        internal List<Infragistics.Documents.Reports.Graphics.Image> Images
        {
            get
            {
                return _images;
            }
        }
        #endregion //Images

        #region Index

        internal Index.Index Index 
        { 
            get { return _index; } 
            set { _index = value; } 
        }
        #endregion //Index

        #region PenIndexes

        internal Dictionary<Pen, int> PenIndexes
        {
            get
            {
                return _penIndexes;
            }
        }
        #endregion //PenIndexes

        #region Pens
        
        internal List<Pen> Pens
        {
            get
            {
                return _pens;
            }
        }
        #endregion //Pens

        #region Sections

        internal SectionCollection Sections
        {
            get
            {
                return _sections;
            }
        }
        #endregion //Sections

        #region StyleIndexes

        internal Dictionary<Text.Style, int> StyleIndexes
        {
            get
            {
                return _styleIndexes;
            }
        }
        #endregion //StyleIndexes

        #region Styles
        
        internal List<Text.Style> Styles
        {
            get
            {
                return _styles;
            }
        }
        #endregion //Styles

        #region TOC

        internal TOC.TOC TOC 
        { 
            get { return _toc; } 
            set { _toc = value; } 
        }
        #endregion //TOC

        #region TTFonts

        internal Dictionary<FontHashKey, TTF.Font> TTFonts
        {
            get
            {
                return _ttFonts;
            }
        }
        #endregion //TTFonts

        #endregion //Internal

        #endregion //Properties

        #region Methods

        #region Public

        #region AddSection

        /// <summary>
        /// Adds a new <see cref="ISection"/> to this report instance.
        /// </summary>
        /// <returns>A reference to the new <see cref="ISection"/> that has been added.</returns>
        public ISection AddSection()
        {
            Section.Section section = new Section.Section(this);
            _sections.Add(section);
            return section;
        }
        #endregion //AddSection

        #region AttachFile

        /// <summary>
        /// Attaches a named stream that represents a file with the specified file name, file name, MIME type and description.
        /// If the file represented by the specified file name does not exists an <see cref="System.IO.FileNotFoundException"/>
        /// exception will be thrown.
        /// </summary>
        /// <param name="fileName">The path to the file to be attached.</param>
        /// <param name="name">The file name of the file to be attached.</param>
        /// <param name="mimeType">The MIME type of the file.</param>
        /// <param name="description">The description.</param>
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
            // The whole file is copied into memory and closed here, so the source file may change
            // or disappear before Publish without affecting the attachment.
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            Int32 size = (Int32)fs.Length;
            Byte[] buffer = new Byte[size];
            fs.Read(buffer, 0, size);
            fs.Close();
            _attachments.Add(new Infragistics.Documents.Reports.Report.Attachments.Attachment(name, mimeType, description, new MemoryStream(buffer)));
        }

        /// <summary>
        /// Attaches a named <see cref="System.IO.Stream"/> with the specified file name, MIME type and description.
        /// </summary>
        /// <param name="stream">The content of the file to be attached.</param>
        /// <param name="name">The file name of the file to be attached.</param>
        /// <param name="mimeType">The MIME type of the file.</param>
        /// <param name="description">The description.</param>
        public void AttachFile(Stream stream, string name, string mimeType, string description)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            // The stream is stored as is and read when the report is published, so the caller must
            // keep it open and readable until then.
            _attachments.Add(new Infragistics.Documents.Reports.Report.Attachments.Attachment(name, mimeType, description, stream));
        }
        #endregion //AttachFile

        #region Generate

        /// <summary>
        /// Generates the report pages and makes the collection available through the <see cref="IProjectionPageCollection"/> object returned.
        /// </summary>
        /// <returns>A reference to an <see cref="IProjectionPageCollection"/> instance.</returns>
        public IProjectionPageCollection Generate()
        {
            // The returned collection is the cached projection's pages. It stays the same object
            // until Reset.
            this.Measure();
            return _projection.Pages;
        }
        #endregion //Generate

        #region Load
        /// <summary>
        /// Loads the specified XML file and replaces the content of this instance.
        /// </summary>
        /// <param name="fileName">The XML file to be loaded.</param>
        public void Load(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            XmlTextReader reader = new XmlTextReader(fileName);
            // With no resolver, external DTDs and entities referenced by the XML are not fetched.
            reader.XmlResolver = null;
            this.Load(reader);
            reader.Close();
        }

        /// <summary>
        /// Loads the content of the specified <see cref="Stream"/> as an XML source and replaces the content of this instance.
        /// </summary>
        /// <param name="stream">The <see cref="Stream"/> which content is an XML source to be loaded.</param>
        public void Load(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            // The caller's stream is not closed here. The caller remains its owner.
            XmlTextReader reader = new XmlTextReader(stream);
            reader.XmlResolver = null;
            this.Load(reader);
        }

        /// <summary>
        /// Loads the content of the specified <see cref="TextReader"/> as an XML source and replaces the content of this instance.
        /// </summary>
        /// <param name="reader">The <see cref="TextReader"/> which content is an XML source to be loaded.</param>
        public void Load(TextReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            XmlTextReader xr = new XmlTextReader(reader);
            xr.XmlResolver = null;
            this.Load(xr);
        }

        /// <summary>
        /// Loads the content of the specified <see cref="XmlTextReader"/> and replaces the content of this instance.
        /// </summary>
        /// <param name="reader">The <see cref="XmlTextReader"/> from which to load the content.</param>
        public void Load(XmlTextReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // The reader loads into this instance, replacing its content as the summary states.
            Reader xmlReader = new Reader(this);
            xmlReader.Read(reader);
        }
        #endregion //Load

        #region Print 
        /// <summary>
        /// Prints this report to the specified printer.
        /// </summary>
        /// <param name="printerName">A string for the printer that will be used for output.
        /// If null then the default printer will be used.</param>
        [SupportedOSPlatform("windows")]
        public void Print(string printerName)
        {
            Print(printerName, true);
        }

        /// <summary>
        /// Prints this report to the specified printer with the option to display and use the print status dialog.
        /// </summary>
        /// <param name="printerName">A string for the printer that will be used for output.
        /// If null then the default printer will be used.</param>
        /// <param name="showPrintStatusDialog">Indicates whether the print status dialog should be
        /// displayed if the reporting engine wants to send notifications.</param>
        [SupportedOSPlatform("windows")]
        public void Print(string printerName, bool showPrintStatusDialog)
        {
            // Layout happens before the print manager is created, so it receives already measured
            // pages.
            this.Measure();
            PrintManager manager = new PrintManager(this, printerName);
            manager.Print(_projection.Pages, showPrintStatusDialog);
        }
        #endregion //Print

        #region Reset
        /// <summary>
        /// Resets the state of this report instance.
        /// </summary>
        public void Reset()
        {
            // Objects to be recreated
            _projection = null;
            // Sections reset their own layout state. Dropping the projection forces the next
            // Measure to lay out everything again.
            foreach (Section.Section section in _sections)
            {
                section.Reset();
            }
            // Root is recreated by the next Measure, so it is null only between Reset and the next
            // layout.
            _bookmarks.Root = null;
            if (_toc != null)
            {
                _toc.Reset();
                _toc.ClearItems();
            }
            if (_index != null)
            {
                _index.Reset();
                _index.ClearItems();
            }
        }
        #endregion //Reset

        #region Publish

        /// <summary>
        /// Generates this report to a file using the specified file name and an explicit format.
        /// </summary>
        /// <param name="fileName">The target file name.</param>
        /// <param name="format">The target file format.</param>
        public void Publish(string fileName, FileFormat format)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            FileStream fs = null;
            try
            {
                // FileMode.Create replaces any existing file. The finally block closes the file
                // even when publishing throws, which can leave a partly written file.
                fs = new FileStream(fileName, FileMode.Create);
                Publish(fs, format);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Generates this report to the provided <see cref="Stream"/> instance using an explicit file format.
        /// </summary>
        /// <param name="stream">A <see cref="Stream"/> instance where the new file should be written to.</param>
        /// <param name="format">The target file format.</param>
        public void Publish(Stream stream, FileFormat format)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            switch (format)
            {
                case FileFormat.PDF:
                    PdfDocument pdfDocument = new PdfDocument();
                    // The forwarder is attached only if a handler exists at this moment. Handlers
                    // added to ReportPublishing during publishing are still called, because the
                    // forwarder reads the event each time it fires.
                    if (this.ReportPublishing != null)
                    {
                        pdfDocument.ReportPublishing += this.DocumentReportPublishing;
                    }
                    pdfDocument.Info.Title = _info.Title;
                    pdfDocument.Info.Subject = _info.Subject;
                    pdfDocument.Info.Keywords = _info.Keywords;
                    // An author type outside these three cases leaves the PDF author unset.
                    switch (_preferences.PDF.Info.AuthorType)
                    {
                        case AuthorType.Author:
                            pdfDocument.Info.Author = _info.Author;
                            break;
                        case AuthorType.Company:
                            pdfDocument.Info.Author = _info.Company;
                            break;
                        case AuthorType.Manager:
                            pdfDocument.Info.Author = _info.Manager;
                            break;
                    }
                    // The creator is written only when the preference asks for it. Otherwise it is
                    // left unset.
                    if (_preferences.PDF.Info.ShowCreator)
                    {
                        pdfDocument.Info.Creator = _info.Creator;
                    }
                    pdfDocument.Info.Created = _info.Created;
                    pdfDocument.Info.Modified = _info.Modified;
                    foreach (KeyValuePair<string, string> property in ((Info)_info).Properties)
                    {
                        pdfDocument.Info.AddProperty(property.Key, property.Value);
                    }
                    // Only these two cipher values are copied. Any other value leaves the PDF
                    // document's own default in place.
                    switch (_preferences.PDF.Encryptor.Cipher)
                    {
                        case Infragistics.Documents.Reports.PDF.CipherType.Default:
                            pdfDocument.Cipher = Infragistics.Documents.Reports.PDF.CipherType.Default;
                            break;
                        case Infragistics.Documents.Reports.PDF.CipherType.AES:
                            pdfDocument.Cipher = Infragistics.Documents.Reports.PDF.CipherType.AES;
                            break;
                    }
                    pdfDocument.Owner = _preferences.PDF.Encryptor.Password.Owner;
                    pdfDocument.User = _preferences.PDF.Encryptor.Password.User;
                    pdfDocument.Permissions.Add = _preferences.PDF.Encryptor.Permissions.Add;
                    pdfDocument.Permissions.Copy = _preferences.PDF.Encryptor.Permissions.Copy;
                    pdfDocument.Permissions.Modify = _preferences.PDF.Encryptor.Permissions.Modify;
                    pdfDocument.Permissions.Print = _preferences.PDF.Encryptor.Permissions.Print;
                    pdfDocument.ViewerPreferences.HideToolbar = _preferences.PDF.Viewer.HideToolbar;
                    pdfDocument.ViewerPreferences.HideMenubar = _preferences.PDF.Viewer.HideMenubar;
                    pdfDocument.ViewerPreferences.HideWindowUI = _preferences.PDF.Viewer.HideWindowUI;
                    pdfDocument.ViewerPreferences.FitWindow = _preferences.PDF.Viewer.FitWindow;
                    pdfDocument.ViewerPreferences.CenterWindow = _preferences.PDF.Viewer.CenterWindow;
                    if (_attachments.Count > 0)
                    {
                        // Attachments make the viewer open on the attachments pane, but bookmarks
                        // further down replace this mode when present.
                        pdfDocument.DisplayMode = DisplayMode.Attachments;
                    }
                    foreach (Attachments.Attachment attachment in _attachments)
                    {
                        pdfDocument.AttachFile(attachment.Content, attachment.Name, attachment.MimeType, attachment.Description);
                    }
                    if (_fb != null)
                    {
                        pdfDocument.FileBuffer = _fb;
                    }

                    // Generate the report pages.
                    this.Measure();
                    // All pages are created and numbered in one pass before any page is drawn or
                    // any bookmark is added. Drawing and bookmark destinations look pages up by
                    // AbsoluteIndex, so every index must already be valid.
                    Int32 pageIndex = 0;
                    foreach (ProjectionPage page in _projection.Pages)
                    {
                        pdfDocument.AddPage(page.Width, page.Height);
                        page.AbsoluteIndex = pageIndex++;
                    }
                    foreach (ProjectionPage page in _projection.Pages)
                    {
                        // The PDF page at the same position as the projection page receives its
                        // drawing. Flush is called per page after drawing.
                        IPdfPage pdfPage = ((IPdfPageCollection)pdfDocument)[page.AbsoluteIndex];
                        page.Draw(pdfPage.Graphics);
                        pdfPage.Graphics.Flush();
                    }

                    // Generate the bookmarks	
                    if (_bookmarks.Root.Content.Count > 0)
                    {
                        // Bookmarks take precedence over the attachments pane as the initial
                        // display mode.
                        pdfDocument.DisplayMode = DisplayMode.Bookmarks;
                        foreach (Bookmarks.Bookmark child in _bookmarks.Root.Content)
                        {
                            Destination destination = child.Text.GetDestination();
                            Infragistics.Documents.Reports.PDF.IBookmark pdfBookmark = pdfDocument.AddBookmark(destination.Page.AbsoluteIndex, destination.X, destination.Y, child.GetTitle(), child.Level.Opened);
                            this.BuildPDFBookmarks(child.Content, pdfBookmark);
                        }
                    }

                    // Sign the document, if requested
                    if (_preferences.PDF.Signature.Certificate != null)
                    {
                        pdfDocument.Sign(_preferences.PDF.Signature.Certificate, _preferences.PDF.Signature.Reason, _preferences.PDF.Signature.Location, _preferences.PDF.Signature.ContactInfo);
                    }

                    // Nothing is written to the stream until this call. All pages, bookmarks and
                    // settings must already be in place.
                    pdfDocument.Generate(stream);
                    break;
                case FileFormat.XPS:
                    XpsDocument xpsDocument = new XpsDocument();
                    if (this.ReportPublishing != null)
                    {
                        xpsDocument.ReportPublishing += this.DocumentReportPublishing;
                    }
                    xpsDocument.Info.Category = _info.Category;
                    xpsDocument.Info.Title = _info.Title;
                    xpsDocument.Info.Subject = _info.Subject;
                    xpsDocument.Info.Keywords = _info.Keywords;
                    // A creator type outside these cases leaves the XPS creator unset.
                    switch (_preferences.XPS.Info.CreatorType)
                    {
                        case CreatorType.Creator:
                            xpsDocument.Info.Creator = _info.Creator;
                            break;
                        case CreatorType.Author:
                            xpsDocument.Info.Creator = _info.Author;
                            break;
                        case CreatorType.Company:
                            xpsDocument.Info.Creator = _info.Company;
                            break;
                        case CreatorType.Manager:
                            xpsDocument.Info.Creator = _info.Manager;
                            break;
                    }
                    xpsDocument.Info.Created = _info.Created;
                    xpsDocument.Info.Modified = _info.Modified;
                    foreach (KeyValuePair<string, string> property in ((Info)_info).Properties)
                    {
                        xpsDocument.Info.AddProperty(property.Key, property.Value);
                    }
                    foreach (Attachments.Attachment attachment in _attachments)
                    {
                        // XPS attachments carry no description. Only content, name and MIME type
                        // are passed.
                        xpsDocument.AttachFile(attachment.Content, attachment.Name, attachment.MimeType);
                    }
                    if (_fb != null)
                    {
                        xpsDocument.FileBuffer = _fb;
                    }

                    // Generate the report pages.
                    this.Measure();
                    Int32 xpsPageIndex = 0;
                    foreach (ProjectionPage page in _projection.Pages)
                    {
                        xpsDocument.AddPage(page.Width, page.Height);
                        page.AbsoluteIndex = xpsPageIndex++;
                    }

                    // Bookmarks are added after all pages are numbered, because each destination
                    // uses the page's AbsoluteIndex.
                    if (_bookmarks.Root.Content.Count > 0)
                    {
                        foreach (Bookmarks.Bookmark child in _bookmarks.Root.Content)
                        {
                            Destination destination = child.Text.GetDestination();
                            Infragistics.Documents.Reports.XPS.IBookmark xpsBookmark = xpsDocument.AddBookmark(destination.Page.AbsoluteIndex, destination.X, destination.Y, child.GetTitle());
                            this.BuildXPSBookmarks(child.Content, xpsBookmark);
                        }
                    }
                    foreach (ProjectionPage page in _projection.Pages)
                    {
                        IXpsPage xpsPage = ((IXpsPageCollection)xpsDocument)[page.AbsoluteIndex];
                        page.Draw(xpsPage.Graphics);
                        xpsPage.Graphics.Flush();
                    }
                    xpsDocument.Generate(stream);
                    break;
                case FileFormat.PlainText:
                    // The plain text writer is handed this report and writes to the stream itself.
                    // This branch does not call Measure here.
                    IO.PlainText.Writer writer = new IO.PlainText.Writer(this);
                    writer.Write(stream);
                    break;
            }
        }

        /// <summary>
        /// Re-raises document progress as this report's event, passing the original sender through
        /// unchanged.
        /// </summary>
        private void DocumentReportPublishing(object sender, PublishProgressEventArgs e)
        {
            if (this.ReportPublishing != null)
            {
                this.ReportPublishing(sender, e);
            }
        }
        #endregion //Publish

        #region Save

        /// <summary>
        /// Saves the current state of this instance to an XML file.
        /// </summary>
        /// <param name="fileName">The target file name.</param>
        public void Save(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            // A null encoding makes XmlTextWriter write UTF-8.
            XmlTextWriter writer = new XmlTextWriter(fileName, null);
            this.Save(writer);
            writer.Close();
        }

        /// <summary>
        /// Saves the current state of this instance to the provided <see cref="Stream"/>.
        /// </summary>
        /// <param name="stream">A <see cref="Stream"/> instance where the content will be written to.</param>
        public void Save(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            // The caller's stream is not closed here. The caller remains its owner.
            XmlTextWriter writer = new XmlTextWriter(stream, null);
            this.Save(writer);
        }

        /// <summary>
        /// Saves the current state of this instance to the provided <see cref="TextWriter"/>.
        /// </summary>
        /// <param name="writer">A <see cref="TextWriter"/> instance where the content will be written to.</param>
        public void Save(TextWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            XmlTextWriter xw = new XmlTextWriter(writer);
            this.Save(xw);
        }

        /// <summary>
        /// Saves the current state of this instance to the provided <see cref="XmlTextWriter"/>.
        /// </summary>
        /// <param name="writer">A <see cref="XmlTextWriter"/> instance to use as output.</param>
        public void Save(XmlTextWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            IO.XML.Writer xmlWriter = new IO.XML.Writer(this);
            xmlWriter.Write(writer);
        }
        #endregion //Save

        #endregion //Public

        #region Internal

        #region AddTarget

        /// <summary>
        /// Records a target under a name. The same target added twice under one name is stored
        /// once, but one target may appear under several names.
        /// </summary>
        internal void AddTarget(String name, ReportTarget target)
        {
            List<ReportTarget> targets;
            if (!_targets.ContainsKey(name))
            {
                targets = new List<ReportTarget>();
                targets.Add(target);
                _targets.Add(name, targets);
            }
            else
            {
                targets = _targets[name];
                if (!targets.Contains(target))
                {
                    _targets[name].Add(target);
                }
            }
        }
        #endregion //AddTarget

        #region GetTarget

        /// <summary>
        /// Returns null, not an empty list, when no target was recorded under the name. The
        /// returned list is the live stored list.
        /// </summary>
        internal List<ReportTarget> GetTarget(string name)
        {
            if (_targets.ContainsKey(name))
            {
                return _targets[name];
            }
            return null;
        }
        #endregion //GetTarget

        #region Measure

        /// <summary>
        /// Builds the page projection once and caches it. While _projection is non-null, the whole
        /// layout step is skipped and the cached pages are returned unchanged, so edits made after
        /// a Generate, Print or Publish only appear after Reset clears the cache. Generate, Print
        /// and the PDF and XPS paths of Publish all go through here.
        /// </summary>
        internal Projection.Projection Measure()
        {
            // Should we do the measure step?
            // We can already have pages and ask to generate again and
            // save time in calculations (if the report document is at 
            // the same state as when the pages where rendered).
            if (_projection == null)
            {
                // Needed objects
                HeadingCollector headingCollector = new HeadingCollector();
                // Heading collection must run first: bookmarks and the contents table are built
                // from the headings it gathers, and all of this happens before any section is
                // measured.
                this.Process(headingCollector);

                // Bookmarks
                this.BuildBookmarks(headingCollector.Headings);

                // TOC
                if (_toc != null)
                {
                    // The contents table is filled before the section loop so that its items exist
                    // when the sections are laid out. Without a TOC object this step is skipped
                    // entirely.
                    this.BuildTOC(headingCollector.Headings);
                }

                // Index
                if (_index != null)
                {
                    // The index is built from the targets recorded so far, before the section
                    // loop, and only when an Index object has been assigned.
                    this.BuildIndex();
                }

                // Create projection
                _projection = new Projection.Projection();

                // Measure document
                int nextPageNumber = 0;
                // Page and line counters carry from one section to the next. For example, if the
                // first section has no PageNumbering it starts at page 1. If it ends with
                // LastPageNumber 4, the next section starts at 5, unless its PageNumbering has
                // Continue false and First 1, in which case it restarts at 1.
                int nextLineNumber = 0;
                bool firstSection = true;
                foreach (Section.Section section in _sections)
                {
                    // The first section has nothing to continue from, so its Continue flag is
                    // ignored. It starts at First when numbering is set, otherwise at 1.
                    if (firstSection)
                    {
                        if (section.PageNumbering != null)
                        {
                            nextPageNumber = section.PageNumbering.First;
                        }
                        else
                        {
                            nextPageNumber = 1;
                        }
                        section.FirstPageNumber = nextPageNumber;
                        if (section.LineNumbering != null)
                        {
                            nextLineNumber = section.LineNumbering.First;
                        }
                        else
                        {
                            nextLineNumber = 1;
                        }
                        section.FirstLineNumber = nextLineNumber;
                        firstSection = false;
                    }
                    else
                    {
                        // For later sections a missing numbering object means continue from the
                        // previous section's last number plus one.
                        if (section.PageNumbering != null)
                        {
                            if (section.PageNumbering.Continue)
                            {
                                section.FirstPageNumber = nextPageNumber;
                            }
                            else
                            {
                                section.FirstPageNumber = section.PageNumbering.First;
                            }
                        }
                        else
                        {
                            section.FirstPageNumber = nextPageNumber;
                        }
                        if (section.LineNumbering != null)
                        {
                            if (section.LineNumbering.Continue)
                            {
                                section.FirstLineNumber = nextLineNumber;
                            }
                            else
                            {
                                section.FirstLineNumber = section.LineNumbering.First;
                            }
                        }
                        else
                        {
                            section.FirstLineNumber = nextLineNumber;
                        }
                    }
                    // Each section gets a new VirtualGraphics over the shared TrueType font cache,
                    // so fonts loaded while measuring one section are reused by the next.
                    section.Measure(_projection, new VirtualGraphics(_ttFonts));
                    // The next section's counters derive from where this one ended, so sections
                    // must be measured in collection order.
                    nextPageNumber = section.LastPageNumber + 1;
                    nextLineNumber = section.LastLineNumber + 1;
                }
            }
            // This runs on every call, including when the cached projection is reused, not only
            // after a fresh layout.
            if (_index != null)
            {
                _index.RemoveDuplicateTargets();
            }
            return _projection;
        }
        #endregion //Measure

        #region Process

        /// <summary>
        /// The visitor sees the report before its sections and is told to exit only after every
        /// section has been visited.
        /// </summary>
        internal void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (Section.Section section in _sections)
            {
                section.Process(visitor);
            }
            visitor.Exit(this);
        }
        #endregion //Process

        #endregion //Internal

        #region Private

        #region BuildBookmarks

        /// <summary>
        /// Rebuilds the bookmark tree from scratch on every layout, using a new root each time.
        /// Headings deeper than the configured bookmark levels are dropped. The result always has a
        /// non-null Root, which Publish relies on.
        /// </summary>
        private void BuildBookmarks(HeadingCollection headings)
        {
            _bookmarks.Root = new Bookmarks.Bookmark();
            Bookmarks.Bookmark current = _bookmarks.Root;
            Int32 level = 0;
            foreach (Heading heading in headings)
            {
                // Heading levels are 1-based and index into Levels as Level - 1, so only levels 1
                // through Levels.Count produce bookmarks.
                if (heading.Level <= _bookmarks.Levels.Count)
                {
                    // Climbs back up until the current node sits one level above the heading. For
                    // headings at levels 1, 2, 2, 1: the first 2 nests under the first 1, the
                    // second 2 pops to that same 1 before being added, and the final 1 pops twice
                    // back to the root.
                    while (level > heading.Level - 1)
                    {
                        current = current.Parent;
                        --level;
                    }
                    current = current.AddBookmark(_bookmarks.Levels[heading.Level - 1], heading.Text);
                    ++level;
                }
            }
        }
        #endregion //BuildBookmarks

        #region BuildIndex

        /// <summary>
        /// Turns every captioned target into index entries, treating ':' in a caption as a level
        /// separator. "Fruit:Apple" yields an entry with path "Fruit", caption "Fruit" and level 1,
        /// plus an entry with path "Fruit:Apple", caption "Apple" and level 2. The target is
        /// attached only to the last entry. Targets with a null or empty caption are ignored.
        /// </summary>
        private void BuildIndex()
        {
            // Entries are keyed by their full path, so the same caption prefix coming from
            // different targets shares one entry, and leaf targets accumulate on it.
            Dictionary<string, Entry> headElements = new Dictionary<string, Entry>(100);
            foreach (KeyValuePair<string, List<ReportTarget>> pair in _targets)
            {
                List<ReportTarget> targets = pair.Value;
                foreach (ReportTarget target in targets)
                {
                    if (!String.IsNullOrEmpty(target.Caption))
                    {
                        CharBuffer path = new CharBuffer();
                        CharBuffer content = new CharBuffer();
                        Int32 level = 1;
                        string caption = target.Caption;
                        for (Int32 i = 0; i < caption.Length; ++i)
                        {
                            char ch = caption[i];
                            if (ch == ':')
                            {
                                // Empty segments are skipped. A leading colon or "::" adds no
                                // entry, no separator to the path and no level, so "A::B" is
                                // treated the same as "A:B".
                                if (content.Count > 0)
                                {
                                    string p = path.ToString();
                                    if (!headElements.ContainsKey(p))
                                    {
                                        headElements.Add(p, new Entry(p, content.ToString(), level));
                                    }
                                    path.Add(ch);
                                    content.Clear();
                                    ++level;
                                }
                            }
                            else
                            {
                                path.Add(ch);
                                content.Add(ch);
                            }
                        }
                        // The text after the last separator is the leaf. A caption that ends in
                        // ':' has an empty leaf, so its target is not attached to any entry.
                        if (content.Count > 0)
                        {
                            string p = path.ToString();
                            if (!headElements.ContainsKey(p))
                            {
                                headElements.Add(p, new Entry(p, content.ToString(), level));
                            }
                            headElements[p].Targets.Add(target);
                        }
                    }
                }
            }
            List<Entry> entries = new List<Entry>();
            foreach (KeyValuePair<string, Entry> pair in headElements)
            {
                entries.Add(pair.Value);
            }
            // The marker logic below depends on this order, because a new letter marker is emitted
            // whenever the first character changes between consecutive entries.
            entries.Sort(new Infragistics.Documents.Reports.Report.Index.EntryComparer());
            // Starts as a space, which the computed marker can never equal, so the first kept
            // entry always emits a marker.
            char section = ' ';
            foreach (Entry entry in entries)
            {
                // Entries deeper than the configured index levels are dropped. They emit no
                // marker.
                if (entry.Level <= _index.Levels.Count)
                {
                    char ch = Char.ToUpper(entry.Path[0]);
                    // Any first character outside A-Z after upper-casing, such as a digit or
                    // punctuation, is grouped under the single '#' marker.
                    if (ch < 'A' || ch > 'Z')
                    {
                        ch = '#';
                    }
                    if (section != ch)
                    {
                        section = ch;
                        _index.AddMarker(section);
                    }
                    _index.AddItem(_index.Levels[entry.Level - 1], entry.Caption, entry.Targets);
                }
            }
        }
        #endregion //BuildIndex

        #region BuildPDFBookmarks

        /// <summary>
        /// Recursively mirrors the bookmark subtree into the PDF outline. Page indices come from
        /// AbsoluteIndex, so this must run only after Publish has numbered the pages.
        /// </summary>
        private void BuildPDFBookmarks(BookmarkCollection content, Infragistics.Documents.Reports.PDF.IBookmark pdfBookmark)
        {
            foreach (Bookmarks.Bookmark bookmark in content)
            {
                Destination destination = bookmark.Text.GetDestination();
                Infragistics.Documents.Reports.PDF.IBookmark pdfChildBookmark = pdfBookmark.AddBookmark(destination.Page.AbsoluteIndex, destination.X, destination.Y, bookmark.GetTitle(), bookmark.Level.Opened);
                this.BuildPDFBookmarks(bookmark.Content, pdfChildBookmark);
            }
        }
		#endregion //BuildPDFBookmarks

        #region BuildTOC

        /// <summary>
        /// Adds one contents item per heading whose 1-based level has a configured TOC level.
        /// Deeper headings are left out.
        /// </summary>
        private void BuildTOC(HeadingCollection headings)
        {
            foreach (Heading heading in headings)
            {
                if (heading.Level <= _toc.Levels.Count)
                {
                    _toc.AddItem(_toc.Levels[heading.Level - 1], heading.Text);
                }
            }
        }
        #endregion //BuildTOC

        #region BuildXPSBookmarks

        /// <summary>
        /// Recursively mirrors the bookmark subtree into the XPS outline. It depends on
        /// AbsoluteIndex having been assigned to every page, as in the PDF case.
        /// </summary>
        private void BuildXPSBookmarks(BookmarkCollection content, Infragistics.Documents.Reports.XPS.IBookmark xpsBookmark)
        {
            foreach (Bookmarks.Bookmark bookmark in content)
            {
                Destination destination = bookmark.Text.GetDestination();
                Infragistics.Documents.Reports.XPS.IBookmark xpsChildBookmark = xpsBookmark.AddBookmark(destination.Page.AbsoluteIndex, destination.X, destination.Y, bookmark.GetTitle());
                this.BuildXPSBookmarks(bookmark.Content, xpsChildBookmark);
            }
        }
        #endregion //BuildXPSBookmarks

        #endregion //Private
        #endregion //Methods
    }
}
