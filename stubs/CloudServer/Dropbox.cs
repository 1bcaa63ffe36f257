// Stand-in for the Dropbox API v2 (api.dropboxapi.com, content.dropboxapi.com): list_folder,
// search, get_metadata, download and upload sessions, answered from the server's folder. Paths
// are "/a/b"; ids are "id:" plus the hex of the relative path.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace CloudServerStub
{
	public sealed partial class CloudServer
	{
		private Entry DropboxFind(string path)
		{
			if (path == null)
				return null;
			if (path.StartsWith("id:"))
				return Find(Unhex(path.Substring(3)));
			return Find(path);
		}

		private static JsonObject DropboxJson(Entry e)
		{
			JsonObject json = new JsonObject
			{
				[".tag"] = e.IsFolder ? "folder" : "file",
				["name"] = e.Name,
				["id"] = "id:" + Hex(e.Rel),
				["path_lower"] = "/" + e.Rel.ToLowerInvariant(),
				["path_display"] = "/" + e.Rel,
			};
			if (!e.IsFolder)
			{
				json["client_modified"] = e.ModifiedText;
				json["server_modified"] = e.ModifiedText;
				json["rev"] = e.Modified.Ticks.ToString("x");
				json["size"] = e.Size;
			}
			return json;
		}

		private void DropboxError(Call call, int status, string tag)
		{
			call.Json(status, new JsonObject { ["error_summary"] = tag + "/", ["error"] = new JsonObject { [".tag"] = tag } });
		}

		private bool Dropbox(Call call)
		{
			if (call.Method != "POST")
				return false;
			string arg = call.Header("Dropbox-API-Arg");
			JsonObject args = call.Host == "content.dropboxapi.com" ? (arg == null ? new JsonObject() : JsonNode.Parse(arg).AsObject()) : call.BodyJson;
			switch (call.Path)
			{
				case "/2/files/list_folder":
				{
					Entry folder = DropboxFind((string)args["path"]);
					if (folder == null || !folder.IsFolder)
					{
						DropboxError(call, 409, "path");
						return true;
					}
					JsonArray entries = new JsonArray(Children(folder).Select(e => (JsonNode)DropboxJson(e)).ToArray());
					// Every child comes in one answer with has_more false and any recursive or
					// limit argument unread, where Dropbox can page results through
					// list_folder/continue.
					call.Json(200, new JsonObject { ["entries"] = entries, ["cursor"] = Hex(folder.Rel), ["has_more"] = false });
					return true;
				}
				case "/2/files/get_metadata":
				{
					Entry entry = DropboxFind((string)args["path"]);
					if (entry == null)
						DropboxError(call, 409, "path");
					else
						call.Json(200, DropboxJson(entry));
					return true;
				}
				case "/2/files/search":
				{
					Entry scope = DropboxFind((string)args["path"] ?? "");
					JsonArray matches = new JsonArray((scope == null ? Enumerable.Empty<Entry>() : Descendants(scope))
						.Where(e => Matches(e, (string)args["query"]))
						.Select(e => (JsonNode)new JsonObject { ["match_type"] = new JsonObject { [".tag"] = "filename" }, ["metadata"] = DropboxJson(e) }).ToArray());
					call.Json(200, new JsonObject { ["matches"] = matches, ["more"] = false, ["start"] = matches.Count });
					return true;
				}
				// A fixed account is returned whatever token is sent, where Dropbox names the
				// token's own account.
				case "/2/users/get_current_account":
					call.Json(200, new JsonObject { ["account_id"] = "dbid:stub", ["email"] = "stub.user@127.0.0.1", ["name"] = new JsonObject { ["display_name"] = "Stub User", ["given_name"] = "Stub" } });
					return true;
				case "/2/files/download":
				{
					Entry entry = DropboxFind((string)args["path"]);
					if (entry == null || entry.IsFolder)
					{
						DropboxError(call, 409, "path");
						return true;
					}
					string etag = "\"" + DropboxJson(entry)["rev"] + "\"";
					call.Response.Headers["ETag"] = etag;
					call.Response.Headers["Dropbox-API-Result"] = DropboxJson(entry).ToJsonString();
					if (call.Header("If-None-Match") == etag)
						call.Status(304);
					else
						call.Bytes(200, File.ReadAllBytes(entry.Full), "application/octet-stream");
					return true;
				}
				case "/2/files/upload_session/start":
				{
					string session = NewId();
					_uploads[session] = new MemoryStream();
					_uploads[session].Write(call.Body, 0, call.Body.Length);
					call.Json(200, new JsonObject { ["session_id"] = session });
					return true;
				}
				case "/2/files/upload_session/append_v2":
				case "/2/files/upload_session/finish":
				{
					JsonObject cursor = args["cursor"]?.AsObject();
					string session = (string)cursor?["session_id"];
					if (session == null || !_uploads.TryGetValue(session, out MemoryStream buffer))
					{
						DropboxError(call, 409, "lookup_failed");
						return true;
					}
					if ((long)cursor["offset"] != buffer.Length)
					{
						DropboxError(call, 409, "incorrect_offset");
						return true;
					}
					buffer.Write(call.Body, 0, call.Body.Length);
					if (call.Path.EndsWith("append_v2"))
					{
						call.Json(200, new JsonObject());
						return true;
					}
					string path = ((string)args["commit"]["path"]).Trim('/');
					int slash = path.LastIndexOf('/');
					Entry written = Write(slash < 0 ? "" : path.Substring(0, slash), path.Substring(slash + 1), buffer.ToArray(), (string)args["commit"]["mode"] == "overwrite");
					_uploads.TryRemove(session, out _);
					if (written == null)
						DropboxError(call, 409, "path");
					else
						call.Json(200, DropboxJson(written));
					return true;
				}
			}
			return false;
		}
	}
}
