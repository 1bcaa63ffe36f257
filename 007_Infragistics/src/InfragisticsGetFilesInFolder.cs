/*
 * Posts a folder id to the cloud-file endpoint of the Infragistics API and asks for items to be
 * filled in. Each entry of the reply's files list becomes a GenericCloudFile, and folders can
 * optionally be kept alone.
 */
using System;

namespace Infragistics
{
	public class InfragisticsGetFilesInFolder : InfragisticsAPIRequestBase
	{
		private string _id;

		public InfragisticsGetFilesInFolder(string contextId, string id, RequestSuccessBlock success, RequestErrorBlock error)
			: base(contextId, "IG_GetFilesInFolder", success, error)
		{
			_id = id;
		}

		/// <summary>
		/// Read only while the response is processed, so it must be set before the reply arrives;
		/// the file manager sets it right after construction.
		/// </summary>
		public bool FoldersOnly { get; set; }

		public override string ResolvePostContent()
		{
			var json = new CPJSONObject();
			json.SetValueForKey("id", _id);
			
			var modifier = new CPList();
			modifier.Add(DocumentLink.ModifierFillItems);

			json.SetValueForKey(DocumentLink.ModiferKey, modifier);

			return json.ConvertToString();
		}

		public override string ResolveAction()
		{
			// HARDCODED API path
			return DocumentLink.DocumentTypeCloudFile;
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.POST;
		}

		public override Object ProcessJSONResponse(CPJSONObject response)
		{
			var files = new CPList();
			
			var filesList = response.ResolveListForKey("files");
			for (int index = 0, count = filesList.Count; index < count; index++)
			{
				var file = new GenericCloudFile(this.ContextId, CPJSONObject.CreateFromJSONObject(filesList[index]));
				// && binds tighter than ||, so a file is kept when FoldersOnly is false, or when
				// FoldersOnly is true and the file is a folder. With FoldersOnly true, a reply of
				// 2 folders and 3 files yields a list of 2.
				if (this.FoldersOnly == true && file.IsFolder == true || this.FoldersOnly == false)
				{
					files.Add(file);
				}
			}
			
			return files;
		}
	}
}
