using System;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	/**
	* @class GenericOAuthTokenState
	* @extends Dashboard.TokenState
	* Dashboard.Providers.GenericOAuthTokenState is a serializable collection of required tokens for accessing cloud providers.
	*/
	public
		class GenericOAuthTokenState: TokenState
	{
		/**
		* this gets set when the view controller processes the add account request.  This allows many accounts of the same provider type to have unique token states.
		* @property relatedAccountId
		* @returns {String}
		*/
		public string RelatedAccountId
		{
			get;
			set;
		}

		/** 
		* @constructor
		* @returns {GenericOAuthTokenState}
		*/
		public
			GenericOAuthTokenState(): base(GenericOAuthRefreshTokenHandler.SharedInstance())
		{
		}

		/**
		* @constructor
		* @param {CPJSONObject} json 
		* @returns {GenericOAuthTokenState}
		*/
		public GenericOAuthTokenState(string contextId, CPJSONObject json): this()
		{
			LoadJSON(json);
			// Set after loading, which also passes the id on only when the factory is the default
			// type.
			ContextId = contextId;
		}
	}

}
