// Stand-in for the SharePoint Online REST API (<site>/_api/...), with OData JSON as sent for
// "Accept: application/json". Any host and site path is a site whose one document library,
// "Documents", holds the files of the server's folder: webs, lists, library and folder listings
// (Folders/Files expanded), file content ($value), Files/add uploads, file copyTo and search/postquery.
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
		private const string LibraryId = "5a3b7a4e-0d1c-4f7e-9b1a-6c2d8e9f0a11";

		/// <summary>
		/// The id comes from a hash of the relative path, so it changes when an entry is renamed or
		/// moved, unlike SharePoint's UniqueId, which is fixed when the item is created.
		/// </summary>
		private static Guid SharePointUniqueId(Entry e) => new Guid(MD5.HashData(Encoding.UTF8.GetBytes(e.Rel)));

		/// <summary>
		/// Item ids come from the same hash, reduced to 1..100000, where SharePoint numbers list
		/// items one after another. Two paths can therefore get the same id.
		/// </summary>
		private static int SharePointItemId(Entry e) => (BitConverter.ToInt32(MD5.HashData(Encoding.UTF8.GetBytes(e.Rel)), 0) & 0x7fffffff) % 100000 + 1;

		/// <summary>Server-relative URL of an entry: the site path, "/Documents", then the relative path.</summary>
		private static string SharePointUrl(string sitePath, Entry e) => sitePath + "/Documents" + (e.Rel.Length == 0 ? "" : "/" + e.Rel);

		private Entry SharePointFindUrl(string sitePath, string serverRelativeUrl)
		{
			string root = sitePath + "/Documents";
			if (serverRelativeUrl == root)
				return Find("");
			return serverRelativeUrl.StartsWith(root + "/") ? Find(serverRelativeUrl.Substring(root.Length + 1)) : null;
		}

		private JsonObject SharePointJson(string site, string sitePath, Entry e, bool expand)
		{
			string url = SharePointUrl(sitePath, e);
			JsonObject fields = e.Rel.Length == 0 ? null : new JsonObject
			{
				["Id"] = SharePointItemId(e),
				["UniqueId"] = SharePointUniqueId(e).ToString(),
				["FileSystemObjectType"] = e.IsFolder ? 1 : 0,
				["ParentList"] = new JsonObject { ["Id"] = LibraryId },
			};
			JsonObject json = new JsonObject
			{
				["Name"] = e.Rel.Length == 0 ? "Documents" : e.Name,
				["ServerRelativeUrl"] = url,
				["TimeLastModified"] = e.ModifiedText,
				["ListItemAllFields"] = fields,
			};
			if (e.IsFolder)
			{
				json["odata.id"] = site + "/_api/Web/GetFolderByServerRelativeUrl('" + url + "')";
				json["ItemCount"] = Directory.EnumerateFileSystemEntries(e.Full).Count();
				if (expand)
				{
					json["Folders"] = new JsonArray(Children(e).Where(c => c.IsFolder).Select(c => (JsonNode)SharePointJson(site, sitePath, c, false)).ToArray());
					json["Files"] = new JsonArray(Children(e).Where(c => !c.IsFolder).Select(c => (JsonNode)SharePointJson(site, sitePath, c, false)).ToArray());
				}
			}
			else
			{
				json["odata.id"] = site + "/_api/Web/GetFileByServerRelativeUrl('" + url + "')";
				json["Length"] = e.Size.ToString();
				fields["ServerRedirectedEmbedUrl"] = site + "/_layouts/15/Doc.aspx?sourcedoc=" + SharePointUniqueId(e);
				fields["EncodedAbsUrl"] = site.Substring(0, site.Length - sitePath.Length) + Uri.EscapeUriString(url);
			}
			return json;
		}

		private static JsonObject SearchRow(params (string Key, string Value)[] cells)
		{
			return new JsonObject { ["Cells"] = new JsonArray(cells.Select(c => (JsonNode)new JsonObject { ["Key"] = c.Key, ["Value"] = c.Value, ["ValueType"] = "Edm.String" }).ToArray()) };
		}

		private bool SharePoint(Call call)
		{
			string path = Uri.UnescapeDataString(call.Path);
			int api = path.IndexOf("/_api/", StringComparison.OrdinalIgnoreCase);
			if (api < 0)
				return false;
			string sitePath = path.Substring(0, api);
			string site = "https://" + call.Host + sitePath;
			string rest = path.Substring(api + "/_api".Length);
			Match m;

			if (call.Method == "GET" && rest.Equals("/web/webs", StringComparison.OrdinalIgnoreCase))
			{
				call.Json(200, new JsonObject { ["value"] = new JsonArray() });
				return true;
			}
			if (call.Method == "GET" && rest.Equals("/web/lists", StringComparison.OrdinalIgnoreCase))
			{
				Entry root = Find("");
				JsonObject library = new JsonObject
				{
					["odata.id"] = site + "/_api/Web/Lists(guid'" + LibraryId + "')",
					["Title"] = "Documents",
					["Id"] = LibraryId,
					["BaseType"] = 1,
					["BaseTemplate"] = 101,
					["ItemCount"] = Descendants(root).Count(),
					["RootFolder"] = new JsonObject { ["ServerRelativeUrl"] = SharePointUrl(sitePath, root) },
				};
				call.Json(200, new JsonObject { ["value"] = new JsonArray(library) });
				return true;
			}
			if (call.Method == "POST" && rest.Equals("/search/postquery", StringComparison.OrdinalIgnoreCase))
			{
				string text = (string)call.BodyJson["request"]?["Querytext"];
				// Only "*" or a plain text match is understood, not KQL. RowLimit and StartRow are
				// ignored and every row comes back at once.
				JsonArray rows = new JsonArray(Descendants(Find("")).Where(e => text == "*" || Matches(e, text)).Select(e => (JsonNode)SearchRow(
					("Title", e.IsFolder ? e.Name : Path.GetFileNameWithoutExtension(e.Name)),
					("FileExtension", e.IsFolder ? "" : Path.GetExtension(e.Name).TrimStart('.')),
					("ContentClass", "STS_ListItem_DocumentLibrary"),
					("Size", e.Size.ToString()),
					("Path", site.Substring(0, site.Length - sitePath.Length) + SharePointUrl(sitePath, e)),
					("UniqueID", "{" + SharePointUniqueId(e) + "}"),
					("SPWebUrl", site),
					("Author", "Stub User"),
					("LastModifiedTime", e.ModifiedText))).ToArray());
				call.Json(200, new JsonObject
				{
					["PrimaryQueryResult"] = new JsonObject
					{
						["RelevantResults"] = new JsonObject { ["RowCount"] = rows.Count, ["TotalRows"] = rows.Count, ["Table"] = new JsonObject { ["Rows"] = rows } },
					},
				});
				return true;
			}

			// A folder, by library root, id or server-relative URL, then an optional action.
			Entry folder = null;
			string action = null;
			if ((m = Regex.Match(rest, @"^/Web/Lists\(guid'([^']+)'\)/RootFolder(.*)$", RegexOptions.IgnoreCase)).Success)
			{
				// Only the one library id is known; any other list guid gives 404.
				folder = m.Groups[1].Value == LibraryId ? Find("") : null;
				action = m.Groups[2].Value;
			}
			else if ((m = Regex.Match(rest, @"^/Web/GetFolderById\('([^']+)'\)(.*)$", RegexOptions.IgnoreCase)).Success)
			{
				Guid id = Guid.Parse(m.Groups[1].Value);
				folder = Descendants(Find("")).FirstOrDefault(e => e.IsFolder && SharePointUniqueId(e) == id);
				action = m.Groups[2].Value;
			}
			else if ((m = Regex.Match(rest, @"^/Web/GetFolderByServerRelativeUrl\('((?:''|[^'])*)'\)(.*)$", RegexOptions.IgnoreCase)).Success)
			{
				folder = SharePointFindUrl(sitePath, m.Groups[1].Value.Replace("''", "'"));
				action = m.Groups[2].Value;
			}
			else if ((m = Regex.Match(rest, @"^/Web/GetFileByServerRelativeUrl\('((?:''|[^'])*)'\)(/\$value)?$", RegexOptions.IgnoreCase)).Success && call.Method == "GET")
			{
				Entry file = SharePointFindUrl(sitePath, m.Groups[1].Value.Replace("''", "'"));
				if (file == null || file.IsFolder)
					call.Json(404, new JsonObject { ["odata.error"] = new JsonObject { ["code"] = "-2130575338, System.IO.FileNotFoundException" } });
				else if (m.Groups[2].Success)
					call.Bytes(200, File.ReadAllBytes(file.Full), MimeType(file.Name));
				else
					call.Json(200, SharePointJson(site, sitePath, file, false));
				return true;
			}
			else if ((m = Regex.Match(rest, @"^/Web/GetFileByServerRelativeUrl\('((?:''|[^'])*)'\)/copyTo\(strnewurl='((?:''|[^'])*)',boverwrite=(true|false)\)$", RegexOptions.IgnoreCase)).Success && call.Method == "POST")
			{
				Entry file = SharePointFindUrl(sitePath, m.Groups[1].Value.Replace("''", "'"));
				string target = m.Groups[2].Value.Replace("''", "'");
				Entry into = SharePointFindUrl(sitePath, target.Substring(0, Math.Max(target.LastIndexOf('/'), 0)));
				Entry copied = file == null || file.IsFolder || into == null ? null : Write(into.Rel, target.Substring(target.LastIndexOf('/') + 1), File.ReadAllBytes(file.Full), m.Groups[3].Value == "true");
				if (copied == null)
					call.Json(400, new JsonObject { ["odata.error"] = new JsonObject { ["code"] = "-2130575257, Microsoft.SharePoint.SPException" } });
				else
					call.Json(200, new JsonObject { ["d"] = new JsonObject { ["CopyTo"] = null } });
				return true;
			}
			else
			{
				return false;
			}
			if (folder == null || !folder.IsFolder)
			{
				call.Json(404, new JsonObject { ["odata.error"] = new JsonObject { ["code"] = "-2147024894, System.IO.FileNotFoundException" } });
				return true;
			}
			// Folders and Files are always expanded, whatever $expand says, where SharePoint
			// includes them only when they are asked for.
			if (call.Method == "GET" && action.Length == 0)
			{
				call.Json(200, SharePointJson(site, sitePath, folder, true));
				return true;
			}
			if (call.Method == "POST" && (m = Regex.Match(action, @"^/Files/add\(url='((?:''|[^'])*)',overwrite=(true|false)\)$", RegexOptions.IgnoreCase)).Success)
			{
				Entry written = Write(folder.Rel, m.Groups[1].Value.Replace("''", "'"), call.Body, m.Groups[2].Value == "true");
				if (written == null)
					call.Json(400, new JsonObject { ["odata.error"] = new JsonObject { ["code"] = "-2130575257, Microsoft.SharePoint.SPException" } });
				else
					call.Json(200, SharePointJson(site, sitePath, written, false));
				return true;
			}
			return false;
		}
	}
}
