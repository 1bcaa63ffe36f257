/*
 * Converts credentials to and from string-keyed dictionaries in JSON object form. On read the
 * "_type" entry picks the concrete class; "identifier" holds the Id and each type adds its own
 * keys. The typed helpers give defaults for missing keys but cast present values directly, so a
 * value of the wrong type throws. The top-level read and write dispatch on credential type and
 * handle OAuth and user name/password only.
 */
using Reveal.Sdk.Data;
using System;
using System.Collections.Generic;

namespace Infragistics.Reveal
{
    public class CredentialsSerializer
    {
        /// <summary>
        /// Reading and writing share these keys; a renamed key no longer matches dictionaries
        /// written with the old name.
        /// </summary>
        private const string IDENTIFIER = "identifier";
        private const string USERNAME = "username";
        private const string PASSWORD = "password";
        private const string PROVIDER_KEY = "reveal_provider_key";
        private const string EXT_EXPIRATION = "ext_expiration";
        private const string EXPIRES_IN = "expires_in";
        private const string ACCESS_TOKEN = "access_token";
        private const string REFRESH_TOKEN = "refresh_token";
        private const string ID_TOKEN = "id_token";
        private const string TYPE = "_type";

        /// <summary>
        /// Ignores "_type". Missing numbers read as 0 and missing strings as null, so a raw OAuth
        /// token response, whose field names match these keys, parses too.
        /// </summary>
        public static OAuthCredential OAuthCredentialFromJsonObject(Dictionary<string, object> json)
        {
            return new OAuthCredential
            {
                Id = GetString(json, IDENTIFIER),
                ExpiresIn = GetInt(json, EXPIRES_IN, 0),
                AccessToken = GetString(json, ACCESS_TOKEN),
                RefreshToken = GetString(json, REFRESH_TOKEN),
                Expiration = GetLong(json, EXT_EXPIRATION, 0),
                IdToken = GetString(json, ID_TOKEN),
                ProviderKey = GetString(json, PROVIDER_KEY)
            };
        }

        /// <summary>
        /// The base entries come first; Dictionary.Add would throw on a repeated key, and null
        /// values are stored as is.
        /// </summary>
        public static Dictionary<string, object> OAuthCredentialToJsonObject(OAuthCredential creds)
        {
            var json = ToJsonObjectBase(creds);
            json.Add(PROVIDER_KEY, creds.ProviderKey);
            json.Add(EXPIRES_IN, creds.ExpiresIn);
            json.Add(ACCESS_TOKEN, creds.AccessToken);
            json.Add(EXT_EXPIRATION, creds.Expiration);
            json.Add(ID_TOKEN, creds.IdToken);
            json.Add(REFRESH_TOKEN, creds.RefreshToken);
            return json;
        }

        public static UserNamePasswordCredential UserNamePasswordCredentialFromJsonObject(Dictionary<string, object> json)
        {
            return new UserNamePasswordCredential
            {
                Id = GetString(json, IDENTIFIER),
                UserName = GetString(json, USERNAME),
                Password = GetString(json, PASSWORD),
            };
        }

        public static Dictionary<string, object> UserNamePasswordCredentialToJsonObject(UserNamePasswordCredential creds)
        {
            var json = ToJsonObjectBase(creds);
            json.Add(USERNAME, creds.UserName);
            json.Add(PASSWORD, creds.Password);
            return json;
        }

        /// <summary>
        /// The enum name written here is exactly the string ParseCredentialsType expects, so
        /// written dictionaries read back to the same type.
        /// </summary>
        private static Dictionary<string, object> ToJsonObjectBase(Credential creds)
        {
            return new Dictionary<string, object>
            {
                [TYPE] = creds.CredentialType.ToString(),
                [IDENTIFIER] = creds.Id,

            };

        }

        /// <summary>
        /// Accepts a boxed int or long; a long is narrowed unchecked, so values beyond int range
        /// wrap. A null or any other type throws.
        /// </summary>
        private static int GetInt(Dictionary<string, object> json, string key, int defaultValue)
        {
            if (json.ContainsKey(key))
            {
                var value = json[key];
                if (value is int)
                {
                    return (int)value;
                }
                else if (value is long)
                {
                    return (int)(long)value;
                }
                else
                {
                    throw new Exception("Can't convert " + value?.ToString() + " to int.");
                }
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Unboxing needs an exact type: the value must be a boxed long, and a boxed int throws
        /// InvalidCastException.
        /// </summary>
        private static long GetLong(Dictionary<string, object> json, string key, long defaultValue)
        {
            if (json.ContainsKey(key))
            {
                return (long)json[key];
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// A present null gives null; a present non-string value throws.
        /// </summary>
        private static string GetString(Dictionary<string, object> json, string key, string defaultValue = null)
        {
            if (json.ContainsKey(key))
            {
                return (string)json[key];
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive.
        /// </summary>
        private static CredentialType ParseCredentialsType(string str)
        {
            if (str == "UserNamePassword")
            {
                return CredentialType.UserNamePassword;
            }
            else if (str == "OAuth")
            {
                return CredentialType.OAuth;
            }
            else
            {
                throw new Exception("Unknown CredentialsType: " + str);
            }
        }

        public static Credential FromJsonObject(Dictionary<string, object> json)
        {
            // "_type" must be present; a missing key throws before any parsing.
            var type = ParseCredentialsType((string)json[TYPE]);

            switch (type)
            {
                case CredentialType.OAuth:
                    return OAuthCredentialFromJsonObject(json);
                case CredentialType.UserNamePassword:
                    return UserNamePasswordCredentialFromJsonObject(json);
                // Unreachable in practice, because ParseCredentialsType returns only the two types
                // handled above.
                default:
                    throw new Exception("Not yet implemented");
            }
        }

        public static Dictionary<string, object> ToJsonObject(Credential credentials)
        {
            // The cast follows CredentialType, so an object whose CredentialType does not match
            // its class throws InvalidCastException.
            switch (credentials.CredentialType)
            {
                case CredentialType.OAuth:
                    return OAuthCredentialToJsonObject((OAuthCredential)credentials);
                case CredentialType.UserNamePassword:
                    return UserNamePasswordCredentialToJsonObject((UserNamePasswordCredential)credentials);
                default:
                    throw new Exception("Not yet implemented");
            }
        }
    }
}
