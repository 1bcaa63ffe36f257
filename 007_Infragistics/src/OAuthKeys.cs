/*
 * Holds the five OAuth settings passed to the constructor in public, writable fields, with no
 * checks; any of them may be null.
 */
using System;

namespace Infragistics
{
	public class OAuthKeys
	{
		public String _clientID;
		public String _clientSecret;
		public String _redirectURL;
		public String _scope;
		public String _state;

		public OAuthKeys(String clientIdentifier, String secret, String redirectUrl, String authScope, String authState)
		{
			_clientID = clientIdentifier;
			_clientSecret = secret;
			_redirectURL = redirectUrl;
			_scope = authScope;
			_state = authState;
		}
	}
}
