/*
 * Keeps credentials in a dictionary by id, plus a second dictionary from data source id to
 * credential id, with both guarded by the one lock on the credentials dictionary. Adding assigns a
 * new GUID when the credential has no id, and removing a credential also drops every data source
 * association that points at it. A lookup by data source goes through the association map and then
 * the credential map, so an association to an id that is gone gives null. Every method does its
 * work before returning an already finished task.
 */
using Reveal.Sdk;
using Reveal.Sdk.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Infragistics.Reveal
{
    /// <summary>
    /// Credentials kept in memory by id, and which credential each data source uses.
    /// </summary>
    public class InMemoryCredentialCatalog : ICredentialCatalog
    {
        /// <summary>
        /// This dictionary is also the lock for the association map, which is only read or changed
        /// inside lock(credentials).
        /// </summary>
        private readonly Dictionary<string, Credential> credentials = new Dictionary<string, Credential>();
        /// <summary>
        /// Each data source id has at most one credential; a later AssociateAsync for the same data
        /// source replaces the earlier one.
        /// </summary>
        private readonly Dictionary<string, string> credentialByDataSource = new Dictionary<string, string>();

        public Task<Credential> GetCredentialAsync(string id, IRequestContext requestContext)
        {
            Credential credential = null;
            lock (credentials)
            {
                if (id != null)
                    credentials.TryGetValue(id, out credential);
            }
            return Task.FromResult(credential);
        }

        public Task<string> AddCredentialAsync(Credential credential, IRequestContext requestContext)
        {
            lock (credentials)
            {
                // The generated id is written into the caller's own Credential object, so the
                // caller sees it too; a credential with an existing id replaces the stored one.
                if (string.IsNullOrEmpty(credential.Id))
                    credential.Id = Guid.NewGuid().ToString();
                credentials[credential.Id] = credential;
            }
            return Task.FromResult(credential.Id);
        }

        public Task AssociateAsync(string credentialId, string dataSourceId, IRequestContext requestContext)
        {
            lock (credentials)
            {
                // The credential id is not checked against the catalog, so an association can name
                // an id that GetCredentialForDataSourceIdAsync later resolves to null.
                credentialByDataSource[dataSourceId] = credentialId;
            }
            return Task.CompletedTask;
        }

        public Task UpdateCredentialAsync(Credential credential, IRequestContext requestContext)
        {
            lock (credentials)
            {
                // A missing credential is reported as a faulted task, not thrown, so the
                // KeyNotFoundException surfaces when the caller awaits.
                if (credential.Id == null || !credentials.ContainsKey(credential.Id))
                    return Task.FromException(new KeyNotFoundException("Credential not found: " + credential.Id));
                credentials[credential.Id] = credential;
            }
            return Task.CompletedTask;
        }

        public Task RemoveCredentialAsync(string id, IRequestContext requestContext)
        {
            lock (credentials)
            {
                credentials.Remove(id);
                // The matching keys are copied to a list first, because a Dictionary cannot be
                // changed while it is being enumerated.
                foreach (var key in credentialByDataSource.Where(p => p.Value == id).Select(p => p.Key).ToList())
                    credentialByDataSource.Remove(key);
            }
            return Task.CompletedTask;
        }

        public Task<IEnumerable<Credential>> GetCredentialsAvailableForSelectionAsync(IRequestContext requestContext)
        {
            lock (credentials)
            {
                // The list is copied under the lock, so later adds and removes don't change what
                // the caller holds; the Credential objects themselves are the stored ones.
                return Task.FromResult<IEnumerable<Credential>>(credentials.Values.ToList());
            }
        }

        public Task<Credential> GetCredentialForDataSourceIdAsync(string dataSourceId, IRequestContext requestContext)
        {
            Credential credential = null;
            lock (credentials)
            {
                string credentialId;
                // A null data source id, or one with no association, gives a null credential
                // rather than an error.
                if (dataSourceId != null && credentialByDataSource.TryGetValue(dataSourceId, out credentialId))
                    credentials.TryGetValue(credentialId, out credential);
            }
            return Task.FromResult(credential);
        }
    }
}
