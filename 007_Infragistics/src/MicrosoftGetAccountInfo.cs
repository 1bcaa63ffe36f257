/*
 * Resolves the signed-in user's account info, either by a GET whose JSON becomes a
 * MicrosoftAccountUserInfo or, when built with useOnlyIdToken, straight from the id_token payload
 * with no network call. Both paths use DecodeIdTokenData, which reads the id token from TokenState
 * and converts its payload to JSON. In the GET path the token payload only fills in a missing
 * email.
 */
using System;

namespace Infragistics 
{
    public class MicrosoftGetAccountInfo : MicrosoftRequestBase
    {
        public MicrosoftGetAccountInfo(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : this(contextId, token, false, success, error)
        {
        }
        /// <summary>
        /// Passes a null context id and keeps the network path.
        /// </summary>
        public MicrosoftGetAccountInfo(TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : this(null, token, false, success, error)
        {
        }

        /// <summary>
        /// The only constructor that can set useOnlyIdToken; the other two chain here with false.
        /// </summary>
        public MicrosoftGetAccountInfo(string contextId,
            TokenState token,
            bool useOnlyIdToken,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "MS_GetAccount", token, success, error)
        {
            _useOnlyIdToken = useOnlyIdToken;
        }

        private bool _useOnlyIdToken;

        public override bool IsBeta { get { return false; } }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            // the request whole URL id https://graph.microsoft.com/v1.0/me
            return "";
        }

        public override SessionContentType ResolveContentType()
        {
            // Not to be included on GET requests
            return SessionContentType.None;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            MicrosoftAccountUserInfo userInfo = new MicrosoftAccountUserInfo(response);

            // If the email is missing (e.g. for Google accounts), try to get it from id_token
            if (userInfo.GetEmail() == null)
            {
                // Falls back to the id_token "email" claim, stored under "mail"; with no id token
                // or no email claim the info is returned without an email.
                CPJSONObject payload = DecodeIdTokenData();
                if(payload != null && payload.ContainsKey("email"))
                {
                    userInfo.SetValueForKey("mail", payload.ResolveObjectForKey("email"));
                }
            }
            return userInfo;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }

        public override void Execute()
        {
            // Execute is where the branch happens: with useOnlyIdToken set, base.Execute is never
            // called, so Success or Error is invoked directly from here.
            if (_useOnlyIdToken)
            {
                CPJSONObject payload = DecodeIdTokenData();
                // A null payload ends the request through Error and returns early, so Success is
                // not also called.
                if (payload == null)
                {
                    Error(new CloudError("Cannot get user information since id_token is missing or invalid", null));
                    return;
                }
                // Only the "sub" and "email" claims are used, as the user id and email.
                MicrosoftAccountUserInfo userInfo = new MicrosoftAccountUserInfo(payload.ResolveStringForKey("sub"),
                          payload.ResolveStringForKey("email"));
                Success(userInfo);
            }
            else
            {
                base.Execute();
            }
        }

        private CPJSONObject DecodeIdTokenData()
        {
            // Returns null when there is no id token; otherwise whatever ConvertPayloadToJSON
            // gives back, which both callers null-check.
            String idToken = TokenState.Token.GetIDToken();
            if (idToken == null)
            {
                return null;
            }
            return TokenState.ConvertPayloadToJSON(idToken);
        }

    }
}
