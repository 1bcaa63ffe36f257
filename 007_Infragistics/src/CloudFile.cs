using System;

namespace Infragistics
{
	/// <summary>
	/// The base file class for all file types.
	/// </summary>
	public abstract class CloudFile : LinkedDocument
	{
		/// <summary>
		/// Gathers a collection of document type extensions.
		/// </summary>
		/// <returns>A collection of extensions</returns>
		public static CPList DocumentExtensions()
		{
			CPList result = new CPList();
			result.Add("doc");
			result.Add("docm");
			result.Add("docx");
			result.Add("dot");
			result.Add("nws");
			return result;
		}

		/// <summary>
		/// Gathers a collection of mime types for office documents.
		/// </summary>
		/// <returns>A collection of mime types</returns>
		public static CPList DocumentMimeTypes()
		{
			CPList result = new CPList();
			result.Add("application/msword");
			result.Add("application/vnd.openxmlformats-officedocument.wordprocessingml.document");
			result.Add("application/vnd.openxmlformats-officedocument.wordprocessingml.template");
			result.Add("application/vnd.ms-word.document.macroEnabled.12");
			result.Add("application/vnd.ms-word.template.macroEnabled.12");
			result.Add("application/vnd.oasis.opendocument.text");
			return result;
		}

		/// <summary>
		/// Gathers a collection of mime types for google docs documents.
		/// </summary>
		/// <returns>A collection of mime types</returns>
		public static CPList GoogleDocMimeTypes()
		{
			CPList result = new CPList();
			result.Add("application/vnd.google-apps.document");
			return result;
		}


		/// <summary>
		/// Gathers a collection of spreadsheet type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList SpreadsheetExtensions()
		{
			CPList result = new CPList();
			result.Add("odc");
			result.Add("ods");
			result.Add("xls");
			result.Add("xlsb");
			result.Add("xlsm");
			result.Add("xlsx");
			return result;
		}

		/// <summary>
		/// Gathers a collection of spreadsheet mime types.
		/// </summary>
		/// <returns>A collection of mime types.</returns>
		public static CPList SpreadsheetMimeTypes()
		{
			CPList result = new CPList();
			result.Add("application/vnd.ms-excel");
			result.Add("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
			result.Add("application/vnd.openxmlformats-officedocument.spreadsheetml.template");
			result.Add("application/vnd.ms-excel.sheet.macroEnabled.12");
			result.Add("application/vnd.ms-excel.sheet.binary.macroEnabled.12");
			result.Add("application/vnd.oasis.opendocument.spreadsheet");
			return result;
		}

		/// <summary>
		/// Gathers a collection of mime types for google sheets documents.
		/// </summary>
		/// <returns>A collection of mime types</returns>
		public static CPList GoogleSheetMimeTypes()
		{
			CPList result = new CPList();
			result.Add("application/vnd.google-apps.spreadsheet");
			return result;
		}

		/// <summary>
		/// Gathers a collection of presentation type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList PresentationExtensions()
		{
			CPList result = new CPList();
			result.Add("odp");
			result.Add("ppt");
			result.Add("pptm");
			result.Add("pptx");
			return result;
		}

		/// <summary>
		/// Gathers a collection of presentation mime types.
		/// </summary>
		/// <returns>A collection of mime types.</returns>
		public static CPList PresentationMimeTypes()
		{
			CPList result = new CPList();
			result.Add("application/vnd.ms-powepoint");
			result.Add("application/vnd.openxmlformats-officedocument.presentationml.presentation");
			result.Add("application/vnd.openxmlformats-officedocument.presentationml.template");
			result.Add("application/vnd.openxmlformats-officedocument.presentationml.slideshow");
			result.Add("application/vnd.ms-powerpoint.presentation.macroEnabled.12");
			result.Add("application/vnd.ms-powerpoint.template.macroEnabled.12");
			result.Add("application/vnd.ms-powerpoint.slideshow.macroEnabled.12");
			result.Add("application/vnd.oasis.opendocument.presentation");
			return result;
		}

		/// <summary>
		/// Gathers a collection of mime types for google slides documents.
		/// </summary>
		/// <returns>A collection of mime types</returns>
		public static CPList GoogleSlidesMimeTypes()
		{
			CPList result = new CPList();
			result.Add("application/vnd.google-apps.presentation");
			return result;
		}

		/// <summary>
		/// Gathers a collection of PDF type extensions.
		/// </summary>
		/// <returns>A collection of extensions</returns>
		public static CPList PdfExtensions()
		{
			CPList result = new CPList();
			result.Add("pdf");
			return result;
		}

		/// <summary>
		/// Gathers a collection of mime types for PDF documents.
		/// </summary>
		/// <returns>A collection of mime types</returns>
		public static CPList PdfMimeTypes()
		{
			CPList result = new CPList();
			result.Add("application/pdf");
			return result;
		}


		/// <summary>
		/// Gathers a collection of image type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList ImageExtensions()
		{
			CPList result = new CPList();
			result.Add("png");
			result.Add("jpg");
			result.Add("jpeg");
			result.Add("bmp");
			result.Add("gif");
			result.Add("tif");
			result.Add("tiff");
			return result;
		}

		/// <summary>
		/// Gathers a collection of mime types for image documents.
		/// </summary>
		/// <returns>A collection of mime types</returns>
		public static CPList ImageMimeTypes()
		{
			CPList result = new CPList();
			result.Add("image/png");
			result.Add("image/jpeg");
			result.Add("image/pjpeg");
			result.Add("image/bmp");
			result.Add("image/x-windows-bmp");
			result.Add("image/gif");
			result.Add("image/tiff");
			result.Add("image/x-tiff");
			return result;
		}


		/// <summary>
		/// Gathers a collection of zip type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList ZipExtensions()
		{
			CPList result = new CPList();
			result.Add("zip");
			result.Add("rar");
			result.Add("cbr");
			result.Add("cbz");
			return result;
		}


		/// <summary>
		/// Gathers a collection of reportplus type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList ReportPlusExtensions()
		{
			CPList result = new CPList();
			result.Add("rplus");
			return result;
		}

		/// <summary>
		/// Gathers a collection of email type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList EmailExtensions()
		{
			CPList result = new CPList();
			result.Add("eml");
			result.Add("msg");
			return result;
		}

		/// <summary>
		/// Gathers a collection of text file type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList TextFileExtensions()
		{
			CPList result = new CPList();
			result.Add("txt");
			return result;
		}

		/// <summary>
		/// Gathers a collection of attachment type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList AttachmentExtensions()
		{
			CPList result = new CPList();
			result.Add("?");
			return result;
		}

		/// <summary>
		/// Gathers a collection of video type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList VideoExtensions()
		{
			CPList result = new CPList();
			result.Add("movie");
			result.Add("mov");
			result.Add("mpg");
			result.Add("mpeg");
			result.Add("mp4");
			result.Add("avi");
			return result;
		}
		
		/// <summary>
		/// Gathers a collection of audio type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList AudioExtensions()
		{
			CPList result = new CPList();
			result.Add("audio");
			result.Add("caf");
			result.Add("mp3");
			result.Add("wav");
			result.Add("aac");
			return result;
		}

		/// <summary>
		/// Gathers a collection of ASP type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList ASPExtensions()
		{
			CPList result = new CPList();
			result.Add("asp");
			result.Add("aspx");
			return result;
		}

		/// <summary>
		/// Gathers a collection of HTML type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList HTMLExtensions()
		{
			CPList result = new CPList();
			result.Add("htm");
			result.Add("html");
			return result;
		}

		/// <summary>
		/// Gathers a collection of wiki type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList WikiExtensions()
		{
			CPList result = new CPList();
			result.Add("wiki");
			return result;
		}

		/// <summary>
		/// Gathers a collection of RTF type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList RTFExtensions()
		{
			CPList result = new CPList();
			result.Add("rtf");
			return result;
		}


		/// <summary>
		/// Gathers a collection of RDL type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList RDLExtensions()
		{
			CPList result = new CPList();
			result.Add("rdl");
			return result;
		}
		
		/// <summary>
		/// Gathers a collection of one note type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList OneNoteExtensions()
		{
			CPList result = new CPList();
			result.Add("one");
			return result;
		}
		
		/// <summary>
		/// Gathers a collection of one note table of content type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList OneNoteTableOfContentExtensions()
		{
			CPList result = new CPList();
			result.Add("onetoc");
			result.Add("onetoc2");
			return result;
		}
		
		/// <summary>
		/// Gathers a collection of visio type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList VisioExtensions()
		{
			CPList result = new CPList();
			result.Add("vdx");
			result.Add("vsd");
			return result;
		}
		
		/// <summary>
		/// Gathers a collection of InfoPath Form type extensions.
		/// </summary>
		/// <returns>A collection of extensions.</returns>
		public static CPList InfoPathExtensions()
		{
			CPList result = new CPList();
			result.Add("xsn");
			return result;
		}
		
		protected const string PATH_SEPARATOR = "__";
		
		public const string SharePointSiteSectionKey = "aSite";
		public const string SharePointLibrarySectionKey = "bLibrary";
		public const string SharePointListSectionKey = "cList";
		public const string NotificationInfoKey = "n_info";

		// these are kind filter checks, not singular file types
		// the individual file types exist in AdditionalProperties and are altered 
		// based off of base mime types when loaded
		public const string TypeFolder = "aFolder";
		public const string TypeFile = "bFile";
		public const string TypeDashboards = "bDashboards";

		public const string TypeExcel = "Excel";
		public const string TypePowerPoint = "PowerPoint";
		public const string TypeWord = "Word";
		public const string TypePDF = "PDF";
		public const string TypeZIP = "ZIP";
		public const string TypeCSV = "CSV";
		public const string TypeJson = "Json";

		// SharePoint Types
		public const string SPTypeSite = "Site";
		public const string SPTypeListItem = "ListItem";
		public const string SPTypeAnnouncements = "Announcements";
		public const string SPTypeAssetLibrary = "AssetLibrary";
		public const string SPTypeBlogCategories = "BlogCategories";
		public const string SPTypeBlogComments = "BlogComments";
		public const string SPTypeBlogPosts = "BlogPosts";
		public const string SPTypeContacts = "Contacts";
		public const string SPTypeDiscussionBoard = "DiscussionBoard";
		public const string SPTypeDocumentLibrary = "DocumentLibrary";
		public const string SPTypeEvents = "Events";
		public const string SPTypeGeneric = "Generic";
		public const string SPTypeIssueTracking = "IssueTracking";
		public const string SPTypeLinks = "Links";
		public const string SPTypePersonalDocumentLibrary = "PersonalDocumentLibrary";
		public const string SPTypePictureLibrary = "PictureLibrary";
		public const string SPTypePrivateDocumentLibrary = "PrivateDocumentLibrary";
		public const string SPTypeProjectTasks = "ProjectTasks";
		public const string SPTypeSurvey = "Survey";
		public const string SPTypeTasks = "Tasks";
		public const string SPTypeWikiPageLibrary = "WikiPageLibrary";
		public const string SPTypeXMLFormLibrary = "XMLFormLibrary";
		public const string SPTypeExternalList = "ExternalList";
		public const string SPTypeListPageLibrary = "ListPageLibrary";
		public const string SPTypeCustomList = "CustomList";
		public const string SPTypeGanttTasks = "GanttTasks";
		public const string SPTypeSurveys = "Surveys";
		public const string SPTypeItem = "Item";
		public const string SPTypeEvent = "Event";
		public const string SPTypeReservations = "Reservations";
		public const string SPTypeScheduleAndReservations = "Schedule and Reservations";
		public const string SPTypeSchedule = "Schedule";
		public const string SPTypeIssue = "Issue";
		public const string SPTypeAnnouncement = "Announcement";
		public const string SPTypeLink = "Link";
		public const string SPTypeContact = "Contact";
		public const string SPTypeMessage = "Message";
		public const string SPTypeTask = "Task";
		public const string SPTypePost = "Post";
		public const string SPTypeComment = "Comment";
		public const string SPTypeListPageLibraryItem = "ListPageLibraryItem";
		public const string SPTypeCustomListItem = "CustomListItem";
		public const string SPTypeDiscussion = "Discussion";
		public const string SPTypeGanttTask = "GantTask";
		public const string SPTypePictureLibraryItem = "PictureLibraryItem";
		public const string SPTypeWikiPageLibraryItem = "PageLibraryItem";
		public const string SPTypeXMLFormLibraryItem = "XMLFormLibraryItem";
		public const string SPTypeBlogCategory = "BlogCategory";

		// Google Types
		public const string GoogleTypeSpreadSheet = "GoogleSpreadSheet";
		public const string GoogleTypeDoc = "GoogleDoc";
		public const string GoogleTypeSlides = "GoogleSlides";
		public const string GoogleDriveMyDrive = "GoogleDriveMyDrive";
		public const string GoogleDriveSharedWithMe = "GoogleDriveSharedWithMe";
		public const string GoogleDriveStarred = "GoogleDriveStarred";
		public const string GoogleDriveTrash = "GoogleDriveTrash";

		public const string TypeImage = "Image";
		public const string TypeEmail = "Email";
		public const string TypeTextFile = "TextFile";
		public const string TypeAttachment = "Attachment";
		public const string TypeVideo = "Video";
		public const string TypeAudio = "Audio";
		public const string TypeASP = "ASP";
		public const string TypeHTML = "HTML";
		public const string TypeWiki = "Wiki";
		public const string TypeRTF = "RTF";
		public const string TypeRDL = "RDL";
		public const string TypeOneNote = "OneNote";
		public const string TypeOneNoteTableOfContents = "OneNote Table Of Contents";
		public const string TypeVisio = "Visio";
		public const string TypeInfoPath = "InfoPath";
		
		public const string TypeURLLink = "URLLink";
		public const string TypeRPlus = "RPlus";
		public const string TypeDashboard = "dashboard";
		public static string KindTypeFolder = "Folder";

		/// <summary>
		/// The key of the pending members for file permissions.
		/// </summary>
		private const string PendingMembersKey = "pendingMembers";

		/// <summary>
		/// Deprecated. Used to retrieve pending members for files
		/// </summary>
		private const string OldPendingMemberIdsKey = "pendingMemberIds";

		public const int FolderRefreshTokenErrorCodeKey = 500;
		public const string FolderRefreshTokenErrorKey = "RefreshTokenError";
		public const string FolderProviderNotFoundErrorKey = "ProviderNotFoundError";
		public const string FolderRefreshTokenErrorDocumentKey = "document";

		public const string FileNameKey = "name";
		public const string FileTypeKey = "type";
		
		private string _userId;

		public abstract string PathIdentifier { get; }
		/// <summary>
		/// If the instance is a folder type this parameter will return true, otherwise if it is a true file then false.
		/// </summary>
		public abstract bool IsFolder { get; }
		public abstract bool CopyEnabled { get; }
		public abstract bool DeleteEnabled { get; }
		public abstract bool MoveEnabled { get; }
		public abstract string MimeType { get; }
		public abstract long Size { get; }
		public abstract CPDateTime ModifiedDate { get; }
		public abstract bool IsInTrash { get; }
		public abstract string Author { get; }

		public abstract string ProviderOwnerName { get; }
		public abstract string ProviderOwnerGivenName { get; }
		public abstract string ProviderOwnerEmail { get; }
		public abstract string EmbedUrl { get; }
		public abstract string DownloadUrl { get; }
		public abstract string OpenUrl { get; }

		protected override string FallbackDocType => DocumentLink.DocumentTypeCloudFile;

		public CloudFile(CPJSONObject json, string providerId) : base(json)
		{
			ProviderId = providerId;
		}

		public CloudFile(string contextId, CPJSONObject json, string providerId) : base(contextId, json)
		{
			ProviderId = providerId;
		}

		/// <summary>
		/// With this overload the provider id is read from the JSON itself rather than passed in.
		/// </summary>
		public CloudFile(string contextId, CPJSONObject json) : base(contextId, json)
		{
			if (json != null)
				ProviderId = json.ResolveStringForKey("providerId");
		}

		public CloudFile(CPJSONObject json) : base(json)
		{
		}

		/// <summary>
		/// Lazily caches the first ancestor workspace id. When none is found the result stays null
		/// and lookup is retried on the next read.
		/// </summary>
		public virtual string UserId{
			get{
				if (_userId == null){
					// if null resolve the first one
					CPList allUserIds = ResolveAllAvailableAncestorWorkspaceIds();
					if (allUserIds != null && allUserIds.Count > 0)
						_userId = (string)allUserIds[0];
				}
				return _userId;
			}
		}

		/// <summary>
		/// Gets and sets an object's Provider ID
		/// </summary>
		/// <value>The provider ID.</value>
		public virtual string ProviderId {
		    get {
		        return ResolveStringForKey("providerId");
		    }
		    set {
		        SetValueForKey("providerId", value);
		    }
		}

		/// <summary>
		/// If true, indicates that the path to this file is no longer accessible.
		/// </summary>
		/// <value>If true stale path.</value>
		public bool FileNotFound { get;set; }

		public virtual bool DownloadEnabled {
			get { return false; }
		}
		public virtual bool PinEnabled()
		{
			return true;
		}

		/// <summary>
		/// Returns -1 when there is no usable modified date, so callers can tell a missing date
		/// from a real one.
		/// </summary>
		public double ModifiedDateInSeconds
		{
			get
			{
				if (ModifiedDate != null && !NativeDateUtility.DateIsNull(ModifiedDate.RawDate))
					return ModifiedDate.TimeInSeconds;
				
				return -1;
			}
		}
		
		public virtual string ResolveFilePath() {
			return PathIdentifier;
		}
		
		/// <summary>
		/// Keeps only the last "/" segment of the source path, for example "a/b/c.xlsx" becomes
		/// "c.xlsx", and appends it to this folder's path.
		/// </summary>
		public virtual string ResolveDestinationPathWithFile(CloudFile file) {
			string[] sourceFilePath = NativeStringUtility.Split(file.ResolveFilePath(), "/");
			string filename = sourceFilePath[sourceFilePath.Length -1];
			return ResolveFilePath() + "/" + filename;
		}

		public virtual bool IsValidDestination() {
			return true;
		}

		public virtual bool SupportsFolderSize {
			get { return false; }
		}

		/// <summary>
		/// Gets the section key for the file type
		/// </summary>
		/// <value>The section key.</value>
		public virtual string SectionKey {
			get {
				if (IsFolder)
					return TypeFolder;
				return TypeFile;
			}
		}

		public virtual string OriginalType {
			get { return Type; }
		}

		public virtual string Type
		{
			get
			{
				if (IsFolder)
					return TypeFolder;
				return GetFileType(Name, MimeType);
			}
		}


		public override string ResolveKind()
		{
			return Type;
		}


		/// <summary>
		/// Throws when filename is null, because it is lowercased before any check. Extensions are
		/// checked first, in this order, and the first match wins. The mime type is consulted only
		/// when no extension matches. One exception is a spreadsheet extension paired with a Google
		/// Sheets mime type. Returns an empty string when nothing matches.
		/// </summary>
		public static string GetFileType(String filename, string mimeType)
		{
			// Only the name is lowercased. Mime types are compared exactly, so "Application/PDF"
			// matches none of the lists.
			filename = filename.ToLower();
			string mimetype = mimeType;

			if (NameContainExtensionInList(filename, DocumentExtensions()))
				return TypeWord;
			// CSV and TSV are tested before the spreadsheet list, so they are never reported as
			// Excel.
			if (NativeStringUtility.EndsWith(filename, ".csv") || NativeStringUtility.EndsWith(filename, ".tsv"))
				return TypeCSV;
			
			if (NativeStringUtility.EndsWith(filename, ".json"))
				return TypeJson;
			
			// A file with an Excel-style extension but a Google Sheets mime type is reported as a
			// Google sheet, not Excel.
			if (NameContainExtensionInList(filename, SpreadsheetExtensions())) {
				if (mimetype != null && mimetype.Length > 0 && MimeTypeInList(mimetype, GoogleSheetMimeTypes()))
					return CloudFile.GoogleTypeSpreadSheet;
				return TypeExcel;
			}
			if (NameContainExtensionInList(filename, PresentationExtensions()))
				return TypePowerPoint;
			if (NameContainExtensionInList(filename, PdfExtensions()))
				return TypePDF;
			if (NameContainExtensionInList(filename, ReportPlusExtensions()))
				return TypeRPlus;
			if (NameContainExtensionInList(filename, ImageExtensions()))
				return TypeImage;
			if (NameContainExtensionInList(filename, ZipExtensions()))
				return TypeZIP;
			if (NameContainExtensionInList(filename, InfoPathExtensions()))
				return TypeInfoPath;
			if (NameContainExtensionInList(filename, VisioExtensions()))
				return TypeVisio;
			if (NameContainExtensionInList(filename, OneNoteExtensions()))
				return TypeOneNote;
			if (NameContainExtensionInList(filename, OneNoteTableOfContentExtensions()))
				return TypeOneNoteTableOfContents;
			if (NameContainExtensionInList(filename, RTFExtensions()))
				return TypeRTF;
			if (NameContainExtensionInList(filename, RDLExtensions()))
				return TypeRDL;
			if (NameContainExtensionInList(filename, WikiExtensions()))
				return TypeWiki;
			if (NameContainExtensionInList(filename, HTMLExtensions()))
				return TypeHTML;
			if (NameContainExtensionInList(filename, ASPExtensions()))
				return TypeASP;
			if (NameContainExtensionInList(filename, AudioExtensions()))
				return TypeAudio;
			if (NameContainExtensionInList(filename, VideoExtensions()))
				return TypeVideo;
			if (NameContainExtensionInList(filename, AttachmentExtensions()))
				return TypeAttachment;
			if (NameContainExtensionInList(filename, TextFileExtensions()))
				return TypeTextFile;
			if (NameContainExtensionInList(filename, EmailExtensions()))
				return TypeEmail;

			// Google mime types are tried before the office lists. A name with no known extension,
			// such as a native Google file, is typed here from its mime type.
			if (mimetype != null && mimetype.Length > 0) {
				// try google types
				if (MimeTypeInList(mimetype, GoogleSheetMimeTypes()))
					return CloudFile.GoogleTypeSpreadSheet;
				if (MimeTypeInList(mimetype, GoogleDocMimeTypes()))
					return GoogleTypeDoc;
				if (MimeTypeInList(mimetype, GoogleSlidesMimeTypes()))
					return CloudFile.GoogleTypeSlides;

				if (MimeTypeInList(mimetype, DocumentMimeTypes()))
					return TypeWord;
				if (MimeTypeInList(mimetype, SpreadsheetMimeTypes()))
					return TypeExcel;
				if (MimeTypeInList(mimetype, PresentationMimeTypes()))
					return TypePowerPoint;
				if (MimeTypeInList(mimetype, PdfMimeTypes()))
					return TypePDF;
				if (MimeTypeInList(mimetype, ImageMimeTypes()))
					return TypeImage;
			}
			// Callers get an empty string rather than null for an unknown type.
			return "";
		}

		virtual public string OpenInAppUrl
		{
			get;
		}

		virtual public CloudProviderType ProviderType
		{
			get { return CloudProviderType.NotSet; }
		}

		public virtual string ResourceVersionIdentifier
		{ 
			get; 
		}

		
		/// <summary>
		/// Matches only a dot followed by the extension at the end of the name. For example,
		/// "report.docx" matches "docx" but "mydocx" does not. Throws when list is null.
		/// </summary>
		public static bool NameContainExtensionInList(string name, CPList list)
		{
			int size = list.Count;
			for	(int i = 0; i < size; i++)
			{
				string extension = "." + (string)list[i];
				if (NativeStringUtility.EndsWith(name, extension))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Exact, case-sensitive comparison. Throws when name is null, so callers check for null
		/// before calling.
		/// </summary>
		public static bool MimeTypeInList(string name, CPList list)
		{
			int size = list.Count;
			for (int i = 0; i < size; i++)
			{
				string mimeType = (string)list[i];
				if (name.Equals(mimeType))
					return true;
			}
			return false;

		}

		/// <summary>
		/// Maps a Google-native mime type to the matching Open XML format used for export. Every
		/// other mime type, including null, returns null.
		/// </summary>
		public static string GetExportMimeType(string mimeType)
		{
			if (mimeType == null)
				return null;
			if (MimeTypeInList(mimeType, CloudFile.GoogleDocMimeTypes()))
				return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
			if (MimeTypeInList(mimeType, CloudFile.GoogleSheetMimeTypes()))
				return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
			if (MimeTypeInList(mimeType, CloudFile.GoogleSlidesMimeTypes()))
				return "application/vnd.openxmlformats-officedocument.presentationml.presentation";
			return null;
		}

		/// <summary>
		/// Extracts the SharePoint Path Identifier Component for the given pathIdentifier and componentIndex.
		/// 
		/// The componentIndex parameter should be SITE_PATH_IDENTIFIER_COMP_SITE | SITE_PATH_IDENTIFIER_COMP_LIST
		///	</summary>
		/// <param name="pathIdentifier">Path identifier.</param>
		/// <param name="componentIndex">Component index.</param>
		protected static string ExtractPathIdentifierComponent(string pathIdentifier, int componentIndex)
		{
			if (pathIdentifier == null)
				return null;
			if (!NativeStringUtility.Contains(pathIdentifier, PATH_SEPARATOR))
				return pathIdentifier;
			string [] components = NativeStringUtility.Split(pathIdentifier, PATH_SEPARATOR);
			if (components.Length != 2)
				return null;
			return components[componentIndex];
		}
		/// <summary>
		/// Google files map Office and Google types alike to Google app schemes. Other providers
		/// map only Office types. OneNote maps to "onenote" for any provider. Returns null for any
		/// other type.
		/// </summary>
		public static string GetMSOfficeUriSchemeName(CloudFile cloudFile)
		{
			if (CloudProviderTypeUtility.IsGoogle(cloudFile))
			{ 
				if (CloudFile.TypeExcel.Equals(cloudFile.Type) || CloudFile.GoogleTypeSpreadSheet.Equals(cloudFile.Type))
					return "googlesheets";
				if (CloudFile.TypeWord.Equals(cloudFile.Type) || CloudFile.GoogleTypeDoc.Equals(cloudFile.Type))
					return "googledocs";
				if (CloudFile.TypePowerPoint.Equals(cloudFile.Type) || CloudFile.GoogleTypeSlides.Equals(cloudFile.Type))
					return "googleslides";
			}
			else
			{
				if (CloudFile.TypeExcel.Equals(cloudFile.Type))
					return "ms-excel";
				if (CloudFile.TypeWord.Equals(cloudFile.Type))
					return "ms-word";
				if (CloudFile.TypePowerPoint.Equals(cloudFile.Type))
					return "ms-powerpoint";
			}

			if (CloudFile.TypeOneNote.Equals(cloudFile.Type) || CloudFile.TypeOneNoteTableOfContents.Equals(cloudFile.Type))
				return "onenote";

			return null;
		}
		
		/// <summary>
		/// OneNote links take no command prefix, so they get an empty string. Other types get the
		/// edit or view command, for example "ofe|u|" when openForEdit is true.
		/// </summary>
		public static string GetMSOfficeUriSchemaCommands(CloudFile cloudFile, bool openForEdit)
		{
			// onenote needs a special command thing associated with it
			if (!CloudFile.TypeOneNote.Equals(cloudFile.Type) && !CloudFile.TypeOneNoteTableOfContents.Equals(cloudFile.Type))
			{
				if (openForEdit)
					return "ofe|u|";
				return "ofv|u|";
			}
			return "";
		}


		/// <summary>
		/// Gets the shared edit link.
		/// </summary>
		/// <value>The shared edit link.</value>
		public virtual string SharedEditLink {
			get;
			set;
		}

		/// <summary>
		/// Gets the shared view link.
		/// </summary>
		/// <value>The shared view link.</value>
		public virtual string SharedViewLink {
			get;
			set;
		}

		public virtual ContentProperties ViewProperties {get;}
		public bool SupportsViewProperties {
			get {
				if (SectionKey != null){
					if (SectionKey.Equals(TypeFile) || SectionKey.Equals(TypeFolder))
						return true;
				}
				return false;
			}
		}

		public virtual void SetCloudFileOwnerInfo(CPJSONObject userInfo){}

		/// <summary>
		/// By default returns no embed url.
		/// </summary>
		public virtual string RetrieveEmbedUrl() {
			return null;
		}

		protected override bool CanTrack {
			get { return false; }
		}

		protected override Infragistics.ActivityTrackingBackingStore CreateNewBackingStoreObject (Infragistics.CPJSONObject json)
		{
			return null;
		}

		protected override Infragistics.ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId (string identifier)
		{
			return null;
		}

		protected override bool SupportsNamedPaths {
			get { return false; }
		}

		public virtual string LocationPath {
			get;
			set;
		}

		public void SetIsResendingNotification(bool value)
		{
			SetBoolProperty("n_resend", value, null);
		}

		/// <summary>
		/// Returns a list of notification children ids.
		/// </summary>
		/// <returns>The child document ids for key.</returns>
		/// <param name="key">Key.</param>
		public override CPList ChildDocumentIdsForKey(string key)
		{
			return null;
		}

		public override bool Shared { get { return false; } }

		/// <summary>
		/// By default, AlternateIdentifer just returns PathIdentifier. To be overwritten.
		/// </summary>
		public override string ResolvedAlternateIdentifer(){
			return PathIdentifier;
		}

		/// <summary>
		/// Gets the permissions type for this file.
		/// </summary>
		public string PermissionsType{
			get{ return ResolveStringForKey("permissionsType"); }
			set{ SetStringProperty("permissionsType", value, null); }
		}

		/// <summary>
		/// Gets the preapproved member ids to see this file.
		/// </summary>
		public CPList PreApprovedMemberIds{
			// Returns a new empty list when nothing is stored, never null. Changes to that empty
			// list are not saved unless it is assigned back.
			get{
				CPList members = ResolveListForKey("preApprovedMemberIds");
				if (members == null){
					members = new CPList();
				}
				return members;
			}
			set{
				SetListOfStringsProperty("preApprovedMemberIds", value, null);
			}
		}
		
		public CPList OldPendingMemberIds{
			get{
				CPList members = ResolveListForKey(CloudFile.OldPendingMemberIdsKey);
				if (members == null){
					members = new CPList();
				}
				return members;
			}
			set{
				SetListOfStringsProperty(CloudFile.OldPendingMemberIdsKey, value, null);
			}
		}

		/// <summary>
		/// Gets the ids of members who have pending permissions to see this file.
		/// </summary>
		public CPList PendingMemberIds{
			get{
				return ResolveChildListIds(PendingMembersKey);
			}
		}

		/// <summary>
		/// Checks both the current child list and the deprecated flat id list, so members stored by
		/// either form are still found.
		/// </summary>
		public bool HasPendingMember(string memberId){
			ActivityTrackingBackingStore member = ResolveChildListItembyId(PendingMembersKey, memberId, true);
			if (member != null && member.Identifier == memberId)
				return true;
			CPList deprecatedPendingMembers = OldPendingMemberIds;
			if (deprecatedPendingMembers != null && deprecatedPendingMembers.Contains(memberId))
				return true;
			return false;
		}

		/// <summary>
		/// Removes the member only from the current child list. Ids held under the deprecated key
		/// are left in place.
		/// </summary>
		public void DeletePendingMember(string memberId){
			ActivityTrackingBackingStore member = ResolveChildListItembyId(PendingMembersKey, memberId, true);
			if (member != null && member.Identifier == memberId)
				RemoveChildItemForProperty(PendingMembersKey, member, true, null);
		}

		/// <summary>
		/// Children under the pending-members key are built as CloudFilePermissions. All other keys
		/// fall back to the base class.
		/// </summary>
		protected override ActivityTrackingBackingStore CreateChildItemForProperty(string property, CPJSONObject store){
			if (property == CloudFile.PendingMembersKey)
				return new CloudFilePermissions(store);
			return base.CreateChildItemForProperty(property, store);
		}

		/// <summary>
		/// SharePoint items qualify only when IsSPFile accepts them or they are folders. Other
		/// providers qualify whenever the section key is file or folder.
		/// </summary>
		public bool SupportsFilePermissions{
			get{
				if (ProviderType == CloudProviderType.SharePoint){
					return (SharePointFile.IsSPFile(this)
						|| SectionKey.Equals(CloudFile.TypeFolder));
				}
				if (SectionKey != null){
					if (SectionKey.Equals(TypeFile) || SectionKey.Equals(TypeFolder))
						return true;
				}
				return false;
			}
		}
	}
}
