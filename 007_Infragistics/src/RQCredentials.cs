/*
 * Holds a username, password and domain that are fixed once built. The constructor stores them as
 * given, without checks, and the private setters keep them from changing afterwards.
 */
namespace Infragistics
{
    /**************************************************************/
    public class RQCredentials
    {
        /**************************************************************/
        public RQCredentials(string username, string password, string domain)
        {
            Username = username;
            Password = password;
            Domain = domain;
        }

        /**************************************************************/
        public string Username { get; private set; }

        /**************************************************************/
        public string Password { get; private set; }

        /**************************************************************/
        public string Domain { get; private set; }
    }
}
