/*
 * Carries the provider key and the two type switches that GetFilteredCredentials tests each stored
 * credential against.
 */
namespace Infragistics.Reveal
{
    public class CredentialsFilter
    {
        public string ProviderKey { get; set; }
        public bool IncludeOAuth { get; set; }
        public bool IncludeUserPassword { get; set; }
    }
}
