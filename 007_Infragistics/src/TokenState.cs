/*
 * Holds one account's OAuth token, user info, provider type and data-source assignments, converts
 * them to and from JSON, and coordinates token refresh. The first request to call RefreshToken
 * starts a single refresh from the request factory, and later ones wait in a lock-guarded queue.
 * When RefreshSuccess or RefreshError runs, the queue is drained in one step and each waiting
 * request is either re-executed with this state or failed with the error.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class TokenState: OAuthTokenStateCallback
	{
		/// <summary>
		/// The default constructor uses a TokenStateRefreshFactory, and the other constructor
		/// accepts any factory. If this field is null, the RequestFactory getter recreates the
		/// default factory.
		/// </summary>
		private IRequestFactory _requestFactory;

		private string _contextId;

		public static readonly string DataSourcesKey = "dataSources";

		private static readonly string IsLoginKey = "isLogin";

		private CPList _queuedRequests = null;

		private IRequest _refreshTokenRequest = null;

		public TokenState()
		{
			_requestFactory = new TokenStateRefreshFactory();
			DataSources = new CPList();
		}

		public string ContextId
		{
			get
			{
				return _contextId;
			}
			// Only a TokenStateRefreshFactory receives the new context, which its ResolveKeys then
			// uses; any other factory is left unchanged.
			set
			{
				_contextId = value;
				if (_requestFactory != null)
				{
					if (_requestFactory is TokenStateRefreshFactory)
					{
						((TokenStateRefreshFactory)_requestFactory).ContextId = value;
					}
				}
			}
		}

		public TokenState(IRequestFactory requestFactory)
		{
			_requestFactory = requestFactory;
			DataSources = new CPList();
		}

		public string AdditionalIdentifier
		{
			get;
			set;
		}

		public IRequestFactory RequestFactory
		{
			get
			{
				if (_requestFactory == null)
				{
					_requestFactory = new TokenStateRefreshFactory();
					((TokenStateRefreshFactory)_requestFactory).ContextId = ContextId;
				}
				return _requestFactory;
			}
		}

		public virtual void RefreshToken(OAuthRequestBase request, bool elevated)
		{
			if (RequestFactory == null)
			{
				//this is definitely an error but we cannot call the request's Error() method because the request would stay alive forever (retained by this object)
				return;
			}
			// Only the request that creates the queue gets true, so one refresh runs per batch.
			// Later calls just add themselves and wait for RefreshSuccess or RefreshError.
			if (EnqueueRequest(request))
			{
				_refreshTokenRequest = RequestFactory.CreateRefreshRequest(this, request.Provider, this, elevated);
				_refreshTokenRequest.Execute();
			}
		}

		/// <summary>
		/// Creating the queue and adding to it happen as one step inside the lock, so two threads
		/// cannot both see an empty queue and both start a refresh.
		/// </summary>
		protected bool EnqueueRequest(IOAuthRequest request)
		{
			bool needsExecute = false;
			NativeThreadUtility.Lock(this, new ExecutionBlock(() =>
			{
				if (_queuedRequests == null)
				{
					_queuedRequests = new CPList();
					needsExecute = true;
				}
				_queuedRequests.Add(request);
				return;
			}));
			return needsExecute;
		}

		/// <summary>
		/// Swaps the queue out under the lock and resets it to null, so a request that calls
		/// RefreshToken while the batch is being handled starts a new refresh instead of joining
		/// this one. Returns null when nothing was queued.
		/// </summary>
		private CPList ProcessQueuedRequests()
		{
			CPList copy = null;
			NativeThreadUtility.Lock(this, new ExecutionBlock(() =>
			{
				if (_queuedRequests != null)
				{
					copy = new CPList();
					int count = _queuedRequests.Count;
					for (int i = 0; i < count; i++)
					{
						copy.Add(_queuedRequests[i]);
					}
					_queuedRequests = null;
				}
				return;
			}));
			return copy;
		}

		/**
		* @abstract updated token state
		*/
		public
			void FoundTokenState(TokenState tokenState)
		{
			// The passed token state is not read; the waiting requests are re-run against this
			// instance.
			RefreshSuccess();
		}

		/**
		* @abstract called when the refresh is successful
		*/
		public
			virtual

			void RefreshSuccess()
		{
			_refreshTokenRequest = null;
			CPList queued = ProcessQueuedRequests();
			if (queued != null)
			{
				int count = queued.Count;
				for (int i = 0; i < count; i++)
				{
					IOAuthRequest queuedRequest = (IOAuthRequest)queued[i];
					queuedRequest.TokenState = this;
					queuedRequest.Execute();
				}
			}
		}

		/**
		* called when the refresh does not succeed
		* 
		* @param error 
		*/
		public void RefreshError(CloudError error)
		{
			_refreshTokenRequest = null;
			CPList queued = ProcessQueuedRequests();
			if (queued != null)
			{
				int count = queued.Count;
				for (int i = 0; i < count; i++)
				{
					((IOAuthRequest)queued[i]).Error(error);
				}
			}
		}

		/**
		* abstract method, called when the we cannot get a tokenState
		* 
		* @param error 
		*/
		public
			void TokenStateError(CloudError error)
		{
			RefreshError(error);
		}

		/**
		* public for `MetadataRefreshRequest`, it determines the state of the login.
		*/
		public
			bool IsLogin
		{
			get;
			set;
		}

		public string OrganizationId
		{
			get;
			set;
		}

		public Token Token
		{
			get;
			set;
		}

		public CloudAccountUserInfo UserInfo
		{
			get;
			set;
		}

		public CloudProviderType Provider
		{
			get;
			set;
		}

		public CPList DataSources
		{
			get;
			set;
		}

		public OAuthKeys ProviderKeys
		{
			get
			{
				return RequestFactory.ResolveKeys(Provider);
			}
		}

		/**
		* gets the serialized json for the `TokenState`
		* 
		* @method getJSON
		*/
		public virtual CPJSONObject GetJSON()
		{
			CPJSONObject result = new CPJSONObject();
			// The token is left out when null, while id is always written, as an empty string when
			// AdditionalIdentifier is null.
			if (this.Token != null)
			{
				result.SetValueForKey("token", ((CPJSONObject)this.Token).JSONObject);
			}
			result.SetValueForKey("provider", CloudProviderTypeUtility.ConvertTypeToInt(Provider));
			result.SetValueForKey("id", AdditionalIdentifier == null ? "" :AdditionalIdentifier);
			CPList sources = new CPList();
			// Every entry in DataSources must be a DataSourceAssignment, or the cast throws.
			for (int i = 0; i < DataSources.Count; i++)
			{
				DataSourceAssignment assignment = (DataSourceAssignment)DataSources[i];
				sources.Add(((CPJSONObject)assignment).JSONObject);
			}
			result.SetValueForKey(DataSourcesKey, sources);
			if (UserInfo != null)
			{
				result.SetValueForKey("userInfo", ((CPJSONObject)UserInfo).JSONObject);
			}
			if (OrganizationId != null)
			{
				result.SetValueForKey("organizationId", OrganizationId);
			}
			// isLogin is written only when true, so a false value is stored as the key's absence.
			if (IsLogin)
			{
				result.SetValueForKey(IsLoginKey, IsLogin);
			}
			return result;
		}

		/**
		* sets the data from a json object
		* 
		* @method loadJSON
		* @param {CPJSONObject} json
		*/
		public void LoadJSON(CPJSONObject json)
		{
			// Provider is read first because the user info below is converted according to it.
			if (json.ContainsKey("provider"))
			{
				Provider = CloudProviderTypeUtility.ConvertIntToType(json.ResolveIntegerForKey("provider"));
			}
			bool storedAsStrings = false;
			// Two layouts are accepted. In one, userInfo and token are nested objects, each
			// optionally wrapped in a store member. In the other, user and token are JSON strings,
			// and the token string must contain a store member. Only the user key switches to the
			// string form.
			if (json.ContainsKey("userInfo"))
			{
				CPJSONObject u = json.ResolveJSONForKey("userInfo");
				if (u.ContainsKey("store"))
				{
					u = u.ResolveJSONForKey("store");
				}
				UserInfo = CloudProviderTypeUtility.ConvertJSONToUserInfoForType(u, Provider);
			}
			else if (json.ContainsKey("user"))
			{
				storedAsStrings = true;
				CPJSONObject u = CPJSONObject.CreateFromString(json.ResolveStringForKey("user"));
				UserInfo = CloudProviderTypeUtility.ConvertJSONToUserInfoForType(u, Provider);
			}
			if (json.ContainsKey("token"))
			{
				if (!storedAsStrings)
				{
					CPJSONObject tk = json.ResolveJSONForKey("token");
					if (tk.ContainsKey("store"))
					{
						tk = tk.ResolveJSONForKey("store");
					}
				
					Token = new Token(tk);
				}
				else
				{
					CPJSONObject tk = CPJSONObject.CreateFromString(json.ResolveStringForKey("token"));
					Token = new Token(tk.ResolveJSONForKey("store"));
				}
				
			}
			// additionalIdentifier takes precedence over id, and GetJSON writes the value back
			// under id.
			if (json.ContainsKey("additionalIdentifier"))
			{
				AdditionalIdentifier = json.ResolveStringForKey("additionalIdentifier");
			}
			else if (json.ContainsKey("id"))
			{
				AdditionalIdentifier = json.ResolveStringForKey("id");
			}
			if (json.ContainsKey("organizationId"))
			{
				OrganizationId = json.ResolveStringForKey("organizationId");
			}
			// Entries wrapped in a store member are unwrapped. When the key is absent, DataSources
			// is reset to an empty list instead of being kept.
			if (json.ContainsKey(DataSourcesKey))
			{
				CPList sources = json.ResolveListForKey(DataSourcesKey);
				DataSources = new CPList();
				for (int j = 0; j < sources.Count; j++)
				{
					CPJSONObject source = CPJSONObject.CreateFromJSONObject(sources[j]);
					if (source.ContainsKey("store"))
					{
						source = source.ResolveJSONForKey("store");
					}
					DataSources.Add(new DataSourceAssignment(source));
				}
			}
			else
			{ //dataSources is nil
				DataSources = new CPList();
			}
			// Unlike the other fields, IsLogin is reassigned even when the key is absent.
			IsLogin = json.ResolveBoolForKey(IsLoginKey);
		}

		/**
		* converts the passed in base 64 encoded jwt token into json.
		* 
		* @param {String} token //jwtToken
		* @return {CPJSONObject} //jsonObject
		*/
		public static CPJSONObject ConvertPayloadToJSON(string token)
		{
			// A token with no dot yields an empty object. Otherwise the second segment is turned
			// from base64url into base64 by mapping _ to / and - to +, then padded with = to a
			// multiple of 4: a 10-character segment gets two = to reach 12.
			string[] tokenArray = NativeStringUtility.Split(token, ".");
			if (tokenArray.Length == 1)
			{
				return new CPJSONObject();
			}
			string base64EncodedToken = tokenArray[1];
			string stringRepresentation = null;
			// Segments of length 0 or 1, and a null decode result, fall back to "{}".
			if (base64EncodedToken.Length > 1)
			{
				base64EncodedToken = NativeStringUtility.Replace(base64EncodedToken, "_", "/");
				base64EncodedToken = NativeStringUtility.Replace(base64EncodedToken, "-", "+");
				int count = base64EncodedToken.Length % 4;
				while (count > 0)
				{
					base64EncodedToken += "=";
					count = base64EncodedToken.Length % 4;
				}
				stringRepresentation = NativeRequestUtility.Utility().Base64Decode(base64EncodedToken);
			}
			if (stringRepresentation == null)
			{
				stringRepresentation = "{}";
			}
			return CPJSONObject.CreateFromString(stringRepresentation);
		}

		/**
		* static method
		* Converts the json into a `Dashboard.Providers.TokenState`.
		* 
		* @method loadFromJSON
		* @param {CPJSONObject} json
		* @returns {TokenState}
		*/
		public static TokenState LoadFromJSON(CPJSONObject json)
		{
			// The default constructor is used, so the result has a TokenStateRefreshFactory and no
			// ContextId until the caller sets one.
			TokenState tokenState = new TokenState();
			tokenState.LoadJSON(json);
			return tokenState;
		}
	}

}
