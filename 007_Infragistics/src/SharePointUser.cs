/*
 * Thin read-only wrapper over a SharePoint user JSON record, exposing its login name, email and
 * title from the backing store.
 */
namespace Infragistics
{
	public class SharePointUser : BackingStoreObjectBase
	{
		public SharePointUser(CPJSONObject json) : base(json)
		{
		}

		public string LoginName
		{
			get
			{
				return ResolveStringForKey("LoginName");
			}
		}

		public string Email
		{
			get
			{
				return ResolveStringForKey("Email");
			}
		}

		public string Title
		{
			get
			{
				return ResolveStringForKey("Title");
			}
		}
	}
}
