// Stand-in for the cloud services that part 007 talks to (Box, Dropbox, Google Drive, Microsoft
// Graph/OneDrive, SharePoint, data.world, the web file manager's service) and for their OAuth sign-in, since the real ones can't be
// had here. It listens on 127.0.0.1; requests come in as /<original host>/<original path> (see
// NativeRequestUtility.BaseURLOverride). Every answer is built from the files of one folder on
// disk; uploads are written into it. Sign-in is a plain stand-in: the authorize endpoint approves
// at once and redirects with a code; the token endpoint exchanges codes and refresh tokens for
// bearer tokens, which every API call must then carry. CLOUDSTUB_LOG=1 prints each request.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace CloudServerStub
{
	public sealed partial class CloudServer : IDisposable
	{
		private readonly HttpListener _listener = new HttpListener();
		private readonly string _root;
		private readonly ConcurrentDictionary<string, string> _codes = new ConcurrentDictionary<string, string>();
		private readonly ConcurrentDictionary<string, bool> _accessTokens = new ConcurrentDictionary<string, bool>();
		private readonly ConcurrentDictionary<string, bool> _refreshTokens = new ConcurrentDictionary<string, bool>();
		private readonly ConcurrentDictionary<string, MemoryStream> _uploads = new ConcurrentDictionary<string, MemoryStream>();
		private readonly ConcurrentDictionary<string, string> _uploadTargets = new ConcurrentDictionary<string, string>();
		private readonly object _fileLock = new object();

		public CloudServer(string root, int port = 0)
		{
			_root = Path.GetFullPath(root);
			Directory.CreateDirectory(_root);
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			BaseUrl = "http://127.0.0.1:" + port;
			_listener.Prefixes.Add(BaseUrl + "/");
			_listener.Start();
			Task.Run(Loop);
		}

		public string BaseUrl { get; }

		/// <summary>Number of token requests answered, by grant type.</summary>
		public ConcurrentDictionary<string, int> Grants { get; } = new ConcurrentDictionary<string, int>();

		public void Dispose()
		{
			_listener.Close();
		}

		private async Task Loop()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await _listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(context));
			}
		}

		private void Serve(HttpListenerContext context)
		{
			Call call = new Call(context);
			try
			{
				Handle(call);
				if (Environment.GetEnvironmentVariable("CLOUDSTUB_LOG") != null)
					Console.Error.WriteLine(call.Method + " " + call.Host + call.Path + "?" + call.RawQuery + " -> " + call.Response.StatusCode);
			}
			catch (Exception e)
			{
				call.Json(500, new JsonObject { ["error"] = e.Message });
			}
			finally
			{
				try { context.Response.Close(); } catch (Exception) { }
			}
		}

		private void Handle(Call call)
		{
			// OAuth sign-in stand-in: any host.
			if (call.Method == "GET" && call.Query("response_type") == "code")
			{
				Authorize(call);
				return;
			}
			if (call.Form != null && call.Form.ContainsKey("grant_type"))
			{
				IssueToken(call);
				return;
			}
			if (GraphUploadSession(call))
				return;
			string auth = call.Header("Authorization");
			if (auth == null || !auth.StartsWith("Bearer ") || !_accessTokens.ContainsKey(auth.Substring(7)))
			{
				call.Json(401, new JsonObject { ["error"] = "invalid_token" });
				return;
			}
			bool handled;
			switch (call.Host)
			{
				case "api.box.com":
				case "upload.box.com":
					handled = Box(call);
					break;
				case "api.dropboxapi.com":
				case "content.dropboxapi.com":
					handled = Dropbox(call);
					break;
				case "www.googleapis.com":
					handled = Google(call);
					break;
				case "graph.microsoft.com":
					handled = Graph(call);
					break;
				case "api.data.world":
					handled = DataWorld(call);
					break;
				case "web":
					handled = Web(call);
					break;
				default:
					handled = SharePoint(call);
					break;
			}
			if (!handled)
				call.Json(404, new JsonObject { ["error"] = "not_found", ["path"] = call.Path });
		}

		#region Sign-in

		private void Authorize(Call call)
		{
			string redirect = call.Query("redirect_uri");
			if (string.IsNullOrEmpty(call.Query("client_id")) || string.IsNullOrEmpty(redirect))
			{
				call.Json(400, new JsonObject { ["error"] = "invalid_request" });
				return;
			}
			string code = NewId();
			_codes[code] = call.Query("client_id") + " " + redirect;
			string location = redirect + (redirect.Contains('?') ? "&" : "?") + "code=" + code;
			if (call.Query("state") != null)
				location += "&state=" + Uri.EscapeDataString(call.Query("state"));
			call.Response.RedirectLocation = location;
			call.Status(302);
		}

		private void IssueToken(Call call)
		{
			string grant = call.Form["grant_type"];
			string clientId = call.Form.GetValueOrDefault("client_id");
			bool ok;
			switch (grant)
			{
				case "authorization_code":
					string expected;
					// Only the code, client id and redirect URI are checked. No client secret or
					// PKCE verifier is read, where a real token endpoint authenticates a
					// confidential client.
					ok = call.Form.TryGetValue("code", out string code) && _codes.TryRemove(code, out expected)
						&& expected.StartsWith(clientId + " ")
						&& (!call.Form.ContainsKey("redirect_uri") || expected.Substring(clientId.Length + 1) == call.Form["redirect_uri"]);
					break;
				case "refresh_token":
					ok = call.Form.TryGetValue("refresh_token", out string refresh) && _refreshTokens.ContainsKey(refresh);
					break;
				case "client_credentials":
					// Any request that names a client id gets a token and no secret is checked,
					// unlike a real client-credentials grant, which requires client
					// authentication.
					ok = clientId != null;
					break;
				default:
					ok = false;
					break;
			}
			if (!ok)
			{
				call.Json(400, new JsonObject { ["error"] = "invalid_grant" });
				return;
			}
			Grants.AddOrUpdate(grant, 1, (k, n) => n + 1);
			string access = NewId();
			string refreshToken = NewId();
			_accessTokens[access] = true;
			_refreshTokens[refreshToken] = true;
			// expires_in says one hour, but no token stored here ever expires or is revoked, so an
			// access token keeps working until the server is disposed.
			JsonObject token = new JsonObject
			{
				["access_token"] = access,
				["refresh_token"] = refreshToken,
				["token_type"] = "bearer",
				["expires_in"] = 3600,
				["id_token"] = IdToken(),
			};
			// Azure AD v1 style: the resource asked for is named in the answer.
			if (call.Form.TryGetValue("resource", out string resource))
				token["resource"] = resource;
			call.Json(200, token);
		}

		/// <summary>An unsigned OpenID Connect id_token naming the signed-in stand-in user.</summary>
		private static string IdToken()
		{
			static string Part(JsonObject json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json.ToJsonString())).TrimEnd('=').Replace('+', '-').Replace('/', '_');
			return Part(new JsonObject { ["alg"] = "none", ["typ"] = "JWT" }) + "."
				+ Part(new JsonObject { ["sub"] = "stub-user", ["oid"] = "stub-user", ["name"] = "Stub User", ["email"] = "stub.user@127.0.0.1", ["preferred_username"] = "stub.user@127.0.0.1" }) + ".";
		}

		#endregion

		#region Files

		private sealed class Entry
		{
			public string Rel;       // "" for the root, else "a/b.txt"
			public string Full;
			public bool IsFolder;
			public string Name => Rel.Length == 0 ? "" : Rel.Substring(Rel.LastIndexOf('/') + 1);
			public string ParentRel => Rel.Contains('/') ? Rel.Substring(0, Rel.LastIndexOf('/')) : "";
			public long Size => IsFolder ? 0 : new FileInfo(Full).Length;
			public DateTime Modified => (IsFolder ? Directory.GetLastWriteTimeUtc(Full) : File.GetLastWriteTimeUtc(Full));
			public string ModifiedText => Modified.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'");
		}

		private static string Hex(string rel) => Convert.ToHexString(Encoding.UTF8.GetBytes(rel)).ToLowerInvariant();

		private static string Unhex(string id)
		{
			try { return Encoding.UTF8.GetString(Convert.FromHexString(id)); }
			catch (FormatException) { return null; }
		}

		/// <summary>Looks an entry up by its relative path; null when it doesn't exist or leaves the root.</summary>
		private Entry Find(string rel)
		{
			if (rel == null)
				return null;
			rel = rel.Trim('/');
			string full = Path.GetFullPath(Path.Combine(_root, rel));
			if (!(full + "/").StartsWith(_root + "/"))
				return null;
			if (Directory.Exists(full))
				return new Entry { Rel = rel, Full = full, IsFolder = true };
			if (File.Exists(full))
				return new Entry { Rel = rel, Full = full };
			return null;
		}

		private IEnumerable<Entry> Children(Entry folder)
		{
			return Directory.EnumerateFileSystemEntries(folder.Full).OrderBy(p => p, StringComparer.Ordinal)
				.Select(p => Find(Path.GetRelativePath(_root, p).Replace('\\', '/')));
		}

		private IEnumerable<Entry> Descendants(Entry folder)
		{
			foreach (Entry child in Children(folder))
			{
				yield return child;
				if (child.IsFolder)
					foreach (Entry e in Descendants(child))
						yield return e;
			}
		}

		/// <summary>Name or text content contains the text, ignoring case.</summary>
		private static bool Matches(Entry e, string text)
		{
			if (string.IsNullOrEmpty(text))
				return false;
			if (e.Name.Contains(text, StringComparison.OrdinalIgnoreCase))
				return true;
			return !e.IsFolder && e.Size < 1 << 20 && File.ReadAllText(e.Full).Contains(text, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Writes a new file; null when the folder is missing or the name is taken and overwrite is off.</summary>
		private Entry Write(string folderRel, string name, byte[] data, bool overwrite)
		{
			Entry folder = Find(folderRel);
			if (folder == null || !folder.IsFolder || string.IsNullOrEmpty(name) || name.Contains('/') || name == "..")
				return null;
			string rel = folder.Rel.Length == 0 ? name : folder.Rel + "/" + name;
			lock (_fileLock)
			{
				if (!overwrite && Find(rel) != null)
					return null;
				File.WriteAllBytes(Path.Combine(folder.Full, name), data);
			}
			return Find(rel);
		}

		private static string MimeType(string name)
		{
			switch (Path.GetExtension(name).ToLowerInvariant())
			{
				case ".json": return "application/json";
				case ".xml": return "text/xml";
				case ".csv": return "text/csv";
				case ".txt": return "text/plain";
				case ".xlsx": return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
				default: return "application/octet-stream";
			}
		}

		private static string NewId() => Guid.NewGuid().ToString("N");

		/// <summary>
		/// Byte range "bytes a-b/total" of a chunk upload into the session; returns the bytes held
		/// so far, or -1 when the range doesn't continue the session.
		/// </summary>
		private long AppendChunk(string session, Call call)
		{
			MemoryStream buffer = _uploads[session];
			string range = call.Header("Content-Range");
			long start = 0;
			if (range != null)
			{
				string r = range.Replace("bytes", "").Trim();
				start = long.Parse(r.Substring(0, r.IndexOf('-')));
			}
			if (start != buffer.Length)
				return -1;
			buffer.Write(call.Body, 0, call.Body.Length);
			return buffer.Length;
		}

		private static long RangeTotal(Call call)
		{
			string range = call.Header("Content-Range");
			return range == null ? call.Body.Length : long.Parse(range.Substring(range.LastIndexOf('/') + 1));
		}

		#endregion

		#region data.world

		private bool DataWorld(Call call)
		{
			// Only the current-user call is answered, with a fixed user, and every other
			// data.world request falls through to a 404.
			if (call.Method == "GET" && call.Path == "/v0/user")
			{
				call.Json(200, new JsonObject { ["id"] = "stub-user", ["displayName"] = "Stub User", ["email"] = "stub.user@127.0.0.1" });
				return true;
			}
			return false;
		}

		#endregion

		/// <summary>One request and its answer.</summary>
		private sealed class Call
		{
			public Call(HttpListenerContext context)
			{
				Response = context.Response;
				Request = context.Request;
				Method = Request.HttpMethod;
				string raw = Request.RawUrl;
				int q = raw.IndexOf('?');
				string path = q < 0 ? raw : raw.Substring(0, q);
				RawQuery = q < 0 ? "" : raw.Substring(q + 1);
				int slash = path.IndexOf('/', 1);
				Host = slash < 0 ? path.Trim('/') : path.Substring(1, slash - 1);
				Path = slash < 0 ? "/" : path.Substring(slash);
				using (MemoryStream ms = new MemoryStream())
				{
					Request.InputStream.CopyTo(ms);
					Body = ms.ToArray();
				}
				if ((Request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded"))
					Form = ParseQuery(Encoding.UTF8.GetString(Body));
				_query = ParseQuery(RawQuery);
			}

			private readonly Dictionary<string, string> _query;
			public HttpListenerRequest Request { get; }
			public HttpListenerResponse Response { get; }
			public string Method { get; }
			public string Host { get; }
			/// <summary>Path on the original host, still percent-encoded.</summary>
			public string Path { get; }
			public string RawQuery { get; }
			public byte[] Body { get; }
			public Dictionary<string, string> Form { get; }
			public string BodyText => Encoding.UTF8.GetString(Body);
			public string Query(string name) => _query.GetValueOrDefault(name);
			public string Header(string name) => Request.Headers[name];

			public JsonObject BodyJson => Body.Length == 0 ? new JsonObject() : JsonNode.Parse(BodyText).AsObject();

			public static Dictionary<string, string> ParseQuery(string text)
			{
				Dictionary<string, string> result = new Dictionary<string, string>();
				foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
				{
					int eq = pair.IndexOf('=');
					string key = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
					result[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
				}
				return result;
			}

			public void Status(int status)
			{
				Response.StatusCode = status;
			}

			public void Json(int status, JsonNode json)
			{
				Bytes(status, Encoding.UTF8.GetBytes(json.ToJsonString()), "application/json");
			}

			public void Bytes(int status, byte[] data, string contentType)
			{
				Response.StatusCode = status;
				Response.ContentType = contentType;
				Response.ContentLength64 = data.Length;
				Response.OutputStream.Write(data, 0, data.Length);
			}
		}
	}
}
