// Stand-in for Microsoft Graph / OneDrive (graph.microsoft.com/{v1.0|beta}/{me|users/{id}}/drive,
// one user): children, search, item, content download, upload sessions (createUploadSession, then
// chunk PUTs to the session URL, which needs no bearer token), simple uploads, permissions (the
// owner only) and createLink (an anonymous link per item and type), answered from the server's
// folder. Ids are the hex of the relative path; the root is "root".
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace CloudServerStub
{
	public sealed partial class CloudServer
	{
		private static string GraphId(Entry e) => e.Rel.Length == 0 ? "root" : Hex(e.Rel);

		private Entry GraphFind(string id) => id == "root" ? Find("") : Find(Unhex(id));

		private static JsonObject GraphJson(Entry e)
		{
			// createdDateTime is filled with the modification time, not a creation time.
			JsonObject json = new JsonObject
			{
				["id"] = GraphId(e),
				["name"] = e.Rel.Length == 0 ? "root" : e.Name,
				["size"] = e.Size,
				["createdDateTime"] = e.ModifiedText,
				["lastModifiedDateTime"] = e.ModifiedText,
				["webUrl"] = "https://onedrive.live.com/" + GraphId(e),
				["createdBy"] = new JsonObject { ["user"] = new JsonObject { ["id"] = "stub-user", ["displayName"] = "Stub User" } },
			};
			if (e.Rel.Length > 0)
				json["parentReference"] = new JsonObject { ["id"] = e.ParentRel.Length == 0 ? "root" : Hex(e.ParentRel), ["path"] = "/drive/root:/" + e.ParentRel };
			if (e.IsFolder)
				json["folder"] = new JsonObject { ["childCount"] = Directory.EnumerateFileSystemEntries(e.Full).Count() };
			else
				json["file"] = new JsonObject { ["mimeType"] = MimeType(e.Name) };
			return json;
		}

		private static JsonObject GraphList(System.Collections.Generic.IEnumerable<Entry> entries)
		{
			// Every entry comes in one page with no @odata.nextLink, unlike Graph, which pages
			// large listings.
			return new JsonObject { ["value"] = new JsonArray(entries.Select(e => (JsonNode)GraphJson(e)).ToArray()) };
		}

		private void GraphError(Call call, int status, string code)
		{
			call.Json(status, new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["message"] = code } });
		}

		/// <summary>Chunk PUTs to an upload session URL; these carry no bearer token.</summary>
		private bool GraphUploadSession(Call call)
		{
			Match m = Regex.Match(call.Path, "^/uploadSession/([0-9a-f]+)$");
			if (call.Host != "graph.microsoft.com" || call.Method != "PUT" || !m.Success)
				return false;
			string session = m.Groups[1].Value;
			if (!_uploads.ContainsKey(session))
			{
				GraphError(call, 404, "itemNotFound");
				return true;
			}
			long held = AppendChunk(session, call);
			if (held < 0)
			{
				GraphError(call, 416, "invalidRange");
				return true;
			}
			if (held < RangeTotal(call))
			{
				call.Json(202, new JsonObject { ["nextExpectedRanges"] = new JsonArray(held + "-") });
				return true;
			}
			string[] target = _uploadTargets[session].Split('\n');
			// Only "replace" overwrites here; "rename" acts like "fail", where Graph would pick a
			// new name.
			Entry written = Write(target[0], target[1], _uploads[session].ToArray(), target[2] == "replace");
			_uploads.TryRemove(session, out _);
			if (written == null)
				GraphError(call, 409, "nameAlreadyExists");
			else
				call.Json(201, GraphJson(written));
			return true;
		}

		private bool Graph(Call call)
		{
			string path = Uri.UnescapeDataString(call.Path);
			Match m = Regex.Match(path, @"^/(?:v1\.0|beta)/(?:me|users/[^/]+)(/.*)?$", RegexOptions.IgnoreCase);
			if (!m.Success)
				return false;
			string rest = m.Groups[1].Value;
			if (rest.TrimEnd('/').Length == 0 && call.Method == "GET")
			{
				call.Json(200, new JsonObject { ["id"] = "stub-user", ["displayName"] = "Stub User", ["mail"] = "stub.user@127.0.0.1", ["userPrincipalName"] = "stub.user@127.0.0.1" });
				return true;
			}
			// drive/root or drive/items/{id}, then an optional ":/name:" and an optional action.
			m = Regex.Match(rest, @"^/drive/(?:root|items/([^/:]+))(?::/([^:]+):)?(?:/(.*))?$");
			if (!m.Success)
				return false;
			Entry item = m.Groups[1].Success ? GraphFind(m.Groups[1].Value) : Find("");
			string childName = m.Groups[2].Success ? m.Groups[2].Value : null;
			string action = m.Groups[3].Success ? m.Groups[3].Value : "";
			if (item == null)
			{
				GraphError(call, 404, "itemNotFound");
				return true;
			}
			if (childName != null)
			{
				if (call.Method == "POST" && action == "createUploadSession")
				{
					string behavior = (string)call.BodyJson["item"]?["@microsoft.graph.conflictBehavior"] ?? "fail";
					string session = NewId();
					_uploads[session] = new MemoryStream();
					_uploadTargets[session] = item.Rel + "\n" + childName + "\n" + behavior;
					call.Json(200, new JsonObject { ["uploadUrl"] = "https://graph.microsoft.com/uploadSession/" + session, ["expirationDateTime"] = DateTime.UtcNow.AddHours(1).ToString("o") });
					return true;
				}
				if (call.Method == "PUT" && action == "content")
				{
					Entry written = Write(item.Rel, childName, call.Body, true);
					if (written == null)
						GraphError(call, 409, "nameAlreadyExists");
					else
						call.Json(201, GraphJson(written));
					return true;
				}
				return false;
			}
			if (call.Method == "POST" && action == "createLink")
			{
				string type = (string)call.BodyJson["type"];
				// The scope in the request body is ignored, so the link is always anonymous.
				// Nothing is stored, so a second call gives the same id.
				call.Json(201, new JsonObject { ["id"] = type + "-" + GraphId(item), ["roles"] = new JsonArray(type == "edit" ? "write" : "read"), ["link"] = new JsonObject { ["type"] = type, ["scope"] = "anonymous", ["webUrl"] = "https://1drv.ms/" + type + "/" + GraphId(item) } });
				return true;
			}
			if (call.Method != "GET")
				return false;
			Match search = Regex.Match(action, @"^search\(q='(.*)'\)$");
			if (action == "")
				call.Json(200, GraphJson(item));
			else if (action == "children" && item.IsFolder)
				call.Json(200, GraphList(Children(item)));
			else if (search.Success && item.IsFolder)
				call.Json(200, GraphList(Descendants(item).Where(e => Matches(e, search.Groups[1].Value.Replace("''", "'")))));
			else if (action == "permissions")
				call.Json(200, new JsonObject { ["value"] = new JsonArray(new JsonObject { ["id"] = "owner", ["roles"] = new JsonArray("owner"), ["grantedTo"] = new JsonObject { ["user"] = new JsonObject { ["id"] = "stub-user", ["displayName"] = "Stub User" } } }) });
			else if (action == "content" && !item.IsFolder)
				call.Bytes(200, File.ReadAllBytes(item.Full), MimeType(item.Name));
			else
				return false;
			return true;
		}
	}
}
