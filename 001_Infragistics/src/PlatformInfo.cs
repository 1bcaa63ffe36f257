/*
 * Reports fixed platform facts for this desktop build: the platform type is WPF and each
 * capability flag is a constant. GetSystemInformation adds runtime details as keyed entries, read
 * from Environment on each call.
 */
namespace Infragistics
{
    public enum PlatformType
    {
        iOS,
        WPF,
        Web,
        Mac,
        Android,
        WinUI
    }

    public class PlatformInfo
    {
        public static PlatformType Type
        {
            get
            {
                // The result is WPF whatever the host OS or runtime is.
                return PlatformType.WPF;
            }
        }

        public static bool SupportsRequestLoopBack
        {
            get { return true; }
        }

        public static bool SupportsMouse
        {
            get { return true; }
        }

        public static bool SupportsOpenInWeb
        {
            get { return true; }
        }

        public static bool SupportsCopyImageToClipboard
        {
            get { return true; }
        }

        public static bool SupportsTouch
        {
            get
            {
                // Reported true while IsPrimaryInputTouch is false, so touch counts as available
                // but mouse input is treated as primary.
                return true;
            }
        }
        public static bool IsPrimaryInputTouch
        {
            get
            {
                return false;
            }
        }

        public static bool NeedsEmojiButton
        {
            get
            {
                return true;
            }
        }

        public static bool SupportsCamera
        {
            get
            {
                return false;
            }
        }
        
        public static bool SupportsPhotoLibrary
        {
            get
            {
                return false;
            }
        }


        public static bool SupportsMultiWindow
        {
            get
            {
                return true;
            }
        }

        public static string PlatformString
        {
            get
            {
                // A lowercase identifier, separate from the "WPF" label that GetSystemInformation
                // reports.
                return "wpf";
            }
        }

        public static CPList GetSystemInformation()
        {
            // Three entries keyed Platform, OSVersion and CLR; Environment.Version is the version
            // of the common language runtime, not of the application.
            return new CPList() {
                new CPKeyedObject("Platform", "WPF"),
                new CPKeyedObject("OSVersion", Environment.OSVersion.VersionString.ToString()),
                new CPKeyedObject("CLR", Environment.Version.ToString())
            };
        }

        public static bool SupportsFileDownload
        {
            get
            {
                return true;
            }
        }

        public static bool SupportsInAppPurchasing
        {
            get
            {
                return false;
            }
        }

		public static bool SupportsAutoReconnect
		{
			get
			{
				return true;
			}
		}
    }
}
