/*
 * Stores a subsite's title, resource and secondary resource as keyed values in an
 * activity-tracking backing store, and the setters write through SetValueForKey. Both constructors
 * pass a null string to the base. The two create overrides return SharePointSubsite instances, one
 * built from JSON and one carrying only an identifier.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class SharePointSubsite: ActivityTrackingBackingStore
	{
		public SharePointSubsite(CPJSONObject json): base((string) null, json)
		{
		}

		public SharePointSubsite(): base((string) null, (CPJSONObject) null)
		{
		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier)
		{
			return new SharePointSubsite() { Identifier = identifier };
		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json)
		{
			return new SharePointSubsite(json);
		}

		/**
		* @method getTitle
		* @returns {String}
		*/
		public string Title
		{
			get
			{
				return ResolveStringForKey("title");
			}
			set
			{
				this.SetValueForKey("title", value);
			}
		}

		/**
		* @method getResource
		* @returns {String}
		*/
		public string Resource
		{
			get
			{
				return ResolveStringForKey("resource");
			}
			set
			{
				this.SetValueForKey("resource", value);
			}
		}


		/**
		* @method getSecondaryResource
		* @returns {String}
		*/
		public string SecondaryResource
		{
			get
			{
				return ResolveStringForKey("secondaryResource");
			}
			set
			{
				this.SetValueForKey("secondaryResource", value);
			}
		}
	}

}
