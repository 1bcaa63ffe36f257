using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reveal.Sdk.Data
{
  /// <summary>
  /// This is the interface that needs to be implemented by anyone wanting to store Credentials
  /// for a Reveal Backend. A default InMemoryCredentialCatalog is provided (that only stores the values in
  /// process memory and does nothing for a long running process that will delete values at some interval).
  /// </summary>
  public interface ICredentialCatalog: ICredentialResolver
  {
    /// <summary>
    /// Get the Credentials object through when provided a credential id.
    /// </summary>
    /// <param name="id">Credential id</param>
    /// <param name="requestContext">RequestContext, use it to partition the users credentials.</param>
    /// <returns>Credentials</returns>
    Task<Credential> GetCredentialAsync(string id, IRequestContext requestContext);
    /// <summary>
    /// Add a new Credentials to the catalog passed.
    /// </summary>
    /// <param name="credentials">Credentials to use for Data Source test and Data Requests.</param>
    /// <param name="requestContext">RequestContext, use it to partition the users credentials.</param>
    /// <returns>The id associated with this credentials.</returns>
    Task<string> AddCredentialAsync(Credential credentials, IRequestContext requestContext);
    /// <summary>
    /// Associate the credentials id and the DataSource Id.
    /// </summary>
    /// <param name="credentialId"></param>
    /// <param name="dataSourceId"></param>
    /// <param name="requestContext">RequestContext, use it to partition the users credentials.</param>
    /// <returns></returns>
    Task AssociateAsync(string credentialId, string dataSourceId, IRequestContext requestContext);
    /// <summary>
    /// Updates the given credentials.
    /// </summary>
    /// <param name="credentials">Credentials to use for Data Source test and Data Requests.</param>
    /// <param name="requestContext">RequestContext, use it to partition the users credentials.</param>
    /// <returns></returns>
    Task UpdateCredentialAsync(Credential credentials, IRequestContext requestContext);
    /// <summary>
    /// Removes the Credential given its id
    /// </summary>
    /// <param name="id">Credential Id</param>
    /// <param name="requestContext">RequestContext, use it to partition the users credentials.</param>
    /// <returns></returns>
    Task RemoveCredentialAsync(string id, IRequestContext requestContext);
    /// <summary>
    /// This method should return all credentials to be available for selection and re-association
    /// to other data source ids
    /// </summary>
    /// <param name="requestContext">RequestContext, use it to partition the users credentials.</param>
    /// <returns></returns>
    Task<IEnumerable<Credential>> GetCredentialsAvailableForSelectionAsync(IRequestContext requestContext);
  }

  /// <summary>
  /// Abstraction that provides Credentials information to the Reveal backend.
  /// </summary>
  public interface ICredentialResolver
  {
    /// <summary>
    /// The DataSourceItem (e.g. Table, Query, View) will need to fetch/administrate/update data
    /// at some point in Reveal for it's DataSource (e.g. SQLServer, Snowflake, Oracle, PostgresSQL). To do this
    /// credentials need to be used to provide the authorization for the fetch/admin/updates method
    /// requested by the DataSourceItem. This method should be called by anyone in the backend that needs
    /// the Credential object for a given DataSource Id.
    /// </summary>
    /// <param name="dataSourceId">DataSource Id</param>
    /// <param name="requestContext">RequestContext, use it to partition the users credentials.</param>
    /// <returns></returns>
    Task<Credential> GetCredentialForDataSourceIdAsync(string dataSourceId, IRequestContext requestContext);
  }
}
