/*
 * Logs on a Windows user through the Win32 LogonUser call and runs the delegate under the token it
 * returns, handing back the delegate's result. A failed logon throws UnauthorizedAccessException
 * carrying the Win32 error code. The token is disposed once the work finishes or throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

namespace Infragistics.ReportPlus.DataLayer.Impersonation
{
    /// <summary>
    /// Runs work as another Windows user (logged on with user name, domain and password).
    /// Windows only; callers check for the platform first.
    /// </summary>
    public static class Impersonation
    {
        /// <summary>
        /// The new-credentials logon type keeps the current local identity and applies the given
        /// credentials only to outbound network connections.
        /// </summary>
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out SafeAccessTokenHandle token);

        public static T RunImpersonated<T>(string user, string domain, string password, Func<T> work)
        {
            if (!LogonUser(user, domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out SafeAccessTokenHandle token))
            {
                throw new UnauthorizedAccessException("Logon failed for " + domain + "\\" + user + " (error " + Marshal.GetLastWin32Error() + ")");
            }
            using (token)
            {
#pragma warning disable CA1416
                return WindowsIdentity.RunImpersonated(token, work);
#pragma warning restore CA1416
            }
        }
    }
}
