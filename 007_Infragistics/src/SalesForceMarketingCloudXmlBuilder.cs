/*
 * Writes XML text by appending to one StringBuilder through chained calls. OpenNode and CloseNode
 * write tags, AddContent appends text as given, and GetString returns what has been built so far.
 * The builder keeps no stack, so callers must close nodes in the reverse order they opened them
 * and supply any escaping themselves.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using System.Runtime;
using System.Web;
using System.Linq;
using DateTime = System.DateTime;
using StringBuilder = System.Text.StringBuilder;
using Console = System.Console;

namespace Infragistics
{
	public class SalesForceMarketingCloudXmlBuilder
	{
		public SalesForceMarketingCloudXmlBuilder()
		{
			this._xml = new StringBuilder();
		}
		public  string GetString()
		{
			return NativeStringUtility.GetStringFromBuilder(this._xml);
		}
		public  SalesForceMarketingCloudXmlBuilder OpenNode(string name, string attributes)
		{
			this._xml.Append("<");
			this._xml.Append(name);
			// A null attributes string gives a bare tag such as <ID>, with no trailing space.
			if (!NullHelpers.IsNull(attributes))
			{
				this._xml.Append(" ");
				this._xml.Append(attributes);
			}
			this._xml.Append(">");
			return this;
		}
		public  SalesForceMarketingCloudXmlBuilder OpenNode(string name)
		{
			return this.OpenNode(name, null);
		}
		public  SalesForceMarketingCloudXmlBuilder CloseNode(string name)
		{
			this._xml.Append("</");
			this._xml.Append(name);
			this._xml.Append(">");
			return this;
		}
		/// <summary>
		/// Text is appended without change, so a prebuilt XML fragment can be inserted as well as
		/// plain values.
		/// </summary>
		public  SalesForceMarketingCloudXmlBuilder AddContent(string text)
		{
			this._xml.Append(text);
			return this;
		}
		private StringBuilder _xml;
	}
}
