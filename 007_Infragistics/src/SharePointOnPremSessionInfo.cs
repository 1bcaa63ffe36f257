using System;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	/**
	* @class SharePointOnPremSessionInfo
	* 
	*/
	public
		class SharePointOnPremSessionInfo
	{
		/**
		* @method constructor
		* @param {CPJSONObject} o
		*/
		public SharePointOnPremSessionInfo(CPJSONObject o, long startedTS)
		{
			_jsono = o;
			// Expiry is the start time plus the digest timeout from the response; with no
			// GetContextWebInformation the timeout is 0, so the session expires at startedTS.
			_expirationTS = startedTS + TimeoutSeconds;
		}

		/**
		* @method requestDigestHeaderValue
		* @return {String}
		*/
		public string RequestDigestHeaderValue
		{
			// Null when the response lacks d.GetContextWebInformation.
			get
			{
				CPJSONObject root = Root;
				if (root == null)
				{
					return null;
				}
				return root.ResolveStringForKey("FormDigestValue");
			}
		}

		/**
		* @method expirationTS
		* @returns {long}
		*/
		public long ExpirationTS
		{
			get
			{
				return _expirationTS;
			}
		}

		/**
		* @method timeoutSeconds
		* @returns {Number} unsigned number, should never be negative
		*/
		public long TimeoutSeconds
		{
			get
			{
				CPJSONObject root = Root;
				if (root == null)
				{
					return 0;
				}
				return root.ResolveLongForKey("FormDigestTimeoutSeconds");
			}
		}

		/**
		* @method isExpired
		* @param {long} nowTS
		* @param {long} safeSeconds
		* @returns {Boolean}
		*/
		public bool IsExpired(long nowTS, long safeSeconds)
		{
			// safeSeconds moves expiry earlier, so a digest counts as expired before the server
			// drops it. Example: expiry 1800, safe 60, now 1740 gives true.
			return nowTS >= _expirationTS - safeSeconds;
		}

		/** 
		@property {CPJSONObject} root
		@returns {CP.JSONObject}
		*/
		private CPJSONObject Root
		{
			get
			{
				// The digest response nests its payload as d.GetContextWebInformation; either
				// level missing yields null.
				CPJSONObject d = _jsono.ResolveJSONForKey("d");
				if (d == null)
				{
					return null;
				}
				return d.ResolveJSONForKey("GetContextWebInformation");
			}
		}

		/// <summary>
		/// Header that carries RequestDigestHeaderValue on write requests.
		/// </summary>
		public const string HTTP_HEADER_NAME = "X-RequestDigest";

		private CPJSONObject _jsono = null;

		private long _expirationTS;

	}

}
