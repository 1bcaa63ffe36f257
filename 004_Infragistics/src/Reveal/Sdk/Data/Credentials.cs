using System;

namespace Reveal.Sdk.Data
{
    /// <summary>
    /// Represents a credential used for user authentication with a username and password.
    /// </summary>
    public class UserNamePasswordCredential : Credential
    {
        /// <summary>
        /// Represents a username to be used in authenticating.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Represents a password to be used in authenticating.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Passes the credential type to the base so callers can tell credential kinds apart
        /// without type checks.
        /// </summary>
        public UserNamePasswordCredential() : base(CredentialType.UserNamePassword) { }

        /// <summary>
        /// Chains to the parameterless constructor so the credential type is always set before the
        /// fields are assigned.
        /// </summary>
        public UserNamePasswordCredential(string userName, string password): this() {
            UserName = userName;
            Password = password;
        }
    }

    /// <summary>
    /// Represents a credential used for OAuth authentication.
    /// </summary>
    public class OAuthCredential : Credential
    {
        /// <summary>
        /// Initializes instance of OAuthCredential.
        /// </summary>
        public OAuthCredential() : base(CredentialType.OAuth) { }

        /// <summary>
        /// Represents a key for OAuth provider.
        /// </summary>
        public string ProviderKey { get; set; }

        /// <summary>
        /// Represents a duration of access token in seconds.
        /// </summary>
        public int ExpiresIn { get; set; }

        /// <summary>
        /// Represents a time when access token expires.
        /// </summary>
        public long Expiration { get; set; }

        /// <summary>
        /// Represents credentials used for accessing protected resources.
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Represents credentials used for getting new access tokens.
        /// </summary>
        public string RefreshToken { get; set; }

        /// <summary>
        /// Represents credentials used for authentication.
        /// </summary>
        public string IdToken { get; set; }

        /// <summary>
        /// A method for determining whether or not the access token is currently expires (or about to expire).
        /// </summary>
        /// <param name="now">A <see cref="DateTime"/> object representing the date and time to use for determining whether or not expired.</param>
        /// <param name="toleranceMillis">A tolerance (in milliseconds) used to determine if the access token is about to expire.</param>
        /// <returns>True if the access token is expired or is about to expire; False otherwise.</returns>
        public bool IsExpired(DateTime now, long toleranceMillis) 
        {
            // An Expiration of zero means no expiry is known, so the token is treated as never
            // expiring regardless of the tolerance.
            if(this.Expiration == 0) 
            {
                return false;
            }
            // Expiration is compared in Unix milliseconds; with a tolerance of 60000 and
            // Expiration 1000000, any time from 940000 onward counts as expired, so callers can
            // refresh before the token actually lapses.
            return Infragistics.NativeDateUtility.ToUnixTimeMillis(now) >= this.Expiration - toleranceMillis;
        }

        /// <summary>
        /// Decodes the contained JWT (if any) and returns a <see cref="JWTDecoder"/>.
        /// <para></para>
        /// <example>
        /// var jwt = credential.DecodeJwt();
        /// var issues = jwt.Iss;
        /// </example>
        /// </summary>
        /// <returns>A <see cref="JWTDecoder"/> object representing the decoded JWT.</returns>
        public Infragistics.JWTDecoder DecodeJwt() 
        {
            // Only the IdToken is decoded; the access and refresh tokens are not touched here.
            return Infragistics.JWTDecoder.Decode(this.IdToken);
        }
    }
}
