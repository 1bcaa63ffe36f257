/*
 * Sends one email through the sendMail action with a POST whose JSON body nests a message object
 * holding the subject, an HTML body and a single recipient.
 */
namespace Infragistics 
{
    public class MicrosoftSendEmailRequest : MicrosoftRequestBase
    {
        public MicrosoftSendEmailRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "MicrosoftSendEmailRequest", token, success, error)
        {
        }

        // Must be provided
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override string ResolveAction()
        {
            return "sendMail";
        }

        public override string ResolvePostContent()
        {

            // Format of the POST URL
            // https://graph.microsoft.com/v1.0/me/sendMail

            CPJSONObject req = new CPJSONObject();

            // Add Message Properties
            CPJSONObject message = new CPJSONObject();
            message.SetValueForKey("subject", Subject);

            // Add body
            CPJSONObject body = new CPJSONObject();
            // contentType is fixed to HTML, so Body is always sent as HTML and never as plain
            // text.
            body.SetValueForKey("contentType", "HTML");
            body.SetValueForKey("content", Body);
            message.SetJSONForKey("body", body);

            // To holds one address; the recipient is built as {"emailAddress": {"address": To}}
            // and put in a one-item toRecipients list.
            CPJSONObject iemm = new CPJSONObject();
            iemm.SetValueForKey("address", To);

            CPJSONObject eaddr = new CPJSONObject();
            eaddr.SetJSONForKey("emailAddress", iemm);

            CPList rcpts = new CPList();
            // The list stores the underlying JSONObject, not the wrapper, so the entry serializes
            // as plain nested JSON.
            rcpts.Add(eaddr.JSONObject);

            message.SetValueForKey("toRecipients", rcpts);

            req.SetJSONForKey("message", message);

            // The resulting shape is {"message": {"subject": ..., "body": {"contentType": "HTML",
            // "content": ...}, "toRecipients": [...]}}.
            return req.ConvertToString();
        }
    }
}
