/*
 * Holds two GET requests on the people endpoint: one lists up to 1000 people, the other does the
 * same but only for entries whose personType is Room. Neither overrides response processing.
 */
namespace Infragistics 
{
    public class MicrosoftListDirectoryRequest : MicrosoftRequestBase
    {
        public MicrosoftListDirectoryRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error)
            : base(contextId, "MSListPeople", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            // $top=1000 is fixed in the action, so entries past the first 1000 are not requested.
            return  "people?$top=1000";
        }
    }

    public class MicrosoftListRoomsRequest : MicrosoftRequestBase
    {
        public MicrosoftListRoomsRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error)
            : base(contextId, "ListRooms", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            // The filter is already URL-encoded (%20 for each space), so this string must not be
            // encoded again.
            return "people?$top=1000&$filter=personType%20eq%20'Room'";
        }
    }
}
