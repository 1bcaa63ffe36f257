/*
 * Wraps one list view's JSON. At construction it parses the view's ListViewXml to collect the
 * names of the fields the view shows, and the other properties read straight from the JSON.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class SharePointView: BackingStoreObjectBase
	{
		/**
		* @constructor
		* @param {CPJSONObject} json
		*/
		public SharePointView(CPJSONObject json): base(json)
		{
			LoadViewFields();
		}

		/// <summary>
		/// Takes the first ViewFields element and reads the Name attribute of each FieldRef under
		/// it, in document order. ListViewXml must contain at least one ViewFields element, because
		/// the first one is taken by index.
		/// </summary>
		private void LoadViewFields()
		{
			NativeXmlProxy view = new NativeXmlProxy(ResolveStringForKey("ListViewXml"));
			CPList fieldRefs = ((NativeXmlElementProxy)(view.FindElementsByName("ViewFields"))[0]).FindElementsByName("FieldRef");
			CPList fieldNames = new CPList();
			for (int i = 0; i < fieldRefs.Count; i++)
			{
				fieldNames.Add(((NativeXmlElementProxy)fieldRefs[i]).GetElementAttribute("Name"));
			}
			viewFields = fieldNames;
		}

		/**
		* @property defaultView
		* @returns {Boolean}
		*/
		public bool DefaultView
		{
			get
			{
				return ResolveBoolForKey("DefaultView");
			}
		}

		/**
		* @property id
		* @returns {String}
		*/
		public string Id
		{
			get
			{
				return ResolveStringForKey("Id");
			}
		}

		/**
		* @property title
		* @returns {String}
		*/
		public string Title
		{
			get
			{
				return ResolveStringForKey("Title");
			}
		}

		/**
		* @property viewFields
		* @returns {List}
		*/
		private CPList viewFields = null;

		public CPList ViewFields
		{
			get
			{
				return viewFields;
			}
		}

		/**
		* @property viewQuery
		* @returns {String}
		*/
		public string ViewQuery
		{
			get
			{
				return ResolveStringForKey("ViewQuery");
			}
		}

		/**
		* @property listHidden
		* @returns {boolean}
		*/
		public bool Hidden
		{
			get
			{
				// A missing Hidden value reads as false.
				return ResolveBoolForKey("Hidden", false);
			}
		}
	}

}
