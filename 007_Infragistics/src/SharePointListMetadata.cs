/*
 * Holds a list's field and view collections and finds views by default flag or by id. Both lookups
 * scan Views in order, cast each entry to SharePointView and return the first match or null, so
 * Views must be set.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class SharePointListMetadata
	{
		/**
		* @property fields
		* @returns {List}
		*/
		public CPList Fields
		{
			get;
			set;
		}

		/**
		* @property views
		* @returns {List<SharePointView>}
		*/
		public CPList Views
		{
			get;
			set;
		}

		/**
		* @constructor
		* @param {List<SharePointField>} fields
		* @param {List<SharePointView>} views
		*/
		public SharePointListMetadata(CPList fields, CPList views)
		{
			Fields = fields;
			Views = views;
		}

		public SharePointView GetDefaultView()
		{
			for (int i = 0; i < Views.Count; i++)
			{
				SharePointView view = (SharePointView)Views[i];
				if (view.DefaultView)
				{
					return view;
				}
			}
			return null;
		}

		/// <summary>
		/// The view's Id is lowercased but viewId is compared as given, so only an all-lowercase
		/// viewId can match.
		/// </summary>
		public SharePointView GetViewById(string viewId)
		{
			for (int i = 0; i < Views.Count; i++)
			{
				SharePointView view = (SharePointView)Views[i];
				if ((view.Id).ToLower() == viewId)
				{
					return view;
				}
			}
			return null;
		}
	}

}
