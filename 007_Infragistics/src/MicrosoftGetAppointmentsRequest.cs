/*
 * Lists calendar events between Start and End with a GET on calendarView.
 */
using System;

namespace Infragistics 
{
    public class MicrosoftGetAppointmentsRequest : MicrosoftRequestBase
    {
        public MicrosoftGetAppointmentsRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "MSGetAppointments", token, success, error)
        {
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            // Both bounds are treated as local time, converted to UTC, then formatted as ISO 8601
            // text for the startDateTime and endDateTime query parameters.
            return "calendarView?startDateTime=" + DateUtility.ConvertDateToISO8601(DateUtility.ConvertLocalTimeToUTC(Start)) + "&endDateTime=" + DateUtility.ConvertDateToISO8601(DateUtility.ConvertLocalTimeToUTC(End));
        }
    }
}
