/*
 * Tests the request builder against the stub server, plus URL encoding and linked-document paging
 * checked in isolation. JsonEvents and XmlEvents turn every parser callback into a short token, so
 * a whole parse can be compared as one ordered list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Infragistics;
using Xunit;

namespace Infragistics.Tests
{
	/// <summary>The request machinery: JSON and multipart bodies, and the JSON and XML push parsers reading answers.</summary>
	[Collection("cloud")]
	public class RequestTests
	{
		private readonly CloudStub _stub;

		public RequestTests(CloudStub stub)
		{
			_stub = stub;
		}

		/// <summary>
		/// Tokens: { and [ for containers, a key followed by a colon, quoted strings, and i or f
		/// prefixes that tell integers from floats.
		/// </summary>
		private sealed class JsonEvents : JsonPushEventHandler
		{
			public readonly List<string> Events = new List<string>();
			public void DidStartDocument() => Events.Add("doc");
			public void DidEndDocument() => Events.Add("/doc");
			public void DidStartDictionary() => Events.Add("{");
			public void DidEndDictionary() => Events.Add("}");
			public void DidStartArray() => Events.Add("[");
			public void DidEndArray() => Events.Add("]");
			public void DidMapKey(string key) => Events.Add(key + ":");
			public void DidAddNull() => Events.Add("null");
			public void DidAddBoolean(bool value) => Events.Add(value ? "true" : "false");
			public void DidAddString(string value) => Events.Add("'" + value + "'");
			/// <summary>
			/// The invariant culture keeps 2.5 as f2.5 whatever the machine's locale.
			/// </summary>
			public void DidAddFloat(double value) => Events.Add("f" + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			public void DidAddInteger(long value) => Events.Add("i" + value);
		}

		private sealed class XmlEvents : XmlPushEventHandler
		{
			public readonly List<string> Events = new List<string>();
			/// <summary>
			/// Only the name attribute is recorded, so &lt;entry name="a"&gt; becomes "&lt;entry
			/// a&gt;".
			/// </summary>
			public override void StartElement(string name, CPDictionary attributes) => Events.Add("<" + name + (attributes.Get("name") is string n ? " " + n : "") + ">");
			public override void EndElement(string name) => Events.Add("</" + name + ">");
			public override void ReadTextValue(string text) => Events.Add(text);
		}

		[Fact]
		public void JsonBodyAndJsonPushParser()
		{
			TokenState dropbox = _stub.SignIn(new DropboxOAuthProvider(_stub.ResolveKeys(CloudProviderType.Dropbox)), CloudProviderType.Dropbox);
			CPJSONObject listing = CloudStub.Run<CPJSONObject>((ok, fail) => HttpRequestBuilder.Create(new DropboxOAuthProvider(dropbox.ProviderKeys), dropbox)
				.SetURL("https://api.dropboxapi.com/2/files/list_folder")
				.SetHttpMethod(SessionHTTPMethod.POST)
				.SetContentType("application/json")
				.SetBody("{\"path\": \"/Reports\"}")
				.SetJSONSuccessHandler(j => ok(j))
				.SetErrorHandler(fail)
				.Build());
			CPList entries = listing.ResolveListForKey("entries");
			// Entries arrive as raw JSON objects in the CPList and must be wrapped before their
			// name can be read.
			Assert.Contains("sales.csv", entries.Select(e => CPJSONObject.CreateFromJSONObject(e).ResolveStringForKey("name")));

			JsonEvents events = new JsonEvents();
			CloudStub.Run<object>((ok, fail) => HttpRequestBuilder.Create(new DropboxOAuthProvider(dropbox.ProviderKeys), dropbox)
				.SetURL("https://content.dropboxapi.com/2/files/download")
				.SetHttpMethod(SessionHTTPMethod.POST)
				.AddHeader("Dropbox-API-Arg", "{\"path\": \"/data.json\"}")
				.ExpectJSONAndStreamParse(events)
				.SetSuccessHandler(o => ok(o))
				.SetErrorHandler(fail)
				.Build());
			// The value 1 arrives as integer i1 and 2.5 as float f2.5, and each key token comes
			// directly before its value.
			Assert.Equal(new[] { "doc", "{", "items:", "[", "{", "name:", "'alpha'", "count:", "i1", "}", "{", "name:", "'beta'", "count:", "f2.5", "}", "]", "}", "/doc" }, events.Events);
		}

		/// <summary>Query parameters go on a URL that no action extends, a space sent as %20 and a + as %2B.</summary>
		[Fact]
		public void QueryParametersAreEncodedOnTheUrl()
		{
			// The request is only built, never executed; ResolveURL alone produces the final URL,
			// with parameters in the order they were added.
			var request = (SessionRequestBase)HttpRequestBuilder.Create().SetURL("http://127.0.0.1/echo")
				.AddQueryParameter("q", "a b").AddQueryParameter("plus", "1+1").Build();
			Assert.Equal("http://127.0.0.1/echo?q=a%20b&plus=1%2B1", request.ResolveURL());
		}

		/// <summary>Text longer than one 2000-character piece, of 3- and 4-byte characters, keeps every character through URL encoding and decoding.</summary>
		[Fact]
		public void LongMultiByteTextSurvivesUrlEncodingAndDecoding()
		{
			// The string is 1000 copies of a 3-byte and a 4-byte UTF-8 character, where the emoji
			// is a surrogate pair. That makes 3000 chars, 7000 bytes and 21000 escaped characters,
			// well past one 2000-character piece.
			string text = string.Concat(Enumerable.Repeat("\u4E2D\U0001F600", 1000));
			string escaped = Uri.EscapeDataString(text);
			// Uri.EscapeDataString is the reference, so the output must match it exactly,
			// uppercase hex included.
			Assert.Equal(escaped, NativeRequestUtility.Utility().URLEncodeString(text));
			Assert.Equal(text, NativeRequestUtility.Utility().URLDecodeString(escaped));
		}

		/// <summary>
		/// A minimal document whose identity comes from its id field alone and which reports no
		/// child ids of its own.
		/// </summary>
		private sealed class Doc : LinkedDocument
		{
			public Doc(CPJSONObject json) : base(json) { }
			public Doc(string id) : this(CPJSONObject.CreateFromString("{\"id\": \"" + id + "\"}")) { }
			protected override string FallbackDocType => "doc";
			public override CPList ChildDocumentIdsForKey(string key) => null;
			protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json) => new Doc(json);
			protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier) => new Doc(identifier);
		}

		private sealed class Pager : LinkedDocumentChildPagingInfo
		{
			public Pager() : base(null, "doc", "parent", "children", false, false) { }
			protected override LinkedDocument ResolveDocument(LinkedDocument original, CPJSONObject store) => new Doc(store);
		}

		/// <summary>Appending while more pages remain, a child posted again keeps its place in the list.</summary>
		[Fact]
		public void RepostedChildStaysListedWhileMorePagesRemain()
		{
			Pager pager = new Pager();
			// The page is exactly PageSize items, c0 upward. PageReceived is called with false,
			// which is the state the test's summary describes as more pages remaining.
			CPList page = new CPList(Enumerable.Range(0, pager.PageSize).Select(i => (object)CPJSONObject.CreateFromString("{\"id\": \"c" + i + "\"}").JSONObject));
			pager.PageReceived(new Doc("parent"), page, false);

			// c3 is already listed, so ItemAdded returns false, and the order check below proves
			// it was neither moved nor duplicated.
			Assert.False(pager.ItemAdded(new Doc("c3")));
			Assert.Equal(Enumerable.Range(0, pager.PageSize).Select(i => "c" + i), pager.ChildIds.Cast<string>());
		}

		[Fact]
		public void MultipartBodyAndXmlPushParser()
		{
			TokenState box = _stub.SignIn(new BoxOAuthProvider(_stub.ResolveKeys(CloudProviderType.Box)), CloudProviderType.Box);
			string local = _stub.LocalFile("<list><entry name=\"a\">first</entry><entry name=\"b\">second</entry></list>");
			CPDictionary attributes = new CPDictionary();
			attributes["parent_id"] = "0";
			attributes["name"] = "multipart.xml";
			// The same boundary string must appear in the Content-Type header below for the server
			// to split the parts.
			MultipartFormDataBuilder body = MultipartFormDataBuilder.Build("stub-boundary-1", attributes, local, "text/xml", "multipart.xml");
			CPJSONObject created = CloudStub.Run<CPJSONObject>((ok, fail) => HttpRequestBuilder.Create(new BoxOAuthProvider(box.ProviderKeys), box)
				.SetURL("https://upload.box.com/api/2.0/files/content")
				.SetHttpMethod(SessionHTTPMethod.POST)
				.SetContentType("multipart/form-data; boundary=stub-boundary-1")
				.SetBodyData(body.ToData())
				.SetJSONSuccessHandler(j => ok(j))
				.SetErrorHandler(fail)
				.Build());
			Assert.Equal("multipart.xml", created.ResolveStringForKey("name"));
			// The file stored under the stub root must equal the local source, proving the
			// multipart body carried the file bytes unchanged.
			Assert.Equal(File.ReadAllText(local), File.ReadAllText(Path.Combine(_stub.Root, "multipart.xml")));

			XmlEvents events = new XmlEvents();
			CloudStub.Run<object>((ok, fail) => HttpRequestBuilder.Create(new BoxOAuthProvider(box.ProviderKeys), box)
				.SetURL("https://api.box.com/2.0/files/" + created.ResolveStringForKey("id") + "/content")
				.ProcessResponseStream((r, stream, done) =>
				{
					// The callback parses the body stream itself and must call done() to let the
					// request finish. A parse error fails the assertion before that.
					CPError error = NativeXmlPushParser.ParseFromStream(stream, events);
					Assert.Null(error);
					done();
				})
				.SetSuccessHandler(o => ok(o))
				.SetErrorHandler(fail)
				.Build());
			Assert.Equal(new[] { "<list>", "<entry a>", "first", "</entry>", "<entry b>", "second", "</entry>", "</list>" }, events.Events);
		}
	}
}
