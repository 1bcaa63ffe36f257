using System;
using Infragistics;

namespace Infragistics
{
	/// <summary>
	/// Defines an custom OAuth provider implementation for access to Box. 
	/// </summary>
	public class BoxOAuthProvider : OAuthProvider {
		public BoxOAuthProvider(String contextId, OAuthKeys keys) : base(contextId, keys){
		}

		public BoxOAuthProvider(OAuthKeys keys) : base(keys){
		}
		
		public override String GetAuthURL() {
			return "https://account.box.com/api/oauth2/";
		}

		public override String GetTokenURL() {
			return "https://api.box.com/oauth2/";
		}

		/// <summary>
		/// Returns the Box specific URL used to sign-out.
		/// </summary>
		/// <returns>Logout URL.</returns>
		public override String GetLogoutUrl() {
			return ProviderLogoutUrl;
		}
		
		/// <summary>
		/// Static so sign-out can use the URL without a provider instance.
		/// </summary>
		public static String ProviderLogoutUrl { get { return "https://accounts.box.com/logout"; } }

        /// <returns>
	    /// Returns the cloud provider type for this OAuth provider.
	    /// </returns>
        public override CloudProviderType CloudProvider {
		    get { return CloudProviderType.Box;}
	    }
	}
}
