/*
 * Maps a Dropbox account JSON object onto the CloudAccountUserInfo accessors for display name,
 * email and user id.
 */
namespace Infragistics
{
    public class DropboxAccountUserInfo : CloudAccountUserInfo
    {
        #region Methods

        public DropboxAccountUserInfo(CPJSONObject json) : base(json)
        {
        }

        #endregion

        #region Senders

        /// <summary>
        /// Reads a nested value through a key path, so {"name":{"display_name":"X"}} yields "X".
        /// </summary>
        public override string GetDisplayName()
        {
            var keyPath = new CPList();
            keyPath.Add("name");
            keyPath.Add("display_name");
            return ResolveStringForKeyPath(keyPath);
        }

        public override string GetEmail()
        {
            return ResolveStringForKey("email");
        }

        /// <summary>
        /// The user id comes from "account_id".
        /// </summary>
        public override string GetUserId()
        {
            return ResolveStringForKey("account_id");
        }

        #endregion
    }
}
