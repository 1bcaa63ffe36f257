/*
 * Declares credential management: creating OAuth credentials from a final URL and redirect URI,
 * adding and fetching credentials, linking them to data sources, and listing labels, including
 * filtered lists. Every call except building the OAuth authorization URL takes the request
 * context.
 */
using Reveal.Sdk;
using Reveal.Sdk.Data;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Infragistics.Reveal
{
  public interface ICredentialsManager
  {
    Task<string> CreateOAuthCredentials(string providerKey, string finalUrl, string redirectUri, IRequestContext requestContext);
    Task<string> AddCredentials(Credential credentials, IRequestContext requestContext);
    Task<Credential> GetCredentials(string credentialsId, IRequestContext requestContext);
    Task AssociateCredentials(string credentialsId, string dataSourceId, IRequestContext requestContext);
    Task<Credential> GetCredentialsForDataSourceId(string dataSourceId, IRequestContext requestContext);
    Task<LabelIdentifierPair> GetCredentialsLabelIdentifier(string credentialsId, IRequestContext requestContext);
    Task<List<LabelIdentifierPair>> GetFilteredCredentials(CredentialsFilter credentialsFilter, IRequestContext requestContext);
    Task<string> GetOAuthAuthorizationUrl(string providerKey, string redirectUri);
  }
}
