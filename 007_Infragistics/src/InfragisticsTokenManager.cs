/*
 * Keeps one main token per context, cached in memory and backed by long-term storage. The static
 * methods look up the instance registered with CPContextManager under ContextManagerKey and call
 * Load or Save on it. Load fills the cache on first use, Save binds the token's user and writes
 * it, and ClearMainToken or ContextRemoved drop the cache.
 */
using System;

namespace Infragistics
{
	public class InfragisticsTokenManager : IContextualManager
	{
		private TokenState _mainToken;

		/// <summary>
		/// Read only by Load when the users list is empty, as a JSON string; Save writes tokens as
		/// JSON under UserTokenKey instead.
		/// </summary>
		private const string MainTokenKey = "MainToken";
		public const string UserTokenKey = "Token";
		public const String ContextManagerKey = "InfragisticsTokenManager";

        private static InfragisticsTokenManager Manager(string contextId)
        {
            // The cast requires that the manager registered under ContextManagerKey for this
            // context is an InfragisticsTokenManager.
            return (InfragisticsTokenManager)CPContextManager.ResolveManager(contextId, ContextManagerKey);
        }

        private string _contextId;

        /// <summary>
        /// Construct a new manager instance
        /// </summary>
        /// <param name="contextId">The context id associated with this manager</param>
        public InfragisticsTokenManager(string contextId)
        {
            _contextId = contextId;
        }

        public string ContextId { get { return _contextId; } }

        public static void ClearMainToken(string contextId)
        {
            Manager(contextId)._mainToken = null;
            // The storage call takes no context id, so the cache clearing it does is not limited
            // to this context.
            CPLongTermMemoryStorageUtility.ClearAllCache();
        }

        private TokenState Load()
		{
			// Once a token is cached it is returned without touching storage. A null result means
			// nothing usable was found, and the next call tries storage again.
			if (_mainToken == null)
			{
				var storage = CPLongTermMemoryStorageUtility.Utility(this.ContextId);
				var users = CPLongTermMemoryStorageUtility.GetUsersList();
				if (users.Count > 0)
				{
					// When the context has no user yet, it is bound to the first entry of the
					// users list before the token is read.
					if (CPStringUtility.IsNullOrEmpty(CPContextManager.ResolveUserId(this.ContextId)) == true)
					{
						// Restore main account with the last one signed in user in a context
						CPContextManager.RegisterContextForUser(this.ContextId, (String)users[0]);
					}
					var token = storage.GetJson(InfragisticsTokenManager.UserTokenKey);
					// A missing or empty JSON object leaves the cache null.
					if (token != null && token.GetKeys().Count > 0)
					{
						_mainToken = TokenState.LoadFromJSON(token);
						_mainToken.ContextId = this.ContextId;
					}
				}
				else
				{
					// With an empty users list, the token is read from the string under
					// MainTokenKey, and its user is registered from the ID token's sub claim.
					var string_json = storage.GetString(InfragisticsTokenManager.MainTokenKey);
					if (string_json != null)
					{
						var token = CPJSONObject.CreateFromString(string_json);
						if (token != null)
						{
							_mainToken = TokenState.LoadFromJSON(token);
							_mainToken.ContextId = this.ContextId;
							var idToken = TokenState.ConvertPayloadToJSON(_mainToken.Token.GetIDToken());
							var identifier = idToken.ResolveStringForKey("sub");
							CPContextManager.RegisterContextForUser(this.ContextId, identifier);
							// The same token is then also written as JSON under UserTokenKey.
							storage.SaveJson(InfragisticsTokenManager.UserTokenKey, token);
						}
					}
				}
			}
			
			return _mainToken;
		}
		
		public static TokenState LoadMainToken(string contextId)
		{
			return InfragisticsTokenManager.Manager(contextId).Load();
		}

		public void ContextReset()
		{
		}

		public void ContextRemoved()
		{
			// Only drops the cached token; stored data is left as is.
			_mainToken = null;
		}

		public static void SaveMainToken(string contextId, TokenState token)
		{
			InfragisticsTokenManager.Manager(contextId).Save(token);
		}
		
		/// <summary>
		/// The user is registered before saving, so storage for this context resolves to that user;
		/// the in-memory cache then holds the saved token.
		/// </summary>
		private void Save(TokenState token)
		{
			// The token takes this manager's context id first, even if it was loaded under another
			// context.
			token.ContextId = this.ContextId;
			var idToken = TokenState.ConvertPayloadToJSON(token.Token.GetIDToken());
			var identifier = idToken.ResolveStringForKey("sub");

			CPContextManager.RegisterContextForUser(this.ContextId, identifier);
			CPLongTermMemoryStorageUtility.Utility(this.ContextId).SaveJson(UserTokenKey, token.GetJSON());
			_mainToken = token;
		}
	}
}
