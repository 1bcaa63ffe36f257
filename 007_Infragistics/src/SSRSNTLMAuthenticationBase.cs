/*
 * Base for SSRS requests. It keeps a server URL, domain, user name and password and hands them to
 * SessionRequestBase through the Resolve overrides. The three constructors differ only in the
 * request key (Authorization by default) and the optional progress and download callbacks. All
 * three normalize the URL so it ends with a slash.
 */
using System; 
namespace Infragistics
{
	public abstract class SSRSNTLMAuthenticationBase : SessionRequestBase
	{

		//
		// INSTANCE VARIABLES
		//

		protected string _url;
		protected string _domain;
		protected string _username;
		protected string _password;

		//
		// INITIALIZATION
		//

		public SSRSNTLMAuthenticationBase(
			string url,
			string username,
			string password,
			string domain,
			RequestSuccessBlock success,
			RequestErrorBlock error) : base(
				"Authorization",
				success,
				error)
		{
			_url = BaseUrlSantizr(url);
			_domain = domain;
			_username = username;
			_password = password;
		}

		public SSRSNTLMAuthenticationBase(
			string key,
			string url,
			string username,
			string password,
			string domain,
			RequestSuccessBlock success,
			RequestErrorBlock error) : base(
				key,
				success,
				error)
		{
			_url = BaseUrlSantizr(url);
			_domain = domain;
			_username = username;
			_password = password;
		}

		public SSRSNTLMAuthenticationBase(
			string key,
			string url,
			string username,
			string password,
			string domain,
			RequestSuccessBlock success,
			RequestErrorBlock error,
			SessionRequestProgressUpdateBlock progress,
			SessionRequestFileDownloadedBlock downloaded)
			: base(null, key, success, error, progress, downloaded)
		{
			_url = BaseUrlSantizr(url);
			_domain = domain;
			_username = username;
			_password = password;
		}

		//
		// PRIVATE METHODS
		//

		string BaseUrlSantizr(string baseUrl)
		{
			string returnValue;
			if (NativeStringUtility.EndsWith(baseUrl, "/"))
			{
				returnValue = baseUrl;
			}
			else
			{
				CPDictionary values = new CPDictionary();
				values["{0:s}"] = baseUrl;
				returnValue = NativeStringUtility.Format("{0:s}/", values);
			}

			return returnValue;
		}


		//
		// URLS
		//

		public override string ResolveAction()
		{
			// Empty here; the concrete requests override it with their endpoint name.
			return "";
		}

		public override string ResolveBaseURL()
		{
			return _url;
		}

		public override string ResolveDomain()
		{
			return _domain;
		}

		public override string ResolveUserName()
		{
			return _username;
		}

		public override string ResolvePassword()
		{
			return _password;
		}
		
	}
}
