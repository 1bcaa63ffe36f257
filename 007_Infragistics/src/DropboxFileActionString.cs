/*
 * Maps each DropboxFileAction value to the tag string Dropbox's sharing API uses for that action,
 * returning null for any value not listed. The sharing metadata request sends these strings in its
 * actions list, and DropboxFilePermissions compares them with the action tags in a reply.
 */
namespace Infragistics
{
    public class DropboxFileActionString
    {
		public static string ConvertToString (DropboxFileAction fileAction)
		{
			if (fileAction == DropboxFileAction.DisableViewerInfo) {
				return "disable_viewer_info";
			} else if (fileAction == DropboxFileAction.EditContents) {
				return "edit_contents";
			} else if (fileAction == DropboxFileAction.EnableViewerInfo) {
				return "enable_viewer_info";
			} else if (fileAction == DropboxFileAction.InviteViewer) {
				return "invite_viewer";
			} else if (fileAction == DropboxFileAction.InviteViewerNoComment) {
				return "invite_viewer_no_comment";
			} else if (fileAction == DropboxFileAction.Unshare) {
				return "unshare";
			} else if (fileAction == DropboxFileAction.RelinquishMembership) {
				return "relinquish_membership";
			} else if (fileAction == DropboxFileAction.CreateEditLink) {
				return "create_edit_link";
			} else if (fileAction == DropboxFileAction.CreateViewLink) {
				return "create_view_link";
			} else {
				return null;
			}
		}
    }
}
