using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.Core.FrameworkUtil
{
    /// <summary>
    /// Holds the formatting default settings the application uses; they start as the product
    /// defaults (<see cref="RevealFormattingDefaultSettings"/>) and can be replaced.
    /// </summary>
    public class FormattingDefaultSettings
    {
        private static FormattingDefaultSettingsBase appInstance = new RevealFormattingDefaultSettings();

        public static FormattingDefaultSettingsBase AppInstance()
        {
            return appInstance;
        }

        public static void SetAppInstance(FormattingDefaultSettingsBase settings)
        {
            appInstance = settings;
        }
    }
}
