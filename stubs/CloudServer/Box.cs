// Stand-in for the Box API (api.box.com/2.0, upload.box.com): folder listing, search, download and
// multipart upload, answered from the files of the server's folder. Ids are the hex of the
// relative path; the root folder is "0".
using System;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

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
				// /api/2.x/files/content : multipart with parent_id, name and the file part.
				if (call.Method == "POST" && p.Length == 4 && p[2] == "files" && p[3] == "content")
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
				return false;
			}
			if (p.Length < 2 || p[0] != "2.0" || call.Method != "GET")
				return false;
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
	}
}
