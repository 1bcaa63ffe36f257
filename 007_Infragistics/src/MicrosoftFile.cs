/*
 * Wraps one Microsoft Graph drive item JSON as a CloudFile, reading its name, size, dates, parent
 * reference and links from its keys. PathIdentifier joins the owner user id given to the
 * constructor with the item id, and the static ExtractOwnerUserId and ExtractItemId read
 * components of such an identifier back out. EncodeInAppUrl and GetViewProperties are static and
 * take any CloudFile; both parse the "path" inside "parentReference" by taking the text after its
 * first colon. SetOwnerInfo writes the ProviderOwner* keys that the matching getters and
 * GetViewProperties later read.
 */
using System;
using System.Web;

namespace Infragistics
{
	public class MicrosoftFile : CloudFile
	{
		public MicrosoftFile(CPJSONObject json, String ownerUserId, String providerId) : base(json, providerId)
		{
			//the owner might be a email address of a sharepoint shared item, or - might just be me
			_ownerUserId = ownerUserId;
		}
		
		/// <summary>
		/// Items carrying either a "folder" or a "package" object count as folders, which also
		/// turns off DownloadEnabled and selects the folder label in GetViewProperties.
		/// </summary>
		public override Boolean IsFolder
		{
			get { return this.ResolveObjectForKey("folder") != null || this.ResolveObjectForKey("package") != null; }
		}

		public override Boolean CopyEnabled { get { return true; } }
		public override Boolean DeleteEnabled { get { return true; } }

		public override Boolean DownloadEnabled { get { return IsDownloadEnabled(this); } }
		/// <summary>
		/// True only for non-folders; being static, the same rule can be applied to any CloudFile.
		/// </summary>
		public static Boolean IsDownloadEnabled(CloudFile file) { 
			return file.IsFolder == false; //folders not yet supported
		}
		
		

		public override Boolean MoveEnabled { get { return true; } }


		public override string Name
		{
			get { return ResolveStringForKey(FileNameKey); }
		}
		/// <summary>
		/// Null when the item has no "id"; otherwise owner id, PATH_SEPARATOR and item id, whose
		/// components 0 and 1 are what ExtractOwnerUserId and ExtractItemId ask for.
		/// </summary>
		public override string PathIdentifier
		{
			get {
				String pid = InternalPathIdentifier;
				if (pid != null)
				{
					return this._ownerUserId + PATH_SEPARATOR + pid;
				}
				return null;
			}
		}

		public String ParentPathIdentifier {
			get {
				CPJSONObject parentRef = ResolveJSONForKey("parentReference");
				if (parentRef != null)
				{
					return parentRef.ResolveStringForKey("id");
				}
				return null;
			}
		}

		public virtual String InternalPathIdentifier
		{
			get
			{
				return ResolveStringForKey("id");
			}
		}
		private String _ownerUserId;
		
		/// <summary>
		/// If component 0 equals the whole input string, null is returned instead of that string.
		/// </summary>
		public static String ExtractOwnerUserId(String pathIdentifier)
		{
			String userId = ExtractPathIdentifierComponent(pathIdentifier, 0);
			if (userId != null && userId == pathIdentifier)
			{
				return null;
			}
			return userId;
		}

		public static String ExtractItemId(String pathIdentifier)
		{
			return ExtractPathIdentifierComponent(pathIdentifier, 1);
		}
		
		public override long Size { get { return ResolveLongForKey("size"); } }

		private CPDateTime _mDate;
		private Boolean _mdateChecked;
		/// <summary>
		/// Parsed only once, because _mdateChecked is set before parsing, so a missing or
		/// unparseable value is not retried and the getter keeps returning null. "LastModifiedTime"
		/// is read with seven fraction digits; otherwise "lastModifiedDateTime" is used.
		/// </summary>
		public override CPDateTime ModifiedDate
		{
			get
			{
				if (_mdateChecked == false)
				{
					_mdateChecked = true;
					String dt = ResolveStringForKey("LastModifiedTime");
					if (dt != null)
					{
						_mDate = CPDateTime.CreateFromUTCTimeString(dt, DateUtility.GetRFC3339FormatStringWithtMillisecondsDigits(7));
					}
					else
					{
						dt = ResolveStringForKey("lastModifiedDateTime");
						if (dt != null)
						{
							var dateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ";
							// The reference pattern has 20 characters; a longer value is taken to
							// carry a dot plus fraction digits, so a 24-character value gives 24 -
							// 20 - 1 = 3 digits. A value shorter than 20 characters leaves the
							// date null.
							if (dt.Length > dateTimeFormat.Length)
							{
								var millisecondsDigitsLength = dt.Length - dateTimeFormat.Length - 1;
								_mDate = CPDateTime.CreateFromUTCTimeString(dt, DateUtility.GetRFC3339FormatStringWithtMillisecondsDigits(millisecondsDigitsLength));
							}
							else if (dt.Length == dateTimeFormat.Length)
							{
								_mDate = CPDateTime.CreateFromUTCTimeString(dt, DateUtility.GetRFC3339FormatString());
							}



						}
					}
				}
				return _mDate;
			} 
		}
		public override String MimeType { get { return null; } }
		public override bool IsInTrash { get { return false; } }

		/// <summary>
		/// Reads createdBy.user.displayName through a key path.
		/// </summary>
		public override string Author {
			get {
				CPList keys = new CPList();
				keys.Add("createdBy");
				keys.Add("user");
				keys.Add("displayName");
				return ResolveStringForKeyPath(keys);
			}
		}

		public override String ProviderOwnerName {
			get {
				return ResolveStringForKey("ProviderOwnerName");
			}
		}
		public override String ProviderOwnerGivenName {
			get {
				return ResolveStringForKey("ProviderOwnerGivenName");
			}
		}
		public override String ProviderOwnerEmail {
			get {
				return ResolveStringForKey("ProviderOwnerEmail");
			}
		}

		public override String EmbedUrl { get { return null; } }
		public override string DownloadUrl { get { return ResolveStringForKey("@microsoft.graph.downloadUrl"); } }

		public override String OpenUrl { get { return ResolveStringForKey("webUrl"); } }

		public override bool SupportsFolderSize { get { return true; } }

		/// <summary>
		/// Returns the drive id from "parentReference", not a folder path.
		/// </summary>
		public override string ResolveFilePath()
		{
			return this.ResolveJSONForKey("parentReference").ResolveStringForKey("driveId");
		}

		public override string ResolveDestinationPathWithFile(CloudFile file)
		{
			// we need to give Microsoft the folder and they will determine the drive for it.  So just return the path identifier (which doesn't include a drive id)
			return PathIdentifier;
		}
		public override CloudProviderType ProviderType { get { return CloudProviderType.Microsoft; } }

		public override String OpenInAppUrl { get { return EncodeInAppUrl(this, PathIdentifier); } }

		/// <summary>
		/// Returns null unless the Office scheme, OpenUrl and parentReference.path are all present.
		/// A URL containing "_layout" is cut there and gets "Documents/"; any other URL is replaced
		/// by the consumer OneDrive base plus the owner id, and only that branch URL-decodes the
		/// path. Then the path text after its first colon, a slash if missing, and the file name
		/// are appended; for "/drive/root:/A/B" the colon is at 11, so "/A/B" is added. With no
		/// colon, IndexOf gives -1, the increment makes it 0, and the whole path is used.
		/// </summary>
		public static string EncodeInAppUrl(CloudFile cloudFile, string pathIdentifier)
		{
			String scheme = GetMSOfficeUriSchemeName(cloudFile);
			String url = cloudFile.OpenUrl;
			String userId = ExtractOwnerUserId(pathIdentifier);
			if (scheme != null && url != null)
			{

				int found = NativeStringUtility.IndexOf(url, "_layout");
				
				
				var keys = new CPList();
				keys.Add("parentReference");
				keys.Add("path");
				String path = ((CloudFile)cloudFile).ResolveStringForKeyPath(keys);
				
				if (path != null)
				{
					if (found >= 0)
					{
						//look for documents - the parent/webUrl has a "_layout in it"
						url = NativeStringUtility.Substring(url, 0, found) + "Documents/";
					}
					else{
						//this is a consumer onedrive file
						url = "https://d.docs.live.net/" + userId;
						path = NativeRequestUtility.Utility().URLDecodeString(path);
					}

					int index = NativeStringUtility.IndexOf(path, ":");
					index++; //start with the slash;
					url += NativeStringUtility.Substring(path, index, path.Length - index);
					
					//add the file name
					if (! NativeStringUtility.Substring(url, url.Length - 1, 1).Equals("/"))
					{
						url += "/";
					}
					url += cloudFile.Name;
					return scheme + ":" + NativeRequestUtility.Utility().EncodeMSOfficeNativeAppUrl(GetMSOfficeUriSchemaCommands(cloudFile, true), url);
				}
			}

			return null;
		}

		public override string SharedEditLink { get { return ResolveStringForKey("sharedEditLink"); } set { SetValueForKey("sharedEditLink", value); } }
		public override string SharedViewLink { get { return ResolveStringForKey("sharedViewLink"); } set { SetValueForKey("sharedViewLink", value); } }
		public override ContentProperties ViewProperties
		{
			get
			{
				return GetViewProperties(this);
			}
		}

		/// <summary>
		/// Owner is set only when Author is non-empty, ContentType is the localized folder label or
		/// the file's Type, and ContentLocation and LocationPath come from parentReference and the
		/// ProviderOwner* keys filled by SetOwnerInfo.
		/// </summary>
		public static ContentProperties GetViewProperties(CloudFile cloudFile)
		{
			var keys = new CPList();

			//if the owner is populated, the first row is owner, the second row is creation date, and the third row is the last modified date
			ContentProperties properties = new ContentProperties();
			if (!CPStringUtility.IsNullOrEmpty(cloudFile.Author))
			{
				properties.Owner = cloudFile.Author;
			}
			
			//the third row is the type of file or mime type
			if (cloudFile.IsFolder)
			{
				properties.ContentType = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Folder);
			}
			else
			{
				properties.ContentType = cloudFile.Type;
			}


			keys.Clear();

			//Below are the pieces of data that we need to get for the content location and path
			String name = cloudFile.ProviderOwnerName;
			String email = cloudFile.ProviderOwnerEmail;

			keys.Add("parentReference");
			keys.Add("driveType");
			String driveType = cloudFile.ResolveStringForKeyPath(keys);
			// The drive type is compared after ToLower, so "Business" and "business" both select
			// the business label.
			if (!CPStringUtility.IsNullOrEmpty(driveType) && driveType.ToLower() == "business")
			{
				properties.ContentLocation = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.OneDriveForBusiness);
			}
			else
			{
				// Name and email each go on their own line after the OneDrive label; a missing one
				// adds a single space instead.
				properties.ContentLocation = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.OneDrive) + (CPStringUtility.IsNullOrEmpty(name) ? " " : "\n" + name) + (CPStringUtility.IsNullOrEmpty(email) ? " " : "\n" + email);
			}


			keys.Clear();

			keys.Add("parentReference");
			keys.Add("path");

			String path = cloudFile.ResolveStringForKeyPath(keys);
			var tempPathStr = "";

			// Same colon rule as EncodeInAppUrl, but the result is always URL-decoded;
			// "/drive/root:" leaves an empty string, so LocationPath ends up as just the account
			// label and a trailing slash.
			if(! CPStringUtility.IsNullOrEmpty(path)){
				int index = NativeStringUtility.IndexOf(path, ":");
				index++; //start with the character after the colon for the path
				tempPathStr += NativeStringUtility.Substring(path, index, path.Length - index);
				tempPathStr = NativeRequestUtility.Utility().URLDecodeString(tempPathStr);
			}
			
			// Only one leading slash is removed.
			if(! CPStringUtility.IsNullOrEmpty(tempPathStr) && NativeStringUtility.Substring(tempPathStr, 0,1).Equals("/")){
				//  remove the leading slash if present
				tempPathStr = NativeStringUtility.Substring(tempPathStr, 1, tempPathStr.Length - 1);
			}

			//Prepend the given name phrase to the locationPathString
			tempPathStr = (CPStringUtility.IsNullOrEmpty(cloudFile.ProviderOwnerGivenName) ? "" : cloudFile.ProviderOwnerGivenName + "'s ") + NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.OneDriveAccount) + "/" + tempPathStr;
			properties.LocationPath = tempPathStr;

			return properties;
		}

		public override void SetCloudFileOwnerInfo(CPJSONObject userInfo)
		{
			SetOwnerInfo(this, userInfo);
		}

		/// <summary>
		/// 0 for items without a "folder" object, including "package" items that IsFolder still
		/// counts as folders.
		/// </summary>
		public int ChildCount
		{
			get
			{
				var folder = ResolveJSONForKey("folder");
				if (folder == null)
				{
					return 0;
				}
				// Reads "childCount" from inside "folder"; 0 when the key is absent there.
				if (!folder.ContainsKey("childCount"))
				{
					return 0;
				}
				return folder.ResolveIntegerForKey("childCount");
			}
		}
		
		/// <summary>
		/// The email falls back to "userPrincipalName" only when "mail" is null, matching the
		/// null-only fallback in MicrosoftAccountUserInfo.GetEmail.
		/// </summary>
		public static void SetOwnerInfo(CloudFile cloudFile, CPJSONObject userInfo)
		{
			cloudFile.SetValueForKey("ProviderOwnerName", userInfo.ResolveStringForKey("displayName"));
			cloudFile.SetValueForKey("ProviderOwnerGivenName", userInfo.ResolveStringForKey("givenName"));
			cloudFile.SetValueForKey("ProviderOwnerEmail", userInfo.ResolveStringForKey("mail") != null ? userInfo.ResolveStringForKey("mail") : userInfo.ResolveStringForKey("userPrincipalName"));
		}
	}
}
