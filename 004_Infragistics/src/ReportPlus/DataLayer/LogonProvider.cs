/*
 * Integer logon-provider codes whose names and values match the Windows LogonUser provider
 * constants.
 */
namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// 
    /// </summary>
    public static class LogonProvider
    {
        public const int LOGON32_PROVIDER_DEFAULT = 0;
        public const int LOGON32_PROVIDER_WINNT35 = 1;
        public const int LOGON32_PROVIDER_WINNT40 = 2;
        public const int LOGON32_PROVIDER_WINNT50 = 3;
    }

}
