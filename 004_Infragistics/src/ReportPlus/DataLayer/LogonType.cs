/*
 * Integer logon-type codes whose names and values match the Windows LogonUser logon-type
 * constants; the numbering skips 6, so values are not contiguous.
 */
namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// 
    /// </summary>
    public static class LogonType
    {
        public const int LOGON32_LOGON_INTERACTIVE = 2;
        public const int LOGON32_LOGON_NETWORK = 3;
        public const int LOGON32_LOGON_BATCH = 4;
        public const int LOGON32_LOGON_SERVICE = 5;
        public const int LOGON32_LOGON_UNLOCK = 7;
        public const int LOGON32_LOGON_NETWORK_CLEARTEXT = 8;
        public const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
    }
}
