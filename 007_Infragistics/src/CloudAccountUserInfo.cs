/*
 * Base for account user records: each getter returns null, and a provider subclass overrides the
 * ones its JSON can answer.
 */
using System;


namespace Infragistics
{

    public class CloudAccountUserInfo : BackingStoreObjectBase
    {

        public CloudAccountUserInfo()
        {
        }

        public CloudAccountUserInfo(CPJSONObject json) : base(json)
        {
        }

        public virtual String GetEmail()
        {
            return null;
        }

        public virtual String GetDisplayName()
        {
            return null;
        }

        public virtual String GetFirstName()
        {
            return null;
        }

        public virtual String GetUserId()
        {
            return null;
        }

    }

}
