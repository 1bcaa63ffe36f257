/*
 * Maps SharePoint content-class strings and file extensions to the content-type names used
 * elsewhere, and tells which of those names are list items. ResolveContentType handles sites,
 * lists and list items directly and passes document items to ResolveContentTypeFromExtension,
 * which checks CloudFile's extension lists in a fixed order.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
namespace Infragistics
{
	public
		class SharePointProviderUtility
	{
		public static string DiscoveryResource = "https://graph.microsoft.com";

		/// <summary>
		/// Matching ignores case because contentClass is lowercased first, and a null contentClass
		/// throws at that call. Unknown classes give "Generic" and the people class gives an empty
		/// string, so the two results differ.
		/// </summary>
		public static string ResolveContentType(string contentClass, string fileExtension)
		{
			contentClass = (contentClass).ToLower();
			switch (contentClass)
			{
				//Sites
				case "sts_web":
				case "sts_site":
				case "sts_listitem_300":
					return "Site";
				//Page Libraries
				case "sts_list_850":
					return "ListPageLibrary";
				case "sts_listitem_850":
					return "ListPageLibraryItem";
				//Document Libraries
				case "sts_list_documentlibrary":
					return "DocumentLibrary";
				//Documents
				case "sts_listitem_851":
				// Document items depend on the extension: "STS_ListItem_DocumentLibrary" with
				// "XLSX" becomes "Excel" if CloudFile.SpreadsheetExtensions() contains "xlsx".
				case "sts_listitem_documentlibrary":
					return ResolveContentTypeFromExtension(fileExtension);
				//Custom Lists
				case "sts_list": // from search response
				case "sts_list_genericlist": // from discovery
					return "CustomList";
				case "sts_listitem": // from search response
				case "sts_listitem_genericlist": // from discovery
					return "CustomListItem";
				//Links lists
				case "sts_list_links":
					return "Links";
				case "sts_listitem_links":
					return "Link";
				//Task Lists
				case "sts_list_tasks":
					return "Tasks";
				case "sts_listitem_tasks":
					return "Task";
				//Event Lists
				case "sts_list_events":
					return "Events";
				case "sts_listitem_events":
					return "Event";
				//Announcements Lists
				case "sts_list_announcements":
					return "Announcements";
				case "sts_listitem_announcements":
					return "Announcement";
				//Contacts Lists
				case "sts_list_contacts":
					return "Contacts";
				case "sts_listitem_contacts":
					return "Contact";
				//Discussion Lists
				case "sts_list_discussionboard":
					return "DiscussionBoard";
				case "sts_listitem_discussionboard":
					return "Discussion";
				//Issue Lists
				case "sts_list_issuetracking":
					return "IssueTracking";
				case "sts_listitem_issuetracking":
					return "Issue";
				//Gantt Lists
				case "sts_list_gantttasks":
					return "GanttTasks";
				case "sts_listitem_gantttasks":
					// IsListItemContentType matches the spelling "GantTask" exactly as written
					// here, so the two must change together.
					return "GantTask";
				//Survey Lists
				case "sts_list_survey":
					return "Surveys";
				case "sts_listitem_survey":
					return "Survey";
				//Picture Libraries
				case "sts_list_picturelibrary":
					return "PictureLibrary";
				case "sts_listitem_picturelibrary":
					return "PictureLibraryItem";
				//Page Libraries Wiki
				case "sts_list_webpagelibrary":
					return "WikiPageLibrary";
				case "sts_listitem_webpagelibrary":
					return "PageLibraryItem";
				//InfoPath/XML Forms Libraries
				case "sts_list_xmlform":
					return "XMLFormLibrary";
				case "sts_listitem_xmlform":
					return "XMLFormLibraryItem";
				//Posts
				case "sts_list_posts":
					return "BlogPosts";
				case "sts_listitem_posts":
					return "Post";
				//Categories
				case "sts_list_categories":
					return "BlogCategories";
				case "sts_listitem_categories":
					return "BlogCategory";
				//Comments
				case "sts_list_comments":
					return "BlogComments";
				case "sts_listitem_comments":
					return "Comment";
				//People
				case "urn:content-class:spspeople":
					return "";
				default:
					break;
			}
			return "Generic";
		}

		/// <summary>
		/// The extension is lowercased before lookup and must not be null. Checks run Excel,
		/// PowerPoint, Word, PDF and then ZIP, so an extension found in several lists takes the
		/// first match.
		/// </summary>
		public static string ResolveContentTypeFromExtension(string extension)
		{
			extension = (extension).ToLower();
			if (IsExcelExtension(extension))
			{
				return "Excel";
			}
			if (IsPowerPointExtension(extension))
			{
				return "PowerPoint";
			}
			if (IsWordExtension(extension))
			{
				return "Word";
			}
			if (IsPdfExtension(extension))
			{
				return "PDF";
			}
			if (IsCompressExtension(extension))
			{
				return "ZIP";
			}
			return "Generic";
		}

		/// <summary>
		/// Each Is*Extension helper is a plain membership test on the matching CloudFile list and
		/// does no case folding of its own.
		/// </summary>
		public static bool IsWordExtension(string extension)
		{
			return (CloudFile.DocumentExtensions()).Contains(extension);
		}

		public static bool IsExcelExtension(string extension)
		{
			return (CloudFile.SpreadsheetExtensions()).Contains(extension);
		}

		public static bool IsPowerPointExtension(string extension)
		{
			return (CloudFile.PresentationExtensions()).Contains(extension);
		}

		public static bool IsPdfExtension(string extension)
		{
			return (CloudFile.PdfExtensions()).Contains(extension);
		}

		public static bool IsCompressExtension(string extension)
		{
			return (CloudFile.ZipExtensions()).Contains(extension);
		}

		/// <summary>
		/// Compares exact, case-sensitive names produced by ResolveContentType. Item types such as
		/// PictureLibraryItem, PageLibraryItem and XMLFormLibraryItem return false, as do all
		/// document and container types.
		/// </summary>
		public static bool IsListItemContentType(string contentType)
		{
			switch (contentType)
			{
				case "ListPageLibraryItem":
				case "CustomListItem":
				case "Link":
				case "Task":
				case "Post":
				case "Event":
				case "Issue":
				case "Announcement":
				case "BlogCategory":
				case "Contact":
				case "Comment":
				case "Discussion":
				case "GantTask":
				case "Survey":
					return true;
			}
			return false;
		}
	}

}
