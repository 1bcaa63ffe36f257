/*
 * Lists the strings used as localization keys or default text for drive sections, document kinds,
 * file property labels, account and service names, and path search messages.
 */
using System;
namespace Infragistics
{
public class RequestsLocalizationKeys
{
	/// <summary>
	/// Fields are public static and not readonly, so any code can reassign them at runtime and
	/// every reader then sees the new value.
	/// </summary>
	public static string MyDrive = "MyDrive";
	public static string SharedWithMe = "SharedWithMe";
	public static string Starred = "Starred";
	public static string Trash = "Trash";
	public static string SharedDrives = "SharedDrives";
	/// <summary>
	/// Unlike MyDrive and SharedWithMe above, these two hold spaced display text.
	/// </summary>
	public static string MyDriveFolderName = "My Drive";
	public static string SharedWithMeFolderName = "Shared With Me";
	public static string Word = "Word";
	public static string Excel = "Excel";
	public static string PowerPoint = "PowerPoint";
	public static string Docs = "Docs";
	public static string Sheets = "Sheets";
	public static string Slides = "Slides";
	public static string OneNote = "OneNote";
	public static string GoogleDoc = "Google Doc";
	public static string GoogleSheet = "Google Sheet";
	public static string GoogleSlide = "Google Slide";
	/// <summary>
	/// Several values from here on contain spaces, e.g. FileType is "File Type", so a value cannot
	/// be derived from its field name.
	/// </summary>
	public static string Owner = "Owner";
	public static string Type = "Type";
	public static string FileType = "File Type";
	public static string Folder = "Folder";
	public static string FilePath = "File Path";
	public static string FolderPath = "Folder Path";
	public static string FileLocation = "File Location";
	public static string LocationPath = "Location Path";
	public static string OneDriveAccount = "OneDrive Account";
	public static string SharePointAccount = "SharePoint Account";
	public static string DropboxAccount = "Dropbox Account";
	public static string BoxAccount = "Box Account";
	public static string GoogleAccount = "Google Account";
	public static string OneDrive = "OneDrive";
	public static string OneDriveForBusiness = "OneDrive For Business";
	public static string SharePoint = "SharePoint";
	public static string Dropbox = "Dropbox";
	public static string Box = "Box";
	public static string Google = "Google";
	/// <summary>
	/// Unlike the others these are phrases, and SearchingForPath ends with an ellipsis.
	/// </summary>
	public static string PathNotFound = "Path not found";
	public static string SearchingForPath = "Searching for path ...";
	public static string ShowProgressIcon = "ShowProgressIcon";
}
}
