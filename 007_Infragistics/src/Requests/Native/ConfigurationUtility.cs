/*
 * Turns the first provider entry matching a name into OAuthKeys.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Requests.Native
{
	public class ConfigurationUtility
	{
		public static OAuthKeys GetKeysForProvider(string provider, IEnumerable<Dictionary<string, string>> providers)
		{
			if (providers != null && !string.IsNullOrEmpty(provider))
			{
				// Matches providerId case-insensitively, e.g. "Google" finds an entry whose
				// providerId is "google"; entries without providerId are skipped and the first
				// match wins.
				var oauthProvider = providers.FirstOrDefault(p => p.ContainsKey("providerId") && p["providerId"].ToLower() == provider.ToString().ToLower());
				if (oauthProvider != null)
				{
					return new OAuthKeys(
						GetValue(oauthProvider, "ClientId"),
						GetValue(oauthProvider, "ClientSecret"),
						GetValue(oauthProvider, "RedirectUri"),
						GetValue(oauthProvider, "Scope"),
						GetValue(oauthProvider, "State"));
				}
			}

			// Also null for a null list or a null or empty name; fields missing from a matching
			// entry become empty strings through GetValue.
			return null;
		}

		private static string GetValue(Dictionary<string, string> item, string key)
		{
			if (!item.ContainsKey(key))
			{
				return string.Empty;
			}

			return item[key];
		}
	}
}
