/*
 * Represents how a data source signs in, as subclasses of AuthenticationInfo that convert to and
 * from Dictionary<string, object> JSON. Writing starts in the base ToJson, which puts the
 * subclass's GetJsonType() value under "type", and each subclass then adds its own keys. Reading
 * goes through FromJson, which picks the subclass by that same "type" value and hands the
 * dictionary to its json constructor. FromCredentials maps SDK Credential objects to a token or a
 * username/password instance. Encryption delegates reach only AuthenticationCredentials, through
 * FromJson with a decryptor and through ToJsonWithEncriptedData.
 */
using Reveal.Sdk.Data;
using Infragistics.Reveal;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Base of every authentication kind; a subclass supplies GetJsonType and, if it has fields,
    /// overrides ToJson and adds a Dictionary constructor that FromJson can call.
    /// </summary>
    public abstract class AuthenticationInfo
    {
        /// <summary>
        /// Free-form string settings set through SetProperty; no ToJson shown here writes this bag,
        /// so its entries are not part of the serialized form.
        /// </summary>
        private Dictionary<string, object> properties = new Dictionary<string, object>();
        /// <summary>
        /// Key holding the kind name; BaseJson writes it and FromJson reads it, so both depend on
        /// this one constant.
        /// </summary>
        protected static readonly string TYPE_ATTRIBUTE = "type";

        public AuthenticationInfo()
        {
            
        }

        /// <summary>
        /// Reads nothing itself; subclasses chain to it with base(json) and load their own keys
        /// after it returns.
        /// </summary>
        protected AuthenticationInfo(Dictionary<string, object> json)
        {
       
        }

        /// <summary>
        /// Must return the same string as the subclass's TYPE field, because FromJson compares the
        /// stored "type" against TYPE to choose the constructor; a mismatch would make a saved
        /// object come back as null.
        /// </summary>
        abstract protected string GetJsonType();

        public static AuthenticationInfo FromJson(Dictionary<string, object> json)
        {
            // Without a decryptor, username, password and domain are taken as stored, which suits
            // JSON written by ToJson rather than by ToJsonWithEncriptedData.
            return FromJson(json, null);
        }

        public static AuthenticationInfo FromJson(Dictionary<string, object> json, StringForObjectBlock decryptor)
        {
            // The "type" key is required: the dictionary indexer throws KeyNotFoundException when
            // it is missing, and the cast throws InvalidCastException when the value is not a
            // string. Matching is exact and case-sensitive.
            string type = (string)json[TYPE_ATTRIBUTE]; //mandatory
            if (type == (AuthenticationCredentials.TYPE))
            {
                // This is the only branch that receives the decryptor; every other kind is read
                // without it.
                return new AuthenticationCredentials(json, decryptor);
            }
            else if (type == (AuthenticationEmptyCredentials.TYPE))
            {
                return new AuthenticationEmptyCredentials(json);
            }
            else if (type == (AuthenticationAws.TYPE))
            {
                return new AuthenticationAws(json);
            }
            else if (type == (AuthenticationToken.TYPE))
            {
                return new AuthenticationToken(json);
            }
            else if (type == (AuthenticationTwoLeggedOAuth.TYPE))
            {
                return new AuthenticationTwoLeggedOAuth(json);
            }

            else if (type == AuthenticationPersonalAccessToken.TYPE)
            {
                return new AuthenticationPersonalAccessToken(json);
            }

            else if (type == AuthenticationMicrosoftEntraID.TYPE)
            {
                return new AuthenticationMicrosoftEntraID(json);
            }
            else if (type == AuthenticationKeyPair.TYPE)
            {
                return new AuthenticationKeyPair(json);
            }
            else
            {
                // Any unmatched value, including the "headers" kind of AuthenticationHeaders,
                // gives null rather than an exception, so callers must check the result.
                return null;
            }
        }

        /// <summary>
        /// Returns null for an absent name; stored values are always strings because SetProperty,
        /// the only writer, accepts only strings.
        /// </summary>
        public string GetProperty(string name)
        {
            if (!properties.ContainsKey(name))
            {
                return null;
            }
            return (string)properties[name];
        }

        /// <summary>
        /// A null value removes the entry instead of storing null, so GetProperty reports removed
        /// and never-set names alike as null; any other value replaces an existing one.
        /// </summary>
        public void SetProperty(string name, string value)
        {
            if (value == null)
            {
                if (properties.ContainsKey(name))
                {
                    properties.Remove(name);
                }
            }
            else
            {
                properties[name] = value;
            }
        }

        /// <summary>
        /// The base ignores the encryptor and writes the subclass's ToJson. Only
        /// AuthenticationCredentials encrypts its fields.
        /// </summary>
        public virtual Dictionary<string, object> ToJsonWithEncriptedData(StringForObjectBlock encryptor)
        {
            return ToJson();
        }

        /// <summary>
        /// Every overriding subclass calls base.ToJson() first and adds its keys to the returned
        /// dictionary, so the "type" entry is always present.
        /// </summary>
        public virtual Dictionary<string, object> ToJson()
        {
            return BaseJson();
        }

        private Dictionary<string, object> BaseJson()
        {
            Dictionary<string, object> authInfoJson = new Dictionary<string, object>();
            // GetJsonType is dispatched virtually, so an AuthenticationAws instance writes
            // "amazonWS" here even though the call is made from the base class.
            authInfoJson[TYPE_ATTRIBUTE] = GetJsonType();
            return authInfoJson;
        }

        /// <summary>
        /// No credentials (none stored under the id) give no authentication info, which the
        /// providers treat as anonymous access where they allow it.
        /// </summary>
        public static AuthenticationInfo FromCredentials(Credential credentials)
        {
            if (credentials == null)
            {
                return null;
            }
            if (credentials is OAuthCredential)
            {
                OAuthCredential cred = (OAuthCredential)credentials;

                // The OAuth credential is turned into a JSON object by CredentialsSerializer,
                // wrapped in a Token and stored as the TokenState; the property bag stays empty,
                // unlike in FromOAuthProvider.
                var atoken = new AuthenticationToken
                {
                    TokenState = new TokenState {
                        Token = new Token(new CPJSONObject(CredentialsSerializer.OAuthCredentialToJsonObject(cred)))
                    }
                };
                return atoken;
            }
            else if (credentials is UserNamePasswordCredential)
            {
                UserNamePasswordCredential cred = (UserNamePasswordCredential)credentials;

                // A backslash separates domain from user: "CORP\jdoe" gives domain "CORP" and user
                // "jdoe", while "jdoe" yields one part, so user "jdoe" and a null domain. With two
                // backslashes, "a\b\c" keeps "a" as domain and "b" as user, and "c" is dropped.
                var userParts = cred.UserName.Split("\\");
                var domain = userParts.Length>1 ? userParts[0]: null;

                return new AuthenticationCredentials(userParts.Length > 1 ? userParts[1] : userParts[0] ,cred.Password, domain);
            }
            else
            {
                // Any other Credential subtype stops here with a plain Exception naming its
                // CredentialType.
                throw new Exception("Credentials of type " + credentials.CredentialType.ToString() + " not yet supported.");
            }
        }


    }

    /// <summary>
    /// Username, password and optional domain; the only kind whose fields pass through the
    /// encryptor and decryptor delegates.
    /// </summary>
    public class AuthenticationCredentials : AuthenticationInfo
    {
        public static readonly string TYPE = "usernamePassword";

        private const string DOMAIN = "domain";
        private const string USER = "username";
        private const string PASSWORD = "password";

        public AuthenticationCredentials()
        {

        }

        public AuthenticationCredentials(String user, String password, String domain): base()
        {
            this.User = user;
            this.Password = password;
            this.Domain = domain;
        }

        public AuthenticationCredentials(Dictionary<string, object> json) : this(json, null) { }

        /// <summary>
        /// Fields are loaded first and then each one is passed through the decryptor, so the JSON
        /// must hold the form written by ToJsonWithEncriptedData with the matching encryptor; a key
        /// missing from the JSON reaches the decryptor as null.
        /// </summary>
        public AuthenticationCredentials(Dictionary<string, object> json, StringForObjectBlock decryptor) : base(json)
        {
            this.Domain = JsonUtility.LoadString(json, DOMAIN);
            this.User = JsonUtility.LoadString(json, USER);
            this.Password = JsonUtility.LoadString(json, PASSWORD);

            if (decryptor != null)
            {
                this.Domain = decryptor(this.Domain);
                this.User = decryptor(this.User);
                this.Password = decryptor(this.Password);
            }
        }

        public string Domain { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Writes the three fields in plain text; SaveObject writes a field only when
        /// NativeDataLayerUtility.IsNull does not report it as null.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveObject(json, DOMAIN, Domain);
            JsonUtility.SaveObject(json, USER, User);
            JsonUtility.SaveObject(json, PASSWORD, Password);
            return json;
        }

        protected override string GetJsonType()
        {
            return AuthenticationCredentials.TYPE;
        }


        /// <summary>
        /// Builds the same keys as ToJson but runs each value through the encryptor first; the
        /// encryptor is invoked directly, so it must not be null, and it receives null for any
        /// unset field.
        /// </summary>
        public override Dictionary<string, object> ToJsonWithEncriptedData(StringForObjectBlock encryptor)
        {
            var json = base.ToJson();
            JsonUtility.SaveObject(json, DOMAIN, encryptor(this.Domain));
            JsonUtility.SaveObject(json, USER, encryptor(this.User));
            JsonUtility.SaveObject(json, PASSWORD, encryptor(this.Password));
            return json;
        }

    }
    /// <summary>
    /// Marks a source that needs no sign-in; its JSON is only the "type" entry.
    /// </summary>
    public class AuthenticationEmptyCredentials : AuthenticationInfo
    {
        public static readonly string TYPE = "empty";

        public AuthenticationEmptyCredentials()
        {
        }

        public AuthenticationEmptyCredentials(Dictionary<string, object> json) : base(json)
        {
        }



        protected override string GetJsonType()
        {
            return AuthenticationEmptyCredentials.TYPE;
        }
    }
    /// <summary>
    /// Client id and secret pair, read and written under "clientId" and "clientSecret".
    /// </summary>
    public class AuthenticationTwoLeggedOAuth : AuthenticationInfo
    {
        public static readonly string TYPE = "twoLeggedOAuth";

        private const string CLIENT_ID = "clientId";
        private const string CLIENT_SECRET = "clientSecret";

        public AuthenticationTwoLeggedOAuth()
        {
        }

        public AuthenticationTwoLeggedOAuth(string clientId, string clientSecret)
        {
            this.ClientId = clientId;
            this.ClientSecret = clientSecret;
        }

        public AuthenticationTwoLeggedOAuth(Dictionary<string, object> json) : base(json)
        {
            this.ClientId = JsonUtility.LoadString(json, CLIENT_ID);
            this.ClientSecret = JsonUtility.LoadString(json, CLIENT_SECRET);
        }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveObject(json, CLIENT_ID, ClientId);
            JsonUtility.SaveObject(json, CLIENT_SECRET, ClientSecret);
            return json;
        }

        protected override string GetJsonType()
        {
            return AuthenticationTwoLeggedOAuth.TYPE;
        }
    }
    /// <summary>
    /// Carries OAuth token state; ToJson nests the TokenState's JSON under "Token" and the json
    /// constructor reads it back.
    /// </summary>
    public class AuthenticationToken : AuthenticationInfo
    {
        public static readonly string TYPE = "token";
        /// <summary>
        /// A key in the dictionary, distinct from TYPE, which is the value stored under "type"; the
        /// two differ only in case ("Token" and "token").
        /// </summary>
        public static readonly string TOKEN_ATTR = "Token";


        public String Token { get; set; }


        public TokenState TokenState { get; set; }



        /// <summary>
        /// Takes the provider's TokenState and puts its settings in the property bag under
        /// GenericOAuthProvider's key names, with the account id under both "Id" and "Name". A null
        /// setting leaves its key unset because SetProperty drops nulls.
        /// </summary>
        public static AuthenticationToken FromOAuthProvider(ProviderGenericOAuth oauthProvider)
        {
            var auth = new AuthenticationToken() { TokenState = oauthProvider.TokenState };
            auth.SetProperty("Id", oauthProvider.AccountId);
            auth.SetProperty("Name", oauthProvider.AccountId);
            auth.SetProperty(GenericOAuthProvider.ClientIdKey, oauthProvider.ClientId);
            auth.SetProperty(GenericOAuthProvider.ClientSecretKey, oauthProvider.ClientSecret);
            auth.SetProperty(GenericOAuthProvider.AuthenticateUrlKey, oauthProvider.AuthenticateUrl); //Determined by the external oauth provider used
            auth.SetProperty(GenericOAuthProvider.TokenUrlKey, oauthProvider.TokenUrl); //Determined by the external oauth provider used  
            auth.SetProperty(GenericOAuthProvider.LogoutUrlKey, oauthProvider.LogoutUrl); //Determined by the external oauth provider used
            auth.SetProperty(GenericOAuthProvider.ScopeKey, oauthProvider.Scope); //Determined by the external oauth provider used
            auth.SetProperty(GenericOAuthProvider.ResourceKey, oauthProvider.Resource); //Determined by the external oauth provider used
            auth.SetProperty(GenericOAuthProvider.AdditionalParametersKey, oauthProvider.AdditionalParameters); 
            auth.SetProperty(GenericOAuthProvider.RedirectUriKey, oauthProvider.RedirectUri);
            return auth;
        }

        protected override string GetJsonType()
        {
            return AuthenticationToken.TYPE;
        }

        public AuthenticationToken()
        {
        }

        public AuthenticationToken(Dictionary<string, object> json) : base(json)
        {
            // When "Token" is absent, TokenState stays null; a present value must be a JSON object
            // for the Dictionary cast below to succeed.
            var tokenStateJSON = JsonUtility.LoadObject(json, TOKEN_ATTR);

            // Parse the token state inside the json
            if (tokenStateJSON != null)
            { 
                TokenState = TokenState.LoadFromJSON(new CPJSONObject((System.Collections.Generic.Dictionary<string, object>)tokenStateJSON));
            }
           
        }

        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();

            // With no TokenState the "Token" key is left out, and reading it back gives a null
            // TokenState. json.Add throws on a duplicate key, which the base JSON, holding only
            // "type", cannot produce.
            if (this.TokenState != null)
            {
                // Save the tokenState inside the json object
                json.Add(TOKEN_ATTR, this.TokenState.GetJSON().JSONObject);
            }

            return json;
        }
    }

    /// <summary>
    /// Holds request headers in memory only: it writes just its "type", has no Dictionary
    /// constructor, and FromJson does not recognize "headers", so Headers is not carried through
    /// JSON.
    /// </summary>
    public class AuthenticationHeaders : AuthenticationInfo
    {
        public static readonly string TYPE = "headers";

        public CPDictionary Headers { get; set; }

        public AuthenticationHeaders(CPDictionary headers)
        {
            Headers = headers;
        }

        protected override string GetJsonType()
        {
            return AuthenticationHeaders.TYPE;
        }
    }

    /// <summary>
    /// Loads key, secret and session token from JSON, and ToJson writes them back with the
    /// type. AuthenticationPersonalAccessToken, AuthenticationMicrosoftEntraID and
    /// AuthenticationKeyPair behave the same way.
    /// </summary>
    public class AuthenticationAws : AuthenticationInfo
    {
        public static readonly string TYPE = "amazonWS";

        private const string KEY = "key";
        private const string SECRET = "secret";
        private const string SESSION_TOKEN = "sessionToken";

        public string Key { get; set; }
        public string Secret { get; set; }
        public string SessionToken { get; set; }

        public AuthenticationAws() { }

        public AuthenticationAws(string key, string secret, string sessionToken)
        {
            this.Key = key;
            this.Secret = secret;
            this.SessionToken = sessionToken;
        }

        public AuthenticationAws(Dictionary<string, object> json) : base(json)
        {
            this.Key = JsonUtility.LoadString(json, KEY);
            this.Secret = JsonUtility.LoadString(json, SECRET);
            this.SessionToken = JsonUtility.LoadString(json, SESSION_TOKEN);
        }

        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveObject(json, KEY, Key);
            JsonUtility.SaveObject(json, SECRET, Secret);
            JsonUtility.SaveObject(json, SESSION_TOKEN, SessionToken);
            return json;
        }

        protected override string GetJsonType()
        {
            return AuthenticationAws.TYPE;
        }
    }

    /// <summary>
    /// Single token stored under the key "token"; the same text is AuthenticationToken's TYPE, but
    /// here it is a key, not the "type" value.
    /// </summary>
    public class AuthenticationPersonalAccessToken : AuthenticationInfo
    {
        public static readonly string TYPE = "pat";
        private const string TOKEN = "token";
        public string Token { get; set; }
        public AuthenticationPersonalAccessToken() { }
        public AuthenticationPersonalAccessToken(string token) {
            this.Token = token;
        }
        public AuthenticationPersonalAccessToken(Dictionary<string, object> json) : base(json)
        {
            this.Token = JsonUtility.LoadString(json, TOKEN);
        }
        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveObject(json, TOKEN, Token);
            return json;
        }
        protected override string GetJsonType()
        {
            return TYPE;
        }
    }

    /// <summary>
    /// Tenant id, client id and client secret, stored under "tenantId", "clientId" and
    /// "clientSecret".
    /// </summary>
    public class AuthenticationMicrosoftEntraID : AuthenticationInfo
    {
        public static readonly string TYPE = "microsoftEntraID";

        private const string TENANT_ID = "tenantId";
        private const string CLIENT_ID = "clientId";
        private const string CLIENT_SECRET = "clientSecret";

        public string TenantId { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }

        public AuthenticationMicrosoftEntraID() { }

        public AuthenticationMicrosoftEntraID(string tenantId, string clientId, string clientSecret)
        {
            this.TenantId = tenantId;
            this.ClientId = clientId;
            this.ClientSecret = clientSecret;
        }

        public AuthenticationMicrosoftEntraID(Dictionary<string, object> json) : base(json)
        {
            this.TenantId = JsonUtility.LoadString(json, TENANT_ID);
            this.ClientId = JsonUtility.LoadString(json, CLIENT_ID);
            this.ClientSecret = JsonUtility.LoadString(json, CLIENT_SECRET);
        }

        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveObject(json, TENANT_ID, TenantId);
            JsonUtility.SaveObject(json, CLIENT_ID, ClientId);
            JsonUtility.SaveObject(json, CLIENT_SECRET, ClientSecret);
            return json;
        }

        protected override string GetJsonType()
        {
            return AuthenticationMicrosoftEntraID.TYPE;
        }
    }

    /// <summary>
    /// User name and private key; the user goes under "username", the same key
    /// AuthenticationCredentials uses, and only the "type" value keeps the two kinds apart.
    /// </summary>
    public class AuthenticationKeyPair : AuthenticationInfo
    {
        public static readonly string TYPE = "keyPair";

        private const string USER = "username";
        private const string PRIVATE_KEY = "privateKey";

        public string User { get; set; }
        public string PrivateKey { get; set; }

        public AuthenticationKeyPair() { }

        public AuthenticationKeyPair(string userName, string privateKey)
        {
            this.User = userName;
            this.PrivateKey = privateKey;
        }

        public AuthenticationKeyPair(Dictionary<string, object> json) : base(json)
        {
            this.User = JsonUtility.LoadString(json, USER);
            this.PrivateKey = JsonUtility.LoadString(json, PRIVATE_KEY);
        }

        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveObject(json, USER, User);
            JsonUtility.SaveObject(json, PRIVATE_KEY, PrivateKey);
            return json;
        }

        protected override string GetJsonType()
        {
            return AuthenticationKeyPair.TYPE;
        }
    }
}
