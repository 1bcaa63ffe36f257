/*
 * Keeps Windows authentication settings as keyed values on a provider object: a type tag plus
 * lists of accounts, assignments and data sources. The default constructor starts with empty
 * lists, and the JSON constructor copies the three lists from the input. The properties read and
 * write the same keys.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class WindowsAuthProvider: ProviderBase
	{
		public static string TypeName = "WindowsAuth";

		public
			WindowsAuthProvider()
		{
			Provider = CloudProviderType.Windows;
			this.SetValueForKey("type", TypeName);
			this.SetValueForKey("accounts", new CPList());
			this.SetValueForKey("assignments", new CPList());
			this.SetValueForKey("rvDataSources", new CPList());
		}

		/**
		* @constructor
		* @param {CPJSONObject} json
		*/
		public WindowsAuthProvider(CPJSONObject json): base(json)
		{
			Provider = CloudProviderType.Windows;
			this.SetValueForKey("type", TypeName);
			this.SetValueForKey("accounts", json.ResolveListForKey("accounts"));
			this.SetValueForKey("assignments", json.ResolveListForKey("assignments"));
			this.SetValueForKey("rvDataSources", json.ResolveListForKey("rvDataSources"));
		}

		/**
		* accounts
		* @returns {List}
		*/
		public CPList Accounts
		{
			get
			{
				return ResolveListForKey("accounts");
			}
			set
			{
				this.SetValueForKey("accounts", value);
			}
		}

		/**
		* assignments
		* @returns {List}
		*/
		public CPList Assignments
		{
			get
			{
				return ResolveListForKey("assignments");
			}
			set
			{
				this.SetValueForKey("assignments", value);
			}
		}

		/**
		* dataSources
		* @returns {List}
		*/
		public CPList DataSources
		{
			get
			{
				// The backing key is rvDataSources, matching both constructors.
				return ResolveListForKey("rvDataSources");
			}
			set
			{
				// Assigning null also calls MarkPropertyAsDeleted on rvDataSources before the null
				// is stored.
				if (value == null)
				{
					MarkPropertyAsDeleted("rvDataSources");
				}
				this.SetValueForKey("rvDataSources", value);
			}
		}
	}

}
