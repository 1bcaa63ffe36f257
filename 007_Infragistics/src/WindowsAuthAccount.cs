using System;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	/// <summary>
	/// Plain holder for one stored Windows account; the same JSON keys must be used wherever these
	/// fields are written back.
	/// </summary>
	public
		class WindowsAuthAccount
	{
		public
			WindowsAuthAccount()
		{
		}

		/**
		* @constructor
		* @param {CPJSONObject} json
		*/
		public WindowsAuthAccount(CPJSONObject json)
		{
			Id = json.ResolveStringForKey("id");
			Name = json.ResolveStringForKey("name");
			Domain = json.ResolveStringForKey("domain");
			UserName = json.ResolveStringForKey("userName");
			// The password is kept in memory as read, in plain text.
			Password = json.ResolveStringForKey("password");
		}

		/**
		* account Id
		* @returns {String}
		*/
		public string Id
		{
			get;
			set;
		}

		/**
		* account name
		* @returns {String}
		*/
		public string Name
		{
			get;
			set;
		}

		/**
		* used for on prem authentication
		* @returns {String}
		*/
		public string Domain
		{
			get;
			set;
		}

		/**
		* used for on prem authentication
		* @returns {String}
		*/
		public string UserName
		{
			get;
			set;
		}

		/**
		* used for on prem authentication
		* @returns {String}
		*/
		public string Password
		{
			get;
			set;
		}

	}

}
