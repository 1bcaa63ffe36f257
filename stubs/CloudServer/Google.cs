// Stand-in for the Google Drive API v3 (www.googleapis.com/drive/v3, /upload/drive/v3): file
// queries ("'<id>' in parents", "name contains", "fullText contains"), metadata, download
// (alt=media) and resumable upload, answered from the server's folder. Ids are the hex of the
// relative path; the root folder is "root".
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace CloudServerStub
{
	public sealed partial class CloudServer
	{
		private const string GoogleFolderType = "application/vnd.google-apps.folder";

		private static string GoogleId(Entry e) => e.Rel.Length == 0 ? "root" : Hex(e.Rel);

		private Entry GoogleFind(string id) => id == "root" ? Find("") : Find(Unhex(id));

		private static JsonObject GoogleJson(Entry e)
		{
			// All these fields are always sent, whatever fields parameter the request names; Drive
			// v3 returns only the fields asked for, or a short default set.
			JsonObject json = new JsonObject
			{
				["kind"] = "drive#file",
				["id"] = GoogleId(e),
				["name"] = e.Name,
				["mimeType"] = e.IsFolder ? GoogleFolderType : MimeType(e.Name),
				["parents"] = new JsonArray(e.Rel.Length == 0 ? "" : (e.ParentRel.Length == 0 ? "root" : Hex(e.ParentRel))),
				["modifiedTime"] = e.ModifiedText,
				["version"] = e.Modified.Ticks.ToString(),
				["owners"] = new JsonArray(new JsonObject { ["displayName"] = "Stub User", ["emailAddress"] = "stub.user@127.0.0.1", ["me"] = true }),
			};
			if (!e.IsFolder)
				json["size"] = e.Size.ToString();
			return json;
		}

		/// <summary>Evaluates the parts of a Drive query that the client sends.</summary>
		private IQueryable<Entry> GoogleQuery(string q)
		{
			// Unlike Drive, other clauses are ignored when an "in parents" clause is present, name
			// and fullText terms are ORed rather than ANDed, and a query with no such terms (or
			// none at all) matches nothing, where Drive would list every file.
			q = q ?? "";
			Match parent = Regex.Match(q, @"'([^']*)' in parents");
			if (parent.Success)
			{
				Entry folder = GoogleFind(parent.Groups[1].Value);
				return (folder == null || !folder.IsFolder ? Enumerable.Empty<Entry>() : Children(folder)).AsQueryable();
			}
			var terms = Regex.Matches(q, @"(name|fullText) contains '((?:\\.|[^'\\])*)'")
				.Select(m => (Field: m.Groups[1].Value, Text: Regex.Replace(m.Groups[2].Value, @"\\(.)", "$1"))).ToList();
			return Descendants(Find("")).Where(e => terms.Any(t => t.Field == "name"
				? e.Name.Contains(t.Text, StringComparison.OrdinalIgnoreCase)
				: Matches(e, t.Text))).AsQueryable();
		}

		private bool Google(Call call)
		{
			string[] p = call.Path.Trim('/').Split('/');
			if (call.Path == "/oauth2/v3/userinfo" && call.Method == "GET")
			{
				call.Json(200, new JsonObject { ["sub"] = "stub-user", ["name"] = "Stub User", ["given_name"] = "Stub", ["email"] = "stub.user@127.0.0.1" });
				return true;
			}
			if (call.Path == "/drive/v3/drives" && call.Method == "GET")
			{
				// No shared drives: only "My Drive", the folder itself.
				call.Json(200, new JsonObject { ["kind"] = "drive#driveList", ["drives"] = new JsonArray() });
				return true;
			}
			if (p.Length >= 3 && p[0] == "drive" && p[1] == "v3" && p[2] == "files" && call.Method == "GET")
			{
				if (p.Length == 3)
				{
					// Every match is returned in one list with no nextPageToken, and pageSize is
					// ignored.
					JsonArray files = new JsonArray(GoogleQuery(call.Query("q")).Select(e => (JsonNode)GoogleJson(e)).ToArray());
					call.Json(200, new JsonObject { ["kind"] = "drive#fileList", ["incompleteSearch"] = false, ["files"] = files });
					return true;
				}
				Entry entry = GoogleFind(p[3]);
				if (entry == null)
				{
					call.Json(404, new JsonObject { ["error"] = new JsonObject { ["code"] = 404, ["message"] = "File not found" } });
					return true;
				}
				if (call.Query("alt") == "media" && !entry.IsFolder)
					call.Bytes(200, File.ReadAllBytes(entry.Full), MimeType(entry.Name));
				else
					call.Json(200, GoogleJson(entry));
				return true;
			}
			if (p.Length == 4 && p[0] == "upload" && p[3] == "files")
			{
				string session = call.Query("upload_id");
				if (call.Method == "POST" && session == null)
				{
					JsonObject meta = call.BodyJson;
					string parentId = meta["parents"]?.AsArray().Select(n => (string)n).FirstOrDefault(n => n != null) ?? "root";
					Entry parent = GoogleFind(parentId);
					if (parent == null || !parent.IsFolder)
					{
						call.Json(404, new JsonObject { ["error"] = new JsonObject { ["code"] = 404, ["message"] = "Parent not found" } });
						return true;
					}
					session = NewId();
					_uploads[session] = new MemoryStream();
					_uploadTargets[session] = parent.Rel + "\n" + (string)meta["name"];
					call.Response.Headers["Location"] = "https://www.googleapis.com/upload/drive/v3/files?uploadType=resumable&upload_id=" + session;
					call.Status(200);
					return true;
				}
				if (call.Method == "PUT" && session != null && _uploads.ContainsKey(session))
				{
					long held = AppendChunk(session, call);
					if (held < 0)
					{
						call.Json(400, new JsonObject { ["error"] = new JsonObject { ["code"] = 400, ["message"] = "Bad range" } });
						return true;
					}
					if (held < RangeTotal(call))
					{
						call.Response.Headers["Range"] = "bytes=0-" + (held - 1);
						call.Status(308);
						return true;
					}
					string[] target = _uploadTargets[session].Split('\n');
					// Passing false refuses an existing name with 409, where Drive allows several
					// files of the same name in one folder.
					Entry written = Write(target[0], target[1], _uploads[session].ToArray(), false);
					_uploads.TryRemove(session, out _);
					if (written == null)
						call.Json(409, new JsonObject { ["error"] = new JsonObject { ["code"] = 409, ["message"] = "Name in use" } });
					else
						call.Json(200, GoogleJson(written));
					return true;
				}
			}
			return false;
		}
	}
}
