/*
 * Maps a DropboxAccessLevel value to the lowercase tag string that Dropbox's sharing API uses. Any
 * value other than the four handled returns null.
 */
namespace Infragistics
{
    public class DropboxAccessLevelString
    {
		public static string ConvertToString (DropboxAccessLevel accessLevel)
		{
			if (accessLevel == DropboxAccessLevel.Owner) {
				return "owner";
			} else if (accessLevel == DropboxAccessLevel.Editor) {
				return "editor";
			} else if (accessLevel == DropboxAccessLevel.Viewer) {
				return "viewer";
			} else if (accessLevel == DropboxAccessLevel.ViewerNoComment) {
				return "viewer_no_comment";
			} else {
				return null;
			}
		}
    }
}
