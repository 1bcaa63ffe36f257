/*
 * Models one SharePoint file built from its REST JSON. It is a non-folder that can be copied,
 * moved and deleted. Most members read keys from the backing JSON. Several are public static
 * helpers taking any CloudFile, so SharePointFolder can reuse the same view-property, owner-info,
 * in-app URL and download logic. ModifiedDate is parsed on first read and cached. SetOwnerInfo
 * writes owner values into the JSON, where the ProviderOwner getters in SharePointFileBase read
 * them back.
 */
using System;
namespace Infragistics
{
	public class SharePointFile : SharePointFileBase
	{
		/// <summary>
		/// Cached ModifiedDate result; it stays null when neither date key is present.
		/// </summary>
		private CPDateTime _mDate;

		/// <summary>
		/// Set on the first ModifiedDate read, so parsing runs once even when the result is null.
		/// </summary>
		private bool _mdateChecked;

		public SharePointFile(CPJSONObject json, string providerId) : base(json, providerId)
		{
		}

		public override bool IsFolder
		{
			get
			{
				return false;
			}
		}

		public override bool CopyEnabled
		{
			get
			{
				return true;
			}
		}

		public override bool DeleteEnabled
		{
			get
			{
				return true;
			}
		}

		public override bool DownloadEnabled
		{
			get
			{
				return IsDownloadEnabled(this);
			}
		}

		/// <summary>
		/// Download is allowed only for a non-folder whose odata.type is exactly "SP.File".
		/// </summary>
		public static bool IsDownloadEnabled(CloudFile file)
		{
			return !file.IsFolder && IsSPFile(file);
		}

		public override bool MoveEnabled
		{
			get
			{
				return true;
			}
		}

		public override long Size
		{
			get
			{
				// Length arrives as a string. A missing key gives 0; otherwise parsing is left to
				// TryParseLong.
				string val = ResolveStringForKey("Length");
				if (val != null)
				{
					return NativeRequestUtility.Utility().TryParseLong(val);
				}
				return 0L;
			}
		}

		public override string ResolveFilePath()
		{
			return ResolveStringForKey("ServerRelativeUrl");
		}

		/// <summary>
		/// Recognises identifiers made by the non-2013 branch of CreatePathIdentifier, which embeds
		/// GetFileByServerRelativePath(.
		/// </summary>
		public static bool IsFilePath(string path)
		{
			return NativeStringUtility.Contains(path, "/_api/web/GetFileByServerRelativePath(");
		}

		public override CPDateTime ModifiedDate
		{
			get
			{
				// LastModifiedTime is tried first, with a 7-digit fraction format.
				// TimeLastModified is the fallback, parsed with the plain RFC 3339 format.
				if (!_mdateChecked)
				{
					_mdateChecked = true;
					String datestr = ResolveStringForKey("LastModifiedTime");
					if (datestr != null)
					{
						_mDate = CPDateTime.CreateFromUTCTimeString(datestr, DateUtility.GetRFC3339FormatStringWithtMillisecondsDigits(7));
					}
					else
					{
						datestr = ResolveStringForKey("TimeLastModified");
						if (datestr != null)
						{
							_mDate = CPDateTime.CreateFromUTCTimeString(datestr, DateUtility.GetRFC3339FormatString());
						}
					}
				}
				return _mDate;
			}
		}

		public override string ResourceVersionIdentifier
		{
			get
			{
				return ResolveStringForKey("ETag");
			}
		}

		/// <summary>
		/// Unlike SharePointFileBase, which opens through the embed URL, a file opens at its
		/// EncodedAbsUrl.
		/// </summary>
		public override string OpenUrl
		{
			get
			{
				return ResolveStringForKey("EncodedAbsUrl");
			}
		}

		public override string OpenInAppUrl
		{
			get
			{
				return EncodeInAppUrl(this);
			}
		}

		/// <summary>
		/// Returns null unless the scheme, the document link (DownloadUrl, else LinkingUri) and
		/// ServerRelativeUrl are all non-empty and the decoded link contains the decoded
		/// server-relative path.
		/// </summary>
		public static string EncodeInAppUrl(CloudFile cloudFile)
		{
			string appScheme = CloudFile.GetMSOfficeUriSchemeName(cloudFile);
			string docLink = cloudFile.DownloadUrl != null ? cloudFile.DownloadUrl : cloudFile.ResolveStringForKey("LinkingUri");
			string serverRelativeUrl = cloudFile.ResolveStringForKey("ServerRelativeUrl");
			if (!(CPStringUtility.IsNullOrEmpty(appScheme) || CPStringUtility.IsNullOrEmpty(docLink) || CPStringUtility.IsNullOrEmpty(serverRelativeUrl)))
			{
				docLink = NativeRequestUtility.Utility().URLDecodeString(docLink);
				serverRelativeUrl = NativeRequestUtility.Utility().URLDecodeString(serverRelativeUrl);
				if (NativeStringUtility.Contains(docLink, serverRelativeUrl))
				{
					int serverRelativeUrlIndex = NativeStringUtility.IndexOf(docLink, serverRelativeUrl);
					if (serverRelativeUrlIndex > 0)
					{
						// trim out the excess host of the DocLink that dynamically changes based on location
						docLink = NativeStringUtility.Substring(docLink, 0, serverRelativeUrl.Length + serverRelativeUrlIndex);
					}
					return appScheme + ":" + NativeRequestUtility.Utility().EncodeMSOfficeNativeAppUrl(GetMSOfficeUriSchemaCommands(cloudFile, true), docLink);
				}
			}
			return null;
		}

		/// <summary>
		/// Share links are stored in the backing JSON, so later reads return what was set here.
		/// </summary>
		public override string SharedEditLink
		{
			get
			{
				return ResolveStringForKey("sharedEditLink");
			}
			set
			{
				SetValueForKey("sharedEditLink", value);
			}
		}

		public override string SharedViewLink
		{
			get
			{
				return ResolveStringForKey("sharedViewLink");
			}
			set
			{
				SetValueForKey("sharedViewLink", value);
			}

		}

		public override ContentProperties ViewProperties
		{
			get
			{
				return GetViewProperties(this);
			}
		}

		/// <summary>
		/// Builds the info-panel properties shared by files and folders. They include the owner
		/// from Author, the content type (the localized Folder label for folders), a location made
		/// of the localized SharePoint label plus owner name and email, and a location path taken
		/// from odata.id.
		/// </summary>
		public static ContentProperties GetViewProperties(CloudFile cloudFile)
		{
			ContentProperties props = new ContentProperties();

			if (!CPStringUtility.IsNullOrEmpty(cloudFile.Author))
			{
				props.Owner = cloudFile.Author;
			}
			if (cloudFile.IsFolder)
			{
				props.ContentType = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Folder);
			}
			else
			{
				props.ContentType = cloudFile.Type;
			}

			string providerOwnerName = cloudFile.ProviderOwnerName;
			string providerOwnerEmail = cloudFile.ProviderOwnerEmail;
			// A missing owner name or email adds a single space instead of a newline and the
			// value.
			props.ContentLocation = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.SharePoint) + (CPStringUtility.IsNullOrEmpty(providerOwnerName) ? " " : "\n" + providerOwnerName) + (CPStringUtility.IsNullOrEmpty(providerOwnerEmail) ? " " : "\n" + providerOwnerEmail);

			string locationPath = "";
			string odataId = cloudFile.ResolveStringForKey("odata.id");
			if (!CPStringUtility.IsNullOrEmpty(odataId))
			{
				string decodedurlMarker = "decodedurl='";
				if (NativeStringUtility.Contains(odataId, decodedurlMarker))
				{
					// Points just past the last decodedurl=' marker; the -1 and +1 cancel. For
					// example, an id ending decodedurl='/sites/a/Docs/f.docx') leaves
					// "/sites/a/Docs/f.docx')".
					int decodedurlIndex = NativeStringUtility.LastIndexOf(odataId, decodedurlMarker) + decodedurlMarker.Length - 1 + 1;
					locationPath = NativeStringUtility.Substring(odataId, decodedurlIndex, odataId.Length - decodedurlIndex);
				}
				// Cuts at the first occurrence of the item name and drops the slash before it, so
				// "/sites/a/Docs/f.docx')" with name f.docx becomes "/sites/a/Docs".
				if (NativeStringUtility.Contains(locationPath, cloudFile.Name))
				{
					int nameWithSlash = NativeStringUtility.IndexOf(locationPath, cloudFile.Name);
					locationPath = NativeStringUtility.Substring(locationPath, 0, nameWithSlash - 1);
				}
				if (!CPStringUtility.IsNullOrEmpty(locationPath))
				{
					// A leading slash is removed so the path joins after the account label, giving
					// "sites/a/Docs".
					if (NativeStringUtility.Substring(locationPath, 0, 1).Equals("/"))
					{
						locationPath = NativeStringUtility.Substring(locationPath, 1, locationPath.Length - 1);
					}
					// The result looks like "<given name>'s <account label>/sites/a/Docs". The
					// possessive prefix is omitted when no given name is stored.
					locationPath = (CPStringUtility.IsNullOrEmpty(cloudFile.ProviderOwnerGivenName) ? "" : cloudFile.ProviderOwnerGivenName + "'s ") + NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.SharePointAccount) + "/" + locationPath;
					props.LocationPath = locationPath;
				}
			}

			return props;
		}

		public override void SetCloudFileOwnerInfo(CPJSONObject userInfo)
		{
			SetOwnerInfo(this, userInfo);
		}

		/// <summary>
		/// Copies the display name (under the FileNameKey key), given_name and upn into this
		/// object's JSON. The ProviderOwner getters then read them back. A null userInfo throws
		/// here.
		/// </summary>
		public static void SetOwnerInfo(CloudFile cloudFile, CPJSONObject userInfo)
		{
			cloudFile.SetValueForKey("ProviderOwnerName", userInfo.ResolveStringForKey(FileNameKey));
			cloudFile.SetValueForKey("ProviderOwnerGivenName", userInfo.ResolveStringForKey("given_name"));
			cloudFile.SetValueForKey("ProviderOwnerEmail", userInfo.ResolveStringForKey("upn"));
		}

		public override string RetrieveEmbedUrl()
		{
			return DetermineEmbedUrl(this);
		}

		/// <summary>
		/// PDFs are embedded through OpenUrl; every other type uses EmbedUrl.
		/// </summary>
		public static string DetermineEmbedUrl(CloudFile cloudfile)
		{
			if (cloudfile.Type.Equals(TypePDF))
			{
				return cloudfile.OpenUrl;
			}
			return cloudfile.EmbedUrl;
		}

		public static bool IsSPFile(CloudFile cloudFile)
		{
			string odataType = cloudFile.ResolveStringForKey("odata.type");
			if (!CPStringUtility.IsNullOrEmpty(odataType) && odataType == "SP.File")
			{
				return true;
			}
			return false;
		}
	}
}
