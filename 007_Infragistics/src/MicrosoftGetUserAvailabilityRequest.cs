/*
 * Asks for meeting times that suit a list of attendees by POSTing to findmeetingtimes. The body
 * holds one attendee entry per address in Attendees, plus a location constraint with
 * suggestLocation set to false.
 */
using System;

namespace Infragistics 
{
    public class MicrosoftGetUserAvailabilityRequest : MicrosoftRequestBase
    {
        public MicrosoftGetUserAvailabilityRequest(string contextId,
            OAuthKeys keys,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "MSGetAvail", token,  success, error)
        {
        }

        public DateTime Start { get; set;}
        public DateTime End { get; set;}
        public CPList Attendees { get; set;}

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override string ResolveAction()
        {
            return "findmeetingtimes";
        }

        public override string ResolvePostContent()
        {
            CPJSONObject jsonReq = new CPJSONObject();

            // Add attendee list
            CPList atendees = new CPList();
            // Attendees must be set before the body is built, since the loop reads its Count; each
            // element is written as an address value.
            for(int i = 0; i < Attendees.Count; i++)
            {
                CPJSONObject ja = new CPJSONObject();

                CPJSONObject attInfo = new CPJSONObject();
                attInfo.SetValueForKey("address", Attendees[i]);
                ja.SetJSONForKey("emailAddress", attInfo);

                // The list takes the underlying JSONObject of each entry rather than the wrapper,
                // so one attendee becomes {"emailAddress": {"address": "..."}}.
                atendees.Add(ja.JSONObject);
            }
            jsonReq.SetValueForKey("attendees", atendees);

            // Add location constraint
            CPJSONObject objLoc = new CPJSONObject();
            // suggestLocation is nested inside a separate locationConstraint object, not placed at
            // the top level.
            objLoc.SetValueForKey("suggestLocation", false);
            jsonReq.SetJSONForKey("locationConstraint", objLoc);

            return jsonReq.ConvertToString();
        }
    }
}
