// Stand-in for the web service that part 007's InfragisticsWebCloudFileManager lists folders
// through (InfragisticsGetFilesInFolder: POST <BaseServiceFabricURL>/api/CloudFile with the folder
// id), answered from the server's folder. Point InfragisticsAPIRequestBase.CurrentConfiguration's
// BaseServiceFabricURL at <server>/web. Ids are the hex of the relative path; a null id is the root.
using System.Linq;
using System.Text.Json.Nodes;

namespace CloudServerStub
{
	public sealed partial class CloudServer
	{
		private bool Web(Call call)
		{
			if (call.Method != "POST" || call.Path != "/api/CloudFile")
				return false;
			string id = (string)call.BodyJson["id"];
			Entry folder = id == null ? Find("") : Find(Unhex(id));
			if (folder == null || !folder.IsFolder)
			{
				call.Json(404, new JsonObject { ["error"] = "not_found" });
				return true;
			}
			JsonArray files = new JsonArray(Children(folder).Select(e => (JsonNode)new JsonObject
			{
				["name"] = e.Name,
				["pathIdentifier"] = Hex(e.Rel),
				["isFolder"] = e.IsFolder,
				["size"] = e.Size,
				["modifiedDate"] = e.ModifiedText,
			}).ToArray());
			call.Json(200, new JsonObject { ["files"] = files });
			return true;
		}
	}
}
