/*
 * Manages credentials on top of a credential catalog. It builds OAuth authorization URLs, turns
 * the code in a provider redirect URL into tokens and stores them as a new credential. It also
 * returns stored credentials and refreshes OAuth ones that IsExpired reports expired within a
 * one-minute tolerance. A refresh runs through the task execution service: it re-reads the
 * credential, calls the provider's refresh-token request if still expired, and updates the catalog
 * entry. Listing turns credentials into label/ID pairs filtered by type and provider; associate
 * and add go straight to the catalog.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Reveal.Sdk;
using Reveal.Sdk.Data;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Infragistics.Reveal
{
    public class CredentialsManagerImpl : ICredentialsManager
    {
        private readonly ICredentialCatalog credentialCatalog;
        private readonly IDateTimeService dateTimeService;
        private readonly IOAuthSettingsRegistry oauthSettingsRegistry;
        private readonly ITaskExecutionService taskExecutionService;

        public CredentialsManagerImpl(ICredentialCatalog credentialCatalog, IDateTimeService dateTimeService, IOAuthSettingsRegistry oAuthSettingsRegistry, ITaskExecutionService taskExecutionService)
        {
            this.credentialCatalog = credentialCatalog;
            this.dateTimeService = dateTimeService;
            this.oauthSettingsRegistry = oAuthSettingsRegistry;
            this.taskExecutionService = taskExecutionService;
        }

        /// <summary>
        /// Both settings objects are looked up by the same provider key; the URL is built at once
        /// and returned as a completed task.
        /// </summary>
        public Task<string> GetOAuthAuthorizationUrl(string providerKey, string redirectUri)
        {
            OAuthProviderSettings providerSettings = oauthSettingsRegistry.GetProviderSettings(providerKey);
            OAuthClientAppSettings clientAppSettings = oauthSettingsRegistry.GetClientAppSettings(providerKey);
            var url = providerSettings.CreateAuthUrl(clientAppSettings, redirectUri);
            return Task.FromResult(url);
        }


        /// <summary>
        /// The code is read from the URL the provider redirected to, and the same redirectUri goes
        /// into the token request, as OAuth requires it to match the one used when authorizing.
        /// </summary>
        public Task<string> CreateOAuthCredentials(string providerKey, string finalUrl, string redirectUri, IRequestContext requestContext)
        {
            string code = OAuthProviderSettings.GetCode(finalUrl);
            OAuthProviderSettings providerSettings = oauthSettingsRegistry.GetProviderSettings(providerKey);
            OAuthClientAppSettings clientAppSettings = oauthSettingsRegistry.GetClientAppSettings(providerKey);
            var tokenRequest = providerSettings.CreateTokenRequest(clientAppSettings, code, redirectUri);

            // The continuation yields a nested task that Unwrap flattens; the resulting string is
            // the Id of the credential object passed to the catalog, since SaveOAuthCredentials
            // hands back that object rather than the string AddCredentialAsync yields.
            return tokenRequest.ExecuteAsync().Then((result) =>
            {
                var credentialValues = NativeDataLayerUtility.ParseJson(result.ResponseText);
                var credentials = SaveOAuthCredentials(credentialValues, providerKey, requestContext);

                return credentials.Then(creds =>
                {
                    return creds.Id;
                });
            }).Unwrap();
        }

        /// <summary>
        /// Reading and refreshing are chained, so callers get an OAuth credential only after any
        /// needed refresh has been stored.
        /// </summary>
        public Task<Credential> GetCredentials(string credentialsId, IRequestContext requestContext)
        {
            return credentialCatalog.GetCredentialAsync(credentialsId, requestContext).Then(creds =>
            {
                return EnsureFreshCredentials(creds, requestContext);
            }).Unwrap();
        }

        /// <summary>
        /// Only OAuth credentials are checked; any other type, and null, come back as a completed
        /// task unchanged.
        /// </summary>
        private Task<Credential> EnsureFreshCredentials(Credential credentials, IRequestContext requestContext)
        {
            if (credentials is OAuthCredential)
            {
                var oau = (OAuthCredential)credentials;

                return EnsureFreshOAuthCredentials(oau, requestContext);
            }
            return Task.FromResult(credentials);
        }

        private Task<Credential> EnsureFreshOAuthCredentials(OAuthCredential oauthCreds, IRequestContext requestContext)
        {
            // The same tolerance is used for the first check and for the re-check inside the
            // executed operation.
            var toleranceMillis = 60000; // one minute
            if (oauthCreds.IsExpired(dateTimeService.UtcNow, toleranceMillis))
            {
                //use task execution service
                TaskCompletionSource<Credential> tcs = new TaskCompletionSource<Credential>();
                taskExecutionService.Execute(
                    oauthCreds.Id,
                    (callback) =>
                    {
                        // The stored copy is re-read inside the operation, so if it is no longer
                        // expired it is returned as is and no second refresh request is made.
                        credentialCatalog.GetCredentialAsync(oauthCreds.Id, requestContext).ContinueWith(task =>
                        {
                            if (task.IsFaulted)
                            {
                                // Faulted tasks wrap their error, so the inner exception is the
                                // one reported.
                                callback(false, ReportPlusError.CreateError(task.Exception.InnerException));
                            }
                            else if (!task.IsCanceled)
                            {
                                // The as cast gives null both when nothing was found and when the
                                // stored credential is not OAuth; both take the not-found branch.
                                var credentials = task.Result as OAuthCredential;
                                if (credentials == null)
                                {
                                    callback(false, new ReportPlusError("The credentials with the specified ID was not found."));
                                    return;
                                }
                                if (credentials.IsExpired(dateTimeService.UtcNow, toleranceMillis))
                                {
                                    // do the refresh process here
                                    RefreshAndSave(credentials, requestContext, (refreshedCredentials) =>
                                    {
                                        callback(true, refreshedCredentials); // actual op, refreshed
                                    }, (e) =>
                                    {
                                        callback(false, e);
                                    });
                                }
                                else
                                {
                                    callback(true, credentials); // actual op, got the credentials
                                }
                            }
                            else
                            {
                                callback(false, new ReportPlusError("The credentials request was cancelled."));
                            }
                        });
                    }, (result) =>
                    {
                        tcs.SetResult((Credential)result);
                    }, (e) =>
                    {
                        // Only the error message is kept; the error object is assumed to be a
                        // ReportPlusError.
                        tcs.SetException(new Exception(((ReportPlusError)e).ErrorMessage));
                    });
                return tcs.Task;
            }
            else
            {
                return Task.FromResult<Credential>(oauthCreds);
            }
        }

        /// <summary>
        /// Sends a refresh-token request and, on success, turns the response into a credential,
        /// updates the catalog entry and calls successBlock. Request or catalog failures go to
        /// errorBlock. The request starts before the method returns, and the returned handle's
        /// InternalTask cancels it.
        /// </summary>
        private TaskHandle RefreshAndSave(OAuthCredential oAuthCredentials, IRequestContext requestContext, System.Action<Credential> successBlock, DataLayerErrorBlock errorBlock)
        {
            var providerKey = oAuthCredentials.ProviderKey;
            OAuthProviderSettings providerSettings = oauthSettingsRegistry.GetProviderSettings(providerKey);
            OAuthClientAppSettings clientAppSettings = oauthSettingsRegistry.GetClientAppSettings(providerKey);
            TaskHandle handle = new TaskHandle();
            var req = providerSettings.CreateTokenRequestWithRefreshToken(clientAppSettings, oAuthCredentials.RefreshToken, (CPJSONObject json) =>
            {
                var updatedCredentials = CreateOAuthCredentials((Dictionary<string, object>)json.JSONObject, providerKey);
                // Keeping the old Id makes UpdateCredentialAsync replace the existing record
                // instead of describing a new one.
                updatedCredentials.Id = oAuthCredentials.Id;
                if (updatedCredentials.RefreshToken == null)
                {
                    // A refresh response need not contain a new refresh token; keeping the old one
                    // lets later refreshes still work.
                    updatedCredentials.RefreshToken = oAuthCredentials.RefreshToken; // rv-7106
                }
                credentialCatalog.UpdateCredentialAsync(updatedCredentials, requestContext).ContinueWith((task) =>
                {
                    if (task.IsFaulted)
                    {
                        errorBlock(ReportPlusError.CreateError(task.Exception.InnerException));
                    }
                    else
                    {
                        successBlock(updatedCredentials);
                    }
                });
            }, (ce) =>
            {
                errorBlock(ce);
            });
            // The cancel hook is attached before Execute, so the handle can cancel the request as
            // soon as it is running.
            handle.InternalTask = new TaskHandle(() => req.Cancel());
            req.Execute();
            return handle;
        }

        private OAuthCredential CreateOAuthCredentials(Dictionary<string, object> createTokenResponse, string providerKey)
        {
            var credentials = CredentialsSerializer.OAuthCredentialFromJsonObject(createTokenResponse);
            // Any expiration in the response is replaced: with ExpiresIn 3600 and now T ms,
            // Expiration becomes T + 3,600,000; a missing or non-positive ExpiresIn gives 0.
            credentials.Expiration = credentials.ExpiresIn > 0 ? (dateTimeService.UtcNow.ToUnixTimeMillis() + credentials.ExpiresIn * 1000) : 0;
            credentials.ProviderKey = providerKey;
            return credentials;
        }

        /// <summary>
        /// Builds the credential from the token response and adds it to the catalog, completing
        /// with that same object once the add finishes.
        /// </summary>
        private Task<Credential> SaveOAuthCredentials(Dictionary<string, object> createTokenResponse, string providerKey, IRequestContext requestContext)
        {
            var credentials = CreateOAuthCredentials(createTokenResponse, providerKey);

            return credentialCatalog.AddCredentialAsync(credentials, requestContext).Then(_ =>
            {
                return (Credential)credentials;
            });
        }

        public Task AssociateCredentials(string credentialsId, string dataSourceId, IRequestContext requestContext)
        {
            return credentialCatalog.AssociateAsync(credentialsId, dataSourceId, requestContext);
        }

        public Task<Credential> GetCredentialsForDataSourceId(string dataSourceId, IRequestContext requestContext)
        {
            return credentialCatalog.GetCredentialForDataSourceIdAsync(dataSourceId, requestContext).Then(creds =>
            {

                return EnsureFreshCredentials(creds, requestContext);

            }).Unwrap();
        }

        /// <summary>
        /// OAuth credentials pass only when IncludeOAuth is set and their ProviderKey equals the
        /// filter's by ordinal string equality, null matching only null. User name/password ones
        /// pass on IncludeUserPassword alone; other types never pass. Catalog order is kept.
        /// </summary>
        public Task<List<LabelIdentifierPair>> GetFilteredCredentials(CredentialsFilter credentialsFilter, IRequestContext requestContext)
        {
            return credentialCatalog.GetCredentialsAvailableForSelectionAsync(requestContext).Then(credentialsList =>
            {
                List<LabelIdentifierPair> pairList = new List<LabelIdentifierPair>();
                foreach (var creds in credentialsList)
                {
                    if ((credentialsFilter.IncludeOAuth && creds is OAuthCredential && credentialsFilter.ProviderKey == ((OAuthCredential)creds).ProviderKey) || (credentialsFilter.IncludeUserPassword && creds is UserNamePasswordCredential))
                    {
                        var pair = CreateLabelIdentifierPair(creds);
                        pairList.Add(pair);
                    }
                }
                return pairList;
            });
        }

        /// <summary>
        /// The OAuth label is the email from the decoded ID token, the other label the user name;
        /// any other type, or null, throws.
        /// </summary>
        private static LabelIdentifierPair CreateLabelIdentifierPair(Credential creds)
        {
            LabelIdentifierPair identifier;
            if (creds is OAuthCredential)
            {
                var oauth = (OAuthCredential)creds;
                identifier = new LabelIdentifierPair(oauth.DecodeJwt().Email, oauth.Id);
            }
            else if (creds is UserNamePasswordCredential)
            {
                var un = (UserNamePasswordCredential)creds;
                identifier = new LabelIdentifierPair(un.UserName, un.Id);
            }
            else
            {
                throw new Exception("Credential type unsupported");
            }
            return identifier;
        }

        /// <summary>
        /// Unlike GetFilteredCredentials, this does no type filtering, so an unsupported or missing
        /// credential makes the task fail with the exception above.
        /// </summary>
        public Task<LabelIdentifierPair> GetCredentialsLabelIdentifier(string credentialsId, IRequestContext requestContext)
        {
            return this.credentialCatalog.GetCredentialAsync(credentialsId, requestContext).Then(cred => CreateLabelIdentifierPair(cred));
        }

        /// <summary>
        /// Plain pass-through; the result is the string the catalog returns.
        /// </summary>
        public Task<string> AddCredentials(Credential credentials, IRequestContext requestContext)
        {
            return this.credentialCatalog.AddCredentialAsync(credentials, requestContext);
        }
    }
}
