// Stand-in for the Box API (api.box.com/2.0, upload.box.com/api/2.0): folder listing, search,
// download, multipart upload and chunked upload sessions, answered from the files of the server's
// folder. Ids are the hex of the relative path; the root folder is "0".
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace CloudServerStub
{
	public sealed partial class CloudServer
	{
		private static string BoxId(Entry e) => e.Rel.Length == 0 ? "0" : Hex(e.Rel);

		private Entry BoxFind(string id) => id == "0" ? Find("") : Find(Unhex(id));

		private JsonObject BoxJson(Entry e)
		{
			JsonArray path = new JsonArray();
			string rel = "";
			path.Add(new JsonObject { ["type"] = "folder", ["id"] = "0", ["name"] = "All Files" });
			if (e.Rel.Length > 0)
			{
				foreach (string part in e.ParentRel.Split('/', StringSplitOptions.RemoveEmptyEntries))
				{
					rel = rel.Length == 0 ? part : rel + "/" + part;
					path.Add(new JsonObject { ["type"] = "folder", ["id"] = Hex(rel), ["name"] = part });
				}
			}
			JsonObject json = new JsonObject
			{
				["type"] = e.IsFolder ? "folder" : "file",
				["id"] = BoxId(e),
				["name"] = e.Rel.Length == 0 ? "All Files" : e.Name,
				["size"] = e.Size,
				["modified_at"] = e.ModifiedText,
				["owned_by"] = new JsonObject { ["type"] = "user", ["id"] = "1", ["name"] = "Stub User", ["login"] = "stub.user@127.0.0.1" },
				["path_collection"] = new JsonObject { ["total_count"] = e.Rel.Length == 0 ? 0 : path.Count, ["entries"] = e.Rel.Length == 0 ? new JsonArray() : path },
			};
			if (e.Rel.Length > 0)
				json["parent"] = new JsonObject { ["type"] = "folder", ["id"] = e.ParentRel.Length == 0 ? "0" : Hex(e.ParentRel) };
			return json;
		}

		private JsonObject BoxEntries(System.Collections.Generic.IEnumerable<Entry> entries)
		{
			JsonArray list = new JsonArray(entries.Select(e => (JsonNode)BoxJson(e)).ToArray());
			return new JsonObject { ["total_count"] = list.Count, ["entries"] = list };
		}

		private bool Box(Call call)
		{
			string[] p = call.Path.Trim('/').Split('/');
			if (call.Host == "upload.box.com")
			{
				// /api/2.0/files/content : multipart with parent_id, name and the file part.
				if (call.Method == "POST" && p.Length == 4 && p[1] == "2.0" && p[2] == "files" && p[3] == "content")
				{
					Multipart form = Multipart.Parse(call.Request.ContentType, call.Body);
					Entry parent = BoxFind(form.Text("parent_id") ?? "0");
					if (parent == null || form.File == null)
					{
						call.Json(404, new JsonObject { ["type"] = "error", ["code"] = "not_found" });
						return true;
					}
					Entry written = Write(parent.Rel, form.Text("name") ?? form.FileName, form.File, false);
					if (written == null)
						call.Json(409, new JsonObject { ["type"] = "error", ["code"] = "item_name_in_use" });
					else
						call.Json(201, BoxJson(written));
					return true;
				}
				if (p.Length >= 4 && p[1] == "2.0" && p[2] == "files" && p[3] == "upload_sessions")
					return BoxUploadSession(call, p);
				return false;
			}
			if (p.Length < 2 || p[0] != "2.0" || call.Method != "GET")
				return false;
			// Answers with one fixed user whatever token is sent, whereas Box names the account
			// the token was issued for.
			if (p[1] == "users" && p.Length == 3 && p[2] == "me")
			{
				call.Json(200, new JsonObject { ["type"] = "user", ["id"] = "1", ["name"] = "Stub User", ["login"] = "stub.user@127.0.0.1" });
				return true;
			}
			if (p[1] == "search")
			{
				Entry scope = call.Query("ancestor_folder_ids") == null ? Find("") : BoxFind(call.Query("ancestor_folder_ids"));
				string[] extensions = call.Query("file_extensions")?.Split(',', StringSplitOptions.RemoveEmptyEntries);
				call.Json(200, BoxEntries(scope == null ? Enumerable.Empty<Entry>() : Descendants(scope).Where(e =>
					Matches(e, call.Query("query")) && (extensions == null || extensions.Any(x => e.Name.EndsWith("." + x, StringComparison.OrdinalIgnoreCase))))));
				return true;
			}
			Entry entry = p.Length >= 3 ? BoxFind(p[2]) : null;
			if (entry == null || entry.IsFolder != (p[1] == "folders"))
			{
				call.Json(404, new JsonObject { ["type"] = "error", ["code"] = "not_found" });
				return true;
			}
			// Folder items come back all at once, with any limit or offset ignored. File content
			// is sent straight back with 200, where Box answers a content request with a 302
			// redirect to a download location.
			if (p.Length == 3)
				call.Json(200, BoxJson(entry));
			else if (p[3] == "items" && entry.IsFolder)
				call.Json(200, BoxEntries(Children(entry)));
			else if (p[3] == "content" && !entry.IsFolder)
				call.Bytes(200, System.IO.File.ReadAllBytes(entry.Full), MimeType(entry.Name));
			else
				return false;
			return true;
		}

		/// <summary>
		/// /api/2.0/files/upload_sessions: create with folder_id, file_name and file_size; PUT
		/// /&lt;id&gt; sends one part with "Content-Range: bytes a-b/total", in order; POST
		/// /&lt;id&gt;/commit writes the file.
		/// </summary>
		private bool BoxUploadSession(Call call, string[] p)
		{
			const long partSize = 8388608;
			if (call.Method == "POST" && p.Length == 4)
			{
				JsonObject meta = call.BodyJson;
				string folderId = (string)meta["folder_id"];
				Entry parent = folderId == null ? null : BoxFind(folderId);
				if (parent == null || !parent.IsFolder)
				{
					call.Json(folderId == null ? 400 : 404, new JsonObject { ["type"] = "error", ["code"] = folderId == null ? "bad_request" : "not_found" });
					return true;
				}
				string created = NewId();
				_uploads[created] = new MemoryStream();
				_uploadTargets[created] = parent.Rel + "\n" + (string)meta["file_name"];
				call.Json(201, new JsonObject { ["type"] = "upload_session", ["id"] = created, ["part_size"] = partSize,
					["total_parts"] = ((long)meta["file_size"] + partSize - 1) / partSize, ["num_parts_processed"] = 0 });
				return true;
			}
			string session = p.Length >= 5 ? p[4] : null;
			if (session == null || !_uploads.ContainsKey(session))
			{
				call.Json(404, new JsonObject { ["type"] = "error", ["code"] = "not_found" });
				return true;
			}
			MemoryStream buffer = _uploads[session];
			if (call.Method == "PUT" && p.Length == 5)
			{
				// The range must be exactly "bytes a-b/total" and end with this part; AppendChunk checks its start.
				Match range = Regex.Match(call.Header("Content-Range") ?? "", @"^bytes \d+-(\d+)/\d+$");
				// Any Digest header is ignored, so a part is taken without the SHA-1 check that
				// Box makes on it.
				long held = range.Success && long.Parse(range.Groups[1].Value) + 1 == buffer.Length + call.Body.Length ? AppendChunk(session, call) : -1;
				if (held < 0)
				{
					call.Json(416, new JsonObject { ["type"] = "error", ["code"] = "range_not_satisfiable" });
					return true;
				}
				long offset = held - call.Body.Length;
				call.Json(200, new JsonObject { ["part"] = new JsonObject { ["part_id"] = NewId().Substring(0, 8).ToUpperInvariant(), ["offset"] = offset,
					["size"] = call.Body.Length, ["sha1"] = Convert.ToHexString(SHA1.HashData(call.Body)).ToLowerInvariant() } });
				return true;
			}
			// The request body with its parts list and the Digest header of the whole file go
			// unread, whereas Box checks both before it assembles the file.
			if (call.Method == "POST" && p.Length == 6 && p[5] == "commit")
			{
				string[] target = _uploadTargets[session].Split('\n');
				Entry written = Write(target[0], target[1], buffer.ToArray(), false);
				_uploads.TryRemove(session, out _);
				if (written == null)
					call.Json(409, new JsonObject { ["type"] = "error", ["code"] = "item_name_in_use" });
				else
					call.Json(201, new JsonObject { ["total_count"] = 1, ["entries"] = new JsonArray(BoxJson(written)) });
				return true;
			}
			return false;
		}
	}
}
