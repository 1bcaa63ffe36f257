/*
 * Wraps a site JSON object and exposes its webUrl value as a read-only property.
 */
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class SharePointSiteGraphObject: BackingStoreObjectBase
	{
		public SharePointSiteGraphObject(CPJSONObject json): base(json)
		{
		}

		public string WebUrl
		{
			get
			{
				return ResolveStringForKey("webUrl");
			}
		}
	}

}
