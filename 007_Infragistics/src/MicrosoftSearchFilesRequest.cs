/*
 * Runs a search GET for Query, either from the drive root or under the item in Path, and turns
 * each entry of the response's "value" list into a MicrosoftFile.
 */
namespace Infragistics 
{
    public class MicrosoftSearchFilesRequest : MicrosoftRequestBase
    {
        public MicrosoftSearchFilesRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "OneDriveSearchFiles", token, success, error)
        {
        }

        public string Query { get; set; }
        public string Path { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            // Single quotes are doubled so the query stays inside the quoted q='...' argument:
            // O'Neil becomes O''Neil. A null Query searches for an empty string.
            string query = Query == null ? "" : Query.Replace("'", "''");
            if (Path == null || Path.Length == 0)
            {
                return "drive/root/search(q='" + query + "')";
            }
            else
            {
                return "drive/items/" + Path + "/search(q='" + query + "')";
            }
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            CPList files = new CPList();
            // The response must contain a "value" list, because its Count is read without a null
            // check.
            CPList values = response.ResolveListForKey("value");
            int count = values.Count;
            for (int i = 0; i < count; i++)
            {
                // Each file carries OwnerUserId and the token's AdditionalIdentifier.
                files.Add(new MicrosoftFile(CPJSONObject.CreateFromJSONObject(values[i]), OwnerUserId,TokenState.AdditionalIdentifier));
            }

            return files;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }
}
