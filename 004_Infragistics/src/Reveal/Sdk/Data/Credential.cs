using Newtonsoft.Json;
using System;

namespace Reveal.Sdk.Data
{
#if DUPLICATE_DEFINITION // built from CredentialType.cs
	/// <summary>
	/// The type of credential this data source
	/// </summary>
	public enum CredentialType
	{
        ///<summary>
        /// Basic consists of username and password
        ///</summary>
		Basic,
        ///<summary>
        /// Always provides null for username and password
        ///</summary>
		None,
        ///<summary>
        /// Signifies a generic token
        ///</summary>
		ApiKey
	}
#endif
	/// <summary>
	/// Reference to stored server side credential
	/// </summary>
	public abstract class Credential
	{
		/// <summary>
		/// serializable GUID of secured credential on server
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Type of credential .. basic user/password or custom.
		/// </summary>
		public CredentialType CredentialType { get; private set; }

		/// <summary>
		/// Base constructor
		/// </summary>
		public Credential(CredentialType credentialType)
		{
			// The type is fixed at construction; the setter is private.
			this.CredentialType = credentialType;
		}
	}
}
