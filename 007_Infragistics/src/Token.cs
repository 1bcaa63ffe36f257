/*
 * Holds the fields of an OAuth token reply in a backing store. When JSON is set without an
 * absolute expiry, JSONSet turns the relative "expires_in" into one by adding the current time,
 * and isExpired compares that stored value with the clock.
 */
using System;

using Infragistics;


namespace Infragistics
{

    public class Token : BackingStoreObjectBase
    {

    private static readonly String ACCESS_TOKEN_KEY = "access_token";

    private static readonly String EXPIRATION_TIME_KEY = "expirationTime";


        public Token()
        {
        }

        public Token(CPJSONObject json) : base(json)
        {
        }

        protected override void JSONSet()
        {
            base.JSONSet();
            
            // An expirationTime that is already there, for example one restored earlier, is kept
            // and not recomputed.
            if ( !ContainsKey( Token.EXPIRATION_TIME_KEY ) )
            {
                // Compute expiration time
                long expiresIn = this.ResolveIntegerForKey("expires_in");
                if ( expiresIn != 0 )
                {
                    // Seconds from now become an absolute time; with expires_in 3600 at time 1000,
                    // the stored expiry is 4600.
                    SetValueForKey(Token.EXPIRATION_TIME_KEY, ( NativeRequestUtility.Utility().GetCurrentTimeInSeconds() + expiresIn ) );
                }
            }
        }

        public String GetAccessToken()
        {
            return ResolveStringForKey(ACCESS_TOKEN_KEY);
        }

        public void SetAccessToken(String accessToken)
        {
            SetValueForKey(ACCESS_TOKEN_KEY, accessToken);
        }

        public String GetIDToken()
        {
            return this.ResolveStringForKey("id_token");
        }

        public String GetRefreshToken()
        {
            return this.ResolveStringForKey("refresh_token");
        }

        public void SetRefreshToken( String v )
        {
            this.SetValueForKey("refresh_token", v );
        }

        public String GetTokenType()
        {
            return this.ResolveStringForKey("token_type");
        }

        public String GetResource()
        {
            return this.ResolveStringForKey("resource");
        }

        public String GetResourceTitle()
        {
            return this.ResolveStringForKey("resourceTitle");
        }

        public long GetExpirationTime()
        {
            return this.ResolveLongForKey(EXPIRATION_TIME_KEY);
        }

        public void SetExpirationTime(Object value)
        {
            this.SetValueForKey(EXPIRATION_TIME_KEY, value);
        }

        public bool isExpired()
        {
            
            if ( !ContainsKey( Token.EXPIRATION_TIME_KEY ) )
            {
                // A token with no known expiry counts as not expired.
                return false;
            }

            long expirationTime = this.ResolveLongForKey(EXPIRATION_TIME_KEY);
            if ( expirationTime == 0 )
            {
                // Never set
                return false;
            }
            long currentTimeSeconds = NativeRequestUtility.Utility().GetCurrentTimeInSeconds();
            // The comparison is strict, so at exactly the expiry second (4600 = 4600) the token is
            // still valid.
            return expirationTime < currentTimeSeconds;
        }
        
        public String GetEndPoint()
        {
            // Reads the same "resource" key as GetResource.
            return this.ResolveStringForKey("resource");
        }

    	public bool IsSharePointSubsiteToken()
    	{
    		return this.ResolveBoolForKey("isSharePointSubsiteToken");
    	}

    }

}
