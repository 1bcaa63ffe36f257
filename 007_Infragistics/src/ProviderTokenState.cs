/*
 * Mirrors a TokenState into this provider's JSON store: InitProvider keeps the token state and
 * copies every key of its JSON onto this object. Provider, Name, SubTitle and Identifier are then
 * read from the token state rather than from the copied keys. Calling the public UpdateTokenState
 * again re-copies the keys, sending the data sources key through SetObjectProperty instead of a
 * plain value set.
 */
using System;
using System.Collections.Generic;

namespace Infragistics
{
	/// <summary>
	/// Bridging class for TokenState, inherits from ProviderBase
	/// </summary>
	public class ProviderTokenState : ProviderBase
	{
		public static String TypeName = "TokenState";
		private CPList _tokenStateChildrenKeys;

		private TokenState _tokenState;
		public ProviderTokenState()
		{
			SetValueForKey("type", TypeName);
		}
		public ProviderTokenState(TokenState tokenState)
		{
			InitProvider(tokenState);
		}
		public ProviderTokenState(CPJSONObject json)
		{
			var tokenState = new TokenState();
			tokenState.LoadJSON(json);
			InitProvider(tokenState);
		}

		protected void InitProvider(TokenState tokenState)
		{
			_tokenState = tokenState;
			_tokenStateChildrenKeys = new CPList();
			_tokenStateChildrenKeys.Add(Infragistics.TokenState.DataSourcesKey);
			UpdateTokenState(false);
		}
		public TokenState TokenState
		{
			get
			{
				return _tokenState;
			}
		}
		/// <summary>
		/// With updateLedger false, as InitProvider uses, every key goes through SetValueForKey;
		/// with true, only keys in _tokenStateChildrenKeys, which holds just DataSourcesKey, use
		/// SetObjectProperty. Does nothing when no token state is set.
		/// </summary>
		private void UpdateTokenState(Boolean updateLedger)
		{
			if (_tokenState != null)
			{
				System.Collections.Generic.Dictionary<string, object> jsonObject = _tokenState.GetJSON().JSONObject;
				CPList keys = NativeJSONUtility.GetKeys(jsonObject);
				for (int i = 0, count = keys.Count; i < count; i++)
				{
					string key = (string)keys[i];
					if (updateLedger && _tokenStateChildrenKeys.Contains(key))
					{
						SetObjectProperty(key, jsonObject[key]);
					}
					else
					{
						SetValueForKey(key, jsonObject[key]);
					}
				}
				
			}
		}
		public void UpdateTokenState()
		{
			UpdateTokenState(true);
		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json)
		{
			return new ProviderTokenState(json);
		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier)
		{
			return new ProviderTokenState() { Identifier = identifier };
		}

		public override CloudProviderType Provider
		{
			get
			{
				return this.TokenState.Provider;
			}
		}
		/// <summary>
		/// Tries the user info's "title", then its display name, then the text of the email before
		/// the first "@"; null when there is no user info or none of these is found.
		/// </summary>
		public override String Name {
			get
			{
				if (this.TokenState.UserInfo == null)
				{
					return null;
				}

				//check the title in case the user has change it for us
				String title = this.TokenState.UserInfo.ResolveStringForKey("title");
				if (title != null)
				{
					return title;
				}

				title = this.TokenState.UserInfo.GetDisplayName();
				if (title != null)
				{
					return title;
				}

				//this is to satisfy the data ledger added the get for bridge object
				String email = this.TokenState.UserInfo.GetEmail();
				if (email != null)
				{
					if (NativeStringUtility.Contains(email, "@"))
					{
						email = NativeStringUtility.Split(email, "@")[0];
					}
					return email;
				}

				return null;
			}
		}
		public override String SubTitle
		{
			get
			{
				if (this.TokenState.UserInfo != null)
				{
					return this.TokenState.UserInfo.GetEmail();
				}
				return null;
			}
		}
		/// <summary>
		/// Returns the token state's AdditionalIdentifier whenever a token state is set, so a value
		/// given to the setter is read back only when none is set.
		/// </summary>
		public override String Identifier
		{
			get
			{
				if (this.TokenState != null)
				{
					return this.TokenState.AdditionalIdentifier;
				}
				return base.Identifier;
			}
			set
			{
				base.Identifier = value;
			}
		}

	}
}
