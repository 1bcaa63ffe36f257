namespace Infragistics 
{
    public class MicrosoftGetEmailAddressesRequest : MicrosoftRequestBase
    {
        public MicrosoftGetEmailAddressesRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "MicrosoftGetEmailAddressesRequest", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        // Must be provided
        public string UID { get; set; }
        // optional
        public string Search { get; set; }
        public ProviderBase MicrosoftProvider { get; set; }

        public override string ResolveAction()
        {
            return "people";
        }

        public override CPDictionary ResolveParams()
        {
            // Explanation of the params:
            // $Select = properties to return in the response
            // personType = type of the contact in the response. https://learn.microsoft.com/en-us/graph/api/person-get?view=graph-rest-1.0

            // Microsoft returns all the contacts, and apply filter to results when user input, so we filter by contact only response
            CPDictionary dict = new CPDictionary();
            dict["$select"] = "displayName,emailAddresses,personType";
            if (Search != null)
            {
                // The term is wrapped in double quotes, for example "ann smith" is sent as "\"ann
                // smith\"".
                dict["$search"] = $"\"{Search}\"";
            }

            return dict;
        }

        public override bool ParamsInRequestURL()
        {
            // MS graph no longer supports params for "search", need to be in the URL
            return true;
        }

        public override bool URLEncodeParams()
        {
            // The MS Graph expects these params to be encoded
            return true;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            CPList suggestions = new CPList();
            CPList people = response.ResolveListForKey("value");
            int count = people.Count;
            for (int i = 0; i < count; i++)
            {
                CPJSONObject personObject = CPJSONObject.CreateFromJSONObject(people[i]);
                string personType = personObject.ResolveStringForKey("personType");
                // We filter to show only the contact. Remove everything else
                if (personType == "Person")
                {
                    CPList addrList = personObject.ResolveListForKey("emailAddresses");
                    // Add each email address as a suggestion
                    if (addrList != null)
                    {
                        int addrCount = addrList.Count;
                        // A person with several addresses gives one name and email suggestion per
                        // address.
                        for (int j = 0; j < addrCount; j++)
                        {
                            CPJSONObject jumble = CPJSONObject.CreateFromJSONObject(addrList[j]);
                            string addr = jumble.ResolveStringForKey("address");
                            CPJSONObject suggestion = new CPJSONObject();
                            suggestion.SetValueForKey("name", personObject.ResolveStringForKey("displayName"));
                            suggestion.SetValueForKey("email", addr);
                            suggestions.Add(suggestion);
                        }
                    }
                }
            }
            return suggestions;
         }

        public override void Execute()
        {
            // A search that is not made only of letters, letter numerals and separators is refused
            // before any request is sent. A null search skips the check.
            if (Search != null && !NativeStringUtility.RegexMatch(SearchPattern, Search))
            {
                Error(new CloudError() { ErrorMessage = "Not supported character" });
                return;
            }
            base.Execute();
        }
        // Only letters and whitespace
        private string SearchPattern = "^[\\p{L}|\\p{Nl}|\\p{Z}]+$";
        public override void Error(CloudError error)
        {
          base.Error(error);
        }
    }
}
