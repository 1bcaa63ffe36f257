/*
 * Resolves the authentication info for a data source and turns it into a cache key.
 * RunWithAuthenticationInfo asks the security layer for credentials asynchronously.
 * ValidateAuthenticationInfo then either calls the success handler with those credentials, calls
 * it with null for anonymous access, or reports an error. GetCacheKeyForDataSourceAuthentication
 * chains these steps with GetCacheKey, which maps each credential type to a string. When the
 * settings ask for it, GetCacheKey joins that string with the escaped id of the requesting user.
 * Smaller helpers build property descriptors, build an OAuth provider from token properties, and
 * read a user's download limit.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using System;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    public static class ProvidersHelper
    {
        /// <summary>
        /// EscapeData doubles this character, and GetCacheKey uses it as the first half of the "#|"
        /// separator.
        /// </summary>
        private const string ESCAPE_CHAR = "#";

        public static PropertyDescriptor CreatePropertyDescriptor(String name, PropertyDescriptorType type, bool required)
        {
            return new PropertyDescriptor
            {
                Name = name,
                Type = type,
                IsRequired = required
            };
        }

        /// <summary>
        /// True only when the flag key is present and its boolean value is true; a missing key
        /// counts as false.
        /// </summary>
        public static bool HasAnonymousAuthentication(BaseDataSource ds)
        {
            return ds.Properties.ContainsKey(EngineConstants.UseAnonymousAuthentication) && ds.Properties.GetBoolValue(EngineConstants.UseAnonymousAuthentication);
        }

        /// <summary>
        /// False when the provider, its metadata provider or its metadata is missing. Otherwise
        /// true if the provider supports either anonymous or current Windows user authentication.
        /// </summary>
        private static bool IsAnonymousAuthenticationSupported(IDataLayerContext context, BaseDataSource ds)
        {
            IProviderBase provider = context.GetProvider(ds.Provider);
            if (provider == null || provider.GetMetadataProvider() == null)
            {
                return false;
            }

            ProviderMetadata metadata = provider.GetMetadataProvider().GetProviderMetadata(context);
            return metadata != null && (metadata.IsAnonymousAuthenticationSupported || metadata.IsWindowsCurrentUserAuthenticationSupported);
        }

        /// <summary>
        /// The handle is returned at once, and its InternalTask is set only when the security layer
        /// calls back with credentials. Errors from the security layer go straight to errorHandler
        /// without validation.
        /// </summary>
        public static TaskHandle RunWithAuthenticationInfo(IDataLayerContext context, IDataLayerRequestContext requestContext,
            BaseDataSource ds, bool failIfEmptyCredentials,
            DataLayerAuthenticatedSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            TaskHandle task = new TaskHandle();
            context.SecurityLayer.GetAuthenticationInfo(context, requestContext, ds, (AuthenticationInfo authenticationInfo) => {
                task.InternalTask = ValidateAuthenticationInfo(context, ds, failIfEmptyCredentials, authenticationInfo, handler, errorHandler);
            }, errorHandler);
            return task;
        }

        /// <summary>
        /// Missing credentials, or empty ones when failIfEmptyCredentials is set, fall back to
        /// anonymous access (handler gets null) if the data source enables it and the provider
        /// supports it; otherwise errorHandler gets an error tagged with the data source id. Empty
        /// credentials with failIfEmptyCredentials false reach handler as null, and any other
        /// credentials pass through unchanged.
        /// </summary>
        public static TaskHandle ValidateAuthenticationInfo(IDataLayerContext context, BaseDataSource ds, bool failIfEmptyCredentials,
            AuthenticationInfo authenticationInfo, DataLayerAuthenticatedSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            bool isEmptyCredentials = authenticationInfo is AuthenticationEmptyCredentials;
            if (authenticationInfo == null || (isEmptyCredentials && failIfEmptyCredentials)) //no (windows) current user
            {
                if (HasAnonymousAuthentication(ds) && IsAnonymousAuthenticationSupported(context, ds))
                {
                    return handler(null);
                }
                else
                {
                    // Refused empty credentials give the credentials-type error; a null info gives
                    // the AuthenticationNotConfigured code.
                    ReportPlusError error = isEmptyCredentials ? new ReportPlusError("Invalid credentials type")
                        : new ReportPlusError(ReportPlusErrorCode.AuthenticationNotConfigured, "Authentication not configured");
                    error.AddAdditionalInfo(ReportPlusError.ADDITIONAL_INFO_DS_ID, ds.Id);
                    errorHandler(error);
                    // The error is already reported, so an empty handle stands for no pending
                    // work.
                    return new TaskHandle();
                }
            }
            else
            {
                return handler(isEmptyCredentials ? null : authenticationInfo);
            }
            
        }

        /// <summary>
        /// Maps both null and the empty-credentials marker to null, so callers need to test only
        /// for null.
        /// </summary>
        public static AuthenticationInfo UnwrapEmptyCredentials(AuthenticationInfo authInfo)
        {
            return (authInfo == null || authInfo is AuthenticationEmptyCredentials) ? null : authInfo;
        }

        /// <summary>
        /// Each constructor argument is read from the token's properties under the provider's
        /// matching key.
        /// </summary>
        public static GenericOAuthProvider CreateGenericOAuthProvider(string contextId, AuthenticationToken authToken)
        {
            GenericOAuthProvider provider = new GenericOAuthProvider(contextId,
                authToken.GetProperty(GenericOAuthProvider.ClientIdKey),
                authToken.GetProperty(GenericOAuthProvider.ClientSecretKey),
                authToken.GetProperty(GenericOAuthProvider.AuthenticateUrlKey),
                authToken.GetProperty(GenericOAuthProvider.TokenUrlKey),
                authToken.GetProperty(GenericOAuthProvider.LogoutUrlKey),
                authToken.GetProperty(GenericOAuthProvider.ScopeKey),
                authToken.GetProperty(GenericOAuthProvider.ResourceKey),
                authToken.GetProperty(GenericOAuthProvider.AdditionalParametersKey),
                authToken.GetProperty(GenericOAuthProvider.RedirectUriKey));

            return provider;
        }

        /// <summary>
        /// The result arrives only through handler or errorHandler. The key is computed
        /// synchronously inside the callback, so the callback returns an empty TaskHandle.
        /// </summary>
        public static void GetCacheKeyForDataSourceAuthentication(IDataLayerContext context, IDataLayerRequestContext requestContext,
            BaseDataSource ds, bool failIfEmptyCredentials,
            DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            RunWithAuthenticationInfo(context, requestContext, ds, failIfEmptyCredentials, (AuthenticationInfo authenticationInfo) => {
                handler(GetCacheKey(context, requestContext, ds, authenticationInfo));
                return new TaskHandle();
            }, errorHandler);
        }

        /// <summary>
        /// Picks an identifying string for each credential type and records whether it depends on
        /// the user. Returns null when anonymous auth is on and the info is none of the listed
        /// types, so all such requests share one key.
        /// </summary>
        public static string GetCacheKey(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, 
            AuthenticationInfo authenticationInfo)
        {
            bool isUserDependent = false;
            String untrustedCredentialKey;

            if (authenticationInfo is AuthenticationCredentials)
            {
                AuthenticationCredentials cred = (AuthenticationCredentials)authenticationInfo;
                // Domain and user are joined with a backslash, e.g. domain "corp" and user "ann"
                // give "corp\ann".
                untrustedCredentialKey = cred.Domain == null ? cred.User : cred.Domain + "\\" + cred.User;
                isUserDependent = true;
            }
            else if (authenticationInfo is AuthenticationToken)
            {
                TokenState tokenState = ((AuthenticationToken)authenticationInfo).TokenState; //token or OAuth
                untrustedCredentialKey = tokenState.AdditionalIdentifier;
                // Tokens try the additional identifier, then email, then user id, then refresh
                // token, then access token, then a random string. Only the first three mark the
                // key as user dependent.
                if (CPStringUtility.IsNullOrEmpty(untrustedCredentialKey))
                {
                    CloudAccountUserInfo userInfo = tokenState.UserInfo;
                    untrustedCredentialKey = userInfo?.GetEmail();
                    // ??= replaces only null, so an empty email is kept, skips the user id, and is
                    // then treated as missing by the next check.
                    untrustedCredentialKey ??= userInfo?.GetUserId();
                }
                if (CPStringUtility.IsNullOrEmpty(untrustedCredentialKey))
                {
                    Token token = tokenState.Token;
                    untrustedCredentialKey = token?.GetRefreshToken();
                    if (CPStringUtility.IsNullOrEmpty(untrustedCredentialKey))
                    {
                        untrustedCredentialKey = token?.GetAccessToken();
                        if (CPStringUtility.IsNullOrEmpty(untrustedCredentialKey))
                        {
                            LoggerFactory.Instance.GetLogger().Info("Additional identifier unavailable, falling back to using random string");
                            // A new random string on each call keeps this key from matching any
                            // other request.
                            untrustedCredentialKey = CPStringUtility.GenerateUniquieID();
                        }
                    }
                }
                else
                {
                    isUserDependent = true;
                }

            }
            else if (authenticationInfo is AuthenticationAws)
            {
                AuthenticationAws aws = ((AuthenticationAws)authenticationInfo); //aws
                // A session token, when present, is placed in front of the key and separated by a
                // backslash.
                untrustedCredentialKey = aws.SessionToken == null ? aws.Key : aws.SessionToken + @"\" + aws.Key;
                isUserDependent = true;
            }
            else if (authenticationInfo is AuthenticationTwoLeggedOAuth)
            {
                untrustedCredentialKey = ((AuthenticationTwoLeggedOAuth)authenticationInfo).ClientId; //auth two legged
                isUserDependent = true;
            }
            else if (authenticationInfo is AuthenticationHeaders)
            {
                // Header-based auth is keyed by the requesting user's id and is not marked user
                // dependent, so no second id is appended below.
                untrustedCredentialKey = context.SecurityLayer.GetUserId(context, requestContext);
                if (untrustedCredentialKey == null)
                {
                    LoggerFactory.Instance.GetLogger().Info("UserId unavailable when using AuthenticationHeaders, falling back to using random string");
                    untrustedCredentialKey = CPStringUtility.GenerateUniquieID();
                }
            }
            else if (authenticationInfo is AuthenticationPersonalAccessToken)
            {
                // The token itself becomes the key, and it is not marked user dependent.
                untrustedCredentialKey = ((AuthenticationPersonalAccessToken)authenticationInfo).Token;  //pat
            }
            else if (authenticationInfo is AuthenticationMicrosoftEntraID)
            {
                untrustedCredentialKey = ((AuthenticationMicrosoftEntraID)authenticationInfo).ClientId; //azure active directory specific provider
                isUserDependent = true;
            }
            else if (authenticationInfo is AuthenticationKeyPair)
            {
                untrustedCredentialKey = ((AuthenticationKeyPair)authenticationInfo).User;
                isUserDependent = true;
            }
            else if (HasAnonymousAuthentication(ds))
            {
                untrustedCredentialKey = null; //If anonymous auth is used then all the datasource will have the same key.
            }
            else if (authenticationInfo is AuthenticationEmptyCredentials || authenticationInfo == null)
            {
                // Null or empty credentials reach here only when anonymous auth is off, because
                // that check comes first; the impersonated account's name then identifies the
                // entry.
                untrustedCredentialKey = context.Impersonation.GetCurrentUserName(); //impersonated account
                isUserDependent = true;
            }
            else
            {
                // Any other type gets a random key, so its results are not shared with other
                // requests.
                LoggerFactory.Instance.GetLogger().Error("Unknown authentication info type: " + authenticationInfo);
                untrustedCredentialKey = CPStringUtility.GenerateUniquieID();
            }

            //ensure unique cache key per user for untrusted credentials
            if (isUserDependent && context.Settings.General.UntrustedCredentialAssignment)
            {
                // Both parts are escaped before joining. A null part stays null and concatenates
                // as an empty string, so a null user id yields "...#|".
                untrustedCredentialKey = EscapeData(untrustedCredentialKey);
                string uniqueUserId = EscapeData(context.SecurityLayer.GetUserId(context, requestContext));
                // Doubling "#" and joining with "#|" keeps the key unambiguous. User "a#" with id "b"
                // gives "a##" + "#|" + "b" = "a###|b", which cannot match user "a" with id "#b"
                // ("a#|##b").
                untrustedCredentialKey = untrustedCredentialKey + ESCAPE_CHAR + "|" + uniqueUserId;
            }

            return untrustedCredentialKey;
        }

        /// <summary>
        /// Doubles every "#", e.g. "a#b" becomes "a##b"; null passes through as null.
        /// </summary>
        private static string EscapeData(string data)
        {
            if (data == null)
            {
                return null;
            }

            return NativeStringUtility.Replace(data, ESCAPE_CHAR, ESCAPE_CHAR + ESCAPE_CHAR);
        }

        /// <summary>
        /// Returns null when there is no user settings service or no settings for the request's
        /// user context; otherwise returns the stored MaxDownloadSize as is.
        /// </summary>
        public static long? GetMaxDownloadSize(IDataLayerContext context, IDataLayerRequestContext requestContext)
        {
            if (context.UserSettingsService != null)
            {
                UserSettings userSettings = context.UserSettingsService.GetUserSettings(requestContext.UserContext);
                if (userSettings != null)
                {
                    return userSettings.MaxDownloadSize;
                }
            }
            return null;
        }
    }

}
