/*
 * Wraps account JSON and reads the name, email, user id and realm id from fixed keys. The display
 * name falls back in order: given and family name together, then either one alone, then the email.
 */
namespace Infragistics
{
    public class QuickBooksUserInfo : CloudAccountUserInfo
    {
        public static readonly string UserIdProperty = "userid";

        public QuickBooksUserInfo(CPJSONObject json) :
            base(json.CloneJSON())
        {
        }


        /// <summary>
        /// For example, givenName Ann with familyName Lee gives "Ann Lee", familyName alone gives
        /// "Lee", and neither gives the email, which may itself be null.
        /// </summary>
        public override string GetDisplayName()
        {
            string first = GetFirstName();
            string last = ResolveStringForKey("familyName");
            if (CPStringUtility.IsNullOrEmpty(first))
            {
                if (CPStringUtility.IsNullOrEmpty(last))
                {
                    return GetEmail();
                }
                else
                {
                    return last;
                }
            }
            else
            {
                if (CPStringUtility.IsNullOrEmpty(last))
                {
                    return first;
                }
                else
                {
                    return first + " " + last;
                }
            }
        }

        public override string GetFirstName()
        {
            return ResolveStringForKey("givenName");
        }

        /// <summary>
        /// Holds the subject|realm value composed by QuickBooksRequests.
        /// </summary>
        public override string GetUserId()
        {
            return ResolveStringForKey(UserIdProperty);
        }

        public override string GetEmail()
        {
            return ResolveStringForKey("email");
        }

        public string GetRealmId()
        {
            return ResolveStringForKey(QuickBooksRequests.RealmIdProperty);
        }
    }
}
