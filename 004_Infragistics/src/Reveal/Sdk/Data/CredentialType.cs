/*
 * Kinds of credential: user name with password, or OAuth.
 */
namespace Reveal.Sdk.Data
{
  public enum CredentialType
  {
    UserNamePassword,
    OAuth
  }
}
